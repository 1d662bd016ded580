/*
 * Factory for indicator data points, either empty or holding a given time and value.
 */
using System;

namespace MelnoNor.Algo.API
{
    public interface IIndicatorDataFactory
    {
        IIndicatorData CreateIndicatorData();

        IIndicatorData CreateIndicatorData(DateTime time, double value);
    }
}
