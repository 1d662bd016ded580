using System;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Bill Williams' gator oscillator: the Alligator's jaws, teeth and lips as smoothed averages of the median price, and
    /// Gator, the gap |jaws - teeth| between the shifted jaws and teeth at each bar.
    /// </summary>
    [Indicator("GatorOscillator", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class GatorOscillator : AlgoIndicator
    {
        private GatorOscillatorInfo _calculationInfo;

        public GatorOscillator()
        {
            CalculationInfo = new GatorOscillatorInfo();
        }

        [InputParameter("JawsPeriod", DefaultValue = 13)]
        public int JawsPeriods { get; set; }
        [InputParameter("JawsShift", DefaultValue = 8)]
        public int JawsShift { get; set; }

        [InputParameter("TeethPeriod", DefaultValue = 8)]
        public int TeethPeriods { get; set; }
        [InputParameter("TeethShift", DefaultValue = 5)]
        public int TeethShift { get; set; }

        [InputParameter("LipsPeriod", DefaultValue = 5)]
        public int LipsPeriods { get; set; }
        [InputParameter("LipsShift", DefaultValue = 3)]
        public int LipsShift { get; set; }

        [OutputParameter("Gator", Color = "Green", Thickness = 1f)]
        public IIndicatorDataSeries Gator { get; set; }
        [OutputParameter("Jaws", Color = "Blue", Thickness = 1f)]
        public IIndicatorDataSeries Jaws { get; set; }
        [OutputParameter("Teeth", Color = "Red", Thickness = 1f)]
        public IIndicatorDataSeries Teeth { get; set; }
        [OutputParameter("Lips", Color = "Lime", Thickness = 1f)]
        public IIndicatorDataSeries Lips { get; set; }

        public GatorOscillatorInfo CalculationInfo
        {
            get { return _calculationInfo; }
            set { _calculationInfo = value; }
        }

        /// <summary>
        /// Each line is computed by its own call sharing one CalculationInfo, as for the Alligator; a line's k-th value is
        /// the average of bar k + period - 1, so the jaws shown at bar b (the average of bar b - JawsShift) is
        /// Jaws[b - JawsShift - JawsPeriods + 1], and likewise for the teeth.
        /// </summary>
        public override void Calculate()
        {
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.CalculationSource = CalculationSource.Median;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.Median;
                CalculationInfo.GatorSeries = Gator;
                CalculationInfo.Jaws = Jaws;
                CalculationInfo.Teeth = Teeth;
                CalculationInfo.Lips = Lips;
            }
            Oscillators.GatorOscillator(CalculationInfo, Jaws, JawsPeriods, JawsShift, ref CalculationInfo.SMA1, CalculationInfo.Jaws);
            Oscillators.GatorOscillator(CalculationInfo, Teeth, TeethPeriods, TeethShift, ref CalculationInfo.SMA2, CalculationInfo.Teeth);
            Oscillators.GatorOscillator(CalculationInfo, Lips, LipsPeriods, LipsShift, ref CalculationInfo.SMA3, CalculationInfo.Lips);
            int first = Math.Max(JawsShift + JawsPeriods, TeethShift + TeethPeriods) - 1;
            for (int b = first + Gator.Count; b < MainSeries.Count; b++)
            {
                Gator.Add(MainSeries[b].TradeTime, Math.Abs(Jaws[b - JawsShift - JawsPeriods + 1].Value - Teeth[b - TeethShift - TeethPeriods + 1].Value));
            }
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
