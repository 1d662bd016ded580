/*
 * Click settings that trigger nothing: the gesture uses MouseAction.None and Cursor stays null.
 */
using System.Windows;
using System.Windows.Input;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
public class NullClickSettings : IMouseClickSettings
{
public MouseGesture MouseGesture { get; private set; }
public Cursor Cursor { get; private set; }
public NullClickSettings()
{
this.MouseGesture = new MouseGesture(MouseAction.None);
this.Cursor = null;
}
}
}
