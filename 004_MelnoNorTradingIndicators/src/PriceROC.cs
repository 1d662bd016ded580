/*
 * Chart indicator that feeds a chosen price source and a period to Oscillators.PriceROC, which
 * writes PriceROCData. A PriceROCInfo made in the constructor keeps the settings between calls.
 * The first Calculate fills it, and each call sets the bar-count limit and the index at which to
 * resume.
 */
using System;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [IndicatorAttribute("PriceROC", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class PriceROC : AlgoIndicator
    {
        private int _Period;
        private IIndicatorDataSeries _PriceROCData;

        private PriceROCInfo _CalculationInfo;
        private CalculationSource _Source;

        public PriceROC()
        {
            CalculationInfo = new PriceROCInfo();
        }

        [InputParameterAttribute("Source", DefaultValue = CalculationSource.Close)]
        public CalculationSource Source
        {
            get { return this._Source; }
            set { this._Source = value; }
        }


        [InputParameterAttribute("Periods", DefaultValue = 8)]
        public Int32 Period
        {
            get { return this._Period; }
            set { this._Period = value; }
        }


        [OutputParameterAttribute("PriceROC", Color = "Cyan", Thickness = 1)]
        public IIndicatorDataSeries PriceROCData
        {
            get { return this._PriceROCData; }
            set { this._PriceROCData = value; }
        }


        public PriceROCInfo CalculationInfo
        {
            get { return this._CalculationInfo; }
            set { this._CalculationInfo = value; }
        }


        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = this.Period;
                CalculationInfo.CalculationSource = this.Source;
                // GetMode maps the selected Source to the calculation mode, keeping the two in
                // step.
                CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(this.Source);
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = this.PriceROCData;
            }
            // The limit follows the current bar count of MainSeries on each call.
            CalculationInfo.CalculationLimitCount = this.MainSeries.Count;
            // Resumes past the values already written plus the period: with Period 8 the first
            // call starts at 8, and after 30 values it starts at 38.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? this.PriceROCData.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;
            Oscillators.PriceROC(CalculationInfo);
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
