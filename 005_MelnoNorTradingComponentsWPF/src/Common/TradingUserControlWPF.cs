using System.Windows.Controls;
using MelnoNor.Trading.ComponentModel;
using MelnoNor.Trading.Settings;

namespace MelnoNor.Trading.Components.WPF.Common
{
    /// <summary>The base of the platform's WPF components.</summary>
    public abstract class TradingUserControlWPF : UserControl
    {
        /// <summary>The kind of the component; the first kind unless a component names its own.</summary>
        public virtual TradingComponent ComponentType
        {
            get { return default(TradingComponent); }
        }

        public ApplicationConstantsBase Constants
        {
            get { return ApplicationConstantsBase.Current; }
        }
    }
}
