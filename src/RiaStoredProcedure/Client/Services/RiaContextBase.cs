using System.Windows;
using System.Windows.Ria;
using System.Windows.Threading;
using Telerik.Windows.Controls;

namespace RiaStoredProcedure
{
    /// <summary>
    /// Represents the client application.
    /// </summary>
    public sealed class RiaContext : RiaContextBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RiaContext"/> class.
        /// </summary>
        public RiaContext()
            : base()
        {
        }

        /// <summary>
        /// Gets the (strongly typed) current instance of the <see cref="RiaContext"/> class.
        /// </summary>
        public static new RiaContext Current
        {
            get
            {
                // The cast throws InvalidCastException if the current instance is another
                // RiaContextBase type. A null Current stays null.
                return (RiaContext)RiaContextBase.Current;
            }
        }
    }
}
