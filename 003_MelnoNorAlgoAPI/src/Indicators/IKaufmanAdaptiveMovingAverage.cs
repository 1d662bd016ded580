namespace MelnoNor.Algo.API.Indicators{public interface IKaufmanAdaptiveMovingAverage{int Period{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
