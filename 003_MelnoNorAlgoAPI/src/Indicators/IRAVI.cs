namespace MelnoNor.Algo.API.Indicators{public interface IRAVI{int ShortPeriod{get;}int LongPeriod{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
