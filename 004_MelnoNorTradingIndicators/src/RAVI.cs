/*
 * Computes RAVI from two periods and a chosen price source by calling Index.RAVI with a RAVIInfo.
 * The first Calculate stores the short period as the main period, the long period, the source, its
 * derived mode, the main series and the output. Every call then updates the limit to the bar
 * count. The start index is set to the length of RAVIData, so later runs resume where the output
 * ends.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;
namespace MelnoNor.Trading.Indicators;

[IndicatorAttribute("RAVI", IsOverlay = false, IndicatorGroup = "Index")]
public class RAVI : AlgoIndicator
{
    CalculationSource _Source;
    int _ShortPeriod;
    int _LongPeriod;
    IIndicatorDataSeries _RAVI;
    RAVIInfo _CalculationInfo;

    public RAVI()
    {
        CalculationInfo = new RAVIInfo();
    }

    [InputParameter("Source", DefaultValue = CalculationSource.Close)]
    public CalculationSource Source { get => _Source; set => _Source = value; }

    [InputParameter("ShortPeriod", DefaultValue = 8)]
    public int ShortPeriod { get => _ShortPeriod; set => _ShortPeriod = value; }

    [InputParameter("LongPeriod", DefaultValue = 14)]
    public int LongPeriod { get => _LongPeriod; set => _LongPeriod = value; }

    [OutputParameter("RAVI", Color = "Red", Thickness = 1f)]
    public IIndicatorDataSeries RAVIData { get => _RAVI; set => _RAVI = value; }

    public RAVIInfo CalculationInfo { get => _CalculationInfo; set => _CalculationInfo = value; }

    public override void Calculate()
    {
        if (!CalculationInfo.IsResultHavingValue)
        {
            // The short period goes into the general CalculationPeriod, while the long period has
            // its own CalculationLongPeriod member.
            CalculationInfo.CalculationPeriod = ShortPeriod;
            CalculationInfo.CalculationLongPeriod = LongPeriod;
            CalculationInfo.CalculationSource = Source;
            CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(Source);
            CalculationInfo.MainSeries = MainSeries;
            CalculationInfo.RAVISeries = RAVIData;
        }
        CalculationInfo.CalculationLimitCount = MainSeries.Count;
        // No period offset is applied here. The first run starts at 0, and with 25 values written
        // the next run starts at 25.
        CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? RAVIData.Count : 0;
        Index.RAVI(CalculationInfo);
        // After this, later edits to ShortPeriod, LongPeriod or Source do not reach the
        // calculator, because the settings block is skipped.
        CalculationInfo.IsResultHavingValue = true;
    }
}
