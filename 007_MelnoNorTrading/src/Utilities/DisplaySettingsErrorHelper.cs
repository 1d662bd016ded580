using System;
using System.Drawing;
using System.Globalization;
using MelnoNor.Trading.Platform.Utilities;

namespace MelnoNor.Trading.Utilities
{
    /// <summary>
    /// The platform's windows are laid out for a display scaling of 100% (96 dpi).
    /// </summary>
    public class DisplaySettingsErrorHelper
    {
        private const float DefaultDpi = 96f;

        /// <summary>Reads the display's dots per inch.</summary>
        internal Func<float> ReadDpi = () =>
        {
            using (var g = Graphics.FromHwnd(IntPtr.Zero)) { return g.DpiX; }
        };

        /// <summary>Returns true when the display scaling is not 100%.</summary>
        public bool CheckWindowDPIScalingError()
        {
            return Math.Abs(ReadDpi() - DefaultDpi) > 0.5f;
        }

        /// <summary>Tells the user that the display scaling keeps the platform from starting.</summary>
        public void ShowWindowScalingError()
        {
            StartupHelper.ShowMessage(string.Format(CultureInfo.InvariantCulture,
                "The display scaling is {0:0}%. The platform needs a scaling of 100%: change the display settings and start the platform again.",
                ReadDpi() * 100 / DefaultDpi));
        }
    }
}
