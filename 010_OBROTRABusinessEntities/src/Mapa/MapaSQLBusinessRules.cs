/*
 * Loads the MapaSQL rows for one mapaID and level and returns them as a MapaSQLCollection, with
 * their parameters and grid column formats attached. GetMapaSQLColletion works in three passes
 * over the same result list. The first pass reads the query rows through GetMapaSQLByMapa. The
 * second fetches each item's parameters through GetMapaSQLParamByMapaSQL. The third, for Grid
 * items only, parses the SQL property into MapaSQLColumnFormat entries. The reader methods only
 * forward to MapaConfigDataAccess, so the class keeps no state and each call reads afresh through
 * the data access layer.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;


namespace OBROTRA.BusinessEntities.Mapa
{
    public class MapaSQLBusinessRules
    {
        #region Public Methods

        /// <summary>
        /// Builds and returns a list of MapaSQL businessobjects
        /// </summary>
        /// <param name="mapaID">ID of Mapa (FK)</param>
        /// <returns>A MapaSQLCollection, collection of businessobjects MapaSQL</returns>
        public static MapaSQLCollection GetMapaSQLColletion(int mapaID, int level)
        {
            // Items are added in the order the reader returns them; nothing here sorts by Ordem or
            // Level.
            MapaSQLCollection result = new MapaSQLCollection();
            
            MapaSQL businessObject;
            // The using block disposes this reader before the parameter pass opens its own, so
            // this method never has two readers open at once.
            using(IDataReader dataReader = GetMapaSQLByMapa(mapaID, level))
            {
	            while(dataReader.Read())
	            {
		            // Each column is tested with IsDBNull before it is read, so a NULL leaves the
		            // property at the value MapaSQL's constructor gave it. GetOrdinal is called
		            // for every listed column, so each must exist in the result set even when its
		            // value is NULL.
		            businessObject = new MapaSQL();  
                    if(!dataReader.IsDBNull(dataReader.GetOrdinal("IDMapaSQL")))
			            businessObject.IDMapaSQL = dataReader.GetInt32(dataReader.GetOrdinal("IDMapaSQL")); 
                    if(!dataReader.IsDBNull(dataReader.GetOrdinal("Ordem")))
			            businessObject.Ordem = dataReader.GetInt32(dataReader.GetOrdinal("Ordem")); 
                    // TableName, MapaSQL and ParentTable are trimmed, so a padded value such as
                    // 'Orders   ' is stored as 'Orders'; ParentKey and ChildKey are stored exactly
                    // as read.
                    if(!dataReader.IsDBNull(dataReader.GetOrdinal("TableName")))
			            businessObject.TableName = dataReader.GetString(dataReader.GetOrdinal("TableName")).Trim(); 
                    if(!dataReader.IsDBNull(dataReader.GetOrdinal("MapaSQL")))
			            businessObject.SQL = dataReader.GetString(dataReader.GetOrdinal("MapaSQL")).Trim();
                    if(!dataReader.IsDBNull(dataReader.GetOrdinal("ParentTable")))
                        businessObject.ParentTable = dataReader.GetString(dataReader.GetOrdinal("ParentTable")).Trim(); 
                    if(!dataReader.IsDBNull(dataReader.GetOrdinal("ParentKey")))
			            businessObject.ParentKey = dataReader.GetString(dataReader.GetOrdinal("ParentKey")); 
                    if(!dataReader.IsDBNull(dataReader.GetOrdinal("ChildKey")))
			            businessObject.ChildKey = dataReader.GetString(dataReader.GetOrdinal("ChildKey")); 
                    // The integer is cast straight to EnumSQLType; the cast accepts any value, so
                    // an ID with no named member still loads and then fails the Grid test in the
                    // third pass.
                    if(!dataReader.IsDBNull(dataReader.GetOrdinal("IDMapaSQLType")))
                        businessObject.MapaSQLType = (Util.Enums.EnumSQLType)dataReader.GetInt32(dataReader.GetOrdinal("IDMapaSQLType"));
                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("Level")))
                        businessObject.Level = (int)dataReader.GetInt32(dataReader.GetOrdinal("Level"));
			    
                    result.Add(businessObject); 

                }
            }

            // Second pass: it runs one parameter query per MapaSQL, keyed on that item's
            // IDMapaSQL.
            foreach(MapaSQL mapaSQLItem in result)
            {
                using(IDataReader dataReader = GetMapaSQLParamByMapaSQL(mapaSQLItem.IDMapaSQL))
                {
                    while(dataReader.Read())
                    {
                        // A new MapaSQLParameter starts with IDs of -1, empty strings, data type
                        // Number and control type None, and a NULL column below leaves that
                        // default in place.
                        MapaSQLParameter param = new MapaSQLParameter();
		                if(!dataReader.IsDBNull(dataReader.GetOrdinal("IDMapaSQLParam"))) 
			                param.IDParameter = dataReader.GetInt32(dataReader.GetOrdinal("IDMapaSQLParam"));
		                if(!dataReader.IsDBNull(dataReader.GetOrdinal("ParamName"))) 
                            param.ParamName = dataReader.GetString(dataReader.GetOrdinal("ParamName"));
                        if(!dataReader.IsDBNull(dataReader.GetOrdinal("ColumnName"))) 
                            param.ColumnName = dataReader.GetString(dataReader.GetOrdinal("ColumnName"));
                        if(!dataReader.IsDBNull(dataReader.GetOrdinal("IDMapaSQL"))) 
                            param.IDMapaSQL = dataReader.GetInt32(dataReader.GetOrdinal("IDMapaSQL"));
                        // Both enum values are plain casts from the IDKSIDataType and
                        // IDKSIControlType columns with no range check; a ControlType left at None
                        // is not counted by MapaSQLCollection.CountParameterControls.
                        if (!dataReader.IsDBNull(dataReader.GetOrdinal("IDKSIDataType")))
			                param.DataType = (Util.Enums.EnumOBROTRADataType)dataReader.GetInt32(dataReader.GetOrdinal("IDKSIDataType"));
                        if(!dataReader.IsDBNull(dataReader.GetOrdinal("IDKSIControlType"))) 
			                param.ControlType = (Util.Enums.EnumOBROTRAControlType)dataReader.GetInt32(dataReader.GetOrdinal("IDKSIControlType"));
                        if(!dataReader.IsDBNull(dataReader.GetOrdinal("ParamLenght"))) 
			                param.ParamLenght = dataReader.GetInt32(dataReader.GetOrdinal("ParamLenght")); 
                        if(!dataReader.IsDBNull(dataReader.GetOrdinal("DisplayOrder"))) 
			                param.DisplayOrder = dataReader.GetInt32(dataReader.GetOrdinal("DisplayOrder")); 
                        if(!dataReader.IsDBNull(dataReader.GetOrdinal("controlLabel"))) 
                            param.ControlLabel = dataReader.GetString(dataReader.GetOrdinal("controlLabel")); 
                        if(!dataReader.IsDBNull(dataReader.GetOrdinal("controlWidth"))) 
                            param.ControlWidth = dataReader.GetInt32(dataReader.GetOrdinal("controlWidth")); 
                        if(!dataReader.IsDBNull(dataReader.GetOrdinal("ParamSQL"))) 
			                param.ParamSQL = dataReader.GetString(dataReader.GetOrdinal("ParamSQL"));

                        // The parameter row supplies no table name, so each parameter takes the
                        // owning query's already trimmed TableName.
                        param.TableName = mapaSQLItem.TableName;
                        mapaSQLItem.ParameterCollection.Add(param);
                    }
                }
            }

            // Third pass: only Grid items get ColumnsFormat entries, and for them the SQL property
            // is read as column descriptions separated by ';'.
            foreach(MapaSQL mapaSQL in result)
            {
                if(mapaSQL.MapaSQLType == Util.Enums.EnumSQLType.Grid)
                {
                    //create from sql property
                    string[] tokens = mapaSQL.SQL.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

                    // Split drops empty entries, so 'A;;B;' gives the two tokens 'A' and 'B', and
                    // a trailing ';' adds no column; each token becomes one format, in the order
                    // it appears.
                    foreach(string token in tokens)
                    {
                        MapaSQLColumnFormat businessObjectformat = new MapaSQLColumnFormat();
                        // Each setting is taken from the token by key. Where a third argument is
                        // passed, it matches the field's initial value in MapaSQLColumnFormat,
                        // such as 'String' for DataType and '0' for Width. The exceptions are
                        // Caption, which falls back to Name, and TranslateKey, whose property
                        // starts null.
                        businessObjectformat.Name = OBROTRA.Util.DBUtils.GetSQLParameterValue(token, "Name");
                        // Index has no third argument and is run through int.Parse, like Width,
                        // while the four boolean settings go through bool.Parse. bool.Parse takes
                        // 'true' or 'False' in any case but not '1'. A value that does not parse
                        // throws and ends the whole call, so no partial collection is returned.
                        businessObjectformat.Index = int.Parse(OBROTRA.Util.DBUtils.GetSQLParameterValue(token, "Index"));
                        // This must stay after the Name line, because the Name just read is the
                        // fallback when the token has no Caption.
                        businessObjectformat.Caption = OBROTRA.Util.DBUtils.GetSQLParameterValue(token, "Caption", businessObjectformat.Name);
                        businessObjectformat.DataType = OBROTRA.Util.DBUtils.GetSQLParameterValue(token, "DataType", "String");
                        businessObjectformat.Format = OBROTRA.Util.DBUtils.GetSQLParameterValue(token, "Format");
                        businessObjectformat.NullText = OBROTRA.Util.DBUtils.GetSQLParameterValue(token, "NullText");
                        businessObjectformat.TextHAlign = OBROTRA.Util.DBUtils.GetSQLParameterValue(token, "TextHAlign","Left");
                        businessObjectformat.Width = int.Parse(OBROTRA.Util.DBUtils.GetSQLParameterValue(token, "Width", "0"));
                        businessObjectformat.Hidden = bool.Parse(OBROTRA.Util.DBUtils.GetSQLParameterValue(token, "Hidden", "false"));
                        businessObjectformat.MultiLine = bool.Parse(OBROTRA.Util.DBUtils.GetSQLParameterValue(token, "MultiLine", "false"));
                        businessObjectformat.SummaryType = OBROTRA.Util.DBUtils.GetSQLParameterValue(token, "SummaryType");
                        businessObjectformat.Updatable = bool.Parse(OBROTRA.Util.DBUtils.GetSQLParameterValue(token, "Updatable", "false"));
                        businessObjectformat.ValueList = OBROTRA.Util.DBUtils.GetSQLParameterValue(token, "ValueList", "");
                        businessObjectformat.MapType = OBROTRA.Util.DBUtils.GetSQLParameterValue(token, "MapType", "");
                        businessObjectformat.TranslateKey = OBROTRA.Util.DBUtils.GetSQLParameterValue(token, "TranslateKey", "");
                        businessObjectformat.SummaryCustomType = OBROTRA.Util.DBUtils.GetSQLParameterValue(token, "SummaryCustomType");
                        businessObjectformat.FinancialField = bool.Parse(OBROTRA.Util.DBUtils.GetSQLParameterValue(token, "FinancialField", "false"));

                        mapaSQL.ColumnsFormat.Add(businessObjectformat);
                    }

                }
            }

            // If the first reader yields no rows, the result is an empty collection and the later
            // passes do nothing.
            return result;
        }


        /// <summary>
        /// Queries and returs a IDataReader containing a list of MapaSQL
        /// </summary>
        /// <returns>IDataReader containing a list of MapaSQL</returns>
        public static IDataReader GetMapaSQLByMapa(int mapaID)
        {
            // Overload without a level; GetMapaSQLColletion uses the two-argument form below.
            return DataAccess.Mapa.MapaConfigDataAccess.GetMapaSQLByMapa(mapaID);
        }

        public static IDataReader GetMapaSQLByMapa(int idMap, int level)
        {
            // The caller owns the returned reader and has to dispose it, as GetMapaSQLColletion
            // does with using.
            return DataAccess.Mapa.MapaConfigDataAccess.GetMapaSQLByMapa(idMap, level);
        }

        /// <summary>
        /// Queries and returns a IDataReader containing a list of MapaSQLParams
        /// </summary>
        /// <param name="mapaSQLID">Mapa SQL id (FK)</param>
        /// <returns>A IDataReader containing a list of MapaSQLParams of a MapaSQL</returns>
        public static IDataReader GetMapaSQLParamByMapaSQL(int mapaSQLID)
        {
            // Returns the parameter rows of one MapaSQL. GetMapaSQLColletion reads ParamName,
            // ColumnName, ParamLenght, DisplayOrder, controlLabel, controlWidth and ParamSQL from
            // it.
            return DataAccess.Mapa.MapaConfigDataAccess.GetMapaSQLParamByMapaSQL(mapaSQLID);
        }


        #endregion
    }
}
