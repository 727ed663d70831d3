using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace RiaStoredProcedure.Tests
{
    /// <summary>
    /// Starts the server through its own Main on a loopback port.
    /// </summary>
    public sealed class ServerFixture
    {
        /// <summary>
        /// The domain service URI that the tests' contexts use.
        /// </summary>
        public static readonly Uri ServiceUri = new Uri("http://127.0.0.1:5123/DataService.axd/RiaStoredProcedure-Web-NorthwindService/");

        /// <summary>
        /// Starts the server and waits until it answers.
        /// </summary>
        public ServerFixture()
        {
            // Main blocks in Run, so it runs on a pool thread. The port must match ServiceUri.
            Task.Run(() => Web.Program.Main(new[] { "--urls", "http://127.0.0.1:5123" }));
            using (HttpClient client = new HttpClient())
            {
                // The server is polled up to 100 times, 100 ms apart, which is about 10 s in all.
                // If it never answers, the constructor returns anyway.
                for (int attempt = 0; attempt < 100; attempt++)
                {
                    try
                    {
                        // A refused connection surfaces through Result as AggregateException and
                        // is retried. An error status throws an unwrapped HttpRequestException and
                        // fails the fixture at once.
                        client.GetAsync(ServiceUri + "GetTopProducts?topCount=0").Result.EnsureSuccessStatusCode();
                        return;
                    }
                    catch (AggregateException)
                    {
                        Thread.Sleep(100);
                    }
                }
            }
        }
    }
}
