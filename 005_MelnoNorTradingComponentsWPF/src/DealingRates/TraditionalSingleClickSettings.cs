/*
 * Click settings that share the single-click left-click gesture but load the Cursor_Traditional
 * resource bytes as the cursor, so only the pointer shape differs.
 */
using System.IO;
using System.Windows;
using System.Windows.Input;
using MelnoNor.Trading.Components.WPF.Properties;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
public class TraditionalSingleClickSettings : IMouseClickSettings
{
public MouseGesture MouseGesture { get; private set; }
public Cursor Cursor { get; private set; }
public TraditionalSingleClickSettings()
{
this.MouseGesture = new MouseGesture(MouseAction.LeftClick);
this.Cursor = new Cursor(new MemoryStream(Resources.Cursor_Traditional));
}
}
}
