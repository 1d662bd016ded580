/*
 * Chart overlay that passes minimum and maximum acceleration factors, an HLC source and the host
 * series to Oscillators.ParabolicSAR, which fills the PSAR series. A ParabolicSARInfo created in
 * the constructor carries the settings across calls. The first Calculate binds them, and each call
 * then sets how many bars exist and where to resume.
 */
using System;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [IndicatorAttribute("ParabolicSAR", IsOverlay = true, IndicatorGroup = "Oscillators")]
    public class ParabolicSAR : AlgoIndicator
    {
        private double _MinAF;
        private double _MaxAF;
        private IIndicatorDataSeries _PSAR;

        private ParabolicSARInfo _CalculationInfo;

        public ParabolicSAR()
        {
            CalculationInfo = new ParabolicSARInfo();
        }

        /// <summary>
        /// These are acceleration-factor inputs: MinAF defaults to 0.02 and MaxAF to 0.2, and both
        /// are copied into the info object as given.
        /// </summary>
        [InputParameterAttribute("MinAF", DefaultValue = 0.02)]
        public Double MinAF
        {
            get { return this._MinAF; }
            set { this._MinAF = value; }
        }


        [InputParameterAttribute("MaxAF", DefaultValue = 0.200)]
        public Double MaxAF
        {
            get { return this._MaxAF; }
            set { this._MaxAF = value; }
        }

        [OutputParameterAttribute("ParabolicSAR", Color = "Cyan", Thickness = 1)]
        public IIndicatorDataSeries PSAR
        {
            get { return this._PSAR; }
            set { this._PSAR = value; }
        }


        public ParabolicSARInfo CalculationInfo
        {
            get { return this._CalculationInfo; }
            set { this._CalculationInfo = value; }
        }


        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                // Both factors are copied only on the first call; edits to MinAF or MaxAF after
                // that are not forwarded by this method.
                CalculationInfo.MinAF = this.MinAF;
                CalculationInfo.MaxAF = this.MaxAF;
                CalculationInfo.CalculationSource = CalculationSource.HLC;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.None;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = this.PSAR;
            }

            CalculationInfo.CalculationLimitCount = this.MainSeries.Count;
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? this.PSAR.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;
            Oscillators.ParabolicSAR(CalculationInfo);
            // Marks the info as populated, so the next call resumes from the output's count
            // instead of rebinding.
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
