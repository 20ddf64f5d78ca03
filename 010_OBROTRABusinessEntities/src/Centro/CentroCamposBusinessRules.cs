/*
 * Reads a form's field definitions from CentroCamposDataAccess into CentroCampo objects gathered
 * in a CentroCamposCollection. The two GetCamposColletion overloads map the same columns, but only
 * the one taking a culture key also reads Visible and DefaultValue. NULL columns leave the
 * CentroCampo constructor defaults in place, and an empty Nome is filled from Label. SelectByForm
 * instead hands back the raw reader.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;


using OBROTRA.DataAccess.Centro;

namespace OBROTRA.BusinessEntities.Centro
{
	/// <summary>
	/// Summary description for CentroCamposBusinessRules.
	/// </summary>
	public class CentroCamposBusinessRules: BaseBusinessRules
	{
		/// <summary>
		/// No instance state; every member is static.
		/// </summary>
		public CentroCamposBusinessRules()
		{
		}

        #region GetCamposColletion ()
        /// <summary>
        /// retorna a colec??o dos campos do formul?rio formID
        /// </summary>
        /// <param name="formID"></param>
        /// <returns></returns>
        public static CentroCamposCollection GetCamposColletion(int formID, string cultureKey)
		{
			CentroCamposCollection myCamposCollection = new CentroCamposCollection();
			
			// The reader is disposed when the using block ends, even if a column read throws.
			using(IDataReader dr = CentroCamposDataAccess.SelectByForm(formID, cultureKey))
			{
				while(dr.Read())
				{
					CentroCampo myCampo = new CentroCampo();
					// Each column is checked for NULL first. A NULL leaves the constructor
					// default, such as -1 for the IDs, 0 for numbers and an empty string for text.
					if(!dr.IsDBNull(dr.GetOrdinal("CampoId"))) myCampo.IDCampo = dr.GetInt32(dr.GetOrdinal("CampoId"));
					if(!dr.IsDBNull(dr.GetOrdinal("FormID"))) myCampo.IDForm = dr.GetInt32(dr.GetOrdinal("FormID"));
					if(!dr.IsDBNull(dr.GetOrdinal("Ordem"))) myCampo.Ordem = dr.GetInt32(dr.GetOrdinal("Ordem"));
					// Nome, Campo and Label are trimmed, while Sql and Dependente are kept as
					// stored.
					if(!dr.IsDBNull(dr.GetOrdinal("Nome"))) myCampo.Nome = dr.GetString(dr.GetOrdinal("Nome")).Trim();
					if(!dr.IsDBNull(dr.GetOrdinal("Campo"))) myCampo.Campo = dr.GetString(dr.GetOrdinal("Campo")).Trim();
					if(!dr.IsDBNull(dr.GetOrdinal("Label"))) myCampo.Label = dr.GetString(dr.GetOrdinal("Label")).Trim();
					if(!dr.IsDBNull(dr.GetOrdinal("Tipo"))) myCampo.Tipo = dr.GetInt32(dr.GetOrdinal("Tipo"));
					if(!dr.IsDBNull(dr.GetOrdinal("Comprimento"))) myCampo.Comprimento = dr.GetInt32(dr.GetOrdinal("Comprimento"));
					if(!dr.IsDBNull(dr.GetOrdinal("Sql"))) myCampo.SQL = dr.GetString(dr.GetOrdinal("Sql"));
					if(!dr.IsDBNull(dr.GetOrdinal("Dependente"))) myCampo.Dependente = dr.GetString(dr.GetOrdinal("Dependente"));
					if(!dr.IsDBNull(dr.GetOrdinal("Obrigatorio"))) myCampo.Obrigatorio = dr.GetInt32(dr.GetOrdinal("Obrigatorio"));
					if(!dr.IsDBNull(dr.GetOrdinal("TipoDados"))) myCampo.TipoDados = dr.GetInt32(dr.GetOrdinal("TipoDados"));
					if(!dr.IsDBNull(dr.GetOrdinal("Locked"))) myCampo.Locked= dr.GetInt32(dr.GetOrdinal("Locked"));
					// A NULL Visible becomes true; without this it would stay false, because the
					// constructor does not set it.
					if(!dr.IsDBNull(dr.GetOrdinal("Visible"))) myCampo.Visible= dr.GetBoolean(dr.GetOrdinal("Visible"));
					else myCampo.Visible = true;
					// DefaultValue stays null when the column is NULL, since the constructor does
					// not set it either.
					if(!dr.IsDBNull(dr.GetOrdinal("DefaultValue"))) myCampo.DefaultValue= dr.GetString(dr.GetOrdinal("DefaultValue"));

					// Derives Nome from Label up to its last colon, so "Client name:" gives
					// "Client name" and "a:b:" gives "a:b". A label whose last colon is missing or
					// at position 0 is copied whole.
					if(myCampo.Nome == "" && myCampo.Label != "")
					{
						if(myCampo.Label.LastIndexOf(":") > 0)
						{
							myCampo.Nome = myCampo.Label.Substring(0, myCampo.Label.LastIndexOf(":"));
						}
						else
						{
							myCampo.Nome = myCampo.Label;
						}
					}

					myCamposCollection.Add(myCampo);
				}
			}

			return myCamposCollection;
		}
        #endregion

        #region SelectByForm( int formID)
        /// <summary>
        /// Returns a reader over the fields of the form formID
        /// </summary>
        /// <returns></returns>
        public static IDataReader SelectByForm(int formID, string cultureKey)
        {
            // Returns the open reader, so the caller must dispose it.
            return CentroCamposDataAccess.SelectByForm(formID, cultureKey);
        }
        #endregion

        #region GetCamposColletion(int formID)

        /// <summary>
        /// retorna a colec??o dos campos do formul?rio formID
        /// </summary>
        /// <param name="formID"></param>
        /// <returns></returns>
        public static CentroCamposCollection GetCamposColletion(int formID)
		{
			CentroCamposCollection myCamposCollection = new CentroCamposCollection();
			
			// Visible and DefaultValue are not read here, so fields from this overload have
			// Visible false and DefaultValue null.
			using(IDataReader dr = CentroCamposDataAccess.SelectByForm(formID))
			{
				while(dr.Read())
				{
					CentroCampo myCampo = new CentroCampo();
					if(!dr.IsDBNull(dr.GetOrdinal("CampoId"))) myCampo.IDCampo = dr.GetInt32(dr.GetOrdinal("CampoId"));
					if(!dr.IsDBNull(dr.GetOrdinal("FormID"))) myCampo.IDForm = dr.GetInt32(dr.GetOrdinal("FormID"));
					if(!dr.IsDBNull(dr.GetOrdinal("Ordem"))) myCampo.Ordem = dr.GetInt32(dr.GetOrdinal("Ordem"));
					if(!dr.IsDBNull(dr.GetOrdinal("Nome"))) myCampo.Nome = dr.GetString(dr.GetOrdinal("Nome")).Trim();
					if(!dr.IsDBNull(dr.GetOrdinal("Campo"))) myCampo.Campo = dr.GetString(dr.GetOrdinal("Campo")).Trim();
					if(!dr.IsDBNull(dr.GetOrdinal("Label"))) myCampo.Label = dr.GetString(dr.GetOrdinal("Label")).Trim();
					if(!dr.IsDBNull(dr.GetOrdinal("Tipo"))) myCampo.Tipo = dr.GetInt32(dr.GetOrdinal("Tipo"));
					if(!dr.IsDBNull(dr.GetOrdinal("Comprimento"))) myCampo.Comprimento = dr.GetInt32(dr.GetOrdinal("Comprimento"));
					if(!dr.IsDBNull(dr.GetOrdinal("Sql"))) myCampo.SQL = dr.GetString(dr.GetOrdinal("Sql"));
					if(!dr.IsDBNull(dr.GetOrdinal("Dependente"))) myCampo.Dependente = dr.GetString(dr.GetOrdinal("Dependente"));
					if(!dr.IsDBNull(dr.GetOrdinal("Obrigatorio"))) myCampo.Obrigatorio = dr.GetInt32(dr.GetOrdinal("Obrigatorio"));
					if(!dr.IsDBNull(dr.GetOrdinal("TipoDados"))) myCampo.TipoDados = dr.GetInt32(dr.GetOrdinal("TipoDados"));
					if(!dr.IsDBNull(dr.GetOrdinal("Locked"))) myCampo.Locked= dr.GetInt32(dr.GetOrdinal("Locked"));
					
					// Same Nome fallback as the culture-key overload.
					if(myCampo.Nome == "" && myCampo.Label != "")
					{
						if(myCampo.Label.LastIndexOf(":") > 0)
						{
							myCampo.Nome = myCampo.Label.Substring(0, myCampo.Label.LastIndexOf(":"));
						}
						else
						{
							myCampo.Nome = myCampo.Label;
						}
					}

					myCamposCollection.Add(myCampo);
				}
			}

			return myCamposCollection;
		}
        #endregion
	}
}
