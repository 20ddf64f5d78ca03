/*
 * View info for SpinEditCustom; it passes its repository item to the base spin view info.
 */
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Repository;

namespace OBROTRA.UserProcess
{
    public class SpinEditCustomViewInfo : BaseSpinEditViewInfo
    {
        public SpinEditCustomViewInfo(RepositoryItem item) : base(item) { }
    }
}
