namespace MelnoNor.Algo.API.Indicators{public interface IVerticalHorizontalFilter{int Period{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
