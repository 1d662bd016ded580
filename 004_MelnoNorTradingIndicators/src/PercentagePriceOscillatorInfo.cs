/*
 * Holds a percentage price oscillator's three periods, two intermediate series and three output
 * series. The explicit IPercentagePriceOscillator members map Period1, Period2 and Period3 onto
 * _12DayPeriod, _26DayPeriod and _SignalPeriod, so callers that go through the interface read
 * whatever those setters last stored.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Percentage price oscillator settings: short, long and signal periods.
    /// </summary>
    public class PercentagePriceOscillatorInfo : IndicatorCalculationInfoBase, IPercentagePriceOscillator
    {
        public IndicatorInputSeries PPOInputSeries { get; } = new IndicatorInputSeries();
        public int _12DayPeriod { get; set; }
        public int _26DayPeriod { get; set; }
        public int _SignalPeriod { get; set; }
        /// <summary>
        /// Readonly and created with each instance, so EMA1Series and EMA2Series keep the same
        /// references for the object's whole life, while their contents may change.
        /// </summary>
        public readonly IIndicatorDataSeries EMA1Series = IndicatorDataHelper.CreateIndicatorDataSeries("EMA1Series");
        public readonly IIndicatorDataSeries EMA2Series = IndicatorDataHelper.CreateIndicatorDataSeries("EMA2Series");

        [OutputParameter("PPOOutputSeries")]
        public IIndicatorDataSeries PPOOutputSeries { get; set; }
        [OutputParameter("SignalSeries")]
        public IIndicatorDataSeries SignalSeries { get; set; }
        [OutputParameter("PPOHistogramSeries")]
        public IIndicatorDataSeries PPOHistogramSeries { get; set; }

        int IPercentagePriceOscillator.Period1 => _12DayPeriod;
        int IPercentagePriceOscillator.Period2 => _26DayPeriod;
        int IPercentagePriceOscillator.Period3 => _SignalPeriod;
    }
}
