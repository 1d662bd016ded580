namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    partial class DealingRateControlWin
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.host = new System.Windows.Forms.Integration.ElementHost();
            this.bbiManageDealingRateSymbols = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSetPlaceOrderMode = new DevExpress.XtraBars.BarSubItem();
            this.bbiManageGroups = new DevExpress.XtraBars.BarSubItem();
            this.bbiSymbolGroupByItemType = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSymbolClearGrouping = new DevExpress.XtraBars.BarButtonItem();
            this.bbiScrollMode = new DevExpress.XtraBars.BarSubItem();
            this.bbiEnableSymbolScrolling = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDisableSymbolScrolling = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCellStyleLevel = new DevExpress.XtraBars.BarSubItem();
            this.bbiSetCellStyle = new DevExpress.XtraBars.BarSubItem();
            this.bbiCellStyleLevel1 = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCellStyleLevel2 = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCellStyleLevel3 = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCellStyle1 = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCellStyle2 = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCellStyle3 = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCellStyle4 = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCellStyle5 = new DevExpress.XtraBars.BarButtonItem();
            this.beiAccounts = new DevExpress.XtraBars.BarEditItem();
            this.riAccounts = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riAccounts)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bbiManageDealingRateSymbols,
            this.bbiSetPlaceOrderMode,
            this.bbiManageGroups,
            this.bbiScrollMode,
            this.bbiCellStyleLevel,
            this.bbiSetCellStyle,
            this.beiAccounts});
            this.barManager.MaxItemId = 7;
            this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riAccounts});
            // 
            // menuBar
            // 
            this.menuBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiManageDealingRateSymbols),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiSetPlaceOrderMode),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiManageGroups),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiScrollMode),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiCellStyleLevel),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiSetCellStyle),
            new DevExpress.XtraBars.LinkPersistInfo(this.beiAccounts)});
            this.menuBar.OptionsBar.MultiLine = true;
            this.menuBar.OptionsBar.UseWholeRow = true;
            // 
            // host
            // 
            this.host.AutoSize = true;
            this.host.Location = new System.Drawing.Point(0, 26);
            this.host.Name = "host";
            this.host.Size = new System.Drawing.Size(1, 1);
            this.host.TabIndex = 0;
            this.host.Text = "elementHost1";
            this.host.Child = null;
            // 
            // bbiManageDealingRateSymbols
            // 
            this.bbiManageDealingRateSymbols.Caption = "Manage Symbols";
            this.bbiManageDealingRateSymbols.Id = 0;
            this.bbiManageDealingRateSymbols.Name = "bbiManageDealingRateSymbols";
            this.bbiManageDealingRateSymbols.Glyph = MelnoNor.Trading.Components.WPF.Properties.Resources.Plus16;
            this.bbiManageDealingRateSymbols.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            // 
            // bbiManageGroups
            // 
            this.bbiManageGroups.Caption = "ManageGroups";
            this.bbiManageGroups.Id = 0;
            this.bbiManageGroups.Name = "bbiManageGroups";
            this.bbiManageGroups.Glyph = MelnoNor.Trading.Components.WPF.Properties.Resources.ManageGrouping.ToBitmap();
            this.bbiManageGroups.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            this.bbiManageGroups.AddItems(new DevExpress.XtraBars.BarItem[] {
            this.bbiSymbolGroupByItemType,
            this.bbiSymbolClearGrouping});
            this.bbiManageGroups.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // bbiSymbolGroupByItemType
            // 
            this.bbiSymbolGroupByItemType.Caption = "Group By ItemType";
            this.bbiSymbolGroupByItemType.Id = 0;
            this.bbiSymbolGroupByItemType.Name = "bbiGroupByItemType";
            // 
            // bbiSymbolClearGrouping
            // 
            this.bbiSymbolClearGrouping.Caption = "Clear Grouping";
            this.bbiSymbolClearGrouping.Id = 0;
            this.bbiSymbolClearGrouping.Name = "bbiSymbolUngrouping";
            // 
            // bbiSetPlaceOrderMode
            // 
            this.bbiSetPlaceOrderMode.Caption = "Place Order Mode";
            this.bbiSetPlaceOrderMode.Id = 0;
            this.bbiSetPlaceOrderMode.Name = "bbiSetPlaceOrderMode";
            this.bbiSetPlaceOrderMode.Glyph = MelnoNor.Trading.Components.WPF.Properties.Resources.ClickMode;
            this.bbiSetPlaceOrderMode.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            // 
            // bbiScrollMode
            // 
            this.bbiScrollMode.Caption = "Scrolling";
            this.bbiScrollMode.Id = 0;
            this.bbiScrollMode.Name = "bbiSetScrollMode";
            this.bbiScrollMode.Glyph = MelnoNor.Trading.Components.WPF.Properties.Resources.ScrollSmall;
            this.bbiScrollMode.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            this.bbiScrollMode.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bbiScrollMode.AddItems(new DevExpress.XtraBars.BarItem[] {
            this.bbiEnableSymbolScrolling,
            this.bbiDisableSymbolScrolling});
            // 
            // bbiEnableSymbolScrolling
            // 
            this.bbiEnableSymbolScrolling.Caption = "Enable";
            this.bbiEnableSymbolScrolling.Id = 0;
            this.bbiEnableSymbolScrolling.Name = "bbiEnableScrolling";
            // 
            // bbiDisableSymbolScrolling
            // 
            this.bbiDisableSymbolScrolling.Caption = "Disable";
            this.bbiDisableSymbolScrolling.Id = 0;
            this.bbiDisableSymbolScrolling.Name = "bbiDisableScrolling";
            // 
            // bbiCellStyleLevel
            // 
            this.bbiCellStyleLevel.Caption = "CellStyleLevel";
            this.bbiCellStyleLevel.Id = 0;
            this.bbiCellStyleLevel.Name = "bbiSetCellStyleLevel";
            this.bbiCellStyleLevel.Glyph = MelnoNor.Trading.Components.WPF.Properties.Resources.zoomin16;
            this.bbiCellStyleLevel.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            this.bbiCellStyleLevel.AddItems(new DevExpress.XtraBars.BarItem[] {
            this.bbiCellStyleLevel1,
            this.bbiCellStyleLevel2,
            this.bbiCellStyleLevel3});
            this.bbiCellStyleLevel.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // bbiCellStyleLevel1
            // 
            this.bbiCellStyleLevel1.Caption = "Level 1";
            this.bbiCellStyleLevel1.Id = 0;
            this.bbiCellStyleLevel1.Name = "bbiCellStyleLevel1";
            // 
            // bbiCellStyleLevel2
            // 
            this.bbiCellStyleLevel2.Caption = "Level 2";
            this.bbiCellStyleLevel2.Id = 0;
            this.bbiCellStyleLevel2.Name = "bbiCellStyleLevel2";
            // 
            // bbiCellStyleLevel3
            // 
            this.bbiCellStyleLevel3.Caption = "Level 3";
            this.bbiCellStyleLevel3.Id = 0;
            this.bbiCellStyleLevel3.Name = "bbiCellStyleLevel3";
            // 
            // bbiSetCellStyle
            // 
            this.bbiSetCellStyle.Caption = "Set Cell Style";
            this.bbiSetCellStyle.Id = 0;
            this.bbiSetCellStyle.Name = "bbiSetCellStyle";
            this.bbiSetCellStyle.Glyph = MelnoNor.Trading.Components.WPF.Properties.Resources.CellStyles;
            this.bbiSetCellStyle.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            this.bbiSetCellStyle.AddItems(new DevExpress.XtraBars.BarItem[] {
            this.bbiCellStyle1,
            this.bbiCellStyle2,
            this.bbiCellStyle3,
            this.bbiCellStyle4,
            this.bbiCellStyle5});
            this.bbiSetCellStyle.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // bbiCellStyle1
            // 
            this.bbiCellStyle1.Caption = "Style 1";
            this.bbiCellStyle1.Id = 0;
            this.bbiCellStyle1.Name = "bbiCellStyle1";
            // 
            // bbiCellStyle2
            // 
            this.bbiCellStyle2.Caption = "Style 2";
            this.bbiCellStyle2.Id = 0;
            this.bbiCellStyle2.Name = "bbiCellStyle2";
            // 
            // bbiCellStyle3
            // 
            this.bbiCellStyle3.Caption = "Style 3";
            this.bbiCellStyle3.Id = 0;
            this.bbiCellStyle3.Name = "bbiCellStyle3";
            // 
            // bbiCellStyle4
            // 
            this.bbiCellStyle4.Caption = "Style 4";
            this.bbiCellStyle4.Id = 0;
            this.bbiCellStyle4.Name = "bbiCellStyle4";
            // 
            // bbiCellStyle5
            // 
            this.bbiCellStyle5.Caption = "Style 5";
            this.bbiCellStyle5.Id = 0;
            this.bbiCellStyle5.Name = "bbiCellStyle5";
            // 
            // beiAccounts
            // 
            this.beiAccounts.Caption = "Account";
            this.beiAccounts.Edit = this.riAccounts;
            this.beiAccounts.Id = 3;
            this.beiAccounts.Name = "beiAccounts";
            this.beiAccounts.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.beiAccounts.Width = 85;
            // 
            // riAccounts
            // 
            this.riAccounts.AutoHeight = false;
            this.riAccounts.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riAccounts.Name = "riAccounts";
            this.riAccounts.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // DealingRateControlWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.host);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DealingRateControlWin";
            this.Size = new System.Drawing.Size(4, 44);
            this.Controls.SetChildIndex(this.host, 0);
            ((System.ComponentModel.ISupportInitialize)(this.riAccounts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public System.Windows.Forms.Integration.ElementHost host;
        private DevExpress.XtraBars.BarButtonItem bbiManageDealingRateSymbols;
        private DevExpress.XtraBars.BarSubItem bbiSetPlaceOrderMode;
        private DevExpress.XtraBars.BarSubItem bbiManageGroups;
        private DevExpress.XtraBars.BarButtonItem bbiSymbolGroupByItemType;
        private DevExpress.XtraBars.BarButtonItem bbiSymbolClearGrouping;
        private DevExpress.XtraBars.BarSubItem bbiScrollMode;
        private DevExpress.XtraBars.BarButtonItem bbiEnableSymbolScrolling;
        private DevExpress.XtraBars.BarButtonItem bbiDisableSymbolScrolling;
        private DevExpress.XtraBars.BarSubItem bbiCellStyleLevel;
        private DevExpress.XtraBars.BarButtonItem bbiCellStyleLevel1;
        private DevExpress.XtraBars.BarButtonItem bbiCellStyleLevel2;
        private DevExpress.XtraBars.BarButtonItem bbiCellStyleLevel3;
        private DevExpress.XtraBars.BarSubItem bbiSetCellStyle;
        private DevExpress.XtraBars.BarButtonItem bbiCellStyle1;
        private DevExpress.XtraBars.BarButtonItem bbiCellStyle2;
        private DevExpress.XtraBars.BarButtonItem bbiCellStyle3;
        private DevExpress.XtraBars.BarButtonItem bbiCellStyle4;
        private DevExpress.XtraBars.BarButtonItem bbiCellStyle5;
        private DevExpress.XtraBars.BarEditItem beiAccounts;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riAccounts;
    }
}
