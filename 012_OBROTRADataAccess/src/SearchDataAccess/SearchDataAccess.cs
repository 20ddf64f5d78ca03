using System;
using OBROTRA.Util;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Collections;
using System.Data.Common;

namespace OBROTRA.DataAccess.SearchDataAccess
{
    /// <summary>
    /// Search Data Access Base
    /// </summary>
    public class SearchDataAccess : BaseDataAccess
    {
        /// <summary>
        /// A property rather than a field, so every call fetches the instance from
        /// ConnectionManager again.
        /// </summary>
        private static Database _dbOBROTRA
        {
            get
            {
                return ConnectionManager.GetInstance().DBKSIInstance();
            }
        }

        /// <summary>
        /// Search
        /// </summary>
        /// <param name="sSProcedure">String with the SPrococedure Name</param>
        /// <param name="hParameters">Hash Table with Parameters</param>
        /// <returns>Returns a Dataset with the search of that sProc</returns>
        public static DataSet Search(String sSProcedure, Hashtable hParameters)
        {
            return Search(_dbOBROTRA, sSProcedure, hParameters);
        }

        /// <summary>
        /// Search
        /// </summary>
        /// <param name="db">Database</param>
        /// <param name="sSProcedure">String with the SPrococedure Name</param>
        /// <param name="hParameters">Hash Table with Parameters</param>
        /// <returns>Returns a Dataset with the search of that sProc</returns>
        public static DataSet Search(Database db, String sSProcedure, Hashtable hParameters)
        {
            // The procedure name comes from the caller and is used as it is.
            DbCommand cmd = db.GetStoredProcCommand(sSProcedure);

            // A null or empty table sends no parameters, so the procedure runs on its own
            // defaults.
            if (hParameters != null && hParameters.Count > 0)
            {
                IDictionaryEnumerator enumerator = hParameters.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    // A null value still adds the parameter. Its type is guessed from the key: a
                    // name starting with "@ID" becomes Int32, anything else becomes String.
                    if (enumerator.Value != null)
                        SPAddInParameter(db, cmd, enumerator.Key.ToString(), enumerator.Value);
                    else if (enumerator.Key.ToString().StartsWith("@ID"))
                        db.AddInParameter(cmd, enumerator.Key.ToString(), DbType.Int32, null);
                    else
                        db.AddInParameter(cmd, enumerator.Key.ToString(), DbType.String, null);
                }
            }
            return SQLExecuteDataSet(db, cmd);
        }
        
        /// <summary>
        /// SearchCustomer
        /// </summary>
        /// <param name="hParameters">Hash Table with Parameters</param>
        /// <returns>Retorna um DataSet com os clientes</returns>
        public static DataSet SearchCustomer(Hashtable hParameters)
        {
            return SearchCustomer(_dbOBROTRA, hParameters);
        }

        /// <summary>
        /// SearchCustomer
        /// </summary>
        /// <param name="db">Database</param>
        /// <param name="hParameters">Hash Table with Parameters</param>
        /// <returns>Retorna um DataSet com os clientes</returns>
        public static DataSet SearchCustomer(Database db, Hashtable hParameters)
        {
            DbCommand cmd = db.GetStoredProcCommand("spSearchCustomer");
            // A missing key reads as null and becomes a null parameter. A value stored with a type
            // other than the one cast to here throws InvalidCastException.
            SPAddInParameterIntAllowNull(db, cmd, "@IDKLFolder", (int?)hParameters["@IDKLFolder"]);
            SPAddInParameterIntAllowNull(db, cmd, "@IDAttributeCustomer", (int?)hParameters["@IDAttributeCustomer"]);
            SPAddInParameterStringAllowNull(db, cmd, "@Name", (string)hParameters["@Name"]);
            SPAddInParameterStringAllowNull(db, cmd, "@InternalReference", (string)hParameters["@InternalReference"]);
            SPAddInParameterIntAllowNull(db, cmd, "@IDEntity", (int?)hParameters["@IDEntity"]);
            SPAddInParameterIntAllowNull(db, cmd, "@IDKLCase", (int?)hParameters["@IDKLCase"]);
            return SQLExecuteDataSet(db, cmd);
        }

        /// <summary>
        /// SearchKLCase
        /// </summary>
        /// <param name="hParameters">Hash Table with Parameters</param>
        /// <returns>Retorna um DataSet com os processos</returns>
        public static DataSet SearchKLCase(Hashtable hParameters)
        {
            return SearchKLCase(_dbOBROTRA, hParameters);
        }

        /// <summary>
        /// SearchKLCase
        /// </summary>
        /// <param name="db">Database</param>
        /// <param name="hParameters">Hash Table with Parameters</param>
        /// <returns>Retorna um DataSet com os processos</returns>
        public static DataSet SearchKLCase(Database db, Hashtable hParameters)
        {
            DbCommand cmd = db.GetStoredProcCommand("spSearchKLCase");
            SPAddInParameterIntAllowNull(db, cmd, "@IDKLCase", (int?)hParameters["@IDKLCase"]);
            SPAddInParameterIntAllowNull(db, cmd, "@IDKLFolder", (int?)hParameters["@IDKLFolder"]);
            SPAddInParameterIntAllowNull(db, cmd, "@IDEntity_Contacto", (int?)hParameters["@IDEntity_Contacto"]);
            SPAddInParameterStringAllowNull(db, cmd, "@InternalReference", (string)hParameters["@InternalReference"]);
            SPAddInParameterStringAllowNull(db, cmd, "@Description", (string)hParameters["@Description"]);
            SPAddInParameterStringAllowNull(db, cmd, "@JudicialCaseNumber", (string)hParameters["@JudicialCaseNumber"]);
            SPAddInParameterIntAllowNull(db, cmd, "@IDAttributeCourt", (int?)hParameters["@IDAttributeCourt"]);
            SPAddInParameterIntAllowNull(db, cmd, "@IDAttributeJurist", (int?)hParameters["@IDAttributeJurist"]);
            SPAddInParameterIntAllowNull(db, cmd, "@IDAttributeCustomer", (int?)hParameters["@IDAttributeCustomer"]);
            SPAddInParameterStringAllowNull(db, cmd, "@CaseSource", (string)hParameters["@CaseSource"]);
            return SQLExecuteDataSet(db, cmd);
        }

        /// <summary>
        /// SearchKLFolder
        /// </summary>
        /// <param name="hParameters">Hash Table with Parameters</param>
        /// <returns>Retorna um DataSet com os pastas</returns>
        public static DataSet SearchKLFolder(Hashtable hParameters)
        {
            return SearchKLFolder(_dbOBROTRA, hParameters);
        }

        /// <summary>
        /// SearchKLFolder
        /// </summary>
        /// <param name="db">Database</param>
        /// <param name="hParameters">Hash Table with Parameters</param>
        /// <returns>Retorna um DataSet com os pastas</returns>
        public static DataSet SearchKLFolder(Database db, Hashtable hParameters)
        {
            DbCommand cmd = db.GetStoredProcCommand("spSearchKLFolder");
            SPAddInParameterIntAllowNull(db, cmd, "@IDKLFolder", (int?)hParameters["@IDKLFolder"]);
            SPAddInParameterIntAllowNull(db, cmd, "@IDEntity_Contacto", (int?)hParameters["@IDEntity_Contacto"]);
            SPAddInParameterStringAllowNull(db, cmd, "@InternalReference", (string)hParameters["@InternalReference"]);
            SPAddInParameterStringAllowNull(db, cmd, "@Description", (string)hParameters["@Description"]);
            SPAddInParameterIntAllowNull(db, cmd, "@IDAttributeCourt", (int?)hParameters["@IDAttributeCourt"]);
            SPAddInParameterIntAllowNull(db, cmd, "@IDAttributeJurist", (int?)hParameters["@IDAttributeJurist"]);
            SPAddInParameterIntAllowNull(db, cmd, "@IDAttributeCustomer", (int?)hParameters["@IDAttributeCustomer"]);
            // Cast to a plain bool, so this key must be present and hold a bool. A missing key
            // throws NullReferenceException.
            SPAddInParameterBool(db, cmd, "@IDEntityIsCustomer", (bool)hParameters["@IDEntityIsCustomer"]);
            return SQLExecuteDataSet(db, cmd);
        }

        /// <summary>
        /// SearchAttributeCourt
        /// </summary>
        /// <param name="hParameters">Hash Table with Parameters</param>
        /// <returns>Retorna um DataSet com os Tribunais</returns>
        public static DataSet SearchAttributeCourt(Hashtable hParameters)
        {
            return SearchAttributeCourt(_dbOBROTRA, hParameters);
        }

        /// <summary>
        /// SearchAttributeCourt
        /// </summary>
        /// <param name="db">Database</param>
        /// <param name="hParameters">Hash Table with Parameters</param>
        /// <returns>Retorna um DataSet com os Tribunais</returns>
        public static DataSet SearchAttributeCourt(Database db, Hashtable hParameters)
        {
            DbCommand cmd = db.GetStoredProcCommand("spSearchAttributeCourt");
            SPAddInParameterIntAllowNull(db, cmd, "@IDAttributeCourt", (int?)hParameters["@IDAttributeCourt"]);
            SPAddInParameterStringAllowNull(db, cmd, "@Name", (string)hParameters["@Name"]);
            SPAddInParameterStringAllowNull(db, cmd, "@Circle", (string)hParameters["@Circle"]);
            SPAddInParameterStringAllowNull(db, cmd, "@JudicialDistrict", (string)hParameters["@JudicialDistrict"]);
            SPAddInParameterStringAllowNull(db, cmd, "@Relation", (string)hParameters["@Relation"]);
            return SQLExecuteDataSet(db, cmd);
        }

        /// <summary>
        /// SearchContact
        /// </summary>
        /// <param name="hParameters">Hash Table with Parameters</param>
        /// <returns>Retorna um DataSet com a lista de contactos</returns>
        public static DataSet SearchContact(Hashtable hParameters)
        {
            return SearchContact(_dbOBROTRA, hParameters);
        }

        /// <summary>
        /// SearchContact
        /// </summary>
        /// <param name="db">Database</param>
        /// <param name="hParameters">Hash Table with Parameters</param>
        /// <returns>Retorna um DataSet com a lista de contactos</returns>
        public static DataSet SearchContact(Database db, Hashtable hParameters)
        {
            DbCommand cmd = db.GetStoredProcCommand("spSearchContact");
            SPAddInParameterIntAllowNull(db, cmd, "@IDEntity", (int?)hParameters["@IDEntity"]);
            SPAddInParameterStringAllowNull(db, cmd, "@Name", (string)hParameters["@Name"]);
            SPAddInParameterStringAllowNull(db, cmd, "@Communication", (string)hParameters["@Communication"]);
            return SQLExecuteDataSet(db, cmd);
        }

        /// <summary>
        /// SearchSolicitorJuristLawyer
        /// </summary>
        /// <param name="hParameters">Hash Table with Parameters</param>
        /// <returns>Retorna um DataSet com a lista de Solicitadores, Juristas e Advogados</returns>
        public static DataSet SearchSolicitorJuristLawyer(Hashtable hParameters)
        {
            return SearchSolicitorJuristLawyer(_dbOBROTRA, hParameters);
        }

        /// <summary>
        /// SearchSolicitorJuristLawyer
        /// </summary>
        /// <param name="db">Database</param>
        /// <param name="hParameters">Hash Table with Parameters</param>
        /// <returns>Retorna um DataSet com a lista de Solicitadores, Juristas e Advogados</returns>
        public static DataSet SearchSolicitorJuristLawyer(Database db, Hashtable hParameters)
        {
            // The procedure name is spelled this way and must match the database.
            DbCommand cmd = db.GetStoredProcCommand("spSearchKLSolicitor_Jurist_Lawer");
            SPAddInParameterIntAllowNull(db, cmd, "@IDAttributeJurist", (int?)hParameters["@IDAttributeJurist"]);
            SPAddInParameterStringAllowNull(db, cmd, "@Name", (string)hParameters["@Name"]);
            SPAddInParameterStringAllowNull(db, cmd, "@Communication", (string)hParameters["@Communication"]);
            return SQLExecuteDataSet(db, cmd);
        }

        /// <summary>
        /// SearchKLOthers
        /// </summary>
        /// <param name="hParameters">Hash Table with Parameters</param>
        /// <returns>Retorna um DataSet com a lista de Partes Intervenientes</returns>
        public static DataSet SearchKLOthers(Hashtable hParameters)
        {
            return SearchKLOthers(_dbOBROTRA, hParameters);
        }

        /// <summary>
        /// SearchKLOthers
        /// </summary>
        /// <param name="db">Database</param>
        /// <param name="hParameters">Hash Table with Parameters</param>
        /// <returns>Retorna um DataSet com a lista de Partes Intervenientes</returns>
        public static DataSet SearchKLOthers(Database db, Hashtable hParameters)
        {
            DbCommand cmd = db.GetStoredProcCommand("spSearchKLOthers");
            SPAddInParameterIntAllowNull(db, cmd, "@IDEntity", (int?)hParameters["@IDEntity"]);
            SPAddInParameterStringAllowNull(db, cmd, "@Name", (string)hParameters["@Name"]);
            SPAddInParameterStringAllowNull(db, cmd, "@Communication", (string)hParameters["@Communication"]);
            return SQLExecuteDataSet(db, cmd);
        }
    }
}
