/*
 * Plots three moving-average lines, labelled Jaws, Teeth and Lips, each with its own period and
 * shift. Calculate fills one AlligatorInfo on the first run. It then calls MovingAverage.Alligator
 * once per line in a fixed order, passing that info with the line's period, shift and output
 * series. The info object carries state across runs: its IsResultHavingValue flag decides whether
 * setup runs again, and its CalculationLimitCount is refreshed from the main series on every call.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("Alligator", IsOverlay = true, IndicatorGroup = "MovingAverage")]
    public class Alligator : AlgoIndicator
    {
        private int _jawsPeriods;
        private int _jawsShift;
        private int _teethPeriods;
        private int _teethShift;
        private int _lipsPeriods;
        private int _lipsShift;
        private IIndicatorDataSeries _jaws;
        private IIndicatorDataSeries _teeth;
        private IIndicatorDataSeries _lips;
        /// <summary>
        /// Shared by all three MovingAverage.Alligator calls; the constructor creates it so that
        /// Calculate can dereference it on the first run.
        /// </summary>
        private AlligatorInfo _calculationInfo;

        public Alligator()
        {
            CalculationInfo = new AlligatorInfo();
        }

        [InputParameter("JawsPeriod", DefaultValue = 13)]
        public int JawsPeriods
        {
            get { return _jawsPeriods; }
            set { _jawsPeriods = value; }
        }
        [InputParameter("JawsShift", DefaultValue = 8)]
        public int JawsShift
        {
            get {  return _jawsShift; }
            set { _jawsShift = value; }
        }

        [InputParameter("TeethPeriod", DefaultValue = 8)]
        public int TeethPeriods
        {
            get { return _teethPeriods; }
            set { _teethPeriods = value; }
        }
        [InputParameter("TeethShift", DefaultValue = 5)]
        public int TeethShift
        {
            get { return _teethShift; }
            set { _teethShift = value; }
        }

        [InputParameter("LipsPeriod", DefaultValue = 5)]
        public int LipsPeriods
        {
            get { return _lipsPeriods; }
            set { _lipsPeriods = value; }
        }
        [InputParameter("LipsShift", DefaultValue = 3)]
        public int LipsShift
        {
            get {  return _lipsShift; }
            set { _lipsShift = value; }
        }
        [OutputParameter("Jaws", Color = "Blue", Thickness = 1f)]
        public IIndicatorDataSeries Jaws
        {
            get { return _jaws; }
            set { _jaws = value; }
        }
        [OutputParameter("Teeth", Color = "Red", Thickness = 1f)]
        public IIndicatorDataSeries Teeth
        {
            get { return _teeth; }
            set { _teeth = value; }
        }
        [OutputParameter("Lips", Color = "Lime", Thickness = 1f)]
        public IIndicatorDataSeries Lips
        {
            get { return _lips; }
            set { _lips = value; }
        }

        public AlligatorInfo CalculationInfo
        {
            get { return _calculationInfo; }
            set { _calculationInfo = value; }
        }

        /// <summary>
        /// The limit count is updated before the flag check, so every run sees the current bar
        /// count. Setup, including the output series references, happens only while
        /// IsResultHavingValue is false, but period and shift are read from the properties on every
        /// call. The flag is raised only after all three calls, so on the first run each line is
        /// computed with the flag still false.
        /// </summary>
        public override void Calculate()
        {
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.CalculationSource = CalculationSource.Open;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.Jaws = Jaws;
                CalculationInfo.Teeth = Teeth;
                CalculationInfo.Lips = Lips;
            }
            // Each call passes the same output series twice, once directly and once through
            // CalculationInfo, along with a text label naming the line.
            MovingAverage.Alligator(CalculationInfo, Jaws, JawsPeriods, JawsShift
                ,CalculationInfo.Jaws,"Jaws");
            MovingAverage.Alligator(CalculationInfo, Teeth, TeethPeriods, TeethShift
                , CalculationInfo.Teeth,"Teeth");
            MovingAverage.Alligator(CalculationInfo, Lips, LipsPeriods, LipsShift
                , CalculationInfo.Lips,"Lips");
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
