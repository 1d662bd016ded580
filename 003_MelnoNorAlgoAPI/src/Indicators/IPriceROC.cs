namespace MelnoNor.Algo.API.Indicators{public interface IPriceROC{IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
