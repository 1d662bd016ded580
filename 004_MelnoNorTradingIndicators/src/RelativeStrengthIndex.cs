/*
 * Computes RSI for a selectable price source by filling a RelativeStrengthIndexInfo and calling
 * Index.RelativeStrengthIndex. The first Calculate stores the period, source, its derived mode,
 * the main series and the output. Every call sets the limit to the bar count. The start index is
 * offset by the period, so the first Period bars are skipped and resumed runs begin after the
 * existing output.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators;

[IndicatorAttribute("RelativeStrengthIndex", IsOverlay = false, IndicatorGroup = "Index")]
public class RelativeStrengthIndex : AlgoIndicator
{
    CalculationSource _Source;
    int _Period;
    IIndicatorDataSeries _RSI;
    RelativeStrengthIndexInfo _CalculationInfo;

    public RelativeStrengthIndex()
    {
        CalculationInfo = new RelativeStrengthIndexInfo();
    }

    [InputParameter("Source", DefaultValue = CalculationSource.Close)]
    public CalculationSource Source { get => _Source; set => _Source = value; }

    [InputParameter("Periods", DefaultValue = 14)]
    public int Period { get => _Period; set => _Period = value; }

    [OutputParameter("RelativeStrengthIndex", Color = "Red", Thickness = 1f)]
    public IIndicatorDataSeries RSI { get => _RSI; set => _RSI = value; }

    public RelativeStrengthIndexInfo CalculationInfo { get => _CalculationInfo; set => _CalculationInfo = value; }

    public override void Calculate()
    {
        if (!CalculationInfo.IsResultHavingValue)
        {
            CalculationInfo.CalculationPeriod = Period;
            CalculationInfo.CalculationSource = Source;
            CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(Source);
            CalculationInfo.MainSeries = MainSeries;
            CalculationInfo.OutputSeries = RSI;
        }
        CalculationInfo.CalculationLimitCount = MainSeries.Count;
        // With Period 14 the first run starts at 14. If RSI already holds 86 values the next run
        // starts at 100, using the period captured on the first run.
        CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? RSI.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;
        Index.RelativeStrengthIndex(CalculationInfo);
        // Setting the flag after the call means the first-run settings block runs only once per
        // indicator instance.
        CalculationInfo.IsResultHavingValue = true;
    }
}
