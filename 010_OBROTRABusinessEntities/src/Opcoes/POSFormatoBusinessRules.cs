/*
 * Reads one POS paper format, chosen by POSFormatoID, from the Scripts database into a POSFormato,
 * copying each non-null column onto the object, and also returns the full list of formats as a
 * DataSet.
 */
using System.Data;

using OBROTRA.DataAccess.Opcoes;
using OBROTRA.Util;
using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessEntities.Opcoes
{
	public class POSFormatoBusinessRules
	{
		public POSFormatoBusinessRules(){}

		#region POSPaper
		/// <summary>
		/// Builds a POSFormato that carries only the id and fills it through the overload below.
		/// </summary>
		public static POSFormato Get(int posFormatoID)
		{
            return Get(new POSFormato() { POSFormatoID = posFormatoID });
		}

		/// <summary>
		/// Fills the passed instance in place and returns the same reference. When no row matches,
		/// the object keeps only the values it came in with.
		/// </summary>
		public static POSFormato Get(POSFormato registo)
		{
            Microsoft.Practices.EnterpriseLibrary.Data.Database dbScripts = ConnectionManager.GetInstance().GetDatabase(EnumConnection.Scripts, false);
            using (IDataReader dr = POSFormatoDataAccess.Get(dbScripts, registo.POSFormatoID))
            {
				while (dr.Read()) 
				{
					if (!dr.IsDBNull(dr.GetOrdinal("IDPOSFormato"))) 
					{
						// Overwrites the id with the database's value; with several rows the last
						// row's non-null values win for each column.
						registo.POSFormatoID = dr.GetInt32(dr.GetOrdinal("IDPOSFormato"));
					}
					if (!dr.IsDBNull(dr.GetOrdinal("FormatoNome"))) 
					{
						registo.FormatoNome = dr.GetString(dr.GetOrdinal("FormatoNome"));
					}
					if (!dr.IsDBNull(dr.GetOrdinal("FormatoLargura"))) 
					{
						registo.FormatoLargura = dr.GetInt32(dr.GetOrdinal("FormatoLargura"));
					}
					if (!dr.IsDBNull(dr.GetOrdinal("FormatoAltura"))) 
					{
						registo.FormatoAltura = dr.GetInt32(dr.GetOrdinal("FormatoAltura"));
					}
					if (!dr.IsDBNull(dr.GetOrdinal("SuportaVasilhame"))) 
					{
						registo.SuportaVasilhame = dr.GetBoolean(dr.GetOrdinal("SuportaVasilhame"));
					}
					if (!dr.IsDBNull(dr.GetOrdinal("SuportaLogo"))) 
					{
						registo.SuportaLogo = dr.GetBoolean(dr.GetOrdinal("SuportaLogo"));
					}
					if (!dr.IsDBNull(dr.GetOrdinal("Ficheiro"))) 
					{
						registo.Ficheiro = dr.GetString(dr.GetOrdinal("Ficheiro"));
					}
					if (!dr.IsDBNull(dr.GetOrdinal("FicheiroComVasilhame"))) 
					{
						registo.FicheiroComVasilhame = dr.GetString(dr.GetOrdinal("FicheiroComVasilhame"));
					}
					if (!dr.IsDBNull(dr.GetOrdinal("FicheiroVasilhame"))) 
					{
						registo.FicheiroVasilhame = dr.GetString(dr.GetOrdinal("FicheiroVasilhame"));
					}
				}
			}
			return registo;
		}

		/// <summary>
		/// Passes the DataSet from the data layer through unchanged.
		/// </summary>
		public static DataSet SelectAll()
		{
			return POSFormatoDataAccess.SelectAll();
		}
		#endregion
	}
}
