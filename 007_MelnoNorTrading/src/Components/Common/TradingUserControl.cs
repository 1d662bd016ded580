using System;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using MelnoNor.Trading.Binders;
using MelnoNor.Trading.ComponentModel;
using MelnoNor.Trading.Components.Common.Actions;
using MelnoNor.Trading.Errors;
using MelnoNor.Trading.Localization;
using MelnoNor.Trading.Serialization;
using MelnoNor.Trading.Settings;

namespace MelnoNor.Trading.Components.Common
{
    /// <summary>
    /// The base of the platform's WinForms components: a menu bar on top (its clicks reach
    /// <see cref="OnBarItemClicked"/>), the skin's colours, localization, the saved state of the
    /// layout and the binder of the component's data feed.
    /// </summary>
    public abstract class TradingUserControl : XtraUserControl
    {
        protected BarManager barManager;
        protected Bar menuBar;
        protected BarDockControl barDockControlTop;
        protected BarDockControl barDockControlBottom;
        protected BarDockControl barDockControlLeft;
        protected BarDockControl barDockControlRight;
        /// <summary>The state the component was restored from, if any.</summary>
        protected ComponentSerializationInfo serializedInfo;
        protected IBinder binder;

        protected TradingUserControl()
        {
            barDockControlTop = new BarDockControl { Dock = DockStyle.Top };
            barDockControlBottom = new BarDockControl { Dock = DockStyle.Bottom };
            barDockControlLeft = new BarDockControl { Dock = DockStyle.Left };
            barDockControlRight = new BarDockControl { Dock = DockStyle.Right };
            barManager = new BarManager();
            barManager.DockControls.AddRange(new[] { barDockControlTop, barDockControlBottom, barDockControlLeft, barDockControlRight });
            menuBar = new Bar(barManager) { DockStyle = BarDockStyle.Top };
            barManager.ItemClick += BarManager_ItemClick;
            Controls.AddRange(new Control[] { barDockControlTop, barDockControlBottom, barDockControlLeft, barDockControlRight });
            UserLookAndFeel.Default.StyleChanged += LookAndFeel_StyleChanged;
        }

        public abstract TradingComponent ComponentType { get; }

        protected virtual bool MenuBarVisible { get { return true; } }

        public ApplicationConstantsBase Constants { get { return ApplicationConstantsBase.Current; } }

        public bool IsInitialized { get; private set; }

        /// <summary>The dock panel that holds the component, or null.</summary>
        public Control ParentControl
        {
            get
            {
                Control c = Parent;
                while (c != null && !(c is DockPanel)) { c = c.Parent; }
                return c;
            }
        }

        /// <summary>Raised when the component has taken the current language.</summary>
        public event EventHandler Localized;

        public virtual void Initialize()
        {
            menuBar.Visible = MenuBarVisible;
            IsInitialized = true;
        }

        public virtual void Localize()
        {
            Localized?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Takes the colours of the current skin.</summary>
        public virtual void ApplySkin()
        {
            Skin skin = CommonSkins.GetSkin(UserLookAndFeel.Default);
            BackColor = skin.Colors["Control"];
            ForeColor = skin.Colors["ControlText"];
        }

        private void LookAndFeel_StyleChanged(object sender, EventArgs e) { ApplySkin(); }

        private void BarManager_ItemClick(object sender, ItemClickEventArgs e)
        {
            var args = new CancellableItemClickEventArgs(e.Item);
            try { OnBarItemClicked(args); }
            catch (Exception ex) { HandleError("OnBarItemClicked", ex); }
        }

        /// <summary>A click on an item of the menu bar.</summary>
        protected virtual void OnBarItemClicked(CancellableItemClickEventArgs e)
        {
        }

        protected virtual ComponentSerializationInfo CreateSerializationInfo()
        {
            return new ComponentSerializationInfo();
        }

        /// <summary>The component's state to save with the layout.</summary>
        public virtual ComponentSerializationInfo GetSerializationData()
        {
            return CreateSerializationInfo();
        }

        /// <summary>Hands the component the state saved with the layout, before it is initialized.</summary>
        public virtual void SetSerializationData(ComponentSerializationInfo info)
        {
            serializedInfo = info;
        }

        public string GetString(LocalizationId id) { return Constants.Localizer.GetString(id); }

        /// <summary>A menu button with the caption, listed by the bar manager.</summary>
        public BarButtonItem CreateBarButtonItem(string caption)
        {
            var item = new BarButtonItem { Caption = caption, Id = barManager.MaxItemId++ };
            barManager.Items.Add(item);
            return item;
        }

        public void HandleError(string place, Exception ex) { HandleError(place, ex, null); }

        public void HandleError(string place, Exception ex, object data)
        {
            new ErrorNotifier(GetType()).HandleError(data == null ? place : place + " (" + data + ")", ex);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                UserLookAndFeel.Default.StyleChanged -= LookAndFeel_StyleChanged;
                barManager.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>A component whose editors are validated.</summary>
    public abstract class ValidationUserControl : TradingUserControl
    {
        protected DXValidationProvider dxValidationProvider = new DXValidationProvider();
    }
}

namespace MelnoNor.Trading.Components.Common.Actions
{
    /// <summary>A click on a menu bar item.</summary>
    public class CancellableItemClickEventArgs : System.ComponentModel.CancelEventArgs
    {
        public CancellableItemClickEventArgs(BarItem item) { Item = item; }

        public BarItem Item { get; }
    }
}
