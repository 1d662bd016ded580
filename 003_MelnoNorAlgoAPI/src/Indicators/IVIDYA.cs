namespace MelnoNor.Algo.API.Indicators{public interface IVIDYA{CalculationSource Source{get;}int Period{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
