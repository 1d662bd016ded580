using System;
using System.Runtime.Serialization;

namespace MelnoNor.Trading.Serialization
{
    /// <summary>
    /// The saved state of a component in a layout. Its fields marked with
    /// <see cref="SerializationFieldNameAttribute"/>, and those of the classes derived from it, are
    /// saved under their attribute names.
    /// </summary>
    [Serializable]
    public class ComponentSerializationInfo : ISerializable
    {
        public ComponentSerializationInfo()
        {
        }

        protected ComponentSerializationInfo(SerializationInfo info, StreamingContext context)
        {
            SerializationFieldNameSerializer.Default.DeserializeObject(info, context, this);
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationFieldNameSerializer.Default.GetObjectData(info, context, this);
        }
    }

    /// <summary>The name under which a serializable class is saved.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class SerializationTypeNameAttribute : Attribute
    {
        public SerializationTypeNameAttribute(string typeName) { TypeName = typeName; }

        public string TypeName { get; }
    }

    /// <summary>The name under which a field is saved; it keeps saved data readable when the field is renamed.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializationFieldNameAttribute : Attribute
    {
        public SerializationFieldNameAttribute(string fieldName) { FieldName = fieldName; }

        public string FieldName { get; }
    }
}
