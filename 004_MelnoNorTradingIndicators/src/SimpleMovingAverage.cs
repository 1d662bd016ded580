/*
 * Connects a simple moving average indicator to MovingAverage.SimpleMovingAverage through a
 * SimpleMovingAverageInfo object created in the constructor. The first Calculate stores Period,
 * Source, the mode derived from Source, MainSeries and the SMA output in that object. The
 * IsResultHavingValue flag then stops those fields from being set again. Each call updates the bar
 * limit and start index, invokes the calculator and sets the flag.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Collections;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    using MelnoNor.Trading.FinancialCalculators;

    [Indicator("SimpleMovingAverage", IsOverlay = true, IndicatorGroup = "MovingAverage")]
    public class SimpleMovingAverage : AlgoIndicator
    {
        private CalculationSource _Source;
        private int _Period;
        private IIndicatorDataSeries _SimpeMovingAverage;
        private SimpleMovingAverageInfo calculationInfo;


        public SimpleMovingAverage()
        {
            this.CalculationInfo = new SimpleMovingAverageInfo();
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

        [OutputParameter("SimpleMovingAverage",  Color = "Red", Thickness = 1F)]
        public IIndicatorDataSeries SMA
        {
            get { return _SimpeMovingAverage; }
            set { _SimpeMovingAverage = value; }
        }

        public SimpleMovingAverageInfo CalculationInfo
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
                // GetMode maps the chosen Source to the mode the calculator works in, so the two
                // are set together and only once.
                this.CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(this.Source);
                this.CalculationInfo.MainSeries = this.MainSeries;
                this.CalculationInfo.SMAOutputSeries = this.SMA;
            }

            // The limit tracks MainSeries.Count on every call, unlike the settings captured above.
            this.CalculationInfo.CalculationLimitCount = this.MainSeries.Count;
            // Period 14 gives a start of 14 on the first call; with 200 SMA values stored, later
            // calls start at 214.
            this.CalculationInfo.CalcualtionRecordStartIndex = this.CalculationInfo.IsResultHavingValue ? this.SMA.Count + this.CalculationInfo.CalculationPeriod : this.CalculationInfo.CalculationPeriod;

            MovingAverage.SimpleMovingAverage(this.CalculationInfo);
            this.CalculationInfo.IsResultHavingValue = true;
        }
    }
}
