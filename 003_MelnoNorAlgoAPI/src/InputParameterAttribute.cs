using System;

namespace MelnoNor.Algo.API
{
    /// <summary>
    /// Specifies a property of an Algorithm script that must be set externally. Only properties attributed with 
    /// this attribute are considered trading algorithm input properties and appear in the trading algorithm
    /// properties dialogue. All other properties are ignored. 
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class InputParameterAttribute : Attribute
    {
        /// <summary>
        /// Readonly, so the name given to the constructor cannot be replaced later.
        /// </summary>
        private readonly string name;

        /// <summary>
        /// This is the minimum mandatory information to be specified for each input parameter.
        /// The name is overridden by a DisplayName or a DisplayNameAttribute if the property has one.
        /// </summary>
        /// <param name="name">Name of the property in Algo. It is overriden by the Display name</param>
        public InputParameterAttribute(string name)
        {
            // DefaultValue, MinValue and MaxValue are typed object; their type is not checked
            // against the property here.
            this.name = name;
        }
        
        /// <summary>
        /// Gets/Sets the default value of the input parameter.
        /// The object passed should match the object type if the parameter uses .Net primitive types.
        /// 
        /// If the parameter is Enum, the enum value would be passed as the object. 
        /// </summary>
        public object DefaultValue { get; set; }

        /// <summary>
        /// Gets/Sets the maximum value that an input parameter can hold.
        /// The object passed should match the object type if the parameter uses .Net primitive types.
        /// </summary>
        public object MaxValue { get; set; }

        /// <summary>
        /// Gets/Sets the minimum value that an input parameter can hold.
        /// The object passed should match the object type if the parameter uses .Net primitive types.
        /// </summary>
        public object MinValue { get; set; }

        /// <summary>
        /// Gets the name of the input parameter.
        /// </summary>
        public string Name
        {
            // Returns the constructor name unchanged; any display-name override is applied by
            // whoever reads the attribute.
            get { return name; }
        }
    }
}
