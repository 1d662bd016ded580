namespace MelnoNor.Algo.API.Indicators{public interface ISmoothedMovingAverage{int Period{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
