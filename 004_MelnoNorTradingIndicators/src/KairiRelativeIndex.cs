/*
 * Produces the KAIRI series from close prices by filling a KAIRIInfo and calling Index.KAIRI. On
 * the first Calculate the period, mode, main series and output are stored in that info; the output
 * is bound through its RAVISeries member. Every call then sets the limit to the bar count and a
 * start index that skips the first Period bars.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;
namespace MelnoNor.Trading.Indicators;

[IndicatorAttribute("KairiRelativeIndex", IsOverlay = false, IndicatorGroup = "Index")]
public class KairiRelativeIndex : AlgoIndicator
{
    int _Period;
    IIndicatorDataSeries _KAIRI;
    KAIRIInfo _CalculationInfo;

    public KairiRelativeIndex()
    {
        CalculationInfo = new KAIRIInfo();
    }

    [InputParameter("Periods", DefaultValue = 14)]
    public int Period { get => _Period; set => _Period = value; }

    [OutputParameter("KairiRelativeIndex", Color = "Red", Thickness = 1f)]
    public IIndicatorDataSeries KAIRI { get => _KAIRI; set => _KAIRI = value; }

    public KAIRIInfo CalculationInfo { get => _CalculationInfo; set => _CalculationInfo = value; }

    public override void Calculate()
    {
        if (!CalculationInfo.IsResultHavingValue)
        {
            CalculationInfo.CalculationPeriod = Period;
            CalculationInfo.CalculationSource = default(CalculationSource);
            CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
            CalculationInfo.MainSeries = MainSeries;
            CalculationInfo.RAVISeries = KAIRI;
        }
        CalculationInfo.CalculationLimitCount = MainSeries.Count;
        // The start is shifted by the period. With Period 14 the first run starts at 14, and once
        // 30 values exist the next run starts at 44.
        CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? KAIRI.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;
        Index.KAIRI(CalculationInfo);
        // From here on the settings block above is skipped, so the period used in the start index
        // stays the one captured on the first run.
        CalculationInfo.IsResultHavingValue = true;
    }
}
