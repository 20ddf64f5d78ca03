/*
 * Passes template deadline reads and writes through to TemplateDeadlineDataAccess. The one method
 * with logic of its own is GetTemplateDeadlineByID, which builds a TemplateDeadline from a reader
 * column by column. The list queries return their DataSets unchanged, and
 * CanDeleteTemplateDeadline hands its open reader to the caller.
 */
using System.Text;
using OBROTRA.DataAccess.Template;
using System.Data;
using OBROTRA.BusinessObjects.Template;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.Template
{
    public class TemplateDeadlineBusinessRules : BaseBusinessRules
    {
        //GetAllDeadlineTemplates
        public static DataSet GetAllDeadlineTemplates()
        {
            return TemplateDeadlineDataAccess.GetAllDeadlineTemplates();
        }

        /// <summary>
        /// Starts from a TemplateDeadline constructed with the requested id, then copies each
        /// column only when it is not DBNull. Null columns, or no row at all, leave the
        /// constructor's values in place; if several rows came back, later rows overwrite earlier
        /// ones.
        /// </summary>
        public static TemplateDeadline GetTemplateDeadlineByID(int IDKSITemplateDeadlineToLoad)
        {
            TemplateDeadline myTemplateDeadline = new TemplateDeadline(IDKSITemplateDeadlineToLoad);

            using (IDataReader dr = TemplateDeadlineDataAccess.GetTemplateDeadlineByID(IDKSITemplateDeadlineToLoad))
            {
                //Carrega os dados principais do prazo
                while (dr.Read()) // So existe um resulset.
                {
                    // Columns are looked up by name through GetOrdinal, which throws if the query
                    // no longer returns a column with that name.
                    if (!dr.IsDBNull(dr.GetOrdinal("Title")))
                    {
                        myTemplateDeadline.Title = dr.GetString(dr.GetOrdinal("Title"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("IDType")))
                    {
                        myTemplateDeadline.IDType = dr.GetInt32(dr.GetOrdinal("IDType"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("DurationDays")))
                    {
                        myTemplateDeadline.DurationDays = dr.GetInt32(dr.GetOrdinal("DurationDays"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("Notes")))
                    {
                        myTemplateDeadline.Notes = dr.GetString(dr.GetOrdinal("Notes"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("PublishOutlook")))
                    {
                        myTemplateDeadline.PublishOutlook = dr.GetBoolean(dr.GetOrdinal("PublishOutlook"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("PublishLawfirm")))
                    {
                        myTemplateDeadline.PublishLawfirm = dr.GetBoolean(dr.GetOrdinal("PublishLawfirm"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("IsActive")))
                    {
                        myTemplateDeadline.IsActive = dr.GetBoolean(dr.GetOrdinal("IsActive"));
                    }
                }
            }

            return myTemplateDeadline;

        }

        public static void InsertTemplateDeadline(TemplateDeadline myTemplateDeadline, int IDUser)
        {
            TemplateDeadlineDataAccess.InsertTemplateDeadline(myTemplateDeadline, IDUser);
        }

        public static void UpdateTemplateDeadline(TemplateDeadline myTemplateDeadline, int IDUser)
        {
            TemplateDeadlineDataAccess.UpdateTemplateDeadline(myTemplateDeadline, IDUser);
        }

        /// <summary>
        /// Returns the reader without disposing it; the caller owns it and must close it.
        /// </summary>
        public static IDataReader CanDeleteTemplateDeadline(int IDKSITemplateDeadline)
        {
            return TemplateDeadlineDataAccess.CanDeleteTemplateDeadline(IDKSITemplateDeadline);
        }

        public static bool DeleteTemplateDeadlineByID(int IDKSITemplateDeadline)
        {
            return TemplateDeadlineDataAccess.DeleteTemplateDeadlineByID(IDKSITemplateDeadline);
        }

        //Verifica se uma template de prazo já existe na BD
        public static bool CheckIfInternalReferenceIsUnique(int IDKSITemplateDeadline, string InternalReference)
        {
            // The template's own id is sent along with the reference; the uniqueness test itself
            // runs in the data layer.
            return TemplateDeadlineDataAccess.CheckIfInternalReferenceIsUnique(IDKSITemplateDeadline, InternalReference);
        }

        public static DataSet GetAllDeadlineTemplatesForCombo()
        {
            return TemplateDeadlineDataAccess.GetAllDeadlineTemplatesForCombo();
        }
    }
}
