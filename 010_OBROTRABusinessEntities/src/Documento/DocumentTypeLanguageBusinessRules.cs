/*
 * Reads the per-language settings of a document type, optionally narrowed to one series, from a
 * data reader into a list of DocumentTypeLanguage objects. Insert and update of a single object
 * are passed straight to DocumentoDataAccess. Each column is checked for DBNull on its own, so a
 * null column leaves that property at its default value instead of failing the row.
 */
using System.Collections.Generic;
using System.Text;
using System.Data;
using OBROTRA.DataAccess.Documento;
using OBROTRA.BusinessObjects.Document;

namespace OBROTRA.BusinessEntities.Documento
{
    public class DocumentTypeLanguageBusinessRules
    {
        #region Leitura de registos

        /// <summary>
        /// Devolve os Idiomas associados a um tipo documento
        /// </summary>
        /// <param name="idDocumentType"></param>
        /// <returns></returns>
        public static List<DocumentTypeLanguage> DocumentTypeLanguageGetByID(int idDocumentType, int? idSerie)
        {
            // The list is created up front. A query with no rows returns an empty list, never
            // null.
            List<DocumentTypeLanguage> lstDocumentTypeLanguage = new List<DocumentTypeLanguage>();

            // idSerie may be null. It is passed to the data access query unchanged, and how null
            // filters the rows is decided there. The using block disposes the reader even if
            // mapping a row throws.
            using (IDataReader dr = DocumentoDataAccess.DocumentTypeLanguageGetByID(idDocumentType, idSerie))
            {
                while (dr.Read())
                {
                    DocumentTypeLanguage objDocType = new DocumentTypeLanguage();
                    // GetOrdinal throws IndexOutOfRangeException when a column is missing. Every
                    // listed column must therefore exist in the result set, even when its value is
                    // null.
                    if (!dr.IsDBNull(dr.GetOrdinal("IDDocumentTypeLanguage")))
                    {
                        objDocType.IDDocumentTypeLanguage = dr.GetInt32(dr.GetOrdinal("IDDocumentTypeLanguage"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IDDocumentType")))
                    {
                        objDocType.IDDocumentType = dr.GetInt32(dr.GetOrdinal("IDDocumentType"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IDSerie")))
                    {
                        objDocType.IDSerie = dr.GetInt32(dr.GetOrdinal("IDSerie"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IDLanguage")))
                    {
                        objDocType.IDLanguage = dr.GetInt32(dr.GetOrdinal("IDLanguage"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Obs")))
                    {
                        objDocType.Obs = dr.GetString(dr.GetOrdinal("Obs"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Terms")))
                    {
                        objDocType.Terms = dr.GetString(dr.GetOrdinal("Terms"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Signature")))
                    {
                        objDocType.Signature = dr.GetString(dr.GetOrdinal("Signature"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("SignatureOffice")))
                    {
                        objDocType.SignatureOffice = dr.GetString(dr.GetOrdinal("SignatureOffice"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("ReportSettings")))
                    {
                        objDocType.ReportSettings = dr.GetString(dr.GetOrdinal("ReportSettings"));
                    }
                    // One object is added per row, in the order the reader returns them.
                    lstDocumentTypeLanguage.Add(objDocType);
                }
            }

            return lstDocumentTypeLanguage;
        }



        #endregion

        #region Insert/Update/Delete

        /// <summary>
        /// Insere um novo registo
        /// </summary>
        /// <param name="obj"></param>
        public static void Insert(DocumentTypeLanguage obj)
        {
            // No checks happen here. The object goes to the data access layer as it is.
            DocumentoDataAccess.DocumentTypeLanguageInsert(obj);
        }

        /// <summary>
        /// Forwards the object unchanged. Which record gets updated is decided in the data access
        /// layer.
        /// </summary>
        public static void Update(DocumentTypeLanguage obj)
        {
            DocumentoDataAccess.DocumentTypeLanguageUpdate(obj);
        }




        #endregion
    }
}
