using System.Data;
using System.Data.SqlClient;
using OBROTRA.BusinessObjects.Template;
using OBROTRA.DataAccess;
using OBROTRA.BusinessObjects;
using System.ComponentModel;

namespace OBROTRA.BusinessEntities.Template
{
    /// <summary>
    /// Lawsuit TemplateTask Rules Class
    /// </summary>
    public class TemplateTaskBusinessRules : BaseBusinessRules
    {
        #region GetList
        /// <summary>
        /// Returns a list of records of the TemplateTask.
        /// </summary>
        /// <returns>Returned the DataSet</returns>
        public static DataSet GetAllTaskTemplates()
        {
            // This passes straight to the data layer; no culture is passed here, unlike the fee
            // list.
            return OBROTRA.DataAccess.Template.TemplateTaskDataAccess.GetAllTaskTemplates();
        }
        #endregion

        #region Insert
        /// <summary>
        /// Inserts the TemplateTask info into the database.
        /// </summary> 
        /// <param name="myTemplateTask">Business object TemplateTask</param>
        /// <param name="IDUser">Identifier of the User</param>
        public static void InsertTemplateTask(TemplateTask myTemplateTask, int IDUser)
        {
            // The template row must be inserted first, because the case-status entries below need
            // its new identifier.
            int response = OBROTRA.DataAccess.Template.TemplateTaskDataAccess.InsertTemplateTask(myTemplateTask, IDUser);

            // The new identifier is copied back so the caller's object now refers to the stored
            // row.
            myTemplateTask.IDKSITemplate = response;

            //CaseStatus 
            myTemplateTask.TemplateCaseStatusConfig.Added.ForEach(tcs => tcs.IDKSITemplateTask = response);
            // The status configuration is saved only after the added entries have been stamped
            // with the new template id; if this order were reversed, they would be saved with no
            // parent.
            TemplateCaseStatusBusinessRules.ConfigirationSet(myTemplateTask.TemplateCaseStatusConfig);
        }
        #endregion

        #region GetByID
        /// <summary>
        /// Returns a specific record of the TemplateTask.
        /// </summary>
        /// <param name="IDKSITemplateTask">Identifier of the template</param>
        /// <returns>Returned the TemplateTask</returns>
        public static TemplateTask GetTemplateTaskByID(int IDKSITemplateTask, string cultureKey)
        {
            // When no row matches, the caller receives an object that holds only the requested
            // identifier.
            TemplateTask myTemplateTask = new TemplateTask(IDKSITemplateTask);

            using (IDataReader dr = OBROTRA.DataAccess.Template.TemplateTaskDataAccess.GetTemplateTaskByID(IDKSITemplateTask, cultureKey))
            {
                // The fields are overwritten for each row, so only the last row's values survive.
                while (dr.Read())
                {
                    myTemplateTask.InternalReference = BaseBusinessRules.GetDRString(dr, "InternalReference");

                    myTemplateTask.Title = BaseBusinessRules.GetDRString(dr, "Title");
                    myTemplateTask.CategoryID = BaseBusinessRules.GetDRInt32(dr, "IDCategory");
                    myTemplateTask.KLCaseQualityID = BaseBusinessRules.GetDRInt32(dr, "IDKLCaseQuality");
                    myTemplateTask.IDWorkflow = BaseBusinessRules.GetDRInt32(dr, "IDWRuleSet");
                    myTemplateTask.KLCaseStatusNextID = BaseBusinessRules.GetDRInt32(dr, "IDKLCaseStatusNext");

                    myTemplateTask.Notes = BaseBusinessRules.GetDRString(dr, "Notes");
                    myTemplateTask.HourValue = BaseBusinessRules.GetDRDecimal(dr, "HourValue");
                    myTemplateTask.GenerateAlert = BaseBusinessRules.GetDRBoolean(dr, "GenerateAlert");
                    myTemplateTask.GenerateTask = BaseBusinessRules.GetDRInt32(dr, "GenerateTask");
                    myTemplateTask.GenerateExpense = BaseBusinessRules.GetDRInt32(dr, "GenerateExpense");
                    myTemplateTask.GenerateFee = BaseBusinessRules.GetDRBoolean(dr, "GenerateFee");
                    myTemplateTask.IsActive = BaseBusinessRules.GetDRBoolean(dr, "IsActive");

                    myTemplateTask.TimeProducedDefault = BaseBusinessRules.GetDRInt32(dr, "TimeProducedDefault");
                    myTemplateTask.TimeProducedType = BaseBusinessRules.GetDRString(dr, "TimeProducedType");
                    myTemplateTask.TimeBilledMinimum = BaseBusinessRules.GetDRInt32(dr, "TimeBilledMinimum");
                    myTemplateTask.TimeBilledType = BaseBusinessRules.GetDRString(dr, "TimeBilledType");
                    myTemplateTask.IDCategoryFolder = BaseBusinessRules.GetDRInt32(dr, "IDCategoryFolder");
                    myTemplateTask.MultipleFactor = BaseBusinessRules.GetDRInt32(dr, "MultipleFactor");

                    //Fees
                    if (!dr.IsDBNull(dr.GetOrdinal("FeeValue")))
                        myTemplateTask.FeeValue = dr.GetDecimal(dr.GetOrdinal("FeeValue"));
                    else
                        myTemplateTask.FeeValue = -1;
                }
            }

            // Translations are fetched without the culture key, so all languages are loaded
            // together.
            myTemplateTask.TemplateTaskLanguage = TemplateTaskBusinessRules.GetTemplateTaskLanguageByIDTemplateTask(IDKSITemplateTask);

            return myTemplateTask;
        }

        /// <summary>
        /// Returns a TemplateTaskLanguage list of the TemplateTask.
        /// </summary>
        /// <param name="idTemplateTask">Identifier of the TemplateTask</param>
        /// <returns>Returned the TemplateTaskLanguage list</returns>
        public static BindingList<TemplateTaskLanguage> GetTemplateTaskLanguageByIDTemplateTask(int idTemplateTask)
        {
            // The list is always created, so callers get an empty list when the template has no
            // translations.
            BindingList<TemplateTaskLanguage> ltTemplateTaskLanguage = new BindingList<TemplateTaskLanguage>();

            using (IDataReader dr = OBROTRA.DataAccess.Template.TemplateTaskDataAccess.GetTemplateTaskLanguageByIDTemplateTask(idTemplateTask))
            {
                while (dr.Read())
                {
                    // The object is declared inside the loop, so each row gets its own instance in
                    // the list.
                    TemplateTaskLanguage templateTaskLanguage = new TemplateTaskLanguage();

                    templateTaskLanguage.IDTemplateTaskLanguage = BaseBusinessRules.GetDRInt32(dr, "IDTemplateTaskLanguage");
                    templateTaskLanguage.IDTemplateTask = BaseBusinessRules.GetDRInt32(dr, "IDTemplateTask");
                    templateTaskLanguage.IDLanguage = BaseBusinessRules.GetDRInt32(dr, "IDLanguage");
                    templateTaskLanguage.Title = BaseBusinessRules.GetDRString(dr, "Title");
                    templateTaskLanguage.CreatedByUser = BaseBusinessRules.GetDRInt32(dr, "CreatedByUser");
                    templateTaskLanguage.CreateDate = BaseBusinessRules.GetDRDate(dr, "CreateDate");
                    templateTaskLanguage.ModifiedByUser = BaseBusinessRules.GetDRInt32(dr, "ModifiedByUser");
                    templateTaskLanguage.ModifyDate = BaseBusinessRules.GetDRDate(dr, "ModifyDate");

                    ltTemplateTaskLanguage.Add(templateTaskLanguage);
                }
            }

            return ltTemplateTaskLanguage;
        }
        #endregion

        #region Update
        /// <summary>
        /// Updates a specific record of the TemplateTask.
        /// </summary>
        /// <param name="myTemplateTask">Business object TemplateTask</param>
        /// <param name="IDUser">Identifier of the User</param>
        public static void UpdateTemplateTask(TemplateTask myTemplateTask, int IDUser)
        {
            // Only entries that are already linked to this template are saved here; unlike insert,
            // no identifier is stamped onto newly added entries.
            OBROTRA.DataAccess.Template.TemplateTaskDataAccess.UpdateTemplateTask(myTemplateTask, IDUser);

            //CaseStatus 
            TemplateCaseStatusBusinessRules.ConfigirationSet(myTemplateTask.TemplateCaseStatusConfig);
        }
        #endregion

        #region Delete
        /// <summary>
        /// Verifies if the record have any issue that impeads of being deleted.
        /// </summary>
        /// <param name="IDKSITemplateTask">Identifier of the Template</param>
        /// <returns>Returned the OUTPUT param of the stored procedure</returns>
        public static IDataReader CanDeleteTemplateTask(int IDKSITemplateTask)
        {
            // The caller must dispose the returned reader, because it keeps the connection open.
            return OBROTRA.DataAccess.Template.TemplateTaskDataAccess.CanDeleteTemplateTask(IDKSITemplateTask);
        }

        /// <summary>
        /// Delete the record.
        /// </summary>
        /// <param name="IDKSITemplateTask">Identifier of the Template</param>
        public static bool DeleteTemplateTaskByID(int IDKSITemplateTask)
        {
            return OBROTRA.DataAccess.Template.TemplateTaskDataAccess.DeleteTemplateTaskByID(IDKSITemplateTask);
        }
        #endregion

        #region CheckIfInternalReferenceIsUnique
        /// <summary>
        /// Checks if there is a Template with same InternalReference
        /// </summary>
        public static bool CheckIfInternalReferenceIsUnique(int IDKSITemplateTask, string InternalReference)
        {
            // The current template's id is passed in, presumably so that a record is not counted
            // as a duplicate of itself when it is edited.
            return OBROTRA.DataAccess.Template.TemplateTaskDataAccess.CheckIfInternalReferenceIsUnique(IDKSITemplateTask, InternalReference);
        }
        #endregion

        #region GetAll        
        /// <summary>
        /// Returns all data records
        /// </summary>
        /// <returns>Returned the DataSet</returns>
        public static DataSet GetAllTaskTemplatesForCombo()
        {
            // This is a separate query from GetAllTaskTemplates, meant for filling selection
            // lists.
            return OBROTRA.DataAccess.Template.TemplateTaskDataAccess.GetAllTaskTemplatesForCombo();
        }
        #endregion


        #region TemplateTaskLanguage
        /// <summary>
        /// Inserts the TemplateTaskLanguage info into the database.
        /// </summary> 
        /// <param name="obj">Business object TemplateTaskLanguage</param> 
        public static void TemplateTaskLanguageInsert(TemplateTaskLanguage obj)
        {
            OBROTRA.DataAccess.Template.TemplateTaskDataAccess.TemplateTaskLanguageInsert(obj);
        }

        /// <summary>
        /// Updates a specific record of the TemplateTaskLanguage.
        /// </summary>
        /// <param name="obj">Business object TemplateTaskLanguage</param>
        public static void TemplateTaskLanguageUpdate(TemplateTaskLanguage obj)
        {
            OBROTRA.DataAccess.Template.TemplateTaskDataAccess.TemplateTaskLanguageUpdate(obj);
        }

        /// <summary>
        /// Deletes a specific record of the TemplateTaskLanguage.
        /// </summary>
        /// <param name="obj">Business object TemplateTaskLanguage</param>
        public static void TemplateTaskLanguageDelete(TemplateTaskLanguage obj)
        {
            OBROTRA.DataAccess.Template.TemplateTaskDataAccess.TemplateTaskLanguageDelete(obj);
        }

        /// <summary>
        /// Verifies if the record exists.
        /// </summary>
        /// <returns>Returned the OUTPUT param of the stored procedure</returns>
        public static int TemplateTaskLanguageCheckExists(int idTemplateTask, int idLanguage)
        {
            return OBROTRA.DataAccess.Template.TemplateTaskDataAccess.TemplateTaskLanguageCheckExists(idTemplateTask, idLanguage);
        }
        #endregion
    }
}
