/*
 * Loads, saves and deletes case agreements through CaseAgreementDataAccess. Reading a case maps
 * each row with LoadCaseAgreementDR. Once that reader is closed, a second pass fetches history
 * rows and the payment for agreements whose HasHistoric or HasPayment flag is set. Payment lookups
 * by agreement or by case share one routine that passes -1 for the key not in use. Save writes the
 * agreement first so its ID exists before the payment is saved or deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using OBROTRA.BusinessObjects.CaseAgreement;
using OBROTRA.DataAccess.CaseAgreement;


namespace OBROTRA.BusinessEntities.CaseAgreement
{
    /// <summary>
    /// The GetDR* column readers used below come from BaseBusinessRules; every member here is
    /// static.
    /// </summary>
    public class CaseAgreementBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Return the Case Agreements of a case
        /// </summary>
        /// <param name="idKLCase"></param>
        public static CaseAgreementCollection GetAllByIDKLCase(int idKLCase)
        {
            CaseAgreementCollection myCaseAgreements = new CaseAgreementCollection();
            CaseAgreement myCaseAgreement;

            using (System.Data.IDataReader dr = CaseAgreementDataAccess.GetAllByIDKLCase(idKLCase))
            {
                while (dr.Read())
                {
                    myCaseAgreement = new CaseAgreement();
                    // LoadCaseAgreementDR does not read IDKLCase, so it is taken from the
                    // argument.
                    myCaseAgreement.IDKLCase = idKLCase;
                    myCaseAgreements.Add(LoadCaseAgreementDR(myCaseAgreement, dr, false));
                }
            }


            // Runs after the using block has disposed the case reader, so each history or payment
            // lookup opens its own reader with that one already closed.
            myCaseAgreements.ForEach(ca => {
                // HasHistoric is only read for current rows, so this nesting stops after one
                // level.
                if (ca.HasHistoric)
                    ca.CaseAgreementHistory = GetAllHistoricByIDKLCaseAgreement(ca.IDKLCaseAgreement);

                if (ca.HasPayment)
                    ca.AgreementPayment = GetPaymentByIDKLCaseAgreement(ca.IDKLCaseAgreement);
            });

            

            return myCaseAgreements;
            
        }

        private static OBROTRA.BusinessEntities.Payment.KLPayment GetPaymentByIDKLCaseAgreement(int idKLCaseAgreement)
        {
            // Passes -1 as the case ID, the value this class uses for the key not in use.
            return GetPaymentByIDKLCaseAgreementOrIDKLCase(idKLCaseAgreement, -1);
        }

        public static OBROTRA.BusinessEntities.Payment.KLPayment GetPaymentByIDKLCase(int idKLCase)
        {
            return GetPaymentByIDKLCaseAgreementOrIDKLCase(-1, idKLCase);
        }

        /// <summary>
        /// Returns a new object even when no row matches, with only IDKLCase set, which is -1 when
        /// searching by agreement. With several rows each one overwrites the last, so the final row
        /// wins.
        /// </summary>
        private static OBROTRA.BusinessEntities.Payment.KLPayment GetPaymentByIDKLCaseAgreementOrIDKLCase(int idKLCaseAgreement, int idKLCase)
        {
            OBROTRA.BusinessEntities.Payment.KLPayment myPayment = new Payment.KLPayment();
            myPayment.IDKLCase = idKLCase;

            // The braceless using covers the whole while loop, so the reader is disposed when the
            // loop ends.
            using (System.Data.IDataReader dr = CaseAgreementDataAccess.GetPaymentByIDKLCaseAgreement(idKLCaseAgreement, idKLCase))
                while (dr.Read())
                {
                    myPayment.IDKLPayment = GetDRInt32(dr, "IDKLCaseAgreementPayment");
                    myPayment.IDKLCaseAgreement = GetDRInt32(dr, "IDKLCaseAgreement");
                    myPayment.Amount = GetDRDecimal(dr, "Amount");
                    myPayment.Interest = GetDRDecimal(dr, "Interest");
                    myPayment.HasInstallments = GetDRBoolean(dr, "HasInstallments");
                    myPayment.FirstInstallmentAmmount = GetDRDecimal(dr, "FirstInstallmentAmmount");
                    myPayment.LastInstallmentAmmount = GetDRDecimal(dr, "LastInstallmentAmmount");
                    myPayment.InstallmentMonthFrequency = GetDRInt32(dr, "InstallmentMonthFrequency");
                    myPayment.FirstInstallmentDate = GetDRDate(dr, "FirstInstallmentDate");
                    myPayment.MinimumInstallmentAmmount = GetDRDecimal(dr, "MinimumInstallmentAmmount");

                    // Instalments are fetched per row, using the payment ID just read.
                    myPayment.Instalments = OBROTRA.BusinessEntities.Payment.PaymentBusinessRules.GetAllCAPaymentInstallmentByIDKLCAPayment(myPayment.IDKLPayment);
                    // Overrides the HasInstallments column: a row saying true with no instalment
                    // rows ends up false.
                    myPayment.HasInstallments = myPayment.Instalments.Count > 0;
                }

            return myPayment;
        }

        /// <summary>
        /// Return the historic versions of a Case Agreement
        /// </summary>
        /// <param name="idKLCaseAgreement"></param>
        private static List<CaseAgreement> GetAllHistoricByIDKLCaseAgreement(int idKLCaseAgreement)
        {
            // History rows get no IDKLCase, unlike rows loaded by GetAllByIDKLCase.
            List<CaseAgreement> CaseAgreements = new List<CaseAgreement>();
            CaseAgreement myCaseAgreement;

            using (System.Data.IDataReader dr = CaseAgreementDataAccess.GetAllHistoricByIDKLCaseAgreement(idKLCaseAgreement))
            {
                while (dr.Read())
                {
                    myCaseAgreement = new CaseAgreement();
                    // true makes the loader read the history ID, display names and situation text
                    // instead of HasHistoric.
                    CaseAgreements.Add(LoadCaseAgreementDR(myCaseAgreement, dr, true));
                }
            }

            return CaseAgreements;
        }

        /// <summary>
        /// Load Case Agreement with data from the reader given
        /// </summary>
        /// <param name="myCaseAgreement">Case Agreement to be loaded with data</param>
        /// <param name="dr">Data Reader with the current configuration</param>
        /// <returns>Case Agreement loaded with data</returns>
        private static CaseAgreement LoadCaseAgreementDR(CaseAgreement myCaseAgreement, System.Data.IDataReader dr, bool isHistoric)
        {
            // Column names are the PropNames enum member names, so renaming one of those members
            // changes which column is read.
            myCaseAgreement.IDKLCaseAgreement = GetDRInt32(dr, objCaseAgreement.PropNames.IDKLCaseAgreement.ToString());
            myCaseAgreement.IDEntityNegotiator = GetDRInt32(dr, objCaseAgreement.PropNames.IDEntityNegotiator.ToString());
            myCaseAgreement.IDEntityVersus = GetDRInt32(dr, objCaseAgreement.PropNames.IDEntityVersus.ToString());
            myCaseAgreement.Denomination = GetDRString(dr, objCaseAgreement.PropNames.Denomination.ToString());
            myCaseAgreement.MinimumAmount = GetDRDecimal(dr, objCaseAgreement.PropNames.MinimumAmount.ToString());
            myCaseAgreement.MaximumAmount = GetDRDecimal(dr, objCaseAgreement.PropNames.MaximumAmount.ToString());
            myCaseAgreement.Amount = GetDRDecimal(dr, objCaseAgreement.PropNames.Amount.ToString());
            myCaseAgreement.LastRevisionDate = GetDRDateOrNull(dr, objCaseAgreement.PropNames.LastRevisionDate.ToString());
            myCaseAgreement.NextRevisionDate = GetDRDateOrNull(dr, objCaseAgreement.PropNames.NextRevisionDate.ToString());
            myCaseAgreement.Notes = GetDRString(dr, objCaseAgreement.PropNames.Notes.ToString());
            myCaseAgreement.IDKLCaseAgreementSituation = GetDRInt32(dr, objCaseAgreement.PropNames.IDKLCaseAgreementSituation.ToString());
            myCaseAgreement.CreatedByUser = GetDRInt32(dr, objCaseAgreement.PropNames.CreatedByUser.ToString());
            myCaseAgreement.ModifiedByUser = GetDRInt32(dr, objCaseAgreement.PropNames.ModifiedByUser.ToString());
            myCaseAgreement.CreateDate = GetDRDateOrNull(dr, objCaseAgreement.PropNames.CreateDate.ToString());
            myCaseAgreement.ModifyDate = GetDRDateOrNull(dr, objCaseAgreement.PropNames.ModifyDate.ToString());
            // HasPayment is read for both current and historic rows.
            myCaseAgreement.HasPayment = GetDRBoolean(dr, "HasPayment");

            // Current rows read only HasHistoric; the names, situation text and history ID stay
            // unset for them.
            if (!isHistoric)
                myCaseAgreement.HasHistoric = GetDRBoolean(dr, "HasHistoric");
            else
            {
                myCaseAgreement.IDKLCaseAgreementHist = GetDRInt32(dr, objCaseAgreement.PropNames.IDKLCaseAgreementHist.ToString());
                myCaseAgreement.EntityNegotiatorName = GetDRString(dr, objCaseAgreement.PropNames.EntityNegotiatorName.ToString());
                myCaseAgreement.EntityVersusName = GetDRString(dr, objCaseAgreement.PropNames.EntityVersusName.ToString());
                myCaseAgreement.CreatedByUserName = GetDRString(dr, objCaseAgreement.PropNames.CreatedByUserName.ToString());
                myCaseAgreement.ModifiedByUserName = GetDRString(dr, objCaseAgreement.PropNames.ModifiedByUserName.ToString());
                // The situation column is read twice. The first read builds the resource key, so
                // value X gives KLCaseAgreementSituation_X, and the second is passed as the second
                // argument to GetResourceString.
                myCaseAgreement.Situation = OBROTRA.Util.DBUtils.GetResourceString("KLCaseAgreementSituation_" + GetDRString(dr, objCaseAgreement.PropNames.Situation.ToString()), GetDRString(dr, objCaseAgreement.PropNames.Situation.ToString()));
            }

            return myCaseAgreement;

        }

        /// <summary>
        /// Save the current CA in database
        /// </summary>
        /// <param name="caseAgreementItem">Current Case Agreement</param>
        /// <param name="idUser">User saving the Case Agreement</param>
        public static void Save(CaseAgreement caseAgreementItem, int idUser)
        {
            // IDs of zero or below mean a new row; the insert's returned ID is stored back so the
            // payment below is linked to it.
            if (caseAgreementItem.IDKLCaseAgreement <= 0)
                caseAgreementItem.IDKLCaseAgreement = CaseAgreementDataAccess.Insert(caseAgreementItem, idUser);
            else
                CaseAgreementDataAccess.Update(caseAgreementItem, idUser);

            // With no payment attached, any stored payment for this agreement is deleted, so
            // clearing AgreementPayment before Save removes it.
            if (caseAgreementItem.AgreementPayment != null)
            {
                // Set even for an existing agreement, so the payment always carries the owning
                // agreement's ID.
                caseAgreementItem.AgreementPayment.IDKLCaseAgreement = caseAgreementItem.IDKLCaseAgreement;
                OBROTRA.BusinessEntities.Payment.PaymentBusinessRules.SaveCaseAgreementPayment(caseAgreementItem.AgreementPayment);
            }
            else
                OBROTRA.BusinessEntities.Payment.PaymentBusinessRules.DeleteCaseAgreementPaymentByIDKLCaseAgreement(caseAgreementItem.IDKLCaseAgreement);
        }

        /// <summary>
        /// Delete Case Agreements from database by its IDs
        /// </summary>
        /// <param name="inClauseCaseAgreementIDs">List of Case Agreements IDs to be deleted </param>
        /// <returns>true if every Case Agreement with a specified ID was deleted; otherwise, false</returns>
        public static bool DeleteByInClauseRange(string inClauseCaseAgreementIDs)
        {
            // Any exception from the delete is caught and logged with the ID list, message and
            // stack trace, and reported as false instead of thrown.
            try
            {
                CaseAgreementDataAccess.DeleteByInClauseRange(inClauseCaseAgreementIDs);
                return true;
            }
            catch (Exception e)
            {
                Util.Logger.append(
                    string.Format("Erro ao eliminar na BD Acordos com os IDs: {0}\nMensagem de erro: {1}\nStackTrace: {2}",
                    inClauseCaseAgreementIDs, e.Message, e.StackTrace), Util.Logger.ALL);
                return false;
            }
        }

    }
}
