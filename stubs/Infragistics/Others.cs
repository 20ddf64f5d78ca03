// Stand-ins for smaller Infragistics WinForms parts: the explorer bar (a list of groups), the calendar
// combo (a date picker), the tooltip manager (a Windows Forms ToolTip) and the formatted-text image encoder.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
    public class UltraExplorerBarGroup
    {
        public string Key { get; set; }
        public string Text { get; set; }
        public object Tag { get; set; }
    }

    public class GroupsCollection : Collection<UltraExplorerBarGroup>
    {
        public UltraExplorerBarGroup this[string key] => this.FirstOrDefault(g => g.Key == key);
        public UltraExplorerBarGroup Add(string key, string text) { var g = new UltraExplorerBarGroup { Key = key, Text = text }; Add(g); return g; }
    }

    public class UltraExplorerBar : Control, ISupportInitialize
    {
        public GroupsCollection Groups { get; } = new GroupsCollection();
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Infragistics.Win.UltraWinSchedule
{
    public class UltraCalendarCombo : DateTimePicker, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Infragistics.Win.UltraWinToolTip
{
    public class UltraToolTipInfo
    {
        public string ToolTipText { get; set; }
        public string ToolTipTitle { get; set; }
        public string ToolTipTextFormatted { get; set; }
        public ToolTipTextStyle ToolTipTextStyle { get; set; }
    }

    /// <summary>Shows each control's tip in a Windows Forms ToolTip; formatted text is shown without its markup.</summary>
    public class UltraToolTipManager : Component
    {
        private readonly ToolTip tip = new ToolTip();
        public UltraToolTipManager() { }
        public UltraToolTipManager(IContainer container) { container?.Add(this); }
        public ToolTipDisplayStyle DisplayStyle { get; set; }

        public void SetUltraToolTip(Control control, UltraToolTipInfo info)
        {
            string text = info?.ToolTipTextStyle == ToolTipTextStyle.Formatted && info.ToolTipTextFormatted != null
                ? Regex.Replace(info.ToolTipTextFormatted.Replace("<br/>", Environment.NewLine).Replace("<br>", Environment.NewLine), "<[^>]*>", "")
                : info?.ToolTipText;
            tip.SetToolTip(control, System.Net.WebUtility.HtmlDecode(text ?? ""));
            if (!string.IsNullOrEmpty(info?.ToolTipTitle)) tip.ToolTipTitle = info.ToolTipTitle;
        }
    }
}

namespace Infragistics.Win.FormattedLinkLabel
{
    public static class FormattedLinkEditor
    {
        /// <summary>An image as the data text of an img tag of formatted text (PNG, base64).</summary>
        public static string EncodeImage(Image image)
        {
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return Convert.ToBase64String(stream.ToArray());
            }
        }
    }
}
