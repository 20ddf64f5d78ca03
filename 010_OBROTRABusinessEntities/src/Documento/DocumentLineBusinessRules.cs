/*
 * Maps document lines between the database reached through the KG connection and two in-memory
 * shapes: objDocumentLine objects and rows of the typed DSDocument dataset. Readers from
 * DocumentoLinhaDataAccess are copied column by column into those shapes, and inserts, updates and
 * deletes go back through the same data-access class. The batch methods that take a Documento open
 * or reuse a connection and a RepeatableRead transaction stored on that Documento. They apply
 * added rows, then modified rows, then deleted rows, and leave the commit to the caller.
 * Settlement-note and credit-note variants write paired debit and credit lines instead of plain
 * lines, and ValidateDocLine replaces null columns with defaults before writes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using Enums = OBROTRA.Util.Enums;
using System.Data.Common;

namespace OBROTRA.BusinessEntities.Documento
{
    public class DocumentLineBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Resolved once, when the class is first used, and shared by every overload that takes no
        /// Database argument. All those calls go to the KG connection whatever ConnectionName a
        /// Documento carries.
        /// </summary>
        private static Database dbKG = ConnectionManager.GetInstance().GetDatabase(Enums.EnumConnection.KG);

        /// <summary>
        /// Empty constructor; every member of the class is static, so instances carry no state.
        /// </summary>
        public DocumentLineBusinessRules()
        {
        }

        /// <summary>
        /// Retorna objecto com dados da linha
        /// </summary>
        /// <param name="idDocumentLine">identificador da linha do documento</param>
        /// <returns></returns>
        public static OBROTRA.BusinessObjects.Document.objDocumentLine GetLine(int idDocumentLine)
        {
            // Created before reading, so an id that matches nothing still returns an object: when
            // the reader yields no rows, the caller gets an objDocumentLine whose properties keep
            // their defaults rather than null.
            OBROTRA.BusinessObjects.Document.objDocumentLine documentLine = new OBROTRA.BusinessObjects.Document.objDocumentLine();

            using (IDataReader dr = OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.Get(dbKG, idDocumentLine))
             {
                 // Each row overwrites the same object, so if the reader returned several rows the
                 // last row's values are the ones kept. A column that is null in that row leaves
                 // whatever value was there before.
                 while (dr.Read())
                 {
                     // Every column is tested with IsDBNull before its typed getter, because
                     // GetInt32, GetString and GetDecimal throw on a database null; a null column
                     // simply leaves the property unassigned.
                     if (!dr.IsDBNull(dr.GetOrdinal("DocumentoLinhaID")))
                     {
                         documentLine.DocumentoLinhaID = dr.GetInt32(dr.GetOrdinal("DocumentoLinhaID"));
                     }

                     if (!dr.IsDBNull(dr.GetOrdinal("DocumentoID")))
                     {
                         documentLine.DocumentoID = dr.GetInt32(dr.GetOrdinal("DocumentoID"));
                     }

                     if (!dr.IsDBNull(dr.GetOrdinal("NumeroLinha")))
                     {
                         documentLine.NumeroLinha = dr.GetInt32(dr.GetOrdinal("NumeroLinha"));
                     }

                     if (!dr.IsDBNull(dr.GetOrdinal("ProdID")))
                     {
                         documentLine.ProdID = dr.GetInt32(dr.GetOrdinal("ProdID"));
                     }

                     if (!dr.IsDBNull(dr.GetOrdinal("Referencia")))
                     {
                         documentLine.Referencia = dr.GetString(dr.GetOrdinal("Referencia"));
                     }

                     if (!dr.IsDBNull(dr.GetOrdinal("Descricao")))
                     {
                         documentLine.Descricao = dr.GetString(dr.GetOrdinal("Descricao"));
                     }

                     if (!dr.IsDBNull(dr.GetOrdinal("UnidadeID")))
                     {
                         documentLine.UnidadeID = dr.GetInt32(dr.GetOrdinal("UnidadeID"));
                     }

                     if (!dr.IsDBNull(dr.GetOrdinal("Quantidade")))
                     {
                         // Quantity and the other floating-point columns go through the base-class
                         // GetDRDouble helper by column name, while integer, text and money
                         // columns use the reader's typed getters directly.
                         documentLine.Quantidade = BaseBusinessRules.GetDRDouble(dr, "Quantidade");
                     }

                     if (!dr.IsDBNull(dr.GetOrdinal("Panterior")))
                     {
                         documentLine.Panterior = BaseBusinessRules.GetDRDouble(dr, "Panterior");
                     }

                     if (!dr.IsDBNull(dr.GetOrdinal("MoedaId")))
                     {
                         documentLine.MoedaId = dr.GetInt32(dr.GetOrdinal("MoedaId"));
                     }

                     if (!dr.IsDBNull(dr.GetOrdinal("PrVendaMoeda")))
                     {
                         // The currency price, the euro price and the exchange rate are read as
                         // decimal, whereas quantity, discount, VAT rate and boxes are read as
                         // double; the property types must match these getters or the assignment
                         // fails.
                         documentLine.PrVendaMoeda = dr.GetDecimal(dr.GetOrdinal("PrVendaMoeda"));
                     }

                     if (!dr.IsDBNull(dr.GetOrdinal("PrVendaEur")))
                     {
                         documentLine.PrVendaEur = dr.GetDecimal(dr.GetOrdinal("PrVendaEur"));
                     }

                     if (!dr.IsDBNull(dr.GetOrdinal("CambioEur")))
                     {
                         documentLine.CambioEur = dr.GetDecimal(dr.GetOrdinal("CambioEur"));
                     }
                     
                     if (!dr.IsDBNull(dr.GetOrdinal("Desconto")))
                     {
                         documentLine.Desconto = BaseBusinessRules.GetDRDouble(dr, "Desconto");
                     }

                     if (!dr.IsDBNull(dr.GetOrdinal("IvaID")))
                     {
                         documentLine.IvaID = dr.GetInt32(dr.GetOrdinal("IvaID"));
                     }

                     if (!dr.IsDBNull(dr.GetOrdinal("IvaTaxa")))
                     {
                         documentLine.IvaTaxa = BaseBusinessRules.GetDRDouble(dr, "IvaTaxa");
                     }

                     if (!dr.IsDBNull(dr.GetOrdinal("IvaIncluido")))
                     {
                         documentLine.IvaIncluido = dr.GetInt32(dr.GetOrdinal("IvaIncluido"));
                     }

                     if (!dr.IsDBNull(dr.GetOrdinal("ProdVasilhameID")))
                     {
                         documentLine.ProdVasilhameID = dr.GetInt32(dr.GetOrdinal("ProdVasilhameID"));
                     }

                     if (!dr.IsDBNull(dr.GetOrdinal("ProdVasilhameNome")))
                     {
                         documentLine.ProdVasilhameNome = dr.GetString(dr.GetOrdinal("ProdVasilhameNome"));
                     }

                     if (!dr.IsDBNull(dr.GetOrdinal("ProdVasReferencia")))
                     {
                         documentLine.ProdVasReferencia = dr.GetString(dr.GetOrdinal("ProdVasReferencia"));
                     }

                     if (!dr.IsDBNull(dr.GetOrdinal("Caixas")))
                     {
                         documentLine.Caixas = BaseBusinessRules.GetDRDouble(dr, "Caixas");
                     }

                     if (!dr.IsDBNull(dr.GetOrdinal("Composto")))
                     {
                         // Composto goes through GetDRBoolean instead of the reader's GetBoolean,
                         // leaving the conversion of the stored value to the base class.
                         documentLine.Composto = BaseBusinessRules.GetDRBoolean(dr, "Composto");
                     }

                     if (!dr.IsDBNull(dr.GetOrdinal("LoteID")))
                     {
                         documentLine.LoteID = dr.GetInt32(dr.GetOrdinal("LoteID"));
                     }

                     if (!dr.IsDBNull(dr.GetOrdinal("LoteReferencia")))
                     {
                         documentLine.LoteReferencia = dr.GetString(dr.GetOrdinal("LoteReferencia"));
                     }

                     if (!dr.IsDBNull(dr.GetOrdinal("DossierID")))
                     {
                         documentLine.DossierID = dr.GetInt32(dr.GetOrdinal("DossierID"));
                     }

                     // DocumentoAnteriorID and LinhaAnteriorID are not read here, unlike in Get
                     // below, so objects returned by this method keep default values for those two
                     // properties.
                     if (!dr.IsDBNull(dr.GetOrdinal("KLRegistoID")))
                     {
                         documentLine.KLRegistoID = dr.GetInt32(dr.GetOrdinal("KLRegistoID"));
                     }
                 }
             }
             
             
             return documentLine;
        }

        /// <summary>
        /// Preenche lista de linhas do documento
        /// </summary>
        /// <param name="idDocument">Id do documento</param>
        /// <returns></returns>
        public static List<OBROTRA.BusinessObjects.Document.objDocumentLine> GetLines(int idDocument)
        {
            // Returned even when the reader is empty, so a document with no lines gives an empty
            // list rather than null.
            List<OBROTRA.BusinessObjects.Document.objDocumentLine> listaLinhas = new List<OBROTRA.BusinessObjects.Document.objDocumentLine>();
            OBROTRA.BusinessObjects.Document.objDocumentLine documentLine;

            using (IDataReader dr = OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.GetLineByIDDocument(dbKG,idDocument))
            {
                while (dr.Read())
                {
                    // A new object for each row is required: reusing one instance would add the
                    // same reference repeatedly, and every list entry would show the last row.
                    documentLine = new OBROTRA.BusinessObjects.Document.objDocumentLine();

                    // The column mapping is the same null-guarded one as in GetLine. When a column
                    // is added, both methods need the change because they read identical column
                    // names from different queries.
                    if (!dr.IsDBNull(dr.GetOrdinal("DocumentoLinhaID")))
                    {
                        documentLine.DocumentoLinhaID = dr.GetInt32(dr.GetOrdinal("DocumentoLinhaID"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("DocumentoID")))
                    {
                        documentLine.DocumentoID = dr.GetInt32(dr.GetOrdinal("DocumentoID"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("NumeroLinha")))
                    {
                        documentLine.NumeroLinha = dr.GetInt32(dr.GetOrdinal("NumeroLinha"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("ProdID")))
                    {
                        documentLine.ProdID = dr.GetInt32(dr.GetOrdinal("ProdID"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("Referencia")))
                    {
                        documentLine.Referencia = dr.GetString(dr.GetOrdinal("Referencia"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("Descricao")))
                    {
                        documentLine.Descricao = dr.GetString(dr.GetOrdinal("Descricao"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("UnidadeID")))
                    {
                        documentLine.UnidadeID = dr.GetInt32(dr.GetOrdinal("UnidadeID"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("Quantidade")))
                    {
                        documentLine.Quantidade = BaseBusinessRules.GetDRDouble(dr, "Quantidade");
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("Panterior")))
                    {
                        documentLine.Panterior = BaseBusinessRules.GetDRDouble(dr, "Panterior");
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("MoedaId")))
                    {
                        documentLine.MoedaId = dr.GetInt32(dr.GetOrdinal("MoedaId"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("PrVendaMoeda")))
                    {
                        documentLine.PrVendaMoeda = dr.GetDecimal(dr.GetOrdinal("PrVendaMoeda"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("PrVendaEur")))
                    {
                        documentLine.PrVendaEur = dr.GetDecimal(dr.GetOrdinal("PrVendaEur"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("CambioEur")))
                    {
                        documentLine.CambioEur = dr.GetDecimal(dr.GetOrdinal("CambioEur"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("Desconto")))
                    {
                        documentLine.Desconto = BaseBusinessRules.GetDRDouble(dr, "Desconto");
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("IvaID")))
                    {
                        documentLine.IvaID = dr.GetInt32(dr.GetOrdinal("IvaID"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("IvaTaxa")))
                    {
                        documentLine.IvaTaxa = BaseBusinessRules.GetDRDouble(dr, "IvaTaxa");
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("IvaIncluido")))
                    {
                        documentLine.IvaIncluido = dr.GetInt32(dr.GetOrdinal("IvaIncluido"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("ProdVasilhameID")))
                    {
                        documentLine.ProdVasilhameID = dr.GetInt32(dr.GetOrdinal("ProdVasilhameID"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("ProdVasilhameNome")))
                    {
                        documentLine.ProdVasilhameNome = dr.GetString(dr.GetOrdinal("ProdVasilhameNome"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("ProdVasReferencia")))
                    {
                        documentLine.ProdVasReferencia = dr.GetString(dr.GetOrdinal("ProdVasReferencia"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("Caixas")))
                    {
                        documentLine.Caixas = BaseBusinessRules.GetDRDouble(dr, "Caixas");
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("Composto")))
                    {
                        documentLine.Composto = BaseBusinessRules.GetDRBoolean(dr, "Composto");
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("LoteID")))
                    {
                        documentLine.LoteID = dr.GetInt32(dr.GetOrdinal("LoteID"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("LoteReferencia")))
                    {
                        documentLine.LoteReferencia = dr.GetString(dr.GetOrdinal("LoteReferencia"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("DossierID")))
                    {
                        documentLine.DossierID = dr.GetInt32(dr.GetOrdinal("DossierID"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("KLRegistoID")))
                    {
                        documentLine.KLRegistoID = dr.GetInt32(dr.GetOrdinal("KLRegistoID"));
                    }

                    // Lines are added in the order the reader returns them; this method does no
                    // sorting by NumeroLinha.
                    listaLinhas.Add(documentLine);                    
                }
            }
           
            return listaLinhas;
        }

        /// <summary>
        /// Loads all lines of a document through the generic loader and ignores the document type.
        /// The ref on ds is never reassigned; the dataset is filled in place.
        /// </summary>
        public static void Load(ref DSDocument ds, int idDocument)
        {
            OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.LoadDataSet(dbKG, (DataSet)ds, idDocument);
        }

        /// <summary>
        /// Takes both the id and the type from the Documento, so the type-based dispatch below
        /// picks the matching loader.
        /// </summary>
        public static void LoadDataSet(ref DSDocument tds, Documento documento)
        {
            LoadDataSet(dbKG, ref tds, documento.IDDocumento, documento.IDDocumentoTipo);
        }

        public static void LoadDataSet(ref DSDocument tds, Int32 documentoID, Int32 tipodocumentoID)
        {
            LoadDataSet(dbKG, ref tds, documentoID, tipodocumentoID);
        }

        /// <summary>
        /// LoadDataSet Overload
        /// It loads lines according to document type
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tds"></param>
        /// <param name="documentoID"></param>
        /// <param name="tipodocumentoID"></param>
        public static void LoadDataSet(Database db, ref DSDocument tds, Int32 documentoID, Int32 tipodocumentoID)
        {
            // Picks the loader by document type. Invoice-receipts, cash sales and receipts use the
            // receipt loader, and settlement notes and settlement credit notes use the
            // settlement-note loader. Any other type, including an id matching no enum member,
            // uses the generic line loader. Example: a type id equal to Recibo ends in
            // LoadReciboDataSet.
            if (tipodocumentoID == (int)Enums.EnumTipoDocumento.FaturaRecibo
                || tipodocumentoID == (int)Enums.EnumTipoDocumento.VendaDinheiro
                || tipodocumentoID == (int)Enums.EnumTipoDocumento.Recibo)
            {
                OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.LoadReciboDataSet(db, tds, documentoID);
            }
            else if (tipodocumentoID == (int)Enums.EnumTipoDocumento.NotaLiquidacao
                || tipodocumentoID == (int)Enums.EnumTipoDocumento.NotaLiquidacaoCredito)
            {
                OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.LoadNotaLiquidacaoDataSet(db, tds, documentoID);
            }
            else
            {
                OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.LoadDataSet(db, tds, documentoID);
            }
        }

        /// <summary>
        /// LoadDebitDocument Overload
        /// It loads lines 
        /// </summary>
        /// <param name="tds"></param>
        /// <param name="documentoID"></param>
        public static void LoadDocDebitoDataSet(ref DSDocument tds, Int32 documentoID)
        {
            // Runs the generic line loader against dbKG. Despite the debit naming, this makes the
            // same call as Load.
            OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.LoadDataSet(dbKG, tds, documentoID);
        }

        /// <summary>
        /// LoadDebitDocument Overload
        /// It loads lines 
        /// </summary>
        /// <param name="tds"></param>
        public static void LoadDocDebitoDataSet(ref DSDocument tds)
        {
            // -1 is the fallback id when the dataset holds no lines yet, so the loader is still
            // called and is asked for document -1.
            int documentID = -1;
            if (tds.DocumentLine.Rows.Count > 0)
            {
                // The document id is taken from the first line already in the table, which assumes
                // that every line in tds belongs to the same document.
                DSDocument.DocumentLineRow documentLineRow  = (DSDocument.DocumentLineRow)tds.DocumentLine.Rows[0];
                documentID=documentLineRow.DocumentoID;
            }
            OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.LoadDataSet(dbKG, tds, documentID);
        }

        /// <summary>
        /// LoadDebitDocument Overload
        /// It loads lines 
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tds"></param>
        /// <param name="documentoID"></param>
        public static void LoadDocDebitoDataSet(Database db, ref DSDocument tds, Int32 documentoID)
        {
            // Same as the dbKG overload but against a Database chosen by the caller, so the load
            // can run on another connection.
            OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.LoadDataSet(db, (DataSet)tds, documentoID);
        }

        /// <summary>
        /// LoadReceipt Overload
        /// It loads receipt lines 
        /// </summary>
        /// <param name="tds"></param>
        /// <param name="documentoID"></param>
        public static void LoadReciboDataSet(ref DSDocument tds, Int32 documentoID)
        {
            // Receipt lines read through dbKG; the type dispatch in LoadDataSet calls the same
            // data-access method for receipt-type documents.
            OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.LoadReciboDataSet(dbKG, tds, documentoID);
        }

        /// <summary>
        /// LoadReceipt Overload
        /// It loads receipt lines 
        /// </summary>
        /// <param name="tds"></param>
        public static void LoadReciboDataSet(ref DSDocument tds)
        {
            // As in LoadDocDebitoDataSet, -1 stands in for the id when tds has no lines and the
            // first line's DocumentoID is used otherwise.
            int documentID=-1;
            if (tds.DocumentLine.Rows.Count > 0)
            {
                DSDocument.DocumentLineRow documentLineRow = (DSDocument.DocumentLineRow)tds.DocumentLine.Rows[0];
                documentID = documentLineRow.DocumentoID;
            }
            OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.LoadReciboDataSet(dbKG, tds, documentID);
        }

        /// <summary>
        /// LoadReceipt Overload
        /// It loads receipt lines 
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tds"></param>
        /// <param name="documentoID"></param>
        public static void LoadReciboDataSet(Database db, ref DSDocument tds, Int32 documentoID)
        {
            OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.LoadReciboDataSet(db, (DataSet)tds, documentoID);
        }

        /// <summary>
        /// LoadNotaLiquidacao Overload
        /// It loads settlement note lines 
        /// </summary>
        /// <param name="tds"></param>
        /// <param name="documentoID"></param>
        public static void LoadNotaLiquidacaoDataSet(ref DSDocument tds, Int32 documentoID)
        {
            OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.LoadNotaLiquidacaoDataSet(dbKG, tds, documentoID);
        }

        /// <summary>
        /// LoadNotaLiquidacao Overload
        /// It loads settlement note lines 
        /// </summary>
        /// <param name="tds"></param>
        public static void LoadNotaLiquidacaoDataSet(ref DSDocument tds)
        {
            // Same first-line lookup with a -1 fallback, this time feeding the settlement-note
            // loader.
            int documentID = -1;
            if (tds.DocumentLine.Rows.Count > 0)
            {
                DSDocument.DocumentLineRow documentLineRow = (DSDocument.DocumentLineRow)tds.DocumentLine.Rows[0];
                documentID = documentLineRow.DocumentoID;
            }
            OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.LoadNotaLiquidacaoDataSet(dbKG, tds, documentID);
        }

        /// <summary>
        /// LoadNotaLiquidacao Overload
        /// It loads settlement note lines 
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tds"></param>
        /// <param name="documentoID"></param>
        public static void LoadNotaLiquidacaoDataSet(Database db, ref DSDocument tds, Int32 documentoID)
        {
            // Casts the typed dataset to DataSet for the data-access layer; the settlement rows
            // are filled into the caller's instance.
            OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.LoadNotaLiquidacaoDataSet(db, (DataSet)tds, documentoID);
        }

        /// <summary>
        /// LoadResumoIva Overload
        /// It loads the VAT summary 
        /// </summary>
        /// <param name="tds"></param>
        /// <param name="documentoID"></param>
        public static void LoadResumoIvaDataSet(ref DSDocument tds, Int32 documentoID)
        {
            // Delegates to the Database overload with dbKG, so both entry points share one call
            // path.
            LoadResumoIvaDataSet(dbKG, ref tds, documentoID);
        }

        /// <summary>
        /// LoadResumoIva Overload
        /// It loads the VAT summary 
        /// </summary>
        /// <param name="tds"></param>
        public static void LoadResumoIvaDataSet(ref DSDocument tds)
        {
            // Derives the document id from the first existing line, or -1 for an empty table,
            // before delegating with dbKG.
            int documentID = -1;
            if (tds.DocumentLine.Rows.Count > 0)
            {
                DSDocument.DocumentLineRow documentLineRow = (DSDocument.DocumentLineRow)tds.DocumentLine.Rows[0];
                documentID = documentLineRow.DocumentoID;
            }
            LoadResumoIvaDataSet(dbKG, ref tds, documentID);
        }

        /// <summary>
        /// LoadResumoIva Overload
        /// It loads the VAT summary 
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tds"></param>
        /// <param name="documentoID"></param>
        public static void LoadResumoIvaDataSet(Database db, ref DSDocument tds, Int32 documentoID)
        {
            // The VAT summary is loaded into the same DSDocument instance that holds the lines.
            OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.LoadResumoIvaDataSet(db, (DataSet)tds, documentoID);
        }

        public static void Delete(ref Documento registo, Int32 documentolinhaID)
        {
            // Deletes one line, inside the Documento's lock transaction when it has one. The
            // Documento's connection and transaction are placed on the ConnectionManager, and the
            // data-access call receives them through cm.Transaction. Without a lock transaction
            // the delete runs with whatever transaction the manager currently holds, and nothing
            // is committed here.
            ConnectionManager cm = ConnectionManager.GetInstance();
            try
            {
                // Connection and transaction are set together because the transaction belongs to
                // that connection.
                if (registo.TransLock != null)
                {
                    cm.Connection = registo.ConnLock;
                    cm.Transaction = registo.TransLock;
                }

                Database db;

                // ConnectionName is turned into text; a non-empty name selects that database,
                // otherwise the manager's default DBInstance is used.
                if (! string.IsNullOrEmpty(registo.ConnectionName.ToString()))
                {
                    db = cm.GetDatabase(registo.ConnectionName);
                }
                else
                {
                    db = cm.DBInstance();
                }

                OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.Delete(db, cm.Transaction, documentolinhaID);

                if (registo.TransLock != null)
                {
                    // Since cm.Transaction was set to registo.TransLock above, this commits the
                    // Documento's own lock transaction, not a separate one.
                    cm.CommitTransaction();
                }
                
            }
            catch
            {
                // On any failure the lock transaction is rolled back and detached from the manager
                // before the exception is rethrown. The bare throw keeps the original stack trace.
                // Without a lock transaction nothing is rolled back here.
                if (registo.TransLock != null)
                {
                    cm.RollBackTransaction();
                    cm.Transaction = null;
                    cm.Connection = null;

                }
                throw;
            }
        }

        /// <summary>
        /// Delete Overload
        /// </summary>
        /// <param name="documentoLinhaID"></param>
        public static void Delete(Int32 documentoLinhaID)
        {
             // Deletes through dbKG without a transaction argument, so unlike the overload above
             // it does not join a Documento's lock transaction.
             OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.Delete(dbKG, documentoLinhaID);
        }

        /// <summary>
        /// Get 
        /// </summary>
        /// <param name="documentolinhaID"></param>
        /// <returns></returns>
        public static DSDocument.DocumentLineRow Get(Int32 documentolinhaID)
        {
            // The row comes from a throwaway table and is never added to it, so it stays detached.
            // It can still be read and edited, and UpdateSelo passes it on to Update.
            DSDocument.DocumentLineDataTable tDSDocument = new DSDocument.DocumentLineDataTable();
            DSDocument.DocumentLineRow rowLine = tDSDocument.NewDocumentLineRow();

            using (IDataReader dr = OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.Get(dbKG, documentolinhaID))
            {
                // Fields are read through the GetDR helpers without IsDBNull guards, unlike
                // GetLine, so null handling is left to those helpers. If no row is found, rowLine
                // keeps the state of a freshly created row.
                while (dr.Read())
                {
                    rowLine.DocumentoLinhaID = BaseBusinessRules.GetDRInt32(dr, "DocumentoLinhaID");
                    rowLine.DocumentoID = BaseBusinessRules.GetDRInt32(dr, "DocumentoID");
                    rowLine.NumeroLinha = BaseBusinessRules.GetDRInt32(dr, "NumeroLinha");
                    rowLine.ProdID = BaseBusinessRules.GetDRInt32(dr, "ProdID");
                    rowLine.Referencia = BaseBusinessRules.GetDRString(dr, "Referencia");
                    rowLine.Descricao = BaseBusinessRules.GetDRString(dr, "Descricao");
                    rowLine.UnidadeID = BaseBusinessRules.GetDRInt32(dr, "UnidadeID");
                    rowLine.Quantidade = BaseBusinessRules.GetDRDouble(dr, "Quantidade");
                    rowLine.Panterior = BaseBusinessRules.GetDRDouble(dr, "Panterior");
                    rowLine.MoedaId = BaseBusinessRules.GetDRInt32(dr, "MoedaId");
                    rowLine.PrVendaMoeda = BaseBusinessRules.GetDRDecimal(dr, "PrVendaMoeda");
                    rowLine.CambioEur = BaseBusinessRules.GetDRDecimal(dr, "CambioEur");
                    rowLine.PrVendaEur = BaseBusinessRules.GetDRDecimal(dr, "PrVendaEur");
                    rowLine.Desconto = BaseBusinessRules.GetDRDouble(dr, "Desconto");
                    rowLine.IvaID = BaseBusinessRules.GetDRInt32(dr, "IvaID");
                    rowLine.IvaTaxa = BaseBusinessRules.GetDRDouble(dr, "IvaTaxa");
                    rowLine.IvaIncluido = BaseBusinessRules.GetDRInt32(dr, "IvaIncluido");
                    rowLine.ProdVasilhameID = BaseBusinessRules.GetDRInt32(dr, "ProdVasilhameID");
                    rowLine.ProdVasReferencia = BaseBusinessRules.GetDRString(dr, "ProdVasReferencia");
                    rowLine.ProdVasilhameNome = BaseBusinessRules.GetDRString(dr, "ProdVasilhameNome");
                    rowLine.Caixas = BaseBusinessRules.GetDRDouble(dr, "Caixas");
                    // DocumentoAnteriorID and LinhaAnteriorID are read here, which GetLine does
                    // not do, while LoteReferencia, which GetLine reads, is not.
                    rowLine.DocumentoAnteriorID = BaseBusinessRules.GetDRInt32(dr, "DocumentoAnteriorID");
                    rowLine.LinhaAnteriorID = BaseBusinessRules.GetDRInt32(dr, "LinhaAnteriorID");
                    rowLine.Composto = BaseBusinessRules.GetDRBoolean(dr, "Composto");
                    rowLine.LoteID = BaseBusinessRules.GetDRInt32(dr, "LoteID");
                    rowLine.DossierID = BaseBusinessRules.GetDRInt32(dr, "DossierID");
                    rowLine.KLRegistoID = BaseBusinessRules.GetDRInt32(dr, "KLRegistoID");
                }
            }

            return rowLine;
        }

        /// <summary>
        /// UpdateDataSet Overload  
        /// </summary>
        /// <param name="tds"></param>
        /// <param name="documentoID"></param>
        public static void UpdateDataSet(ref DSDocument tds, Int32 documentoID)
        {
            // Delegates to the Database overload with dbKG.
            UpdateDataSet(dbKG, ref tds, documentoID);
        }

        /// <summary>
        ///  UpdateDataSet Overload  
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tds"></param>
        /// <param name="documentoID"></param>
        public static void UpdateDataSet(Database db, ref DSDocument tds, Int32 documentoID)
        {
            throw new NotImplementedException("rever ligação usada");
        }

        /// <summary>
        /// UpdateSelo
        /// (ExchangeStamp)
        /// </summary>
        /// <param name="documentolinhaID"></param>
        /// <param name="descricao">Description</param>
        /// <param name="valor">Value</param>
        public static void UpdateSelo(Int32 documentolinhaID, string descricao, decimal valor)
        {
            // The current line is read first, so every column not changed below is written back
            // with its stored value by Update.
            DSDocument.DocumentLineRow rowLine = Get(documentolinhaID);

            // The stamp value goes into both prices and VAT is cleared. Example: valor 12.50
            // leaves PrVendaEur and PrVendaMoeda at 12.50, IvaTaxa at 0.0 and IvaIncluido at 0.
            rowLine.Descricao = descricao;
            rowLine.PrVendaEur = valor;
            rowLine.PrVendaMoeda = valor;
            rowLine.IvaTaxa = 0.0d;
            rowLine.IvaIncluido = 0;

            // Null link and lot columns become -1 before Update reads them, because reading a null
            // column through a typed row property throws StrongTypingException.
            if (rowLine.IsDocumentoAnteriorIDNull())
            {
                rowLine.DocumentoAnteriorID = -1;
            }

            if (rowLine.IsLinhaAnteriorIDNull())
            {
                rowLine.LinhaAnteriorID = -1;
            }

            // When the container product id is null, its reference and name are blanked with it,
            // so all three are written as one consistent "no container" set.
            if (rowLine.IsProdVasilhameIDNull())
            {
                rowLine.ProdVasilhameID = -1;
                rowLine.ProdVasReferencia = "";
                rowLine.ProdVasilhameNome = "";
            }

            // Checked after the id because a non-null container id can still come with a null
            // reference; the name is blanked at the same time.
            if (rowLine.IsProdVasReferenciaNull())
            {
                rowLine.ProdVasReferencia = "";
                rowLine.ProdVasilhameNome = "";
            }


            // Covers a null name when both the id and the reference were present.
            if (rowLine.IsProdVasilhameNomeNull())
            {
                rowLine.ProdVasilhameNome = "";
            }

            if (rowLine.IsLoteIDNull())
            {
                rowLine.LoteID = -1;
            }

            // Update(DocumentLineRow) writes through dbKG with no transaction argument.
            Update(rowLine);
        }

        public static void InsertInTrans(int documentoID,ref DSDocument tds)
        {
            // Inserts every non-deleted line of tds inside the transaction currently held by the
            // ConnectionManager. The documentoID argument is used for every insert instead of the
            // rows' own DocumentoID values.
            ConnectionManager cm = ConnectionManager.GetInstance();

            Database dbLock = cm.GetDatabase(Enums.EnumConnection.KG);

            foreach (DSDocument.DocumentLineRow line in tds.DocumentLine)
            {
                // Deleted rows are skipped because reading the current values of a deleted row
                // throws; this method does not remove them from the database.
                if (line.RowState != DataRowState.Deleted)
                {
                    // Validation changes the rows in tds itself, so after this call the caller's
                    // dataset holds the -1 and empty-string defaults.
                    ValidateDocLine(line);

                   // A line is written only if it carries a product, a description, a positive
                   // euro price or a dossier. Example: after the defaults, a line with ProdID -1,
                   // Descricao "", PrVendaEur 0 and DossierID -1 is skipped, and the same line
                   // with PrVendaEur 5 is inserted.
                   if (OBROTRA.Util.Converter.ToInt(line.ProdID)>0 || OBROTRA.Util.Converter.ToStr(line.Descricao) != string.Empty || OBROTRA.Util.Converter.ToDecimal(line.PrVendaEur) > 0 || OBROTRA.Util.Converter.ToInt(line.DossierID)>0)
                   {
                       // All values are positional and must follow the parameter order of
                       // DocumentoLinhaDataAccess.Insert exactly. The same order is repeated in
                       // Insert, InsertLine and UpdateInTrans, so a change there needs the same
                       // change here.
                       OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.Insert(dbLock, cm.Transaction, documentoID, line.NumeroLinha, line.ProdID, line.Referencia, line.Descricao, line.UnidadeID, line.Quantidade, line.Panterior, line.MoedaId, line.PrVendaMoeda, line.CambioEur, line.PrVendaEur, line.Desconto, line.IvaID, line.IvaTaxa, line.IvaIncluido, line.ProdVasilhameID, line.ProdVasReferencia, line.ProdVasilhameNome, line.Caixas, line.DocumentoAnteriorID,line.LinhaAnteriorID,line.Composto,line.LoteID,line.DossierID,line.KLRegistoID,line.IVAMotivoIsencao,line.CodigoIsencaoIVA,line.Credito,line.RetencaoId,line.RetencaoActiva,line.RetencaoTaxa,line.ItemLegal,line.MatterInternalReference,line.AmountSecondCurrency);
                   }
                }
            }
        }

        public static void InsertLiqNote(int documentoID, ref DSDocument tds, string cultureKey)
        {
            //Códigos para as Notas de liquidação do Escritório Jurídico
            ConnectionManager cm = ConnectionManager.GetInstance();
            // Writes settlement-note lines. Each dataset row can produce a debit line and a credit
            // line, both through InsertDebtLine, in the manager's current transaction and under
            // documentoID.
            Database dbLock = cm.GetDatabase(Enums.EnumConnection.KG);

            int idDocumentLineDebit;
            foreach (DSDocument.DocumentLineRow line in tds.DocumentLine)
            {
                if (line.RowState != DataRowState.Deleted)
                {
                    ValidateDocLine(line);
                    // Reset for each row, so a credit line never links to the debit line written
                    // for a previous row; -1 means no linked debit line.
                    idDocumentLineDebit = -1;
                    // A null document id and a non-positive one are both treated as absent. The
                    // null test comes first because reading the typed property of a null value
                    // throws.
                    if (!line.IsIDDocumentoDebitoNull() && line.IDDocumentoDebito>0)
                    {
                        // The debit is inserted first because its returned line id is needed by
                        // the credit insert below; false marks this call as the debit side.
                        idDocumentLineDebit = OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.InsertDebtLine(dbLock, cm.Transaction, documentoID, line.IDDocumentoDebito, false, -1, line.MontanteDebito, cultureKey);                        
                    }
                    if (!line.IsIDDocumentoCreditoNull() && line.IDDocumentoCredito >0)
                    {                        
                        // true marks the credit side, and idDocumentLineDebit ties it to the debit
                        // written from the same row. Example: if the debit insert returned 812,
                        // the credit line is inserted with 812 as its linked debit; a row with
                        // only a credit passes -1.
                        OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.InsertDebtLine(dbLock, cm.Transaction, documentoID, line.IDDocumentoCredito, true, idDocumentLineDebit, line.MontanteCredito, cultureKey);
                    }
                }
            }
        }

        public static void InsertNoteCreditReg(int documentoID, ref DSDocument tds, string cultureKey)
        {
            // códigos para a nota de crédito do escritorio juridico - criada quando faz registo de stock e pagemento a crédito - cliente enquadrado em iva com algumas taxas em eisenção e não é para faturar o valor das notas de crédito, apenas a fatura

            ConnectionManager cm = ConnectionManager.GetInstance();
            // Writes credit-note lines. The debit side goes through InsertDebtLine with its amount
            // made positive, and the credit side goes through InsertCreditLine with the row's
            // IvaID. Unlike InsertLiqNote, the two inserts are not linked.
            Database dbLock = cm.GetDatabase(Enums.EnumConnection.KG);

            foreach (DSDocument.DocumentLineRow line in tds.DocumentLine)
            {
                if (line.RowState != DataRowState.Deleted)
                {
                    ValidateDocLine(line);
                    if (!line.IsIDDocumentoDebitoNull() && line.IDDocumentoDebito > 0)
                    {
                        // Math.Abs makes the debit amount positive whatever its sign in the
                        // dataset. Example: MontanteDebito -150.00 is written as 150.00, and
                        // 150.00 stays 150.00.
                        OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.InsertDebtLine(dbLock, cm.Transaction, documentoID, line.IDDocumentoDebito, false, -1, Math.Abs(line.MontanteDebito), cultureKey);
                    }
                    if (!line.IsIDDocumentoCreditoNull() && line.IDDocumentoCredito > 0)
                    {
                        // The credit amount is passed as stored, without a sign change, together
                        // with the VAT id the row holds after validation, which is -1 when it was
                        // null.
                        OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.InsertCreditLine(dbLock, cm.Transaction, documentoID, line.IDDocumentoCredito, line.IvaID, line.MontanteCredito, cultureKey);
                    }                    
                }
            }
        }

        public static void InsertDataSet(ref DSDocument tds)
        {
            throw new NotImplementedException("rever ligação usada");
        }

        /// <summary>
        /// Insert Overload
        /// </summary>
        /// <param name="linhaRow"></param>
        public static void Insert(DSDocument.DocumentLineRow linhaRow)
        {
            // The transaction is taken from the ConnectionManager at call time. The IVA exemption
            // reason and code are sent as empty strings, credit as false, retention id as -1,
            // retention flag and rate as 0, and the legal item as empty, whatever the row holds in
            // those columns.
            OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.Insert(dbKG, OBROTRA.Util.ConnectionManager.GetInstance().Transaction, linhaRow.DocumentoID, linhaRow.NumeroLinha, linhaRow.ProdID, linhaRow.Referencia, linhaRow.Descricao, linhaRow.UnidadeID, linhaRow.Quantidade, linhaRow.Panterior, linhaRow.MoedaId, linhaRow.PrVendaMoeda, linhaRow.CambioEur, linhaRow.PrVendaEur, linhaRow.Desconto, linhaRow.IvaID, linhaRow.IvaTaxa, linhaRow.IvaIncluido, linhaRow.ProdVasilhameID, linhaRow.ProdVasReferencia, linhaRow.ProdVasilhameNome, linhaRow.Caixas, linhaRow.DocumentoAnteriorID, linhaRow.LinhaAnteriorID, linhaRow.Composto, linhaRow.LoteID, linhaRow.DossierID, linhaRow.KLRegistoID, "", "", false, -1, 0, 0, String.Empty, linhaRow.MatterInternalReference, linhaRow.AmountSecondCurrency);
        }

        public static void InsertLine(OBROTRA.BusinessObjects.Document.objDocumentLine obj)
        {
            // Unlike Insert(DocumentLineRow), every column, including IVA exemption, credit and
            // retention, comes from the object itself.
            OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.Insert(dbKG, OBROTRA.Util.ConnectionManager.GetInstance().Transaction, obj.DocumentoID, obj.NumeroLinha, obj.ProdID, obj.Referencia, obj.Descricao, obj.UnidadeID, obj.Quantidade, obj.Panterior, obj.MoedaId, obj.PrVendaMoeda, obj.CambioEur, obj.PrVendaEur, obj.Desconto, obj.IvaID, obj.IvaTaxa, obj.IvaIncluido, obj.ProdVasilhameID, obj.ProdVasReferencia, obj.ProdVasilhameNome, obj.Caixas, obj.DocumentoAnteriorID, obj.LinhaAnteriorID, obj.Composto, obj.LoteID, obj.DossierID, obj.KLRegistoID, obj.IVAMotivoIsencao, obj.CodigoIsencaoIVA, obj.Credito, obj.RetencaoId, obj.RetencaoActiva, obj.RetencaoTaxa, obj.ItemLegal, obj.MatterInternalReference, obj.AmountSecondCurrency);        
        }

        public static void Insert(List<OBROTRA.BusinessObjects.Document.objDocumentLine> listDocumentLine)
        {
            // Each item is inserted separately, reading the manager's transaction again for each
            // one. If one insert throws, ForEach stops, and the earlier items stay written unless
            // that transaction is rolled back.
            listDocumentLine.ForEach(item =>
            {
                // Retention id, flag, rate and legal item are fixed to -1, 0, 0 and empty for
                // every item, while the exemption fields and Credito come from the object.
                OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.Insert(dbKG, OBROTRA.Util.ConnectionManager.GetInstance().Transaction, item.DocumentoID, item.NumeroLinha, item.ProdID, item.Referencia, item.Descricao, item.UnidadeID, item.Quantidade, item.Panterior, item.MoedaId, item.PrVendaMoeda, item.CambioEur, item.PrVendaEur, item.Desconto, item.IvaID, item.IvaTaxa, item.IvaIncluido, item.ProdVasilhameID, item.ProdVasReferencia, item.ProdVasilhameNome, item.Caixas, item.DocumentoAnteriorID, item.LinhaAnteriorID, item.Composto, item.LoteID, item.DossierID, item.KLRegistoID, item.IVAMotivoIsencao, item.CodigoIsencaoIVA, item.Credito, -1, 0, 0, string.Empty, item.MatterInternalReference, item.AmountSecondCurrency);        
            });
        }

        /// <summary>
        /// Insert Overload  
        /// </summary>
        /// <param name="tDSDocumentLinha"></param>
        public static void Insert(ref DSDocument.DocumentLineDataTable tDSDocumentLinha)
        {
            throw new NotImplementedException("rever ligação usada");
        }

        /// <summary>
        /// Insert Overload  
        /// </summary>
        /// <param name="documentoID"></param>
        /// <param name="numeroLinha"></param>
        /// <param name="prodID"></param>
        /// <param name="referencia"></param>
        /// <param name="descricao"></param>
        /// <param name="unidadeID"></param>
        /// <param name="quantidade"></param>
        /// <param name="panterior"></param>
        /// <param name="moedaId"></param>
        /// <param name="prVendaMoeda"></param>
        /// <param name="cambioEur"></param>
        /// <param name="prVendaEur"></param>
        /// <param name="desconto"></param>
        /// <param name="ivaID"></param>
        /// <param name="ivaTaxa"></param>
        /// <param name="ivaIncluido"></param>
        /// <param name="prodVasilhameID"></param>
        /// <param name="prodVasReferencia"></param>
        /// <param name="prodVasilhameNome"></param>
        /// <param name="caixas"></param>
        /// <param name="documentoAnteriorID"></param>
        /// <param name="linhaAnteriorID"></param>
        /// <param name="composto"></param>
        /// <param name="loteID"></param>
        public static void Insert(Int32 documentoID, Int32 numeroLinha, Int32 prodID, string referencia, string descricao, Int32 unidadeID, Double quantidade, Double panterior, Int32 moedaId, decimal prVendaMoeda, decimal cambioEur, decimal prVendaEur, Double desconto, Int32 ivaID, Double ivaTaxa, Int32 ivaIncluido, Int32 prodVasilhameID, string prodVasReferencia, string prodVasilhameNome, Double caixas, Int32 documentoAnteriorID, Int32 linhaAnteriorID, bool composto, Int32 loteID)
        {
            throw new NotImplementedException("rever ligação usada");
        }

        /// <summary>
        /// Update Overload
        /// </summary>
        /// <param name="obj"></param>
        public static void Update(OBROTRA.BusinessObjects.Document.objDocumentLine obj)
        {
            // Writes through dbKG without a transaction argument and passes no retention,
            // legal-item, internal-reference or second-currency values.
            OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.Update(dbKG, obj.DocumentoLinhaID, obj.DocumentoID, obj.NumeroLinha, obj.ProdID, obj.Referencia, obj.Descricao, obj.UnidadeID, obj.Quantidade, obj.Panterior, obj.MoedaId, obj.PrVendaMoeda, obj.CambioEur, obj.PrVendaEur, obj.Desconto, obj.IvaID, obj.IvaTaxa, obj.IvaIncluido, obj.ProdVasilhameID, obj.ProdVasReferencia, obj.ProdVasilhameNome, obj.Caixas, obj.DocumentoAnteriorID, obj.LinhaAnteriorID, obj.Composto, obj.LoteID, obj.DossierID, obj.KLRegistoID, obj.IVAMotivoIsencao,obj.CodigoIsencaoIVA,obj.Credito);
        }

        /// <summary>
        /// Update Overload
        /// </summary>
        /// <param name="linhaRow"></param>
        public static void Update(DSDocument.DocumentLineRow linhaRow)
        {
            // Same column set as the object overload. Reading a null column through the typed row
            // throws, so nulls must be defaulted first, as UpdateSelo does before calling this.
            OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.Update(dbKG, linhaRow.DocumentoLinhaID, linhaRow.DocumentoID, linhaRow.NumeroLinha, linhaRow.ProdID, linhaRow.Referencia, linhaRow.Descricao, linhaRow.UnidadeID, linhaRow.Quantidade, linhaRow.Panterior, linhaRow.MoedaId, linhaRow.PrVendaMoeda, linhaRow.CambioEur, linhaRow.PrVendaEur, linhaRow.Desconto, linhaRow.IvaID, linhaRow.IvaTaxa, linhaRow.IvaIncluido, linhaRow.ProdVasilhameID, linhaRow.ProdVasReferencia, linhaRow.ProdVasilhameNome, linhaRow.Caixas, linhaRow.DocumentoAnteriorID, linhaRow.LinhaAnteriorID, linhaRow.Composto, linhaRow.LoteID, linhaRow.DossierID, linhaRow.KLRegistoID, linhaRow.IVAMotivoIsencao,linhaRow.CodigoIsencaoIVA,linhaRow.Credito);
        }

        /// <summary>
        /// Update Overload
        /// </summary>
        /// <param name="tDSDocumentLinha"></param>
        public static void Update(ref DSDocument.DocumentLineDataTable tDSDocumentLinha)
        {
            // Each row gets its null link, container and lot columns defaulted in place before it
            // is written.
            foreach (DSDocument.DocumentLineRow linhaRow in tDSDocumentLinha)
            {
                if (linhaRow.IsDocumentoAnteriorIDNull())
                {
                    linhaRow.DocumentoAnteriorID = -1;
                }

                if (linhaRow.IsLinhaAnteriorIDNull())
                {
                    linhaRow.LinhaAnteriorID = -1;
                }

                if (linhaRow.IsProdVasilhameIDNull())
                {
                    linhaRow.ProdVasilhameID = -1;
                    linhaRow.ProdVasReferencia = "";
                    linhaRow.ProdVasilhameNome = "";
                }

                if (linhaRow.IsLoteIDNull())
                {
                    linhaRow.LoteID = -1;
                }

                // Goes through the 25-parameter overload, so the row's dossier, KL record, IVA
                // exemption and credit columns are not passed on.
                Update(linhaRow.DocumentoLinhaID, linhaRow.DocumentoID, linhaRow.NumeroLinha,linhaRow.ProdID, 
                    linhaRow.Referencia, linhaRow.Descricao, linhaRow.UnidadeID, linhaRow.Quantidade, 
                    linhaRow.Panterior, linhaRow.MoedaId, linhaRow.PrVendaMoeda, linhaRow.CambioEur, 
                    linhaRow.PrVendaEur, linhaRow.Desconto, linhaRow.IvaID, linhaRow.IvaTaxa, linhaRow.IvaIncluido, 
                    linhaRow.ProdVasilhameID, linhaRow.ProdVasReferencia, linhaRow.ProdVasilhameNome, 
                    linhaRow.Caixas, linhaRow.DocumentoAnteriorID, linhaRow.LinhaAnteriorID, linhaRow.Composto,
                    linhaRow.LoteID);            
            }
        }

        /// <summary>
        /// Update Overload
        /// </summary>
        /// <param name="documentoLinhaID"></param>
        /// <param name="documentoID"></param>
        /// <param name="numeroLinha"></param>
        /// <param name="prodID"></param>
        /// <param name="referencia"></param>
        /// <param name="descricao"></param>
        /// <param name="unidadeID"></param>
        /// <param name="quantidade"></param>
        /// <param name="panterior"></param>
        /// <param name="moedaId"></param>
        /// <param name="prVendaMoeda"></param>
        /// <param name="cambioEur"></param>
        /// <param name="prVendaEur"></param>
        /// <param name="desconto"></param>
        /// <param name="ivaID"></param>
        /// <param name="ivaTaxa"></param>
        /// <param name="ivaIncluido"></param>
        /// <param name="prodVasilhameID"></param>
        /// <param name="prodVasReferencia"></param>
        /// <param name="prodVasilhameNome"></param>
        /// <param name="caixas"></param>
        /// <param name="documentoAnteriorID"></param>
        /// <param name="linhaAnteriorID"></param>
        /// <param name="composto"></param>
        /// <param name="loteID"></param>
        public static void Update(Int32 documentoLinhaID, Int32 documentoID, Int32 numeroLinha, Int32 prodID, string referencia, string descricao, Int32 unidadeID, Double quantidade, Double panterior, Int32 moedaId, decimal prVendaMoeda, decimal cambioEur, decimal prVendaEur, Double desconto, Int32 ivaID, Double ivaTaxa, Int32 ivaIncluido, Int32 prodVasilhameID, string prodVasReferencia, string prodVasilhameNome, Double caixas, Int32 documentoAnteriorID, Int32 linhaAnteriorID, bool composto, Int32 loteID)
        {
            // No Database or transaction is passed, so the data-access overload works with its own
            // connection, and -1 is appended as the final argument on every call.
            OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.Update(
                documentoLinhaID, documentoID, numeroLinha, prodID, 
                referencia, descricao, unidadeID, quantidade, panterior, moedaId, prVendaMoeda, cambioEur, 
                prVendaEur, desconto, ivaID, ivaTaxa, ivaIncluido, prodVasilhameID, prodVasReferencia, prodVasilhameNome, 
                caixas, documentoAnteriorID, linhaAnteriorID, composto, loteID, -1);
        }


        /// <summary>
        /// UpdateInTrans
        /// </summary>
        /// <param name="registo"></param>
        /// <param name="tds"></param>
        public static void UpdateInTrans(ref Documento registo, ref DSDocument tds)
        {
            
            // Applies the dataset's pending line changes inside the Documento's lock transaction,
            // creating the connection and a RepeatableRead transaction on registo when it has
            // none. Nothing is committed here: registo keeps ConnLock and TransLock open, and the
            // caller must commit or roll back. The order is inserts, then updates, then deletes.
            ConnectionManager cm = ConnectionManager.GetInstance();
                        
            Database db;

            // The database chosen here is used only to create the connection. The statements below
            // fetch their Database again with GetDatabase(registo.ConnectionName, false).
            if (!string.IsNullOrEmpty(registo.ConnectionName.ToString()))
            {
                db = cm.GetDatabase(registo.ConnectionName);
            }
            else
            {
                db = cm.DBInstance();
            }

            // An existing connection on registo is reused, so repeated calls on the same Documento
            // share one connection.
            if (registo.ConnLock == null)
            {
                registo.ConnLock = db.CreateConnection();                
            }

            if (registo.TransLock == null)
            {
                // Opened only when it is not already open, because calling Open on an open
                // connection throws.
                if (registo.ConnLock.State != ConnectionState.Open)
                {
                    registo.ConnLock.Open();                    
                }

                // Stored on registo, so later calls and the caller's commit or rollback all act on
                // this same transaction.
                registo.TransLock = registo.ConnLock.BeginTransaction(IsolationLevel.RepeatableRead);
            }

            //INSERTS
            DSDocument.DocumentLineDataTable tDSDocumentLinha = (DSDocument.DocumentLineDataTable)
                tds.DocumentLine.GetChanges(DataRowState.Added);

            // GetChanges returns null when no row is in the requested state, hence the check. It
            // also returns a copy, so ValidateDocLine below fills defaults into the copy while tds
            // keeps its nulls.
            if (tDSDocumentLinha != null)
            {
                foreach (DSDocument.DocumentLineRow linhaRow in tDSDocumentLinha)
                {
                    ValidateDocLine(linhaRow);

                    // Same content filter as InsertInTrans: added lines with no product,
                    // description, positive euro price or dossier are dropped without notice.
                    if (OBROTRA.Util.Converter.ToInt(linhaRow.ProdID) > 0 || OBROTRA.Util.Converter.ToStr(linhaRow.Descricao) != string.Empty || OBROTRA.Util.Converter.ToDecimal(linhaRow.PrVendaEur) > 0 || OBROTRA.Util.Converter.ToInt(linhaRow.DossierID) > 0)
                    {
                        // Unlike InsertInTrans, each row's own DocumentoID is used here, and a
                        // null AmountSecondCurrency is sent as 0.
                        OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.Insert(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock, linhaRow.DocumentoID, linhaRow.NumeroLinha,
                linhaRow.ProdID, linhaRow.Referencia, linhaRow.Descricao, linhaRow.UnidadeID, linhaRow.Quantidade,
                linhaRow.Panterior, linhaRow.MoedaId, linhaRow.PrVendaMoeda, linhaRow.CambioEur, linhaRow.PrVendaEur,
                linhaRow.Desconto, linhaRow.IvaID, linhaRow.IvaTaxa, linhaRow.IvaIncluido, linhaRow.ProdVasilhameID,
                linhaRow.ProdVasReferencia, linhaRow.ProdVasilhameNome, linhaRow.Caixas, linhaRow.DocumentoAnteriorID,
                linhaRow.LinhaAnteriorID, linhaRow.Composto, linhaRow.LoteID, linhaRow.DossierID, linhaRow.KLRegistoID, linhaRow.IVAMotivoIsencao, linhaRow.CodigoIsencaoIVA, linhaRow.Credito, linhaRow.RetencaoId, linhaRow.RetencaoActiva, linhaRow.RetencaoTaxa, linhaRow.ItemLegal, linhaRow.MatterInternalReference, linhaRow.IsAmountSecondCurrencyNull() == true ? 0 : linhaRow.AmountSecondCurrency);
                    }
                }
            }

            //UPDATES
            tDSDocumentLinha = (DSDocument.DocumentLineDataTable)
                tds.DocumentLine.GetChanges(DataRowState.Modified);

            // Modified rows are written without the content filter, so a modified line is saved
            // even when it has no product, description, price or dossier.
            if (tDSDocumentLinha != null)
            {
                foreach (DSDocument.DocumentLineRow linhaRow in tDSDocumentLinha)
                {
                    ValidateDocLine(linhaRow);

                    // DocumentoLinhaID selects the stored line that is overwritten; the remaining
                    // values follow the same positional order as the insert.
                    OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.Update(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock, 
                linhaRow.DocumentoLinhaID, linhaRow.DocumentoID, linhaRow.NumeroLinha, linhaRow.ProdID,
                linhaRow.Referencia, linhaRow.Descricao, linhaRow.UnidadeID, linhaRow.Quantidade, linhaRow.Panterior, 
                linhaRow.MoedaId, linhaRow.PrVendaMoeda, linhaRow.CambioEur, linhaRow.PrVendaEur, linhaRow.Desconto,
                linhaRow.IvaID, linhaRow.IvaTaxa, linhaRow.IvaIncluido, linhaRow.ProdVasilhameID, linhaRow.ProdVasReferencia,
                linhaRow.ProdVasilhameNome, linhaRow.Caixas, linhaRow.DocumentoAnteriorID, linhaRow.LinhaAnteriorID,
                linhaRow.Composto, linhaRow.LoteID,linhaRow.DossierID,linhaRow.KLRegistoID, linhaRow.IVAMotivoIsencao,
                linhaRow.CodigoIsencaoIVA,linhaRow.Credito,linhaRow.RetencaoId,linhaRow.RetencaoActiva,linhaRow.RetencaoTaxa, linhaRow.ItemLegal, linhaRow.MatterInternalReference, linhaRow.IsAmountSecondCurrencyNull()==true?0:linhaRow.AmountSecondCurrency);
                }
            }

            //DELETES
            tDSDocumentLinha = (DSDocument.DocumentLineDataTable)
                tds.DocumentLine.GetChanges(DataRowState.Deleted);

            // Deleted rows are addressed through their Original version because the current values
            // of a deleted row cannot be read. The id goes through ToString and Int32.Parse.
            if (tDSDocumentLinha != null)
            {
                foreach (DSDocument.DocumentLineRow linhaRow in tDSDocumentLinha)
                {
                    OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.Delete(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock,Int32.Parse(linhaRow["DocumentoLinhaID", DataRowVersion.Original].ToString()));         
                }
            }
        }

        /// <summary>
        /// UpdateLiqNote
        /// </summary>
        /// <param name="registo"></param>
        /// <param name="tds"></param>
        /// <param name="cultureKey"></param>
        public static void UpdateLiqNote(ref Documento registo, ref DSDocument tds, string cultureKey)
        {
            //Códigos para as Notas de liquidação do Escritório Jurídico
            ConnectionManager cm = ConnectionManager.GetInstance();

            // Settlement-note counterpart of UpdateInTrans, with the same connection and
            // transaction setup on registo and the same caller-owned commit. Rows become paired
            // debit and credit lines through InsertDebtLine. Modified and deleted rows first
            // remove the lines written earlier, using the stored line ids.
            Database db;

            if (!string.IsNullOrEmpty(registo.ConnectionName.ToString()))
            {
                db = cm.GetDatabase(registo.ConnectionName);
            }
            else
            {
                db = cm.DBInstance();
            }

            // Reuses or creates the connection on registo, as in UpdateInTrans.
            if (registo.ConnLock == null)
            {
                registo.ConnLock = db.CreateConnection();
            }

            // A transaction is only started when registo has none, so several update calls on one
            // Documento join the same transaction.
            if (registo.TransLock == null)
            {
                if (registo.ConnLock.State != ConnectionState.Open)
                {
                    registo.ConnLock.Open();
                }

                registo.TransLock = registo.ConnLock.BeginTransaction(IsolationLevel.RepeatableRead);
            }

            //INSERTS
            Int32 idDocLineDebit;
            DSDocument.DocumentLineDataTable tDSDocumentLinha = (DSDocument.DocumentLineDataTable)
                tds.DocumentLine.GetChanges(DataRowState.Added);

            if (tDSDocumentLinha != null)
            {
                foreach (DSDocument.DocumentLineRow linhaRow in tDSDocumentLinha)
                {
                    ValidateDocLine(linhaRow);

                    // Reset for each row, so a credit never links to another row's debit line.
                    idDocLineDebit = -1;
                    if (!linhaRow.IsIDDocumentoDebitoNull() && linhaRow.IDDocumentoDebito > 0)
                    {
                        // Inserted before the credit so its returned id can be handed to the
                        // credit insert from the same row.
                        idDocLineDebit = OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.InsertDebtLine(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock, linhaRow.DocumentoID, linhaRow.IDDocumentoDebito, false, -1, linhaRow.MontanteDebito, cultureKey); 
                    }
                    if (!linhaRow.IsIDDocumentoCreditoNull() && linhaRow.IDDocumentoCredito>0)
                    {
                        // Links the credit to the debit inserted just above, or passes -1 when the
                        // row has no debit document.
                        OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.InsertDebtLine(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock, linhaRow.DocumentoID, linhaRow.IDDocumentoCredito, true, idDocLineDebit, linhaRow.MontanteCredito, cultureKey);
                    }
                    
                }
            }

            //UPDATES
            tDSDocumentLinha = (DSDocument.DocumentLineDataTable)
                tds.DocumentLine.GetChanges(DataRowState.Modified);

            if (tDSDocumentLinha != null)
            {
                foreach (DSDocument.DocumentLineRow linhaRow in tDSDocumentLinha)
                {
                    ValidateDocLine(linhaRow);

                    // An edited row is not updated in place. An existing debit line
                    // (IDDocumentLineDebit > 0) is deleted and a new one inserted, and the delete
                    // uses DeleteCreditLine for both sides.
                    idDocLineDebit = -1;
                    if (!linhaRow.IsIDDocumentoDebitoNull() && linhaRow.IDDocumentoDebito > 0)
                    {
                        if (!linhaRow.IsIDDocumentLineDebitNull() && linhaRow.IDDocumentLineDebit > 0)
                        {
                            OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.DeleteCreditLine(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock, linhaRow.IDDocumentLineDebit);
                        }
                        // The new debit id replaces the old one for linking the credit below. The
                        // row's IDDocumentLineDebit is not changed here, and tDSDocumentLinha is a
                        // copy of tds in any case.
                        idDocLineDebit = OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.InsertDebtLine(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock, linhaRow.DocumentoID, linhaRow.IDDocumentoDebito, false, -1, linhaRow.MontanteDebito, cultureKey);
                    }
                    if (!linhaRow.IsIDDocumentoCreditoNull() && linhaRow.IDDocumentoCredito > 0)
                    {
                        if (!linhaRow.IsIDDocumentLineCreditNull() && linhaRow.IDDocumentLineCredit > 0)
                        {
                            OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.DeleteCreditLine(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock, linhaRow.IDDocumentLineCredit);
                        }
                        OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.InsertDebtLine(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock, linhaRow.DocumentoID, linhaRow.IDDocumentoCredito, true, idDocLineDebit, linhaRow.MontanteCredito, cultureKey);
                    }
                }
            }

            //DELETES
            tDSDocumentLinha = (DSDocument.DocumentLineDataTable)
                tds.DocumentLine.GetChanges(DataRowState.Deleted);

            if (tDSDocumentLinha != null)
            {
                foreach (DSDocument.DocumentLineRow linhaRow in tDSDocumentLinha)
                {
                    // Deleted rows need only the stored line ids, read from the Original version.
                    // A converted value of 0 or less skips the delete for that side.
                    if (Converter.ToInt(linhaRow["IDDocumentLineDebit", DataRowVersion.Original]) > 0)
                    {
                        OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.DeleteCreditLine(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock, Converter.ToInt(linhaRow["IDDocumentLineDebit", DataRowVersion.Original]));
                    }
                    if (Converter.ToInt(linhaRow["IDDocumentLineCredit", DataRowVersion.Original]) > 0)
                    {
                        OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.DeleteCreditLine(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock, Converter.ToInt(linhaRow["IDDocumentLineCredit", DataRowVersion.Original]));
                    }
                }
            }
            
        }

        /// <summary>
        /// UpdateNoteCreditReg
        /// </summary>
        /// <param name="registo"></param>
        /// <param name="tds"></param>
        /// <param name="cultureKey"></param>
        public static void UpdateNoteCreditReg(ref Documento registo, ref DSDocument tds, string cultureKey)
        {
            //Códigos para as Notas de crédito do Escritório Jurídico
            ConnectionManager cm = ConnectionManager.GetInstance();

            Database db;

            // Credit-note counterpart of UpdateLiqNote with the same connection and transaction
            // handling. Debit amounts are made positive with Math.Abs, and credit sides go through
            // InsertCreditLine with the row's IvaID. Debit and credit lines are not linked.
            if (!string.IsNullOrEmpty(registo.ConnectionName.ToString()))
            {
                db = cm.GetDatabase(registo.ConnectionName);
            }
            else
            {
                db = cm.DBInstance();
            }

            if (registo.ConnLock == null)
            {
                registo.ConnLock = db.CreateConnection();
            }

            // Starts a RepeatableRead transaction on registo only when none exists; as in the
            // other update methods, nothing is committed here.
            if (registo.TransLock == null)
            {
                if (registo.ConnLock.State != ConnectionState.Open)
                {
                    registo.ConnLock.Open();
                }

                registo.TransLock = registo.ConnLock.BeginTransaction(IsolationLevel.RepeatableRead);
            }

            //INSERTS
            DSDocument.DocumentLineDataTable tDSDocumentLinha = (DSDocument.DocumentLineDataTable)
                tds.DocumentLine.GetChanges(DataRowState.Added);

            if (tDSDocumentLinha != null)
            {
                foreach (DSDocument.DocumentLineRow linhaRow in tDSDocumentLinha)
                {
                    ValidateDocLine(linhaRow);

                    if (!linhaRow.IsIDDocumentoDebitoNull() && linhaRow.IDDocumentoDebito > 0)
                    {
                        // Example: MontanteDebito -80.00 is inserted as 80.00.
                        OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.InsertDebtLine(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock, linhaRow.DocumentoID, linhaRow.IDDocumentoDebito, false, -1,Math.Abs(linhaRow.MontanteDebito), cultureKey);
                    }
                    if (!linhaRow.IsIDDocumentoCreditoNull() && linhaRow.IDDocumentoCredito > 0)
                    {
                        // The credit amount keeps its sign, and the VAT id is the validated one,
                        // so a null IvaID arrives as -1.
                        OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.InsertCreditLine(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock, linhaRow.DocumentoID, linhaRow.IDDocumentoCredito, linhaRow.IvaID, linhaRow.MontanteCredito, cultureKey);
                    }
                }
            }

            //UPDATES
            tDSDocumentLinha = (DSDocument.DocumentLineDataTable)
                tds.DocumentLine.GetChanges(DataRowState.Modified);

            if (tDSDocumentLinha != null)
            {
                foreach (DSDocument.DocumentLineRow linhaRow in tDSDocumentLinha)
                {
                    ValidateDocLine(linhaRow);

                    // Same replace-on-edit pattern as UpdateLiqNote: delete by the stored line id,
                    // then insert again.
                    if (!linhaRow.IsIDDocumentoDebitoNull() && linhaRow.IDDocumentoDebito > 0)
                    {
                        if (!linhaRow.IsIDDocumentLineDebitNull() && linhaRow.IDDocumentLineDebit > 0)
                        {
                            OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.DeleteCreditLine(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock, linhaRow.IDDocumentLineDebit);
                        }
                        OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.InsertDebtLine(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock, linhaRow.DocumentoID, linhaRow.IDDocumentoDebito, false, -1, Math.Abs(linhaRow.MontanteDebito), cultureKey);
                    }
                    if (!linhaRow.IsIDDocumentoCreditoNull() && linhaRow.IDDocumentoCredito > 0)
                    {
                        if (!linhaRow.IsIDDocumentLineCreditNull() && linhaRow.IDDocumentLineCredit > 0)
                        {
                            OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.DeleteCreditLine(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock, linhaRow.IDDocumentLineCredit);
                        }
                        // The replacement credit line carries the row's IvaID rather than a linked
                        // debit id.
                        OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.InsertCreditLine(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock, linhaRow.DocumentoID, linhaRow.IDDocumentoCredito, linhaRow.IvaID, linhaRow.MontanteCredito, cultureKey);
                    }
                }
            }

            //DELETES
            tDSDocumentLinha = (DSDocument.DocumentLineDataTable)
                tds.DocumentLine.GetChanges(DataRowState.Deleted);

            if (tDSDocumentLinha != null)
            {
                foreach (DSDocument.DocumentLineRow linhaRow in tDSDocumentLinha)
                {
                    // Removes the stored debit and credit lines of each deleted row, using the
                    // Original ids; values of 0 or less mean nothing to remove.
                    if (Converter.ToInt(linhaRow["IDDocumentLineDebit", DataRowVersion.Original]) > 0)
                    {
                        OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.DeleteCreditLine(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock, Converter.ToInt(linhaRow["IDDocumentLineDebit", DataRowVersion.Original]));
                    }
                    if (Converter.ToInt(linhaRow["IDDocumentLineCredit", DataRowVersion.Original]) > 0)
                    {
                        OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.DeleteCreditLine(cm.GetDatabase(registo.ConnectionName, false), registo.TransLock, Converter.ToInt(linhaRow["IDDocumentLineCredit", DataRowVersion.Original]));
                    }
                }
            }
        }

    
        /// <summary>
        /// Validate DocLine
        /// </summary>
        /// <param name="row"></param>
        private static void ValidateDocLine(DSDocument.DocumentLineRow row)
        {
            // Replaces database nulls with neutral defaults so the typed row properties can be
            // read for inserts and updates without StrongTypingException: ids become -1, flags
            // false or 0, rates 0.0 and text empty. It changes the row it receives. Quantity,
            // prices, exchange rate, discount, currency, boxes, line number, VAT-included flag,
            // exemption reason and second-currency amount get no default.
            if (row.IsDocumentoAnteriorIDNull())
            {
                row.DocumentoAnteriorID = -1;
            }

            if (row.IsLinhaAnteriorIDNull())
            {
                row.LinhaAnteriorID = -1;
            }

            if (row.IsCompostoNull())
            {
                row.Composto = false;
            }

            if (row.IsDossierIDNull())
            {
                row.DossierID = -1;
            }

            if (row.IsKLRegistoIDNull())
            {
                row.KLRegistoID = -1;
            }

            if (row.IsLoteIDNull())
            {
                row.LoteID = -1;
            }

            // A ProdID of -1 here fails the ProdID > 0 test of the content filter in InsertInTrans
            // and UpdateInTrans, so it counts as "no product".
            if (row.IsProdIDNull())
            {
                row.ProdID = -1;
            }

            if (row.IsReferenciaNull())
            {
                row.Referencia = string.Empty;
            }

            if (row.IsUnidadeIDNull())
            {
                row.UnidadeID = -1;
            }

            if (row.IsIvaIDNull())
            {
                row.IvaID = -1;
            }

            if (row.IsIvaTaxaNull())
            {
                row.IvaTaxa = 0.0d;
            }

            if (row.IsRetencaoIdNull())
            {
                row.RetencaoId = -1;
            }

            if (row.IsRetencaoActivaNull())
            {
                row.RetencaoActiva = 0;
            }

            if (row.IsItemLegalNull())
            {
                row.ItemLegal = string.Empty;
            }

            if (row.IsCodigoIsencaoIVANull())
            {
                row.CodigoIsencaoIVA = string.Empty;
            }

            if (row.IsCreditoNull())
            {
                row.Credito = false;
            }

            if (row.IsMatterInternalReferenceNull())
            {
                row.MatterInternalReference = string.Empty;
            }

            if (row.IsRetencaoTaxaNull())
            {
                row.RetencaoTaxa = 0.0d;
            }

            // An empty description fails the content filter's non-empty test in the same way as a
            // missing one.
            if (row.IsDescricaoNull())
            {
                row.Descricao = string.Empty;
            }

            // A null container id also blanks the reference and name. A non-null id with a null
            // reference is left as it is here, unlike in UpdateSelo.
            if (row.IsProdVasilhameIDNull())
            {
                row.ProdVasilhameID = -1;
                row.ProdVasReferencia = "";
                row.ProdVasilhameNome = "";
            }
        }

        /// <summary>
        /// Delete Overload
        /// </summary>
        /// <param name="tDSDocumentLinha"></param>
        public static void Delete(ref DSDocument.DocumentLineDataTable tDSDocumentLinha)
        {
            throw new NotImplementedException("rever ligação usada");
        }

        /// <summary>
        /// Delete Overload 
        /// </summary>
        /// <param name="tds"></param>
        public static void DeleteDataSet(ref DSDocument tds)
        {
            throw new NotImplementedException("rever ligação usada");
        }

        /// <summary>
        /// GetDocumentLinesByDocumentID
        /// </summary>
        /// <param name="DocumentoID">Identifier document</param>
        /// <param name="DocumentoLinhaID">Identifier document line (optional)</param>
        /// <returns>DataSet with requested document lines</returns>
        public static DataSet GetDocumentLinesByDocumentID(Int32 DocumentoID, Nullable<int> DocumentoLinhaID)
        {
            // DocumentoLinhaID may be null; the nullable value is passed as given to the
            // data-access call on dbKG together with the document id.
            return OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.GetDocumentLinesByDocumentID(dbKG, DocumentoID, DocumentoLinhaID);
        }

      

        #region Certified Billing

        /// <summary>
        /// Busca linhas de notas credito disponiveis para adicionar ao Documento - Utilizado nas facturas que possuem Notas de Credito em Cativacao
        /// </summary>
        public static DataSet DocumentGetAvaliableCreditLineToInvoicingWizard(string inClauseDocumentID)
        {
            // The string is passed to the data-access layer unchanged. No Database is passed from
            // here, unlike the other reads in this class.
            return OBROTRA.DataAccess.Documento.DocumentoLinhaDataAccess.DocumentGetAvaliableCreditLineToInvoicingWizard(inClauseDocumentID);
        }

        #endregion
    }
}
