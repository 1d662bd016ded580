/*
 * Chart indicator that produces two series, RVI and Signal, from the host's high, low and close
 * data, using a period and a moving-average type. A RelativeVigorindexInfo created in the
 * constructor receives both output series on the first Calculate. Oscillators.RelativeVigorindex
 * then fills them on each call, after the limit and resume index are set.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [IndicatorAttribute("RelativeVigorIndex", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class RelativeVigorIndex : AlgoIndicator
    {
        private int _Period;
        private IIndicatorDataSeries _RVI;
        private IIndicatorDataSeries _Signal;
        private MovingAverageType _MAType; 

        private RelativeVigorindexInfo _CalculationInfo;

        public RelativeVigorIndex()
        {
            CalculationInfo = new RelativeVigorindexInfo();
        }

        [InputParameterAttribute("Periods", DefaultValue = 10)]
        public int Period
        {
            get { return this._Period; }
            set { this._Period = value; }
        }

        [InputParameterAttribute("MAType", DefaultValue = MovingAverageType.SMA)]
        public MovingAverageType MAType
        {
            get { return this._MAType; }
            set { this._MAType = value; }
        }

        [OutputParameterAttribute("RelativeVigorIndex", Color = "Green", Thickness = 1)]
        public IIndicatorDataSeries RVI
        {
            get { return this._RVI; }
            set { this._RVI = value; }
        }

        [OutputParameterAttribute("Signal", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries Signal
        {
            get { return this._Signal; }
            set { this._Signal = value; }
        }


        public RelativeVigorindexInfo CalculationInfo
        {
            get { return this._CalculationInfo; }
            set { this._CalculationInfo = value; }
        }


        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = this.Period;
                // The source is fixed to HLC and the mode to None; Period and MAType are the only
                // user settings copied.
                CalculationInfo.CalculationSource = CalculationSource.HLC;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.None;
                CalculationInfo.MAType = this.MAType;
                CalculationInfo.MainSeries = MainSeries;
                // RVI and Signal are bound separately; only RVI's count drives the resume index
                // below.
                CalculationInfo.RVISeries = this.RVI;
                CalculationInfo.SignalSeries = this.Signal;
            }
            CalculationInfo.CalculationLimitCount = this.MainSeries.Count;
            // Period 10 gives a start of 10 on the first call, and a start of 85 once RVI holds 75
            // values.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? this.RVI.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;
            Oscillators.RelativeVigorindex(CalculationInfo);
            // Marks setup as done, so later calls skip rebinding.
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
