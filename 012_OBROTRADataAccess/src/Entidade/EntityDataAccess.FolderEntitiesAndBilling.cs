/*
 * Reads and writes entity, patient, folder-party and billing-entity data for the partial
 * EntityDataAccess class. It either builds SQL text and runs it through the base-class helpers, or
 * calls stored procedures through the Enterprise Library Database. Most public methods come in
 * pairs: one overload takes no Database and forwards to the shared _dbOBROTRA, and the other takes
 * an explicit Database. Billing entities follow a small lifecycle. InserEntityBillFromEntityHKL
 * copies clients into KL_EntidadesFacturacao for a folder, and the list, count and get methods
 * read those rows back. HKLUpdateEntityBilling rewrites one row, DeleteEntityBillHKL removes one,
 * and GetEntityBillHKLDocumentsCount reports how many documents already reference one. Only
 * UpdatePatient and GetIDEntityAddressByIDEntity accept a DbTransaction.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data;
using System.Globalization;
using OBROTRA.Util;
using OBROTRA.Util.Enums;

namespace OBROTRA.DataAccess.Entidade
{
    public partial class EntityDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Looks up the address id recorded in EntityContact for one entity. The id is concatenated
        /// straight into the SQL text, and the scalar helper's result is returned as is.
        /// </summary>
        private static int GetIDEntityAddressByIDEntity(Microsoft.Practices.EnterpriseLibrary.Data.Database database, DbTransaction dbTransaction, int IDEntity)
        {
            StringBuilder sbSQLQuery = new StringBuilder();
            sbSQLQuery.Append("SELECT IDEntityAddress ");
            sbSQLQuery.Append("FROM EntityContact ");
            sbSQLQuery.Append("WHERE [IDEntity] = " + IDEntity);
            // With a transaction the read runs inside it, so it can see rows the caller has
            // written but not yet committed; with null it runs on its own connection.
            if (dbTransaction != null)
            {
                return SQLExecuteScalar(database, dbTransaction, sbSQLQuery.ToString());
            }
            else
            {
                return SQLExecuteScalar(database, sbSQLQuery.ToString());
            }
        }

        /// <summary>
        /// Updates the AttributePatient row of one entity. It always stamps ModifiedByUser and
        /// ModifyDate and always overwrites RegistrationDate. Both dates go through
        /// DBUtils.FormatDate and are embedded as quoted literals.
        /// </summary>
        public static void UpdatePatient(Microsoft.Practices.EnterpriseLibrary.Data.Database database, DbTransaction dbTransaction,
                                         int IDEntity, string SnsNumber, DateTime RegistrationDate,
                                         int IDUser, DateTime Date)
        {
            StringBuilder sbSQLQuery = new StringBuilder();
            sbSQLQuery.Append("UPDATE AttributePatient SET ");
            sbSQLQuery.Append(" ModifiedByUser = " + IDUser);
            sbSQLQuery.Append(", ModifyDate = '" + OBROTRA.Util.DBUtils.FormatDate(Date) + "'");
            // A null SnsNumber leaves the stored value untouched, because the column is left out
            // of the SET list entirely instead of being set to NULL.
            if (SnsNumber != null) sbSQLQuery.Append(", SnsNumber = @SnsNumber");
            sbSQLQuery.Append(", RegistrationDate = '" + OBROTRA.Util.DBUtils.FormatDate(RegistrationDate) + "' ");
            sbSQLQuery.Append("WHERE [IDEntity] = " + IDEntity);
            DbCommand cmd = database.GetSqlStringCommand(sbSQLQuery.ToString());
            // The parameter is added under the same null test as the placeholder above, so the
            // command never has a placeholder without a value or a value without a placeholder.
            if (SnsNumber != null) database.AddInParameter(cmd, "@SnsNumber", DbType.String, SnsNumber);
            if (dbTransaction != null)
            {
                database.ExecuteNonQuery(cmd, dbTransaction);
            }
            else
            {
                database.ExecuteNonQuery(cmd);
            }
        }

        #region KL
        /// <summary>
        /// Convenience overload that runs against the shared default database _dbOBROTRA; the
        /// overload below does the work.
        /// </summary>
        public static DataSet GetAllEntitiesByFolder(int iKLFolderID)
        {
            return GetAllEntitiesByFolder(_dbOBROTRA, iKLFolderID);
        }

        /// <summary>
        /// Returns every party of a KL folder as one table with the same eight columns. It is built
        /// from three SELECTs joined by UNION, so each part must list its columns in the same order
        /// and count, and exact duplicate rows are collapsed. The LEFT JOINs keep entities that
        /// have no country, contact, profession or address, and those columns come back NULL.
        /// </summary>
        public static DataSet GetAllEntitiesByFolder(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int iKLFolderID)
        {
            StringBuilder sbSQLQuery = new StringBuilder();

            sbSQLQuery.Append("SELECT e.[IDEntity] AS [IDEntity], e.name AS Name, c.Country AS Country, ");
            sbSQLQuery.Append("ect.telephone AS Telephone, ect.CellPhoneNumber AS [Cellphone Number],  ");
            sbSQLQuery.Append("ect.email AS [E-mail], p.profession AS Profession, ea.Address AS Address  ");
            sbSQLQuery.Append("From ManagerTable mt  ");
            sbSQLQuery.Append("INNER JOIN ManagerEntity me ON mt.IDManagerTable = me.IDManagerTable  ");
            sbSQLQuery.Append("INNER JOIN EntityRoleEntity ere ON me.IDEntityRoleEntity = ere.IDEntityRoleEntity  ");
            sbSQLQuery.Append("INNER JOIN Entity e ON ere.[IDentity] = e.[IDEntity]  ");
            sbSQLQuery.Append("LEFT JOIN Country c ON e.IDCountry = c.idcountry ");
            sbSQLQuery.Append("LEFT JOIN EntityContact ect ON ect.[IDEntity] = e.[IDEntity] ");
            sbSQLQuery.Append("LEFT JOIN Profession p ON p.IDProfession = ect.IDProfession ");
            sbSQLQuery.Append("LEFT JOIN EntityAddress ea ON ea.IDEntityAddress = ect.IDEntityAddress ");
            sbSQLQuery.Append("where mt.TableName = 'KLFolder'  ");
            sbSQLQuery.Append("AND me.IDRegister = " + iKLFolderID + " ");                      
            // The first part keeps only ManagerEntity links for the KLFolder table whose role is
            // Adverso or OutraEntidade.
            sbSQLQuery.Append("AND (me.IDManagerEntityRole = " + (int)EnumEntidadeTipoContencioso.Adverso);
            sbSQLQuery.Append("   OR me.IDManagerEntityRole = " + (int)EnumEntidadeTipoContencioso.OutraEntidade + ") ");

            #region proc users
            // The second part adds entities whose EntityRoleEntity row is referenced by any KLCase
            // of the same folder.
            sbSQLQuery.Append("UNION ");
            sbSQLQuery.Append("SELECT e.[IDEntity] AS [IDEntity], e.name AS Name, c.Country AS Country, ");
            sbSQLQuery.Append("ect.telephone AS Telephone, ect.CellPhoneNumber AS [Cellphone Number],  ");
            sbSQLQuery.Append("ect.email AS [E-mail], p.profession AS Profession, ea.Address AS Address ");
            sbSQLQuery.Append("FROM Entity e ");
            sbSQLQuery.Append("LEFT JOIN Country c ON e.IDCountry = c.idcountry ");
            sbSQLQuery.Append("LEFT JOIN EntityContact ect ON ect.[IDEntity] = e.[IDEntity] ");
            sbSQLQuery.Append("LEFT JOIN Profession p ON p.IDProfession = ect.IDProfession ");
            sbSQLQuery.Append("LEFT JOIN EntityAddress ea ON ea.IDEntityAddress = ect.IDEntityAddress ");
            sbSQLQuery.Append("LEFT JOIN EntityRoleEntity ere ON e.[IDEntity] = ere.[IDEntity] ");
            sbSQLQuery.Append("WHERE ere.IDEntityroleEntity  IN (SELECT IDEntityRoleEntity ");
            sbSQLQuery.Append("FROM KLCase ");
            sbSQLQuery.Append("WHERE IDKLFolder = " + iKLFolderID + ") ");
            #endregion proc users

            // The third part adds the folder's responsible hospitals under the Ressarcimento role.
            // Their id fills the IDEntity column and their contact columns are empty strings, so
            // IDs in that column come from two different tables.
            sbSQLQuery.Append("UNION ");
            sbSQLQuery.Append("SELECT rh.IDKLResponsibleHospital AS [IDEntity], rh.Name AS Name,  ");
            sbSQLQuery.Append("'' AS Country, '' AS Telephone, '' AS [Cellphone Number], '' AS [E-mail], ");
            sbSQLQuery.Append("'' AS Profession, '' AS Address  ");
            sbSQLQuery.Append("FROM KLResponsibleHospital rh  ");
            sbSQLQuery.Append("LEFT JOIN ManagerEntity me ON rh.IDKLResponsibleHospital = me.IDRegister  ");
            sbSQLQuery.Append("LEFT JOIN ManagerEntityRole mer ON me.IDMAnagerEntityRole = mer.IDManagerEntityRole  ");
            sbSQLQuery.Append("WHERE mer.IDManagerEntityRole = " + ((int)EnumEntidadeTipoContencioso.Ressarcimento));
            sbSQLQuery.Append(" AND rh.IDKLFolder = " + iKLFolderID + " ");
            return SQLExecuteDataSet(db, sbSQLQuery.ToString());
        }

        public static DataSet HKLGetAllEntitiesByFolder(int iKLFolderID)
        {
            return HKLGetAllEntitiesByFolder(_dbOBROTRA, iKLFolderID);
        }

        /// <summary>
        /// Lists the folder's client and its billing entities with a type label and an internal
        /// reference. A folder whose dossier has one client and two billing entities with a
        /// positive entclienteid yields three rows.
        /// </summary>
        public static DataSet HKLGetAllEntitiesByFolder(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int iKLFolderID)
        {
            StringBuilder sbSQLQuery = new StringBuilder();

            sbSQLQuery.Append("SELECT c.Nome, ");
            // A Particular_Empresa value of 0 maps to 'Empresa' and 1 to 'Particular'; any other
            // value has no branch, so the label comes back NULL.
            sbSQLQuery.Append("CASE c.Particular_Empresa   ");
            sbSQLQuery.Append("WHEN 0 THEN 'Empresa'   ");
            sbSQLQuery.Append("WHEN 1 THEN 'Particular'    ");
            sbSQLQuery.Append("END 'Tipo de Entidade',   ");
            // A client normally has a row in only one of the two detail tables, so concatenating
            // both ISNULL-wrapped references yields whichever exists, or an empty string if
            // neither does.
            sbSQLQuery.Append("isnull(emp.Referencia,'') + isnull(par.Referencia, '') as [Referência Interna] ");
            sbSQLQuery.Append("FROM KL_Dossier d   ");
            sbSQLQuery.Append("inner JOIN KL_Cliente c ON d.clienteid = c.clienteID  ");
            sbSQLQuery.Append("LEFT JOIN KL_CEmpresa emp ON c.ClienteID = emp.ClienteID  ");
            sbSQLQuery.Append("LEFT JOIN KL_CParticular par ON c.ClienteID = par.ClienteID  ");
            sbSQLQuery.Append("WHERE d.IDKLFolder = " + iKLFolderID);        
            // UNION ALL keeps duplicates, so a billing entity that is also the client appears
            // twice.
            sbSQLQuery.Append("union all ");
             sbSQLQuery.Append("SELECT ef.Nome,  ");
            sbSQLQuery.Append("'Entidade de Facturação' as 'Tipo de Entidade', ");
            sbSQLQuery.Append("isnull(emp.Referencia,'') + isnull(par.Referencia, '') as [Referência Interna] ");
            sbSQLQuery.Append("FROM KL_Dossier d   ");
            // Billing entities without a linked client id (NULL or zero or negative) are dropped
            // in the join itself.
            sbSQLQuery.Append("inner JOIN KL_EntidadesFacturacao ef ON d.IDKLfolder = ef.IDKLFolder and ef.entclienteid is not null and  ef.entclienteid  > 0 ");
            sbSQLQuery.Append("LEFT JOIN KL_CEmpresa emp ON ef.entclienteid = emp.ClienteID  ");
            sbSQLQuery.Append("LEFT JOIN KL_CParticular par ON ef.entclienteid = par.ClienteID  ");
            sbSQLQuery.Append("WHERE d.IDKLFolder = " + iKLFolderID);

            return SQLExecuteDataSet(db, sbSQLQuery.ToString());
        }




        /// <summary>
        /// Returns the parties of one folder for a single role, using the same column shape as
        /// GetAllEntitiesByFolder. It always runs on _dbOBROTRA. Only the Adverso, Segurado,
        /// OutraEntidade and Ressarcimento cases append any SQL.
        /// </summary>
        public static DataSet GetAllEntityByFolderAndRole(int iIDKLFolder, EnumEntidadeTipoContencioso EntityType)
        {
            StringBuilder sbSQLQuery = new StringBuilder();
            switch (EntityType)
            {
                case EnumEntidadeTipoContencioso.Adverso:
                    sbSQLQuery.Append("SELECT e.[IDEntity] AS [IDEntity], e.name AS Name, c.Country AS Country, ");
                    sbSQLQuery.Append("ect.telephone AS Telephone, ect.CellPhoneNumber AS [Cellphone Number],  ");
                    sbSQLQuery.Append("ect.email AS [E-mail], p.profession AS Profession, ea.Address AS Address  ");
                    sbSQLQuery.Append("From ManagerTable mt  ");
                    sbSQLQuery.Append("INNER JOIN ManagerEntity me ON mt.IDManagerTable = me.IDManagerTable  ");
                    sbSQLQuery.Append("INNER JOIN EntityRoleEntity ere ON me.IDEntityRoleEntity = ere.IDEntityRoleEntity  ");
                    sbSQLQuery.Append("INNER JOIN Entity e ON ere.[IDentity] = e.[IDEntity]  ");
                    sbSQLQuery.Append("LEFT JOIN Country c ON e.IDCountry = c.idcountry ");
                    sbSQLQuery.Append("LEFT JOIN EntityContact ect ON ect.[IDEntity] = e.[IDEntity] ");
                    sbSQLQuery.Append("LEFT JOIN Profession p ON p.IDProfession = ect.IDProfession ");
                    sbSQLQuery.Append("LEFT JOIN EntityAddress ea ON ea.IDEntityAddress = ect.IDEntityAddress ");
                    sbSQLQuery.Append("where mt.TableName = 'KLFolder'  ");
                    sbSQLQuery.Append("AND me.IDRegister = " + iIDKLFolder + " ");
                    sbSQLQuery.Append("AND (me.IDManagerEntityRole = " + (int)EnumEntidadeTipoContencioso.Adverso + ") ");
                    break;
                case EnumEntidadeTipoContencioso.Segurado:
                    sbSQLQuery.Append("SELECT e.[IDEntity] AS [IDEntity], e.name AS Name, c.Country AS Country, ");
                    sbSQLQuery.Append("ect.telephone AS Telephone, ect.CellPhoneNumber AS [Cellphone Number],  ");
                    sbSQLQuery.Append("ect.email AS [E-mail], p.profession AS Profession, ea.Address AS Address  ");
                    sbSQLQuery.Append("From ManagerTable mt  ");
                    sbSQLQuery.Append("INNER JOIN ManagerEntity me ON mt.IDManagerTable = me.IDManagerTable  ");
                    sbSQLQuery.Append("INNER JOIN EntityRoleEntity ere ON me.IDEntityRoleEntity = ere.IDEntityRoleEntity  ");
                    sbSQLQuery.Append("INNER JOIN Entity e ON ere.[IDentity] = e.[IDEntity]  ");
                    sbSQLQuery.Append("LEFT JOIN Country c ON e.IDCountry = c.idcountry ");
                    sbSQLQuery.Append("LEFT JOIN EntityContact ect ON ect.[IDEntity] = e.[IDEntity] ");
                    sbSQLQuery.Append("LEFT JOIN Profession p ON p.IDProfession = ect.IDProfession ");
                    sbSQLQuery.Append("LEFT JOIN EntityAddress ea ON ea.IDEntityAddress = ect.IDEntityAddress ");
                    sbSQLQuery.Append("where mt.TableName = 'KLFolder'  ");
                    sbSQLQuery.Append("AND me.IDRegister = " + iIDKLFolder + " ");
                    sbSQLQuery.Append("AND (me.IDManagerEntityRole = " + (int)EnumEntidadeTipoContencioso.Segurado + ") ");
                    break;
                case EnumEntidadeTipoContencioso.OutraEntidade:
                    sbSQLQuery.Append("SELECT e.[IDEntity] AS [IDEntity], e.name AS Name, c.Country AS Country, ");
                    sbSQLQuery.Append("ect.telephone AS Telephone, ect.CellPhoneNumber AS [Cellphone Number],  ");
                    sbSQLQuery.Append("ect.email AS [E-mail], p.profession AS Profession, ea.Address AS Address  ");
                    sbSQLQuery.Append("From ManagerTable mt  ");
                    sbSQLQuery.Append("INNER JOIN ManagerEntity me ON mt.IDManagerTable = me.IDManagerTable  ");
                    sbSQLQuery.Append("INNER JOIN EntityRoleEntity ere ON me.IDEntityRoleEntity = ere.IDEntityRoleEntity  ");
                    sbSQLQuery.Append("INNER JOIN Entity e ON ere.[IDentity] = e.[IDEntity]  ");
                    sbSQLQuery.Append("LEFT JOIN Country c ON e.IDCountry = c.idcountry ");
                    sbSQLQuery.Append("LEFT JOIN EntityContact ect ON ect.[IDEntity] = e.[IDEntity] ");
                    sbSQLQuery.Append("LEFT JOIN Profession p ON p.IDProfession = ect.IDProfession ");
                    sbSQLQuery.Append("LEFT JOIN EntityAddress ea ON ea.IDEntityAddress = ect.IDEntityAddress ");
                    sbSQLQuery.Append("where mt.TableName = 'KLFolder'  ");
                    sbSQLQuery.Append("AND me.IDRegister = " + iIDKLFolder + " ");
                    sbSQLQuery.Append("AND me.IDManagerEntityRole = " + (int)EnumEntidadeTipoContencioso.OutraEntidade);
                    break;             
                // Hospitals are read from KLResponsibleHospital rather than through ManagerTable,
                // with blank contact columns, as in the third part of GetAllEntitiesByFolder.
                case EnumEntidadeTipoContencioso.Ressarcimento:
                    sbSQLQuery.Append("SELECT rh.IDKLResponsibleHospital AS [IDEntity], rh.Name AS Name,  ");
                    sbSQLQuery.Append("'' AS Country, '' AS Telephone, '' AS [Cellphone Number], '' AS [E-mail], ");
                    sbSQLQuery.Append("'' AS Profession, '' AS Address  ");
                    sbSQLQuery.Append("FROM KLResponsibleHospital rh  ");
                    sbSQLQuery.Append("LEFT JOIN ManagerEntity me ON rh.IDKLResponsibleHospital = me.IDRegister  ");
                    sbSQLQuery.Append("LEFT JOIN ManagerEntityRole mer ON me.IDMAnagerEntityRole = mer.IDManagerEntityRole  ");
                    sbSQLQuery.Append("WHERE mer.IDManagerEntityRole = " + ((int)EnumEntidadeTipoContencioso.Ressarcimento));
                    sbSQLQuery.Append(" AND rh.IDKLFolder = " + iIDKLFolder + " ");
                    break;
                case EnumEntidadeTipoContencioso.Beneficiario:                  
                    break;
                case EnumEntidadeTipoContencioso.LiquidadeDoSeguro:
                   break;
                case EnumEntidadeTipoContencioso.DevedorDeRegresso:
                    break;
                case EnumEntidadeTipoContencioso.CredorDeRegresso:
                    break;
                case EnumEntidadeTipoContencioso.ProcessoPrecursor:
                    break;
                       
            }
                    
            return SQLExecuteDataSet(_dbOBROTRA, sbSQLQuery.ToString());
        }

        public static DataSet HKLGetAllCustomersByFolder(int iIDKLFolder)
        {
            return HKLGetAllCustomersByFolder(_dbOBROTRA, iIDKLFolder);
        }

        /// <summary>
        /// Runs the stored procedure as plain text with the folder id appended after its name, so
        /// the id is passed as the procedure's first positional argument.
        /// </summary>
        public static DataSet HKLGetAllCustomersByFolder(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int iIDKLFolder)
        {
            StringBuilder sbSQLQuery = new StringBuilder();
            sbSQLQuery.Append("EXECUTE spEntityCustomersAllByIDKLFolder ");
            sbSQLQuery.Append(iIDKLFolder);
            return SQLExecuteDataSet(db, sbSQLQuery.ToString());
        }




        public static DataSet HKLGetAllEntityBilingByFolderAll(int iIDKLFolder)
        {
            return HKLGetAllEntityBilingByFolderAll(_dbOBROTRA, iIDKLFolder);
        }

        /// <summary>
        /// Lists the folder's own client followed by the billing entities stored for the folder, in
        /// one table with the same six columns.
        /// </summary>
        public static DataSet HKLGetAllEntityBilingByFolderAll(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int iIDKLFolder)
        {
            StringBuilder sbSQLQuery = new StringBuilder();
            // The client row gets EntidadeID -1 and empty address fields. Callers can tell it
            // apart from real KL_EntidadesFacturacao rows by that id.
            sbSQLQuery.Append(" Select -1 EntidadeID, ClienteID, Nome, '' Morada, '' Localidade, Contribuinte from KL_Cliente ");
            // The subquery is compared with '=', so SQL Server raises an error if more than one
            // KL_Dossier row has this folder id; with none, the client row is simply absent.
            sbSQLQuery.Append(" where clienteid = (select clienteID from KL_Dossier where IDKLFOlder=");
            sbSQLQuery.Append(iIDKLFolder.ToString());
            sbSQLQuery.Append(" )");
            // Plain UNION removes a billing row that matches the client row in every column.
            sbSQLQuery.Append(" union ");
            sbSQLQuery.Append(" SELECT [EntidadeID],[EntClienteID] as ClienteID,[Nome],[Morada],");
            sbSQLQuery.Append(" [Localidade],[Contribuinte]");
            sbSQLQuery.Append(" FROM [dbo].[KL_EntidadesFacturacao] ");
            sbSQLQuery.Append(" WHERE IDKLFolder = ");
            sbSQLQuery.Append(iIDKLFolder.ToString());

            return SQLExecuteDataSet(db, sbSQLQuery.ToString());
        }

        public static DataSet HKLGetAllEntityBilingByFolder(int iIDKLFolder)
        {
            return HKLGetAllEntityBilingByFolder(_dbOBROTRA, iIDKLFolder);
        }

        /// <summary>
        /// Returns the billing entities of a folder with their main identifying columns. Unlike the
        /// "All" variant, it does not include the folder's client row.
        /// </summary>
        public static DataSet HKLGetAllEntityBilingByFolder(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int iIDKLFolder)
        {
            StringBuilder sbSQLQuery = new StringBuilder();
            sbSQLQuery.Append(" SELECT [EntidadeID],[EntClienteID],[Nome],[Morada],");
            sbSQLQuery.Append("[Localidade],[Contribuinte],[Pais],[IDKLFolder]");
            sbSQLQuery.Append(" FROM [dbo].[KL_EntidadesFacturacao] ");
            sbSQLQuery.Append("WHERE IDKLFolder = " + iIDKLFolder);

            return SQLExecuteDataSet(db, sbSQLQuery.ToString());
        }

        public static int HKLCountEntityBilingByFolder(int iIDKLFolder)
        {
            return HKLCountEntityBilingByFolder(_dbOBROTRA, iIDKLFolder);
        }
        /// <summary>
        /// COUNT returns 0 when the folder has no billing entities, so the result is never null
        /// from the SQL side.
        /// </summary>
        public static int HKLCountEntityBilingByFolder(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int iIDKLFolder)
        {
            StringBuilder sbSQLQuery = new StringBuilder();
            sbSQLQuery.Append(" SELECT count([EntidadeID]) ");
            sbSQLQuery.Append(" FROM [dbo].[KL_EntidadesFacturacao] ");
            sbSQLQuery.Append("WHERE IDKLFolder = " + iIDKLFolder);

            return SQLExecuteScalar(db, sbSQLQuery.ToString());
        }


        public static IDataReader HKLGetEntityBilingByFolder(int iEntidadeID)
        {
            return HKLGetEntityBilingByFolder(_dbOBROTRA, iEntidadeID);
        }

        /// <summary>
        /// Reads one billing entity by EntidadeID, despite the method name. The caller owns the
        /// returned reader and should close it to release its connection.
        /// </summary>
        public static IDataReader HKLGetEntityBilingByFolder(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int iEntidadeID)
        {
            StringBuilder sbSQLQuery = new StringBuilder();
            sbSQLQuery.Append(" SELECT [EntidadeID],[ClienteID],[Nome],[Morada],[CodPostal],");
            sbSQLQuery.Append("[Localidade],[Telefone],[Email],[Fax],[NomePessoaContacto]");
            sbSQLQuery.Append(",[Contribuinte],[DossierID],[Cliente],[Default]");
            sbSQLQuery.Append(",[LocalidadeCPText],[Pais],[EntClienteID],[IDKLFolder]");
            sbSQLQuery.Append(" FROM [dbo].[KL_EntidadesFacturacao] ");
            sbSQLQuery.Append(" WHERE EntidadeID = ");
            sbSQLQuery.Append(iEntidadeID.ToString());

            return SQLExecuteReader(db, sbSQLQuery.ToString());
        }


        public static object HKLGetAllTeamByFolder(int iIDKLFolder)
        {
            return HKLGetAllTeamByFolder(_dbOBROTRA, iIDKLFolder);
        }

        /// <summary>
        /// Loads the folder team through spFolderTeamGetAllContacts and then replaces each row's
        /// Role text with a localized string. The DataSet is returned typed as object.
        /// </summary>
        public static object HKLGetAllTeamByFolder(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int iIDKLFolder)
        {
            System.Data.Common.DbCommand cmd;
            cmd = db.GetStoredProcCommand("spFolderTeamGetAllContacts");
            db.AddInParameter(cmd, "@IDKLFolder", System.Data.DbType.Int32, iIDKLFolder);

            System.Data.DataSet dsFolderTeam = db.ExecuteDataSet(cmd);

            string fullkey;
            // Resource keys have the form EntityRole_Role_<IDEntityRole>; for example, a row with
            // IDEntityRole 3 is looked up as EntityRole_Role_3.
            string key = "EntityRole" + "_" + "Role";
            string translation;
            // Only the first result table is translated. A row whose key has no resource keeps the
            // Role text from the procedure.
            foreach (System.Data.DataRow dr in dsFolderTeam.Tables[0].Rows)
            {
                // Find the translation
                fullkey = key + "_" + dr["IDEntityRole"].ToString();
                translation = OBROTRA.Util.ResourcesManager.Instance.GetString(fullkey);

                // If translation was found...
                if (translation != null)
                {
                    // update datarow.
                    dr["Role"] = translation;
                }
            }

            return dsFolderTeam;
        }

        public static DataSet GetAllLawyerHKL()
        {
            return GetAllLawyerHKL(_dbOBROTRA);
        }

        /// <summary>
        /// Lists all lawyers with AdvogadoID renamed to the column header [Nº].
        /// </summary>
        public static DataSet GetAllLawyerHKL(Microsoft.Practices.EnterpriseLibrary.Data.Database db)
        {
            StringBuilder sbSQLQuery = new StringBuilder();
            sbSQLQuery.Append("SELECT AdvogadoID as [Nº], Nome, Sigla, solicitador, ValorHora  FROM KL_advogados ");

            return SQLExecuteDataSet(db, sbSQLQuery.ToString());
        }

        public static DataSet GetAllCustomerHKL()
        {
            return GetAllCustomerHKL(_dbOBROTRA);
        }

        /// <summary>
        /// Lists every client id and name, with no filter.
        /// </summary>
        public static DataSet GetAllCustomerHKL(Microsoft.Practices.EnterpriseLibrary.Data.Database db)
        {
            StringBuilder sbSQLQuery = new StringBuilder();
            sbSQLQuery.Append("SELECT ClienteID, Nome  FROM KL_Cliente ");

            return SQLExecuteDataSet(db, sbSQLQuery.ToString());
        }        


        public static void InserEntityBillFromEntityHKL(int iIDKLFolder, string sEntityInClause)
        {
            InserEntityBillFromEntityHKL(_dbOBROTRA, iIDKLFolder, sEntityInClause);
        }
        /// <summary>
        /// Copies the chosen clients into KL_EntidadesFacturacao as billing entities of the folder,
        /// using a single INSERT ... SELECT. Each inserted row is flagged Cliente = 1 and Default =
        /// 1, and its EntClienteID is set to its ClienteID.
        /// </summary>
        public static void InserEntityBillFromEntityHKL(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int iIDKLFolder, string sEntityInClause)
        {
            StringBuilder sbSQLQuery = new StringBuilder();
            sbSQLQuery.Append(" INSERT INTO [KL_EntidadesFacturacao] ([ClienteID] ");
            sbSQLQuery.Append(",[Nome],[Morada],[CodPostal],[Localidade],[Telefone] ");
            sbSQLQuery.Append(",[Email],[NomePessoaContacto],[Contribuinte] ");
            sbSQLQuery.Append(",[Cliente],[Default],[LocalidadeCPText] ");
            sbSQLQuery.Append(",[Pais],[EntClienteID],[IDKLFolder]) ");

            // Address-type fields concatenate the private-person and company detail columns with
            // ISNULL. A client with only a company row therefore gets the company values, and a
            // client with neither gets empty strings.
            sbSQLQuery.Append("SELECT c.ClienteID, c.Nome,isnull(cp.[Morada],'') + isnull(ce.[Morada],'') as Morada");
            sbSQLQuery.Append(",isnull(cp.[CodPostal],'') + isnull(ce.[CodPostal],'') as CodPostal ");
            sbSQLQuery.Append(",isnull(cp.[Localidade],'') + isnull(ce.[Localidade],'') as Localidade ");
            // Telephone and e-mail come only from the private-person table, so company clients get
            // empty strings here.
            sbSQLQuery.Append(",isnull(cp.[TelefoneCasa],'') as Telefone, isnull(cp.[Email],'') as Email ");
            sbSQLQuery.Append(", '' as  NomePessoaContacto, c.[Contribuinte], 1 as [Cliente], 1 as [Default]");
            sbSQLQuery.Append(",isnull(cp.[CodPostalLocal],'') + isnull(ce.[CodPostalLocal],'') as LocalidadeCPText ");
            sbSQLQuery.Append(",isnull(cp.[Pais],'') + isnull(ce.[Pais],'') as Pais, c.ClienteID as EntClienteID,");
            sbSQLQuery.Append(iIDKLFolder.ToString());
            sbSQLQuery.Append(" FROM [dbo].[KL_Cliente] c ");
            sbSQLQuery.Append(" left join [KL_CParticular]cp on cp.ClienteID = c.ClienteID ");
            sbSQLQuery.Append(" left join [KL_CEmpresa] ce on ce.ClienteID = c.ClienteID ");
            sbSQLQuery.Append(" WHERE c.clienteID in (");
            // The id list becomes one numbered placeholder per id. For example, "(12,34)" produces
            // "in (@ClienteID0,@ClienteID1)". An empty or non-numeric list throws while parsing,
            // before any SQL runs.
            int[] clienteIDs = ParseIDList(sEntityInClause);
            for (int i = 0; i < clienteIDs.Length; i++)
            {
                if (i > 0) sbSQLQuery.Append(",");
                sbSQLQuery.Append("@ClienteID" + i);
            }
            sbSQLQuery.Append(")");

            // Parameters are added with the same index sequence used to build the placeholders, so
            // each @ClienteIDn receives clienteIDs[n].
            DbCommand cmd = db.GetSqlStringCommand(sbSQLQuery.ToString());
            for (int i = 0; i < clienteIDs.Length; i++)
            {
                db.AddInParameter(cmd, "@ClienteID" + i, DbType.Int32, clienteIDs[i]);
            }

            db.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Turns a comma-separated id list, optionally wrapped in parentheses and with quoted
        /// items, into integers. For example, "('5', '7')" becomes [5, 7].
        /// </summary>
        private static int[] ParseIDList(string sList)
        {
            // TrimStart and TrimEnd strip every leading '(' and trailing ')', not just one. An
            // empty string still splits into one empty item.
            string[] parts = sList.Trim().TrimStart('(').TrimEnd(')').Split(',');
            int[] ids = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                // Each item is parsed with the invariant culture. Text that is not an integer
                // throws FormatException, and a value outside the int range throws
                // OverflowException.
                ids[i] = int.Parse(parts[i].Trim().Trim('\'').Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
            }
            return ids;
        }


        public static void DeleteEntityBillHKL(int iEntidadeID)
        {
            DeleteEntityBillHKL(_dbOBROTRA, iEntidadeID);
        }
        /// <summary>
        /// Deletes one billing entity by id. It does not itself consult
        /// GetEntityBillHKLDocumentsCount, so any check for linked documents has to happen before
        /// this call.
        /// </summary>
        public static void DeleteEntityBillHKL(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int iEntidadeID)
        {
            StringBuilder sbSQLQuery = new StringBuilder();
            sbSQLQuery.Append(" Delete [KL_EntidadesFacturacao] ");
            sbSQLQuery.Append(" WHERE EntidadeID =");
            sbSQLQuery.Append(iEntidadeID.ToString());

            SQLExecuteNonQuery(db, sbSQLQuery.ToString());
        }


        public static int GetEntityBillHKLDocumentsCount(int iEntidadeID)
        {
            return GetEntityBillHKLDocumentsCount(_dbOBROTRA, iEntidadeID);
        }
        /// <summary>
        /// Counts documents of the billing entity's client that have a line belonging to the
        /// entity's folder, reading document tables in another database on the same server.
        /// </summary>
        public static int GetEntityBillHKLDocumentsCount(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int iEntidadeID)
        {
            StringBuilder sbSQLQuery = new StringBuilder();
            sbSQLQuery.Append("select count(do.documentoid) from [KL_EntidadesFacturacao] as ef  ");
            // The two IS NOT NULL conditions at the end keep only rows where both left joins
            // matched. A document with two lines in this folder is counted twice, because the
            // count is taken over the joined rows.
            sbSQLQuery.Append("left join KamaeGest002.dbo.doc_documento as do on ef.EntClienteID = do.ClienteID ");
            sbSQLQuery.Append("left join KamaeGest002.dbo.doc_documentolinha  as dl on ef.IDKLFolder = dl.DossierID ");
            sbSQLQuery.Append("and dl.DocumentoID = do.DocumentoID ");            
            sbSQLQuery.Append("WHERE EntidadeID = ");
            sbSQLQuery.Append(iEntidadeID.ToString());
            sbSQLQuery.Append(" and do.DocumentoID is not null ");
            sbSQLQuery.Append(" and dl.DocumentoID is not null ");

            return SQLExecuteScalar(db, sbSQLQuery.ToString());
        }


        public static void HKLUpdateEntityBilling(int iEntidadeID, string sName, string sAddress, string sLocal, string sCodPostal,
                                                    string sTelefone, string sEmail, string sVATNumber, string sLocalidadeCPText, string sPais)
        {
            HKLUpdateEntityBilling(_dbOBROTRA, iEntidadeID, sName, sAddress, sLocal, sCodPostal, sTelefone, sEmail, sVATNumber, sLocalidadeCPText, sPais);
        }
        /// <summary>
        /// Overwrites all editable columns of one billing entity. The id is concatenated into the
        /// text, and the other values are bound as parameters.
        /// </summary>
        public static void HKLUpdateEntityBilling(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int iEntidadeID, string sName, string sAddress, string sLocal, string sCodPostal,
                                                    string sTelefone, string sEmail, string sVATNumber, string sLocalidadeCPText ,string sPais)
        {
            StringBuilder sbSQLQuery = new StringBuilder();
            sbSQLQuery.Append(" update [KL_EntidadesFacturacao] ");
            sbSQLQuery.Append(" Set [Nome]= @Nome");
            sbSQLQuery.Append(", [Morada]= @Morada");
            sbSQLQuery.Append(", [Localidade]= @Localidade");
            sbSQLQuery.Append(", [CodPostal]= @CodPostal");
            sbSQLQuery.Append(", [Telefone]= @Telefone");
            sbSQLQuery.Append(", [Email]= @Email");
            sbSQLQuery.Append(", [Contribuinte]= @Contribuinte");
            sbSQLQuery.Append(", [LocalidadeCPText]= @LocalidadeCPText");
            sbSQLQuery.Append(", [Pais]= @Pais");
            sbSQLQuery.Append(" WHERE EntidadeID =");
            sbSQLQuery.Append(iEntidadeID.ToString());

            DbCommand cmd = db.GetSqlStringCommand(sbSQLQuery.ToString());
            // Null arguments are stored as empty strings, so this update never writes NULL into
            // these columns.
            db.AddInParameter(cmd, "@Nome", DbType.String, sName ?? string.Empty);
            db.AddInParameter(cmd, "@Morada", DbType.String, sAddress ?? string.Empty);
            db.AddInParameter(cmd, "@Localidade", DbType.String, sLocal ?? string.Empty);
            db.AddInParameter(cmd, "@CodPostal", DbType.String, sCodPostal ?? string.Empty);
            db.AddInParameter(cmd, "@Telefone", DbType.String, sTelefone ?? string.Empty);
            db.AddInParameter(cmd, "@Email", DbType.String, sEmail ?? string.Empty);
            db.AddInParameter(cmd, "@Contribuinte", DbType.String, sVATNumber ?? string.Empty);
            db.AddInParameter(cmd, "@LocalidadeCPText", DbType.String, sLocalidadeCPText ?? string.Empty);
            db.AddInParameter(cmd, "@Pais", DbType.String, sPais ?? string.Empty);

            db.ExecuteNonQuery(cmd);
        }


        public static DataSet GetAllManagersByUser(bool? BelongToOffice, int iIDUser , int idEntity)
        {
            return GetAllManagersByUser(_dbOBROTRA, BelongToOffice, iIDUser, idEntity);
        }

        /// <summary>
        /// Calls spEntityGetAllManagers with the office filter, user and entity. The
        /// SPAddInParameter helper passes the nullable BelongToOffice value.
        /// </summary>
        public static DataSet GetAllManagersByUser(Microsoft.Practices.EnterpriseLibrary.Data.Database db, bool? BelongToOffice, int iIDUser, int idEntity)
        {
            System.Data.Common.DbCommand cmd;
            cmd = db.GetStoredProcCommand("spEntityGetAllManagers");          
            SPAddInParameter(db, cmd, "@BelongToOffice", BelongToOffice);
            SPAddInParameter(db, cmd, "@IDUser", iIDUser);
            SPAddInParameter(db, cmd, "@IDEntity", idEntity);
            return db.ExecuteDataSet(cmd);
        }

        public static DataSet CanvasserGet()
        {
            return CanvasserGet(_dbOBROTRA);
        }

        /// <summary>
        /// Runs spEntityCanvasserGet with no parameters and returns its result sets.
        /// </summary>
        public static DataSet CanvasserGet(Microsoft.Practices.EnterpriseLibrary.Data.Database db)
        {
            System.Data.Common.DbCommand cmd;
            cmd = db.GetStoredProcCommand("spEntityCanvasserGet");
            
            return db.ExecuteDataSet(cmd);
        }        

        public static IDataReader GetAllManagersByUserDR(bool? BelongToOffice, int iIDUser, int idEntity)
        {
            return GetAllManagersByUserDR(_dbOBROTRA, BelongToOffice, iIDUser, idEntity);
        }

        /// <summary>
        /// Same procedure and parameters as GetAllManagersByUser, but it returns a reader. The
        /// caller must close the reader to release its connection.
        /// </summary>
        public static IDataReader GetAllManagersByUserDR(Microsoft.Practices.EnterpriseLibrary.Data.Database db, bool? BelongToOffice, int iIDUser, int idEntity)
        {
            System.Data.Common.DbCommand cmd;
            cmd = db.GetStoredProcCommand("spEntityGetAllManagers");
            SPAddInParameter(db, cmd, "@BelongToOffice", BelongToOffice);
            SPAddInParameter(db, cmd, "@IDUser", iIDUser);
            SPAddInParameter(db, cmd, "@IDEntity", idEntity);
            return db.ExecuteReader(cmd);
        }
               
        public static DataSet GetAllLawyerByIDUser(int iIDUser)
        {
            return GetAllLawyerByIDUser(_dbOBROTRA, iIDUser);
        }

        /// <summary>
        /// Calls spEntityGetAllByRole with the role id fixed at 1.
        /// </summary>
        public static DataSet GetAllLawyerByIDUser(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int iIDUser)
        {
            System.Data.Common.DbCommand cmd;
            cmd = db.GetStoredProcCommand("spEntityGetAllByRole");
            db.AddInParameter(cmd, "@IDEntityRole", System.Data.DbType.Int32, 1);

            return db.ExecuteDataSet(cmd);
        }



        public static DataSet HKLGetAllEntityVersusByFolderAll(int iIDKLFolder)
        {
            return HKLGetAllEntityVersusByFolderAll(_dbOBROTRA, iIDKLFolder);
        }

        /// <summary>
        /// Runs spEntityVersusAllByIDKLFolder as text with the folder id appended as its single
        /// positional argument.
        /// </summary>
        public static DataSet HKLGetAllEntityVersusByFolderAll(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int iIDKLFolder)
        {
            StringBuilder sbSQLQuery = new StringBuilder();
            sbSQLQuery.Append("EXECUTE spEntityVersusAllByIDKLFolder ");
            sbSQLQuery.Append(iIDKLFolder.ToString());

            return SQLExecuteDataSet(db, sbSQLQuery.ToString());
        }

        public static IDataReader GetAllCommunicationsByIDEntity(int iIDEntity)
        {
            return GetAllCommunicationsByIDEntity(_dbOBROTRA, iIDEntity);
        }

        /// <summary>
        /// Runs spEntityCommunicationGetAllByIdEntity for one entity and hands back the open
        /// reader, which the caller must close.
        /// </summary>
        public static IDataReader GetAllCommunicationsByIDEntity(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int iIDEntity)
        {
            StringBuilder sbSQLQuery = new StringBuilder();
            sbSQLQuery.Append(" EXECUTE spEntityCommunicationGetAllByIdEntity ");
            // AppendLine only adds a line break after the id, which does not change the executed
            // statement.
            sbSQLQuery.AppendLine(iIDEntity.ToString());
            return SQLExecuteReader(db, sbSQLQuery.ToString());
        }
        
        /// <summary>
        /// Convenience overload that forwards to the Database-taking overload with the shared
        /// _dbOBROTRA.
        /// </summary>
        public static IDataReader GetAllAddressesByIDEntity(int iIDEntity)
        {
            return GetAllAddressesByIDEntity(_dbOBROTRA, iIDEntity);
        }
        #endregion
        
    }
}
