/*
 * Works out a theme name from the current DevExpress skin and forwards DevExpress style changes to
 * registered WPF elements. The static constructor builds the lookup table and attaches one handler
 * to UserLookAndFeel.Default.StyleChanged. Register and UnRegister maintain a synchronized
 * subscriber list. On a style change, the handler computes the theme once, wraps it with the skin
 * name in a ThemeChangedEventArgs, and calls OnSkinChanged on each subscriber that implements
 * IThemeSupport. Theme and skin are read from DevExpress on every access rather than stored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Skins;

namespace MelnoNor.Trading.Components.WPF.SkinSupport
{
    public static class SkinSupportManager
    {
        #region Static Fields

        /// <summary>
        /// Keys are Black, Dark, Light, Blue and Classic, and the values are skin names. It is
        /// filled only by PopulateThemeEquivalentToSkin.
        /// </summary>
        static Dictionary<string, string> themeEquivalentToSkin;
        /// <summary>
        /// The list holds registered elements as plain objects. It is synchronized, but compound
        /// steps (check then add, check then remove, iterate) still lock SyncRoot so each runs as
        /// one unit.
        /// </summary>
        static ArrayList subscribers;

        #endregion
        #region Constructor

        static SkinSupportManager()
        {
            themeEquivalentToSkin = new Dictionary<string, string>();          
            subscribers = ArrayList.Synchronized(new ArrayList());            

            // register for theme change event
            DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged -= new EventHandler(Default_StyleChanged);
            // The removal just above makes this leave a single subscription; removing a handler
            // that is not attached has no effect.
            DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged += new EventHandler(Default_StyleChanged);

            // Runs after the dictionary exists, so CurrentTheme works before any style change has
            // occurred.
            PopulateThemeEquivalentToSkin();
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Clearing first lets this run again without Add throwing on duplicate keys.
        /// </summary>
        private static void PopulateThemeEquivalentToSkin()
        {
            themeEquivalentToSkin.Clear();
            themeEquivalentToSkin.Add("Black", "Office2010Black");
            themeEquivalentToSkin.Add("Dark", "Office2013DarkGray");
            themeEquivalentToSkin.Add("Light", "Office2013LightGray");
            // Blue and Classic share the same value, and Classic also serves as the fallback in
            // GetThemeEquivalentToSkin.
            themeEquivalentToSkin.Add("Blue", "Office2013");
            themeEquivalentToSkin.Add("Classic", "Office2013");
        }

        #endregion

        #region Properties

        /// <summary>
        /// Asks DevExpress for the skin of the default look and feel on each read.
        /// </summary>
        public static Skin CurrentSkin
        {
            get
            {
                return CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default);
            }
        }

        public static string CurrentSkinName
        {
            get
            {
                return CurrentSkin.Name;
            }
        }

        /// <summary>
        /// Recomputed on every read from the current skin name.
        /// </summary>
        public static string CurrentTheme
        {
            get
            {
                return GetThemeEquivalentToSkin();
            }
        }

        #endregion
        #region Private Static Methods

        /// <summary>
        /// Looks up the current skin name among the keys. A match returns the stored value, and any
        /// other name returns the Classic value. For example, a skin named Dark gives
        /// Office2013DarkGray, and a name not in the table gives Office2013.
        /// </summary>
        private static string GetThemeEquivalentToSkin()
        {
            if (themeEquivalentToSkin.ContainsKey(CurrentSkin.Name))
            {
                return themeEquivalentToSkin[CurrentSkin.Name].ToString();
            }
            else
            {
                return themeEquivalentToSkin["Classic"];
            }
        }
        /// <summary>
        /// Holds the SyncRoot lock for the whole loop, so Register and UnRegister wait until every
        /// subscriber has been called.
        /// </summary>
        private static void Default_StyleChanged(object sender, EventArgs e)
        {
            lock (subscribers.SyncRoot)
            {
                string currentTheme = GetThemeEquivalentToSkin();
                // Theme and skin names are computed once per change, and the same args object goes
                // to every subscriber.
                ThemeChangedEventArgs args = new ThemeChangedEventArgs(currentTheme, CurrentSkin.Name);
                // Each item is tested for IThemeSupport. A registered UIElement that does not
                // implement it is skipped.
                foreach (object item in subscribers)
                {
                    // The try sits inside the loop so an exception from one subscriber does not
                    // stop the others from being notified.
                    try
                    {
                        IThemeSupport subsc = item as IThemeSupport;
                        if (subsc != null)
                            subsc.OnSkinChanged(args);
                    }
                    catch (Exception ex)
                    {
                        HandleError(ex);
                    }
                }
            }
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Adds an element once; null and an element already present are ignored. Any UIElement is
        /// accepted, and the list keeps a reference to it until UnRegister removes it.
        /// </summary>
        public static void Register(UIElement control)
        {
            if (control != null)
            {
                lock (subscribers.SyncRoot)
                {
                    if (!subscribers.Contains(control))
                    {
                        subscribers.Add(control);
                    }
                }
            }
        }

        /// <summary>
        /// Removes a registered element so it no longer receives skin changes; null or an
        /// unregistered element is ignored.
        /// </summary>
        public static void UnRegister(UIElement control)
        {
            if (control != null)
            {
                lock (subscribers.SyncRoot)
                {
                    if (subscribers.Contains(control))
                    {
                        subscribers.Remove(control);
                    }
                }
            }
        }
        #endregion

        #region Private Static Methods
        private static void HandleError(Exception ex)
        {
        }
        #endregion
    }
}
