/*
 * The saved form of one template row. Both saving and loading go through
 * SerializationFieldNameSerializer, together with the SerializationFieldName attribute on each
 * field. Changing an attribute's text or the type name can make templates saved earlier stop
 * loading into these fields.
 */
using System;
using System.Runtime.Serialization;
using MelnoNor.Trading.Serialization;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    /// <summary>The saved row of an order template.</summary>
    [Serializable]
    [SerializationTypeName(ThisTypeName)]
    public class OrderTemplateItemSerializationInfo : ISerializable
    {
        /// <summary>
        /// This is a const because it feeds the class attribute, and attribute arguments must be
        /// compile-time constants.
        /// </summary>
        private const string ThisTypeName = "OrderTemplateItemSerializationInfo";

        [SerializationFieldName("AccountIdField")]
        private int accountId;
        [SerializationFieldName("SymbolField")]
        private string symbol;
        [SerializationFieldName("OrderTypeField")]
        private OrderType orderType;
        [SerializationFieldName("OrderSideField")]
        private TradingMode orderSide;
        [SerializationFieldName("OrderPriceField")]
        private double orderPrice;
        [SerializationFieldName("BaseQuantityField")]
        private double baseQuantity;
        /// <summary>
        /// Holds whether the row was checked, so a reload can restore which rows the
        /// apply-to-selected command acts on.
        /// </summary>
        [SerializationFieldName("IsSelectedField")]
        private bool isSelected;

        /// <summary>
        /// Used when building a row to save, before its properties are set.
        /// </summary>
        public OrderTemplateItemSerializationInfo()
        {
        }

        /// <summary>
        /// The constructor that ISerializable deserialization calls; it fills the fields through
        /// the same serializer that GetObjectData writes with.
        /// </summary>
        protected OrderTemplateItemSerializationInfo(SerializationInfo info, StreamingContext context)
        {
            SerializationFieldNameSerializer.Default.DeserializeObject(info, context, this);
        }

        public int AccountId { get { return accountId; } set { accountId = value; } }
        public string Symbol { get { return symbol; } set { symbol = value; } }
        public OrderType OrderType { get { return orderType; } set { orderType = value; } }
        public TradingMode OrderSide { get { return orderSide; } set { orderSide = value; } }
        public double OrderPrice { get { return orderPrice; } set { orderPrice = value; } }
        public double BaseQuantity { get { return baseQuantity; } set { baseQuantity = value; } }
        public bool IsSelected { get { return isSelected; } set { isSelected = value; } }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationFieldNameSerializer.Default.GetObjectData(info, context, this);
        }
    }
}
