/*
 * Computes the three directional movement series by handing one shared
 * DirectionalMovementIndexInfo to Index.DirectionalMovementIndex on each Calculate call. On the
 * first call the info object receives the period, a default source, mode None, the main series and
 * the DIN, DIP and DMI outputs. Later calls leave those settings alone and only move the limit and
 * start index. The calculator can then resume after the output already written.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;
namespace MelnoNor.Trading.Indicators;
[IndicatorAttribute("DirectionalMovementIndex", IsOverlay = false, IndicatorGroup = "Index")]
public class DirectionalMovementIndex : AlgoIndicator
{
    int _Period;
    IIndicatorDataSeries _DIN;
    IIndicatorDataSeries _DIP;
    IIndicatorDataSeries _DMI;
    /// <summary>
    /// Created once in the constructor and reused by every call. It therefore carries both the
    /// settings and the IsResultHavingValue flag between calculations.
    /// </summary>
    DirectionalMovementIndexInfo _CalculationInfo;

    public DirectionalMovementIndex()
    {
        CalculationInfo = new DirectionalMovementIndexInfo();
    }

    [InputParameter("Periods", DefaultValue = 14)]
    public int Period { get => _Period; set => _Period = value; }

    [OutputParameter("DINIndex", Color = "Red", Thickness = 1f)]
    public IIndicatorDataSeries DIN { get => _DIN; set => _DIN = value; }

    [OutputParameter("DIPIndex", Color = "Blue", Thickness = 1f)]
    public IIndicatorDataSeries DIP { get => _DIP; set => _DIP = value; }

    [OutputParameter("DirectionalMovementIndex", Color = "Green", Thickness = 1f)]
    public IIndicatorDataSeries DMI { get => _DMI; set => _DMI = value; }

    public DirectionalMovementIndexInfo CalculationInfo { get => _CalculationInfo; set => _CalculationInfo = value; }


    public override void Calculate()
    {
        if (!CalculationInfo.IsResultHavingValue)
        {
            // These settings are copied only while no result exists, so changing Period after the
            // first calculation does not reach the calculator.
            CalculationInfo.CalculationPeriod = Period;
            CalculationInfo.CalculationSource = default(CalculationSource);
            CalculationInfo.CalculationMode = IndicatorCalculationMode.None;
            CalculationInfo.MainSeries = MainSeries;
            CalculationInfo.DINSeries = DIN;
            CalculationInfo.DIPSeries = DIP;
            CalculationInfo.DMISeries = DMI;
        }
        CalculationInfo.CalculationLimitCount = MainSeries.Count;
        // Progress is measured by the length of DMI. The first run starts at 0, and if 100 values
        // are already written the next run starts at 100.
        CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? DMI.Count : 0;
        Index.DirectionalMovementIndex(CalculationInfo);
        CalculationInfo.IsResultHavingValue = true;
    }
}
