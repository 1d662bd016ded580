using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Internals;
using System;

namespace MelnoNor.Algo.API.Indicators
{
    /// <summary>
    /// base class for indicators. Indicators provide statistical values which can be used
    /// by trading algorithms
    /// </summary>
    public abstract class AlgoIndicator : AlgoScript, IIndicator
    {
        /// <summary>
        /// this method calls the indicator's calculation logic
        /// </summary>
        public abstract void Calculate();

        /// <summary>
        /// Any exception thrown by Calculate is swallowed, so a failing indicator stops producing
        /// values without stopping the host or reporting the error.
        /// </summary>
        internal void CalculateInternal()
        {
            try
            {
                this.Calculate();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same rule as CalculateInternal: an exception from Initialize is discarded and the caller
        /// continues as if it had succeeded.
        /// </summary>
        internal void InitializeInternal()
        {
            try
            {
                this.Initialize();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the runtime type name, so derived indicators are shown by their own class name.
        /// </summary>
        public override string ToString()
        {
            return GetType().Name;
        }
    }
}
