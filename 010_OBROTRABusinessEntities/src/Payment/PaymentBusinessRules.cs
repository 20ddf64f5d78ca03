/*
 * Static rules that load payment processes and their instalments from PaymentDataAccess readers
 * into KLPayment objects, and save them back. Two families share the pattern: the payment process
 * (SavePayment, GetPaymentByID, GetPaymentByIDKLExecutiveTitle) and the case agreement payment
 * (SaveCaseAgreementPayment and the CA readers). Saving always writes the header first, then
 * deletes stored instalments whose IDs are absent from the object, then writes each instalment
 * stamped with the header's ID. Loaders build the instalment list through a second reader opened
 * while the header reader is still being read.
 */
using System.Collections.Generic;
using System.Data;
using OBROTRA.BusinessObjects.Payment;
using OBROTRA.DataAccess.Payment;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.Payment
{
    public class PaymentBusinessRules : BaseBusinessRules
    {
        public static DataSet GetAllPaymentForm()
        {
            return PaymentDataAccess.GetAllPaymentForm();
        }

        public static DataSet GetAllPayment(bool? onlyCases)
        {
            return PaymentDataAccess.GetAllPayment(onlyCases);
        }

        /// <summary>
        /// The header is saved first, so IDKLPayment is known before any instalment is linked to
        /// it.
        /// </summary>
        public static void SavePayment(KLPayment kLPayment, int idUser, System.Data.Common.DbTransaction dbTransaction)
        {
            kLPayment = (KLPayment)PaymentDataAccess.SavePayment(kLPayment, idUser, dbTransaction);

            // Only positive IDs are kept, so new instalments (ID -1 from
            // KLPayment.SetInstalmentsCount) are excluded. The delete runs before the saves, while
            // the stored rows still correspond to these IDs.
            List<int> instalmentlist = kLPayment.Instalments.ConvertAll<int>(inst => inst.IDKLPaymentDetail).FindAll(id => id > 0);
            PaymentDataAccess.DeleteAllPaymentDetailButThis(kLPayment.IDKLPayment, DBUtils.BuildInclauseRange(instalmentlist), dbTransaction);
            foreach (KLPaymentDetail instalment in kLPayment.Instalments)
            {
                // Each instalment is re-stamped with the header ID, which covers new instalments
                // created before the payment itself had an ID.
                instalment.IDKLPayment = kLPayment.IDKLPayment;
                PaymentDataAccess.SavePaymentDetail(instalment, idUser, dbTransaction);
            }
        }

        /// <summary>
        /// The key set on the object comes from the executive title when one is given, otherwise
        /// from the case. If the reader returns no row, the result holds only that key and an empty
        /// instalment list.
        /// </summary>
        public static KLPayment GetPaymentByIDKLExecutiveTitle(int? idKLExecutiveTitle, int? idKLCase)
        {
            KLPayment payment = new KLPayment();
            if (idKLExecutiveTitle != null)
            {
                payment.IDKLExecutiveTitle = (int)idKLExecutiveTitle;
            }
            else if (idKLCase != null)
            {
                payment.IDKLCase = (int)idKLCase;
            }

            using (IDataReader dr = PaymentDataAccess.GetPaymentByIDKLExecutiveTitle(idKLExecutiveTitle, idKLCase))
            {
                while (dr.Read())
                {

                    // For each header row the fields are overwritten and that payment's
                    // instalments are appended. With several rows, the scalar fields come from the
                    // last row, while the instalments accumulate from all of them.
                    payment.Amount = GetDRDecimal(dr, "Amount");
                    payment.AmountPaid = GetDRDecimal(dr, "AmountPaid");
                    payment.AmountPayable = GetDRDecimal(dr, "AmountPayable");
                    payment.Balance = GetDRDecimal(dr, "Balance");
                    payment.IDKLCase = GetDRInt32(dr, "IDKLCase");
                    payment.IDKLPayment = GetDRInt32(dr, "IDKLPayment");
                    payment.IDPaymentForm = GetDRInt32(dr, "IDPaymentForm");
                    payment.IDStatus = GetDRInt32(dr, "IDStatus");
                    payment.Interest = GetDRDecimal(dr, "Interest");
                    payment.NumberInstalments = GetDRInt32(dr, "NumberInstalments");
                    payment.OfficialLetter = GetDRString(dr, "OfficialLetter");
                    payment.Total = GetDRDecimal(dr, "Total");

                    payment.DocumentType = GetDRString(dr, "DocumentType");
                    payment.CaseReference = GetDRString(dr, "CaseReference");

                    // Only IDs, dates and Value are read for each instalment; PaidValue is not set
                    // here, unlike GetAllCAPaymentInstallmentByIDKLCAPayment.
                    using (IDataReader drPayInstall = PaymentDataAccess.GetInstalmentsByIDKLPayment(payment.IDKLPayment))
                    {
                        KLPaymentDetail instalment;
                        while (drPayInstall.Read())
                        {
                            instalment = new KLPaymentDetail();
                            instalment.IDKLPayment = payment.IDKLPayment;
                            instalment.IDKLPaymentDetail = GetDRInt32(drPayInstall, "IDKLPaymentDetail");
                            instalment.PaymentDate = GetDRDate(drPayInstall, "PaymentDate");
                            instalment.ExpirationDate = GetDRDate(drPayInstall, "ExpirationDate");
                            instalment.Value = GetDRDecimal(drPayInstall, "Value");
                            payment.Instalments.Add(instalment);
                        }
                    }
                }
            }

            return payment;
        }

        public static IDataReader GetPaymentByIDKLCaseOrIDKLExecutiveTitle(int? IDKLCase, int? IDKLExecutiveTitle)
        {
            return PaymentDataAccess.GetPaymentByIDKLCaseOrIDKLExecutiveTitle(IDKLCase, IDKLExecutiveTitle);
        }

        public static DataSet GetPaymentDetailByIDKLCaseOrIDKLExecutiveTitle(int? IDKLCase, int? IDKLExecutiveTitle)
        {
            return PaymentDataAccess.GetPaymentDetailByIDKLCaseOrIDKLExecutiveTitle(IDKLCase, IDKLExecutiveTitle);
        }

        /// <summary>
        /// Same loading as GetPaymentByIDKLExecutiveTitle, but it reads the entry, status and
        /// folder fields instead of DocumentType and CaseReference.
        /// </summary>
        public static KLPayment GetPaymentByID(int idKLPayment)
        {
            KLPayment payment = new KLPayment();
            payment.IDKLPayment = idKLPayment;

            using (IDataReader dr = PaymentDataAccess.GetPaymentByID(idKLPayment))
            {
                while (dr.Read())
                {
                    payment.Amount = GetDRDecimal(dr, "Amount");
                    payment.AmountPaid = GetDRDecimal(dr, "AmountPaid");
                    payment.AmountPayable = GetDRDecimal(dr, "AmountPayable");
                    payment.Balance = GetDRDecimal(dr, "Balance");
                    payment.IDKLCase = GetDRInt32(dr, "IDKLCase");
                    payment.IDKLPayment = GetDRInt32(dr, "IDKLPayment");
                    payment.IDPaymentForm = GetDRInt32(dr, "IDPaymentForm");
                    payment.IDStatus = GetDRInt32(dr, "IDStatus");
                    payment.Interest = GetDRDecimal(dr, "Interest");
                    payment.NumberInstalments = GetDRInt32(dr, "NumberInstalments");
                    payment.OfficialLetter = GetDRString(dr, "OfficialLetter");
                    payment.Total = GetDRDecimal(dr, "Total");
                    payment.EntryNumber = GetDRString(dr, "EntryNumber");
                    payment.EntryDate = GetDRDate(dr, "EntryDate");
                    payment.TypeStatus = GetDRString(dr, "TypeStatus");
                    payment.DocStatusCaseSubStatus = GetDRString(dr, "DocStatusCaseSubStatus");
                    payment.FolderReference = GetDRString(dr, "FolderReference");
                    
                    using (IDataReader drPayInstall = PaymentDataAccess.GetInstalmentsByIDKLPayment(payment.IDKLPayment))
                    {
                        KLPaymentDetail instalment;
                        while (drPayInstall.Read())
                        {
                            instalment = new KLPaymentDetail();
                            instalment.IDKLPayment = payment.IDKLPayment;
                            instalment.IDKLPaymentDetail = GetDRInt32(drPayInstall, "IDKLPaymentDetail");
                            instalment.PaymentDate = GetDRDate(drPayInstall, "PaymentDate");
                            instalment.ExpirationDate = GetDRDate(drPayInstall, "ExpirationDate");
                            instalment.Value = GetDRDecimal(drPayInstall, "Value");
                            payment.Instalments.Add(instalment);
                        }
                    }
                }
            }

            return payment;
        }

        /// <summary>
        /// Grava o objecto de Pagamento do acordo de pagamentos
        /// Ao contrário das entidades, estes objectos de pagamento não são eliminados, 
        /// são inactivados para que persistim todos os pagamentos já realizados
        /// </summary>
        /// <param name="payment"></param>
        public static void SaveCaseAgreementPayment(KLPayment payment)
        {

            // An ID of zero or less means the payment has not been stored yet; the insert returns
            // the new key, which the instalments then use.
            if (payment.IDKLPayment <= 0)
            {
                payment.IDKLPayment = PaymentDataAccess.InsertCaseAgreementPayment(payment);
            }
            else
            {
                PaymentDataAccess.UpdateCaseAgreementPayment(payment);
            }

            // Stored instalments of this payment whose IDs are not in this list are deleted before
            // saving, as in SavePayment; unsaved instalments with IDs of zero or less are left out
            // of the kept set.
            List<int> listInstallments = payment.Instalments.FindAll(inst => inst.IDKLPaymentDetail > 0).ConvertAll<int>(inst => inst.IDKLPaymentDetail);
            PaymentDataAccess.DeleteAllCAPaymentInstallmentButThis(DBUtils.BuildInclauseRange(listInstallments), payment.IDKLPayment);

            payment.Instalments.ForEach(i =>
            {
                i.IDKLPayment = payment.IDKLPayment;
                SaveCaseAgreementPaymentInstallment(i);
            });


        }
        /// <summary>
        /// Rotinas necessárias para guardar as Prestações
        /// </summary>
        /// <param name="installment"></param>
        private static void SaveCaseAgreementPaymentInstallment(KLPaymentDetail installment)
        {
            // Insert or update is chosen by the same ID rule as the header; the inserted ID is not
            // written back to the object here.
            if (installment.IDKLPaymentDetail <= 0)
            {
                PaymentDataAccess.InsertKLCAPaymentInstallment(installment);
            }
            else
            {
                PaymentDataAccess.UpdateKLCAPaymentInstallment(installment);
            }
        }

        /// <summary>
        /// Rotina que carrega todas as prestações de um acordo 
        /// </summary>
        /// <param name="idKLCaseAgreementPayment"></param>
        public static List<KLPaymentDetail> GetAllCAPaymentInstallmentByIDKLCAPayment(int idKLCaseAgreementPayment)
        {
            // Maps agreement columns onto the instalment: Amount to Value, PaidTotal to PaidValue,
            // and the capital and interest parts separately, with AgreedDate used as the
            // expiration date.
            List<KLPaymentDetail> installmentList = new List<KLPaymentDetail>();
            KLPaymentDetail installment;
            using (IDataReader dr = PaymentDataAccess.GetAllCAPaymentInstallmentByIDKLCAPayment(idKLCaseAgreementPayment))
            {
                while (dr.Read())
                {
                    installment = new KLPaymentDetail();
                    installment.IDKLPaymentDetail = GetDRInt32(dr, "IDKLCaseAgreementPaymentInstallment");
                    installment.IDKLPayment = GetDRInt32(dr, "IDKLCaseAgreementPayment");
                    installment.Value = GetDRDecimal(dr, "Amount");
                    installment.PaidValue = GetDRDecimal(dr, "PaidTotal");
                    installment.PaidValueCapital = GetDRDecimal(dr, "PaidAmount");
                    installment.PaidValueInterest = GetDRDecimal(dr, "PaidInterest");
                    installment.ExpirationDate = GetDRDateOrNull(dr, "AgreedDate");
                    installment.PaymentDate = GetDRDateOrNull(dr, "PaymentDate");
                    installmentList.Add(installment);
                }
            }

            return installmentList;
        }
        /// <summary>
        /// Rotina que elimina os objectos de pag e prests associadas a um acordo de pag 
        /// </summary>
        /// <param name="idKLCaseAgreement"></param>
        public static void DeleteCaseAgreementPaymentByIDKLCaseAgreement(int idKLCaseAgreement)
        {
            PaymentDataAccess.DeleteCaseAgreementPaymentByIDKLCaseAgreement(idKLCaseAgreement);
        }

        /// <summary>
        /// Rotina que carrega a lista de entregas ao processo
        /// </summary>
        /// <param name="idKLCase">ID do Processo Principal</param>
        /// <returns></returns>
        public static List<KLPaymentDetail> GetAllPaymentInstallmentByIDKLCase(int idKLCase)
        {

            // Each row is a payment already received for the case, not a planned instalment.
            List<KLPaymentDetail> installmentList = new List<KLPaymentDetail>();
            KLPaymentDetail installment;


            using (IDataReader dr = PaymentDataAccess.GetPaidValuesByCase(idKLCase))
            {
                while (dr.Read())
                {
                    installment = new KLPaymentDetail();
                    // Value and PaidValue both come from PaidTotal. So when PaidTotal is positive,
                    // KLPayment's recalculations count the entry as paid and leave its value
                    // unchanged. No IDs are set on these entries.
                    installment.Value = GetDRDecimal(dr, "PaidTotal");
                    installment.ExpirationDate = GetDRDateOrNull(dr, "AgreedDate");
                    installment.PaidValue = GetDRDecimal(dr, "PaidTotal");
                    installment.PaidValueCapital = GetDRDecimal(dr, "PaidAmount");
                    installment.PaidValueInterest = GetDRDecimal(dr, "PaidInterest");
                    installment.PaymentDate = GetDRDateOrNull(dr, "PaymentDate");
                    installmentList.Add(installment);
                }
            }


            return installmentList;
        }
    }
}
