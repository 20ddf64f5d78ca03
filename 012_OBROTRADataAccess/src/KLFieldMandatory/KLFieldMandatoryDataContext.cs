/*
 * Wraps the stored procedures for mandatory-field rules in a LINQ to SQL context. Reading and
 * deleting go through attribute-mapped ExecuteMethodCall. Insert and update build an exec command
 * through ExtensionMethods.ExecCommand, with the values given by position.
 * KLFieldMandatoryDataAccess opens a fresh context for each call, including one per item while
 * Save works through its insert, update and delete lists.
 */
using OBROTRA.Util;
using OBROTRA.Util.Enums;

using OBROTRA.BusinessObjects.KLFieldMandatory;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.DataAccess.KLFieldMandatory
{
    public class KLFieldMandatoryDataContext : System.Data.Linq.DataContext
    {
        public KLFieldMandatoryDataContext(string connectionString) : base(connectionString) { }

        [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.spKLFieldMandatoryGetAll")]
        [global::System.Data.Linq.Mapping.ResultTypeAttribute(typeof(OBROTRA.BusinessObjects.KLFieldMandatory.objKLFieldMandatory))]
        public global::System.Data.Linq.IMultipleResults GetAll([global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "NVarChar")] string cultureKey)
        {
            // The culture key is the only argument. KLFieldMandatoryDataAccess.GetAll passes
            // ResourcesManager.CurrentCulture.Name, so the rows returned depend on that culture.
            global::System.Data.Linq.IExecuteResult result = this.ExecuteMethodCall(this, ((global::System.Reflection.MethodInfo)(global::System.Reflection.MethodInfo.GetCurrentMethod())), cultureKey);
            return ((global::System.Data.Linq.IMultipleResults)(result.ReturnValue));
        }

        /// <summary>
        /// Inserta un campo obligatorio mediante spKLFieldMandatoryInsert        
        /// </summary>
        /// <param name="fieldMandatory">objeto campo obligatorio</param>
        /// <param name="createdByUser">id del usuario que realiza la inserción</param>
        public void Insert(objKLFieldMandatory fieldMandatory, int createdByUser)
        {
            // No IDKLFieldMandatory is sent, so the key does not come from the caller on insert.
            // The values follow the command text by position only, with no names, so this order is
            // what pairs each one with a procedure parameter.
            ExtensionMethods.ExecCommand(this, "exec spKLFieldMandatoryInsert",
              fieldMandatory.IDWClass
              , fieldMandatory.KLFieldMandatory
              , fieldMandatory.IsFieldMandatory
              , fieldMandatory.IDSetup
              , createdByUser);
        }

        /// <summary>
        /// Actualiza un campo obligatorio mediante spKLFieldMandatoryUpdate
        /// </summary>
        /// <param name="fieldMandatory">objeto campo obligatorio</param>
        /// <param name="modifiedByUser">id del usuario que realiza la modificación</param>         
        public void Update(objKLFieldMandatory fieldMandatory, int modifiedByUser)
        {
            // Same positional list as insert, but led by IDKLFieldMandatory to select the row to
            // change; modifiedByUser takes the last slot, where insert puts the creator.
            ExtensionMethods.ExecCommand(this, "exec spKLFieldMandatoryUpdate",
              fieldMandatory.IDKLFieldMandatory
              , fieldMandatory.IDWClass
              , fieldMandatory.KLFieldMandatory
              , fieldMandatory.IsFieldMandatory
              , fieldMandatory.IDSetup
              , modifiedByUser
              );
        }

        [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.spKLFieldMandatoryDelete")]
        public int Delete([global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int")] int idKLFieldMandatory)
        {
            // ReturnValue is the procedure's integer return value;
            // KLFieldMandatoryDataAccess.Delete discards it.
            global::System.Data.Linq.IExecuteResult result = this.ExecuteMethodCall(this, ((global::System.Reflection.MethodInfo)(global::System.Reflection.MethodInfo.GetCurrentMethod())), idKLFieldMandatory);
            return ((int)(result.ReturnValue));
        }



    }//KLFieldMandatoryDataContext
}//OBROTRA.DataAccess.KLFieldMandatory
