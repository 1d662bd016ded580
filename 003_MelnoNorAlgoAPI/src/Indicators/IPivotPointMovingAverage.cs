namespace MelnoNor.Algo.API.Indicators{public interface IPivotPointMovingAverage{int Period{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
