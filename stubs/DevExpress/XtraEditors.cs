// Stand-in for DevExpress.XtraEditors forms, containers and editors, on plain Windows Forms controls:
// XtraForm and LabelControl apply their Appearance; BaseEdit carries an EditValue and its Properties
// (repository item); TextEdit edits it in a TextBox, SpinEdit holds a number, CheckEdit a check box.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class BaseEdit : Control
    {
        private object editValue;
        private RepositoryItem properties;

        public virtual string EditorTypeName => "BaseEdit";
        public RepositoryItem Properties
        {
            get
            {
                if (properties == null) { properties = CreateRepositoryItem(); properties.OwnerEdit = this; }
                return properties;
            }
        }
        protected virtual RepositoryItem CreateRepositoryItem() => new RepositoryItem();
        public event EventHandler EditValueChanged;

        public virtual object EditValue
        {
            get => editValue;
            set
            {
                if (Equals(editValue, value)) return;
                editValue = value;
                OnEditValueChanged();
            }
        }

        protected virtual void OnEditValueChanged()
        {
            Properties.RaiseEditValueChanged(this);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            Properties.RaiseValidating(this, e);
        }
    }

    public class TextEdit : BaseEdit
    {
        private readonly TextBox maskBox = new TextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.FixedSingle };

        public TextEdit()
        {
            Controls.Add(maskBox);
            Size = new Size(100, 20);
            maskBox.TextChanged += (s, e) => { if (!syncing) base.EditValue = ParseText(maskBox.Text); base.Text = maskBox.Text; };
        }

        private bool syncing;
        public TextBox MaskBox => maskBox;
        public override string EditorTypeName => "TextEdit";
        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTextEdit();
        protected virtual object ParseText(string text) => text;
        protected virtual string FormatValue(object value) => Convert.ToString(value, CultureInfo.CurrentCulture);

        public override object EditValue
        {
            get => base.EditValue;
            set
            {
                base.EditValue = value;
                syncing = true;
                try { maskBox.Text = FormatValue(value); } finally { syncing = false; }
            }
        }

        public override string Text
        {
            get => maskBox.Text;
            set => maskBox.Text = value;
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit() { MaskBox.Multiline = true; MaskBox.ScrollBars = ScrollBars.Vertical; Size = new Size(100, 96); }
        public override string EditorTypeName => "MemoEdit";
        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMemoEdit();
    }

    /// <summary>A text editor with a button at its right that raises ButtonClick.</summary>
    public class ButtonEdit : TextEdit
    {
        private readonly Button button = new Button { Dock = DockStyle.Right, Width = 20, Text = "\u25BE", TabStop = false };
        public ButtonEdit()
        {
            Controls.Add(button);
            MaskBox.BringToFront();
            button.Click += (s, e) => OnButtonClick();
        }
        public override string EditorTypeName => "ButtonEdit";
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemButtonEdit();
        public event EventHandler ButtonClick;
        protected virtual void OnButtonClick() => ButtonClick?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>A button editor whose button opens the popup form that CreatePopupForm gives.</summary>
    public class PopupBaseEdit : ButtonEdit
    {
        private Popup.PopupBaseForm popup;
        public override string EditorTypeName => "PopupBaseEdit";
        public new RepositoryItemPopupBase Properties => (RepositoryItemPopupBase)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPopupBase();
        protected virtual Popup.PopupBaseForm CreatePopupForm() => null;
        protected override void OnButtonClick() { base.OnButtonClick(); ShowPopup(); }
        public bool IsPopupOpen => popup != null && popup.Visible;

        public void ShowPopup()
        {
            if (IsPopupOpen) return;
            popup = CreatePopupForm();
            popup?.ShowPopupForm();
        }

        public void ClosePopup() { popup?.ClosePopup(true); popup = null; }
    }

    public class SpinEdit : PopupBaseEdit
    {
        public SpinEdit() { EditValue = 0m; }
        public override string EditorTypeName => "SpinEdit";
        public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemSpinEdit();
        protected override object ParseText(string text) => decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out decimal d) ? d : 0m;

        public decimal Value
        {
            get => Convert.ToDecimal(EditValue ?? 0m);
            set => EditValue = value;
        }
    }

    public enum PopupFilterMode { Default, Contains }

    /// <summary>An editor whose value is looked up in Properties.DataSource: it shows the DisplayMember of the
    /// row whose ValueMember is the value; its popup lists the rows in the view's shown columns, filtered by
    /// the typed text (PopupFilterMode on DisplayMember), and the row chosen gives the value.</summary>
    public class GridLookUpEdit : PopupBaseEdit
    {
        public override string EditorTypeName => "GridLookUpEdit";
        public new RepositoryItemGridLookUpEdit Properties => (RepositoryItemGridLookUpEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemGridLookUpEdit();
        protected override Popup.PopupBaseForm CreatePopupForm() => new Popup.PopupGridLookUpEditForm(this);

        protected override string FormatValue(object value)
        {
            if (value == null || value is DBNull) return Properties.NullText ?? "";
            foreach (object item in ListBindingHelper.GetList(Properties.DataSource) as System.Collections.IList ?? new object[0])
            {
                PropertyDescriptorCollection props = TypeDescriptor.GetProperties(item);
                if (Equals(props[Properties.ValueMember ?? ""]?.GetValue(item), value))
                    return Convert.ToString(props[Properties.DisplayMember ?? ""]?.GetValue(item));
            }
            return base.FormatValue(value);
        }
    }

}

namespace DevExpress.XtraEditors
{
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Controls;

    public class XtraForm : Form
    {
        public XtraForm() { Appearance.Changed += (s, e) => Appearance.ApplyTo(this); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public static class XtraMessageBox
    {
        public static DialogResult Show(string text) => MessageBox.Show(text);
        public static DialogResult Show(string text, string caption) => MessageBox.Show(text, caption);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
        public static DialogResult Show(IWin32Window owner, string text) => MessageBox.Show(owner, text);
        public static DialogResult Show(IWin32Window owner, string text, string caption) => MessageBox.Show(owner, text, caption);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(owner, text, caption, buttons);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(owner, text, caption, buttons, icon);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
    }

    public enum LabelAutoSizeMode { Default, None, Horizontal }

    public class LabelControl : Label
    {
        private LabelAutoSizeMode autoSizeMode;
        public LabelControl()
        {
            AutoSize = true;
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>None keeps the size given (the text wraps); Horizontal and Default size to the text.</summary>
        public LabelAutoSizeMode AutoSizeMode
        {
            get => autoSizeMode;
            set { autoSizeMode = value; AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal; }
        }
    }

    public class SimpleButton : Button { }

    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles borderStyle = BorderStyles.Default;
        public PanelControl() { base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle; }
        public new BorderStyles BorderStyle
        {
            get => borderStyle;
            set { borderStyle = value; base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Horizontal means the two panels side by side; SplitterPosition is the first panel's size.</summary>
    public class SplitContainerControl : SplitContainer, ISupportInitialize
    {
        private int splitterPosition = -1;
        public SplitContainerControl() { FixedPanel = FixedPanel.Panel1; }

        public bool Horizontal
        {
            get => Orientation == Orientation.Vertical;
            set => Orientation = value ? Orientation.Vertical : Orientation.Horizontal;
        }

        public int SplitterPosition
        {
            get => SplitterDistance;
            set { splitterPosition = value; ApplySplitterPosition(); }
        }

        private void ApplySplitterPosition()
        {
            int size = Orientation == Orientation.Vertical ? Width : Height;
            if (splitterPosition >= 0 && splitterPosition < size - SplitterWidth)
                SplitterDistance = splitterPosition;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (splitterPosition >= 0 && SplitterDistance != splitterPosition) ApplySplitterPosition();
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() => ApplySplitterPosition();
    }

    public class CheckEdit : BaseEdit
    {
        private readonly CheckBox box = new CheckBox { Dock = DockStyle.Fill };
        public CheckEdit()
        {
            Size = new Size(75, 19);
            Controls.Add(box);
            box.Text = Properties.Caption;
            box.CheckedChanged += (s, e) => { base.EditValue = box.Checked; CheckedChanged?.Invoke(this, e); };
        }

        public override string EditorTypeName => "CheckEdit";
        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckEdit();
        public event EventHandler CheckedChanged;

        public bool Checked { get => box.Checked; set => box.Checked = value; }
        public override object EditValue { get => box.Checked; set => box.Checked = value is bool b && b; }
        public override string Text { get => box.Text; set => box.Text = value; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public class RadioGroupItem
    {
        public RadioGroupItem() { }
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public object Value { get; set; }
        public string Description { get; set; }
        public override string ToString() => Description;
    }

    public class RadioGroupItemCollection : System.Collections.ObjectModel.Collection<RadioGroupItem>
    {
        public event System.EventHandler Changed;
        public void AddRange(RadioGroupItem[] items) { foreach (var i in items) Add(i); }
        protected override void InsertItem(int index, RadioGroupItem item) { base.InsertItem(index, item); Changed?.Invoke(this, System.EventArgs.Empty); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(this, System.EventArgs.Empty); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(this, System.EventArgs.Empty); }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Controls;

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public override string EditorTypeName => "RadioGroup";
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public BorderStyles BorderStyle { get; set; }
    }
}

namespace DevExpress.XtraEditors
{
    using DevExpress.XtraEditors.Controls;

    /// <summary>One radio button per item, side by side; EditValue is the chosen item's value.</summary>
    public class RadioGroup : BaseEdit
    {
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = true };
        private int selectedIndex = -1;

        public RadioGroup()
        {
            Controls.Add(panel);
            Properties.Items.Changed += (s, e) => Rebuild();
            Properties.Appearance.Changed += (s, e) => Properties.Appearance.ApplyTo(panel);
        }

        public override string EditorTypeName => "RadioGroup";
        public new RepositoryItemRadioGroup Properties => (RepositoryItemRadioGroup)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemRadioGroup();
        public event EventHandler SelectedIndexChanged;

        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                if (value == selectedIndex) return;
                selectedIndex = value;
                for (int i = 0; i < panel.Controls.Count; i++) ((RadioButton)panel.Controls[i]).Checked = i == value;
                base.EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null;
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public override object EditValue
        {
            get => base.EditValue;
            set => SelectedIndex = Properties.Items.IndexOf(Properties.Items.FirstOrDefault(i => Equals(i.Value, value)));
        }

        private void Rebuild()
        {
            panel.Controls.Clear();
            for (int i = 0; i < Properties.Items.Count; i++)
            {
                int index = i;
                var radio = new RadioButton { Text = Properties.Items[i].Description, AutoSize = true, Checked = i == selectedIndex };
                radio.CheckedChanged += (s, e) => { if (radio.Checked) SelectedIndex = index; };
                panel.Controls.Add(radio);
            }
        }
    }
}
