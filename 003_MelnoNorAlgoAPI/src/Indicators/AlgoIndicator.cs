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
        /// An exception thrown by Calculate goes to the message writer, so a failing indicator is
        /// reported without stopping the host.
        /// </summary>
        internal void CalculateInternal()
        {
            try
            {
                this.Calculate();
            }
            catch (Exception ex)
            {
                WriteError(this + " could not calculate", ex);
            }
        }

        /// <summary>
        /// Same rule as CalculateInternal: an exception from Initialize goes to the message writer
        /// and the caller continues.
        /// </summary>
        internal void InitializeInternal()
        {
            try
            {
                this.Initialize();
            }
            catch (Exception ex)
            {
                WriteError(this + " could not initialize", ex);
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
