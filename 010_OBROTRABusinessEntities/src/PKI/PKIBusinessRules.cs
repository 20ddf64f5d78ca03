/*
 * Gives callers a static layer over PKIDataAccess for indicator queries, year resets, the PKI run
 * check and the last update date. Most methods pass their arguments straight through, and two also
 * post-process the returned DataSet with DBUtils translation helpers. LoadItems and SaveItems form
 * a round trip. LoadItems fills a caller-owned Hashtable of PKIItem objects, keyed by dashboard
 * key, from one reader. SaveItems walks that same table and writes each value back by its own id.
 */
using System;
using System.Data;
using System.Collections;
using OBROTRA.DataAccess.PKI;
using OBROTRA.Util.Enums;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.PKI
{
	public class PKIBusinessRules : BaseBusinessRules
	{
        public static DataSet LoadRates()
        {
            // Before returning, the raw rates DataSet is passed through DBUtils.DSTranslate with
            // the "PKI" and "Name" arguments.
            return OBROTRA.Util.DBUtils.DSTranslate(PKIDataAccess.LoadRates(),"PKI","Name","Name");
        }

        public static DataSet GetIndicatorBySQL(string SQL, int IDCustomer, int year)
        {
            return PKIDataAccess.GetIndicatorBySQL(SQL, IDCustomer, year);
        }

        public static DataSet GetIndicatorBySQL(string SQL)
        {
            return PKIDataAccess.GetIndicatorBySQL(SQL);
        }

        public static DataSet GetIndicatorBySQLByIDCustomer(string SQL, int IDCustomer)
        {
            return PKIDataAccess.GetIndicatorBySQLByIDCustomer(SQL, IDCustomer);
        }

        public static DataSet GetIndicatorBySQLByYear(string SQL, int year)
        {
            return PKIDataAccess.GetIndicatorBySQLByYear(SQL, year);
        }

        public static void ResetYear()
        {
            // Passes -1 as the year. What that value means is decided by PKIDataAccess.ResetYear.
            PKIBusinessRules.ResetYear(-1);
        }

        public static void ResetYear(int year)
        {
            PKIDataAccess.ResetYear(year);
        }

        public static DataSet GetIndicatorBySQLByTeamYear(string SQL, int IDEntityLawyer, int year)
        {
            return PKIDataAccess.GetIndicatorBySQLByTeamYear(SQL, IDEntityLawyer, year);
        }

        public static DataSet GetIndicatorBySQLByYear(string SQL, int Year, int Month, int IDLawyer, int IDCustomer, int IDKLFolder, string cultureKey)
        {
            // The query text is also given to DSTranslateColumnNames, so the returned column names
            // depend on the SQL that produced them.
            return OBROTRA.Util.DBUtils.DSTranslateColumnNames(PKIDataAccess.GetIndicatorBySQLByYear(SQL, Year, Month, IDLawyer, IDCustomer, IDKLFolder, cultureKey),SQL);
        }

        public static void LoadItems(Hashtable myItems, int Year)
        {
            PKIItem Item = null;
            PKIItemValue Value;
            EnumDashboardKey CurrentKey;
            // Starting at None makes the first row open a new item, unless that row's key itself
            // parses to None.
            EnumDashboardKey CurrentPreviousKey = EnumDashboardKey.None;
            using (IDataReader dr = PKIDataAccess.LoadItems(Year))
            {
                // An empty reader returns at once and leaves myItems untouched.
                if (!dr.Read())
                    return;
                do
                {
                    // The parse ignores case. A key text that matches no EnumDashboardKey member
                    // throws, and items already added stay in the table.
                    CurrentKey = (EnumDashboardKey)Enum.Parse(typeof(EnumDashboardKey), BaseBusinessRules.GetDRString(dr, "Key"), true);
                    // A new item starts only when the key differs from the previous row's key, so
                    // rows must arrive with each key's rows adjacent. For keys A, A, B, A, the
                    // last A row builds a fresh item that replaces the first one, and the table
                    // ends with A holding one value.
                    if (CurrentPreviousKey != CurrentKey)
                    {
                        CurrentPreviousKey = CurrentKey;
                        //Inicializa a classe Item   
                        Item = new PKIItem();
                        Item.Key = CurrentKey;
                        Item.IDItem = BaseBusinessRules.GetDRInt32(dr, "IDPKIItemDetail");
                        Item.Name = BaseBusinessRules.GetDRString(dr, "ItemName");
                        Item.SQL = BaseBusinessRules.GetDRString(dr, "SQL");
                        Item.Description = BaseBusinessRules.GetDRString(dr, "ItemDetailDescription");
                        // Entries the caller already had under the same key are replaced, not
                        // merged.
                        if (!myItems.ContainsKey(Item.Key))
                        {
                            myItems.Add(Item.Key, Item);
                        }
                        else
                        {
                            myItems[Item.Key] = Item;
                        }
                    }
                    //Inicializa a classe ItemValue
                    Value = new PKIItemValue();
                    Value.IDPKIItemValue = BaseBusinessRules.GetDRInt32(dr, "IDPKIItemValue");
                    Value.Value = BaseBusinessRules.GetDRDecimal(dr, "Value");
                    Value.CalculatedValue = BaseBusinessRules.GetDRDecimal(dr, "CalculatedValue");
                    Value.Year = BaseBusinessRules.GetDRInt32(dr, "Year");
                    Item.Values.Add(Value);
                }
                while (dr.Read()); 
            }
        }

        /// <summary>
        /// Saves each value against its own value id. Year and calculated value are not passed.
        /// </summary>
        public static void SaveItems(Hashtable myItems)
        {
            // The walk follows Hashtable order, which has no defined sequence, and makes one
            // SaveItem call per value.
            foreach (PKIItem Item in myItems.Values)
            {
                foreach (PKIItemValue Value in Item.Values)
                {
                    PKIDataAccess.SaveItem(Value.IDPKIItemValue, Value.Value);
                }
            }
        }

        public static void CheckAndRunPKI(bool immediately)
        {
            // The immediately flag is forwarded unchanged. Whether and when the run happens is
            // decided in PKIDataAccess.
            PKIDataAccess.CheckAndRunPKI(immediately);
        }

        public static string GetLastUpdateDate()
        {
            return PKIDataAccess.GetLastUpdateDate();
        }

	}
}
