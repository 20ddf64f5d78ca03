/*
 * Reads and writes dossier (folder) records and the hourly rates lawyers charge on them, all
 * through static methods. Most reads come in pairs: one overload gets the database from the
 * connection manager through the _dbOBROTRA property, then passes it on to an overload that takes
 * an explicit Database. Queries are either stored procedure commands with bound parameters or SQL
 * text built from integer and decimal values. Both kinds run through helpers inherited from
 * BaseDataAccess. The insert and update methods run inside a DbTransaction supplied by the caller,
 * who must open it and then commit or roll it back.
 */
using System.Linq;
using System.Text;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

namespace OBROTRA.DataAccess.Dossier
{
    public class KLDossierDataAccess: DataAccess.BaseDataAccess
    {
        /// <summary>
        /// The getter runs on every access, so each call asks ConnectionManager for the instance
        /// instead of keeping a cached one.
        /// </summary>
        static Database _dbOBROTRA
        {
            get { return OBROTRA.Util.ConnectionManager.GetInstance().DBKSIInstance(); }
        }

        public static IDataReader GetFolderById(int dossierID)
        {
            StringBuilder strSQL = new StringBuilder();

            strSQL.Append("SELECT *  FROM KL_Dossier ");
            strSQL.Append("WHERE DossierID = " + dossierID.ToString());

            return SQLExecuteReader(_dbOBROTRA, strSQL.ToString());
        }


        public static DataSet GetAllFolders(int iIDUser)
        {
            return GetAllFolders(_dbOBROTRA, iIDUser);
        }

        public static DataSet GetAllFolders(Database db, int iIDUser)
        {
            // The whole result of the procedure, filtered by the user ID, is loaded into a DataSet
            // and returned.
            DbCommand objCommand = db.GetStoredProcCommand("spFolderGetAll");
            SPAddInParameter(db, objCommand, "@IDUser", iIDUser);

            return db.ExecuteDataSet(objCommand);
        }


        public static IDataReader GetDefCustomerByIDKLFolder(int dossierID)
        {
            return GetDefCustomerByIDKLFolder(_dbOBROTRA, dossierID);
        }

        public static IDataReader GetDefCustomerByIDKLFolder(Database db, int dossierID)
        {            
            // The procedure is called by an Exec statement with the ID as a positional argument,
            // not as a bound command parameter.
            string strSql = " Exec spFolderGetDefCustomerByIDKLFolder " + dossierID.ToString();

            return SQLExecuteReader(db, strSql);
        }


        public static decimal GetTimeValue(int dossierID, int clienteID)
        {
            return GetTimeValue(_dbOBROTRA, dossierID, clienteID);
        }

        public static decimal GetTimeValue(Database db, int dossierID, int clienteID)
        {
            DbCommand objCmd = db.GetStoredProcCommand("spFolderGetTimeValue");
            SPAddInParameter(db, objCmd, "@IDKLFolder", dossierID);

            return SQLExecuteDecimal(db, objCmd);
        }


        public static void InsertFolderLawyer(Database db, DbTransaction trans, int clienteID, int dossierID, int advogadoID, decimal valorHora)
        {
            StringBuilder strSQL = new StringBuilder();

            strSQL.Append(" Declare @IDDossierValorHoraAdvogado int ");
            // The new key is the current maximum plus one, or 1 when the table is empty; for
            // example, a maximum of 41 gives 42. It is computed in the same batch as the insert
            // that uses it.
            strSQL.Append(" set @IDDossierValorHoraAdvogado = isnull((select Max( IDDossierValorHoraAdvogados)+1 From KL_DossierValorHoraAdvogados ),1)");

            strSQL.Append(" Insert KL_DossierValorHoraAdvogados ");
            strSQL.Append(" ([ClienteID], [IDKLFolder], [AdvogadoID], [ValorHora],[IDDossierValorHoraAdvogados]) ");
            strSQL.Append(" Values (");
            strSQL.Append(clienteID.ToString());
            strSQL.Append(" , ");
            strSQL.Append(dossierID.ToString());
            strSQL.Append(" , ");
            strSQL.Append(advogadoID.ToString());
            strSQL.Append(" , ");
            // Invariant culture with the "0.00" format always writes a dot separator and two
            // decimal places, so the literal is valid SQL under any locale; for example, 1234.5
            // becomes 1234.50.
            strSQL.Append(valorHora.ToString("0.00",System.Globalization.CultureInfo.InvariantCulture));
            strSQL.Append(" , @IDDossierValorHoraAdvogado )");

            SQLExecuteNonQuery(db, trans, strSQL.ToString());
        }


        /// <summary>
        /// Rows are matched on client, folder and lawyer together, so every row with that
        /// combination gets the new rate. If no row matches, the statement changes nothing.
        /// </summary>
        public static void UpdateFolderLawyer(Database db, DbTransaction trans, int clienteID, int dossierID, int advogadoID, decimal valorHora)
        {
            StringBuilder strSQL = new StringBuilder();

            strSQL.Append("Update KL_DossierValorHoraAdvogados ");
            strSQL.Append(" Set ValorHora = ");
            strSQL.Append(valorHora.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
            strSQL.Append(" where clienteID = ");
            strSQL.Append(clienteID.ToString());
            strSQL.Append(" and IDKLFolder = ");
            strSQL.Append(dossierID.ToString());
            strSQL.Append(" and advogadoID = ");
            strSQL.Append(advogadoID.ToString());

            SQLExecuteNonQuery(db, trans, strSQL.ToString());
        }

        public static string GetFolderIntRefByID(int iIDKLFolder)
        {
            return GetFolderIntRefByID(_dbOBROTRA, iIDKLFolder);
        }

        public static string GetFolderIntRefByID(Database db, int iIDKLFolder)
        { 
            StringBuilder strSQL = new StringBuilder();

            strSQL.Append("SELECT [Referencia Interna] ");
            strSQL.Append("FROM KL_Dossier ");
            // This filters on the IDKLFolder column, whereas GetFolderById filters on DossierID.
            // Only the internal reference column is read, and it is returned as a string.
            strSQL.Append("WHERE IDKLFolder = "+iIDKLFolder);

            return SQLExecuteString( db, strSQL.ToString() );
        }
    }

}
