/*
 * Computes a performance series for a selectable price source through Index.PerformanceIndex. The
 * first Calculate stores the source, the mode derived from it by IndicatorDataInfo.GetMode, the
 * main series and the output. Later calls only update the limit and move the start index two past
 * the output length. No period is involved.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;
namespace MelnoNor.Trading.Indicators;

[IndicatorAttribute("PerformanceIndex", IsOverlay = false, IndicatorGroup = "Index")]
public class PerformanceIndex : AlgoIndicator
{
    CalculationSource _Source;
    IIndicatorDataSeries _PerformanceIndex;
    PerformanceIndexInfo _CalculationInfo;

    public PerformanceIndex()
    {
        CalculationInfo = new PerformanceIndexInfo();
    }

    [InputParameter("Source", DefaultValue = CalculationSource.Close)]
    public CalculationSource Source { get => _Source; set => _Source = value; }

    [OutputParameter("PerformanceIndex", Color = "Red", Thickness = 1f)]
    public IIndicatorDataSeries PerformanceIndexData { get => _PerformanceIndex; set => _PerformanceIndex = value; }

    public PerformanceIndexInfo CalculationInfo { get => _CalculationInfo; set => _CalculationInfo = value; }

    public override void Calculate()
    {
        if (!CalculationInfo.IsResultHavingValue)
        {
            CalculationInfo.CalculationSource = Source;
            // The mode is derived from the chosen source, so the source and mode stay consistent;
            // both are fixed after the first run.
            CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(Source);
            CalculationInfo.MainSeries = MainSeries;
            CalculationInfo.OutputSeries = PerformanceIndexData;
        }
        CalculationInfo.CalculationLimitCount = MainSeries.Count;
        // The start index is offset by two. The first run begins at 2, and with 10 values already
        // written the next run begins at 12.
        CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? PerformanceIndexData.Count + 2 : 2;
        Index.PerformanceIndex(CalculationInfo);
        CalculationInfo.IsResultHavingValue = true;
    }
}
