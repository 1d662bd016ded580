namespace MelnoNor.Algo.API.Indicators{public interface IVariableMovingAverage{int Period{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
