using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using MelnoNor.Trading.Settings;

namespace MelnoNor.Trading.Platform.Utilities
{
    /// <summary>
    /// Checks made before the platform starts.
    /// </summary>
    public static class StartupHelper
    {
        /// <summary>Shows a start check's refusal to the user.</summary>
        internal static Action<string> ShowMessage = message =>
            MessageBox.Show(message, ApplicationConfiguration.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

        /// <summary>The file that holds the process id of the running instance. A named mutex
        /// does not work across processes under Mono, so the instance is told by its process id.</summary>
        internal static string InstanceFile
        {
            get { return Path.Combine(Path.GetTempPath(), (ApplicationConfiguration.ApplicationTitle ?? "MelnoNor") + ".instance"); }
        }

        /// <summary>
        /// Returns true when no other instance of the platform runs, and marks this one as running;
        /// false when an instance already runs.
        /// </summary>
        public static bool CheckInstance()
        {
            string file = InstanceFile;
            int pid;
            if (File.Exists(file) && int.TryParse(File.ReadAllText(file).Trim(), out pid) && IsRunning(pid))
            {
                return false;
            }
            File.WriteAllText(file, Process.GetCurrentProcess().Id.ToString(CultureInfo.InvariantCulture));
            return true;
        }

        private static bool IsRunning(int pid)
        {
            try { return !Process.GetProcessById(pid).HasExited; }
            catch (ArgumentException) { return false; }
            catch (InvalidOperationException) { return false; }
        }

        /// <summary>
        /// Prices are read and shown with '.' as the decimal separator; a language configuration
        /// with another separator is refused, and the user is told why.
        /// </summary>
        public static bool CheckCultureInfo()
        {
            var format = CultureInfo.CurrentCulture.NumberFormat;
            if (format.NumberDecimalSeparator == ".")
            {
                return true;
            }
            ShowMessage(string.Format(CultureInfo.InvariantCulture,
                "The language configuration '{0}' uses '{1}' as the decimal separator. Set a regional format that uses '.' as the decimal separator and start the platform again.",
                CultureInfo.CurrentCulture.Name, format.NumberDecimalSeparator));
            return false;
        }
    }
}
