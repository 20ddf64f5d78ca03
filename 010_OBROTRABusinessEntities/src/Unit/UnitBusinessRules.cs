/*
 * Loads unit types from the database, using the connection from ConnectionManager when it returns
 * one and otherwise the data access overloads that take no database. GetAllUnitTypes returns a
 * DataSet run through DBUtils.dsDataTranslate on the "Sigla" column. UnitTypeGetAll reads the
 * DataReader form and maps each row to an objUnitType.
 */
using System.Collections.Generic;
using System.Data;
using OBROTRA.BusinessObjects.Unit;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.DataAccess.Unit;

namespace OBROTRA.BusinessEntities.Unit
{
    /// <summary>
    /// Regras de negócio Unidade
    /// </summary>
    public class UnitBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Recupera todos as propriedades de Unidades.
        /// </summary>
        /// <returns>Retorna o DataSet</returns>
        public static DataSet GetAllUnitTypes()
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database db = ConnectionManager.GetInstance().GetDatabase(EnumConnection.Default,false);
            // A null result from GetDatabase selects the overload without a database argument;
            // otherwise the returned instance is passed on.
            if (db == null)
                return DBUtils.dsDataTranslate(UnitDataAccess.GetAllUnitTypes(), "Sigla");
            else
                return DBUtils.dsDataTranslate(UnitDataAccess.GetAllUnitTypes(db), "Sigla");
        }

        /// <summary>
        /// Recupera todos as propriedades de Unidades.
        /// </summary>
        /// <returns>Retorna o Datareader</returns>
        public static IDataReader GetAllUnitTypesDR()
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database db = ConnectionManager.GetInstance().GetDatabase(EnumConnection.Default,false);
            if(db == null)
                return UnitDataAccess.GetAllUnitTypesDR();
            else
                return UnitDataAccess.GetAllUnitTypesDR(db);
        }


        /// <summary>
        /// Builds on GetAllUnitTypesDR, so it makes the same null-database choice; no rows gives an
        /// empty list, not null.
        /// </summary>
        public static List<objUnitType> UnitTypeGetAll()
        {
            List<objUnitType> list = new List<objUnitType>();
            // The using block disposes the reader even if a column read throws part way through.
            using (IDataReader dr = GetAllUnitTypesDR())
            {
                while (dr.Read())
                {
                    objUnitType obj = new objUnitType();
                    // Each column is read only when it is not DBNull, so a null column leaves that
                    // property at the value objUnitType's constructor set.
                    if (!dr.IsDBNull(dr.GetOrdinal("UnidadeID")))
                        obj.UnidadeID = dr.GetInt32(dr.GetOrdinal("UnidadeID"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Unidade")))
                        obj.Unidade = dr.GetString(dr.GetOrdinal("Unidade"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Sigla")))
                        obj.Sigla = dr.GetString(dr.GetOrdinal("Sigla"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Observacoes")))
                        obj.Observacoes = dr.GetString(dr.GetOrdinal("Observacoes"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Decimas")))
                        obj.Decimas = dr.GetInt32(dr.GetOrdinal("Decimas"));
                    list.Add(obj);
                }
            }
            return list;
        }
    }
}
