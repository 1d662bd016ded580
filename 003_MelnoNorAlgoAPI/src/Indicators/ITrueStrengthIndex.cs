namespace MelnoNor.Algo.API.Indicators{public interface ITrueStrengthIndex{int Period{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
