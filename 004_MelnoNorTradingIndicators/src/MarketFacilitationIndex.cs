/*
 * Feeds bar data to Index.MarketFacilitationIndex, writing to the MFI output with a default period
 * of 8. The period and close-price mode are stored only until the first run completes. The main
 * series, limit and output are rebound on every call. Each call starts two positions past the
 * output already written.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;
namespace MelnoNor.Trading.Indicators;

[IndicatorAttribute("MarketFacilitationIndex", IsOverlay = false, IndicatorGroup = "Index")]
abstract class MarketFacilitationIndex : AlgoIndicator
{
    int _Period;
    IIndicatorDataSeries _MFI;
    IndicatorCalculationInfo _CalculationInfo;

    public MarketFacilitationIndex()
    {
        Initialize();
        CalculationInfo = new IndicatorCalculationInfo();
        CalculationInfo.IsCalculatedFully = false;
    }

    [InputParameter("Periods", DefaultValue = 8)]
    public int Period { get => _Period; set => _Period = value; }

    [OutputParameter("MarketFacilitationIndex", Color = "Red", Thickness = 1f)]
    public IIndicatorDataSeries MFI { get => _MFI; set => _MFI = value; }

    public IndicatorCalculationInfo CalculationInfo { get => _CalculationInfo; set => _CalculationInfo = value; }

    public override void Calculate()
    {
        if (!CalculationInfo.IsCalculatedFully)
        {
            CalculationInfo.CalculationPeriod = Period;
            CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
        }
        CalculationInfo.MainSeries = MainSeries;
        CalculationInfo.CalculationLimitCount = MainSeries.Count;
        CalculationInfo.Result1 = MFI;
        // The start index is offset by two. The first run begins at 2, and with 20 values already
        // in MFI the next run begins at 22.
        CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsCalculatedFully ? MFI.Count + 2 : 2;
        Index.MarketFacilitationIndex(CalculationInfo);
        // Marks the info as calculated, so later calls keep the stored period and mode and only
        // extend the output.
        CalculationInfo.IsCalculatedFully = true;
    }
}
