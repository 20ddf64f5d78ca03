/*
 * Holds one case status workflow step for a case type, going from IDKLCaseStatusCurrent to
 * IDKLCaseStatusNext, with links to a template task and expense.
 */
using OBROTRA.Util;
using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessObjects.Template
{
    public class TemplateCaseStatus
    {

        #region "Props and Vars"

        /// <summary>
        /// Members match the property names one for one, so renaming a property needs the same
        /// change here.
        /// </summary>
        public enum ProporNames
        {
            IDTemplateKLCaseStatusWF,
            IDKSITemplateTask,
            IDKSITemplateExpense,
            IDKLCaseType,
            IDKLCaseStatusCurrent,
            IDKLCaseStatusNext,
            Notes
        }

        #endregion

        #region "Properties"

        public int IDTemplateKLCaseStatusWF { get; set; }
        public int IDKSITemplateTask { get; set; }
        public int IDKSITemplateExpense { get; set; }
        public int IDKLCaseType { get; set; }
        public int IDKLCaseStatusCurrent { get; set; }
        public int IDKLCaseStatusNext { get; set; }
        public string Notes { get; set; }

        #endregion

    }
}
