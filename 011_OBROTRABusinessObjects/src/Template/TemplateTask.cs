/*
 * Holds the settings of a task template: hour and fee values, time defaults, workflow and category
 * links, and titles in several languages. Both constructors create an empty TemplateCaseStatusSet
 * and an empty TemplateTaskLanguage list, so neither reference is null on a new instance. The
 * constructor that takes an argument also stores it in the inherited IDKSITemplate. Nothing in the
 * class checks or derives values.
 */
using System;
using System.ComponentModel;

namespace OBROTRA.BusinessObjects.Template
{
    /// <summary>
    /// Class that represent a TemplateTask
    /// </summary>
    public class TemplateTask : Template
    {
        #region Properties

        public int CategoryID { get; set; }
        public int KLCaseQualityID { get; set; }
        public int KLCaseStatusNextID { get; set; }
        public int IDWorkflow { get; set; }
        public decimal HourValue { get; set; }
        public Boolean GenerateAlert { get; set; }
        public int GenerateTask { get; set; }
        public int GenerateExpense { get; set; }
        public Boolean GenerateFee { get; set; }
        public decimal FeeValue { get; set; }
        public int TimeBilledMinimum { get; set; }
        public int TimeProducedDefault { get; set; }
        /// <summary>
        /// TimeBilledType and TimeProducedType are free strings, and no value is checked here.
        /// </summary>
        public string TimeBilledType { get; set; }
        public string TimeProducedType { get; set; }
        public int IDCategoryFolder { get; set; }
        public int MultipleFactor { get; set; }
        /// <summary>
        /// Only the reference is created here. What the case status set holds is defined in its own
        /// class.
        /// </summary>
        public TemplateCaseStatusSet TemplateCaseStatusConfig { get; set; }
        public BindingList<TemplateTaskLanguage> TemplateTaskLanguage { get; set; }

        #endregion


        #region Enumerator
        #endregion


        #region Constructors

        public TemplateTask()
        {
            // Both constructors must create these objects, or code that reads them without a null
            // check would fail on one path.
            TemplateCaseStatusConfig = new TemplateCaseStatusSet();
            TemplateTaskLanguage = new BindingList<TemplateTaskLanguage>();
        }

        /// <summary>
        /// Constructor which sets the identifier of the TemplateTask
        /// </summary>
        public TemplateTask(int IDKSITemplateTask)
        {
            // The argument is stored in the inherited IDKSITemplate, and the expense template
            // constructor does the same.
            IDKSITemplate = IDKSITemplateTask;
            TemplateCaseStatusConfig = new TemplateCaseStatusSet();
            TemplateTaskLanguage = new BindingList<TemplateTaskLanguage>();
        }

        #endregion

    }
}
