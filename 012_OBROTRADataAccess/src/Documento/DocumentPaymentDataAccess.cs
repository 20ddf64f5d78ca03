/*
 * Reads and writes a document's payment rows through stored procedures, using an Enterprise
 * Library Database. Loading fills a table named DocumentPayment in a caller's DataSet for one
 * document. Deleting works on a single payment ID. Inserting and updating send the same payment
 * fields, and updating also names the payment to change. The write methods take a transaction that
 * may be null, so several changes can commit or roll back together.
 */
using System;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data; 
using System.Data.Common; 
using System.Data; 
using OBROTRA.Util;


namespace OBROTRA.DataAccess.Documento
{
    public class DocumentPaymentDataAccess: BaseDataAccess 
    {
        /// <summary>
        /// Refreshes the DocumentPayment table of ds with the payments of one document, and runs
        /// outside any transaction.
        /// </summary>
        public static void LoadPaymentDataSet(Database db, DataSet ds, int documentoID)
        {
            // Clearing first makes a repeated load replace the earlier rows instead of adding to
            // them.
            if (ds.Tables.Contains("DocumentPayment"))
            {
                ds.Tables["DocumentPayment"].Clear();
            }

            DbCommand c = db.GetStoredProcCommand("spDocumentPaymentGet");
            // The timeout comes from the shared ConnectionManager instance, so every load uses the
            // same configured limit.
            c.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            SPAddInParameter(db, c, "@DocumentoID", documentoID);

            db.LoadDataSet(c, ds, "DocumentPayment"); 
        }

        /// <summary>
        /// Removes one payment by its ID, running through the base class helper with the given
        /// transaction.
        /// </summary>
        public static void Delete(Database db, DbTransaction trans, int pagamentoID)
        {
            DbCommand c = db.GetStoredProcCommand("spDocumentPaymentDelete");

            SPAddInParameter(db, c, "@PagamentoID", pagamentoID);

            SQLExecuteNonQuery(db, c, trans);        
        }

        public static void Insert(Database db, DbTransaction trans, int DocumentoID, int TipoPagamentoID, int MoedaId, decimal CambioEur, decimal ValorMoeda, decimal ValorEur, DateTime DataEmissao, DateTime DataVencimento, string NIB, string Numero, string Obs, int BancoId, int DocumentoCreditoID)
        {

            DbCommand c = db.GetStoredProcCommand("spDocumentPaymentInsert");

            SPAddInParameter(db, c, "@DocumentoID", DocumentoID);
            // Foreign-key fields go through the IntFK variant, unlike the amounts, dates and text
            // fields.
            SPAddInParameterIntFK(db, c, "@TipoPagamentoID", TipoPagamentoID);
            SPAddInParameterIntFK(db, c, "@MoedaId", MoedaId);
            SPAddInParameter(db, c, "@CambioEur", CambioEur);
            SPAddInParameter(db, c, "@ValorMoeda", ValorMoeda);
            SPAddInParameter(db, c, "@ValorEur", ValorEur);
            SPAddInParameter(db, c, "@DataEmissao", DataEmissao);
            SPAddInParameter(db, c, "@DataVencimento", DataVencimento);
            SPAddInParameter(db, c, "@NIB", NIB);
            SPAddInParameter(db, c, "@Numero", Numero);
            SPAddInParameter(db, c, "@Obs", Obs);
            SPAddInParameterIntFK(db, c, "@BancoId", BancoId);
            SPAddInParameterIntFK(db, c, "@DocumentoCreditoID", DocumentoCreditoID);

            // With a transaction the insert joins the caller's other work; with null it runs on
            // its own.
            if (trans != null)
                db.ExecuteNonQuery(c, trans);
            else
                db.ExecuteNonQuery(c);

        }

        /// <summary>
        /// Takes the same fields as Insert plus PagamentoID, which selects the payment row to
        /// overwrite.
        /// </summary>
        public static void Update(Database db, DbTransaction trans, int PagamentoID, int DocumentoID, int TipoPagamentoID, int MoedaId, decimal CambioEur, decimal ValorMoeda, decimal ValorEur, DateTime DataEmissao, DateTime DataVencimento, string NIB, string Numero, string Obs, int BancoId, int DocumentoCreditoID)
        {

            DbCommand c = db.GetStoredProcCommand("spDocumentPaymentUpdate");
            
            SPAddInParameter(db, c, "@PagamentoId", PagamentoID);
            SPAddInParameter(db, c, "@DocumentoID", DocumentoID);
            SPAddInParameterIntFK(db, c, "@TipoPagamentoID", TipoPagamentoID);
            SPAddInParameterIntFK(db, c, "@MoedaId", MoedaId);
            SPAddInParameter(db, c, "@CambioEur", CambioEur);
            SPAddInParameter(db, c, "@ValorMoeda", ValorMoeda);
            SPAddInParameter(db, c, "@ValorEur", ValorEur);
            SPAddInParameter(db, c, "@DataEmissao", DataEmissao);
            SPAddInParameter(db, c, "@DataVencimento", DataVencimento);
            SPAddInParameter(db, c, "@NIB", NIB);
            SPAddInParameter(db, c, "@Numero", Numero);
            SPAddInParameter(db, c, "@Obs", Obs);
            SPAddInParameterIntFK(db, c, "@BancoId", BancoId);
            SPAddInParameterIntFK(db, c, "@DocumentoCreditoID", DocumentoCreditoID);

            // Uses the same transaction choice as Insert.
            if (trans != null)
                db.ExecuteNonQuery(c, trans);
            else
                db.ExecuteNonQuery(c);

        }
    }
}
