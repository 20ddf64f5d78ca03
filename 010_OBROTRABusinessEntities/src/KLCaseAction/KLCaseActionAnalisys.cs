/*
 * Holds one KL case action analysis record and loads or saves itself through
 * KLCaseActionAnalisysBusinessRules. Load sets the ID first and then lets the business rules fill
 * the other properties from the database. Save sends the whole object, and the business rules
 * insert or update it depending on its ID. PropNames supplies the column names those rules read,
 * so each member that is read must match a column.
 */
namespace OBROTRA.BusinessEntities.KLCaseAction
{
    public class KLCaseActionAnalisys
    {
        public enum PropNames
        {
            IDKLCaseActionAnalisys,
            IDEntityVersusPosition,
            IDKLCaseAgreementFeasibility,
            ExternalComment,
            ProbableMaxLoss,
            ActionReason,
            DefenseReason,
            CriticalQuestions,
            ProposedAction,
            CreatedByUser,
            ModifiedByUser,
            CreateDate,
            ModifyDate,
            RiskValueChangeReason,
            RiskValueChange

        }

        #region Contructores

        public KLCaseActionAnalisys() { }

        public KLCaseActionAnalisys(int idKLCaseActionAnalisys)
        {
            // An id of zero or below skips loading and leaves every property at its default.
            if (idKLCaseActionAnalisys > 0)
                this.Load(idKLCaseActionAnalisys);
        }

        #endregion Contructores

        #region KLCaseActionAnalisys Propeties

        public int IDKLCaseActionAnalisys { get; set; }

        public int IDEntityVersusPosition { get; set; }

        public int IDKLCaseAgreementFeasibility { get; set; }

        public string ExternalComment { get; set; }

        public decimal ProbableMaxLoss { get; set; }

        public string ActionReason { get; set; }

        public string DefenseReason { get; set; }

        public string CriticalQuestions { get; set; }

        public string ProposedAction { get; set; }

        public int CreatedByUser { get; set; }

        public int ModifiedByUser { get; set; }

        public System.DateTime CreateDate { get; set; }

        public System.DateTime ModifyDate { get; set; }

        public string RiskValueChangeReason { get; set; }

        public bool RiskValueChange { get; set; }

        
        /// <summary>
        /// This property is not in PropNames. Load fills it from the same ProbableMaxLoss column,
        /// so it keeps the loaded value while ProbableMaxLoss may change. Save does not send it.
        /// </summary>
        public decimal ProbableMaxLossOld { get; set; }

        #endregion KLCaseActionAnalisys Propeties


        #region KLCaseActionAnalisys Methods

        public void Load(int idKLCaseActionAnalisys)
        {
            this.IDKLCaseActionAnalisys = idKLCaseActionAnalisys;
            KLCaseActionAnalisysBusinessRules.LoadKLCaseActionAnalisys(this);
        }

        /// <summary>
        /// Guarda na base  de dados o KLCaseActionAnalisys
        /// </summary>
        public void Save()
        {
            // Saves with -1 as the user id, which the business rules pass on to the database
            // unchanged.
            this.Save(-1);
        }

        /// <summary>
        /// Guarda na base  de dados o KLCaseActionAnalisys
        /// </summary>
        public void Save(int idUser)
        {
            KLCaseActionAnalisysBusinessRules.SaveKLCaseActionAnalisys(this, idUser);
        }


        #endregion KLCaseActionAnalisys Methods

    }
}
