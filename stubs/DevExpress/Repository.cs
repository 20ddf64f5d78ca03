// Stand-in for DevExpress.XtraEditors.Repository: the editor settings objects ("repository items") that
// each editor carries as Properties; they raise the editor's validation and value-changed events.
using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        private int updateCount;
        /// <summary>The editor these settings belong to (none for a shared repository item).</summary>
        public BaseEdit OwnerEdit { get; internal set; }
        public void BeginInit() => BeginUpdate();
        public void EndInit() => EndUpdate();
        public string Name { get; set; }
        public virtual string EditorTypeName => "BaseEdit";
        public event CancelEventHandler Validating;
        public event EventHandler EditValueChanged;

        public virtual void Assign(RepositoryItem item)
        {
            if (item == null) return;
            Name = item.Name;
            Validating = item.Validating;
            EditValueChanged = item.EditValueChanged;
        }

        public void BeginUpdate() => updateCount++;
        public void EndUpdate() { if (updateCount > 0) updateCount--; }
        protected bool IsLockUpdate => updateCount > 0;

        internal void RaiseValidating(object editor, CancelEventArgs e) => Validating?.Invoke(editor, e);
        internal void RaiseEditValueChanged(object editor) => EditValueChanged?.Invoke(editor, EventArgs.Empty);
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption = "Check";
        public override string EditorTypeName => "CheckEdit";
        public string Caption { get => caption; set { caption = value; if (OwnerEdit != null) OwnerEdit.Text = value; } }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public override string EditorTypeName => "TextEdit";
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public override string EditorTypeName => "ButtonEdit";
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public override string EditorTypeName => "PopupBaseEdit";
        public System.Drawing.Size PopupFormSize { get; set; }
    }

    public class RepositoryItemSpinEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName => "SpinEdit";
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public override string EditorTypeName => "MemoEdit";
    }

    /// <summary>The lookup's list (DataSource), the columns its popup shows (View) and how it finds the typed text.</summary>
    public class RepositoryItemGridLookUpEdit : RepositoryItemPopupBase
    {
        private object dataSource;
        public override string EditorTypeName => "GridLookUpEdit";
        public DevExpress.XtraGrid.Views.Grid.GridView View { get; set; } = new DevExpress.XtraGrid.Views.Grid.GridView();
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public string NullText { get; set; }
        public bool ValidateOnEnterKey { get; set; }
        public bool AutoComplete { get; set; }
        public bool ImmediatePopup { get; set; }
        public System.Drawing.Size PopupFormMinSize { get; set; }
        public TextEditStyles TextEditStyle { get; set; }
        public PopupFilterMode PopupFilterMode { get; set; }
        public BestFitMode BestFitMode { get; set; }

        /// <summary>Setting the list fills the view's columns from it when the view has none yet.</summary>
        public object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                if (value != null && View.Columns.Count == 0)
                    foreach (PropertyDescriptor p in System.Windows.Forms.ListBindingHelper.GetListItemProperties(value))
                        View.Columns.Add(new DevExpress.XtraGrid.Columns.GridColumn { FieldName = p.Name, Caption = p.DisplayName, VisibleIndex = View.Columns.Count });
            }
        }
    }
}
