/*
 * Chart indicator that sets up a MomentumOscillatorInfo with the period, close-price mode and the
 * host series, and lets Oscillators.MomentumOscillator write MomentumData. The info object is kept
 * between calls, so later calls only advance the limit and the start index.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [IndicatorAttribute("MomentumOscillator", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class MomentumOscillator : AlgoIndicator
    {
        private int _Period;
        private IIndicatorDataSeries _MomentumData;

        private MomentumOscillatorInfo _CalculationInfo;

        public MomentumOscillator()
        {
            CalculationInfo = new MomentumOscillatorInfo();
        }

        [InputParameterAttribute("Periods", DefaultValue = 8)]
        public int Period
        {
            get { return this._Period; }
            set { this._Period = value; }
        }


        [OutputParameterAttribute("MomentumOscillator", Color = "Cyan", Thickness = 1)]
        public IIndicatorDataSeries MomentumData
        {
            get { return this._MomentumData; }
            set { this._MomentumData = value; }
        }


        public MomentumOscillatorInfo CalculationInfo
        {
            get { return this._CalculationInfo; }
            set { this._CalculationInfo = value; }
        }

        public override void Calculate()
        {
            // On the first call only, the period, mode and both series are bound; the output
            // series is passed as Momentum rather than OutputSeries.
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = this.Period;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.Momentum = this.MomentumData;
            }

            CalculationInfo.CalculationLimitCount = this.MainSeries.Count;
            // The start index is offset by the period: with period 8 the first call starts at 8,
            // and with 50 values written the next call starts at 58.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? this.MomentumData.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;
            Oscillators.MomentumOscillator(CalculationInfo);
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
