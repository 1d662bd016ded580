/*
 * Defines the routed command that steps a ComboBoxWithImageAsContent to its next item, along with
 * handlers that always allow the command and ignore other senders.
 */
using System.Windows.Input;

namespace MelnoNor.Trading.Components.WPF.DealingRates.Commands
{
	public static class ComboBoxImageButtonCommands
	{
		public static void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		public static void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			if (sender is ComboBoxWithImageAsContent)
			{
				ComboBoxWithImageAsContent cb = (ComboBoxWithImageAsContent)sender;
				int idx = cb.SelectedIndex;
				int total = cb.Items.Count;

				// Advances by one and wraps to 0 after the last item. With 4 items, index 3
				// becomes 0; with no selection (index -1) and items present, it selects 0.
				if (idx != (total - 1))
				{
					cb.SelectedIndex = (idx + 1);
				}
				else
				{
					cb.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// Static and shared by every ComboBoxWithImageAsContent; each instance binds it in its
		/// constructor.
		/// </summary>
		public static RoutedCommand ComboBoxImageCommand = new RoutedCommand("ComboBoxImageCommand", typeof(ComboBoxImageButtonCommands));
	}
}
