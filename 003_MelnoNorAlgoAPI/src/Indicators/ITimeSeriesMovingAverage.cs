namespace MelnoNor.Algo.API.Indicators{public interface ITimeSeriesMovingAverage:IMovingAverage{CalculationSource Source{get;}IIndicatorDataSeries TSMA{get;}}}
