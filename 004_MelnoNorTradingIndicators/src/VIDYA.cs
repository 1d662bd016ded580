/*
 * Wraps MovingAverage.VIDYA as a chart indicator, passing it a VIDYAInfo object built in the
 * constructor. Only Period is an input here. The first Calculate fixes the source to Close and the
 * mode to ClosePrice and stores MainSeries and the output series. A flag keeps that setup from
 * running again, while each call refreshes the bar limit and start index.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Collections;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    using MelnoNor.Trading.FinancialCalculators;

    [Indicator("VIDYA", IsOverlay = true, IndicatorGroup = "MovingAverage")]
    public class VIDYA : AlgoIndicator
    {
        private int _Period;
        private IIndicatorDataSeries _VariableMovingAverage;
        private VIDYAInfo calculationInfo;


        public VIDYA()
        {
            this.CalculationInfo = new VIDYAInfo();
        }


        [InputParameter("Periods", DefaultValue = 14)]
        public int Period
        {
            get { return _Period; }
            set { _Period = value; }
        }

        [OutputParameter("VIDYA", Color = "Blue", Thickness = 1F)]
        public IIndicatorDataSeries VIDYAData
        {
            get { return _VariableMovingAverage; }
            set { _VariableMovingAverage = value; }
        }

        public VIDYAInfo CalculationInfo
        {
            get { return calculationInfo; }
            set { calculationInfo = value; }
        }

        public override void Calculate()
        {

            if (!this.CalculationInfo.IsResultHavingValue)
            {
                this.CalculationInfo.CalculationPeriod = this.Period;
                // Source and mode are hard-coded to closing prices; there is no input to change
                // them.
                this.CalculationInfo.CalculationSource = CalculationSource.Close;
                this.CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;

                this.CalculationInfo.MainSeries = this.MainSeries;
                this.CalculationInfo.VIDYAOutputSeries = this.VIDYAData;
            }

            this.CalculationInfo.CalculationLimitCount = this.MainSeries.Count;
            // Period 14 starts at 14 on the first call; with 25 VIDYAData values stored, the next
            // call starts at 39.
            this.CalculationInfo.CalcualtionRecordStartIndex = this.CalculationInfo.IsResultHavingValue ? this.VIDYAData.Count + this.CalculationInfo.CalculationPeriod : this.CalculationInfo.CalculationPeriod;

            MovingAverage.VIDYA(this.CalculationInfo);
            this.CalculationInfo.IsResultHavingValue = true;

        }
    }
}
