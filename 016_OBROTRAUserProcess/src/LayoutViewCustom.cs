/*
 * A layout view that raises ViewModeChanged whenever an option named "ViewMode" changes. Handlers
 * go into a private delegate field through the custom event accessors, and OnOptionChanged fires
 * them after the base class has handled the change.
 */
using DevExpress.Utils.Controls;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraGrid.Views.Layout.Drawing;
using System;

namespace OBROTRA.UserProcess
{
    public class LayoutViewCustom : LayoutView
    {
        #region Events

        EventHandler viewModeCahnged;
        public event EventHandler ViewModeChanged
        {
            add { viewModeCahnged += value; }
            remove { viewModeCahnged -= value; }
        }
        public LayoutViewCustom()
            : base()
        {
        }

        public LayoutViewCustom(DevExpress.XtraGrid.GridControl ownerGrid)
            : base(ownerGrid)
        {
        }

        /// <summary>
        /// This name matches the one LayoutViewInfoRegistratorCustom reports for the view.
        /// </summary>
        protected override string ViewName
        {
            get
            {
                return "LayoutViewCustom";
            }
        }

        protected override void OnOptionChanged(object sender, BaseOptionChangedEventArgs e)
        {
            base.OnOptionChanged(sender, e);
            // Other option changes are passed to the base class only and raise nothing here.
            if (e.Name == "ViewMode")
            {
                RiseViewModeCahnged();
            }
        }

        private void RiseViewModeCahnged()
        {
            // With no subscribers the delegate field is null, so the method returns instead of
            // invoking it.
            if (viewModeCahnged == null) return;
            viewModeCahnged(this, EventArgs.Empty);
        }

        #endregion

    }
}
