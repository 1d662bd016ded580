/*
 * Converts a menu bar item's visibility to a bool and back.
 */
using DevExpress.XtraBars;

namespace MelnoNor.Trading.Components.ComponentModel
{
    public static class VisibilityExtensions
    {
        /// <summary>
        /// Every visibility other than Never reads as true.
        /// </summary>
        public static bool ToBoolean(this BarItemVisibility visibility) { return visibility != BarItemVisibility.Never; }

        public static BarItemVisibility ToVisibility(this bool visible) { return visible ? BarItemVisibility.Always : BarItemVisibility.Never; }
    }
}
