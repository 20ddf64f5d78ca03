/*
 * View info for TextEditCustom; it passes its repository item to the base text view info.
 */
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;

namespace OBROTRA.UserProcess
{
    public class TextEditCustomViewInfo : TextEditViewInfo
    {
        public TextEditCustomViewInfo(RepositoryItem item) : base(item) { }
    }
}
