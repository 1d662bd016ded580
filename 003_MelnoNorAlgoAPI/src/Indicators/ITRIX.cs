namespace MelnoNor.Algo.API.Indicators{public interface ITRIX{int Period{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
