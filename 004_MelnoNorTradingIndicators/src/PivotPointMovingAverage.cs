/*
 * Wires a chart indicator's inputs and output series into a PivotPointMovingAverageInfo object and
 * hands it to MovingAverage.PivotPointMovingAverage on each Calculate call. The info object is
 * created once in the constructor and is the shared state. The first Calculate copies Source,
 * Period, the derived mode, MainSeries and the PPMA output into it, and a flag keeps that copy
 * from repeating. Every call then refreshes the bar limit and start index before calling the
 * calculator.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Collections;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("PivotPointMovingAverage", IsOverlay = true, IndicatorGroup = "MovingAverage")]
    public class PivotPointMovingAverage : AlgoIndicator
    {
        private CalculationSource _Source;
        private int _Period;
        private IIndicatorDataSeries _PivotPointMovingAverage;
        private PivotPointMovingAverageInfo calculationInfo;

        public PivotPointMovingAverage()
        {
            this.CalculationInfo = new PivotPointMovingAverageInfo();
        }

        [InputParameter("Source", DefaultValue = CalculationSource.Ohlc4)]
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

        [OutputParameter("PivotPointMovingAverage", Color = "Blue", Thickness = 1F)]
        public IIndicatorDataSeries PPMA
        {
            get { return _PivotPointMovingAverage; }
            set { _PivotPointMovingAverage = value; }
        }

        public PivotPointMovingAverageInfo CalculationInfo
        {
            get { return calculationInfo; }
            set { calculationInfo = value; }
        }


        public override void Calculate()
        {

            // Setup runs only while the flag is unset, so a Source or Period changed after the
            // first Calculate no longer reaches the calculator.
            if (!this.CalculationInfo.IsResultHavingValue)
            {
                this.CalculationInfo.CalculationPeriod = this.Period;
                this.CalculationInfo.CalculationSource = this.Source;
                this.CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(this.Source);
                this.CalculationInfo.MainSeries = this.MainSeries;
                this.CalculationInfo.PPMAOutputSeries = this.PPMA;
            }

            this.CalculationInfo.CalculationLimitCount = this.MainSeries.Count;
            // The first call starts at Period; later calls start past what PPMA already holds. For
            // example, Period 14 with 100 output values gives 114.
            this.CalculationInfo.CalcualtionRecordStartIndex = this.CalculationInfo.IsResultHavingValue ? this.PPMA.Count + this.CalculationInfo.CalculationPeriod : this.CalculationInfo.CalculationPeriod;

            MovingAverage.PivotPointMovingAverage(this.CalculationInfo);

            this.CalculationInfo.IsResultHavingValue = true;
        }
    }
}
