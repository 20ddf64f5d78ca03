/*
 * Moves KLCaseActionAnalisys objects between the database and memory and serves their history.
 * Loading reads the row that matches the object's ID and copies each column into the object, using
 * PropNames member names as column names. Saving picks update or insert from the ID. On insert it
 * writes the new ID back, so a later save updates the same record. The history methods return
 * DataSets from KLCaseActionAnalisysDataAccess, and one of them is translated.
 */
using System;
using System.Data;
using OBROTRA.BusinessEntities;
using OBROTRA.DataAccess.KLCaseAction;

namespace OBROTRA.BusinessEntities.KLCaseAction
{
    public class KLCaseActionAnalisysBusinessRules : BaseBusinessRules
    {
        #region Load

        /// <summary>
        /// Carrega  a KLCaseActionAnalisys com os dados da BD na KLCaseActionAnalisys recebida como argumento. 
        /// A   KLCaseActionAnalisys é carregada pela chave primária.
        /// </summary>
        public static void LoadKLCaseActionAnalisys(KLCaseActionAnalisys klCaseActionAnalisys)
        {
            // Uses -1 as the case id when no case is given, and the data access query receives
            // that value unchanged.
            LoadKLCaseActionAnalisys(klCaseActionAnalisys, -1);
        }
        /// <summary>
        /// Carrega  a KLCaseActionAnalisys com os dados da BD na KLCaseActionAnalisys recebida como argumento. 
        /// A   KLCaseActionAnalisys é carregada pela chave primária.
        /// </summary>
        public static void LoadKLCaseActionAnalisys(KLCaseActionAnalisys klCaseActionAnalisys, int idKLCase)
        {
            // The query is keyed by the object's IDKLCaseActionAnalisys, so that property must be
            // set before the call, as KLCaseActionAnalisys.Load does.
            using (IDataReader idr = KLCaseActionAnalisysDataAccess.GetKLCaseActionAnalisysByID(klCaseActionAnalisys.IDKLCaseActionAnalisys, idKLCase))
            {
                // With no row nothing is assigned and the object keeps its earlier values. With
                // several rows the last one wins, because each row overwrites the same properties.
                while (idr.Read())
                {
                    // Column names come from PropNames via ToString, so renaming an enum member
                    // changes which column is read.
                    klCaseActionAnalisys.IDEntityVersusPosition = GetDRInt32(idr, KLCaseActionAnalisys.PropNames.IDEntityVersusPosition.ToString());
                    klCaseActionAnalisys.IDKLCaseAgreementFeasibility = GetDRInt32(idr, KLCaseActionAnalisys.PropNames.IDKLCaseAgreementFeasibility.ToString());
                    klCaseActionAnalisys.ExternalComment = GetDRString(idr, KLCaseActionAnalisys.PropNames.ExternalComment.ToString());
                    klCaseActionAnalisys.ProbableMaxLoss = GetDRDecimal(idr, KLCaseActionAnalisys.PropNames.ProbableMaxLoss.ToString());
                    // ProbableMaxLossOld is also read from the ProbableMaxLoss column, so right
                    // after a load both properties hold the same value.
                    klCaseActionAnalisys.ProbableMaxLossOld = GetDRDecimal(idr, KLCaseActionAnalisys.PropNames.ProbableMaxLoss.ToString());
                    klCaseActionAnalisys.ActionReason = GetDRString(idr, KLCaseActionAnalisys.PropNames.ActionReason.ToString());
                    klCaseActionAnalisys.DefenseReason = GetDRString(idr, KLCaseActionAnalisys.PropNames.DefenseReason.ToString());
                    klCaseActionAnalisys.CriticalQuestions = GetDRString(idr, KLCaseActionAnalisys.PropNames.CriticalQuestions.ToString());
                    klCaseActionAnalisys.ProposedAction = GetDRString(idr, KLCaseActionAnalisys.PropNames.ProposedAction.ToString());
                    klCaseActionAnalisys.CreatedByUser = GetDRInt32(idr, KLCaseActionAnalisys.PropNames.CreatedByUser.ToString());
                    klCaseActionAnalisys.ModifiedByUser = GetDRInt32(idr, KLCaseActionAnalisys.PropNames.ModifiedByUser.ToString());
                    klCaseActionAnalisys.CreateDate = GetDRDate(idr, KLCaseActionAnalisys.PropNames.CreateDate.ToString());
                    klCaseActionAnalisys.ModifyDate = GetDRDate(idr, KLCaseActionAnalisys.PropNames.ModifyDate.ToString());
                    klCaseActionAnalisys.RiskValueChangeReason = GetDRString(idr, KLCaseActionAnalisys.PropNames.RiskValueChangeReason.ToString());
                    klCaseActionAnalisys.RiskValueChange = GetDRBoolean(idr, KLCaseActionAnalisys.PropNames.RiskValueChange.ToString());
                }
            }
        }


        #endregion Load
     
        #region Save
        /// <summary>
        /// Guarda os dados da KLCaseActionAnalisys na base de dados . Este método guardao objecto KLCaseActionAnalisys recebido.
        /// </summary>
        public static void SaveKLCaseActionAnalisys(KLCaseActionAnalisys kLCaseActionAnalisys, int idUser)
        {
            // An ID above zero means the record exists and is updated, while zero or a negative ID
            // leads to an insert. For example, a new object with ID 0 is inserted and receives the
            // returned ID, so saving it again takes the update branch.
            if (kLCaseActionAnalisys.IDKLCaseActionAnalisys > 0)
            {
                // idUser is sent in place of the object's CreatedByUser and ModifiedByUser, which
                // are not passed. CreateDate, ModifyDate and ProbableMaxLossOld are not sent
                // either.
                KLCaseActionAnalisysDataAccess.UpdateKLCaseActionAnalisys(kLCaseActionAnalisys.IDKLCaseActionAnalisys,
                                                                              kLCaseActionAnalisys.IDEntityVersusPosition,
                                                                              kLCaseActionAnalisys.IDKLCaseAgreementFeasibility,
                                                                              kLCaseActionAnalisys.ExternalComment,
                                                                              kLCaseActionAnalisys.ProbableMaxLoss,
                                                                              kLCaseActionAnalisys.ActionReason,
                                                                              kLCaseActionAnalisys.DefenseReason,
                                                                              kLCaseActionAnalisys.CriticalQuestions,
                                                                              kLCaseActionAnalisys.ProposedAction,
                                                                              idUser,
                                                                              kLCaseActionAnalisys.RiskValueChangeReason,
                                                                              kLCaseActionAnalisys.RiskValueChange
                                                                              );
            }
            else
            {
                // The value returned by the insert becomes the object's ID, which later saves use
                // to update instead of insert.
                kLCaseActionAnalisys.IDKLCaseActionAnalisys = KLCaseActionAnalisysDataAccess.InsertKLCaseActionAnalisys(kLCaseActionAnalisys.IDEntityVersusPosition,
                                                                               kLCaseActionAnalisys.IDKLCaseAgreementFeasibility,
                                                                               kLCaseActionAnalisys.ExternalComment,
                                                                               kLCaseActionAnalisys.ProbableMaxLoss,
                                                                               kLCaseActionAnalisys.ActionReason,
                                                                               kLCaseActionAnalisys.DefenseReason,
                                                                               kLCaseActionAnalisys.CriticalQuestions,
                                                                               kLCaseActionAnalisys.ProposedAction,
                                                                               idUser,
                                                                               kLCaseActionAnalisys.RiskValueChangeReason,
                                                                               kLCaseActionAnalisys.RiskValueChange
                                                                              );
               
            }
        }

        #endregion Save
        #region Hystory
        public static System.Data.DataSet GetHistoricByID(int idklCaseActionAnalisys)
        {
            // Returned exactly as the data access layer provides it, without translation.
            System.Data.DataSet ds =  KLCaseActionAnalisysDataAccess.GetHistoricByID(idklCaseActionAnalisys);
            return ds;
        }

        public static System.Data.DataSet GetHist(int idklCaseActionAnalisys)
        {
            System.Data.DataSet ds = KLCaseActionAnalisysDataAccess.GetHist(idklCaseActionAnalisys);
            // Unlike GetHistoricByID, this result passes through DBUtils.dsDataTranslate with
            // "Action" before it is returned.
            return OBROTRA.Util.DBUtils.dsDataTranslate(ds, "Action");
        }

        #endregion Hystory
    }
}
