using System;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.DataAccess.Opcoes
{
    /// <summary>
    /// Reads receipt print formats from Opc_POSFormato.
    /// </summary>
    public class POSFormatoDataAccess : BaseDataAccess
    {
        #region Get
        /// <summary>
        /// Obtém as opções sobre o formato de impressao do POS do sistema
        /// </summary>
        /// <returns>DataReader com os dados das opções</returns>
        public static IDataReader Get(int posFormatoID)
        {
            return Get(null, posFormatoID);
        }

        /// <summary>
        /// Obtém as opções sobre o formato de impressao do POS do sistema
        /// </summary>
        /// <param name="db"></param>
        /// <returns>DataReader com os dados das opções</returns>
        public static IDataReader Get(Database db, int posFormatoID)
        {
            // The id is an int, so building the text by concatenation cannot inject SQL; a missing
            // id yields an empty reader.
            String sql = "Select IDPOSFormato, FormatoNome, FormatoLargura, FormatoAltura, SuportaVasilhame, SuportaLogo, Ficheiro, FicheiroComVasilhame, FicheiroVasilhame FROM [Opc_POSFormato] where IDPOSFormato =" + posFormatoID.ToString();

            // A null db uses the default connection.
            if (db != null)
                return SQLExecuteReader(db, sql);

            return SQLExecuteReader(sql);
        }
        #endregion

        public static DataSet SelectAll()
        {
            String sql = "Select IDPOSFormato, FormatoNome FROM [Opc_POSFormato]";

            return SQLExecuteDataSet(sql);
        }
            
    }
}
