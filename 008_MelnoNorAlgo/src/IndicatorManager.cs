/*
 * Serves the indicator calls a script makes. Each public method maps its arguments onto the inputs
 * of one library indicator type and passes them to Get, which keeps one instance for each type and
 * input list. A new instance is given its defaults, bound to the script's bars and to this
 * manager, then given the caller's inputs. It is calculated again only when the bar count has
 * changed since its last calculation. MovingAverage picks one of these methods by average type and
 * wraps the two averages that lack the moving-average interface; the Gaussian average is computed
 * here into a cached result series, after its simple average has been brought up to date.
 */
using System;
using System.Collections.Generic;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.Indicators;
using HighMinusLowIndicator = MelnoNor.Trading.Indicators.Predefined.Indicators.Bands.HighMinusLow;

namespace MelnoNor.Algo
{
    /// <summary>
    /// The host's <see cref="IIndicators"/>: each call creates the library's indicator on the
    /// script's bars, sets its inputs, calculates it and returns its calculation info as the
    /// interface. A later call with the same arguments returns the same indicator, calculated on
    /// the bars that have arrived since.
    /// </summary>
    public class IndicatorManager : IIndicators
    {
        /// <summary>
        /// The bars every indicator of this manager is prepared on; Get reads their Count to decide
        /// whether a cached indicator must be calculated again.
        /// </summary>
        private readonly IChartDataSeries series;
        /// <summary>
        /// Cache of created indicators, keyed by the indicator type's full name and its inputs
        /// joined by commas; its lock also guards gaussians.
        /// </summary>
        private readonly Dictionary<string, Entry> indicators = new Dictionary<string, Entry>();
        /// <summary>
        /// Gaussian results keyed "Gaussian(source,periods)", held apart from indicators because
        /// they are not library indicators; read and written only under the lock of indicators.
        /// </summary>
        private readonly Dictionary<string, MovingAverageOf> gaussians = new Dictionary<string, MovingAverageOf>();

        /// <summary>
        /// A cached indicator with the bar count it was last calculated for; Get locks the entry
        /// itself, so two threads asking for the same indicator never calculate it at the same
        /// time.
        /// </summary>
        private class Entry
        {
            public AlgoIndicator Indicator;
            /// <summary>
            /// -1 marks an indicator never calculated: a series count is never negative, so the
            /// first Get always calculates, even on an empty series.
            /// </summary>
            public int Count = -1;
        }

        public IndicatorManager(IChartDataSeries series)
        {
            this.series = series;
        }

        /// <summary>The indicator for these inputs, calculated up to the last bar.</summary>
        private T Get<TIndicator, T>(Action<TIndicator> set, params object[] inputs) where TIndicator : AlgoIndicator, new()
        {
            // Example: SimpleMovingAverage with source s and 14 periods gives the type's full name
            // followed by "(s,14)"; each input's ToString is used, so inputs that print alike
            // share one indicator, and a call with no inputs gives "()".
            string key = typeof(TIndicator).FullName + "(" + string.Join(",", inputs) + ")";
            Entry entry;
            lock (indicators)
            {
                // Creation happens under the dictionary lock, so two threads asking for a new key
                // get one instance; the calculation below runs under the entry's own lock instead,
                // so different indicators don't wait on each other.
                if (!indicators.TryGetValue(key, out entry))
                {
                    var indicator = new TIndicator();
                    // Defaults go first and set runs last, so the inputs from the call override
                    // the indicator's default parameter values.
                    ScriptParameters.SetDefaults(indicator);
                    // Binds the indicator to the same bars and hands it this manager, in the same
                    // way the runner prepares its script.
                    ScriptParameters.Prepare(indicator, series, this);
                    // set is null for the indicators without inputs, which keep their defaults.
                    set?.Invoke(indicator);
                    indicators[key] = entry = new Entry { Indicator = indicator };
                }
            }
            lock (entry)
            {
                // Read once under the entry's lock, so the stored count is the one the calculation
                // started from; a bar added during the calculation leaves the counts unequal, and
                // the next call calculates again.
                int count = series.Count;
                if (entry.Count != count)
                {
                    // Runs the indicator on the bars as they now stand; when no bar has arrived
                    // since the last call this is skipped, so repeated calls within one bar cost
                    // only the lookup.
                    entry.Indicator.Calculate();
                    entry.Count = count;
                }
                // CalculationInfo is found by name on the concrete indicator type, and its value
                // is cast to the interface T that the public method returns.
                return (T)typeof(TIndicator).GetProperty("CalculationInfo").GetValue(entry.Indicator);
            }
        }

        /// <summary>Shows the variable and VIDYA averages, which lack IMovingAverage, as one.</summary>
        private class MovingAverageOf : IMovingAverage
        {
            /// <summary>
            /// Values are copied from the wrapped indicator when the wrapper is made; Period and
            /// MainSeries do not follow the indicator afterwards, and Result holds the series
            /// reference it had at that moment.
            /// </summary>
            public int Period { get; set; }
            public IChartDataSeries MainSeries { get; set; }
            public IIndicatorDataSeries Result { get; set; }
        }

        public IMovingAverage MovingAverage(CalculationSource source, int periods, MovingAverageType maType)
        {
            // Each case goes through the matching method below, so asking by average type and
            // asking by the specific method reach the same cached indicator.
            switch (maType)
            {
                // The simple, exponential, time-series, triangular and weighted info types are
                // cast to IMovingAverage at run time.
                case MovingAverageType.Simple: return (IMovingAverage)SimpleMovingAverage(source, periods);
                case MovingAverageType.Exponential: return (IMovingAverage)ExponentialMovingAverage(source, periods);
                case MovingAverageType.TimeSeries: return (IMovingAverage)TimeSeriesMovingAverage(source, periods);
                case MovingAverageType.Triangular: return (IMovingAverage)TriangularMovingAverage(source, periods);
                // No cast is needed here, since the language accepts this interface directly as
                // IMovingAverage.
                case MovingAverageType.WellesWilderSmoothing: return WellesWilderSmoothing(source, periods);
                case MovingAverageType.Weighted: return (IMovingAverage)WeightedMovingAverage(source, periods);
                // A new wrapper is made on each call, while the variable average inside it comes
                // from the cache.
                case MovingAverageType.Variable:
                    var vma = VariableMovingAverage(periods, source);
                    return new MovingAverageOf { Period = vma.Period, MainSeries = vma.MainSeries, Result = vma.Result };
                // The source is passed along, but VIDYA leaves it out of its inputs and key, so
                // every source yields the same VIDYA.
                case MovingAverageType.VIDYA:
                    var vidya = VIDYA(source, periods);
                    return new MovingAverageOf { Period = vidya.Period, MainSeries = vidya.MainSeries, Result = vidya.Result };
                // Gaussian is the only case not backed by a library indicator.
                case MovingAverageType.Gaussian: return GaussianMovingAverage(source, periods);
                // Any other average type, including a value outside the enum, ends here.
                default: throw new NotSupportedException("The indicator library has no " + maType + " moving average.");
            }
        }

        /// <summary>The library has a Gaussian-weighted average but no indicator for it: it is
        /// calculated here on the source values that the simple average of the same inputs reads.</summary>
        private IMovingAverage GaussianMovingAverage(CalculationSource source, int periods)
        {
            // Getting the simple average first brings it up to the last bar, so its input series
            // holds the source values through that bar.
            var sma = (SimpleMovingAverageInfo)SimpleMovingAverage(source, periods);
            // Example: source s with 20 periods gives "Gaussian(s,20)"; it needs no type name,
            // since the separate dictionary holds only Gaussian averages.
            string key = "Gaussian(" + source + "," + periods + ")";
            // The lock of indicators covers the lookup and the calculation, so two calls can't
            // append to one result at once.
            lock (indicators)
            {
                MovingAverageOf gaussian;
                if (!gaussians.TryGetValue(key, out gaussian))
                {
                    // A fresh result series starts empty, so its first calculation is given a
                    // start of exactly periods.
                    gaussians[key] = gaussian = new MovingAverageOf { Period = periods, MainSeries = series, Result = new IndicatorSeries(new DataFactory()) };
                }
                var input = sma.SMAInputSeries;
                // With fewer source values than periods nothing is calculated, and the returned
                // average has an empty Result.
                if (input.Count >= periods)
                {
                    // Start is the result's count plus periods, end is the input's count: with 20
                    // periods, 0 results and 30 inputs the call gets start 20 and end 30; later
                    // calls pass a start moved on by the results already in the series.
                    MelnoNor.Trading.FinancialCalculators.MovingAverage.GaussianMovingAverage(input, periods, gaussian.Result.Count + periods, input.Count, gaussian.Result);
                }
                // The same object is returned for each call with these inputs.
                return gaussian;
            }
        }

        /// <summary>
        /// Source and period go both into the setter and into the key, so each source and period
        /// pair has its own average.
        /// </summary>
        public ISimpleMovingAverage SimpleMovingAverage(CalculationSource source, int periods) { return Get<SimpleMovingAverage, ISimpleMovingAverage>(i => { i.Source = source; i.Period = periods; }, source, periods); }
        public IWeightedMovingAverage WeightedMovingAverage(CalculationSource source, int periods) { return Get<WeightedMovingAverage, IWeightedMovingAverage>(i => { i.Source = source; i.Period = periods; }, source, periods); }
        public ITriangularMovingAverage TriangularMovingAverage(CalculationSource source, int periods) { return Get<TriangularMovingAverage, ITriangularMovingAverage>(i => { i.Source = source; i.Period = periods; }, source, periods); }
        // The momentum, Williams %R, VIDYA, MACD histogram, ultimate oscillator and vertical horizontal
        // filter indicators have no source input: they read their own prices, so the source is not passed.
        public IMomentumOscillator MomentumOscillator(CalculationSource source, int periods) { return Get<MomentumOscillator, IMomentumOscillator>(i => i.Period = periods, periods); }
        public IWilliamsPercentageRange WilliamsPercentageRange(CalculationSource source, int periods) { return Get<WilliamsPercentageRange, IWilliamsPercentageRange>(i => i.Period = periods, periods); }
        /// <summary>
        /// Every input, the average type included, is part of the key, so the same periods with
        /// another smoothing give a new indicator.
        /// </summary>
        public IStochasticOscillator StochasticOscillator(CalculationSource source, int kPeriods, int kSlowing, int dPeriods, MovingAverageType maType) { return Get<StochasticOscillator, IStochasticOscillator>(i => { i.Source = source; i.KPeriod = kPeriods; i.Slowingperiod = kSlowing; i.DPeriod = dPeriods; i.MAType = maType; }, source, kPeriods, kSlowing, dPeriods, maType); }
        public IAroon Aroon(int periods) { return Get<Aroon, IAroon>(i => i.Period = periods, periods); }
        // The indicator takes whole standard deviations.
        public IBollingerBands BollingerBands(CalculationSource source, int periods, double standardDeviations, MovingAverageType maType) { return Get<BollingerBands, IBollingerBands>(i => { i.Source = source; i.Period = periods; i.StandardDeviation = (int)Math.Round(standardDeviations); i.MAType = maType; }, source, periods, Math.Round(standardDeviations), maType); }
        /// <summary>
        /// Keyed by source and period, like the other source-and-period methods.
        /// </summary>
        public IRelativeStrengthIndex RelativeStrengthIndex(CalculationSource source, int periods) { return Get<RelativeStrengthIndex, IRelativeStrengthIndex>(i => { i.Source = source; i.Period = periods; }, source, periods); }
        /// <summary>
        /// The key lists long, short and signal periods, while MACD below lists short first; the
        /// two are different types, so their keys can't meet.
        /// </summary>
        public IMacdHistogram MacdHistogram(CalculationSource source, int longPeriods, int shortPeriods, int signalPeriods) { return Get<MACDHistogram, IMacdHistogram>(i => { i.LongPeriod = longPeriods; i.ShortPeriod = shortPeriods; i.SignalPeriod = signalPeriods; }, longPeriods, shortPeriods, signalPeriods); }
        /// <summary>
        /// Both factors are doubles and enter the key through their string form.
        /// </summary>
        public IParabolicSAR ParabolicSAR(double minAf, double maxAf) { return Get<ParabolicSAR, IParabolicSAR>(i => { i.MinAF = minAf; i.MaxAF = maxAf; }, minAf, maxAf); }
        // High minus low has no period of its own; the interface reports the one asked for.
        public IHighMinusLow HighMinusLow(int periods) { return Get<HighMinusLowIndicator, IHighMinusLow>(i => i.CalculationInfo.CalculationPeriod = periods, periods); }
        public IAccumulativeSwingIndex AccumulativeSwingIndex(int limitValue) { return Get<AccumulativeSwingIndex, IAccumulativeSwingIndex>(i => i.LimitValue = limitValue, limitValue); }
        /// <summary>
        /// Keyed by the period alone; the indicator type is AverageTrueRangeData.
        /// </summary>
        public IAverageTrueRangeData AverageTrueRange(int period) { return Get<AverageTrueRangeData, IAverageTrueRangeData>(i => i.Period = period, period); }
        public ICommodityChannelIndex CommodityChannelIndex(int period) { return Get<CommodityChannelIndex, ICommodityChannelIndex>(i => i.Period = period, period); }
        public IMassIndex MassIndex(int period) { return Get<MassIndex, IMassIndex>(i => i.Period = period, period); }
        /// <summary>
        /// The number of deviations is an int here and is set and keyed unchanged, whereas
        /// BollingerBands rounds a double.
        /// </summary>
        public IStandardDeviation StandardDeviation(CalculationSource source, int periods, int stdDev, MovingAverageType maType) { return Get<StandardDeviation, IStandardDeviation>(i => { i.Source = source; i.Period = periods; i.StdDev = stdDev; i.MAType = maType; }, source, periods, stdDev, maType); }
        public ISwingIndex SwingIndex(int limitMoveValue) { return Get<SwingIndex, ISwingIndex>(i => i.LimitMoveValue = limitMoveValue, limitMoveValue); }
        public IExponentialMovingAverage ExponentialMovingAverage(CalculationSource source, int periods) { return Get<ExponentialMovingAverage, IExponentialMovingAverage>(i => { i.Source = source; i.Period = periods; }, source, periods); }
        public ITimeSeriesMovingAverage TimeSeriesMovingAverage(CalculationSource source, int periods) { return Get<TimeSeriesMovingAverage, ITimeSeriesMovingAverage>(i => { i.Source = source; i.Period = periods; }, source, periods); }
        public IVIDYA VIDYA(CalculationSource source, int periods) { return Get<VIDYA, IVIDYA>(i => i.Period = periods, periods); }
        public IWellesWilderSmoothingMovingAverage WellesWilderSmoothing(CalculationSource source, int periods) { return Get<WellesWilderSmoothingMovingAverage, IWellesWilderSmoothingMovingAverage>(i => { i.Source = source; i.Period = periods; }, source, periods); }
        public IAcceleratorOscillator AcceleratorOscillator(int shortPeriod, int longPeriod) { return Get<AcceleratorOscillator, IAcceleratorOscillator>(i => { i.ShortPeriod = shortPeriod; i.LongPeriod = longPeriod; }, shortPeriod, longPeriod); }
        public IAwesomeOscillator AwesomeOscillator(int shortPeriod, int longPeriod) { return Get<AwesomeOscillator, IAwesomeOscillator>(i => { i.ShortPeriod = shortPeriod; i.LongPeriod = longPeriod; }, shortPeriod, longPeriod); }
        public IDetrendedPriceOscillator DetrendedPriceOscillator(CalculationSource source, int periods, MovingAverageType maType) { return Get<DetrendedPriceOscillator, IDetrendedPriceOscillator>(i => { i.Source = source; i.Period = periods; i.MAType = maType; }, source, periods, maType); }
        public IIchimokuKinkoHyo IchimokuKinkoHyo(int tenkanSenPeriods, int kijunSenPeriods, int spanBPeriod) { return Get<IchimokuKinkoHyo, IIchimokuKinkoHyo>(i => { i.TenkanSenPeriod = tenkanSenPeriods; i.KijunSenPeriod = kijunSenPeriods; i.SpanBPeriod = spanBPeriod; }, tenkanSenPeriods, kijunSenPeriods, spanBPeriod); }
        public ILinearRegressionRSquared LinearRegressionRSquared(CalculationSource source, int periods) { return Get<LinearRegressionRsquared, ILinearRegressionRSquared>(i => { i.Source = source; i.Period = periods; }, source, periods); }
        public ILinearRegressionSlope LinearRegressionSlope(CalculationSource source, int periods) { return Get<LinearRegressionSlope, ILinearRegressionSlope>(i => { i.Source = source; i.Period = periods; }, source, periods); }
        public IPriceOscillator PriceOscillator(CalculationSource source, int longCycle, int shortCycle, MovingAverageType maType) { return Get<PriceOscillator, IPriceOscillator>(i => { i.Source = source; i.LongCycle = longCycle; i.ShortCycle = shortCycle; i.MAType = maType; }, source, longCycle, shortCycle, maType); }
        public IPriceROC PriceROC(CalculationSource source, int periods) { return Get<PriceROC, IPriceROC>(i => { i.Source = source; i.Period = periods; }, source, periods); }
        public ITRIX TRIX(CalculationSource source, int periods) { return Get<TRIX, ITRIX>(i => { i.Source = source; i.Period = periods; }, source, periods); }
        public IUltimateOscillator UltimateOscillator(CalculationSource source, int cycle1, int cycle2, int cycle3) { return Get<UltimateOscillator, IUltimateOscillator>(i => { i.Cycle1 = cycle1; i.Cycle2 = cycle2; i.Cycle3 = cycle3; }, cycle1, cycle2, cycle3); }
        public IVerticalHorizontalFilter VerticalHorizontalFilter(CalculationSource source, int periods) { return Get<VerticalHorizontalFilter, IVerticalHorizontalFilter>(i => i.Period = periods, periods); }
        /// <summary>
        /// No inputs: set is null and the key ends in "()", so one typical price serves every
        /// caller of this manager.
        /// </summary>
        public ITypicalPrice TypicalPrice() { return Get<TypicalPrice, ITypicalPrice>(null); }
        public IWeightedClose WeightedClose() { return Get<WeightedClose, IWeightedClose>(null); }
        /// <summary>
        /// Like TypicalPrice and WeightedClose, a single instance with default parameters.
        /// </summary>
        public IWilliamsAccumulationDistribution WilliamsAccumulationDistribution() { return Get<WilliamsAccumulationDistribution, IWilliamsAccumulationDistribution>(null); }
        /// <summary>
        /// Period, rate of change and average type are set and keyed in the order of the
        /// parameters.
        /// </summary>
        public IChaikinVolatility ChaikinVolatility(int periods, int roc, MovingAverageType maType) { return Get<ChaikinVolatalityInidcator, IChaikinVolatility>(i => { i.Period = periods; i.ROC = roc; i.MAType = maType; }, periods, roc, maType); }
        public IDonchianChannel DonchianChannel(int periods) { return Get<DonChainChannelInidcator, IDonchianChannel>(i => i.Period = periods, periods); }
        public IHistoricalVolatility HistoricalVolatility(int periods) { return Get<HistoricalVolatality, IHistoricalVolatility>(i => i.Period = periods, periods); }
        /// <summary>
        /// The parameters come as periods then source, but the key puts the source first, in the
        /// same order as the methods taking source before periods.
        /// </summary>
        public ILinearRegressionForecast LinearRegressionForecast(int periods, CalculationSource source) { return Get<LinearRegressionForecast, ILinearRegressionForecast>(i => { i.Source = source; i.Period = periods; }, source, periods); }
        public ILinearRegressionIntercept LinearRegressionIntercept(CalculationSource source, int periods) { return Get<LinearRegressionIntercept, ILinearRegressionIntercept>(i => { i.Source = source; i.Period = periods; }, source, periods); }
        /// <summary>
        /// TrueRange and Median below take no inputs and are shared like TypicalPrice.
        /// </summary>
        public ITrueRange TrueRange() { return Get<TrueRange, ITrueRange>(null); }
        public IMedian Median() { return Get<Median, IMedian>(null); }
        public IHighLowBands HighLowBands(int periods) { return Get<HighLowBands, IHighLowBands>(i => i.Period = periods, periods); }
        /// <summary>
        /// Same ordering as LinearRegressionForecast: periods first in the signature, source first
        /// in the key.
        /// </summary>
        public IKeltnerChannels KeltnerChannels(int periods, CalculationSource source) { return Get<KeltnerChannels, IKeltnerChannels>(i => { i.Source = source; i.Period = periods; }, source, periods); }
        // The shift is a percentage, as the indicator's calculation takes it.
        public IMovingAverageEnvelope MovingAverageEnvelope(CalculationSource source, int periods, int shift, MovingAverageType maType) { return Get<MovingAverageEnvelope, IMovingAverageEnvelope>(i => { i.Source = source; i.Period = periods; i.Shift = shift; i.MAType = maType; }, source, periods, shift, maType); }
        public IAdaptiveRelativeStrengthIndex AdaptiveRelativeStrengthIndex(int periods) { return Get<AdaptiveRelativeStrengthIndex, IAdaptiveRelativeStrengthIndex>(i => i.Period = periods, periods); }
        public IAverageDirectionalIndex AverageDirectionalIndex(int periods) { return Get<AverageDirectionalIndex, IAverageDirectionalIndex>(i => i.Period = periods, periods); }
        public IComparativeRelativeStrengthIndex ComparativeRelativeStrengthIndex(int periods) { return Get<ComparativeRelativeStrengthIndex, IComparativeRelativeStrengthIndex>(i => i.Period = periods, periods); }
        public IDirectionalMovementIndex DirectionalMovementIndex(int periods) { return Get<DirectionalMovementIndex, IDirectionalMovementIndex>(i => i.Period = periods, periods); }
        public IKairiRelativeIndex KairiRelativeIndex(int periods) { return Get<KairiRelativeIndex, IKairiRelativeIndex>(i => i.Period = periods, periods); }
        /// <summary>
        /// The source is the only input, so each source has one performance index.
        /// </summary>
        public IPerformanceIndex PerformanceIndex(CalculationSource source) { return Get<PerformanceIndex, IPerformanceIndex>(i => i.Source = source, source); }
        public IRAVI RAVI(int shortPeriod, int longPeriod, CalculationSource source) { return Get<RAVI, IRAVI>(i => { i.Source = source; i.ShortPeriod = shortPeriod; i.LongPeriod = longPeriod; }, source, shortPeriod, longPeriod); }
        /// <summary>
        /// All six inputs are keyed, both average types included.
        /// </summary>
        public IStochasticMomentumIndex StochasticMomentumIndex(int kPeriod, int kSmooth, int kDoubleSmooth, int dPeriod, MovingAverageType maType, MovingAverageType dmaType) { return Get<StochasticMomentumIndex, IStochasticMomentumIndex>(i => { i.KPeriod = kPeriod; i.kSmooth = kSmooth; i.kdoubleSmooth = kDoubleSmooth; i.DPeriod = dPeriod; i.MAType = maType; i.DMAType = dmaType; }, kPeriod, kSmooth, kDoubleSmooth, dPeriod, maType, dmaType); }
        public ITrueStrengthIndex TrueStrengthIndex(int periods) { return Get<TrueStrengthIndex, ITrueStrengthIndex>(i => i.Period = periods, periods); }
        /// <summary>
        /// Periods come first in the signature and source first in the key, as in each of the
        /// average methods down to VariableMovingAverage.
        /// </summary>
        public IDoubleExponentialMovingAverage DoubleExponentialMovingAverage(int periods, CalculationSource source) { return Get<DoubleExponentialMovingAverage, IDoubleExponentialMovingAverage>(i => { i.Source = source; i.Period = periods; }, source, periods); }
        public IKaufmanAdaptiveMovingAverage KaufmanAdaptiveMovingAverage(int periods) { return Get<KaufmanAdaptiveMovingAverage, IKaufmanAdaptiveMovingAverage>(i => i.Period = periods, periods); }
        public IModifiedMovingAverage ModifiedMovingAverage(int periods, CalculationSource source) { return Get<ModifiedMovingAverage, IModifiedMovingAverage>(i => { i.Source = source; i.Period = periods; }, source, periods); }
        public IPivotPointMovingAverage PivotPointMovingAverage(int periods, CalculationSource source) { return Get<PivotPointMovingAverage, IPivotPointMovingAverage>(i => { i.Source = source; i.Period = periods; }, source, periods); }
        public IQStickIndicator QStickIndicator(int periods, CalculationSource source) { return Get<QStickIndicator, IQStickIndicator>(i => { i.Source = source; i.Period = periods; }, source, periods); }
        public ISmoothedMovingAverage SmoothedMovingAverage(int periods, CalculationSource source) { return Get<SmoothedMovingAverage, ISmoothedMovingAverage>(i => { i.Source = source; i.Period = periods; }, source, periods); }
        /// <summary>
        /// This is the average MovingAverage wraps for the Variable type.
        /// </summary>
        public IVariableMovingAverage VariableMovingAverage(int periods, CalculationSource source) { return Get<VariableMovingAverage, IVariableMovingAverage>(i => { i.Source = source; i.Period = periods; }, source, periods); }
        public IAroonOscillator AroonOscillator(int periods) { return Get<AroonOscillator, IAroonOscillator>(i => i.Period = periods, periods); }
        public IBearPower BearPower(int periods) { return Get<BearPower, IBearPower>(i => i.Period = periods, periods); }
        public IBullPower BullPower(int periods) { return Get<BullPower, IBullPower>(i => i.Period = periods, periods); }
        public IChandeMomentumOscillator ChandeMomentumOscillator(int periods) { return Get<ChandeMomentumOscillator, IChandeMomentumOscillator>(i => i.Period = periods, periods); }
        /// <summary>
        /// Short, long and signal periods are set and keyed in the call's order.
        /// </summary>
        public IMACD MACD(int shortPeriod, int longPeriod, int signalPeriod) { return Get<MACD, IMACD>(i => { i.ShortPeriod = shortPeriod; i.LongPeriod = longPeriod; i.SignalPeriod = signalPeriod; }, shortPeriod, longPeriod, signalPeriod); }
        public IMcGinelyDynamic McGinelyDynamic(int periods) { return Get<McGinelyDynamic, IMcGinelyDynamic>(i => i.Period = periods, periods); }
        public IRelativeVigorIndex RelativeVigorIndex(int periods, MovingAverageType maType) { return Get<RelativeVigorIndex, IRelativeVigorIndex>(i => { i.Period = periods; i.MAType = maType; }, periods, maType); }
        public IRLW RLW(int periods) { return Get<RLW, IRLW>(i => i.Period = periods, periods); }
        public IStochasticSlowOscillator StochasticSlowOscillator(int periods) { return Get<StochasticSlowOscillator, IStochasticSlowOscillator>(i => i.Period = periods, periods); }
        public ITriangularMACD TriangularMACD(int period1, int period2) { return Get<TriangularMACD, ITriangularMACD>(i => { i.Period1 = period1; i.Period2 = period2; }, period1, period2); }
        /// <summary>
        /// The single input is named Length on the indicator.
        /// </summary>
        public ICentreOfGravity CentreOfGravity(int length) { return Get<CentreOfGravity, ICentreOfGravity>(i => i.Length = length, length); }
        public ICoppockCurve CoppockCurve(int rocLong, int rocShort, int wmaPeriod, CalculationSource source) { return Get<CoppockCurve, ICoppockCurve>(i => { i.Source = source; i.RocLong = rocLong; i.RocShort = rocShort; i.WMAPeriod = wmaPeriod; }, source, rocLong, rocShort, wmaPeriod); }
        public IPercentagePriceOscillator PercentagePriceOscillator(int period1, int period2, int period3) { return Get<PercentagePriceOscillator, IPercentagePriceOscillator>(i => { i.Period1 = period1; i.Period2 = period2; i.Period3 = period3; }, period1, period2, period3); }
        public IStochasticxRSI StochasticxRSI(int periods) { return Get<StochasticxRSI, IStochasticxRSI>(i => i.Period = periods, periods); }
        /// <summary>
        /// Each of the six periods and shifts is set and keyed; GatorOscillator and Alligator take
        /// the same inputs, but their type names make their keys differ.
        /// </summary>
        public IGatorOscillator GatorOscillator(int JawsPeriods, int JawsShift, int TeethPeriods, int TeethShift, int LipsPeriods, int LipsShift) { return Get<GatorOscillator, IGatorOscillator>(i => { i.JawsPeriods = JawsPeriods; i.JawsShift = JawsShift; i.TeethPeriods = TeethPeriods; i.TeethShift = TeethShift; i.LipsPeriods = LipsPeriods; i.LipsShift = LipsShift; }, JawsPeriods, JawsShift, TeethPeriods, TeethShift, LipsPeriods, LipsShift); }
        public IAlligator Alligator(int JawsPeriods, int JawsShift, int TeethPeriods, int TeethShift, int LipsPeriods, int LipsShift) { return Get<Alligator, IAlligator>(i => { i.JawsPeriods = JawsPeriods; i.JawsShift = JawsShift; i.TeethPeriods = TeethPeriods; i.TeethShift = TeethShift; i.LipsPeriods = LipsPeriods; i.LipsShift = LipsShift; }, JawsPeriods, JawsShift, TeethPeriods, TeethShift, LipsPeriods, LipsShift); }
    }
}
