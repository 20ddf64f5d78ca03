/*
 * Maps payment records and their instalments to stored procedure calls, and returns the results as
 * DataSets, open readers, new ids or the updated payment object. Most operations come as a pair: a
 * short overload forwards to the shared _dbOBROTRA handle, and a Database overload builds the
 * command, binds parameters through SPAddInParameter and runs it with the SQLExecute helpers of
 * BaseDataAccess. The first region covers payments and their details; there, saves pick insert or
 * update from the id and can join a caller's DbTransaction. The second region covers case
 * agreement payments and their installments, and none of its methods accepts a transaction. The
 * static database handle is the only state, and every short overload reads it.
 */
using System.Data;
using System.Data.Common;
using System.Linq;
using OBROTRA.BusinessObjects.Payment;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.DataAccess.Payment
{
    public class PaymentDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Resolved once, when the class is first used, from the connection manager's instance;
        /// every short overload shares it, so reaching another database means calling the Database
        /// overloads instead.
        /// </summary>
        private static Database _dbOBROTRA = Util.ConnectionManager.GetInstance().DBKSIInstance();

        # region GerirPagamentos
        /// <summary>
        /// Parameterless forms like this resolve to the shared _dbOBROTRA; the Database overload
        /// below builds and runs the command.
        /// </summary>
        public static DataSet GetAllPaymentForm()
        {
            return GetAllPaymentForm(PaymentDataAccess._dbOBROTRA);
        }

        public static DataSet GetAllPaymentForm(Database db)
        {
            // Binds no parameters and returns the procedure's rows as a DataSet.
            DbCommand cmd = db.GetStoredProcCommand("spPaymentFormGetAll");
            return SQLExecuteDataSet(db, cmd);
        }

        /// <summary>
        /// Handles data access for obtaining all payments
        /// </summary>
        /// <param name="onlyCases">restricts the result to payments of cases</param>
        /// <returns>DataSet with the payments</returns>
        public static DataSet GetAllPayment(bool? onlyCases)
        {
            return GetAllPayment(PaymentDataAccess._dbOBROTRA, onlyCases);
        }

        /// <summary>
        /// Handles data access for obtaining all payments
        /// </summary>
        /// <param name="db">configuration file link</param>
        /// <param name="onlyCases">restricts the result to payments of cases</param>
        /// <returns>DataSet with the payments</returns>
        public static DataSet GetAllPayment(Database db, bool? onlyCases)
        {
            DbCommand cmd = db.GetStoredProcCommand("spPaymentGetAll");

            // Add Parameters
            SPAddInParameter(db, cmd, "@OnlyCases", onlyCases);

            return SQLExecuteDataSet(db, cmd);
        }
        /// <summary>
        /// Saves Payment Information 
        /// </summary>
        /// <param name="kLPayment"></param>
        /// <returns>the saved payment</returns>
        public static objPayment SavePayment(objPayment kLPayment, int idUser, DbTransaction dbTransaction)
        {
            return SavePayment(PaymentDataAccess._dbOBROTRA, kLPayment, idUser, dbTransaction);
        }
        /// <summary>
        /// Saves Payment Information 
        /// </summary>
        /// <param name="db">configuration file link</param>
        /// <param name="kLPayment"></param>
        /// <returns>the saved payment</returns>
        public static objPayment SavePayment(Database db, objPayment kLPayment, int idUser, DbTransaction dbTransaction)
        {
            DbCommand dbCommand;

            // An id above zero means the row already exists and is updated; zero or negative
            // selects insert. Example: a new payment with IDKLPayment 0 goes to spPaymentInsert,
            // and one loaded with id 57 goes to spPaymentUpdate.
            if (kLPayment.IDKLPayment > 0)
            {
                dbCommand = db.GetStoredProcCommand("spPaymentUpdate");
            }
            else
            {
                dbCommand = db.GetStoredProcCommand("spPaymentInsert");
            }

            // Add Parameters
            SPAddInParameter(db, dbCommand, "@IDKLPayment", kLPayment.IDKLPayment);
            // Both procedures get the identical parameter list, so the @IDKLPayment bound just
            // above also reaches the insert, carrying the zero or negative id.
            SPAddInParameter(db, dbCommand, "@IDKLCase", kLPayment.IDKLCase);
            SPAddInParameter(db, dbCommand, "@IDKLExecutiveTitle", kLPayment.IDKLExecutiveTitle);
            SPAddInParameter(db, dbCommand, "@Amount", kLPayment.Amount);
            SPAddInParameter(db, dbCommand, "@Interest", kLPayment.Interest); 
            SPAddInParameter(db, dbCommand, "@Total", kLPayment.Total);
            SPAddInParameter(db, dbCommand, "@Balance", kLPayment.Balance);
            SPAddInParameter(db, dbCommand, "@IDPaymentForm", kLPayment.IDPaymentForm);
            SPAddInParameter(db, dbCommand, "@IDStatus", kLPayment.IDStatus);
            SPAddInParameter(db, dbCommand, "@AmountPayable", kLPayment.AmountPayable); 
            SPAddInParameter(db, dbCommand, "@AmountPaid", kLPayment.AmountPaid); 
            SPAddInParameter(db, dbCommand, "@NumberInstalments", kLPayment.NumberInstalments);
            SPAddInParameter(db, dbCommand, "@OfficialLetter", kLPayment.OfficialLetter);
            SPAddInParameter(db, dbCommand, "@IDUser", idUser);

            // Holds the key read back from the database; it stays null for an update inside a
            // transaction, so the object keeps its existing id.
            int? id;

            if (dbTransaction != null)
            {
                // Inside a caller's transaction, an update needs no result and runs as a
                // non-query, while an insert runs as a scalar to read back the key the procedure
                // returns.
                if (kLPayment.IDKLPayment > 0)
                {
                    SQLExecuteNonQuery(db, dbCommand, dbTransaction);
                    id = null;
                }
                else
                {
                    id = SQLExecuteScalar(db, dbTransaction, dbCommand);
                }
            }
            else
            {
                // Without a transaction, the same scalar call serves insert and update alike, and
                // whatever it yields goes through the positive-id check below.
                id = SQLExecuteScalarOrNull(db, dbCommand);
            }

            // Only a positive result overwrites the id, so a null or zero scalar leaves
            // IDKLPayment untouched. Example: inserting with id 0 and getting back 57 sets
            // IDKLPayment to 57, while an update that yields null keeps 57.
            if (id != null && id.HasValue && id.Value > 0)
            {
                kLPayment.IDKLPayment = id.Value;
            }

            // The instance passed in is returned, so the caller's own reference also sees any id
            // assigned above.
            return kLPayment;
        }

        /// <summary>
        /// Saves PaymentDetail Information 
        /// </summary>
        /// <param name="paymentDetail"></param>
        public static void SavePaymentDetail(objPaymentDetail paymentDetail, int idUser, DbTransaction dbTransaction)
        {
            SavePaymentDetail(PaymentDataAccess._dbOBROTRA, paymentDetail, idUser, dbTransaction);
        }
        /// <summary>
        /// Saves PaymentDetail Information 
        /// </summary>
        /// <param name="db">configuration file link</param>
        /// <param name="paymentDetail"></param>
        public static void SavePaymentDetail(Database db, objPaymentDetail paymentDetail, int idUser, DbTransaction dbTransaction)
        {
            DbCommand dbCommand;
            // Chooses insert or update from IDKLPaymentDetail, as SavePayment does. No id is read
            // back, so after an insert the detail object keeps its non-positive id.
            if (paymentDetail.IDKLPaymentDetail > 0)
            {
                dbCommand = db.GetStoredProcCommand("spPaymentDetailUpdate");
            }
            else
            {
                dbCommand = db.GetStoredProcCommand("spPaymentDetailInsert");
            }

            // Add Parameters
            SPAddInParameter(db, dbCommand, "@IDKLPaymentDetail", paymentDetail.IDKLPaymentDetail);
            // IDKLPayment ties the detail to its payment, so a detail of a newly inserted payment
            // needs the id that SavePayment wrote back into the payment object.
            SPAddInParameter(db, dbCommand, "@IDKLPayment", paymentDetail.IDKLPayment);
            SPAddInParameter(db, dbCommand, "@PaymentDate", paymentDetail.PaymentDate);
            SPAddInParameter(db, dbCommand, "@ExpirationDate", paymentDetail.ExpirationDate);
            SPAddInParameter(db, dbCommand, "@Value", paymentDetail.Value);
            SPAddInParameter(db, dbCommand, "@IDUser", idUser);

            // Passing the transaction used for SavePayment lets the payment and its details commit
            // or roll back together; a null transaction runs this command on its own.
            if (dbTransaction != null)
                SQLExecuteNonQuery(db, dbCommand, dbTransaction);
            else
                SQLExecuteNonQuery(db, dbCommand);
        }

        public static IDataReader GetPaymentByIDKLExecutiveTitle(int? idKLExecutiveTitle, int? IDKLCase)
        {
            return GetPaymentByIDKLExecutiveTitle(PaymentDataAccess._dbOBROTRA, idKLExecutiveTitle, IDKLCase);
        }
        public static IDataReader GetPaymentByIDKLExecutiveTitle(Database db, int? idKLExecutiveTitle, int? IDKLCase)
        {
            DbCommand dbCommand = null;

            // The title id takes priority: when it has a value, only
            // spPaymentGetByIDKLExecutiveTitle is used and IDKLCase is ignored.
            if (idKLExecutiveTitle != null && idKLExecutiveTitle.HasValue)
            {
                 dbCommand = db.GetStoredProcCommand("spPaymentGetByIDKLExecutiveTitle");

                // Add Parameters
                SPAddInParameter(db, dbCommand, "IDKLExecutiveTitle", idKLExecutiveTitle);

            }
            else if (IDKLCase != null && IDKLCase.HasValue)
            {
                // Reached only when the title id is null, so @IDKLExecutiveTitle is bound as null
                // and the lookup goes by case alone, through the same procedure that
                // GetPaymentByIDKLCaseOrIDKLExecutiveTitle calls.
                dbCommand = db.GetStoredProcCommand("spKLPaymentByIDKLCaseORIDKLExecutiveTitle");

                // Add Parameters
                SPAddInParameter(db, dbCommand, "@IDKLCase", IDKLCase);
                SPAddInParameter(db, dbCommand, "@IDKLExecutiveTitle", idKLExecutiveTitle);
            }

            // The reader goes back open to the caller, which owns it and should close or dispose
            // it after reading.
            return SQLExecuteReader(db, dbCommand);
        }

        public static IDataReader GetInstalmentsByIDKLPayment(int idKLPayment)
        {
            return GetInstalmentsByIDKLPayment(PaymentDataAccess._dbOBROTRA, idKLPayment);
        }
        public static IDataReader GetInstalmentsByIDKLPayment(Database db, int idKLPayment)
        {
            // Reads the details of one payment by its id; the caller owns the returned reader.
            DbCommand dbCommand = db.GetStoredProcCommand("spPaymentDetailGetByIDKLPayment");

            // Add Parameters
            SPAddInParameter(db, dbCommand, "IDKLPayment", idKLPayment);

            return SQLExecuteReader(db, dbCommand);
        }

        public static IDataReader GetPaymentByIDKLCaseOrIDKLExecutiveTitle(int? IDKLCase, int? IDKLExecutiveTitle)
        {
            return GetPaymentByIDKLCaseOrIDKLExecutiveTitle(PaymentDataAccess._dbOBROTRA, IDKLCase, IDKLExecutiveTitle);
        }

        public static IDataReader GetPaymentByIDKLCaseOrIDKLExecutiveTitle(Database db, int? IDKLCase, int? IDKLExecutiveTitle)
        {
            // Both ids are bound as given, null included, so which of them narrows the result is
            // up to the procedure.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLPaymentByIDKLCaseORIDKLExecutiveTitle");

            // Add Parameters
            SPAddInParameter(db, dbCommand, "@IDKLCase", IDKLCase);
            SPAddInParameter(db, dbCommand, "@IDKLExecutiveTitle", IDKLExecutiveTitle);

            return SQLExecuteReader(db, dbCommand);
        }

        public static DataSet GetPaymentDetailByIDKLCaseOrIDKLExecutiveTitle(int? IDKLCase, int? IDKLExecutiveTitle)
        {
            return GetPaymentDetailByIDKLCaseOrIDKLExecutiveTitle(PaymentDataAccess._dbOBROTRA, IDKLCase, IDKLExecutiveTitle);
        }
        public static DataSet GetPaymentDetailByIDKLCaseOrIDKLExecutiveTitle(Database db, int? IDKLCase, int? IDKLExecutiveTitle)
        {
            // Takes the same two ids as GetPaymentByIDKLCaseOrIDKLExecutiveTitle, but calls the
            // detail procedure and returns a DataSet instead of a reader, so the caller has no
            // open reader to close.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLPaymentDetailByIDKLCaseORIDKLExecutiveTitle");

            // Add Parameters
            SPAddInParameter(db, dbCommand, "@IDKLCase", IDKLCase);
            SPAddInParameter(db, dbCommand, "@IDKLExecutiveTitle", IDKLExecutiveTitle);

            return SQLExecuteDataSet(db, dbCommand);
        }

        public static IDataReader GetPaymentByID(int idKLPayment)
        {
            return GetPaymentByID(PaymentDataAccess._dbOBROTRA, idKLPayment);
        }

        public static IDataReader GetPaymentByID(Database db, int idKLPayment)
        {
            // Looks up one payment by its id; the caller owns the returned reader.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLPaymentGetByID");
            
            // Add Parameters
            SPAddInParameter(db, dbCommand, "@IDKLPayment", idKLPayment);

            return SQLExecuteReader(db, dbCommand);
        }

        /// <summary>
        /// Has no overload that uses the shared database, and passes dbTransaction straight to the
        /// non-query with no null check, so the caller supplies both.
        /// </summary>
        public static void DeletePaymentByIDKLExecutiveTitle(Database db, DbTransaction dbTransaction, int idKLExecutiveTitle)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spKLPaymentDeleteByIDKLExecutiveTitle");

            // Add Parameters
            SPAddInParameter(db, dbCommand, "@IDKLExecutiveTitle", idKLExecutiveTitle);

            SQLExecuteNonQuery(db, dbCommand, dbTransaction);
        }

        /// <summary>
        /// inClauseIDs is passed as a single string holding the ids of the instalments to keep.
        /// It runs in the caller's transaction, or on its own when that is null.
        /// </summary>
        public static void DeleteAllPaymentDetailButThis(int idKLPayment, string inClauseIDs, DbTransaction dbTransaction)
        {
            DeleteAllPaymentDetailButThis(PaymentDataAccess._dbOBROTRA, idKLPayment, inClauseIDs, dbTransaction); 
        }
        /// <summary>
        /// Note the argument order: the payment id comes before the id string here, while
        /// DeleteAllCAPaymentInstallmentButThis takes the string first.
        /// </summary>
        public static void DeleteAllPaymentDetailButThis(Database db, int idKLPayment, string inClauseIDs, DbTransaction dbTransaction)
        {
            // The ids to keep are bound as one string and not split here, so its format must match
            // what spKLPaymentDetailDeleteAllButThis expects.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLPaymentDetailDeleteAllButThis");

            // Add Parameters
            SPAddInParameter(db, dbCommand, "@InClauseIDs", inClauseIDs);
            SPAddInParameter(db, dbCommand, "@IDKLPayment", idKLPayment);

            // A null transaction runs the command on its own, as in SavePaymentDetail.
            if (dbTransaction != null)
                SQLExecuteNonQuery(db, dbCommand, dbTransaction);
            else
                SQLExecuteNonQuery(db, dbCommand);
        }


        #endregion

        #region caseAgreementPayment

        /// <summary>
        /// Saves CAPayment Information 
        /// </summary>
        /// <param name="payment"></param>
        /// <returns>id of the new payment</returns>
        public static int InsertCaseAgreementPayment(objPayment payment)
        {
            return InsertCaseAgreementPayment(PaymentDataAccess._dbOBROTRA, payment);
        }
        /// <summary>
        /// Saves CAPayment Information 
        /// </summary>
        /// <param name="db">configuration file link</param>
        /// <param name="payment"></param>
        /// <returns>id of the new payment</returns>
        public static int InsertCaseAgreementPayment(Database db, objPayment payment)
        {
            // Unlike SavePayment, this method has no insert-or-update choice and no transaction;
            // it always calls the insert procedure.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLCaseAgreementPaymentInsert");

            // Add Parameters
            SPAddInParameter(db, dbCommand, "@IDKLCaseAgreement", payment.IDKLCaseAgreement);
            SPAddInParameter(db, dbCommand, "@IDKLCase", payment.IDKLCase);
            SPAddInParameter(db, dbCommand, "@Amount", payment.Amount);
            SPAddInParameter(db, dbCommand, "@Interest", payment.Interest);
            SPAddInParameter(db, dbCommand, "@InstallmentMonthFrequency", payment.InstallmentMonthFrequency);
            SPAddInParameter(db, dbCommand, "@FirstInstallmentDate", payment.FirstInstallmentDate);
            SPAddInParameter(db, dbCommand, "@FirstInstallmentAmmount", payment.FirstInstallmentAmmount);
            SPAddInParameter(db, dbCommand, "@LastInstallmentAmmount", payment.LastInstallmentAmmount);
            SPAddInParameter(db, dbCommand, "@MinimumInstallmentAmmount", payment.MinimumInstallmentAmmount);

            // The scalar result is returned as the new id and is not written into payment, unlike
            // SavePayment, so the caller must keep it.
            return (int)SQLExecuteScalar(db, dbCommand);
        }

        /// <summary>
        /// Updates CAPayment Information 
        /// </summary>
        /// <param name="payment"></param>
        public static void UpdateCaseAgreementPayment(objPayment payment)
        {
            UpdateCaseAgreementPayment(PaymentDataAccess._dbOBROTRA, payment);
        }
        /// <summary>
        /// Updates CAPayment Information 
        /// </summary>
        /// <param name="db">configuration file link</param>
        /// <param name="payment"></param>
        public static void UpdateCaseAgreementPayment(Database db, objPayment payment)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spKLCaseAgreementPaymentUpdate");

            // Add Parameters
            SPAddInParameter(db, dbCommand, "@IDKLCaseAgreementPayment", payment.IDKLPayment);
            SPAddInParameter(db, dbCommand, "@IDKLCaseAgreement", payment.IDKLCaseAgreement);
            SPAddInParameter(db, dbCommand, "@IDKLCase", payment.IDKLCase);
            SPAddInParameter(db, dbCommand, "@Amount", payment.Amount);
            SPAddInParameter(db, dbCommand, "@Interest", payment.Interest);
            // The frequency goes through SPAddInParameterIntAllowNull here, while the insert binds
            // it with plain SPAddInParameter.
            SPAddInParameterIntAllowNull(db, dbCommand, "@InstallmentMonthFrequency", payment.InstallmentMonthFrequency);
            SPAddInParameter(db, dbCommand, "@FirstInstallmentDate", payment.FirstInstallmentDate);
            SPAddInParameter(db, dbCommand, "@FirstInstallmentAmmount", payment.FirstInstallmentAmmount);
            SPAddInParameter(db, dbCommand, "@LastInstallmentAmmount", payment.LastInstallmentAmmount);
            SPAddInParameter(db, dbCommand, "@MinimumInstallmentAmmount", payment.MinimumInstallmentAmmount);
            
            // Takes no transaction, so this update cannot join one opened by a caller.
            SQLExecuteNonQuery(db, dbCommand);
        }

        /// <summary>
        /// Retrieves CAPayment InstallmentInformation from the database
        /// using the specified IDKLCAPayment parameter
        /// </summary>
        /// <param name="idKLCaseAgreementPayment"></param>
        /// <returns></returns>
        public static IDataReader GetAllCAPaymentInstallmentByIDKLCAPayment(int idKLCaseAgreementPayment)
        {
            return GetAllCAPaymentInstallmentByIDKLCAPayment(PaymentDataAccess._dbOBROTRA, idKLCaseAgreementPayment);
        }

        /// <summary>
        /// Retrieves CAPayment InstallmentInformation from the database
        /// using the specified IDKLCAPayment parameter
        /// </summary>
        /// <param name="db">configuration file link</param>
        /// <param name="idKLCaseAgreementPayment"></param>
        /// <returns></returns>
        public static IDataReader GetAllCAPaymentInstallmentByIDKLCAPayment(Database db, int idKLCaseAgreementPayment)
        {
            // Returns all installments of one case agreement payment; the caller owns the reader.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLCaseAgreementPaymentInstallmentGetAllByPayment");

            // Add Parameters
            SPAddInParameter(db, dbCommand, "@IDKLCaseAgreementPayment", idKLCaseAgreementPayment);

            return SQLExecuteReader(db, dbCommand);
        }

        public static IDataReader GetPaidValuesByCase(int idKLCase)
        {
            return GetPaidValuesByCase(PaymentDataAccess._dbOBROTRA, idKLCase);
        }
        public static IDataReader GetPaidValuesByCase(Database db, int idKLCase)
        {
            // Reads paid values for one case; the reader is left open for the caller to close.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLCaseAgreementPaymentPaidValuesByCase");

            // Add Parameters
            SPAddInParameter(db, dbCommand, "IDKLCase", idKLCase);

            return SQLExecuteReader(db, dbCommand);
        }

        /// <summary>
        /// Saves CAPayment InstallmentInformation
        /// </summary>
        /// <param name="objPaymentDetail"></param>
        /// <returns>id of the new installment</returns>
        public static int InsertKLCAPaymentInstallment(objPaymentDetail objPaymentDetail)
        {
            return InsertKLCAPaymentInstallment(PaymentDataAccess._dbOBROTRA, objPaymentDetail);
        }
        /// <summary>
        /// Saves CAPayment InstallmentInformation
        /// </summary>
        /// <param name="db">configuration file link</param>
        /// <param name="objPaymentDetail"></param>
        /// <returns>id of the new installment</returns>
        public static int InsertKLCAPaymentInstallment(Database db, objPaymentDetail objPaymentDetail)
        {
            // objPaymentDetail is reused for case agreement installments, and its fields are
            // renamed on the way: Value becomes @Amount, PaidValue @PaidTotal, PaidValueCapital
            // @PaidAmount, PaidValueInterest @PaidInterest and ExpirationDate @AgreedDate.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLCaseAgreementPaymentInstallmentInsert");

            // Add Parameters
            SPAddInParameter(db, dbCommand, "@IDKLCaseAgreementPayment", objPaymentDetail.IDKLPayment);
            SPAddInParameter(db, dbCommand, "@Amount", objPaymentDetail.Value);
            SPAddInParameter(db, dbCommand, "@PaidTotal", objPaymentDetail.PaidValue);
            SPAddInParameter(db, dbCommand, "@PaidAmount", objPaymentDetail.PaidValueCapital);
            SPAddInParameter(db, dbCommand, "@PaidInterest", objPaymentDetail.PaidValueInterest);
            SPAddInParameter(db, dbCommand, "@AgreedDate", objPaymentDetail.ExpirationDate);
            SPAddInParameter(db, dbCommand, "@PaymentDate", objPaymentDetail.PaymentDate);
            
            // The new installment id is returned and not written into objPaymentDetail, so callers
            // must keep it themselves.
            return (int)SQLExecuteScalar(db, dbCommand);
        }

        /// <summary>
        /// Updates CAPayment InstallmentInformation
        /// </summary>
        /// <param name="objPaymentDetail"></param>
        public static void UpdateKLCAPaymentInstallment(objPaymentDetail objPaymentDetail)
        {
            UpdateKLCAPaymentInstallment(PaymentDataAccess._dbOBROTRA, objPaymentDetail);
        }
        /// <summary>
        /// Updates CAPayment InstallmentInformation
        /// </summary>
        /// <param name="db">configuration file link</param>
        /// <param name="objPaymentDetail"></param>
        public static void UpdateKLCAPaymentInstallment(Database db, objPaymentDetail objPaymentDetail)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spKLCaseAgreementPaymentInstallmentUpdate");

            // Add Parameters   
            SPAddInParameter(db, dbCommand, "@IDKLCaseAgreementPaymentInstallment", objPaymentDetail.IDKLPaymentDetail);
            SPAddInParameter(db, dbCommand, "@IDKLCaseAgreementPayment", objPaymentDetail.IDKLPayment);
            SPAddInParameter(db, dbCommand, "@Amount", objPaymentDetail.Value);
            SPAddInParameter(db, dbCommand, "@PaidTotal", objPaymentDetail.PaidValue);
            SPAddInParameter(db, dbCommand, "@PaidAmount", objPaymentDetail.PaidValueCapital);
            SPAddInParameter(db, dbCommand, "@PaidInterest", objPaymentDetail.PaidValueInterest);
            SPAddInParameter(db, dbCommand, "@AgreedDate", objPaymentDetail.ExpirationDate);
            SPAddInParameter(db, dbCommand, "@PaymentDate", objPaymentDetail.PaymentDate);
            
            SQLExecuteNonQuery(db, dbCommand);
        }

        /// <summary>
        /// Deletes all the installments of a payment but the given ones
        /// </summary>
        /// <param name="inClauseIDs">ids of the installments to keep</param>
        /// <param name="idKLCAPayment"></param>
        public static void DeleteAllCAPaymentInstallmentButThis(string inClauseIDs, int idKLCAPayment)
        {
            DeleteAllCAPaymentInstallmentButThis(PaymentDataAccess._dbOBROTRA, inClauseIDs, idKLCAPayment);
        }

        /// <summary>
        /// Deletes all the installments of a payment but the given ones
        /// </summary>
        /// <param name="db">configuration file link</param>
        /// <param name="inClauseIDs">ids of the installments to keep</param>
        /// <param name="idKLCAPayment"></param>
        public static void DeleteAllCAPaymentInstallmentButThis(Database db, string inClauseIDs, int idKLCAPayment)
        {
            // The method takes the id string first, but binds the payment id first; the string is
            // passed whole, so its layout is set by the procedure, and no transaction is used.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLCAPaymentInstallmentDeleteAllButThis");

            // Add Parameters
            SPAddInParameter(db, dbCommand, "@IDKLCAPayment", idKLCAPayment);
            SPAddInParameter(db, dbCommand, "@InClauseIDs", inClauseIDs);

            SQLExecuteNonQuery(db, dbCommand);
        }



        public static void DeleteCaseAgreementPaymentByIDKLCaseAgreement(int idKLCaseAgreement)
        {
            DeleteCaseAgreementPaymentByIDKLCaseAgreement(PaymentDataAccess._dbOBROTRA, idKLCaseAgreement);
        }

        public static void DeleteCaseAgreementPaymentByIDKLCaseAgreement(Database db, int idKLCaseAgreement)
        {
            // Removes case agreement payments by their agreement id in one call, outside any
            // transaction; this method does not call the installment delete itself.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLCAPaymentDeleteByIDKLCaseAgreement");

            // Add Parameters
            SPAddInParameter(db, dbCommand, "@IDKLCaseAgreement", idKLCaseAgreement);

            SQLExecuteNonQuery(db, dbCommand);        
        }


        #endregion
    }
}
