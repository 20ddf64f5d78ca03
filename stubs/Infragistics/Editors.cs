// Stand-in for Infragistics.Win.UltraWinEditors, on the matching Windows Forms controls: text, combo (with
// value-list items or a bound list), check, option set (one radio button per item), numeric, currency and
// date editors.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraTextEditor : TextBox, ISupportInitialize
    {
        public UltraTextEditor() { TextChanged += (s, e) => ValueChanged?.Invoke(this, e); }
        public event EventHandler ValueChanged;
        public object Value { get => Text; set => Text = Convert.ToString(value); }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public bool IsInEditMode => Focused;
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class UltraComboEditor : ComboBox, ISupportInitialize
    {
        public UltraComboEditor()
        {
            Items = new ValueListItemsCollection();
            Items.Changed += (s, e) =>
            {
                if (DataSource != null) return;
                base.Items.Clear();
                foreach (ValueListItem i in Items) base.Items.Add(i);
            };
            SelectedIndexChanged += (s, e) => { SelectionChanged?.Invoke(this, e); ValueChanged?.Invoke(this, e); };
            DropDown += (s, e) => AfterDropDown?.Invoke(this, e);
        }

        public new ValueListItemsCollection Items { get; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public event EventHandler SelectionChanged;
        public event EventHandler ValueChanged;
        public event EventHandler AfterDropDown;

        public new AutoCompleteMode AutoCompleteMode
        {
            get => (AutoCompleteMode)Enum.Parse(typeof(AutoCompleteMode), base.AutoCompleteMode.ToString());
            set
            {
                base.AutoCompleteMode = value == AutoCompleteMode.Default ? System.Windows.Forms.AutoCompleteMode.None
                    : (System.Windows.Forms.AutoCompleteMode)Enum.Parse(typeof(System.Windows.Forms.AutoCompleteMode), value.ToString());
                AutoCompleteSource = AutoCompleteSource.ListItems;
            }
        }

        /// <summary>The chosen item; for a bound list, an item of the chosen value and its text.</summary>
        public new ValueListItem SelectedItem
        {
            get => DataSource == null ? base.SelectedItem as ValueListItem : SelectedIndex < 0 ? null : new ValueListItem(Value, Text);
            set { if (DataSource == null) base.SelectedItem = value; else Value = value?.DataValue; }
        }

        public object Value
        {
            get
            {
                if (DataSource != null) return string.IsNullOrEmpty(ValueMember) ? base.SelectedItem : SelectedValue;
                return (base.SelectedItem as ValueListItem)?.DataValue ?? (DropDownStyle == ComboBoxStyle.DropDownList || Text.Length == 0 ? null : Text);
            }
            set
            {
                if (value == null || value is DBNull) SelectedIndex = -1;
                else if (DataSource != null && !string.IsNullOrEmpty(ValueMember)) SelectedValue = value;
                else if (DataSource != null) base.SelectedItem = value;
                else
                {
                    ValueListItem item = Items.FirstOrDefault(i => Equals(i.DataValue, value) || Convert.ToString(i.DataValue) == Convert.ToString(value));
                    if (item != null) base.SelectedItem = item;
                    else { SelectedIndex = -1; if (DropDownStyle != ComboBoxStyle.DropDownList) Text = Convert.ToString(value); }
                }
            }
        }

        public void Clear() { SelectedIndex = -1; Text = string.Empty; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class UltraCheckEditor : CheckBox, ISupportInitialize
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class UltraNumericEditor : NumericUpDown
    {
        public UltraNumericEditor() { Minimum = decimal.MinValue; Maximum = decimal.MaxValue; }
    }

    public class UltraCurrencyEditor : NumericUpDown
    {
        public UltraCurrencyEditor() { Minimum = decimal.MinValue; Maximum = decimal.MaxValue; DecimalPlaces = 2; ThousandsSeparator = true; }
    }

    public class UltraDateTimeEditor : DateTimePicker, ISupportInitialize
    {
        public new object Value
        {
            get => Checked || !ShowCheckBox ? (object)base.Value : null;
            set
            {
                if (value == null || value is DBNull) { ShowCheckBox = true; Checked = false; }
                else { base.Value = Convert.ToDateTime(value); Checked = true; }
            }
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A set of options, one radio button for each item, stacked ItemSpacingVertical apart.</summary>
    public class UltraOptionSet : Control, ISupportInitialize
    {
        private int checkedIndex = -1;
        private bool initializing;

        public UltraOptionSet()
        {
            Items = new ValueListItemsCollection();
            Items.Changed += (s, e) => Rebuild();
        }

        public ValueListItemsCollection Items { get; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public int ItemSpacingVertical { get; set; }
        public event EventHandler ValueChanged;

        public int CheckedIndex
        {
            get => checkedIndex;
            set
            {
                if (value == checkedIndex) return;
                checkedIndex = value;
                for (int i = 0; i < Controls.Count; i++) ((RadioButton)Controls[i]).Checked = i == value;
                for (int i = 0; i < Items.Count; i++) Items[i].CheckState = i == value ? CheckState.Checked : CheckState.Unchecked;
                if (!initializing) ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public ValueListItem CheckedItem
        {
            get => checkedIndex >= 0 && checkedIndex < Items.Count ? Items[checkedIndex] : null;
            set => CheckedIndex = value == null ? -1 : Items.IndexOf(value);
        }

        public object Value
        {
            get => CheckedItem?.DataValue;
            set => CheckedItem = Items.FirstOrDefault(i => Equals(i.DataValue, value));
        }

        private void Rebuild()
        {
            Controls.Clear();
            int y = 0, start = -1;
            for (int i = 0; i < Items.Count; i++)
            {
                int index = i;
                var radio = new RadioButton { Text = Items[i].DisplayText, AutoSize = true, Location = new Point(0, y) };
                radio.CheckedChanged += (s, e) => { if (radio.Checked) CheckedIndex = index; };
                Controls.Add(radio);
                y += radio.PreferredSize.Height + ItemSpacingVertical;
                if (Items[i].CheckState == CheckState.Checked) start = i;
            }
            checkedIndex = -1;
            if (start >= 0) CheckedIndex = start;
        }

        public void BeginInit() => initializing = true;
        public void EndInit() { initializing = false; Rebuild(); }
    }
}
