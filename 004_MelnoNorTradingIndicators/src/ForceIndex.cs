/*
 * Runs a Force Index calculation over close prices through Index.ForceIndex, writing to
 * ForceIndexData. Calculate copies the period and mode only until the first run has finished. It
 * rebinds the main series, limit and output on every call. Each later call resumes from the output
 * length plus one.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;
namespace MelnoNor.Trading.Indicators;

[IndicatorAttribute("ForceIndex", IsOverlay = false, IndicatorGroup = "Index")]
abstract class ForceIndex : AlgoIndicator
{
    int _Period;
    IIndicatorDataSeries _ForceIndex;
    IndicatorCalculationInfo _CalculationInfo;

    public ForceIndex()
    {
        Initialize();
        CalculationInfo = new IndicatorCalculationInfo();
        CalculationInfo.IsCalculatedFully = false;
    }

    [InputParameter("Periods", DefaultValue = 14)]
    public int Period { get => _Period; set => _Period = value; }

    [OutputParameter("ForceIndex", Color = "Red", Thickness = 1f)]
    public IIndicatorDataSeries ForceIndexData { get => _ForceIndex; set => _ForceIndex = value; }

    public IndicatorCalculationInfo CalculationInfo { get => _CalculationInfo; set => _CalculationInfo = value; }

    public override void Calculate()
    {
        if (!CalculationInfo.IsCalculatedFully)
        {
            CalculationInfo.CalculationPeriod = Period;
            CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
        }
        // Unlike the period and mode, these references are reassigned on every call rather than
        // only on the first.
        CalculationInfo.MainSeries = MainSeries;
        CalculationInfo.CalculationLimitCount = MainSeries.Count;
        CalculationInfo.Result1 = ForceIndexData;
        CalculationInfo.IsExternalRefernce = false;
        // The start index is offset by one from the output length. The first run begins at 1, and
        // with 50 values already written the next run begins at 51.
        CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsCalculatedFully ? ForceIndexData.Count + 1 : 1;
        Index.ForceIndex(CalculationInfo);
        // Set only after the calculator returns, which switches later calls to the incremental
        // start and freezes the period and mode.
        CalculationInfo.IsCalculatedFully = true;
    }
}
