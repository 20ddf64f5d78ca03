// Stand-in for DevExpress.XtraTab on a Windows Forms TabControl: pages can be hidden (PageVisible) and
// disabled (PageEnabled, not selectable), the header can be hidden, and SelectedPageChanged tells the
// previous and the new page.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }

    public class XtraTabPage : TabPage
    {
        private bool pageVisible = true, pageEnabled = true;
        internal XtraTabControl Owner;

        public bool PageVisible { get => pageVisible; set { pageVisible = value; Owner?.Sync(); } }
        public bool PageEnabled { get => pageEnabled; set { pageEnabled = value; Enabled = value; } }
        public DefaultBoolean ShowCloseButton { get; set; }
    }

    public class XtraTabPageCollection : Collection<XtraTabPage>
    {
        private readonly XtraTabControl owner;
        internal XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }

        public void AddRange(XtraTabPage[] pages) { foreach (var p in pages) Add(p); }
        public XtraTabPage Add(string text) { var p = new XtraTabPage { Text = text }; Add(p); return p; }

        protected override void InsertItem(int index, XtraTabPage item) { base.InsertItem(index, item); item.Owner = owner; owner.Sync(); }
        protected override void RemoveItem(int index) { this[index].Owner = null; base.RemoveItem(index); owner.Sync(); }
        protected override void ClearItems() { foreach (var p in this) p.Owner = null; base.ClearItems(); owner.Sync(); }
    }

    public class XtraTabControl : Control, ISupportInitialize
    {
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        private XtraTabPage current, pending;
        private DefaultBoolean showTabHeader = DefaultBoolean.Default;

        public XtraTabControl()
        {
            TabPages = new XtraTabPageCollection(this);
            Controls.Add(tabs);
            tabs.Selecting += (s, e) => { if (e.TabPage is XtraTabPage p && !p.PageEnabled) e.Cancel = true; };
            tabs.SelectedIndexChanged += (s, e) => RaiseIfChanged();
        }

        public XtraTabPageCollection TabPages { get; }
        public DefaultBoolean ShowHeaderFocus { get; set; }
        public event TabPageChangedEventHandler SelectedPageChanged;

        public DefaultBoolean ShowTabHeader
        {
            get => showTabHeader;
            set
            {
                showTabHeader = value;
                bool hide = value == DefaultBoolean.False;
                tabs.Appearance = hide ? TabAppearance.FlatButtons : TabAppearance.Normal;
                tabs.SizeMode = hide ? TabSizeMode.Fixed : TabSizeMode.Normal;
                tabs.ItemSize = hide ? new Size(0, 1) : new Size(0, 18);
            }
        }

        public XtraTabPage SelectedTabPage
        {
            get => tabs.SelectedTab as XtraTabPage;
            set
            {
                if (value != null && tabs.TabPages.Contains(value)) tabs.SelectedTab = value;
                else pending = value;
            }
        }

        public int SelectedTabPageIndex
        {
            get => SelectedTabPage == null ? -1 : TabPages.IndexOf(SelectedTabPage);
            set => SelectedTabPage = TabPages[value];
        }

        /// <summary>Shows the visible pages, in collection order.</summary>
        internal void Sync()
        {
            foreach (TabPage p in tabs.TabPages.Cast<TabPage>().ToList())
                if (!(p is XtraTabPage x) || !TabPages.Contains(x) || !x.PageVisible) tabs.TabPages.Remove(p);
            int index = 0;
            foreach (XtraTabPage p in TabPages.Where(p => p.PageVisible))
            {
                if (!tabs.TabPages.Contains(p)) tabs.TabPages.Insert(index, p);
                index++;
            }
            if (pending != null && tabs.TabPages.Contains(pending)) { tabs.SelectedTab = pending; pending = null; }
            RaiseIfChanged();
        }

        private void RaiseIfChanged()
        {
            XtraTabPage page = SelectedTabPage;
            if (page == current) return;
            XtraTabPage previous = current;
            current = page;
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(previous, page));
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
