/*
 * Holds the settings and series for one detrended price oscillator calculation, exposing Period,
 * MainSeries and Result through IDetrendedPriceOscillator. MAType is stored here. MASeries and
 * CalculationSeries are readonly intermediate series created with each instance, and the result is
 * whatever series is assigned to OutputSeries.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class DetrendedPriceOscillatorInfo : IndicatorCalculationInfoBase , IDetrendedPriceOscillator
    {
        /// <summary>
        /// A public, mutable instance field, so any holder of the object can change this value for
        /// that object alone.
        /// </summary>
        public double R2Scale = 0.65;
        MovingAverageType mAType;
        public MovingAverageType MAType
        {
            get { return mAType; }
            set { mAType = value; }
        }

        IIndicatorDataSeries outputSeries;
        [OutputParameter("DetrendedPriceOscillator")]
        public IIndicatorDataSeries OutputSeries
        {
            get { return outputSeries; }
            set { outputSeries = value; }
        }

        /// <summary>
        /// Returns the readonly input series declared below. That series is created by its field
        /// initializer, so this getter is never null.
        /// </summary>
        public IndicatorInputSeries DetrendedPriceOscillatornputSeries
        {
            get { return detrendedPriceOscillatornputSeries; }
        }

        readonly IndicatorInputSeries detrendedPriceOscillatornputSeries = new IndicatorInputSeries();
        public readonly IIndicatorDataSeries MASeries = IndicatorDataHelper.CreateIndicatorDataSeries("MASeries");
        public readonly IIndicatorDataSeries CalculationSeries = IndicatorDataHelper.CreateIndicatorDataSeries("CalculationSeries");

        int IDetrendedPriceOscillator.Period
        {
            get { return CalculationPeriod; }
        }


        IChartDataSeries IDetrendedPriceOscillator.MainSeries
        {
            get { return MainSeries; }
        }

        IIndicatorDataSeries IDetrendedPriceOscillator.Result
        {
            get { return OutputSeries; }
        }
    }
}
