/*
 * Feeds a triangular moving average indicator through a TriangularMovingAverageInfo object into
 * MovingAverage.TriangularMovingAverage on each Calculate. The info object is created in the
 * constructor. It is filled once, on the first call, with Period, Source, the derived mode, the
 * TMA output and MainSeries. Each call refreshes the bar limit and start index, runs the
 * calculator and sets the flag that blocks repeated setup.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Collections;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    using MelnoNor.Trading.FinancialCalculators;

    [Indicator("TriangularMovingAverage", IsOverlay = true, IndicatorGroup = "MovingAverage")]
    public class TriangularMovingAverage : AlgoIndicator
    {
        private CalculationSource _Source;
        private int _Period;
        private IIndicatorDataSeries _TriangularMovingAverage;
        private TriangularMovingAverageInfo calculationInfo;


        public TriangularMovingAverage()
        {
            this.CalculationInfo = new TriangularMovingAverageInfo();
        }


        [InputParameter("Source", DefaultValue = CalculationSource.Ohlc4)]
        public CalculationSource Source
        {
            get { return _Source; }
            set { _Source = value; }
        }

        [InputParameter("Period", DefaultValue = 14)]
        public int Period
        {
            get { return _Period; }
            set { _Period = value; }
        }

        [OutputParameter("TriangularMovingAverage", Color = "Red", Thickness = 1F)]
        public IIndicatorDataSeries TMA
        {
            get { return _TriangularMovingAverage; }
            set { _TriangularMovingAverage = value; }
        }

        public TriangularMovingAverageInfo CalculationInfo
        {
            get { return calculationInfo; }
            set { calculationInfo = value; }
        }

        public override void Calculate()
        {

            if (!this.CalculationInfo.IsResultHavingValue)
            {
                this.CalculationInfo.CalculationPeriod = this.Period;
                this.CalculationInfo.CalculationSource = this.Source;
                this.CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(this.Source);

                this.CalculationInfo.TMAOutputSeries = this.TMA;
                this.CalculationInfo.MainSeries = this.MainSeries;
            }

            this.CalculationInfo.CalculationLimitCount = this.MainSeries.Count;
            // The offset differs by call: the first starts at Period, and later calls start at
            // TMA.Count plus 2 × Period − 1. With Period 14 the first call starts at 14; with 50
            // stored values the next starts at 50 + 27 = 77.
            this.CalculationInfo.CalcualtionRecordStartIndex =
                this.CalculationInfo.IsResultHavingValue ?
                this.TMA.Count + ((2 * this.CalculationInfo.CalculationPeriod) - 1) :
                this.CalculationInfo.CalculationPeriod;

            MovingAverage.TriangularMovingAverage(this.CalculationInfo);
            // The flag is set after the calculator so the next call takes the 2 × Period − 1
            // branch.
            this.CalculationInfo.IsResultHavingValue = true;

        }
    }
}
