// Stand-in for the RIA Services client framework (System.Windows.Ria), which no registry serves.
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace System.Windows.Ria.Data
{
    /// <summary>
    /// The endpoint of a domain service.
    /// </summary>
    public abstract class DomainClient
    {
        /// <summary>
        /// Asks the domain service for the entities of a query.
        /// </summary>
        public abstract Task<T[]> Query<T>(EntityQuery<T> query) where T : Entity;
    }

    /// <summary>
    /// A domain service reached over HTTP, answering with data contracts.
    /// </summary>
    public sealed class HttpDomainClient : DomainClient
    {
        private static readonly HttpClient httpClient = new HttpClient();
        private readonly Uri serviceUri;

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpDomainClient"/> class.
        /// </summary>
        /// <param name="serviceUri">The domain service URI.</param>
        public HttpDomainClient(Uri serviceUri)
        {
            this.serviceUri = serviceUri;
        }

        /// <summary>
        /// Gets the query's operation with its parameters and reads the answer as <typeparamref name="T"/>[].
        /// </summary>
        public override async Task<T[]> Query<T>(EntityQuery<T> query)
        {
            string address = this.serviceUri + query.QueryName;
            if (query.Parameters != null)
            {
                address += "?" + string.Join("&", query.Parameters.Select(parameter => parameter.Key + "=" + Uri.EscapeDataString(Convert.ToString(parameter.Value, CultureInfo.InvariantCulture))));
            }
            using (HttpResponseMessage response = await httpClient.GetAsync(address))
            {
                response.EnsureSuccessStatusCode();
                return (T[])new DataContractSerializer(typeof(T[])).ReadObject(await response.Content.ReadAsStreamAsync());
            }
        }
    }
}
