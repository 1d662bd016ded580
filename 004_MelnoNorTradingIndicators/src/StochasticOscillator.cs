/*
 * Chart indicator with three period inputs, a price source and a moving-average type, producing
 * two series that Oscillators.StochasticOscillator writes. A StochasticOscillatorInfo is kept
 * across calls and receives all settings and both output series on the first Calculate. Each call
 * then updates the bar limit and runs the calculator.
 */
using System;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [IndicatorAttribute("StochasticOscillator", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class StochasticOscillator : AlgoIndicator
    {
        private CalculationSource _Source;
        private int _KPeriod;
        private int _Slowingperiod;
        private int _DPeriod;
        private MovingAverageType _MAType;

        private IIndicatorDataSeries _StochasticOscillatorData2;
        private IIndicatorDataSeries _StochasticOscillatorData3;

        private StochasticOscillatorInfo _CalculationInfo;

        public StochasticOscillator()
        {
            CalculationInfo = new StochasticOscillatorInfo();
        }

        /// <summary>
        /// The attribute declares CalculationSource.Open as the lowest allowed Source and Close as
        /// the default.
        /// </summary>
        [InputParameterAttribute("Source", DefaultValue = CalculationSource.Close, MinValue = CalculationSource.Open)]
        public CalculationSource Source
        {
            get { return this._Source; }
            set { this._Source = value; }
        }

        [InputParameterAttribute("%K Periods", DefaultValue = 9)]
        public Int32 KPeriod
        {
            get { return this._KPeriod; }
            set { this._KPeriod = value; }
        }


        [InputParameterAttribute("%k Slowing", DefaultValue = 3)]
        public Int32 Slowingperiod
        {
            get { return this._Slowingperiod; }
            set { this._Slowingperiod = value; }
        }


        [InputParameterAttribute("%D Periods", DefaultValue = 9)]
        public Int32 DPeriod
        {
            get { return this._DPeriod; }
            set { this._DPeriod = value; }
        }


        [InputParameterAttribute("MAType", DefaultValue = MovingAverageType.SMA)]
        public MovingAverageType MAType
        {
            get { return this._MAType; }
            set { this._MAType = value; }
        }


        [OutputParameterAttribute("StochasticOscillator2", Color = "Green", Thickness = 1)]
        public IIndicatorDataSeries StochasticOscillatorData2
        {
            get { return this._StochasticOscillatorData2; }
            set { this._StochasticOscillatorData2 = value; }
        }


        [OutputParameterAttribute("StochasticOscillator3", Color = "Red", Thickness = 1, LineStyle=LineStyle.Dotted)]
        public IIndicatorDataSeries StochasticOscillatorData3
        {
            get { return this._StochasticOscillatorData3; }
            set { this._StochasticOscillatorData3 = value; }
        }


        public StochasticOscillatorInfo CalculationInfo
        {
            get { return this._CalculationInfo; }
            set { this._CalculationInfo = value; }
        }


        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                // The three periods map to three differently named fields: %K to
                // CalculationPeriod, slowing to CalcualtionLongPeriod, and %D to
                // CalcualtionSignalPeriod; with the defaults these are 9, 3 and 9.
                CalculationInfo.CalculationPeriod = this.KPeriod;
                CalculationInfo.CalcualtionLongPeriod = this.Slowingperiod;
                CalculationInfo.CalcualtionSignalPeriod = this.DPeriod;
                CalculationInfo.CalculationSource = this.Source;
                // The mode follows Source through GetMode, as in the other source-driven
                // indicators.
                CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(this.Source);
                CalculationInfo.MAType = this.MAType;
                CalculationInfo.MainSeries = MainSeries;
                // StochasticOscillatorData2 is bound as the slowed %K series and
                // StochasticOscillatorData3 as %D; the dotted red line declared in the attributes
                // is therefore the %D output.
                CalculationInfo.KSlowingSeries = StochasticOscillatorData2;
                CalculationInfo.DSeries = StochasticOscillatorData3;
            }
            // Each call raises the limit to the current bar count; for example, 300 bars gives
            // 300.
            CalculationInfo.CalculationLimitCount = this.MainSeries.Count;
            Oscillators.StochasticOscillator(CalculationInfo);
            // After the first run, changes to any of the five inputs are no longer copied into the
            // info object by this method.
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
