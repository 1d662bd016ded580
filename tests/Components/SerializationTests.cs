/*
 * Checks that order template data survives a BinaryFormatter round trip, and that
 * SerializationFieldNameSerializer saves members under field names and, when reading, leaves
 * members absent from the stream at their current values. RoundTrip writes to and reads from one
 * memory stream, so each test compares a fresh copy with the values it set.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using MelnoNor.Trading.Components.WPF.OrderTemplates;
using MelnoNor.Trading.Serialization;
using MelnoNor.Trading.Templates;
using MelnoNor.Trading.Trade;
using Xunit;

namespace MelbeLor.Tests.Components
{
    public class SerializationTests
    {
        /// <summary>
        /// Serializes into memory, rewinds and deserializes, so the result is a new object graph;
        /// the cast throws if the formatter yields another type.
        /// </summary>
        private static T RoundTrip<T>(T value)
        {
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, value);
                // Without rewinding, Deserialize would start reading at the end of the stream and
                // fail.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        [Fact]
        public void AnOrderTemplateKeepsItsRowsAndSettings()
        {
            var template = new OrderTemplatesDataTemplate(DataTemplateType.OrderTemplates, "Morning")
            {
                ItemsInfo = new[]
                {
                    new OrderTemplateItemSerializationInfo { AccountId = 4, Symbol = "EUR/USD", OrderType = OrderType.Limit, OrderSide = TradingMode.Sell, OrderPrice = 1.1, BaseQuantity = 2, IsSelected = true },
                },
                ConfigureOrderInfo = new ConfigureOrderSerializationInfo { AccountId = 4, Quantity = 30, QuantityType = TemplateQuantityType.AllocateOnMargin, IsQuantitySelected = true },
            };

            var copy = RoundTrip(template);

            Assert.Equal("Morning", copy.TemplateName);
            Assert.Equal(DataTemplateType.OrderTemplates, copy.TemplateType);
            var item = Assert.Single(copy.ItemsInfo);
            // The seven fields are boxed into arrays so one assertion compares them all; the
            // expected 2.0 is written as a double to match the boxed BaseQuantity.
            Assert.Equal(new object[] { 4, "EUR/USD", OrderType.Limit, TradingMode.Sell, 1.1, 2.0, true },
                new object[] { item.AccountId, item.Symbol, item.OrderType, item.OrderSide, item.OrderPrice, item.BaseQuantity, item.IsSelected });
            Assert.Equal(TemplateQuantityType.AllocateOnMargin, copy.ConfigureOrderInfo.QuantityType);
            Assert.True(copy.ConfigureOrderInfo.IsQuantitySelected);
            Assert.Equal(30.0, copy.ConfigureOrderInfo.Quantity);
        }

        [Fact]
        public void FieldsAreSavedUnderTheirNamesAndMissingOnesKeepTheirValues()
        {
            var info = new SerializationInfo(typeof(OrderTemplateItemSerializationInfo), new FormatterConverter());
            new OrderTemplateItemSerializationInfo { Symbol = "GOLD", BaseQuantity = 3 }.GetObjectData(info, default(StreamingContext));
            // GetObjectData stores Symbol under the name SymbolField, the same name the second
            // half of the test feeds back in.
            Assert.Equal("GOLD", info.GetString("SymbolField"));

            var older = new SerializationInfo(typeof(OrderTemplateItemSerializationInfo), new FormatterConverter());
            // The info holds only SymbolField, so DeserializeObject sets Symbol to OIL and leaves
            // BaseQuantity at the 7 set on the target beforehand rather than resetting it.
            older.AddValue("SymbolField", "OIL");
            var restored = new OrderTemplateItemSerializationInfo { BaseQuantity = 7 };
            SerializationFieldNameSerializer.Default.DeserializeObject(older, default(StreamingContext), restored);
            Assert.Equal("OIL", restored.Symbol);
            Assert.Equal(7.0, restored.BaseQuantity);
        }
    }
}
