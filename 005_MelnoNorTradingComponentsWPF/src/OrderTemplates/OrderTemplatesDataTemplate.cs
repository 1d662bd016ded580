/*
 * Serializable saved template holding the order template rows and the configuration panel state.
 * It is built through the base DataTemplate constructors. The two private fields carry
 * SerializationFieldName attributes whose values come from the constants below, and the public
 * properties give direct read and write access to them.
 */
using System;
using System.Runtime.Serialization;
using MelnoNor.Trading.Serialization;
using MelnoNor.Trading.Templates;
namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    [Serializable]
    [SerializationTypeName(ThisTypeName)]
    public class OrderTemplatesDataTemplate:DataTemplate
    {
        /// <summary>
        /// These constants supply the type and field names to the serialization attributes, so
        /// changing a string changes the name the attribute declares.
        /// </summary>
        private const string ThisTypeName = "OrderTemplatesDataTemplate";
        private const string ItemsInfoFieldName = "ItemsInfoFieldName";
        private const string ConfigureInfoFieldName = "ConfigureInfoFieldName";

        [SerializationFieldName(ItemsInfoFieldName)]
        private OrderTemplateItemSerializationInfo[] itemsInfo;
        [SerializationFieldName(ConfigureInfoFieldName)]
        private ConfigureOrderSerializationInfo configureOrderInfo;
        public OrderTemplatesDataTemplate(DataTemplateType templateType, string templateName) : this(templateType, templateName, DataTemplateMode.Standard)
        {
        }
        public OrderTemplatesDataTemplate(DataTemplateType templateType, string templateName, DataTemplateMode mode) : base(templateType, templateName, mode)
        {
        }
        /// <summary>
        /// Deserialization constructor; it adds no work of its own and passes the data to the base
        /// class.
        /// </summary>
        protected OrderTemplatesDataTemplate(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        public OrderTemplateItemSerializationInfo[] ItemsInfo
        {
            get { return itemsInfo; }
            set { itemsInfo = value; }
        }
        public ConfigureOrderSerializationInfo ConfigureOrderInfo
        {
            get { return configureOrderInfo; }
            set { configureOrderInfo = value; }
        }
    }
}
