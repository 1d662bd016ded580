/*
 * Chart indicator driven by two cycle lengths, a price source and a moving-average type. These are
 * copied into a PriceOscillatorInfo, and Oscillators.PriceOscillator writes PriceOscillatorData.
 * The info object lives as long as the indicator. The first Calculate binds settings and series,
 * and every call after that only updates the bar limit and the resume position before invoking the
 * calculator.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [IndicatorAttribute("PriceOscillator", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class PriceOscillator : AlgoIndicator
    {
        private int _LongCycle;
        private int _ShortCycle;
        private IIndicatorDataSeries _PriceOscillatorData;
        private CalculationSource _Source;
        private MovingAverageType _MAType;


        private PriceOscillatorInfo _CalculationInfo;

        public PriceOscillator()
        {
            CalculationInfo = new PriceOscillatorInfo();
        }

        [InputParameterAttribute("Source", DefaultValue = CalculationSource.Close)]
        public CalculationSource Source
        {
            get { return this._Source; }
            set { this._Source = value; }
        }


        [InputParameterAttribute("LongCycle", DefaultValue = 22)]
        public int LongCycle
        {
            get { return this._LongCycle; }
            set { this._LongCycle = value; }
        }


        [InputParameterAttribute("ShortCycle", DefaultValue = 14)]
        public int ShortCycle
        {
            get { return this._ShortCycle; }
            set { this._ShortCycle = value; }
        }


        [InputParameterAttribute("MAType", DefaultValue = MovingAverageType.SMA)]
        public MovingAverageType MAType
        {
            get { return this._MAType; }
            set { this._MAType = value; }
        }


        [OutputParameterAttribute("PriceOscillator", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries PriceOscillatorData
        {
            get { return this._PriceOscillatorData; }
            set { this._PriceOscillatorData = value; }
        }



        public PriceOscillatorInfo CalculationInfo
        {
            get { return this._CalculationInfo; }
            set { this._CalculationInfo = value; }
        }


        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                // ShortCycle becomes CalculationPeriod and LongCycle goes to the separately named
                // long-period field; swapping these assignments would swap the two cycles in the
                // calculator.
                CalculationInfo.CalcualtionLongPeriod = this.LongCycle;
                CalculationInfo.CalculationPeriod = this.ShortCycle;
                CalculationInfo.CalculationSource = this.Source;
                // The mode is derived from Source by IndicatorDataInfo.GetMode, so source and mode
                // stay consistent as long as both are set here together.
                CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(this.Source);
                CalculationInfo.MAType = this.MAType;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = this.PriceOscillatorData;
            }

            // This is refreshed on every call because the host series grows; 500 bars in
            // MainSeries gives a limit of 500.
            CalculationInfo.CalculationLimitCount = this.MainSeries.Count;
            // There is no period offset here, unlike Momentum and PriceROC: with 50 values written
            // it is 50. The calculator resumes each average and the output from their own counts.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? this.PriceOscillatorData.Count : 0;
            Oscillators.PriceOscillator(CalculationInfo);
            // This is set after the calculator runs, so the first call starts at 0 and later calls
            // resume.
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
