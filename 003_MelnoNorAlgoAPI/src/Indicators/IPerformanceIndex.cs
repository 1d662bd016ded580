namespace MelnoNor.Algo.API.Indicators{public interface IPerformanceIndex{IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
