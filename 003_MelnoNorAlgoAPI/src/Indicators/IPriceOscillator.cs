namespace MelnoNor.Algo.API.Indicators{public interface IPriceOscillator{int LongCycle{get;}int ShortCycle{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
