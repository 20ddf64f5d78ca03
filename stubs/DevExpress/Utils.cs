// Stand-in for DevExpress.Utils: shared enums, the appearance object that DevExpress controls carry
// (colours, font, text options, each applied when its Use* option is on), and the super tooltip types
// shown through a plain Windows Forms ToolTip.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum WordWrap { Default, Wrap }
    public enum FormatType { None }
    public enum ToolTipType { Default, SuperTip }

    public class TextOptions
    {
        public WordWrap WordWrap { get; set; }
    }

    public class AppearanceOptions
    {
        private readonly AppearanceObject owner;
        private bool useBackColor, useForeColor, useFont, useTextOptions;
        internal AppearanceOptions(AppearanceObject owner) { this.owner = owner; }
        public bool UseBackColor { get => useBackColor; set { useBackColor = value; owner.OnChanged(); } }
        public bool UseForeColor { get => useForeColor; set { useForeColor = value; owner.OnChanged(); } }
        public bool UseFont { get => useFont; set { useFont = value; owner.OnChanged(); } }
        public bool UseTextOptions { get => useTextOptions; set { useTextOptions = value; owner.OnChanged(); } }
    }

    /// <summary>Setting a colour or the font also turns on its Use* option.</summary>
    public class AppearanceObject
    {
        private Color backColor, foreColor;
        private Font font;
        public AppearanceObject() { Options = new AppearanceOptions(this); }

        public event EventHandler Changed;
        internal void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        public AppearanceOptions Options { get; }
        public TextOptions TextOptions { get; } = new TextOptions();
        public Color BackColor { get => backColor; set { backColor = value; Options.UseBackColor = true; } }
        public Color ForeColor { get => foreColor; set { foreColor = value; Options.UseForeColor = true; } }
        public Font Font { get => font; set { font = value; Options.UseFont = value != null; } }

        /// <summary>Applies the colours and font that are in use to a control.</summary>
        public void ApplyTo(Control control)
        {
            if (Options.UseBackColor) control.BackColor = BackColor;
            if (Options.UseForeColor) control.ForeColor = ForeColor;
            if (Options.UseFont && Font != null) control.Font = Font;
        }
    }

    public class ToolTipItem
    {
        public string Text { get; set; }
        public Image Image { get; set; }
    }

    public class ToolTipTitleItem : ToolTipItem { }
    public class ToolTipSeparatorItem : ToolTipItem { }

    public class SuperToolTipSetupArgs
    {
        public ToolTipTitleItem Title { get; } = new ToolTipTitleItem();
        public ToolTipItem Contents { get; } = new ToolTipItem();
        public ToolTipTitleItem Footer { get; } = new ToolTipTitleItem();
        public bool ShowFooterSeparator { get; set; }
    }

    public class SuperToolTip
    {
        public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();
        public DefaultBoolean AllowHtmlText { get; set; }

        public void Setup(SuperToolTipSetupArgs args)
        {
            Items.Clear();
            foreach (ToolTipItem item in new ToolTipItem[] { args.Title, args.Contents })
                if (!string.IsNullOrEmpty(item.Text) || item.Image != null) Items.Add(item);
            if (args.ShowFooterSeparator) Items.Add(new ToolTipSeparatorItem());
            if (!string.IsNullOrEmpty(args.Footer.Text) || args.Footer.Image != null) Items.Add(args.Footer);
        }

        /// <summary>The items' texts, one a line (a separator gives an empty line).</summary>
        public override string ToString() => string.Join(Environment.NewLine, Items.Select(i => i.Text ?? ""));
    }

    public class ToolTipControllerShowEventArgs : EventArgs
    {
        public SuperToolTip SuperTip { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public string ToolTip { get; set; }
    }

    /// <summary>Shows hints in a Windows Forms ToolTip.</summary>
    public class ToolTipController
    {
        private readonly ToolTip tip = new ToolTip();
        public static ToolTipController DefaultController { get; } = new ToolTipController();

        public void ShowHint(ToolTipControllerShowEventArgs args, Control control)
        {
            tip.Show(Text(args), control, control.Width / 2, control.Height);
        }

        public void ShowHint(ToolTipControllerShowEventArgs args, Point screenPosition)
        {
            Form form = Form.ActiveForm;
            if (form == null) return;
            Point p = form.PointToClient(screenPosition);
            tip.Show(Text(args), form, p.X, p.Y);
        }

        public void HideHint() { foreach (Form f in Application.OpenForms) tip.Hide(f); }

        private static string Text(ToolTipControllerShowEventArgs args) =>
            args.ToolTipType == ToolTipType.SuperTip && args.SuperTip != null ? args.SuperTip.ToString() : args.ToolTip;
    }
}
