/*
 * Abstract chart indicator base that feeds a price source, a level count and a moving-average type
 * to Oscillators.RainbowOscillator, which writes the RainBow series. Settings go into a
 * RainbowOscillatorInfo once, on the first Calculate. Unlike the other setup blocks, MainSeries
 * and the output series are rebound on every call.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [IndicatorAttribute("RainbowOscillator", IsOverlay = false, IndicatorGroup = "Oscillators")]
    internal abstract class RainbowOscillator : AlgoIndicator
    {
        private IIndicatorDataSeries _RainBow;

        private CalculationSource _Source;
        private int _Levels;
        private MovingAverageType _MAType;

        private RainbowOscillatorInfo _CalculationInfo;

        public RainbowOscillator()
        {
            CalculationInfo = new RainbowOscillatorInfo();
        }

        [InputParameterAttribute("Source", DefaultValue = CalculationSource.Close)]
        public CalculationSource Source
        {
            get { return this._Source; }
            set { this._Source = value; }
        }


        /// <summary>
        /// Levels defaults to 9 and is passed to the calculator as CalculationPeriod, so it also
        /// sets the start offset below.
        /// </summary>
        [InputParameterAttribute("Levels", DefaultValue = 9)]
        public int Levels
        {
            get { return this._Levels; }
            set { this._Levels = value; }
        }

     
        [InputParameterAttribute("MAType", DefaultValue = MovingAverageType.SMA)]
        public MovingAverageType MAType
        {
            get { return this._MAType; }
            set { this._MAType = value; }
        }


        [OutputParameterAttribute("RainBowOscillator", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries RainBow
        {
            get { return this._RainBow; }
            set { this._RainBow = value; }
        }

        public RainbowOscillatorInfo CalculationInfo
        {
            get { return this._CalculationInfo; }
            set { this._CalculationInfo = value; }
        }


        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.MAType = this.MAType;
                CalculationInfo.CalculationPeriod = this.Levels;
                CalculationInfo.CalculationSource = this.Source;
                CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(this.Source);
            }

            // Rebinding here means a replaced MainSeries or RainBow reference is picked up on
            // later calls too, not only on the first.
            CalculationInfo.MainSeries = MainSeries;
            CalculationInfo.OutputSeries = this.RainBow;
            
            CalculationInfo.CalculationLimitCount = this.MainSeries.Count;
            CalculationInfo.CalculationLimitCount = this.MainSeries.Count;
            // With 9 levels the first call starts at 9; with 40 values in RainBow the next call
            // starts at 49.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? this.RainBow.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;

            Oscillators.RainbowOscillator(CalculationInfo);
            // This is set only after the calculator returns; if the calculator throws, the next
            // call repeats the first-call setup.
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
