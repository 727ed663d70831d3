/*
 * Shows the products returned by the server's GetTopProducts operation in a Telerik grid. The page
 * owns one NorthwindContext; a click parses the text box into an optional count and loads the
 * query, and the callback gives the loaded entities to the grid.
 */
using System.Windows;
using System.Windows.Controls;

namespace RiaStoredProcedure 
{
    public partial class MainPage : UserControl
    {
        private readonly RiaStoredProcedure.Web.NorthwindContext context;
        
        public MainPage() 
        {
            InitializeComponent();

            this.context = new Web.NorthwindContext();

            // The grid's busy indicator follows the context's IsLoading flag while a query is in
            // flight.
            this.GridView.SetBinding(Telerik.Windows.Controls.GridView.GridViewDataControl.IsBusyProperty, new System.Windows.Data.Binding("IsLoading") { Source = this.context });
        }

        /// <summary>
        /// Text that is empty, non-numeric or outside the int range yields null, and null is still
        /// sent as topCount rather than stopping the load.
        /// </summary>
        private int? TopProductsCount
        {
            get
            {
                int count;
                if (int.TryParse(TopProductsTextBox.Text, out count))
                {
                    return count;
                }
                return null;
            }
        }

        private void OnGetTopProductsClicked(object sender, RoutedEventArgs e)
        {
            context.Load(context.GetTopProductsQuery(this.TopProductsCount), this.TopProductsCountLoaded, null);
        }

        private void TopProductsCountLoaded(System.Windows.Ria.Data.LoadOperation<Web.Product> loadOperation)
        {
            this.GridView.ItemsSource = loadOperation.Entities;
        }
    }
}
