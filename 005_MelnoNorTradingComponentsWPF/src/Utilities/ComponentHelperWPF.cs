/*
 * Applies attribute-driven column settings to a DevExpress GridControl by reflecting over a type's
 * public properties. Each method picks the properties that carry one attribute kind and finds the
 * grid column named after each property. It then hides the column, sets its column chooser
 * caption, or sets its header and tooltip. Localized text comes from the Localizer of
 * ApplicationConstantsBase.Current. Each method catches its own exceptions, so a failure ends work
 * on that method's remaining columns without reaching the caller.
 */
using System;
using System.Linq;
using MelnoNor.Trading.Localization;
using MelnoNor.Trading.Settings;
using DevExpress.Xpf.Grid;
using MelnoNor.Trading.ComponentModel;

namespace MelnoNor.Trading.Components.WPF.Utilities
{
    internal class ComponentHelperWPF
    {
    #region Public Methods
        /// <summary>
        /// Only properties with exactly one HiddenPropertyAttribute, inherited ones included, are
        /// handled. A property with two or more is skipped, whereas the other methods accept one or
        /// more. A matching column is hidden, and CanCustomize decides whether it appears in the
        /// column chooser and the unbound expression editor.
        /// </summary>
        public static void HideHiddenProperties(System.Type type, GridControl grid)
        {
            try
            {
                var selected = type.GetProperties()
                            .Select(p => new { p, attr = p.GetCustomAttributes(typeof(HiddenPropertyAttribute), true) })
                            .Where(d => d.attr.Length == 1)
                            .Select(d => new { Property = d.p, Attribute = d.attr.First() as HiddenPropertyAttribute });

                foreach (var pair in selected)
                {
                    // Columns are matched by property name; the null check skips properties with
                    // no matching column.
                    var col = grid.Columns[pair.Property.Name];
                    if (col != null)
                    {   
                        col.Visible = false;
                        col.ShowInColumnChooser = pair.Attribute.CanCustomize;
                        col.AllowUnboundExpressionEditor = pair.Attribute.CanCustomize;
                    }
                }
            }
            catch (Exception ex)
            {
                HandleError(ex);	    
            }
            
        }

        /// <summary>
        /// Sets the column chooser caption from the first CustomizationLocalizablePropertyAttribute
        /// on each property. The caption is set only when the column exists and the attribute
        /// reports Valid.
        /// </summary>
        public static void LocalizeCustomizationCaption(System.Type type, GridControl grid)
        {
            try
            {
                var selected = type.GetProperties()
                            .Select(p => new { p, attr = System.Attribute.GetCustomAttributes(p, typeof(CustomizationLocalizablePropertyAttribute), true) })
                            .Where(d => d.attr.Length >= 1)
                            .Select(d => new { Property = d.p, Attribute = d.attr.First() as CustomizationLocalizablePropertyAttribute });

                foreach (var pair in selected)
                {
                    var col = grid.Columns[pair.Property.Name];
                    if (col != null && pair.Attribute.Valid)
                    {
                        col.ColumnChooserHeaderCaption = Localizer.GetString((uint)pair.Attribute.LocalizationId);
                    }
                }
            }
            catch (Exception ex)
            {
                HandleError(ex);
            }

        }
        /// <summary>
        /// Uses the first LocalizablePropertyAttribute on each property to set a matching column's
        /// header and tooltip from localized strings.
        /// </summary>
        public static void LocalizeProperties(System.Type type, GridControl grid)
        {
            try
            {
                var selected = type.GetProperties()
                                .Select(p => new { p, attr = System.Attribute.GetCustomAttributes(p, typeof(LocalizablePropertyAttribute), true) })
                                .Where(d => d.attr.Length >= 1)
                                .Select(d => new { Property = d.p, Attribute = d.attr.First() as LocalizablePropertyAttribute });

                foreach (var pair in selected)
                {
                    var col = grid.Columns[pair.Property.Name];
                    if (col != null)
                    {
                        // Header and tooltip are set independently, and an id of zero leaves that
                        // part unchanged. For example, LocalizationId 0 with a nonzero ToolTipId
                        // changes only the tooltip.
                        if (pair.Attribute.LocalizationId != default(uint))
                        {
                            col.Header = Localizer.GetString((uint)pair.Attribute.LocalizationId);
                        }
                        if (pair.Attribute.ToolTipId != default(uint))
                        {
                            col.ToolTip = Localizer.GetString((uint)pair.Attribute.ToolTipId);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                HandleError(ex);
            }

        }
        #endregion
        #region Static Properties
        /// <summary>
        /// Read through on each call, so the constants and localizer in use are whatever
        /// ApplicationConstantsBase.Current holds at that moment.
        /// </summary>
        static ApplicationConstantsBase Constants
        {
            get
            {
                return ApplicationConstantsBase.Current;
            }
        }
        static AppLocalizer Localizer
        {
            get
            {
                return Constants.Localizer;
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
