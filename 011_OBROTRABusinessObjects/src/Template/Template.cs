/*
 * Base fields shared by templates, such as TemplateDeadline: ID, internal reference, title, notes
 * and an active flag.
 */
namespace OBROTRA.BusinessObjects.Template {
    public class Template{
        #region "Properties"
        public int IDKSITemplate { get; set; }
        public string InternalReference { get; set; }
        public string Title { get; set; }
        public string Notes { get; set; }
        public bool IsActive { get; set; }
        #endregion
    }
}
