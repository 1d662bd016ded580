namespace MelnoNor.Algo.API.Indicators{public interface IMcGinelyDynamic{int Period{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
