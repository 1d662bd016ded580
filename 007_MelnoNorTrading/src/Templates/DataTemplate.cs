using System;
using System.Runtime.Serialization;
using MelnoNor.Trading.Serialization;

namespace MelnoNor.Trading.Templates
{
    public enum DataTemplateType { OrderTemplates }

    public enum DataTemplateMode { Standard }

    /// <summary>
    /// A named set of a component's data that the user saves and loads again. The fields of the
    /// classes derived from it are saved as marked with <see cref="SerializationFieldNameAttribute"/>.
    /// </summary>
    [Serializable]
    public class DataTemplate : ISerializable
    {
        [SerializationFieldName("TemplateType")]
        private DataTemplateType templateType;
        [SerializationFieldName("TemplateName")]
        private string templateName;
        [SerializationFieldName("TemplateMode")]
        private DataTemplateMode templateMode;

        public DataTemplate(DataTemplateType templateType, string templateName, DataTemplateMode templateMode)
        {
            this.templateType = templateType;
            this.templateName = templateName;
            this.templateMode = templateMode;
        }

        protected DataTemplate(SerializationInfo info, StreamingContext context)
        {
            SerializationFieldNameSerializer.Default.DeserializeObject(info, context, this);
        }

        public DataTemplateType TemplateType { get { return templateType; } }
        public string TemplateName { get { return templateName; } }
        public DataTemplateMode TemplateMode { get { return templateMode; } }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationFieldNameSerializer.Default.GetObjectData(info, context, this);
        }
    }
}
