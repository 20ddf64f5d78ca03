/*
 * Reads client data: single records, balances, search results, hourly prices, country flags,
 * customer numbers by e-mail and contract status. Get and GetSaldo call a base helper directly.
 * Every other operation comes as a pair: an overload that picks a Database, and an overload taking
 * a Database that builds either a stored procedure command or an inline SQL string and runs it
 * through a BaseDataAccess helper or the Database itself. Which connection the default overload
 * picks differs from method to method. So two similarly named methods, such as ClienteIsPT and
 * CustomerIsPT, read different databases and tables.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;

using OBROTRA.Util;
using System.Data.Common;
using OBROTRA.Util.Enums;

namespace OBROTRA.DataAccess.Cliente
{
    /// <summary>
    /// Client lookups. The methods here read from three connections: the default DBInstance, the
    /// OBROTRA instance, and the one registered as EnumConnection.KG.
    /// </summary>
    public class ClienteDataAccess : BaseDataAccess
    {
        #region Vars

        /// <summary>
        /// Resolved once, when the type is first used; the default overloads of GetTimeValue,
        /// CustomerIsPT and GetCustomerNumber use it.
        /// </summary>
        static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        /// <summary>
        /// Only CustomerHaveContract's default overload uses this connection. The other default
        /// overloads use the OBROTRA instance or DBInstance.
        /// </summary>
        static Database _dbKG = ConnectionManager.GetInstance().GetDatabase(EnumConnection.KG);

        #endregion

        #region Metodos

        public static IDataReader Get(int clienteID)
        {
            // Connection choice is left to SPExecuteReaderWithSingleID; the id is bound as
            // @IDCliente.
            return SPExecuteReaderWithSingleID("spClienteGet", "@IDCliente", clienteID);
        }

        public static IDataReader GetSaldo(int clienteID)
        {
            // Same helper as Get, but the id is bound under the name @ClienteID.
            return SPExecuteReaderWithSingleID("spClienteGetSaldo", "@ClienteID", clienteID);
        }

        /// <summary>
        /// Metodo que efetua a pesquisa de cliente
        /// </summary>
        public static IDataReader Search(int clienteID, string clienteNome, string clienteNC, string clienteTipo, string clienteMorada, string clienteLocalidade, string clienteRefInterna, string clienteRefContabilidade, string dataRegisto)
        {
            return Search(ConnectionManager.GetInstance().DBInstance(), clienteID, clienteNome, clienteNC, clienteTipo, 
                clienteMorada, clienteLocalidade, clienteRefInterna, clienteRefContabilidade, dataRegisto);
        }

        /// <summary>
        /// Metodo que efetua a pesquisa de cliente
        /// </summary>
        public static IDataReader Search(Database db, int clienteID, string clienteNome, string clienteNC, string clienteTipo, 
            string clienteMorada, string clienteLocalidade, string clienteRefInterna, string clienteRefContabilidade, string dataRegisto)
        {
            // Parameters are added with db.AddInParameter and an explicit DbType instead of the SP
            // helpers. The reader from db.ExecuteReader is returned open, so the caller must close
            // it to free its connection.
            DbCommand oDbCommand = db.GetStoredProcCommand("spClienteSearch");
            // A clienteID of 0 or less leaves @ClienteID out entirely, so the procedure runs
            // without that argument instead of receiving the number.
            if (clienteID > 0)
            {
                db.AddInParameter(oDbCommand, "@ClienteID", DbType.Int32, clienteID);
            }
            db.AddInParameter(oDbCommand, "@ClienteNome", DbType.String, clienteNome);
            db.AddInParameter(oDbCommand, "@ClienteNC", DbType.String, clienteNC);
            db.AddInParameter(oDbCommand, "@ClienteTipo", DbType.String, clienteTipo);
            db.AddInParameter(oDbCommand, "@ClienteMorada", DbType.String, clienteMorada);
            db.AddInParameter(oDbCommand, "@ClienteLocalidade", DbType.String, clienteLocalidade);
            db.AddInParameter(oDbCommand, "@ClienteRefInterna", DbType.String, clienteRefInterna);
            db.AddInParameter(oDbCommand, "@ClienteRefContabilidade", DbType.String, clienteRefContabilidade);
            // Null or empty text also leaves @DataRegisto out. Otherwise DateTime.Parse reads it
            // with the current culture and throws FormatException on unreadable text before any
            // query runs.
            if (dataRegisto != null && dataRegisto.Length > 0)
            {
                db.AddInParameter(oDbCommand, "@DataRegisto", DbType.Date, DateTime.Parse(dataRegisto));
            }
            return db.ExecuteReader(oDbCommand);
        }

        /// <summary>
        /// Metodo que vai buscar o valor hora do cliente
        /// </summary>
        public static decimal GetValorHora(int clienteID)
        {
            return GetValorHora(ConnectionManager.GetInstance().DBInstance(), clienteID);
        }

        /// <summary>
        /// Metodo que vai buscar o valor hora do cliente
        /// </summary>
        public static decimal GetValorHora(Database db, int clienteID)
        {
            // Commas in Preco are replaced with dots before the cast to decimal(8,2), so a stored
            // '12,5' becomes 12.50, and isnull turns a null Preco into 0. Only rows with moedaID =
            // 2 for this client are considered.
            string strSQL = "Select top 1 cast(isnull(replace(Preco,',','.'),0) as decimal(8,2)) as ValorHora from PrecoCliente ";
            strSQL += "where moedaID = 2";
            strSQL += " and clienteID = @ClienteID";

            DbCommand oDbCommand = db.GetSqlStringCommand(strSQL);
            db.AddInParameter(oDbCommand, "@ClienteID", DbType.Int32, clienteID);

            return SQLExecuteDecimal(db, oDbCommand);
        }
        
        /// <summary>
        /// Metodo que verifica se o cliente é Portugues
        /// </summary>
        public static bool ClienteIsPT(int clienteID)
        {
            return ClienteIsPT(ConnectionManager.GetInstance().DBInstance(), clienteID);
        }
        
        /// <summary>
        /// Metodo que verifica se o cliente é Portugues
        /// </summary>
        public static bool ClienteIsPT(Database db, int clienteID)
        {
            // The left join keeps clients that have no matching country row. A null Sigla counts
            // as Portuguese, so a client without a country gives 1, 'PT' gives 1 and 'ES' gives 0.
            string strSQL = "SELECT cast(case when Paises.Sigla is null or Paises.Sigla = 'PT' then 1 else 0 end as bit) as PT FROM Cliente left join Paises on Paises.PaisID = Cliente.PaisID where ClienteID = @ClienteID";

            DbCommand oDbCommand = db.GetSqlStringCommand(strSQL);
            db.AddInParameter(oDbCommand, "@ClienteID", DbType.Int32, clienteID);

            return SQLExecuteBoolean(db, oDbCommand);
        }
        
        public static decimal GetTimeValue(int clienteID)
        {
            return GetTimeValue(_dbOBROTRA, clienteID);
        }
        
        /// <summary>
        /// Reads from the OBROTRA instance through a stored procedure, whereas GetValorHora reads
        /// PrecoCliente with inline SQL on DBInstance.
        /// </summary>
        public static decimal GetTimeValue(Database db, int clienteID)
        {
            DbCommand oDbCommand = db.GetStoredProcCommand("spCustomerGetTimeValue");

            // The client id is sent under the name @IDEntity.
            SPAddInParameter(db, oDbCommand, "@IDEntity", clienteID);

            return SQLExecuteDecimal(db, oDbCommand);
        }
        
        //Verifica se o cliente é Português
        public static bool CustomerIsPT(int clienteID)
        {
            return CustomerIsPT(_dbOBROTRA, clienteID);
        }
        public static bool CustomerIsPT(Database db, int clienteID)
        {
            // Unlike ClienteIsPT, the answer is the stored EmPortugues column of KL_Cliente on the
            // OBROTRA instance, not a value derived from the country.
            string strSQL = " SELECT EmPortugues FROM KL_Cliente WHERE ClienteID=@ClienteID";

            DbCommand oDbCommand = db.GetSqlStringCommand(strSQL);
            db.AddInParameter(oDbCommand, "@ClienteID", DbType.Int32, clienteID);

            return SQLExecuteBoolean(db, oDbCommand);
        }

        public static int? GetCustomerNumber(string sEmail)
        {
            return GetCustomerNumber(_dbOBROTRA, sEmail);
        }
        public static int? GetCustomerNumber(Database db, string sEmail)
        {
            // Returns int? from SQLExecuteScalarOrNull, so callers must handle a null result as
            // well as a number.
            DbCommand oDbCommand = db.GetStoredProcCommand("spAddinCustomerGetNumber");
            SPAddInParameter(db, oDbCommand, "@Email", sEmail);

            return SQLExecuteScalarOrNull(db, oDbCommand);
        }

        public static bool CustomerHaveContract(int iNumberCustomer)
        {
            return CustomerHaveContract(_dbKG, iNumberCustomer);
        }
        public static bool CustomerHaveContract(Database db, int iNumberCustomer)
        {
            // The customer number is bound as @ClienteID, and the scalar result is read through
            // SQLExecuteBoolean.
            DbCommand oDbCommand = db.GetStoredProcCommand("spAddinCustomerHaveContract");
            SPAddInParameter(db, oDbCommand, "@ClienteID", iNumberCustomer);

            return SQLExecuteBoolean(db, oDbCommand);
        }

        #endregion
    }
}
