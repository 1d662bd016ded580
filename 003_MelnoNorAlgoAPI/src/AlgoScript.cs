/*
 * Base class for algorithm and indicator scripts. Its service fields are filled only through
 * internal setters, so code in this assembly must assign them before a derived script runs.
 * Account, Instrument and InstrumentCode read through AlgoProvider on every access, and the Create
 * and Write helpers forward straight to the factory and message writer with no null checks.
 * Derived classes override the empty virtual hooks. FormatExtensions adds null-tolerant string
 * formatting.
 */
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Internals;
using System;
using System.Linq;

namespace MelnoNor.Algo.API
{
    /// <summary>
    /// This class supports all algorithms and indicators.
    /// Do not use this class directly. Instead use its derived classes to implement your
    /// own algorithms.
    /// </summary>
    public abstract class AlgoScript
    {
        /// <summary>
        /// Nothing in this class assigns these fields, so each stays null until its internal setter
        /// runs.
        /// </summary>
        private IIndicators indicators;
        private bool isBacktesting;
        private TimeFrame timeFrame;
        private IAlgoMessageWriter messageWriter;
        private IAlgoScriptProvider algoProvider;
        private IIndicatorDataFactory indicatatorDataFactory;
        private IChartDataSeries mainSeries;

        public IIndicators Indicators
        {
            get { return indicators; }
            internal set { indicators = value; }
        }

        protected internal bool IsBacktesting
        {
            get { return isBacktesting; }
            internal set { isBacktesting = value; }
        }

        protected internal IAlgoAccount Account
        {
            // Not cached: every read asks AlgoProvider again, so it reflects whatever account the
            // provider currently holds.
            get { return AlgoProvider.CurrentAccount; }
        }

        protected internal IInstrument Instrument
        {
            get { return AlgoProvider.CurrentInstrument; }
        }

        public string InstrumentCode
        {
            // Chains through Instrument and AlgoProvider, so it needs both to be non-null.
            get { return Instrument.InstrumentCode; }
        }

        protected internal TimeFrame TimeFrame
        {
            get { return timeFrame; }
            internal set { timeFrame = value; }
        }

        /// <summary>
        /// Every lifecycle hook is empty, so an override does not need to call the base method.
        /// </summary>
        protected internal virtual void OnTick(IAlgoPriceUpdate priceUpdate)
        {
        }

        protected internal virtual void OnBar(IBarUpdate bar)
        {
        }

        protected internal virtual void Initialize()
        {
        }

        protected internal virtual void OnStart()
        {
        }

        protected internal virtual void OnStop()
        {
        }

        /// <summary>
        /// Delegates to IndicatatorDataFactory, which must be set beforehand.
        /// </summary>
        protected IIndicatorData CreateIndicatorData()
        {
            return IndicatatorDataFactory.CreateIndicatorData();
        }

        protected IIndicatorData CreateIndicatorData(DateTime time, double value)
        {
            return IndicatatorDataFactory.CreateIndicatorData(time, value);
        }

        protected void WriteInfo(string message)
        {
            // The Write helpers pass their arguments straight to MessageWriter without checking it
            // for null.
            MessageWriter.WriteInfo(message);
        }

        protected void WriteWarning(string message)
        {
            MessageWriter.WriteWarning(message);
        }

        protected void WriteError(string message, Exception ex)
        {
            MessageWriter.WriteError(message, ex);
        }

        internal IAlgoMessageWriter MessageWriter
        {
            get { return messageWriter; }
            set { messageWriter = value; }
        }

        internal IAlgoScriptProvider AlgoProvider
        {
            get { return algoProvider; }
            set { algoProvider = value; }
        }

        internal IIndicatorDataFactory IndicatatorDataFactory
        {
            get { return indicatatorDataFactory; }
            set { indicatatorDataFactory = value; }
        }

        protected internal IChartDataSeries MainSeries
        {
            get { return mainSeries; }
            internal set { mainSeries = value; }
        }
    }

    internal static class FormatExtensions
    {
        public const string NullText = "null";

        /// <summary>
        /// uses String.Format but replaces null values with "null".
        /// Twin to String.Format(string,...)
        /// </summary>
        /// <param name="formatString">format string</param>
        /// <param name="parameters">values used as parameters in the format string</param>
        public static string FormatWithNulls(this string formatString, params object[] parameters)
        {
            // ToArray copies the array, so swapping in NullText does not change the caller's
            // params array.
            var actualParameters = parameters.ToArray();
            for (int i = 0; i < actualParameters.Length; i++)
            {
                if (actualParameters[i] == null)
                {
                    actualParameters[i] = NullText;
                }
            }
            // For example, "{0}/{1}".FormatWithNulls("a", null) returns "a/null".
            return String.Format(formatString, actualParameters);
        }

        /// <summary>
        /// calls the object's ToString method but returns "null" for null objects.
        /// workaround for null references when string.Concat is done on a null object.
        /// </summary>
        public static string NullableToString(this object obj)
        {
            // Lets string building on a possibly null value yield "null" instead of throwing.
            return obj != null ? obj.ToString() : NullText;
        }
    }
}
