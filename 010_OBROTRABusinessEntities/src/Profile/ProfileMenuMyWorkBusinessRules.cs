/*
 * Loads the "My Work" menu tools, and a profile's assignments of them, into lists of business
 * objects. GetMenuMyWork and GetProfileMenuMyWork map data reader rows field by field.
 * BuildProfileMenuMyWork reads a two-table DataSet and nests the second table's rows under the
 * first table's rows to form a two-level menu. MenuReportGetLastYear passes its query straight
 * through.
 */
using System;
using System.Data;
using OBROTRA.DataAccess.Profile;
using OBROTRA.Util.Enums;
using OBROTRA.Util;
using System.Collections.Generic;
using OBROTRA.BusinessObjects.Profile;

namespace OBROTRA.BusinessEntities.Profile
{
    public class ProfileMenuMyWorkBusinessRules: BaseBusinessRules
    {

        public static List<objMenuMyWork> GetMenuMyWork()
        {
            List<objMenuMyWork> lista = new List<objMenuMyWork>();

            using (IDataReader dr = ProfileMenuMyWorkDataAccess.GetMenuMyWork())
            {
                objMenuMyWork obj = null;

                while (dr.Read())
                {
                    obj = new objMenuMyWork();
                    obj.IDTool = BaseBusinessRules.GetDRInt32(dr, "IDTool");
                    obj.ToolCode = BaseBusinessRules.GetDRString(dr, "ToolCode");
                    obj.ToolDescription = BaseBusinessRules.GetDRString(dr, "ToolDescription");
                    obj.IDToolParent = BaseBusinessRules.GetDRInt32(dr, "IDToolParent");
                    obj.DisplayOrder = BaseBusinessRules.GetDRInt32(dr, "DisplayOrder");
                    obj.IsActive = BaseBusinessRules.GetDRBoolean(dr, "IsActive");

                    lista.Add(obj);
                }
            }

            return lista;
        }

        /// <summary>
        /// idProfile is passed unchanged to the data access call, including when it is null. Unlike
        /// BuildProfileMenuMyWork, rows are not nested, and ToolDescription, display style, size
        /// and glyph are left unset.
        /// </summary>
        public static List<objProfileMenuMyWork> GetProfileMenuMyWork(int? idProfile)
        {
            List<objProfileMenuMyWork> lista = new List<objProfileMenuMyWork>();

            using (IDataReader dr = ProfileMenuMyWorkDataAccess.GetProfileMenuMyWork(idProfile))
            {
                objProfileMenuMyWork obj = null;

                while (dr.Read())
                {
                    obj = new objProfileMenuMyWork();
                    obj.IDProfileMenuMyWork = BaseBusinessRules.GetDRInt32(dr, "IDProfileMenuMyWork");
                    obj.IDTool = BaseBusinessRules.GetDRInt32(dr, "IDTool");
                    obj.IDProfile = BaseBusinessRules.GetDRInt32(dr, "IDProfile");
                    obj.IDToolParent = BaseBusinessRules.GetDRInt32(dr, "IDToolParent");
                    obj.ToolCode = BaseBusinessRules.GetDRString(dr, "ToolCode");

                    lista.Add(obj);
                }
            }

            return lista;
        }

        public static List<objProfileMenuMyWork> BuildProfileMenuMyWork(int? idProfile)
        {
            List<objProfileMenuMyWork> lista = new List<objProfileMenuMyWork>();

            DataSet ds = ProfileMenuMyWorkDataAccess.BuildProfileMenuMyWork(idProfile);

            objProfileMenuMyWork obj = null;
            
            // Table 0 holds the top-level tools and table 1 holds their children. Exactly one item
            // is added per table 0 row, so lista[i] is always the item built from row i.
            for (int i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
            {
                obj = new objProfileMenuMyWork();
                obj.IDProfileMenuMyWork = (int)ds.Tables[0].Rows[i]["IDProfileMenuMyWork"];
                obj.IDTool = (int)ds.Tables[0].Rows[i]["IDTool"];
                obj.IDProfile = (int)ds.Tables[0].Rows[i]["IDProfile"];
                // A top-level tool may have a null IDToolParent, which leaves that property at its
                // default. The other ID columns are cast directly and must not be null.
                if(!ds.Tables[0].Rows[i].IsNull("IDToolParent"))
                {
                    obj.IDToolParent = (int)ds.Tables[0].Rows[i]["IDToolParent"];
                }
                obj.ToolCode = ds.Tables[0].Rows[i]["ToolCode"].ToString();
                obj.ToolDescription = ds.Tables[0].Rows[i]["ToolDescription"].ToString();
                obj.ToolDisplayStyle = ds.Tables[0].Rows[i]["ToolDisplayStyle"].ToString();
                obj.RibbonToolSize = ds.Tables[0].Rows[i]["RibbonToolSize"].ToString();
                // A null Glyph becomes an empty string. The other text columns use ToString, which
                // also gives an empty string for DBNull.
                obj.Glyph = ds.Tables[0].Rows[i]["Glyph"] == DBNull.Value ? string.Empty : ds.Tables[0].Rows[i]["Glyph"].ToString();
                
                lista.Add(obj);
                
                lista[i].lstProfileMenuMyWork = new List<objProfileMenuMyWork>();

                // Every table 1 row is scanned for every table 0 row, and a child is attached when
                // its IDToolParent equals the parent's IDTool. For example, if a table 0 row has
                // IDTool 5 and table 1 has rows with parents 5, 5 and 7, the item for 5 gets two
                // children. The row with parent 7 goes only to a table 0 row with IDTool 7, if
                // there is one.
                foreach (DataRow dr in ds.Tables[1].Rows)
                {
                    if ((int)ds.Tables[0].Rows[i]["IDTool"] == (int)dr["IDToolParent"])
                    {
                        obj = new objProfileMenuMyWork();
                        obj.IDProfileMenuMyWork = (int)dr["IDProfileMenuMyWork"];
                        obj.IDTool = (int)dr["IDTool"];
                        obj.IDProfile = (int)dr["IDProfile"];
                        // Child rows must have a non-null IDToolParent because it is cast straight
                        // to int. Nesting stops at one level.
                        obj.IDToolParent = (int)dr["IDToolParent"];
                        obj.ToolCode = dr["ToolCode"].ToString();
                        obj.ToolDescription = dr["ToolDescription"].ToString();
                        obj.ToolDisplayStyle = dr["ToolDisplayStyle"].ToString();
                        obj.RibbonToolSize = dr["RibbonToolSize"].ToString();
                        obj.Glyph = dr["Glyph"] == DBNull.Value ? string.Empty : dr["Glyph"].ToString();

                        lista[i].lstProfileMenuMyWork.Add(obj);
                    }
                }
            }
            
            return lista;

        }

        /// <summary>
        /// Passes the application, user and culture key unchanged to the data access query.
        /// </summary>
        public static DataSet MenuReportGetLastYear(EnumAplication eAplicacao, int idUser, string cultureKey)
        {
            return ProfileMenuMyWorkDataAccess.MenuReportGetLastYear(eAplicacao, idUser, cultureKey);
        }


    }
}
