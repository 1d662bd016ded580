/*
 * Holds the settings and series for one Chande forecast oscillator calculation. Period, MainSeries
 * and Result are exposed through IChandeForecastOscillator. RegressionPeriod and MAType are plain
 * settings stored here, and MASeries and TimeForecastSeries are intermediate series created with
 * each instance.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class ChandeForecastOscillatorInfo : IndicatorCalculationInfoBase, IChandeForecastOscillator
    {
        /// <summary>
        /// A compile-time constant, so its value is copied into any assembly that reads it, and
        /// changing it requires rebuilding those assemblies.
        /// </summary>
        public const double R2Scale = 0.65;
        /// <summary>
        /// These hold 0 and the enum's default value until RegressionPeriod and MAType are
        /// assigned.
        /// </summary>
        int regressionPeriod;
        MovingAverageType mAType;

        int IChandeForecastOscillator.Period
        {
            get { return CalculationPeriod; }
        }

        IChartDataSeries IChandeForecastOscillator.MainSeries
        {
            get { return MainSeries; }
        }

        IIndicatorDataSeries IChandeForecastOscillator.Result
        {
            get { return OutputSeries; }
        }

        public int RegressionPeriod
        {
            get { return regressionPeriod; }
            set { regressionPeriod = value; }
        }

        public MovingAverageType MAType
        {
            get { return mAType; }
            set { mAType = value; }
        }

        IIndicatorDataSeries outputSeries;
        /// <summary>
        /// Tagged as the output named ChandeForecastOscillator. It is null until assigned, and the
        /// interface's Result returns this same reference.
        /// </summary>
        [OutputParameter("ChandeForecastOscillator")]
        public IIndicatorDataSeries OutputSeries
        {
            get { return outputSeries; }
            set { outputSeries = value; }
        }

        /// <summary>
        /// Returns the readonly input series declared below. That field is set by its initializer,
        /// so this getter never returns null.
        /// </summary>
        public IndicatorInputSeries ChandeForecastOscillatornputSeries
        {
            get { return chandeForecastOscillatorInputSeries; }
        }

        readonly IndicatorInputSeries chandeForecastOscillatorInputSeries = new IndicatorInputSeries();
        public readonly IIndicatorDataSeries MASeries = IndicatorDataHelper.CreateIndicatorDataSeries("MASeries");
        public readonly IIndicatorDataSeries TimeForecastSeries = IndicatorDataHelper.CreateIndicatorDataSeries("TimeForecastSeries");
    }
}
