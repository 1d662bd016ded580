/*
 * Provides a moving-average envelope overlay with upper and lower outputs, handing the arithmetic
 * to Bands.MovingAverageEnvelope through a MovingAverageEnvelopeInfo created once per indicator.
 * Source, Period, MAType and Shift are copied into the info only before the first result, so later
 * edits to these properties do not reach it. The bar limit and start index are recomputed on every
 * call.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.Algorithm;
using MelnoNor.Algo.API.Collections;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("MovingAverageEnvelope", IsOverlay = true, IndicatorGroup = "Bands")]
    public class MovingAverageEnvelope : AlgoIndicator
    {
        public MovingAverageEnvelope()
        {
            CalculationInfo = new MovingAverageEnvelopeInfo();
        }

        CalculationSource _source;
        [InputParameter("Source", DefaultValue = CalculationSource.Typical)]
        public CalculationSource Source { get => _source; set => _source = value; }

        int _period;
        [InputParameter("Periods", DefaultValue = 14)]
        public int Period { get => _period; set => _period = value; }

        MovingAverageType _maType;
        [InputParameter("MAType", DefaultValue = MovingAverageType.EMA)]
        public MovingAverageType MAType { get => _maType; set => _maType = value; }


        /// <summary>
        /// Unlike the integer inputs, Shift is a double, so fractional values such as the 0.1
        /// default reach the info unchanged.
        /// </summary>
        double _shift;
        [InputParameter("Shift", DefaultValue = 0.1)]
        public double Shift { get => _shift; set => _shift = value; }


        IIndicatorDataSeries _MAEnvelopeUpper = null;
        [OutputParameter("MovingAverageEnvelopeUpper", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries MAEnvelopeUpper { get => _MAEnvelopeUpper; set => _MAEnvelopeUpper = value; }

        IIndicatorDataSeries _MAEnvelopeLower = null;
        [OutputParameter("MovingAverageEnvelopeLower", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries  MAEnvelopeLower { get => _MAEnvelopeLower; set => _MAEnvelopeLower = value; }


        MovingAverageEnvelopeInfo calculationInfo;
        public MovingAverageEnvelopeInfo CalculationInfo { get => calculationInfo; set => calculationInfo = value; }

    

        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationSource = Source;
                // The mode is derived from Source by IndicatorDataInfo.GetMode rather than chosen
                // separately.
                CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(Source);
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.MAType = MAType;
                CalculationInfo.Shift = Shift;

                CalculationInfo.MainSeries = MainSeries;
                // Only two outputs are bound; this indicator exposes no middle series.
                CalculationInfo.UpperOutputSeries = MAEnvelopeUpper;
                CalculationInfo.LowerOutputSeries = MAEnvelopeLower;
            }

            // This is refreshed every call so the limit follows the current number of bars.
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The resume point counts MAEnvelopeUpper. Period 20 with 30 upper values gives 50,
            // and the first pass starts at 20.
            CalculationInfo.CalcualtionRecordStartIndex =
                CalculationInfo.IsResultHavingValue ?
                (MAEnvelopeUpper.Count + CalculationInfo.CalculationPeriod) :
                CalculationInfo.CalculationPeriod;

            MelnoNor.Trading.FinancialCalculators.Bands.MovingAverageEnvelope(CalculationInfo);
            // The flag is set last, so a throwing calculator leaves it false and the next call
            // rebinds the settings.
            CalculationInfo.IsResultHavingValue = true;
            
        }

    }
}
