/*
 * Static rules for case marks that pass reads and deletes to KLCaseMarkDataAccess. One path
 * assembles a single mark with its deadline, endorsement and invoice data. The other returns a
 * DataSet whose four tables are joined by named relations so callers can walk from a mark to its
 * child rows.
 */
using System.Data;
using OBROTRA.BusinessObjects.Case;

using OBROTRA.DataAccess.Case;

namespace OBROTRA.BusinessEntities.Processo
{
    public class KLCaseMarkBusinessRules:BaseBusinessRules
    {
        /// <summary>
        /// Load the KLCaseMark filtred by idKLCase
        /// </summary>
        public static KLCaseMark KLCaseMarkGet(int idKLCase)
        {
            // A blank instance is returned when no record exists, so callers never receive null.
            KLCaseMark klCaseMark = new KLCaseMark();

            KLCaseMark objKLCaseMark = OBROTRA.DataAccess.Case.KLCaseMarkDataAccess.KLCaseMarkGet(idKLCase);

            if (objKLCaseMark != null)
            {
                // The dependents are fetched by the loaded record's IDKLCaseMark, not by idKLCase.
                klCaseMark = objKLCaseMark;
                //region - carregar os dependentes
                klCaseMark.KLCaseMarkDeadline = OBROTRA.DataAccess.Case.KLCaseMarkDataAccess.KLCaseMarkDeadlineGet(klCaseMark.IDKLCaseMark);
                klCaseMark.KLCaseMarkEndorsement = OBROTRA.DataAccess.Case.KLCaseMarkDataAccess.KLCaseMarkEndorsementGet(klCaseMark.IDKLCaseMark);
                klCaseMark.KLCaseMarkInvoice = OBROTRA.DataAccess.Case.KLCaseMarkDataAccess.KLCaseMarkInvoiceGet(klCaseMark.IDKLCaseMark);
                //endregion
            }
            return klCaseMark;
        }

        /// <summary>
        /// Get all the KLCaseMark by a language
        /// </summary>
        /// <param name="cultureKey">Language of the user</param>
        public static DataSet KLCaseMarkGetAll(string cultureKey)
        { 
            DataSet ds = OBROTRA.DataAccess.Case.KLCaseMarkDataAccess.KLCaseMarkGetAll(cultureKey);

            // Expects at least four tables in this order: marks, invoices, endorsements,
            // deadlines, each with an IDKLCaseMark column. Callers fetch child rows by these
            // relation names. This constructor also creates constraints, so duplicate parent IDs
            // or child rows without a parent make Add throw.
            DataRelation relInvoice = new DataRelation("KLCaseMarkInvoice", ds.Tables[0].Columns["IDKLCaseMark"], ds.Tables[1].Columns["IDKLCaseMark"]);
            ds.Relations.Add(relInvoice);

            DataRelation relEndorsement = new DataRelation("KLCaseMarkEndorsement", ds.Tables[0].Columns["IDKLCaseMark"], ds.Tables[2].Columns["IDKLCaseMark"]);
            ds.Relations.Add(relEndorsement);

            DataRelation relDeadline = new DataRelation("KLCaseMarkDeadline", ds.Tables[0].Columns["IDKLCaseMark"], ds.Tables[3].Columns["IDKLCaseMark"]);
            ds.Relations.Add(relDeadline);

            return ds;
        }

        /// <summary>
        /// Delete the selected KLCaseMark and his dependents
        /// </summary>
        public static void KLCaseMarkDelete(int idKLCaseMark)
        {
            OBROTRA.DataAccess.Case.KLCaseMarkDataAccess.KLCaseMarkDelete(idKLCaseMark);
        }

        /// <summary>
        /// Get all the KLCaseMark of a kLCase
        /// </summary>
        public static IDataReader KLCaseMarkByIDKLCaseGet(int idKLCase)
        {
            // The reader is handed to the caller, who is responsible for closing it after reading.
            return OBROTRA.DataAccess.Case.KLCaseMarkDataAccess.KLCaseMarkByIDKLCaseGet(idKLCase);
        }
    }
}
