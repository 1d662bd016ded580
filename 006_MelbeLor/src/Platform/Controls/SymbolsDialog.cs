/*
 * Builds small modal forms around one control with a single OK button and reads the control back
 * after the form closes. Closing the form any way other than OK yields null.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.Settings;

namespace MelnoNor.Trading.Platform.Controls
{
    /// <summary>The dialogs of the components' menus: the symbols a component shows, and a name.</summary>
    public static class SymbolsDialog
    {
        /// <summary>Lets the user tick the symbols to show; null when cancelled.</summary>
        public static ISymbol[] Choose(IWin32Window owner, IEnumerable<ISymbol> all, ICollection<ISymbol> shown)
        {
            // A single click toggles a tick.
            var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            // Each symbol starts ticked when the component already shows it; the result keeps the
            // order of all.
            foreach (ISymbol s in all) { list.Items.Add(s, shown.Contains(s)); }
            using (var form = Dialog("Manage symbols", list))
            {
                return form.ShowDialog(owner) == DialogResult.OK ? list.CheckedItems.Cast<ISymbol>().ToArray() : null;
            }
        }

        /// <summary>Asks for a name; null when cancelled or empty.</summary>
        public static string AskName(IWin32Window owner, string caption)
        {
            var box = new TextBox { Dock = DockStyle.Top };
            using (var form = Dialog(caption, box))
            {
                form.ClientSize = new Size(300, 60);
                // The text is trimmed, so input of blanks alone also gives null.
                return form.ShowDialog(owner) == DialogResult.OK && box.Text.Trim().Length > 0 ? box.Text.Trim() : null;
            }
        }

        private static Form Dialog(string caption, Control content)
        {
            var form = new Form
            {
                Text = caption + " - " + ApplicationConfiguration.ApplicationTitle,
                ClientSize = new Size(260, 220),
                FormBorderStyle = FormBorderStyle.SizableToolWindow,
                StartPosition = FormStartPosition.CenterParent,
            };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            form.Controls.Add(content);
            // The button, added after the content, is docked first and takes the bottom edge, and
            // the content fills or tops what remains; Enter presses OK.
            form.Controls.Add(ok);
            form.AcceptButton = ok;
            return form;
        }
    }
}
