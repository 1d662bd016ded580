/*
 * Connects a variable moving average indicator to MovingAverage.VariableMovingAverage through a
 * VariableMovingAverageInfo object created in the constructor. On the first Calculate the object
 * receives Period, Source, the mode derived from Source, MainSeries and the VMA output. Setting
 * IsResultHavingValue afterwards makes later calls skip that step. Every call still updates the
 * bar limit and start index before the calculator runs.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Collections;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    using MelnoNor.Trading.FinancialCalculators;

    [Indicator("VariableMovingAverage", IsOverlay = true, IndicatorGroup = "MovingAverage")]
    public class VariableMovingAverage : AlgoIndicator
    {
        private CalculationSource _Source;
        private int _Period;
        private IIndicatorDataSeries _VariableMovingAverage;
        private VariableMovingAverageInfo calculationInfo;


        public VariableMovingAverage()
        {
            this.CalculationInfo = new VariableMovingAverageInfo();
        }

        [InputParameter("Source",DefaultValue = CalculationSource.Ohlc4)]
        public CalculationSource Source
        {
            get { return _Source; }
            set { _Source = value; }
        }

        [InputParameter("Periods", DefaultValue = 14)]
        public int Period
        {
            get { return _Period; }
            set { _Period = value; }
        }

        [OutputParameter("VariableMovingAverage", Color = "Blue", Thickness = 1F)]
        public IIndicatorDataSeries VMA
        {
            get { return _VariableMovingAverage; }
            set { _VariableMovingAverage = value; }
        }

        public VariableMovingAverageInfo CalculationInfo
        {
            get { return calculationInfo; }
            set { calculationInfo = value; }
        }

        public override void Calculate()
        {

            // After the first call this block is skipped, so settings edited later keep their
            // first values in the info object.
            if (!this.CalculationInfo.IsResultHavingValue)
            {
                this.CalculationInfo.CalculationPeriod = this.Period;
                this.CalculationInfo.CalculationSource = this.Source;
                this.CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(this.Source);

                this.CalculationInfo.MainSeries = this.MainSeries;
                this.CalculationInfo.VMAOutputSeries = this.VMA;
            }

            // The limit is set on every call from MainSeries.Count; for example, 500 bars loaded
            // gives a limit of 500.
            this.CalculationInfo.CalculationLimitCount = this.MainSeries.Count;
            // On the first call the start equals Period; later it is VMA.Count + Period, so 120
            // values and Period 14 give 134.
            this.CalculationInfo.CalcualtionRecordStartIndex = this.CalculationInfo.IsResultHavingValue ? this.VMA.Count + this.CalculationInfo.CalculationPeriod : this.CalculationInfo.CalculationPeriod;

            MovingAverage.VariableMovingAverage(this.CalculationInfo);
            this.CalculationInfo.IsResultHavingValue = true;
        }
    }
}
