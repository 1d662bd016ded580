namespace MelnoNor.Algo.API.Indicators{public interface IQStickIndicator{int Period{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
