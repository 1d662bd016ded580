/*
 * Computes a two-line stochastic momentum index in its own panel, writing an upper line and a
 * dashed lower line. Calculate maps the four period inputs and two moving-average types onto a
 * StochasticMomentumIndexInfo on the first run. On every call it then refreshes the bar limit and
 * start index and hands the info to Index.StochasticMomentumIndex. The info object persists
 * between calls, and its IsResultHavingValue flag separates the first full setup from later runs.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("StochasticMomentumIndex", IsOverlay = false, IndicatorGroup = "Index")]
    public class StochasticMomentumIndex : AlgoIndicator
    {
        private int _kPeriod;
        private int _kSmooth;
        private int _kdoubleSmooth;
        private int _dPeriod;
        private MovingAverageType _maType;
        private MovingAverageType _dMaType;
        private IIndicatorDataSeries _stochasticMomentumIndexDataUpper;
        private IIndicatorDataSeries _stochasticMomentumIndexDataLower;
        private StochasticMomentumIndexInfo _calculationInfo;

        public StochasticMomentumIndex()
        {
            CalculationInfo = new StochasticMomentumIndexInfo();
        }

        [InputParameter("%K Periods", DefaultValue = 9)]
        public int KPeriod
        {
            get { return _kPeriod; }
            set { _kPeriod = value; }
        }

        [InputParameter("%k Smooth", DefaultValue = 3)]
        public int kSmooth
        {
            get { return _kSmooth; }
            set { _kSmooth = value; }
        }

        [InputParameter("%k Dbl Smooth", DefaultValue = 9)]
        public int kdoubleSmooth
        {
            get { return _kdoubleSmooth; }
            set { _kdoubleSmooth = value; }
        }

        [InputParameter("%D Periods", DefaultValue = 9)]
        public int DPeriod
        {
            get { return _dPeriod; }
            set { _dPeriod = value; }
        }

        [InputParameter("MAType", DefaultValue = MovingAverageType.ExponentialMovingAverage)]
        public MovingAverageType MAType
        {
            get { return _maType; }
            set { _maType = value; }
        }

        [InputParameter("%D MAType", DefaultValue = MovingAverageType.SimpleMovingAverage)]
        public MovingAverageType DMAType
        {
            get { return _dMaType; }
            set { _dMaType = value; }
        }
        [OutputParameter("StochasticMomentumIndexUpper", Color = "Blue", Thickness = 1f)]
        public IIndicatorDataSeries StochasticMomentumIndexDataUpper
        {
            get { return _stochasticMomentumIndexDataUpper; }
            set { _stochasticMomentumIndexDataUpper = value; }
        }
        [OutputParameter("StochasticMomentumIndexLower", Color = "Green", Thickness = 1f, LineStyle = LineStyle.Dash)]
        public IIndicatorDataSeries StochasticMomentumIndexDataLower
        {
            get { return _stochasticMomentumIndexDataLower; }
            set { _stochasticMomentumIndexDataLower = value; }
        }

        public StochasticMomentumIndexInfo CalculationInfo
        {
            get { return _calculationInfo; }
            set { _calculationInfo = value; }
        }

        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                // The four inputs map by position: KPeriod to CalculationPeriod, kSmooth to
                // CalcualtionPeriod2, kdoubleSmooth to CalcualtionPeriod3 and DPeriod to
                // CalcualtionPeriod4. Swapping these assignments changes which value the
                // calculator uses for each slot.
                CalculationInfo.CalculationPeriod = KPeriod;
                CalculationInfo.CalcualtionPeriod2 = kSmooth;
                CalculationInfo.CalcualtionPeriod3=kdoubleSmooth;
                CalculationInfo.CalcualtionPeriod4 = DPeriod;
                // The source is fixed to Close here; no input changes it.
                CalculationInfo.CalculationSource = CalculationSource.Close;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.MAType = MAType;
                CalculationInfo.DMAType = DMAType;
                CalculationInfo.MainSeries = MainSeries;
                // The upper output is stored as DINSeries and the lower output as DOutSeries.
                CalculationInfo.DINSeries = StochasticMomentumIndexDataUpper;
                CalculationInfo.DOutSeries = StochasticMomentumIndexDataLower;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The start offset is a fixed 2 rather than a period. It is 2 on the first run and the
            // upper series count plus 2 afterwards, so with 50 upper values the next run starts at
            // 52.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? StochasticMomentumIndexDataUpper.Count + 2 : 2;
            Index.StochasticMomentumIndex(CalculationInfo);
            // Set after the call so that the next run skips setup.
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
