/*
 * Loads and saves expense templates and their per-language titles, mostly by passing calls to
 * TemplateExpenseDataAccess. GetTemplateExpenseByID builds a TemplateExpense column by column from
 * one reader, then fills TemplateExpenseLanguage with a second query. Language rows have their own
 * insert, update, delete and existence check. Two folder-level methods check or update the
 * language for a folder. CanDeleteTemplateExpense returns an open reader that the caller must
 * dispose.
 */
using System.Text;
using OBROTRA.DataAccess.Template;
using System.Data;
using OBROTRA.BusinessObjects.Template;
using OBROTRA.Util;
using System.ComponentModel;

namespace OBROTRA.BusinessEntities.Template
{
    public class TemplateExpenseBusinessRules : BaseBusinessRules
    {
        //GetAllExpenseTemplates
        public static DataSet GetAllExpenseTemplates()
        {
            return TemplateExpenseDataAccess.GetAllExpenseTemplates();
        }

        /// <summary>
        /// Starts from a TemplateExpense built with the requested id and copies each non-null
        /// column. Null columns, or no row at all, leave the constructor's values in place, except
        /// that a null IDKLCaseQuality or IDWRuleSet is set to -1 explicitly. cultureKey goes only
        /// to the main query.
        /// </summary>
        public static TemplateExpense GetTemplateExpenseByID(int IDKSITemplateExpenseToLoad, string cultureKey)
        {
            TemplateExpense myTemplateExpense = new TemplateExpense(IDKSITemplateExpenseToLoad);

            using (IDataReader dr = TemplateExpenseDataAccess.GetTemplateExpenseByID(IDKSITemplateExpenseToLoad, cultureKey))
            {
                //Carrega os dados principais da despesa
                while (dr.Read()) // So existe um resulset.
                {

                    // Each GetOrdinal lookup throws if the query stops returning that column name.
                    if (!dr.IsDBNull(dr.GetOrdinal("InternalReference")))
                    {
                        myTemplateExpense.InternalReference = dr.GetString(dr.GetOrdinal("InternalReference"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("Title")))
                    {
                        myTemplateExpense.Title = dr.GetString(dr.GetOrdinal("Title"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("IDCategory")))
                    {
                        myTemplateExpense.IDCategory = dr.GetInt32(dr.GetOrdinal("IDCategory"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("IDKLCaseQuality")))
                    {
                        myTemplateExpense.KLCaseQualityID = dr.GetInt32(dr.GetOrdinal("IDKLCaseQuality"));
                    }
                    else
                    {
                        myTemplateExpense.KLCaseQualityID = -1;
                    }

                    // The IDWRuleSet column is stored in the IDWorkflow property; the names
                    // differ, so searching for one will not find the other.
                    if (!dr.IsDBNull(dr.GetOrdinal("IDWRuleSet")))
                    {
                        myTemplateExpense.IDWorkflow = dr.GetInt32(dr.GetOrdinal("IDWRuleSet"));
                    }
                    else
                    {
                        myTemplateExpense.IDWorkflow = -1;
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("IDKLCaseStatusNext")))
                    {
                        myTemplateExpense.KLCaseStatusNextID = dr.GetInt32(dr.GetOrdinal("IDKLCaseStatusNext"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("Notes")))
                    {
                        myTemplateExpense.Notes = dr.GetString(dr.GetOrdinal("Notes"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("Value")))
                    {
                        myTemplateExpense.Value = dr.GetDecimal(dr.GetOrdinal("Value"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("IDUnit")))
                    {
                        myTemplateExpense.IDUnit = dr.GetInt32(dr.GetOrdinal("IDUnit"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("IDTax")))
                    {
                        myTemplateExpense.IDTax = dr.GetInt32(dr.GetOrdinal("IDTax"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("GenerateAlert")))
                    {
                        myTemplateExpense.GenerateAlert = dr.GetBoolean(dr.GetOrdinal("GenerateAlert"));
                    }

                    // GenerateTask and GenerateExpense are read through the GetDRInt32 helper
                    // rather than the IsDBNull pattern, so their handling of null columns is
                    // whatever that helper does.
                    myTemplateExpense.GenerateTask = GetDRInt32(dr, "GenerateTask");
                    myTemplateExpense.GenerateExpense = GetDRInt32(dr, "GenerateExpense");
                    if (!dr.IsDBNull(dr.GetOrdinal("IsActive")))
                    {
                        myTemplateExpense.IsActive = dr.GetBoolean(dr.GetOrdinal("IsActive"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("Exchange")))
                    {
                        // Exchange is read with GetDouble and then cast to decimal, so the column
                        // must be a floating-point type. A NaN, infinite or out-of-range value
                        // throws OverflowException on the cast.
                        myTemplateExpense.Exchange = (decimal)dr.GetDouble(dr.GetOrdinal("Exchange"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("IDCurrency")))
                    {
                        myTemplateExpense.IDCurrency = dr.GetInt32(dr.GetOrdinal("IDCurrency"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("Documented")))
                    {
                        myTemplateExpense.Documented = dr.GetBoolean(dr.GetOrdinal("Documented"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("Refund")))
                    {
                        myTemplateExpense.Refund = dr.GetBoolean(dr.GetOrdinal("Refund"));
                    }
                }
            }

            // Runs after the using block has closed the main reader, as a separate data-access
            // call, and runs even when no main row was found.
            myTemplateExpense.TemplateExpenseLanguage = GetTemplateExpenseLanguageByIDTemplateExpense(IDKSITemplateExpenseToLoad);

            return myTemplateExpense;

        }

        /// <summary>
        /// Get all TemplateExpenseLanguage for a specified IDTemplateExpense.
        /// </summary>
        /// <param name="idTemplateExpense"></param>
        /// <returns></returns>
        public static BindingList<TemplateExpenseLanguage> GetTemplateExpenseLanguageByIDTemplateExpense(int idTemplateExpense)
        {
            // BindingList raises list-change events for bound controls; with no rows the result is
            // an empty list, never null.
            BindingList<TemplateExpenseLanguage> templateExpenseLanguageList = new BindingList<TemplateExpenseLanguage>();
            TemplateExpenseLanguage templateExpenseLanguage;
            using (IDataReader dr = TemplateExpenseDataAccess.GetTemplateExpenseLanguageByIDTemplateExpense(idTemplateExpense))
            {
                while (dr.Read())
                {
                    templateExpenseLanguage = new TemplateExpenseLanguage();
                    templateExpenseLanguage.IDTemplateExpenseLanguage = GetDRInt32(dr, "IDTemplateExpenseLanguage");
                    templateExpenseLanguage.IDTemplateExpense = GetDRInt32(dr, "IDTemplateExpense");
                    templateExpenseLanguage.IDLanguage = GetDRInt32(dr, "IDLanguage");
                    templateExpenseLanguage.Title = GetDRString(dr, "Title");
                    templateExpenseLanguage.CreatedByUser = GetDRInt32(dr, "CreatedByUser");
                    // The audit dates and user ids go through the GetDRDate and GetDRInt32
                    // helpers, so their values for null columns come from those helpers.
                    templateExpenseLanguage.CreateDate = GetDRDate(dr, "CreateDate");
                    templateExpenseLanguage.ModifiedByUser = GetDRInt32(dr, "ModifiedByUser");
                    templateExpenseLanguage.ModifyDate = GetDRDate(dr, "ModifyDate");
                    templateExpenseLanguageList.Add(templateExpenseLanguage);
                }
            }
            return templateExpenseLanguageList;
        }

        public static void InsertTemplateExpense(TemplateExpense myTemplateExpense, int IDUser)
        {
            // The language rows that GetTemplateExpenseByID loads into TemplateExpenseLanguage
            // have their own save methods further down.
            TemplateExpenseDataAccess.InsertTemplateExpense(myTemplateExpense, IDUser);
        }

        public static void UpdateTemplateExpense(TemplateExpense myTemplateExpense, int IDUser)
        {
            TemplateExpenseDataAccess.UpdateTemplateExpense(myTemplateExpense, IDUser);
        }

        public static IDataReader CanDeleteTemplateExpense(int IDKSITemplateExpense)
        {
            // Returns the reader undisposed; the caller owns it and must close it.
            return TemplateExpenseDataAccess.CanDeleteTemplateExpense(IDKSITemplateExpense);
        }

        public static bool DeleteTemplateExpenseByID(int IDKSITemplateExpense)
        {
            return TemplateExpenseDataAccess.DeleteTemplateExpenseByID(IDKSITemplateExpense);
        }

        //Verifica se a referência interna de uma template de despesa já existe na BD
        public static bool CheckIfInternalReferenceIsUnique(int IDKSITemplateExpense, string InternalReference)
        {
            // The expense template's own id is sent along with the reference; the data layer
            // decides uniqueness.
            return TemplateExpenseDataAccess.CheckIfInternalReferenceIsUnique(IDKSITemplateExpense, InternalReference);
        }

        public static DataSet GetAllExpenseTemplatesForCombo()
        {
            return TemplateExpenseDataAccess.GetAllExpenseTemplatesForCombo();
        }

        /// <summary>
        /// Insert a new TemplateExpenseLanguage
        /// </summary>
        public static void TemplateExpenseLanguageInsert(TemplateExpenseLanguage obj)
        {
            TemplateExpenseDataAccess.TemplateExpenseLanguageInsert(obj);
        }

        /// <summary>
        /// Update an existing TemplateExpenseLanguage
        /// </summary>
        public static void TemplateExpenseLanguageUpdate(TemplateExpenseLanguage obj)
        {
            TemplateExpenseDataAccess.TemplateExpenseLanguageUpdate(obj);
        }

        /// <summary>
        /// Delete an existing TemplateExpenseLanguage
        /// </summary>
        public static void TemplateExpenseLanguageDelete(TemplateExpenseLanguage obj)
        {
            TemplateExpenseDataAccess.TemplateExpenseLanguageDelete(obj);
        }

        /// <summary>
        /// check if exists TemplateExpenseLanguage
        /// </summary>
        public static int TemplateExpenseLanguageCheckExists(int idTemplateExpense, int idLanguage)
        {
            // Returns the data layer's integer as is; what the number means is defined there.
            return TemplateExpenseDataAccess.TemplateExpenseLanguageCheckExists(idTemplateExpense, idLanguage);
        }

        /// <summary>
        /// Check expense language from folder and template language
        /// </summary>
        public static int ExpenseCheckLanguageByFolder(int idKLFolder, int idLanguage)
        {
            // Takes a folder id and a language id rather than a template id, and returns the data
            // layer's integer unchanged.
            return TemplateExpenseDataAccess.ExpenseCheckLanguageByFolder(idKLFolder, idLanguage);
        }

        /// <summary>
        /// Update expense language from folder and automatic language
        /// </summary>
        public static void ExpenseUpdateLanguage(int idKLFolder, int idLanguage, int idUser)
        {
            // Passes the folder, the language and idUser straight to the data layer in a single
            // call.
            TemplateExpenseDataAccess.ExpenseUpdateLanguage(idKLFolder, idLanguage, idUser);
        }
    }
}
