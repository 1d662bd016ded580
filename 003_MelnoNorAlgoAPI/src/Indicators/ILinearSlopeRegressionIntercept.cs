namespace MelnoNor.Algo.API.Indicators{public interface ILinearRegressionIntercept{int Period{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
