namespace MelnoNor.Algo.API.Indicators{public interface IUltimateOscillator{int Cycle1{get;}int Cycle2{get;}int Cycle3{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
