/*
 * Carries both names from a skin change: the WPF theme name and the WinForms skin name. Both are
 * set once in the constructor and are read-only afterwards.
 */
using System;

namespace MelnoNor.Trading.Components.WPF.SkinSupport
{
    public class ThemeChangedEventArgs : EventArgs
    {
        #region Constructor

        /// <summary>
        /// The theme name comes first and the skin name second; SkinSupportManager passes them in
        /// that order.
        /// </summary>
        public ThemeChangedEventArgs(string themeName, string skinName)
        {
            this.CurrentWPFThemeName = themeName;
            this.CurrentWinFormSkinName = skinName;
        }

        #endregion        

        #region Properties
        public string CurrentWPFThemeName
        {
            get;
            private set;
        }

        public string CurrentWinFormSkinName
        {
            get;
            private set;
        }

        #endregion
    }

}
