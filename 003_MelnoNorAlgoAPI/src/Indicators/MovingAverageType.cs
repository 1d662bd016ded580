namespace MelnoNor.Algo.API.Indicators{public enum MovingAverageType{Simple=1,Exponential=2,TimeSeries=3,Triangular=4,Variable=5,VIDYA=6,WellesWilderSmoothing=7,Weighted=8}}
