namespace MelnoNor.Algo.API.Indicators{public interface IMedian{IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
