using System;

namespace MelnoNor.Algo.API
{
    /// <summary>
    /// specifies that the class is an algorithm script (strategy).
    /// </summary>
    public sealed class AlgoStrategyAttribute : Attribute
    {
        /// <summary>
        /// When this constructor is used, Name stays null.
        /// </summary>
        public AlgoStrategyAttribute()
        {
        }

        public AlgoStrategyAttribute(string name)
        {
            // Name can only be set through this constructor.
            this.Name = name;
        }

        public string Name { get; private set; }
    }
}
