// Stand-in for Infragistics.Win.UltraWinTabControl on a Windows Forms TabControl: each UltraTab has its
// page (an UltraTabPageControl); a hidden tab's page is taken out of the tab strip.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
    public enum ViewStyle { Default, Office2007 }

    public class UltraTabPageControl : TabPage
    {
        internal UltraTab Tab;
    }

    public class UltraTabSharedControlsPage : UltraTabPageControl { }

    public class UltraTab
    {
        private UltraTabPageControl tabPage;
        private string text;
        private bool visible = true;
        internal UltraTabControl Owner;

        public UltraTab() { }
        public UltraTab(string key, string text) { Key = key; Text = text; }

        public string Key { get; set; }
        public object Tag { get; set; }
        public string Text { get => text; set { text = value; if (tabPage != null) tabPage.Text = value; } }
        public bool Visible { get => visible; set { visible = value; Owner?.Sync(); } }

        public UltraTabPageControl TabPage
        {
            get => tabPage;
            set { tabPage = value; if (value != null) { value.Tab = this; value.Text = text; } Owner?.Sync(); }
        }
    }

    public class UltraTabsCollection : Collection<UltraTab>
    {
        private readonly UltraTabControl owner;
        internal UltraTabsCollection(UltraTabControl owner) { this.owner = owner; }
        public UltraTab this[string key] => this.FirstOrDefault(t => t.Key == key);
        public UltraTab Add(string key, string text) { var t = new UltraTab(key, text); Add(t); return t; }
        public void AddRange(UltraTab[] tabs) { foreach (var t in tabs) Add(t); }
        protected override void InsertItem(int index, UltraTab item) { base.InsertItem(index, item); item.Owner = owner; owner.Sync(); }
        protected override void RemoveItem(int index) { this[index].Owner = null; base.RemoveItem(index); owner.Sync(); }
    }

    public class UltraTabControl : TabControl, ISupportInitialize
    {
        public UltraTabControl() { Tabs = new UltraTabsCollection(this); }

        public UltraTabsCollection Tabs { get; }
        public UltraTabSharedControlsPage SharedControlsPage { get; set; }
        public ViewStyle ViewStyle { get; set; }
        public UltraTab SelectedTab
        {
            get => (base.SelectedTab as UltraTabPageControl)?.Tab;
            set { if (value?.TabPage != null && TabPages.Contains(value.TabPage)) base.SelectedTab = value.TabPage; }
        }

        /// <summary>Shows the pages of the visible tabs, in tab order; the shared controls page is never a tab.</summary>
        internal void Sync()
        {
            var shown = Tabs.Where(t => t.Visible && t.TabPage != null).Select(t => (TabPage)t.TabPage).ToList();
            foreach (TabPage p in TabPages.Cast<TabPage>().ToList())
                if (p is UltraTabPageControl && !shown.Contains(p)) TabPages.Remove(p);
            for (int i = 0; i < shown.Count; i++)
                if (!TabPages.Contains(shown[i])) TabPages.Insert(i, shown[i]);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is UltraTabSharedControlsPage) Controls.Remove(e.Control);
        }

        public void BeginInit() { }
        public void EndInit() => Sync();
    }
}
