/*
 * Computes the Mass Index through Index.MassIndex using a MassIndexInfo with mode HML and a
 * default period of 9. The first Calculate stores the period, mode, main series and output. Every
 * call then sets the limit to the bar count and a start index offset by the period. That start
 * index covers both the first run and later resumed runs.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;
namespace MelnoNor.Trading.Indicators;

[IndicatorAttribute("MassIndex", IsOverlay = false, IndicatorGroup = "Index")]
public class MassIndex : AlgoIndicator
{
    int _Period;
    IIndicatorDataSeries _MassIndex;
    MassIndexInfo _CalculationInfo;

    public MassIndex()
    {
        CalculationInfo = new MassIndexInfo();
    }

    [InputParameter("Period", DefaultValue = 9)]
    public int Period { get => _Period; set => _Period = value; }

    [OutputParameter("MassIndex", Color = "Red", Thickness = 1f)]
    public IIndicatorDataSeries MassIndexData { get => _MassIndex; set => _MassIndex = value; }

    public MassIndexInfo CalculationInfo { get => _CalculationInfo; set => _CalculationInfo = value; }

    public override void Calculate()
    {
        if (!CalculationInfo.IsResultHavingValue)
        {
            CalculationInfo.CalculationPeriod = Period;
            CalculationInfo.CalculationSource = default(CalculationSource);
            // Mode is fixed to HML here rather than taken from an input, and the source is left at
            // its default value.
            CalculationInfo.CalculationMode = IndicatorCalculationMode.HML;
            CalculationInfo.MainSeries = MainSeries;
            CalculationInfo.OutputSeries = MassIndexData;
        }
        CalculationInfo.CalculationLimitCount = MainSeries.Count;
        // With Period 9 the first run starts at 9. Once 40 values exist in MassIndexData the next
        // run starts at 49.
        CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? MassIndexData.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;
        Index.MassIndex(CalculationInfo);
        CalculationInfo.IsResultHavingValue = true;
    }
}
