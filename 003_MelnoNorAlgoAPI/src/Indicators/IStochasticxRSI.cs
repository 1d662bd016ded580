namespace MelnoNor.Algo.API.Indicators{public interface IStochasticxRSI{int Period{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
