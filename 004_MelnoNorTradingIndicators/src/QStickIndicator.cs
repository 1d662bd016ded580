/*
 * Feeds a QStick indicator's settings and output series into a QStickIndicatorInfo object and
 * calls MovingAverage.QStick with it on each Calculate. The constructor creates the info object.
 * The first Calculate fills it with Period, Source, a fixed mode, the output and MainSeries, and a
 * flag skips that setup on later calls. The bar limit and start index are refreshed every time.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Collections;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("QStickIndicator", IsOverlay = false, IndicatorGroup = "MovingAverage")]
    public class QStickIndicator : AlgoIndicator
    {
        private CalculationSource _Source;
        private int _Period;
        private IIndicatorDataSeries _QStick;
        private QStickIndicatorInfo calculationInfo;


        public QStickIndicator()
        {
            this.CalculationInfo = new QStickIndicatorInfo();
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

        [OutputParameter("QStickIndicator", Color = "Cyan", Thickness = 1F)]
        public IIndicatorDataSeries QSTICK
        {
            get { return _QStick; }
            set { _QStick = value; }
        }

        public QStickIndicatorInfo CalculationInfo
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
                // The mode is fixed to HML whatever Source is picked, even though Source is still
                // copied into CalculationSource above.
                this.CalculationInfo.CalculationMode = IndicatorCalculationMode.HML;

                this.CalculationInfo.QStickOutputSeries = this.QSTICK;
                this.CalculationInfo.MainSeries = this.MainSeries;
            }

            this.CalculationInfo.CalculationLimitCount = this.MainSeries.Count;
            // With Period 14, the first call starts at 14; once QSTICK holds 30 values, the next
            // call starts at 44.
            this.CalculationInfo.CalcualtionRecordStartIndex = this.CalculationInfo.IsResultHavingValue ? this.QSTICK.Count + this.CalculationInfo.CalculationPeriod : this.CalculationInfo.CalculationPeriod;

            MovingAverage.QStick(this.CalculationInfo);
            // The flag is set only after the calculator returns, so an exception thrown inside it
            // leaves setup to run again on the next call.
            this.CalculationInfo.IsResultHavingValue = true;

        }
    }
}
