namespace MelnoNor.Algo.API.Indicators{public interface ITrueRange{IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
