namespace MelnoNor.Algo.API
{
    /// <summary>
    /// Specifies what type of object to be drawn on the chart.
    /// </summary>
    public enum ObjectType
    {
        /// <summary>
        /// plots the series using Line object on the chart.
        /// </summary>
        /// <remarks>
        /// The attribute must be applied to a property of type <see cref="MelnoNor.Algo.API.IIndicatorDataSeries"/>, otherwise it is ignored.
        /// </remarks>
        Line,

        /// <summary>
        /// plots the series using Histogram object on the chart.
        /// </summary>
        /// <remarks>
        /// The attribute must be applied to a property of type <see cref="MelnoNor.Algo.API.IIndicatorDataSeries"/>, otherwise it is ignored.
        /// </remarks>
        Histogram,

        /// <summary>
        /// plots the series using Arrow object on the chart.
        /// </summary>
        /// <remarks>
        /// The attribute must be applied to a property of type <see cref="MelnoNor.Algo.API.IIndicatorDataSeries"/>, otherwise it is ignored.
        /// </remarks>
        Arrow,

        /// <summary>
        /// plots the series using Text object on the chart.
        /// </summary>
        /// <remarks>
        /// The attribute must be applied to a property of type <see cref="MelnoNor.Algo.API.IIndicatorDataSeries"/>, otherwise it is ignored.
        /// </remarks>
        Text
    }
}
