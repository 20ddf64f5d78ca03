using System.Data;
using System.Data.SqlClient;
using OBROTRA.BusinessObjects.Template;
using OBROTRA.DataAccess;
using OBROTRA.BusinessObjects;
using System.ComponentModel;

namespace OBROTRA.BusinessEntities.Template
{
    /// <summary>
    /// TemplateFee Rules Class
    /// </summary>
    public class TemplateFeeBusinessRules: BaseBusinessRules
    {
        #region GetAll
        /// <summary>
        /// Returns a list of records of the TemplateFee.
        /// </summary>
        /// <returns>Returned the DataSet</returns>
        public static DataSet GetAll(string currentCulture)
        {
            // The culture string is passed straight to the data layer, which chooses the
            // translated texts, so the same fee can come back with different titles for different
            // callers.
            return OBROTRA.DataAccess.Template.TemplateFeeDataAccess.GetAll(currentCulture);
        }

        /// <summary>
        /// Returns a list of records of the TemplateFee.
        /// </summary>
        /// <returns>Returned the DataSet</returns>
        public static DataSet GetAll(bool isActive, string currentCulture)
        {
            // Same as the overload above, but the data layer also filters on the active flag.
            return OBROTRA.DataAccess.Template.TemplateFeeDataAccess.GetAll(isActive, currentCulture);
        }
        #endregion

        #region Insert
        /// <summary>
        /// Inserts the TemplateFee info into the database.
        /// </summary> 
        /// <param name="myTemplateFee">Business object TemplateFee</param>
        public static void Insert(TemplateFee myTemplateFee, int idUser)
        {
            // The data layer returns the new identifier; it is written back onto the object so the
            // caller can go on to insert its translations with it.
            int response = OBROTRA.DataAccess.Template.TemplateFeeDataAccess.Insert(myTemplateFee, idUser);

            myTemplateFee.IDKSITemplateFee = response;
        }
        #endregion

        #region GetByID
        /// <summary>
        /// Returns a specific record of the TemplateFee.
        /// </summary>
        /// <param name="idOBROTRATemplateFee">Identifier of the fee</param>
        /// <returns>Returned the TemplateFee</returns>
        public static TemplateFee GetByID(int idOBROTRATemplateFee, string cultureKey)
        {
            // The object starts with the requested identifier, so when no row matches, the caller
            // gets this bare object back rather than null.
            TemplateFee myTemplateFee = new TemplateFee(idOBROTRATemplateFee);

            using (IDataReader dr = OBROTRA.DataAccess.Template.TemplateFeeDataAccess.GetByID(idOBROTRATemplateFee, cultureKey))
            {
                // Each row read overwrites the same object, so if the query returns several rows,
                // only the last one is kept.
                while (dr.Read())
                {
                    myTemplateFee.IDKSITemplateFee = BaseBusinessRules.GetDRInt32(dr, "IDKSITemplateFee");
                    myTemplateFee.IDKLFeeCategory = BaseBusinessRules.GetDRInt32(dr, "IDKLFeeCategory");
                    myTemplateFee.Title = BaseBusinessRules.GetDRString(dr, "Title");
                    myTemplateFee.TaskTreatment = BaseBusinessRules.GetDRString(dr, "TaskTreatment");
                    myTemplateFee.IDTax = BaseBusinessRules.GetDRInt32(dr, "IDTax");
                    myTemplateFee.RateSource = BaseBusinessRules.GetDRString(dr, "RateSource");
                    myTemplateFee.TaskRateOverlap = BaseBusinessRules.GetDRBoolean(dr, "TaskRateOverlap");
                    myTemplateFee.Value = BaseBusinessRules.GetDRDecimal(dr, "Value");
                    myTemplateFee.IsActive = BaseBusinessRules.GetDRBoolean(dr, "IsActive");
                    myTemplateFee.CreatedByUser = BaseBusinessRules.GetDRInt32(dr, "CreatedByUser");
                    myTemplateFee.CreateDate = BaseBusinessRules.GetDRDate(dr, "CreateDate");
                    myTemplateFee.ModifiedByUser = BaseBusinessRules.GetDRInt32(dr, "ModifiedByUser");
                    myTemplateFee.ModifyDate = BaseBusinessRules.GetDRDate(dr, "ModifyDate");
                }
            }

            // Translations are loaded with a second query after the first reader has been
            // disposed, and the culture key is not used for them, so every language is returned.
            myTemplateFee.TemplateFeeLanguage = TemplateFeeBusinessRules.GetTemplateFeeLanguageByIDTemplateFee(idOBROTRATemplateFee);

            return myTemplateFee;
        }

        /// <summary>
        /// Returns a TemplateFeeLanguage list of the TemplateFee.
        /// </summary>
        /// <param name="idOBROTRATemplateFee">Identifier of the TemplateFee</param>
        /// <returns>Returned the TemplateFeeLanguage list</returns>
        public static BindingList<TemplateFeeLanguage> GetTemplateFeeLanguageByIDTemplateFee(int idOBROTRATemplateFee)
        {
            BindingList<TemplateFeeLanguage> ltTemplateFeeLanguage = new BindingList<TemplateFeeLanguage>();
            TemplateFeeLanguage templateFeeLanguage;

            // Every row becomes a new entry in the list; when there are no rows, the result is an
            // empty list and never null.
            using (IDataReader dr = OBROTRA.DataAccess.Template.TemplateFeeDataAccess.GetTemplateFeeLanguageByIDTemplateFee(idOBROTRATemplateFee))
            {
                while(dr.Read())
                {
                    // A new instance is created for each row, because reusing one object would
                    // leave the list holding many references to the last row.
                    templateFeeLanguage = new TemplateFeeLanguage();

                    templateFeeLanguage.IDTemplateFeeLanguage = BaseBusinessRules.GetDRInt32(dr, "IDTemplateFeeLanguage");
                    templateFeeLanguage.IDTemplateFee = BaseBusinessRules.GetDRInt32(dr, "IDTemplateFee");
                    templateFeeLanguage.IDLanguage = BaseBusinessRules.GetDRInt32(dr, "IDLanguage");
                    templateFeeLanguage.Title = BaseBusinessRules.GetDRString(dr, "Title");
                    templateFeeLanguage.CreatedByUser = BaseBusinessRules.GetDRInt32(dr, "CreatedByUser");
                    templateFeeLanguage.CreateDate = BaseBusinessRules.GetDRDate(dr, "CreateDate");
                    templateFeeLanguage.ModifiedByUser = BaseBusinessRules.GetDRInt32(dr, "ModifiedByUser");
                    templateFeeLanguage.ModifyDate = BaseBusinessRules.GetDRDate(dr, "ModifyDate");

                    ltTemplateFeeLanguage.Add(templateFeeLanguage);
                }
            }

            return ltTemplateFeeLanguage;
        }
        #endregion

        #region Update
        /// <summary>
        /// Updates a specific record of the TemplateFee.
        /// </summary>
        /// <param name="myTemplateFee">Business object TemplateFee</param>
        public static void Update(TemplateFee myTemplateFee, int IDUser)
        {
            OBROTRA.DataAccess.Template.TemplateFeeDataAccess.Update(myTemplateFee, IDUser);
        }
        #endregion

        #region CanDelete
        /// <summary>
        /// Verifies if the record can be deleted.
        /// </summary>
        /// <param name="IDKSITemplateFee">Identifier of the fee</param> 
		/// <returns>Returned the OUTPUT param of the stored procedure</returns>
		public static IDataReader CanDelete(int IDKSITemplateFee)
        {
            // The reader is returned open, so the caller owns it and must dispose it to release
            // the connection.
            return OBROTRA.DataAccess.Template.TemplateFeeDataAccess.CanDelete(IDKSITemplateFee);
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletes a specific record of the TemplateFee.
        /// </summary>
        /// <param name="IDKSITemplateFee">Identifier of the fee</param>
        public static bool DeleteByID(int IDKSITemplateFee)
        {
            return OBROTRA.DataAccess.Template.TemplateFeeDataAccess.DeleteByID(IDKSITemplateFee);
        }
        #endregion

        #region TemplateFeeLanguage

        #region Insert
        /// <summary>
        /// Inserts the TemplateFeeLanguage info into the database.
        /// </summary> 
        /// <param name="obj">Business object TemplateFeeLanguage</param>
        public static void TemplateFeeLanguageInsert(TemplateFeeLanguage obj)
        {
            OBROTRA.DataAccess.Template.TemplateFeeDataAccess.TemplateFeeLanguageInsert(obj);
        }
        #endregion

        #region Update
        /// <summary>
        /// Updates a specific record of the TemplateFeeLanguage.
        /// </summary>
        /// <param name="obj">Business object TemplateFeeLanguage</param>
        public static void TemplateFeeLanguageUpdate(TemplateFeeLanguage obj)
        {
            OBROTRA.DataAccess.Template.TemplateFeeDataAccess.TemplateFeeLanguageUpdate(obj);
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletes a specific record of the TemplateFeeLanguage.
        /// </summary>
        /// <param name="obj">Business object TemplateFeeLanguage</param>
        public static void TemplateFeeLanguageDelete(TemplateFeeLanguage obj)
        {
            OBROTRA.DataAccess.Template.TemplateFeeDataAccess.TemplateFeeLanguageDelete(obj);
        }
        #endregion

        #region TemplateFeeLanguageCheckExists
        /// <summary>
        /// Verifies if the record exists.
        /// </summary>
        /// <returns>Returned the OUTPUT param of the stored procedure</returns>
        public static int TemplateFeeLanguageCheckExists(int idTemplateTask, int idLanguage)
        {
            // The result is whatever output parameter the stored procedure sets; the parameter is
            // named for a task template, but it is passed to the fee-translation check.
            return OBROTRA.DataAccess.Template.TemplateFeeDataAccess.TemplateFeeLanguageCheckExists(idTemplateTask, idLanguage);
        }
        #endregion

        #endregion

        #region TemplateFeeCategory
        /// <summary>
        /// Returns the TemplateFee categories.
        /// </summary>
        /// <returns>Returned the DataSet</returns>
        public static DataSet TemplateFeeCategory()
        {
            // This returns the category list that fee templates refer to by IDKLFeeCategory.
            return OBROTRA.DataAccess.Template.TemplateFeeDataAccess.TemplateFeeCategory();
        }
        #endregion
    }
}
