using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Ria.Data;

namespace RiaStoredProcedure.Web
{
    /// <summary>
    /// The 'NorthwindContext' domain context.
    /// </summary>
    public sealed class NorthwindContext : DomainContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NorthwindContext"/> class.
        /// </summary>
        public NorthwindContext() : 
                this(new HttpDomainClient(new System.Uri("DataService.axd/RiaStoredProcedure-Web-NorthwindService/", System.UriKind.Relative)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NorthwindContext"/> class.
        /// </summary>
        /// <param name="serviceUri">The domain service URI.</param>
        public NorthwindContext(System.Uri serviceUri) : 
                this(new HttpDomainClient(serviceUri))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NorthwindContext"/> class.
        /// </summary>
        /// <param name="domainClient">The <see cref="DomainClient"/> that represents the endpoint.</param>
        public NorthwindContext(DomainClient domainClient) : 
                base(domainClient)
        {
        }

        /// <summary>
        /// Gets the set of loaded <see cref="Product"/> entities. You may also query
        /// server for <see cref="Product"/> using the <see cref="GetProductsQuery"/>
        /// or <see cref="GetTopProductsQuery"/> method.
        /// </summary>
        public EntityList<Product> Products
        {
            get
            {
                // Served from the container built in CreateEntityContainer. Product is the only
                // type registered there.
                return this.Entities.GetEntityList<Product>();
            }
        }

        /// <summary>
        /// Creates and initializes a new query for invoking the 'GetProducts'
        /// domain operation.
        /// </summary>
        public EntityQuery<Product> GetProductsQuery()
        {
            return base.CreateQuery<Product>("GetProducts", null, false, true);
        }

        /// <summary>
        /// Creates and initializes a new query for invoking the 'GetTopProducts'
        /// domain operation.
        /// </summary>
        /// <param name="topCount">The top count.</param>
        public EntityQuery<Product> GetTopProductsQuery(int? topCount)
        {
            // The key "topCount" must match the parameter name of the server's GetTopProducts
            // operation. A null count is passed as null, not left out.
            return base.CreateQuery<Product>("GetTopProducts", new Dictionary<string, object> { { "topCount", topCount } }, false, true);
        }

        protected override EntityContainer CreateEntityContainer()
        {
            // Every entity type the context loads or tracks needs a list registered in this
            // container.
            return new NorthwindContextEntityContainer();
        }

        internal sealed class NorthwindContextEntityContainer : EntityContainer
        {
            public NorthwindContextEntityContainer()
            {
                // All allows Products to be added, edited and removed on the client.
                this.CreateEntityList<Product>(EntityListOperations.All);
            }
        }
    }
}
