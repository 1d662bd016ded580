/*
 * Chart overlay that fills the MD series by configuring a McGinelyDynamicInfo from the period and
 * the host's main series, then handing it to Oscillators.McGinelyDynamic. The info object persists
 * across Calculate calls. The first call copies the settings and series into it, and every call
 * refreshes the bar limit and start index before the calculator runs.
 */
using System;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [IndicatorAttribute("McGinelyDynamic", IsOverlay = true, IndicatorGroup = "Oscillators")]
    public class McGinelyDynamic : AlgoIndicator
    {
        private int _Period;
        private IIndicatorDataSeries _MD;

        /// <summary>
        /// Holds the settings between calls; it is created in the constructor, so it exists before
        /// the first Calculate.
        /// </summary>
        private McGinelyDynamicInfo _CalculationInfo;

        public McGinelyDynamic()
        {
            CalculationInfo = new McGinelyDynamicInfo();
        }

        [InputParameterAttribute("Periods", DefaultValue = 8)]
        public Int32 Period
        {
            get { return this._Period; }
            set { this._Period = value; }
        }


        [OutputParameterAttribute("McGinelyDynamic%R", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries MD
        {
            get { return this._MD; }
            set { this._MD = value; }
        }



        public McGinelyDynamicInfo CalculationInfo
        {
            get { return this._CalculationInfo; }
            set { this._CalculationInfo = value; }
        }


        public override void Calculate()
        {
            // Settings and series are copied only while no result exists yet, so a Period changed
            // later is not passed on by this method.
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = this.Period;
                CalculationInfo.CalculationSource = CalculationSource.HLC;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = this.MD;
            }

            CalculationInfo.CalculationLimitCount = this.MainSeries.Count;
            // Resumes from the number of values already in MD, with no period offset: 0 on the
            // first call, and 120 once 120 values are written.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? this.MD.Count : 0;
            Oscillators.McGinelyDynamic(CalculationInfo);
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
