/*
 * Chart indicator that binds a period, an HLC source and the host series into an RLWInfo and lets
 * Oscillators.RLW fill RLWData. The info object is kept across calls, so later calls only move the
 * limit and the resume index.
 */
using System;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [IndicatorAttribute("RLW", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class RLW : AlgoIndicator
    {
        private int _Period;
        private IIndicatorDataSeries _RLWData;

        private RLWInfo _CalculationInfo;

        public RLW()
        {
            CalculationInfo = new RLWInfo();
        }

        [InputParameterAttribute("Periods", DefaultValue = 8)]
        public Int32 Period
        {
            get { return this._Period; }
            set { this._Period = value; }
        }


        [OutputParameterAttribute("LarryWilliams%R", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries RLWData
        {
            get { return this._RLWData; }
            set { this._RLWData = value; }
        }



        public RLWInfo CalculationInfo
        {
            get { return this._CalculationInfo; }
            set { this._CalculationInfo = value; }
        }


        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                // The source is fixed to HLC and the mode to close price; only Period comes from
                // the user, and only on the first call.
                CalculationInfo.CalculationPeriod = this.Period;
                CalculationInfo.CalculationSource = CalculationSource.HLC;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = this.RLWData;
            }

            CalculationInfo.CalculationLimitCount = this.MainSeries.Count;
            // With Period 14 the first call starts at 14; once RLWData holds 100 values it starts
            // at 114.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? this.RLWData.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;
            Oscillators.RLW(CalculationInfo);
            // This flag makes the binding block above run only once.
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
