/*
 * Chart indicator that hands the volume oscillator math to
 * FinancialCalculators.Volume.VolumeOscillator through a calculation-info object carrying the
 * period, the main series and the output series. Calculate is incremental: the first call computes
 * from the start, and later calls only from past the results already written.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Utility;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("VolumeOscillator", IsOverlay = false, IndicatorGroup = "Volume")]
    abstract class VolumeOscillator : AlgoIndicator
    {
        int _period;

        [InputParameter("Period", DefaultValue = 8)]
        public int Period {
            get { return _period; }
            set { _period = value; }
        }

        IIndicatorDataSeries _volumeOscillatorData;

        [OutputParameter("VolumeOscillator", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries VolumeOscillatorData {
            get { return _volumeOscillatorData; }
            set { _volumeOscillatorData = value; }
        }

        IndicatorCalculationInfo_2Period5SeriesRequired _calculationInfo;
        public IndicatorCalculationInfo_2Period5SeriesRequired CalculationInfo
        {
            get { return _calculationInfo; }
            set { _calculationInfo = value; }
        }

        /// <summary>
        /// With IsCalculatedFully false, the first Calculate reads Period and computes every
        /// record.
        /// </summary>
        public VolumeOscillator()
        {
            Initialize();
            CalculationInfo = new IndicatorCalculationInfo_2Period5SeriesRequired();
            CalculationInfo.IsCalculatedFully = false;
        }

        public override void Calculate()
        {
            if (!CalculationInfo.IsCalculatedFully)
            {
                // Period and mode are read only before the first full run; later changes to Period
                // are not applied.
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
            }
            CalculationInfo.MainSeries = MainSeries;
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            CalculationInfo.Result1 = VolumeOscillatorData;
            // The first run starts at record 2; later runs start at the output count plus 2, e.g.
            // 50 stored values give 52.
            CalculationInfo.CalcualtionRecordStartIndex = (CalculationInfo.IsCalculatedFully) ? VolumeOscillatorData.Count + 2 : 2;

            MelnoNor.Trading.FinancialCalculators.Volume.VolumeOscillator(CalculationInfo);
            CalculationInfo.IsCalculatedFully = true;
        }
    }
}
