using System;

namespace MelnoNor.Algo.API
{
    /// <summary>
    /// Specifices that certain levels should be displayed in the graphical representation of the indiactor.
    /// </summary>
    public sealed class LevelsAttribute : Attribute
    {
        public LevelsAttribute(params double[] levels)
        {
            // The params array is stored as passed; with no arguments Levels is an empty array,
            // not null.
            Levels = levels;
        }

        /// <summary>
        /// get/sets the levels.
        /// </summary>
        public double[] Levels { get; set; }
    }
}
