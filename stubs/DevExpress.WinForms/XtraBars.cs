// Stand-in for DevExpress.XtraBars (WinForms bars and docking): a BarManager whose bars are WinForms
// MenuStrips in the dock controls of a form or user control. Each BarItem is a menu item (a
// BarSubItem one with a drop-down, a BarEditItem a combo box); a click runs the item's Command and
// raises ItemClick. A DockPanel is a panel with a caption. Called members only.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Top, Bottom, Left, Right }

    public enum BarItemPaintStyle { CaptionInMenu }

    public enum BarItemVisibility { Always, Never }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }

        public BarItem Item { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public abstract class BarItem : Component
    {
        private BarItemVisibility visibility;

        internal abstract ToolStripItem MenuItem { get; }

        private BarManager manager;

        /// <summary>The item's manager, or that of the sub-item it is in.</summary>
        internal BarManager Manager
        {
            get { return manager ?? Parent?.Manager; }
            set { manager = value; }
        }

        internal BarSubItem Parent { get; set; }

        public int Id { get; set; }
        public string Name { get { return MenuItem.Name; } set { MenuItem.Name = value; } }
        public string Caption { get { return MenuItem.Text; } set { MenuItem.Text = value; } }
        public Image Glyph { get { return MenuItem.Image; } set { MenuItem.Image = value; } }
        public BarItemPaintStyle PaintStyle { get; set; }
        public object Tag { get; set; }
        public System.Windows.Input.ICommand Command { get; set; }
        public object CommandParameter { get; set; }

        public BarItemVisibility Visibility
        {
            get { return visibility; }
            set
            {
                visibility = value;
                MenuItem.Available = value != BarItemVisibility.Never;
            }
        }

        public event ItemClickEventHandler ItemClick;

        /// <summary>Runs the command, then tells the item's and the manager's listeners.</summary>
        public void PerformClick()
        {
            if (Command != null && Command.CanExecute(CommandParameter)) { Command.Execute(CommandParameter); }
            var e = new ItemClickEventArgs(this);
            ItemClick?.Invoke(this, e);
            Manager?.OnItemClick(e);
        }
    }

    public class BarButtonItem : BarItem
    {
        private readonly ToolStripMenuItem item = new ToolStripMenuItem();

        public BarButtonItem() { item.Click += (s, e) => PerformClick(); }

        internal override ToolStripItem MenuItem { get { return item; } }
    }

    /// <summary>An item that opens a menu of other items.</summary>
    public class BarSubItem : BarItem
    {
        private readonly ToolStripMenuItem item = new ToolStripMenuItem();

        internal override ToolStripItem MenuItem { get { return item; } }

        public void AddItem(BarItem child)
        {
            child.Parent = this;
            item.DropDownItems.Add(child.MenuItem);
        }

        public void AddItems(BarItem[] children)
        {
            foreach (var child in children) { AddItem(child); }
        }
    }

    /// <summary>An editor in a bar: a combo box of the items of its RepositoryItemComboBox.</summary>
    public class BarEditItem : BarItem
    {
        private readonly ToolStripComboBox combo = new ToolStripComboBox();
        private RepositoryItem edit;
        private object editValue;

        public BarEditItem()
        {
            combo.SelectedIndexChanged += (s, e) => EditValue = combo.SelectedItem;
        }

        internal override ToolStripItem MenuItem { get { return combo; } }

        public event EventHandler EditValueChanged;

        public int Width { get { return combo.Width; } set { combo.Width = value; } }

        public RepositoryItem Edit
        {
            get { return edit; }
            set
            {
                if (edit is RepositoryItemComboBox old) { old.Items.Changed -= Items_Changed; }
                edit = value;
                if (edit is RepositoryItemComboBox box)
                {
                    box.Items.Changed += Items_Changed;
                    Items_Changed(this, EventArgs.Empty);
                }
            }
        }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value)) { return; }
                editValue = value;
                if (!Equals(combo.SelectedItem, value)) { combo.SelectedItem = value; }
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Items_Changed(object sender, EventArgs e)
        {
            var box = (RepositoryItemComboBox)edit;
            combo.DropDownStyle = box.TextEditStyle == TextEditStyles.DisableTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            combo.Items.Clear();
            combo.Items.AddRange(box.Items.ToArray());
            if (editValue != null && combo.Items.Contains(editValue)) { combo.SelectedItem = editValue; }
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }

        public BarItem Item { get; }
    }

    /// <summary>The items shown on a bar, in order.</summary>
    public class LinksInfo : Collection<LinkPersistInfo>
    {
        private readonly Bar bar;

        internal LinksInfo(Bar bar) { this.bar = bar; }

        public void AddRange(IEnumerable<LinkPersistInfo> links)
        {
            foreach (var link in links) { Add(link); }
        }

        protected override void InsertItem(int index, LinkPersistInfo link)
        {
            base.InsertItem(index, link);
            link.Item.Manager = link.Item.Manager ?? bar.Manager;
            bar.Strip.Items.Insert(index, link.Item.MenuItem);
        }
    }

    public class BarOptions
    {
        private readonly ToolStrip strip;

        internal BarOptions(ToolStrip strip) { this.strip = strip; }

        /// <summary>Items that don't fit go on a new row rather than an overflow menu.</summary>
        public bool MultiLine
        {
            get { return strip.LayoutStyle == ToolStripLayoutStyle.Flow; }
            set { strip.LayoutStyle = value ? ToolStripLayoutStyle.Flow : ToolStripLayoutStyle.HorizontalStackWithOverflow; }
        }

        public bool UseWholeRow { get; set; }
    }

    /// <summary>A menu bar, shown in the manager's dock control of its DockStyle.</summary>
    public class Bar
    {
        private BarDockStyle dockStyle;

        public Bar(BarManager manager)
        {
            Manager = manager;
            Strip = new MenuStrip { Dock = System.Windows.Forms.DockStyle.Fill };
            LinksPersistInfo = new LinksInfo(this);
            OptionsBar = new BarOptions(Strip);
            manager.Bars.Add(this);
        }

        internal MenuStrip Strip { get; }

        public BarManager Manager { get; }
        public LinksInfo LinksPersistInfo { get; }
        public BarOptions OptionsBar { get; }

        public bool Visible { get { return Strip.Visible; } set { Strip.Visible = value; } }

        public BarDockStyle DockStyle
        {
            get { return dockStyle; }
            set
            {
                dockStyle = value;
                Strip.Parent = Manager.DockControls.FirstOrDefault(c => c.BarDockStyle == value);
            }
        }
    }

    /// <summary>The area at one side of a control where bars are docked.</summary>
    public class BarDockControl : Panel
    {
        public BarDockControl()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        internal BarDockStyle BarDockStyle
        {
            get
            {
                switch (Dock)
                {
                    case System.Windows.Forms.DockStyle.Top: return BarDockStyle.Top;
                    case System.Windows.Forms.DockStyle.Bottom: return BarDockStyle.Bottom;
                    case System.Windows.Forms.DockStyle.Left: return BarDockStyle.Left;
                    case System.Windows.Forms.DockStyle.Right: return BarDockStyle.Right;
                    default: return BarDockStyle.None;
                }
            }
        }
    }

    public class BarItems : List<BarItem>
    {
    }

    public class BarManager : Component, ISupportInitialize
    {
        public BarManager()
        {
            RepositoryItems = new RepositoryItemCollection();
        }

        public BarItems Items { get; } = new BarItems();
        public RepositoryItemCollection RepositoryItems { get; }
        public List<Bar> Bars { get; } = new List<Bar>();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        /// <summary>The id for the next item.</summary>
        public int MaxItemId { get; set; }

        /// <summary>Raised when any item of the manager's bars is clicked.</summary>
        public event ItemClickEventHandler ItemClick;

        internal void OnItemClick(ItemClickEventArgs e) { ItemClick?.Invoke(this, e); }

        public void BeginInit() { }

        /// <summary>Items added while initializing belong to this manager.</summary>
        public void EndInit()
        {
            foreach (var item in Items) { item.Manager = item.Manager ?? this; }
        }
    }
}

namespace DevExpress.XtraBars.Docking
{
    /// <summary>A panel of a dock layout, with its caption and the caption of its tab.</summary>
    public class DockPanel : Panel
    {
        public string TabText { get; set; }
    }
}
