namespace MelnoNor.Algo.API.Indicators{public interface ISimpleMovingAverage:IMovingAverage{IIndicatorDataSeries SMA{get;}}}
