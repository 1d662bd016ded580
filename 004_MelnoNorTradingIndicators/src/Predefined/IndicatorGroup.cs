/*
 * Constant category names used to group indicators. Because they are const, their values are
 * compiled into each caller, so changing one means rebuilding every assembly that uses it.
 */
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators.Predefined
{
    internal class IndicatorGroup
    {
        public const string MovingAverage = "MovingAverage";

        public const string Bands = "Bands";

        public const string Index = "Index";

        public const string Oscillators = "Oscillators";

        public const string Volatality = "Volatality";

        public const string Volume = "Volume";

        public const string Others = "Others";
    }
}
