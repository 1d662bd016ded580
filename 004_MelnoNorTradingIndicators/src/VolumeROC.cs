/*
 * Chart indicator for volume rate of change that hands the calculation to
 * FinancialCalculators.Volume.VolumeROC through an IndicatorCalculationInfo holding the period,
 * the main series and the output series. After the first full run, each later call recomputes only
 * the new records.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading;
using MelnoNor.Utility;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("VolumeROC", IsOverlay = false, IndicatorGroup = "Volume")]
    abstract class VolumeROC : AlgoIndicator
    {
        int _period;

        [InputParameter("Periods", DefaultValue = 8)]
        public int Period
        {
            get { return _period; }
            set { _period = value; }
        }

        IIndicatorDataSeries _volumeROCData;

        [OutputParameter("VolumeROC", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries VolumeROCData
        {
            get { return _volumeROCData; }
            set { _volumeROCData = value; }
        }

        IndicatorCalculationInfo _calculationInfo;

        public IndicatorCalculationInfo CalculationInfo
        {
            get { return _calculationInfo; }
            set { _calculationInfo = value; }
        }

        public VolumeROC()
        {
            Initialize();
            CalculationInfo = new IndicatorCalculationInfo();
            CalculationInfo.IsCalculatedFully = false;
            // _period has not been assigned yet at this point, so this holds 0 until Calculate
            // rereads Period before the first run.
            CalculationInfo.CalculationPeriod = Period;
            CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
        }

        public override void Calculate()
        {
            // Once IsCalculatedFully is set, later changes to Period are ignored.
            if (!CalculationInfo.IsCalculatedFully)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
            }
            CalculationInfo.MainSeries = MainSeries;
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            CalculationInfo.Result1 = VolumeROCData;
            // The first run starts at the period; later runs start at the stored count plus the
            // period, e.g. Period 8 with 20 stored results starts at 28.
            CalculationInfo.CalcualtionRecordStartIndex = (CalculationInfo.IsCalculatedFully) ? 
                VolumeROCData.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;
            
            MelnoNor.Trading.FinancialCalculators.Volume.VolumeROC(CalculationInfo);
            // Marks the series so that the next call computes only the records past those already
            // stored.
            CalculationInfo.IsCalculatedFully = true;
        }
    }
}
