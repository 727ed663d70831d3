// Stand-in for the RIA Services client framework (System.Windows.Ria), which no registry serves.
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace System.Windows.Ria.Data
{
    /// <summary>
    /// The base of the entities that a <see cref="DomainContext"/> loads.
    /// </summary>
    [DataContract]
    public abstract class Entity : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised before a data member changes.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Raised after a data member has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns a value that identifies this instance.
        /// </summary>
        public abstract object GetIdentity();

        /// <summary>
        /// Checks a new value against the data annotations of the property; throws a <see cref="ValidationException"/>.
        /// </summary>
        protected void ValidateProperty(string propertyName, object value)
        {
            Validator.ValidateProperty(value, new ValidationContext(this) { MemberName = propertyName });
        }

        /// <summary>
        /// Raises <see cref="PropertyChanging"/>.
        /// </summary>
        protected void RaiseDataMemberChanging(string propertyName)
        {
            if (this.PropertyChanging != null)
            {
                this.PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises <see cref="PropertyChanged"/>.
        /// </summary>
        protected void RaiseDataMemberChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
