/*
 * Loads configuration options, translated terms, team objectives and several lookup tables through
 * OptionDataAccess, and saves edits to all of them. Options come back either as a flat
 * OptionCollection or grouped into an OptionGroupCollection; both paths use getOptionFromDR, which
 * drops rows whose key is null or not an EnumOption name. The Load methods for office values, team
 * rate and interest return DataSets with captions taken from resource strings. Save takes the
 * edited objects and DataSets from those loaders and writes them back in a fixed order: options,
 * office values, team rates, interest, team objectives, terms and holidays.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Linq;

using OBROTRA.DataAccess;
using OBROTRA.BusinessObjects;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.DataAccess.Option;
using OBROTRA.BusinessObjects.Option;
using OBROTRA.DataAccess.Holiday;
using OBROTRA.BusinessObjects.Holiday;

namespace OBROTRA.BusinessEntities.Option
{
    public class OptionBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Returns every OptionKey/Value row as a key/value pair in reader order.
        /// </summary>
        public static List<KeyValuePair<string, string>> LoadTerms()
        {
            List<KeyValuePair<string, string>> myList = new List<KeyValuePair<string, string>>();

            using (IDataReader dr = OptionDataAccess.LoadTerms())
            {
                while (dr.Read())
                {
                    KeyValuePair<string, string> myKvp = new KeyValuePair<string, string>(GetDRString(dr, "OptionKey"), GetDRString(dr, "Value"));
                    myList.Add(myKvp);
                }
            }

            // As a side effect, each call also reloads the shared translated-term list in
            // TranslateTerms from LoadTermsTranslated.
            TranslateTerms.listTerms = LoadTermsTranslated();

            return myList;
        }
        /// <summary>
        /// Builds groups in one pass over the reader, so the rows of a group must come back next to
        /// each other. A new group starts whenever the description differs from the previous row's.
        /// For example, rows for groups A, A, B, A give three groups: A, B and a second A.
        /// </summary>
        public static OptionGroupCollection LoadGroupedOptions()
        {
            var myOptionGroup = new OptionGroupCollection();
            OptionGroup myGroup = new OptionGroup();
            string lastGroup = String.Empty;
            string groupDescription;

            using (IDataReader dr = OptionDataAccess.LoadOptions())
            {
                while (dr.Read())
                {
                    groupDescription = GetDRString(dr, "OptionGroup");
                    if (!groupDescription.Equals(lastGroup))
                    {
                        //insert group
                        lastGroup = groupDescription;
                        myGroup = new OptionGroup();
                        myGroup.Description = groupDescription;
                        myGroup.IDOptionGroup = GetDRInt32(dr, "IDKSIOptionGroup");
                        myGroup.IDParentOptionGroup = GetDRInt32(dr, "IDKSIOptionGroupParent");

                        myGroup.myOptions = new OptionCollection();
                        myOptionGroup.Add(myGroup);
                    }

                    // A group row with no option key still creates its group above, but null is
                    // returned for it here, so nothing is added and the group can stay empty.
                    Option option = getOptionFromDR(dr);

                    if (option != null)
                    {
                        myGroup.myOptions.Add(option);
                    }

                }
            }
            return myOptionGroup;
        }
        /// <summary>
        /// Maps one reader row to an Option, or returns null when the row must be skipped.
        /// </summary>
        private static Option getOptionFromDR(IDataReader dr)
        {
            // Group-only rows are skipped here, before any other column is read.
            if (dr.IsDBNull(dr.GetOrdinal("OptionKey")))
            {
                //groups don't have an option key
                return null;
            }

            var myOption = new Option();

            myOption.Key = GetDRString(dr, "OptionKey");

            // IsDefined compares the string with enum names case-sensitively, so only exact
            // EnumOption names pass. Other keys are dropped without an error.
            if (!Enum.IsDefined(typeof(EnumOption), myOption.Key))
            {
                return null;
            }

            myOption.Description = GetDRString(dr, "OptionDescription");
            myOption.IDOption = GetDRInt32(dr, "IDKSIOption");
            myOption.IDOptionGroup = GetDRInt32(dr, "IDKSIOptionGroup");
            myOption.Value = GetDRString(dr, "Value");
            // This parse cannot fail, because the IsDefined check above has already accepted the
            // key.
            myOption.Option = (EnumOption)Enum.Parse(typeof(EnumOption), myOption.Key, true);

            return myOption;
        }
        /// <summary>
        /// Returns a flat list of the options, with no grouping. It uses the same query and the
        /// same row filtering as LoadGroupedOptions.
        /// </summary>
        public static OptionCollection LoadOptionCollection()
        {
            var myOptionCol = new OptionCollection();
            Option option;

            using (IDataReader dr = OptionDataAccess.LoadOptions())
            {
                while (dr.Read())
                {
                    option = getOptionFromDR(dr);
                    if (option != null)
                    {
                        myOptionCol.Add(option);
                    }
                }
            }

            return myOptionCol;
        }
        /// <summary>
        /// Writes every kind of edited setting back in sequence and returns true once all steps
        /// finish. Nothing here wraps the steps in one transaction, so a failure part-way through
        /// leaves the earlier writes saved.
        /// </summary>
        public static bool Save(
            OptionGroupCollection myOptiongroups, 
            DataSet dsOfficeVH,
            DataView dvTeamRate,
            DataView dvInterest,
            List<objOptionTeamObjectives> OptionTeamObjectives,
            List<Terms> Terms,

            List<OBROTRA.BusinessObjects.Holiday.Holiday> Holidays,
            int idUser
            )
        {
            // Only options with a positive IDOption are saved. The TEAM_OBJECTIVES option is not
            // written through this call; team objectives are written from the OptionTeamObjectives
            // list further down.
            myOptiongroups.ForEach(grp => grp.myOptions.FindAll(opt => opt.IDOption > 0)
                .ForEach(optToSave =>
                    {
                        if (optToSave.Key != EnumOption.TEAM_OBJECTIVES.ToString())
                        {
                            OptionDataAccess.Save(optToSave.IDOption, optToSave.Value);
                        }
                    }));

            // Joins all office rows into one string of "[Year:Cost]" pieces, with a null cost
            // written as 0.
            string VHBuiltIn = "";
            dsOfficeVH.Tables[0].Select().ToList().ForEach(r =>
            {
                VHBuiltIn += "[" + r.Field<string>("Year") + ":" + (r.Field<decimal?>("OfficeValueTimeCost").HasValue == false ? 0 : r.Field<decimal?>("OfficeValueTimeCost")) + "]";
            });
            // The comma-to-dot swap covers cultures that format decimals with a comma. For
            // example, "[Y:12,5]" becomes "[Y:12.5]". The swap applies to the whole string, so the
            // year text is changed too.
            OptionDataAccess.SaveOfficeYearsVH(VHBuiltIn.Replace(',', '.'));

            // GetChanges returns null when no rows are in the requested state, so each SQL
            // statement runs only when there is something to write. Inserts, updates and deletes
            // run as separate statements. Only the first table of the changed copy is used.
            DataSet temp = dvTeamRate.Table.DataSet.GetChanges(DataRowState.Added);
            if ((temp != null))
                OptionDataAccess.SQLQueryExecute(DBUtils.BuildInsertSQL(temp.Tables[0]));

            temp = dvTeamRate.Table.DataSet.GetChanges(DataRowState.Modified);
            if ((temp != null))
                OptionDataAccess.SQLQueryExecute(DBUtils.BuildUpdateSQL(temp.Tables[0]));

            temp = dvTeamRate.Table.DataSet.GetChanges(DataRowState.Deleted);
            if ((temp != null))
                OptionDataAccess.SQLQueryExecute(DBUtils.BuildDeleteSQL(temp.Tables[0]));

            #region Remover linhas intermedias
            // The rows are copied into a list first because rows are removed while looping. Rows
            // already marked Deleted are skipped, since their current values cannot be read.
            foreach (System.Data.DataRow dr in dvInterest.Table.Rows.Cast<DataRow>().ToList())
            {
                if (dr.RowState != DataRowState.Deleted)
                {
                    // A blank StartDate gets the current time before the insert or update SQL is
                    // built.
                    if (dr["StartDate"] == DBNull.Value)
                        dr["StartDate"] = DateTime.Now;
                    else
                        dr["StartDate"] = dr["StartDate"];

                    // Placeholder rows with a null, empty or "Novo Registo" description are taken
                    // out of the table entirely, not marked Deleted. As a result, they produce no
                    // insert, update or delete below.
                    if (dr["Description"] == DBNull.Value || dr["Description"].ToString() == "Novo Registo" || dr["Description"].ToString() == "")
                        dvInterest.Table.Rows.Remove(dr);
                }
            }
            #endregion

            // The same insert, update and delete sequence as for team rates, run on the cleaned
            // interest table.
            temp = dvInterest.Table.DataSet.GetChanges(DataRowState.Added);
            if ((temp != null))
                OptionDataAccess.SQLQueryExecute(DBUtils.BuildInsertSQL(temp.Tables[0]));

            temp = dvInterest.Table.DataSet.GetChanges(DataRowState.Modified);
            if ((temp != null))
                OptionDataAccess.SQLQueryExecute(DBUtils.BuildUpdateSQL(temp.Tables[0]));

            temp = dvInterest.Table.DataSet.GetChanges(DataRowState.Deleted);
            if ((temp != null))
                OptionDataAccess.SQLQueryExecute(DBUtils.BuildDeleteSQL(temp.Tables[0]));

            // Rows marked Save are inserted only when a frequency is set. Rows marked Update are
            // updated when a frequency is set and deleted otherwise. Rows marked Delete are always
            // deleted, and any other OperationDB value is ignored.
            foreach (objOptionTeamObjectives c in OptionTeamObjectives)
            {
                if (c.OperationDB == (int)OBROTRA.Util.Enums.EnumOperationDB.Save)
                {
                    if (c.IDFrequency > 0)
                        OptionDataAccess.InsertTeamObjectives(c.IDFrequency, c.Year, c.HoursProduced, c.HoursBilled, c.BillingMin, idUser);
                }

                if (c.OperationDB == (int)OBROTRA.Util.Enums.EnumOperationDB.Update)
                {
                    if (c.IDFrequency > 0)
                        OptionDataAccess.UpdateTeamObjectives(c.IDKSIOptionTeamObjectives, c.IDFrequency, c.Year, c.HoursProduced, c.HoursBilled, c.BillingMin, idUser);
                    else
                        OptionDataAccess.DeleteTeamObjectives(c.IDKSIOptionTeamObjectives);
                }
                if (c.OperationDB == (int)OBROTRA.Util.Enums.EnumOperationDB.Delete)
                {
                    OptionDataAccess.DeleteTeamObjectives(c.IDKSIOptionTeamObjectives);
                }
            }

            #region Terms
            // Each term operation runs only for a positive IDLanguage. Terms are identified by
            // language and key, not by IDTerms.
            foreach (Terms c in Terms)
            {
                if (c.OperationDB == (int)OBROTRA.Util.Enums.EnumOperationDB.Save)
                {
                    if (c.IDLanguage > 0)
                        OptionDataAccess.InsertTerms(c.IDLanguage, c.Key, c.Value, idUser);
                }

                if (c.OperationDB == (int)OBROTRA.Util.Enums.EnumOperationDB.Update)
                {
                    if (c.IDLanguage > 0)
                        OptionDataAccess.UpdateTerms(c.IDLanguage, c.Key, c.Value, idUser);
                }
                if (c.OperationDB == (int)OBROTRA.Util.Enums.EnumOperationDB.Delete)
                {
                    if (c.IDLanguage > 0)
                        OptionDataAccess.DeleteTerms(c.IDLanguage, c.Key);
                }
            }
            #endregion
            #region Holidays
            // An insert needs a date other than MinValue. An update also needs a date other than
            // MaxValue and a positive IDHoliday. A delete needs only the ID.
            foreach (OBROTRA.BusinessObjects.Holiday.Holiday c in Holidays)
            {
                if (c.OperationDB == (int)OBROTRA.Util.Enums.EnumOperationDB.Save)
                {
                    if (c.Date != System.DateTime.MinValue)
                        HolidayDataAccess.Insert(c.Year, c.Date, c.HolidayName, idUser);
                }

                if (c.OperationDB == (int)OBROTRA.Util.Enums.EnumOperationDB.Update)
                {
                    if (c.Date != System.DateTime.MinValue && c.Date != System.DateTime.MaxValue && c.IDHoliday > 0)
                        HolidayDataAccess.Update(c.IDHoliday, c.Year, c.Date, c.HolidayName, idUser);
                }
                if (c.OperationDB == (int)OBROTRA.Util.Enums.EnumOperationDB.Delete)
                {
                    if (c.IDHoliday > 0)
                        HolidayDataAccess.Delete(c.IDHoliday);
                }
            }
            #endregion



            return true;
        }

        /// <summary>
        /// Each column caption is looked up under the key "&lt;frmName&gt;_&lt;ColumnName&gt;",
        /// with the column name passed as the second argument. For example, form F and column Year
        /// give the key "F_Year".
        /// </summary>
        public static DataSet LoadOfficeVH(string frmName)
        {
            var office_vh = OptionDataAccess.LoadOfficeYearsVH();

            office_vh.Tables[0].Columns.Cast<DataColumn>().ToList().ForEach(r => r.Caption = DBUtils.GetResourceString(frmName + "_" + r.ColumnName, r.ColumnName));

            return office_vh;
        }

        /// <summary>
        /// Besides setting the captions, this renames the table and turns on AutoIncrement for the
        /// key, so rows added on the client get local IDs. The table name carries over into the
        /// GetChanges copies that Save passes to the DBUtils SQL builders.
        /// </summary>
        public static DataSet LoadTeamRate(string frmName)
        {
            var trate = OptionDataAccess.LoadTeamRate();

            trate.Tables[0].Columns.Cast<DataColumn>().ToList()
                .ForEach(col => col.Caption = DBUtils.GetResourceString(frmName + "_" + col.ColumnName, col.ColumnName));

            trate.Tables[0].TableName = "KLTeamRate";
            trate.Tables[0].Columns["IDKLTeamRate"].AutoIncrement = true;

            return trate;
        }
        /// <summary>
        /// Works the same way as LoadTeamRate, filtered by interest type, with the table named
        /// KLInterest and the key IDInterest.
        /// </summary>
        public static DataSet LoadInterest(string frmName, int IDInterestType)
        {
            var trate = OptionDataAccess.LoadInterest(IDInterestType);

            trate.Tables[0].Columns.Cast<DataColumn>().ToList()
                .ForEach(col => col.Caption = DBUtils.GetResourceString(frmName + "_" + col.ColumnName, col.ColumnName));

            trate.Tables[0].TableName = "KLInterest";
            trate.Tables[0].Columns["IDInterest"].AutoIncrement = true;

            return trate;
        }
        public static DataSet LoadDocumentMenu(bool AvailablePT)
        {
            return OptionDataAccess.LoadDocumentMenu(AvailablePT);
        }
        /// <summary>
        /// Captions are set for the first two tables only. Any further tables keep their original
        /// captions.
        /// </summary>
        public static DataSet LoadDocument(string frmName, string CultureKey, bool AvailablePT)
        {
            var DocModel = OptionDataAccess.LoadDocument(CultureKey, AvailablePT);

            DocModel.Tables[0].Columns.Cast<DataColumn>().ToList()
                .ForEach(col => col.Caption = DBUtils.GetResourceString(frmName + "_" + col.ColumnName, col.ColumnName));

            DocModel.Tables[1].Columns.Cast<DataColumn>().ToList()
               .ForEach(col => col.Caption = DBUtils.GetResourceString(frmName + "_" + col.ColumnName, col.ColumnName));


            return DocModel;
        }
        public static DataSet LoadLogoOrientation()
        {
            return OptionDataAccess.LoadLogoOrientation();
        }

        public static int CanDeleteItem(int idToDelete)
        {
            return OptionDataAccess.CanDeleteItem(idToDelete);
        }

        public static bool ReplaceID(int newID, int oldID)
        {
            return OptionDataAccess.ReplaceID(newID, oldID);
        }
        /// <summary>
        /// Reads only the first matching row and returns an empty string when no row exists.
        /// </summary>
        public static string GetValueByOptionKey(string sOptionKey)
        {
            string val = string.Empty;

            using (IDataReader dr = OptionDataAccess.GetValueByOptionKey(sOptionKey))
            {
                if (dr.Read())
                {
                    val = GetDRString(dr, "Value");
                }
            }
            return val;
        }
        /// <summary>
        /// Columns that are null keep the default value of their property.
        /// </summary>
        public static List<objOptionTeamObjectives> LoadTeamObjectives()
        {
            var lstResult = new List<objOptionTeamObjectives>();
            objOptionTeamObjectives objResult;


            using (IDataReader dr = OptionDataAccess.LoadTeamObjectives())
            {
                while (dr.Read())
                {
                    objResult = new objOptionTeamObjectives();
                    if (!dr.IsDBNull(dr.GetOrdinal("IDKSIOptionTeamObjectives")))
                        objResult.IDKSIOptionTeamObjectives = dr.GetInt32(dr.GetOrdinal("IDKSIOptionTeamObjectives"));

                    if (!dr.IsDBNull(dr.GetOrdinal("IDFrequency")))
                        objResult.IDFrequency = dr.GetInt32(dr.GetOrdinal("IDFrequency"));

                    if (!dr.IsDBNull(dr.GetOrdinal("Year")))
                        objResult.Year = dr.GetInt32(dr.GetOrdinal("Year"));

                    if (!dr.IsDBNull(dr.GetOrdinal("HoursProduced")))
                        objResult.HoursProduced = dr.GetDecimal(dr.GetOrdinal("HoursProduced"));

                    if (!dr.IsDBNull(dr.GetOrdinal("HoursBilled")))
                        objResult.HoursBilled = dr.GetDecimal(dr.GetOrdinal("HoursBilled"));

                    
                    if (!dr.IsDBNull(dr.GetOrdinal("BillingMin")))
                        objResult.BillingMin = dr.GetDecimal(dr.GetOrdinal("BillingMin"));

                    if (!dr.IsDBNull(dr.GetOrdinal("CreatedByUser")))
                        objResult.CreatedByUser = dr.GetInt32(dr.GetOrdinal("CreatedByUser"));

                    if (!dr.IsDBNull(dr.GetOrdinal("ModifiedByUser")))
                        objResult.ModifiedByUser = dr.GetInt32(dr.GetOrdinal("ModifiedByUser"));

                    if (!dr.IsDBNull(dr.GetOrdinal("CreateDate")))
                        objResult.CreateDate = dr.GetDateTime(dr.GetOrdinal("CreateDate"));

                    if (!dr.IsDBNull(dr.GetOrdinal("ModifyDate")))
                        objResult.ModifyDate = dr.GetDateTime(dr.GetOrdinal("ModifyDate"));


                    // Every loaded objective is marked Update, so Save re-sends it with UPDATE, or
                    // DELETE if its frequency is not above zero, even when it was not edited.
                    objResult.OperationDB = (int)OBROTRA.Util.Enums.EnumOperationDB.Update;

                    lstResult.Add(objResult);
                }
            }
            return lstResult;
        }

        /// <summary>
        /// Builds the full list of translated terms, leaving null columns at their defaults.
        /// </summary>
        public static List<Terms> LoadTermsTranslated()
        {
            var lstResult = new List<Terms>();
            Terms objResult;


            using (IDataReader dr = OptionDataAccess.LoadTermsTranslated())
            {
                while (dr.Read())
                {
                    objResult = new Terms();
                    if (!dr.IsDBNull(dr.GetOrdinal("IDTerms")))
                        objResult.IDTerms = dr.GetInt32(dr.GetOrdinal("IDTerms"));

                    if (!dr.IsDBNull(dr.GetOrdinal("IDLanguage")))
                        objResult.IDLanguage = dr.GetInt32(dr.GetOrdinal("IDLanguage"));

                    // The language name is looked up as the resource
                    // "Language_Language_<IDLanguage>", with the stored name passed as the second
                    // argument.
                    if (!dr.IsDBNull(dr.GetOrdinal("Language")))
                        objResult.Language = OBROTRA.Util.DBUtils.GetResourceString("Language_Language_" + dr.GetInt32(dr.GetOrdinal("IDLanguage")),dr.GetString(dr.GetOrdinal("Language")));

                    if (!dr.IsDBNull(dr.GetOrdinal("CultureKey")))
                        objResult.CultureKey = dr.GetString(dr.GetOrdinal("CultureKey"));

                    if (!dr.IsDBNull(dr.GetOrdinal("Key")))
                        objResult.Key = dr.GetString(dr.GetOrdinal("Key"));

                    if (!dr.IsDBNull(dr.GetOrdinal("Value")))
                        objResult.Value = dr.GetString(dr.GetOrdinal("Value"));


                    lstResult.Add(objResult);
                }
            }
            return lstResult;
        }
    }
}
