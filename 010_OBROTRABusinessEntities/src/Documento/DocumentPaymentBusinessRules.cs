/*
 * Loads, inserts, updates and deletes the payment rows of a document for two typed data sets,
 * DSDocument and DSDocumento, with a parallel overload for each. Load methods find a document id
 * and hand off to DocumentPaymentDataAccess, using the KG database unless one is given. The
 * InTrans methods walk the data set's added, modified and deleted payment rows, fill null fields
 * through ValidateDocPayment, and write each row inside a transaction taken from ConnectionManager
 * or from the Documento record. The DSDocument variants invert CambioEur before writing. The
 * DSDocumento validation instead recomputes ValorMoeda from ValorEur and CambioEur.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.DataAccess.Documento;
using OBROTRA.BusinessObjects.Document;
using System.Collections.Generic;
using OBROTRA.Util;
using Enums = OBROTRA.Util.Enums;

namespace OBROTRA.BusinessEntities.Documento
{
    public class DocumentPaymentBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Static field initialised once for the type and shared by every overload that takes no
        /// Database argument.
        /// </summary>
        private static Database dbKG = ConnectionManager.GetInstance().GetDatabase(Enums.EnumConnection.KG);

        public static void LoadPaymentDataSet(ref DSDocument tds, int documentoID)
        {
            LoadPaymentDataSet(dbKG, ref tds, documentoID);
        }
        public static void LoadPaymentDataSet(ref DSDocument tds)
        {
            // -1 is passed on as the document id when the data set has no document lines.
            // Otherwise the id comes from the first line row only.
            int documentoID = -1;

            if (tds.DocumentLine.Rows.Count > 0)
            {
                DSDocument.DocumentLineRow dlr = (DSDocument.DocumentLineRow)tds.DocumentLine.Rows[0];
                documentoID = dlr.DocumentoID;
            }

            LoadPaymentDataSet(dbKG, ref tds, documentoID);
        }

        public static void LoadPaymentDataSet(Database db, ref DSDocument tds, int documentoID)
        {
            DocumentPaymentDataAccess.LoadPaymentDataSet(db, tds, documentoID);
        }


        public static void CarregaPagamentos(ref DSDocumento tds)
        {
            // Same as the DSDocument overload: -1 when DocumentoLinha is empty, else the first
            // line's DocumentoID.
            int tdsDocumentoID = -1;
            
            if (tds.DocumentoLinha.Rows.Count > 0)
            {
                DSDocumento.DocumentoLinhaRow dlr = (DSDocumento.DocumentoLinhaRow)tds.DocumentoLinha.Rows[0];
                tdsDocumentoID = dlr.DocumentoID;
            }

            CarregaPagamentos(dbKG, ref tds, tdsDocumentoID);
        }
        
        public static void CarregaPagamentos(ref DSDocumento tds, int documentoID)
        {
            CarregaPagamentos(dbKG, ref tds, documentoID);
        }

        public static void CarregaPagamentos(Database db, ref DSDocumento tds, int documentoID)
        {
            DocumentPaymentDataAccess.LoadPaymentDataSet(db, tds, documentoID);
        }

        public static void Insert(List<objDocumentPayment> lstDocumentPayment)
        {
            // Each item is inserted with ConnectionManager's current transaction. No validation or
            // rate inversion happens here, so values are written as supplied.
            lstDocumentPayment.ForEach(item => DocumentPaymentDataAccess.Insert(dbKG, ConnectionManager.GetInstance().Transaction,
                item.DocumentoID, item.TipoPagamentoID, item.MoedaId, item.CambioEur, item.ValorMoeda, item.ValorEur, item.DataEmissao, item.DataVencimento,
                item.NIB, item.Numero, item.Obs, item.BancoId, item.DocumentoCreditoID)
            );
        }

        public static void InsertInTrans(ref Documento registo,  ref DSDocument tds)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            Database db = cm.GetDatabase(OBROTRA.Util.Enums.EnumConnection.KG);

            // GetChanges returns a copy holding only the added rows, or null when there are none.
            // The DocumentoID and rate set below change that copy, not the rows in tds.
            DSDocument.DocumentPaymentDataTable dt = (DSDocument.DocumentPaymentDataTable)tds.DocumentPayment.GetChanges(DataRowState.Added);
            if (dt != null)
            {
                foreach (DSDocument.DocumentPaymentRow row in dt)
                {
                    ValidateDocPayment(row);

                    row.DocumentoID = registo.IDDocumento;

                    // Stores the reciprocal of the rate: 4 becomes 0.25. Zero and negative rates
                    // are left as they are, so there is no division by zero.
                    if (row.CambioEur > 0) {
                        row.CambioEur = 1 / row.CambioEur;
                    }

                    // Uses the KG database and ConnectionManager's transaction. UpdateInTrans
                    // instead writes through the record's connection name and TransLock.
                    DocumentPaymentDataAccess.Insert(db, cm.Transaction,
                        row.DocumentoID, row.TipoPagamentoID, row.MoedaID, row.CambioEur, row.ValorMoeda, row.ValorEur, row.DataEmissao, row.DataVencimento,
                        row.NIB, row.Numero, row.Obs, row.BancoID, row.DocumentoCreditoID);
                }
            }
        }
        public static void InsertInTrans(ref Documento registo, ref DSDocumento tds)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            Database db = cm.GetDatabase(OBROTRA.Util.Enums.EnumConnection.KG);

            DSDocumento.DocumentPaymentDataTable dt = (DSDocumento.DocumentPaymentDataTable)tds.DocumentPayment.GetChanges(DataRowState.Added);
            if (dt != null)
            {
                foreach (DSDocumento.DocumentPaymentRow row in dt)
                {
                    ValidateDocPayment(row);

                    // Unlike the DSDocument variant, the rate is not inverted. ValidateDocPayment
                    // has already aligned ValorMoeda with ValorEur times CambioEur.
                    row.DocumentoID = registo.IDDocumento;

                    DocumentPaymentDataAccess.Insert(db, cm.Transaction, 
                        row.DocumentoID, row.TipoPagamentoID, row.MoedaID, row.CambioEur, row.ValorMoeda, row.ValorEur, row.DataEmissao, row.DataVencimento,
                        row.NIB, row.Numero, row.Obs, row.BancoID, row.DocumentoCreditoID);
                }
            }
        }

        public static void UpdateInTrans(ref Documento registo, ref DSDocument tds)
        {
            // Rows are processed in a fixed order: added rows are inserted, modified rows are
            // updated, then deleted rows are removed. All use the record's connection and
            // TransLock.
            ConnectionManager cm = ConnectionManager.GetInstance();
            
            DSDocument.DocumentPaymentDataTable dt = (DSDocument.DocumentPaymentDataTable)tds.DocumentPayment.GetChanges(DataRowState.Added);
            if (dt != null)
            {
                foreach (DSDocument.DocumentPaymentRow row in dt)
                {
                    ValidateDocPayment(row);

                    // Only new rows are tied to the record's id. Modified rows keep their existing
                    // DocumentoID.
                    row.DocumentoID = registo.IDDocumento;

                    if (row.CambioEur > 0)
                    {
                        row.CambioEur = 1 / row.CambioEur;
                    }

                    DocumentPaymentDataAccess.Insert(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock,
                        row.DocumentoID, row.TipoPagamentoID, row.MoedaID, row.CambioEur, row.ValorMoeda, row.ValorEur, row.DataEmissao, row.DataVencimento,
                        row.NIB, row.Numero, row.Obs, row.BancoID, row.DocumentoCreditoID);
                }
            }

            // Modified rows are inverted again before the update. A rate read back from the
            // database must therefore be in the form the edit expects.
            dt = (DSDocument.DocumentPaymentDataTable)tds.DocumentPayment.GetChanges(DataRowState.Modified);
            if (dt != null)
            {
                foreach (DSDocument.DocumentPaymentRow row in dt)
                {
                    ValidateDocPayment(row);

                    if (row.CambioEur > 0)
                    {
                        row.CambioEur = 1 / row.CambioEur;
                    }

                    DocumentPaymentDataAccess.Update(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock,
                        row.PagamentoID, row.DocumentoID, row.TipoPagamentoID, row.MoedaID, row.CambioEur, row.ValorMoeda, row.ValorEur, row.DataEmissao, row.DataVencimento,
                        row.NIB, row.Numero, row.Obs, row.BancoID, row.DocumentoCreditoID);
                }
            }

            // Deleted rows expose only their original values. Reading a column without
            // DataRowVersion.Original throws DeletedRowInaccessibleException.
            dt = (DSDocument.DocumentPaymentDataTable)tds.DocumentPayment.GetChanges(DataRowState.Deleted);
            if (dt != null)
            {
                foreach (DSDocument.DocumentPaymentRow row in dt)
                {
                    // The key is taken as the original PagamentoID value, turned into text and
                    // parsed back to an integer.
                    DocumentPaymentDataAccess.Delete(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock, int.Parse(row["PagamentoID", DataRowVersion.Original].ToString()));
                }
            }
        }
        public static void UpdateInTrans(ref Documento registo, ref DSDocumento tds)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();

            DSDocumento.DocumentPaymentDataTable dt = (DSDocumento.DocumentPaymentDataTable)tds.DocumentPayment.GetChanges(DataRowState.Added);
            if (dt != null)
            {
                foreach (DSDocumento.DocumentPaymentRow row in dt)
                {
                    ValidateDocPayment(row);

                    row.DocumentoID = registo.IDDocumento;

                    DocumentPaymentDataAccess.Insert(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock,
                        row.DocumentoID, row.TipoPagamentoID, row.MoedaID, row.CambioEur, row.ValorMoeda, row.ValorEur, row.DataEmissao, row.DataVencimento,
                        row.NIB, row.Numero, row.Obs, row.BancoID, row.DocumentoCreditoID);
                }
            }

            dt = (DSDocumento.DocumentPaymentDataTable)tds.DocumentPayment.GetChanges(DataRowState.Modified);
            if (dt != null)
            {
                foreach (DSDocumento.DocumentPaymentRow row in dt)
                {
                    ValidateDocPayment(row);

                    DocumentPaymentDataAccess.Update(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock,
                        row.PagamentoID, row.DocumentoID, row.TipoPagamentoID, row.MoedaID, row.CambioEur, row.ValorMoeda, row.ValorEur, row.DataEmissao, row.DataVencimento,
                        row.NIB, row.Numero, row.Obs, row.BancoID, row.DocumentoCreditoID);
                }
            }

            dt = (DSDocumento.DocumentPaymentDataTable)tds.DocumentPayment.GetChanges(DataRowState.Deleted);
            if (dt != null)
            {
                foreach (DSDocumento.DocumentPaymentRow row in dt)
                {
                    DocumentPaymentDataAccess.Delete(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock, int.Parse(row["PagamentoID", DataRowVersion.Original].ToString()));
                }
            }
        }

        /// <summary>
        /// Deletes one payment. When the record carries TransLock, ConnectionManager takes over the
        /// record's connection and transaction, so the delete runs inside it and is committed here.
        /// Otherwise it runs under whatever transaction ConnectionManager already holds, and
        /// nothing is committed.
        /// </summary>
        public static void Delete(ref Documento registo, int pagamentoID)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            try
            {
                if (registo.TransLock != null)
                {
                    cm.Connection = registo.ConnLock;
                    cm.Transaction = registo.TransLock;
                }

                string connectionName = registo.ConnectionName.ToString();
                Database db;

                // An empty connection name falls back to ConnectionManager's default database
                // instance.
                if (!string.IsNullOrEmpty(connectionName))
                    db = cm.GetDatabase(registo.ConnectionName);
                else
                    db = cm.DBInstance();

                DocumentPaymentDataAccess.Delete(db, cm.Transaction, pagamentoID);

                if (registo.TransLock != null)
                {
                    cm.CommitTransaction();
                    
                }
            }
            catch
            {
                // Rollback and clearing of the connection and transaction happen only when a
                // transaction was taken from the record. The bare throw rethrows the original
                // exception.
                if (registo.TransLock != null)
                {
                    cm.RollBackTransaction();
                    cm.Transaction = null;
                    cm.Connection = null;
                }

                throw;
            }
        }

        #region Private functions

        /// <summary>
        /// Replaces nulls in optional columns with DateTime.MinValue and -1. This lets the typed
        /// row properties read by the insert and update calls return values instead of throwing
        /// StrongTypingException.
        /// </summary>
        private static void ValidateDocPayment(DSDocument.DocumentPaymentRow row)
        {
            //valida campos que estão nullable
            if (row.IsDataVencimentoNull())
            {
                row.DataVencimento = DateTime.MinValue;
            }
            if (row.IsBancoIDNull())
            {
                row.BancoID = -1;
            }
            if (row.IsDocumentoCreditoIDNull())
            {
                row.DocumentoCreditoID = -1;
            }
        }
        private static void ValidateDocPayment(DSDocumento.DocumentPaymentRow row)
        {
            //valida campos que estão nullable
            if (row.IsDataVencimentoNull())
            {
                row.DataVencimento = DateTime.MinValue;
            }
            if (row.IsBancoIDNull())
            {
                row.BancoID = -1;
            }
            if (row.IsDocumentoCreditoIDNull())
            {
                row.DocumentoCreditoID = -1;
            }


            // Forces ValorMoeda to equal ValorEur times CambioEur before the row is written. For
            // example, ValorEur 100 at rate 1.1 gives ValorMoeda 110, whatever the row held
            // before.
            if (row.ValorMoeda != row.ValorEur * row.CambioEur)
            {
                row.ValorMoeda = row.ValorEur * row.CambioEur;
            }
        }

        #endregion
    }
}
