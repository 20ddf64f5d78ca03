// Stand-in for Infragistics.Win (shared appearance, enums, value lists and UI elements of the Infragistics
// WinForms controls). Appearance holds colours and alignment that the stand-in controls apply to plain
// Windows Forms controls.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }
    public enum HAlign { Default, Left, Center, Right }
    public enum VAlign { Default, Middle }
    public enum GradientStyle { Default, Vertical, Horizontal, Elliptical }
    public enum GradientAlignment { Default, Element }
    public enum TextTrimming { Default, EllipsisCharacter }
    public enum UIElementBorderStyle { Default, None, Dotted, Solid }
    public enum HeaderStyle { Default, WindowsXPCommand }
    public enum EmbeddableElementDisplayStyle { Default, Office2007 }
    public enum ToolTipDisplayStyle { Default, Office2007 }
    public enum ToolTipTextStyle { Default, Formatted }
    public enum AutoCompleteMode { Default, None, SuggestAppend }

    public class Appearance
    {
        private Color backColor = Color.Empty, foreColor = Color.Empty;
        private HAlign textHAlign;

        /// <summary>Raised when a colour or the alignment changes, so the control using it can repaint.</summary>
        public event EventHandler Changed;

        public Color BackColor { get => backColor; set { backColor = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public Color ForeColor { get => foreColor; set { foreColor = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public HAlign TextHAlign { get => textHAlign; set { textHAlign = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public string TextHAlignAsString
        {
            get => TextHAlign.ToString();
            set => TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value, true);
        }
        public VAlign TextVAlign { get; set; }
        public Color BackColor2 { get; set; }
        public Color ForeColorDisabled { get; set; }
        public Color BorderColor { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public int AlphaLevel { get; set; }
        public object Image { get; set; }
        public HAlign ImageHAlign { get; set; }
        public VAlign ImageVAlign { get; set; }

        public void ResetBackColor() => BackColor = Color.Empty;

        internal DataGridViewContentAlignment ContentAlignment =>
            TextHAlign == HAlign.Center ? DataGridViewContentAlignment.MiddleCenter
            : TextHAlign == HAlign.Right ? DataGridViewContentAlignment.MiddleRight
            : TextHAlign == HAlign.Left ? DataGridViewContentAlignment.MiddleLeft : DataGridViewContentAlignment.NotSet;
    }

    /// <summary>An element of a control under a point; its context is the object shown there (e.g. a grid cell).</summary>
    public class UIElement
    {
        private readonly object context;
        public UIElement(object context) { this.context = context; }

        public object GetContext(Type type) => context != null && type.IsInstanceOfType(context) ? context : null;

        /// <summary>The innermost element under a point given in the control's client coordinates.</summary>
        public virtual UIElement ElementFromPoint(Point point) => null;
    }

    public class ValueListItem
    {
        public ValueListItem() { }
        public ValueListItem(object dataValue, string displayText) { DataValue = dataValue; DisplayText = displayText; }
        public object DataValue { get; set; }
        public string DisplayText { get; set; }
        public CheckState CheckState { get; set; }
        public object Tag { get; set; }
        public override string ToString() => DisplayText ?? Convert.ToString(DataValue);
    }

    public class ValueListItemsCollection : Collection<ValueListItem>
    {
        public event EventHandler Changed;
        public ValueListItem[] All
        {
            get { var a = new ValueListItem[Count]; CopyTo(a, 0); return a; }
            set { Clear(); AddRange(value); }
        }
        public new void Add(ValueListItem item) => base.Add(item);
        public ValueListItem Add(object dataValue) => Add(dataValue, Convert.ToString(dataValue));
        public ValueListItem Add(object dataValue, string displayText) { var i = new ValueListItem(dataValue, displayText); base.Add(i); return i; }
        public void AddRange(ValueListItem[] items) { foreach (var i in items) Add(i); }
        protected override void InsertItem(int index, ValueListItem item) { base.InsertItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(this, EventArgs.Empty); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(this, EventArgs.Empty); }
    }
}
