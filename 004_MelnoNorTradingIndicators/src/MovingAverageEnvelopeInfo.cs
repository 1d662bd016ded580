/*
 * Holds the settings and series for a moving average envelope: a scale factor, a shift, the moving
 * average type, an input series container, two named working series and two assignable envelope
 * outputs. IMovingAverageEnvelope exposes the two envelopes plus the inherited period and main
 * series. The settings are reachable only through this class.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class MovingAverageEnvelopeInfo : IndicatorCalculationInfoBase, IMovingAverageEnvelope
    {
        private readonly IndicatorInputSeries envelopeInputSeries = new IndicatorInputSeries();

        /// <summary>
        /// R2Scale (0.65) and Shift (0.0) are both public mutable defaults per instance, and this
        /// class only stores them.
        /// </summary>
        public double R2Scale = 0.65;

        public double Shift = 0.0;

        public IndicatorInputSeries EnvelopeInputSeries
        {
            get { return envelopeInputSeries; }
        }

        /// <summary>
        /// Until it is set, maType holds the default value of MovingAverageType.
        /// </summary>
        private MovingAverageType maType;
        public MovingAverageType MAType
        {
            get { return maType; }
            set { maType = value; }
        }

        public readonly IIndicatorDataSeries MASeries = IndicatorDataHelper.CreateIndicatorDataSeries("MASeries");
        public readonly IIndicatorDataSeries CalculationSeries = IndicatorDataHelper.CreateIndicatorDataSeries("CalculationSeries");


         private IIndicatorDataSeries upperOutputSeries;
         /// <summary>
         /// The blank line after this attribute does not detach it, so it still applies to
         /// UpperOutputSeries.
         /// </summary>
         [OutputParameter("UpperEnvelope")]

        public IIndicatorDataSeries UpperOutputSeries
        {
            get { return upperOutputSeries; }
            set { upperOutputSeries = value; }
        }

        private IIndicatorDataSeries lowerOutputSeries;
         [OutputParameter("LowerEnvelope")]
        public IIndicatorDataSeries LowerOutputSeries
        {
            get { return lowerOutputSeries; }
            set { lowerOutputSeries = value; }
        }

        #region IMovingAverageEnvelope Members

        int IMovingAverageEnvelope.Period
        {
            get { return CalculationPeriod; }
        }

        IChartDataSeries IMovingAverageEnvelope.MainSeries
        {
            get { return MainSeries; }
        }

        IIndicatorDataSeries IMovingAverageEnvelope.UpperEnvelope
        {
            get { return UpperOutputSeries; }
        }

        IIndicatorDataSeries IMovingAverageEnvelope.LowerEnvelope
        {
            get { return LowerOutputSeries; }
        }

        #endregion

    }
}
