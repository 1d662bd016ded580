/*
 * Click settings for single-click trading: a plain left-click gesture paired with a cursor built
 * from the Cursor_SingleClick resource bytes through a memory stream.
 */
using System.IO;
using System.Windows;
using System.Windows.Input;
using MelnoNor.Trading.Components.WPF.Properties;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
public class SingleClickSettings : IMouseClickSettings
{
public MouseGesture MouseGesture { get; private set; }
public Cursor Cursor { get; private set; }
public SingleClickSettings()
{
this.MouseGesture = new MouseGesture(MouseAction.LeftClick);
this.Cursor = new Cursor(new MemoryStream(Resources.Cursor_SingleClick));
}
}
}
