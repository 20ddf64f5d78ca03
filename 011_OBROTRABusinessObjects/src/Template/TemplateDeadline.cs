/*
 * Adds deadline type, length in days and two publish flags to the shared template fields.
 */
using System.Data.Linq.Mapping;

namespace OBROTRA.BusinessObjects.Template {
    public class TemplateDeadline : Template {

        #region "Properties"

        public int IDType { get; set; }

        public int DurationDays { get; set; }

        public bool PublishOutlook { get; set; }

        public bool PublishLawfirm { get; set; }


        #endregion

        public TemplateDeadline() : base() { }

        /// <summary>
        /// Implicitly calls the base constructor, then stores the given ID in the inherited
        /// IDKSITemplate.
        /// </summary>
        public TemplateDeadline(int IDKSITemplateDeadline) {
            this.IDKSITemplate = IDKSITemplateDeadline;
        }
    }
}
