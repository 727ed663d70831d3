using System.Collections.Generic;
using System.Data;
using MySqlConnector;

namespace RiaStoredProcedure.Web
{
    /// <summary>
    /// The 'NorthwindService' domain service that <see cref="NorthwindContext"/> queries.
    /// </summary>
    public sealed class NorthwindService
    {
        private readonly string connectionString;

        /// <summary>
        /// Initializes a new instance of the <see cref="NorthwindService"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string of the Northwind database.</param>
        public NorthwindService(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// Reads every product.
        /// </summary>
        public List<Product> GetProducts()
        {
            // Every column the query returns must name a Product property, because Read maps each
            // column to the property of the same name.
            return this.Read(new MySqlCommand("SELECT * FROM Products"));
        }

        /// <summary>
        /// Reads the most expensive products through the stored procedure 'GetTopProducts'.
        /// </summary>
        /// <param name="topCount">The top count.</param>
        public List<Product> GetTopProducts(int? topCount)
        {
            MySqlCommand command = new MySqlCommand("GetTopProducts");
            command.CommandType = CommandType.StoredProcedure;
            // The name must match the procedure's parameter, since stored procedure parameters are
            // bound by name.
            command.Parameters.AddWithValue("topCount", topCount);
            return this.Read(command);
        }

        /// <summary>
        /// Each call opens its own connection, which is closed before the method returns, and the
        /// whole result is read into memory.
        /// </summary>
        private List<Product> Read(MySqlCommand command)
        {
            List<Product> products = new List<Product>();
            // This disposes the command that was passed in, so callers must not reuse it.
            using (command)
            using (MySqlConnection connection = new MySqlConnection(this.connectionString))
            {
                connection.Open();
                command.Connection = connection;
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Product product = new Product();
                        for (int column = 0; column < reader.FieldCount; column++)
                        {
                            // GetProperty is case-sensitive and returns null for an unknown column
                            // name, so SetValue then throws NullReferenceException. The value is
                            // not converted, so a column type that differs from the property type
                            // throws ArgumentException. DBNull becomes null.
                            typeof(Product).GetProperty(reader.GetName(column)).SetValue(product, reader.IsDBNull(column) ? null : reader.GetValue(column));
                        }
                        products.Add(product);
                    }
                }
            }
            return products;
        }
    }
}
