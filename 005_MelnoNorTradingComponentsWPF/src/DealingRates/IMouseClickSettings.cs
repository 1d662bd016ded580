/*
 * Supplies the mouse gesture and cursor a dealing rate control uses for clicks; callers can read
 * both but not set them.
 */
using System.Windows.Input;
using System.Windows;
using MelnoNor.Trading.Data;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    public interface IMouseClickSettings
    {
        #region Properties

        MouseGesture MouseGesture { get; }

        System.Windows.Input.Cursor Cursor { get; }        

        #endregion
    }
}
