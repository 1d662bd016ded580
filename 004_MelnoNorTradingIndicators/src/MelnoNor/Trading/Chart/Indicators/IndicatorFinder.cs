/*
 * Exposes IndicatorFinder's own Type through a static read-only property.
 */
using System;

namespace MelnoNor.Trading.Chart.Indicators
{
    public class IndicatorFinder
    {
        static readonly Type type = typeof (IndicatorFinder);
        public static Type Type => type;
    }

}
