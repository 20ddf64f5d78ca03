/*
 * View info for MemoEditCustom; it passes its repository item to the base class.
 */
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;

namespace OBROTRA.UserProcess
{
    public class MemoEditCustomViewInfo : MemoEditViewInfo
    {
        public MemoEditCustomViewInfo(RepositoryItem item) : base(item) { }
    }
}
