namespace MelnoNor.Algo.API.Indicators{public interface ITypicalPrice{IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
