/*
 * Click settings for double-click trading: a left double-click gesture paired with a cursor built
 * from the Cursor_DubleClick resource bytes.
 */
using System.IO;
using System.Windows.Input;
using MelnoNor.Trading.Components.WPF.Properties;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
public class DoubleClickSettings : IMouseClickSettings
{
public MouseGesture MouseGesture { get; private set; }
public Cursor Cursor { get; private set; }
public DoubleClickSettings()
{
this.MouseGesture = new MouseGesture(MouseAction.LeftDoubleClick);
this.Cursor = new Cursor(new MemoryStream(Resources.Cursor_DubleClick));
}
}
}
