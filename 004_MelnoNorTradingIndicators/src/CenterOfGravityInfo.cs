/*
 * Holds the input and output series of a centre of gravity calculation. The ICentreOfGravity view
 * reports the inherited CalculationPeriod as its Length.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Centre of gravity settings; Length is the base calculation period.
    /// </summary>
    public class CenterOfGravityInfo : IndicatorCalculationInfoBase, ICentreOfGravity
    {
        /// <summary>
        /// The property has no setter, so this series is created with the object and is never
        /// replaced.
        /// </summary>
        public IndicatorInputSeries CentreOfGravityInputSeries { get; } = new IndicatorInputSeries();

        [OutputParameter("CentreOfGravityOutputSeries")]
        public IIndicatorDataSeries CentreOfGravityOutputSeries { get; set; }
        [OutputParameter("LagOutputSeries")]
        public IIndicatorDataSeries LagOutputSeries { get; set; }

        int ICentreOfGravity.Length => CalculationPeriod;
    }
}
