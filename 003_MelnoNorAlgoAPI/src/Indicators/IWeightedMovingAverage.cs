namespace MelnoNor.Algo.API.Indicators{public interface IWeightedMovingAverage:IMovingAverage{IIndicatorDataSeries WMA{get;}}}
