using MelnoNor.Algo.API.Collections;
using System;

namespace MelnoNor.Algo.API
{
    /// <summary>
    /// An Indicator may provide multiple outputs. By default the indicator result is store in a list
    /// of IIndicatorData.
    /// An indicator data contains the time of the data point and its corresponding value.
    /// More IIndicatorData objects can be added to the IIndicatorDataSeries to store the historical
    /// data of an indicator.
    /// </summary>
    public interface IIndicatorDataSeries: IDataSeries, IReadonlyCollection<IIndicatorData>
    {
        /// <summary>
        /// Adds a new IIndicatorData object to the IIndicatorDataSeries
        /// </summary>
        void Add(DateTime time, double value);

        /// <summary>
        /// Adds a new IIndicatorData object to the IIndicatorDataSeries
        /// </summary>
        void Add(IIndicatorData data);

        /// <summary>
        /// Removes all the objects in the list.
        /// </summary>
        void Clear();
    }
}
