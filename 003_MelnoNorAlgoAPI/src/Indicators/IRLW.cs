namespace MelnoNor.Algo.API.Indicators{public interface IRLW{int Period{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
