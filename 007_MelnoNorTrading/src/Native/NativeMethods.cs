using System;
using System.Runtime.InteropServices;

namespace MelnoNor.Trading.Native
{
    /// <summary>The Windows calls that let a window be dragged by a press anywhere on it.</summary>
    public static class NativeMethods
    {
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
    }
}
