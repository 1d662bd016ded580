/*
 * Tests of the startup checks in StartupHelper and DisplaySettingsErrorHelper: the single-instance
 * file, the decimal separator of the current culture, and display scaling. The message tests
 * replace the static StartupHelper.ShowMessage with a lambda, so the text that would be shown can
 * be captured and checked.
 */
using System.Globalization;
using System.IO;
using System.Threading;
using MelnoNor.Trading.Platform.Utilities;
using MelnoNor.Trading.Utilities;
using Xunit;

namespace MelbeLor.Tests.Platform
{
    [Collection("Platform")]
    public class StartupTests
    {
        [Fact]
        public void SecondInstanceIsRefused()
        {
            // The test starts with no instance file, so the first check must succeed.
            File.Delete(StartupHelper.InstanceFile);
            try
            {
                Assert.True(StartupHelper.CheckInstance());
                Assert.False(StartupHelper.CheckInstance());
            }
            finally { File.Delete(StartupHelper.InstanceFile); }
        }

        [Fact]
        public void InstanceFileOfAnEndedProcessDoesNotBlock()
        {
            // The file names a process that is no longer running, and such a file must not block a
            // new start.
            File.WriteAllText(StartupHelper.InstanceFile, "999999");
            try { Assert.True(StartupHelper.CheckInstance()); }
            finally { File.Delete(StartupHelper.InstanceFile); }
        }

        [Fact]
        public void CultureWithCommaDecimalSeparatorIsRefusedWithAReason()
        {
            string shown = null;
            StartupHelper.ShowMessage = m => shown = m;
            // CurrentCulture belongs to the thread and affects later tests on it, so it is saved
            // here and restored in finally.
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                Assert.True(StartupHelper.CheckCultureInfo());
                Assert.Null(shown);
                // de-DE uses a comma as the decimal separator, while en-US uses a point.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Assert.False(StartupHelper.CheckCultureInfo());
                Assert.Contains("decimal separator", shown);
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void DisplayScalingOtherThan100PercentIsAnError()
        {
            string shown = null;
            StartupHelper.ShowMessage = m => shown = m;
            var helper = new DisplaySettingsErrorHelper();
            // Before ReadDpi is replaced, the check must report no error on the test machine.
            Assert.False(helper.CheckWindowDPIScalingError());
            // At 96 DPI the scale is 100%, so 120 DPI gives 120 / 96 = 1.25, shown in the message
            // as 125%.
            helper.ReadDpi = () => 120f;
            Assert.True(helper.CheckWindowDPIScalingError());
            helper.ShowWindowScalingError();
            Assert.Contains("125%", shown);
        }
    }
}
