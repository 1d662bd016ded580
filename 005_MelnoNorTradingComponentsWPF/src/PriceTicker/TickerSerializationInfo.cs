/*
 * Holds a ticker component's saved state: an array of per-symbol records and the font size. Both
 * fields carry serialization field names. SerializationFieldNameSerializer reads them in the
 * deserialization constructor and writes them in GetObjectData, so new state needs a new tagged
 * field.
 */
using System;
using System.Runtime.Serialization;

namespace MelnoNor.Trading.Components.WPF.PriceTicker
{
    [Serializable]
    [Serialization.SerializationTypeName("TickerSerializationInfo")]
    public class TickerSerializationInfo:MelnoNor.Trading.Serialization.ComponentSerializationInfo,ISerializable
    {
        #region Constants

        private const string ThisTypeName = "TickerSerializationInfo";
        private const string TickerSymbolsInfoName = "TickerSymbolsInfo";
        private const string TickerSymbolFontSize = "TickerSymbolFontSize";
        #endregion

        [Serialization.SerializationFieldName("TickerSymbolsInfo")]
        private TickerSymbolSerializationInfo[] tickerSymbolsInfo;

        /// <summary>
        /// To retrieve the FontSize at the time of last session closing.
        /// </summary>
        [Serialization.SerializationFieldName("TickerSymbolFontSize")]
        private double symbolFontSize;
                
        public TickerSerializationInfo()
        {
        }

        /// <summary>
        /// Called by the runtime during ISerializable deserialization; it fills the tagged fields
        /// from the serialization info.
        /// </summary>
        protected TickerSerializationInfo(SerializationInfo info, StreamingContext context)
        {
            MelnoNor.Trading.Serialization.SerializationFieldNameSerializer.Default.DeserializeObject(info, context, this);
        }

        public TickerSymbolSerializationInfo[] TickerSymbolsInfo
        {
            get
            {
                return tickerSymbolsInfo;
            }
            set
            {
                tickerSymbolsInfo = value;
            }
        }

        /// <summary>
        /// TickerControlWin fills this from the ticker's current font size.
        /// </summary>
        public double SymbolFontSize
        {
            get
            {
                return symbolFontSize;
            }
            set
            {
                symbolFontSize = value;
            }
        }

        #region ISerializable Members

        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            MelnoNor.Trading.Serialization.SerializationFieldNameSerializer.Default.GetObjectData(info, context, this);
        }
        #endregion
    }
}
