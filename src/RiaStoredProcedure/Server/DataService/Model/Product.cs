/*
 * Client-side entity for one product row, carrying ten data-contract members serialized under the
 * namespace given on the class. Every setter follows the same order: skip when the value is
 * unchanged, validate it against the property's attributes, raise the changing notice, store it,
 * then raise the changed notice. Because the changing notice is raised while the field still holds
 * the old value, change tracking can record that old value before it is overwritten. ProductID is
 * the key, and its field is what GetIdentity returns.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Windows.Ria.Data;

namespace RiaStoredProcedure.Web
{
    /// <summary>
    /// The data-contract namespace has to match the one the other side serializes under, or the
    /// members are not matched up when the entity is read or written.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/RiaStoredProcedure.Web")]
    public sealed class Product : Entity
    {
        /// <summary>
        /// These fields are written only by the setters below, so writing one directly would bypass
        /// validation and the change notifications.
        /// </summary>
        private int? _categoryID;
        private bool _discontinued;
        private int _productID;
        private string _productName;
        private string _quantityPerUnit;
        private short? _reorderLevel;
        private int? _supplierID;
        private decimal? _unitPrice;
        private short? _unitsInStock;
        private short? _unitsOnOrder;

        public Product()
        {
        }

        /// <summary>
        /// Key marks ProductID as the entity key, so changing it on a loaded entity also changes
        /// the value GetIdentity returns.
        /// </summary>
        [Key]
        [DataMember]
        public int ProductID
        {
            get
            {
                return this._productID;
            }
            set
            {
                if (this._productID != value)
                {
                    // Validation runs ahead of the changing notice and the assignment, so the new
                    // value is checked before any listener hears of a change.
                    this.ValidateProperty("ProductID", value);
                    this.RaiseDataMemberChanging("ProductID");
                    this._productID = value;
                    this.RaiseDataMemberChanged("ProductID");
                }
            }
        }

        [DataMember]
        public int? CategoryID
        {
            get
            {
                return this._categoryID;
            }
            set
            {
                // Lifted nullable comparison treats null and 5 as unequal but null and null as
                // equal, so assigning null to a null CategoryID raises nothing.
                if (this._categoryID != value)
                {
                    this.ValidateProperty("CategoryID", value);
                    this.RaiseDataMemberChanging("CategoryID");
                    this._categoryID = value;
                    this.RaiseDataMemberChanged("CategoryID");
                }
            }
        }

        [DataMember]
        public bool Discontinued
        {
            get
            {
                return this._discontinued;
            }
            set
            {
                if (this._discontinued != value)
                {
                    this.ValidateProperty("Discontinued", value);
                    this.RaiseDataMemberChanging("Discontinued");
                    this._discontinued = value;
                    this.RaiseDataMemberChanged("Discontinued");
                }
            }
        }

        /// <summary>
        /// The 40-character limit is enforced through ValidateProperty, so a 41-character name
        /// fails validation.
        /// </summary>
        [StringLength(40)]
        [DataMember]
        public string ProductName
        {
            get
            {
                return this._productName;
            }
            set
            {
                // String inequality compares contents, so assigning an equal string from a
                // different instance changes nothing.
                if (this._productName != value)
                {
                    this.ValidateProperty("ProductName", value);
                    this.RaiseDataMemberChanging("ProductName");
                    this._productName = value;
                    this.RaiseDataMemberChanged("ProductName");
                }
            }
        }

        /// <summary>
        /// The 20-character limit is enforced through ValidateProperty, the same way as for
        /// ProductName.
        /// </summary>
        [StringLength(20)]
        [DataMember]
        public string QuantityPerUnit
        {
            get
            {
                return this._quantityPerUnit;
            }
            set
            {
                if (this._quantityPerUnit != value)
                {
                    this.ValidateProperty("QuantityPerUnit", value);
                    this.RaiseDataMemberChanging("QuantityPerUnit");
                    this._quantityPerUnit = value;
                    this.RaiseDataMemberChanged("QuantityPerUnit");
                }
            }
        }

        /// <summary>
        /// As a nullable short, the value is either null or within -32768 to 32767.
        /// </summary>
        [DataMember]
        public short? ReorderLevel
        {
            get
            {
                return this._reorderLevel;
            }
            set
            {
                if (this._reorderLevel != value)
                {
                    this.ValidateProperty("ReorderLevel", value);
                    this.RaiseDataMemberChanging("ReorderLevel");
                    this._reorderLevel = value;
                    this.RaiseDataMemberChanged("ReorderLevel");
                }
            }
        }

        [DataMember]
        public int? SupplierID
        {
            get
            {
                return this._supplierID;
            }
            set
            {
                if (this._supplierID != value)
                {
                    this.ValidateProperty("SupplierID", value);
                    this.RaiseDataMemberChanging("SupplierID");
                    this._supplierID = value;
                    this.RaiseDataMemberChanged("SupplierID");
                }
            }
        }

        [DataMember]
        public decimal? UnitPrice
        {
            get
            {
                return this._unitPrice;
            }
            set
            {
                // Decimal equality ignores scale, so setting 18.00m after 18.0m counts as
                // unchanged and raises no notification.
                if (this._unitPrice != value)
                {
                    this.ValidateProperty("UnitPrice", value);
                    this.RaiseDataMemberChanging("UnitPrice");
                    this._unitPrice = value;
                    this.RaiseDataMemberChanged("UnitPrice");
                }
            }
        }

        [DataMember]
        public short? UnitsInStock
        {
            get
            {
                return this._unitsInStock;
            }
            set
            {
                if (this._unitsInStock != value)
                {
                    this.ValidateProperty("UnitsInStock", value);
                    this.RaiseDataMemberChanging("UnitsInStock");
                    this._unitsInStock = value;
                    this.RaiseDataMemberChanged("UnitsInStock");
                }
            }
        }

        [DataMember]
        public short? UnitsOnOrder
        {
            get
            {
                return this._unitsOnOrder;
            }
            set
            {
                if (this._unitsOnOrder != value)
                {
                    this.ValidateProperty("UnitsOnOrder", value);
                    this.RaiseDataMemberChanging("UnitsOnOrder");
                    this._unitsOnOrder = value;
                    this.RaiseDataMemberChanged("UnitsOnOrder");
                }
            }
        }

        /// <summary>
        /// Returns a value that identifies this instance.
        /// </summary>
        public override object GetIdentity()
        {
            // Returns the boxed key field, so two products with the same ProductID share an
            // identity even when their other fields differ.
            return this._productID;
        }
    }
}
