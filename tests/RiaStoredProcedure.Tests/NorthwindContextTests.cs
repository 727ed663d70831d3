/*
 * Drives NorthwindContext against the server that ServerFixture starts, checking loading state,
 * top-product order, identity deduplication and property validation. Load wraps the callback-based
 * context load in an awaitable task, and the fields let callbacks and handlers report back to the
 * assertions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Ria.Data;
using RiaStoredProcedure.Web;
using Xunit;

namespace RiaStoredProcedure.Tests
{
    /// <summary>
    /// The jobs of MainPage, through <see cref="NorthwindContext"/> against the running server.
    /// </summary>
    public sealed class NorthwindContextTests : IClassFixture<ServerFixture>
    {
        private readonly NorthwindContext context = new NorthwindContext(ServerFixture.ServiceUri);
        private readonly List<string> changes = new List<string>();
        /// <summary>
        /// Starts true, so the later check passes only if the callback ran and saw IsLoading false.
        /// </summary>
        private bool loadingInCallback = true;

        [Fact]
        public async Task GetTopProductsLoadsTheMostExpensiveFirst()
        {
            this.context.PropertyChanged += (sender, e) => this.changes.Add(e.PropertyName);
            Task<LoadOperation<Product>> loading = this.Load(this.context.GetTopProductsQuery(3));
            // Load raises the load count and PropertyChanged before its first await, so both hold
            // as soon as the call returns.
            Assert.True(this.context.IsLoading);
            Assert.Contains("IsLoading", this.changes);
            LoadOperation<Product> operation = await loading;
            // The finally block lowers the count before the callback runs.
            Assert.False(this.loadingInCallback);
            Assert.Equal(new[] { "Mishi Kobe Niku", "Northwoods Cranberry Sauce", "Ikura" }, operation.Entities.Select(product => product.ProductName));
        }

        [Fact]
        public async Task GetTopProductsOfNoCountLoadsNothing()
        {
            LoadOperation<Product> operation = await this.Load(this.context.GetTopProductsQuery(null));
            Assert.Empty(operation.Entities);
        }

        [Fact]
        public async Task GetProductsHoldsEachProductOnce()
        {
            await this.Load(this.context.GetProductsQuery());
            // Attach matches by identity, so the second load returns the instances already held,
            // and both the operation and the container count 10, not 20.
            LoadOperation<Product> operation = await this.Load(this.context.GetProductsQuery());
            Assert.Equal(10, operation.Entities.Count());
            Assert.Equal(10, this.context.Products.Count());
        }

        [Fact]
        public void ProductRefusesALongNameAndRaisesPropertyChanged()
        {
            Product product = new Product();
            product.PropertyChanged += (sender, e) => this.changes.Add(e.PropertyName);
            product.ProductName = "Chai";
            // Validation rejects 41 characters, the name stays "Chai", and only the first
            // assignment raised PropertyChanged.
            Assert.Throws<ValidationException>(() => product.ProductName = new string('x', 41));
            Assert.Equal("Chai", product.ProductName);
            Assert.Equal(new[] { "ProductName" }, this.changes);
        }

        private Task<LoadOperation<Product>> Load(EntityQuery<Product> query)
        {
            TaskCompletionSource<LoadOperation<Product>> loaded = new TaskCompletionSource<LoadOperation<Product>>();
            this.context.Load(query, operation =>
            {
                this.loadingInCallback = this.context.IsLoading;
                loaded.SetResult(operation);
            }, null);
            // If the callback never runs, the task faults with TimeoutException after 30 seconds
            // instead of waiting forever.
            return loaded.Task.WaitAsync(TimeSpan.FromSeconds(30));
        }
    }
}
