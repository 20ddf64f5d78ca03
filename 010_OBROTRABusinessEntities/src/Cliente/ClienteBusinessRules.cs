/*
 * Answers customer questions by delegating to ClienteDataAccess: whether a taxpayer number is
 * already held by another customer, the customer's balance, its hourly value and its ClienteIsPT
 * flag. The tax-number check goes from NumContribuinteExiste through SearchNumContribuinte and
 * Search, then scans the returned reader. The other methods return a single value from the data
 * layer.
 */
using System.Data;
using System.Data.Common;
using OBROTRA.DataAccess.Cliente;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.Cliente
{
    public class ClienteBusinessRules
    {
        public ClienteBusinessRules()
        {
        }

        public static bool NumContribuinteExiste(string clienteNC)
        {
            // -1 stands for no customer here, so any row with this tax number makes the result
            // true.
            return NumContribuinteExiste(-1, clienteNC);
        }
        /// <summary>
        /// Returns true when a customer other than clienteID holds clienteNC, so passing a
        /// customer's own ID lets an edit keep its number. Example: rows with ClienteID 7 only give
        /// false for clienteID 7, while rows 7 and 12 give true.
        /// </summary>
        public static bool NumContribuinteExiste(int clienteID, string clienteNC)
        {
            bool retorno = false;
            IDataReader dr = null;
            try
            {
                dr = ClienteBusinessRules.SearchNumContribuinte(clienteNC);

                while (dr.Read())
                {
                    if (dr.GetInt32(dr.GetOrdinal("ClienteID")) != clienteID)
                    {
                        retorno = true;
                        break;
                    }
                }
                dr.Close();
            }
            finally
            {
                if (!dr.IsClosed)
                {
                    dr.Close();
                }
            }
            return retorno;
        }

        #region Metodos

        public static decimal GetSaldo(int clienteID)
        {
            // Stays 0 when no row comes back or Saldoeur is null; otherwise the last non-null
            // value read wins.
            decimal myReturn = new decimal(0);
            using (IDataReader dr = ClienteDataAccess.GetSaldo(clienteID))
            {
                while (dr.Read())
                {
                    if (!dr.IsDBNull(dr.GetOrdinal("Saldoeur")))
                    {
                        myReturn = dr.GetDecimal(dr.GetOrdinal("Saldoeur"));
                    }
                }
            }
            return myReturn;
        }

        public static IDataReader SearchNumContribuinte(string clienteNC)
        {
            // Only the tax number is given; -1 and null fill every other search criterion.
            return ClienteBusinessRules.Search(-1, null, clienteNC, null, null, null, null, null, null);
        }

        public static IDataReader Search(int clienteID, string clienteNome, string clienteNC, string clienteTipo, string clienteMorada, string clienteLocalidade, string clienteRefInterna, string clienteRefContabilidade, string dataRegisto)
        {
            return ClienteDataAccess.Search(clienteID, clienteNome, clienteNC, clienteTipo, clienteMorada, clienteLocalidade, clienteRefInterna, clienteRefContabilidade, dataRegisto);
        }

        public static decimal GetValorHora(int clienteID)
        {
            // GetValorHora and ClienteIsPT pass the connection manager's DB configuration, while
            // GetTimeValue and CustomerIsPT call data-access overloads that take only the ID.
            return ClienteDataAccess.GetValorHora(ConnectionManager.GetInstance().DBConfigInstance(), clienteID);
        }

        public static bool ClienteIsPT(int clienteID)
        {
            return ClienteDataAccess.ClienteIsPT(ConnectionManager.GetInstance().DBConfigInstance(), clienteID);
        }

        public static decimal GetTimeValue(int clienteID)
        {
            return ClienteDataAccess.GetTimeValue(clienteID);
        }

        public static bool CustomerIsPT(int clienteID)
        {
            return ClienteDataAccess.CustomerIsPT(clienteID);

        }
        #endregion
    }
}
