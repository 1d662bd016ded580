// Stand-in for DevExpress.XtraEditors (WinForms editors): the user control base, the validation
// provider and the repository items that describe the editors in bars; called members only.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl
    {
    }

    /// <summary>Validates the editors of a control against their rules.</summary>
    public class DXValidationProvider : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Combo }

    public enum TextEditStyles { DisableTextEditor }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind) { }
    }

    public class EditorButtonCollection : List<EditorButton>
    {
    }

    /// <summary>The items of a combo box; tells when they change.</summary>
    public class ComboBoxItemCollection
    {
        private readonly List<object> items = new List<object>();

        internal event EventHandler Changed;

        public int Count { get { return items.Count; } }

        public void Clear()
        {
            items.Clear();
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void Add(object item) { AddRange(new[] { item }); }

        public void AddRange(object[] newItems)
        {
            items.AddRange(newItems);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public object[] ToArray() { return items.ToArray(); }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The settings of an editor that a bar or grid creates.</summary>
    public abstract class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RepositoryItemButtonEdit : RepositoryItem
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get; set; }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
    }

    public class RepositoryItemCollection : List<RepositoryItem>
    {
    }
}
