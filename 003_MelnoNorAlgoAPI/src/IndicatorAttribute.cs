using System;

namespace MelnoNor.Algo.API
{
    /// <summary>
    /// specifies that the class is an indicator. Only
    /// classes attributes with this attribute are considered indicators.
    /// </summary>
    public sealed class IndicatorAttribute : Attribute
    {
        public IndicatorAttribute()
        {
            // New indicators draw in a separate pane unless IsOverlay is set to true.
            this.IsOverlay = false;
        }

        public IndicatorAttribute(string name)
            : this()
        {
            // Without a name the attribute leaves Name null; it can only be set through this
            // constructor.
            this.Name = name;
        }

        public string Name { get; private set; }

        public bool IsOverlay { get; set; }

        public string IndicatorGroup { get; set; }
    }
}
