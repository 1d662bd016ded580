/*
 * Asks the trader in a Yes/No warning box to accept the risk of a one-click order mode and reports
 * whether they chose Yes.
 */
using System.Windows.Forms;
using MelnoNor.Trading.Settings;

namespace MelnoNor.Trading.Security
{
    /// <summary>Asks the trader's consent to one-click trading in a message box.</summary>
    public class DisclaimerService : IDisclaimerService
    {
        public bool ShowDisclaimer(DisclaimerMode mode)
        {
            // The None mode needs no consent, so it counts as accepted without showing a box.
            if (mode == DisclaimerMode.None) { return true; }
            // Every mode other than FromCellPlaceOrderMode is described as a double click.
            string click = mode == DisclaimerMode.FromCellPlaceOrderMode ? "a single click" : "a double click";
            string text = "With this mode " + click + " on a price places a market order at once, without any confirmation.\n\n"
                + "Do you accept the risk of orders placed by mistake?";
            // Only Yes counts as consent; No returns false.
            return MessageBox.Show(text, ApplicationConfiguration.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
        }
    }
}
