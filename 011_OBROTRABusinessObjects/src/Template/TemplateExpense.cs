/*
 * Holds the settings of an expense template as settable properties, plus a list of titles in
 * several languages. Both constructors create an empty TemplateExpenseLanguage list, so the list
 * is never null on a new instance and callers can add to it at once. The second constructor also
 * stores its argument in IDKSITemplate, which is inherited from Template. The class has no other
 * behaviour.
 */
using System;
using System.ComponentModel;

namespace OBROTRA.BusinessObjects.Template
{
    /// <summary>
    /// Class that represent a TemplateExpense
    /// </summary>
    public class TemplateExpense : Template
    {
        #region Properties

        public int IDCategory { get; set; }
        public int KLCaseQualityID { get; set; }
        public int KLCaseStatusNextID { get; set; }
        public int IDWorkflow { get; set; }
        public decimal Value { get; set; }
        public int IDUnit { get; set; }
        public int IDTax { get; set; }
        public Boolean GenerateAlert { get; set; }
        public int GenerateTask { get; set; }
        public int GenerateExpense { get; set; }
        /// <summary>
        /// Unlike the other numeric settings, Exchange is nullable, so it can hold no value at all
        /// instead of zero.
        /// </summary>
        public decimal? Exchange { get; set; }
        public int IDCurrency { get; set; }
        public Boolean Documented { get; set; }
        public Boolean Refund { get; set; }

        /// <summary>
        /// A BindingList raises ListChanged when items are added or removed, so bound controls can
        /// see changes to the titles.
        /// </summary>
        public BindingList<TemplateExpenseLanguage> TemplateExpenseLanguage { get; set; }

        #endregion



        #region Enumerator
        #endregion



        #region Constructors

        public TemplateExpense()
        {
            TemplateExpenseLanguage = new BindingList<TemplateExpenseLanguage>();
        }

        /// <summary>
        /// Constructor which sets the identifier of the TemplateExpense
        /// </summary>
        public TemplateExpense(int IDKSITemplateExpense)
        {
            // The parameter value becomes the inherited template identifier.
            IDKSITemplate = IDKSITemplateExpense;

            TemplateExpenseLanguage = new BindingList<TemplateExpenseLanguage>();
        }

        #endregion



        #region Public Methods
        #endregion
    }
}
