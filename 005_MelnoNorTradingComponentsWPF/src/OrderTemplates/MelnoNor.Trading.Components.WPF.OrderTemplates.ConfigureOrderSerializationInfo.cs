/*
 * Holds the settings of an order configuration in a form that can be saved and restored: the
 * symbol as a string, the account as an integer id, the order type, the quantity and its quantity
 * type, and one flag per setting. Both directions of ISerializable are handed to
 * SerializationFieldNameSerializer.Default together with this object, and each field carries a
 * SerializationFieldName attribute with its name. The properties hold no logic of their own.
 * DesignOrderConfigureViewModel exposes the same selections and flags and has a
 * LoadSerializedConfigureView that takes an instance of this class.
 */
using System;
using System.Runtime.Serialization;
using MelnoNor.Trading.Serialization;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    /// <summary>
    /// Serialization info <see cref="IConfigureOrderView"/>
    /// </summary>
    [Serializable]
    [SerializationTypeName( ThisTypeName )]
    public class ConfigureOrderSerializationInfo : ISerializable
    {
        /// <summary>
        /// These names are constants because C# attribute arguments must be compile-time constants;
        /// ThisTypeName is passed to SerializationTypeName on the class.
        /// </summary>
        private const string ThisTypeName = "ConfigureOrderSerializationInfo";
        private const string SymbolField = "SymbolField";
        private const string AccountIdField = "AccountIdField";
        private const string OrderTypeField = "OrderTypeField";
        private const string QuantityField = "QuantityField";
        private const string QuantityTypeField = "QuantityTypeField";
        private const string IsSymbolSelectedField = "IsSymbolSelectedField";
        /// <summary>
        /// The string differs from the constant's identifier. The attribute on isAccountSelected
        /// carries the string, so the string is the name that field is tagged with.
        /// </summary>
        private const string IsAccountSelectedField = "IsAccountIdSelectedField";
        private const string IsOrderTypeSelectedField = "IsOrderTypeSelectedField";
        private const string IsQuantitySelectedField = "IsQuantitySelectedField";

        [SerializationFieldName( SymbolField )]
        private string symbol;

        /// <summary>
        /// The account is kept by its integer id and the symbol by a string, not as the Account and
        /// Symbol objects that the view models select.
        /// </summary>
        [SerializationFieldName( AccountIdField )]
        private int accountId;

        [SerializationFieldName( OrderTypeField )]
        private OrderType orderType;

        [SerializationFieldName( QuantityField )]
        private double quantity;

        [SerializationFieldName( QuantityTypeField )]
        private TemplateQuantityType quantityType;

        [SerializationFieldName( IsSymbolSelectedField )]
        private bool isSymbolSelected;

        [SerializationFieldName( IsAccountSelectedField )]
        private bool isAccountSelected;

        [SerializationFieldName( IsOrderTypeSelectedField )]
        private bool isOrderTypeSelected;

        [SerializationFieldName( IsQuantitySelectedField )]
        private bool isQuantitySelected;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigureOrderSerializationInfo"/> class.
        /// </summary>
        public ConfigureOrderSerializationInfo() 
        {            
        }

        /// <summary>
        /// This is the deserialization constructor of the ISerializable pattern. The fields have no
        /// initializers, so they stay at their defaults until the serializer fills this instance
        /// from info.
        /// </summary>
        protected ConfigureOrderSerializationInfo(SerializationInfo info, StreamingContext context)
        {
            SerializationFieldNameSerializer.Default.DeserializeObject( info, context, this );
        }

        public string Symbol
        {
            get { return symbol; }
            set { symbol = value; }
        }

        public int AccountId
        {
            get { return accountId; }
            set { accountId = value; }
        }

        public OrderType OrderType
        {
            get { return orderType; }
            set { orderType = value; }
        }

        public double Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public TemplateQuantityType QuantityType
        {
            get { return quantityType; }
            set { quantityType = value; }
        }

        public bool IsSymbolSelected
        {
            get { return isSymbolSelected; }
            set { isSymbolSelected = value; }
        }

        public bool IsAccountSelected
        {
            get { return isAccountSelected; }
            set { isAccountSelected = value; }
        }

        public bool IsOrderTypeSelected
        {
            get { return isOrderTypeSelected; }
            set { isOrderTypeSelected = value; }
        }

        public bool IsQuantitySelected
        {
            get { return isQuantitySelected; }
            set { isQuantitySelected = value; }
        }

        /// <summary>
        /// This method is virtual, so a derived type can add its own data. An override that skips
        /// this base call would write none of this class's fields.
        /// </summary>
        public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            SerializationFieldNameSerializer.Default.GetObjectData( info, context, this );
        }
    }
}
