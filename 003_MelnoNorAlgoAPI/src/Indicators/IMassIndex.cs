namespace MelnoNor.Algo.API.Indicators{public interface IMassIndex{int Period{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
