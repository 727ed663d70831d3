/*
 * Hosts the Northwind products over HTTP. A web application maps two GET operations under one
 * service path, and each calls one shared NorthwindService built from the "Northwind" connection
 * string. Answer turns the returned product list into the XML body.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

namespace RiaStoredProcedure.Web
{
    /// <summary>
    /// Serves the 'NorthwindService' domain service at DataService.axd.
    /// </summary>
    public static class Program
    {
        private const string ServicePath = "/DataService.axd/RiaStoredProcedure-Web-NorthwindService/";

        /// <summary>
        /// Starts the server, listening where --urls says.
        /// </summary>
        public static void Main(string[] args)
        {
            WebApplication application = WebApplication.CreateBuilder(args).Build();
            NorthwindService service = new NorthwindService(application.Configuration.GetConnectionString("Northwind"));
            application.MapGet(ServicePath + "GetProducts", () => Answer(service.GetProducts()));
            // A missing or empty topCount becomes null; otherwise it is parsed with invariant
            // culture, so "?topCount=3" asks for three products.
            application.MapGet(ServicePath + "GetTopProducts", (string topCount) => Answer(service.GetTopProducts(string.IsNullOrEmpty(topCount) ? null : int.Parse(topCount, CultureInfo.InvariantCulture))));
            application.Run();
        }

        private static IResult Answer(List<Product> products)
        {
            MemoryStream stream = new MemoryStream();
            // Writes a Product[] with DataContractSerializer, which is the type HttpDomainClient
            // reads back as T[].
            new DataContractSerializer(typeof(Product[])).WriteObject(stream, products.ToArray());
            return Results.Bytes(stream.ToArray(), "application/xml");
        }
    }
}
