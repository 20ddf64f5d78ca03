/*
 * Wraps the stored procedures for fee templates, their per-language titles and fee categories as
 * pairs of static methods. In each pair, a convenience overload takes the default Database from
 * the _dbOBROTRA property and forwards to an overload that takes the Database explicitly. Each
 * worker builds a stored-procedure command, adds named inputs with SPAddInParameter and runs it
 * through a BaseDataAccess helper. Insert returns the new key instead of storing it on the
 * TemplateFee, so the caller has to put it in IDKSITemplateFee before Update can find the row.
 * Culture-dependent reads pass a culture key alongside any filter.
 */
using System;

using System.Data;
using System.Data.Common;
using OBROTRA.Util;
using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.Template;

namespace OBROTRA.DataAccess.Template
{
    public class TemplateFeeDataAccess : BaseDataAccess
    {
        /// <summary>
        /// A property rather than a field, so ConnectionManager is asked for the Database on every
        /// access instead of once when the class is first used.
        /// </summary>
        private static Microsoft.Practices.EnterpriseLibrary.Data.Database _dbOBROTRA
        {
            get
            {
                return ConnectionManager.GetInstance().DBKSIInstance();
            }
        }

        #region GetAll
        /// <summary>
        /// Wrapper overloads always use the default Database; pass a Database to the matching
        /// overload to run against another instance.
        /// </summary>
        public static DataSet GetAll(bool isActive, string currentCulture)
        {
            return GetAll(_dbOBROTRA, isActive,currentCulture);
        }

        public static DataSet GetAll(string currentCulture)
        {
            return GetAll(_dbOBROTRA,  currentCulture);
        }

        public static DataSet GetAll(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string currentCulture)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateFeeGetAll");
            SPAddInParameter(db, mySqlCommand, "@CultureKey", currentCulture);
            return SQLExecuteDataSet(db, mySqlCommand);
        }

        public static DataSet GetAll(Microsoft.Practices.EnterpriseLibrary.Data.Database db, bool isActive, string currentCulture)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateFeeGetAll");
            SPAddInParameter(db, mySqlCommand, "@IsActive", isActive);
            SPAddInParameter(db, mySqlCommand, "@CultureKey", currentCulture);
            return SQLExecuteDataSet(db, mySqlCommand);
        }
        #endregion

        #region Insert

        public static int Insert(TemplateFee myTemplateFee, int idUser)
        {
           return Insert(_dbOBROTRA, myTemplateFee,  idUser);
        }

        public static int Insert(Microsoft.Practices.EnterpriseLibrary.Data.Database db, TemplateFee myTemplateFee, int idUser)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateFeeInsert");

            SPAddInParameter(db, mySqlCommand, "@IDKLFeeCategory", myTemplateFee.IDKLFeeCategory);
            SPAddInParameter(db, mySqlCommand, "@Title", myTemplateFee.Title);
            SPAddInParameter(db, mySqlCommand, "@TaskTreatment", myTemplateFee.TaskTreatment);
            SPAddInParameter(db, mySqlCommand, "@IDTax", myTemplateFee.IDTax);
            SPAddInParameter(db, mySqlCommand, "@RateSource", myTemplateFee.RateSource);
            SPAddInParameter(db, mySqlCommand, "@TaskRateOverlap", myTemplateFee.TaskRateOverlap);
            SPAddInParameter(db, mySqlCommand, "@Value", myTemplateFee.Value);
            SPAddInParameter(db, mySqlCommand, "@IsActive", myTemplateFee.IsActive);
            SPAddInParameter(db, mySqlCommand, "@CreatedByUser", idUser);
            
            // The procedure's scalar is handed back to the caller and is not written into
            // myTemplateFee.IDKSITemplateFee.
            return SQLExecuteScalar(db, mySqlCommand);
        }
        #endregion
       
        #region GetByID
        public static IDataReader GetByID(int IDKSITemplateFee, string cultureKey)
        {
            return GetByID(_dbOBROTRA, IDKSITemplateFee, cultureKey);
        }

        /// <summary>
        /// Returns an open reader for one fee template localised by cultureKey; the caller owns it
        /// and should close it after reading.
        /// </summary>
        public static IDataReader GetByID(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int IDKSITemplateFee, string cultureKey)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateFeeGetByID");
            SPAddInParameter(db, mySqlCommand, "@IDKSITemplateFee", IDKSITemplateFee);
            SPAddInParameter(db, mySqlCommand, "@CultureKey", cultureKey);
            return SQLExecuteReader(db, mySqlCommand);
        }
        #endregion

        #region Update
        public static void Update(TemplateFee myTemplateFee, int idUser)
        {
            Update(_dbOBROTRA, myTemplateFee,  idUser );
        }

        public static void Update(Microsoft.Practices.EnterpriseLibrary.Data.Database db, TemplateFee myTemplateFee, int idUser)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateFeeUpdate");

            SPAddInParameter(db, mySqlCommand, "@IDKSITemplateFee", myTemplateFee.IDKSITemplateFee);
            SPAddInParameter(db, mySqlCommand, "@IDKLFeeCategory", myTemplateFee.IDKLFeeCategory);
            SPAddInParameter(db, mySqlCommand, "@Title", myTemplateFee.Title);
            SPAddInParameter(db, mySqlCommand, "@TaskTreatment", myTemplateFee.TaskTreatment);
            SPAddInParameter(db, mySqlCommand, "@IDTax", myTemplateFee.IDTax);
            SPAddInParameter(db, mySqlCommand, "@RateSource", myTemplateFee.RateSource);
            SPAddInParameter(db, mySqlCommand, "@TaskRateOverlap", myTemplateFee.TaskRateOverlap);
            SPAddInParameter(db, mySqlCommand, "@Value", myTemplateFee.Value);
            SPAddInParameter(db, mySqlCommand, "@IsActive", myTemplateFee.IsActive);
            SPAddInParameter(db, mySqlCommand, "@ModifiedByUser", idUser);
            
            SQLExecuteNonQuery(db, mySqlCommand);
        }
        #endregion

        #region CanDelete
        public static IDataReader CanDelete(int IDKSITemplateFee)
        {
            return CanDelete(_dbOBROTRA, IDKSITemplateFee);
        }

        /// <summary>
        /// This overload is private, so outside code can run the check only against the default
        /// Database through the public overload above; the same holds for DeleteByID.
        /// </summary>
        private static IDataReader CanDelete(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int IDKSITemplateFee)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateFeeCanDelete");
            SPAddInParameter(db, mySqlCommand, "@IDKSITemplateFee", IDKSITemplateFee);
            return SQLExecuteReader(db, mySqlCommand);
        }
        #endregion

        #region Delete
        public static bool DeleteByID(int IDKSITemplateTask)
        {
            return DeleteByID(_dbOBROTRA, IDKSITemplateTask);
        }

        /// <summary>
        /// Returns the bool produced by SQLExecuteBoolean; CanDelete is not called here, so any
        /// pre-check is up to the caller.
        /// </summary>
        private static bool DeleteByID(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int IDKSITemplateFee)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateFeeDelete");
            SPAddInParameter(db, mySqlCommand, "@IDKSITemplateFee", IDKSITemplateFee);
            return SQLExecuteBoolean(db, mySqlCommand);
        }
        #endregion
        
        #region TaskTemplateCombo
        public static DataSet GetAllTaskTemplatesForCombo()
        {
            return GetAllTaskTemplatesForCombo(_dbOBROTRA);
        }

        /// <summary>
        /// Takes no parameters; the DataSet comes straight from spTemplateTaskGetAllForCombo.
        /// </summary>
        public static DataSet GetAllTaskTemplatesForCombo(Microsoft.Practices.EnterpriseLibrary.Data.Database db)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateTaskGetAllForCombo");
            return SQLExecuteDataSet(db, mySqlCommand);
        }
        #endregion

        #region TemplateFeeLanguage

        public static IDataReader GetTemplateFeeLanguageByIDTemplateFee(int idTemplateFee)
        {
            return GetTemplateFeeLanguageByIDTemplateFee(_dbOBROTRA, idTemplateFee);
        }

        public static IDataReader GetTemplateFeeLanguageByIDTemplateFee(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int idTemplateFee)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateFeeLanguageGetByIDTemplateFee");
            SPAddInParameter(db, mySqlCommand, "@IDTemplateFee", idTemplateFee);
            return SQLExecuteReader(db, mySqlCommand);
        }

        public static void TemplateFeeLanguageInsert(TemplateFeeLanguage obj)
        {
            TemplateFeeLanguageInsert(_dbOBROTRA, obj);
        }

        /// <summary>
        /// Adds one title for a language; the creating user is read from obj.CreatedByUser, and no
        /// ID comes back into obj.
        /// </summary>
        public static void TemplateFeeLanguageInsert(Microsoft.Practices.EnterpriseLibrary.Data.Database db, TemplateFeeLanguage obj)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateFeeLanguageInsert");
            SPAddInParameter(db, mySqlCommand, "@IDTemplateFee", obj.IDTemplateFee);
            SPAddInParameter(db, mySqlCommand, "@IDLanguage", obj.IDLanguage);
            SPAddInParameter(db, mySqlCommand, "@Title", obj.Title);
            SPAddInParameter(db, mySqlCommand, "@CreatedByUser", obj.CreatedByUser);
            SQLExecuteNonQuery(db, mySqlCommand);
        }

        public static void TemplateFeeLanguageUpdate(TemplateFeeLanguage obj)
        {
            TemplateFeeLanguageUpdate(_dbOBROTRA, obj);
        }

        /// <summary>
        /// Update and delete target the language row by IDTemplateFeeLanguage rather than by the
        /// parent fee template; update takes the user from obj.ModifiedByUser.
        /// </summary>
        public static void TemplateFeeLanguageUpdate(Microsoft.Practices.EnterpriseLibrary.Data.Database db, TemplateFeeLanguage obj)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateFeeLanguageUpdate");
            SPAddInParameter(db, mySqlCommand, "@IDTemplateFeeLanguage", obj.IDTemplateFeeLanguage);
            SPAddInParameter(db, mySqlCommand, "@IDLanguage", obj.IDLanguage);
            SPAddInParameter(db, mySqlCommand, "@Title", obj.Title);
            SPAddInParameter(db, mySqlCommand, "@ModifiedByUser", obj.ModifiedByUser);
            SQLExecuteNonQuery(db, mySqlCommand);
        }

        public static void TemplateFeeLanguageDelete(TemplateFeeLanguage obj)
        {
            TemplateFeeLanguageDelete(_dbOBROTRA, obj);
        }

        public static void TemplateFeeLanguageDelete(Microsoft.Practices.EnterpriseLibrary.Data.Database db, TemplateFeeLanguage obj)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateFeeLanguageDelete");
            SPAddInParameter(db, mySqlCommand, "@IDTemplateFeeLanguage", obj.IDTemplateFeeLanguage);
            SQLExecuteNonQuery(db, mySqlCommand);
        }

        public static int TemplateFeeLanguageCheckExists(int idTemplateFee, int idLanguage)
        {
            return TemplateFeeLanguageCheckExists(_dbOBROTRA, idTemplateFee, idLanguage);
        }

        /// <summary>
        /// The scalar is read with db.ExecuteScalar and checked before Convert.ToInt32, which
        /// throws a FormatException if the value is a non-numeric string.
        /// </summary>
        public static int TemplateFeeLanguageCheckExists(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int idTemplateFee, int idLanguage)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateFeeLanguageCheckExists");
            SPAddInParameter(db, mySqlCommand, "@IDTemplateFee", idTemplateFee);
            SPAddInParameter(db, mySqlCommand, "@IDLanguage", idLanguage);
            object obj = db.ExecuteScalar(mySqlCommand);
            // Null (no row) and DBNull (SQL NULL, whose ToString() is empty) both skip conversion
            // and return -1; a scalar of 3 returns 3.
            if (obj != null && !String.IsNullOrEmpty(obj.ToString()))
            {
                return Convert.ToInt32( obj);
            }
            return -1;
        }
        #endregion

        #region TemplateFeeCategory
        public static DataSet TemplateFeeCategory()
        {
            return TemplateFeeCategory(_dbOBROTRA);
        }

        /// <summary>
        /// Fee categories come from spTemplateFeeCategoryGetAll with no culture or active filter
        /// and are returned as a DataSet.
        /// </summary>
        public static DataSet TemplateFeeCategory(Microsoft.Practices.EnterpriseLibrary.Data.Database db)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateFeeCategoryGetAll");
            return SQLExecuteDataSet(db, mySqlCommand);
        }
        #endregion
    }
}
