using System;

namespace MelnoNor.Algo.API
{
    /// <summary>
    /// Specifies that a property is an indicator output parameter. Only properties attributed with this
    /// attribute are considered indicator output parameters. All other properties are ignored.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple=false, Inherited=true)]
    public sealed class OutputParameterAttribute : Attribute
    {
        /// <summary>
        /// Creates a new instance of the <see cref="OutputParameterAttribute" />
        /// </summary>
        /// <param name="name"> Name of the property in the indicator. </param>
        public OutputParameterAttribute(string name)
        {
            // Defaults applied when the attribute names no style: a solid lime line, thickness 1.
            Name = name;
            Color = "Lime";
            Type = ObjectType.Line;
            LineStyle = LineStyle.Solid;
            // The documented range of 1 to 5 is not enforced here.
            Thickness = 1;
        }

        /// <summary>
        /// it is the colour of the indicator output property in the indicator window.
        /// </summary>
        public string Color { get; set; }

        /// <summary>
        /// it is the line style of the indicator output property in the indicator window.
        /// </summary>
        public LineStyle LineStyle { get; set; }

        /// <summary>
        /// it is the Name of the indicator output propery in the indicator window.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// it is the object type of the indicator output propery in the indicator window.
        /// </summary>
        public ObjectType Type { get; set; }

        /// <summary>
        /// it is the line thickness between 1 and 5.
        /// </summary>
        public float Thickness { get; set; }
    }
}
