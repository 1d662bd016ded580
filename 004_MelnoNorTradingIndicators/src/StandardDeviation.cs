/*
 * Computes a standard deviation series through Index.StandardDeviation using a
 * StandardDeviationInfo. That info carries the period, price source, derived mode, moving-average
 * type and an integer StdDev input. The first Calculate stores all of these together with the main
 * series and the output. Every later call only updates the limit to the bar count and the start
 * index. The start index is offset by the period, so output resumes after what was already
 * written.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators;

[IndicatorAttribute("StandardDeviation", IsOverlay = false, IndicatorGroup = "Index")]
public class StandardDeviation : AlgoIndicator
{
    CalculationSource _Source;
    int _Period;
    int _StdDev;
    MovingAverageType _MAType;
    IIndicatorDataSeries _StdDevdata;
    StandardDeviationInfo _CalculationInfo;

    public StandardDeviation()
    {
        CalculationInfo = new StandardDeviationInfo();
    }

    [InputParameter("Source", DefaultValue = CalculationSource.Close)]
    public CalculationSource Source { get => _Source; set => _Source = value; }

    [InputParameter("Periods", DefaultValue = 14)]
    public int Period { get => _Period; set => _Period = value; }

    /// <summary>
    /// Declared as an integer with default 2, so only whole-number values can be entered.
    /// </summary>
    [InputParameter("StandardDeviation", DefaultValue = 2)]
    public int StdDev { get => _StdDev; set => _StdDev = value; }

    [InputParameter("MAType", DefaultValue = MovingAverageType.Simple)]
    public MovingAverageType MAType { get => _MAType; set => _MAType = value; }

    [OutputParameter("StandardDeviation", Color = "Red", Thickness = 1f)]
    public IIndicatorDataSeries StdDevdata { get => _StdDevdata; set => _StdDevdata = value; }

    public StandardDeviationInfo CalculationInfo { get => _CalculationInfo; set => _CalculationInfo = value; }

    public override void Calculate()
    {
        if (!CalculationInfo.IsResultHavingValue)
        {
            CalculationInfo.CalculationPeriod = Period;
            CalculationInfo.CalculationSource = Source;
            CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(Source);
            CalculationInfo.MAType = MAType;
            // MAType and StdDev are passed to the calculator only here, so like the period and
            // source they are fixed once the first result exists.
            CalculationInfo.StdDev = StdDev;
            CalculationInfo.MainSeries = MainSeries;
            CalculationInfo.OutputSeries = StdDevdata;
        }
        CalculationInfo.CalculationLimitCount = MainSeries.Count;
        // With Period 14 the first run starts at 14. Once StdDevdata holds 36 values the next run
        // starts at 50.
        CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? StdDevdata.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;
        Index.StandardDeviation(CalculationInfo);
        CalculationInfo.IsResultHavingValue = true;
    }
}
