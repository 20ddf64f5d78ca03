/*
 * Static helpers shared across the application, grouped in regions: translation of DataSet values,
 * column names and WinForms control captions through resource keys, SQL text builders and value
 * formatters, query-parameter parsing, password encoding, and string, HTML and environment
 * utilities. Most translation methods build a key from parts joined by
 * OBROTRA_PARAMETERS_UNION_VALUE and pass it to GetResourceString. GetResourceString remaps
 * aliases with GetNewResourceKey, reads ResourcesManager.Instance and falls back to a caller
 * default; a few methods read ResourcesManager directly and skip that processing. The SQL builders
 * turn DataTable rows into INSERT, UPDATE and DELETE text, escaping apostrophes by doubling them.
 * The only shared state is the public lstControls list of control type names that
 * TranslateControls skips.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using OBROTRA.Util.Enums;
using DevExpress.XtraEditors;
using DevExpress.Web;
using DevExpress.Utils;
using System.Management;
using Microsoft.VisualBasic;

namespace OBROTRA.Util
{
    /// <summary>
    /// Utilitarios para as bases de dados via ADO .NET
    /// </summary>
    public partial class DBUtils
    {
        #region Variáveis comuns

        public const string OBROTRA_PARAMETERS_SPLIT = ";";
        public const string OBROTRA_PARAMETERS_START_VALUE = "=";
        /// <summary>
        /// Closing marker of a value inside a query text; the short GetSQLParameterValue overloads
        /// read a value from after "name=" up to this character.
        /// </summary>
        public const string OBROTRA_PARAMETERS_END_VALUE = "§";
        /// <summary>
        /// Joins the parts of every resource key built here, so a table, column and record id give
        /// keys of the form Table_Column_12.
        /// </summary>
        public const string OBROTRA_PARAMETERS_UNION_VALUE = "_";

        /// <summary>
        /// Se nao existir o directório de dados do utilizador, cria e retorna o diretório
        /// </summary>
        public static string DirectoryUserProfile
        {
            get
            {
                // Resolves under the local application data folder with a trailing backslash, so
                // callers can append a file name directly. The existence check runs on every read,
                // so the folder is recreated if it was removed; a failing CreateDirectory throws
                // out of the getter.
                string sTemp = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\FENSATIA\\";
                if (!Directory.Exists(sTemp))
                    Directory.CreateDirectory(sTemp);
                return sTemp;
            }
        }

        #endregion

        #region Traduções

        /// <summary>
        /// Translates foreign-key descriptions in the first table. Each row's key is the table
        /// name, the optional column name and that row's sFKNameValue value, joined by underscores;
        /// the text in sColumnValueToTranslate is kept when no resource exists. For example table
        /// "Setup", column "Type" and IDType 3 give "Setup_Type_3", and an empty sFKColumnName
        /// gives "Setup_3". The prefix is built once outside the loop and copied per row.
        /// </summary>
        public static void DSTranslateFK(ref DataSet ds, string sFKTableName, string sFKColumnName, string sFKNameValue, string sColumnValueToTranslate)
        {
            StringBuilder sbKey = new StringBuilder();
            sbKey.Append(sFKTableName);
            sbKey.Append(OBROTRA_PARAMETERS_UNION_VALUE);
            if (!sFKColumnName.Equals(string.Empty))
            {
                sbKey.Append(sFKColumnName);
                sbKey.Append(OBROTRA_PARAMETERS_UNION_VALUE);
            }
            if (ds != null)
                if (ds.Tables.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        StringBuilder sbKeyChild = new StringBuilder();
                        sbKeyChild.Append(sbKey.ToString());
                        sbKeyChild.Append(dr[sFKNameValue].ToString());
                        dr[sColumnValueToTranslate] = GetResourceString(sbKeyChild.ToString(), dr[sColumnValueToTranslate].ToString());
                    }
                }
            // AcceptChanges marks the rewritten rows Unchanged, so the translated texts do not
            // appear as pending modifications to code that reads row states.
            if (ds != null)
                ds.AcceptChanges();
        }

        /// <summary>
        /// Translates a column's values in place using the key Table_Value, with the value trimmed
        /// and all spaces removed: "Open Case" in table "State" looks up "State_OpenCase", and the
        /// original text stays when nothing is found. A missing column or an empty DataSet leaves
        /// it untouched. There is no AcceptChanges call here, so rewritten rows stay Modified.
        /// </summary>
        public static void DSTranslate(ref DataSet ds, string sTableName, string sColumnName)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(sTableName);
            sb.Append(OBROTRA_PARAMETERS_UNION_VALUE);

            if (ds != null)
            {
                if (ds.Tables.Count > 0 && ds.Tables[0].Columns.Contains(sColumnName))
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        StringBuilder sbk = new StringBuilder();
                        sbk.Append(sb.ToString());
                        sbk.Append(dr[sColumnName].ToString().Trim().Replace(" ", ""));

                        dr[sColumnName] = GetResourceString(sbk.ToString(), dr[sColumnName].ToString());
                    }
                }
            }
        }
        /// <summary>
        /// Works on the named table instead of the first one and uses the KeyColumn value itself as
        /// the whole resource key, with no table prefix. The nested checks leave ds unchanged when
        /// the table or either column is missing, and the same instance is returned either way.
        /// </summary>
        public static DataSet DSTranslateTable(DataSet ds, string TableName, string KeyColumn, string ValueColumn)
        {
            if (ds != null)
                if (ds.Tables.Count > 0)
                    if (ds.Tables.Contains(TableName))
                    {
                        if (ds.Tables[TableName].Columns.Contains(KeyColumn) && ds.Tables[TableName].Columns.Contains(ValueColumn))
                        {
                            foreach (DataRow dr in ds.Tables[TableName].Rows)
                            {
                                dr[ValueColumn] = GetResourceString(dr[KeyColumn].ToString(), dr[ValueColumn].ToString());
                            }
                        }
                    }
            return ds;
        }
        /// <summary>
        /// Translate Grid Name
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="sTableName"></param>
        /// <param name="sPKName"> </param>
        /// <param name="sColumnName"></param>
        /// <returns></returns>
        public static DataSet DSTranslate(DataSet ds, string sTableName, string sPKName, string sColumnName)
        {
            // Builds the key Table_Column_PK per row, e.g. "Country_Name_12", and reads
            // ResourcesManager directly, so the alias remapping, "\n" expansion and custom-term
            // pass of GetResourceString are not applied. The column is overwritten only when a
            // non-empty resource is found.
            if (ds != null)
                if (ds.Tables.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        StringBuilder sbNewKey = new StringBuilder();
                        sbNewKey.Append(sTableName);
                        sbNewKey.Append(OBROTRA_PARAMETERS_UNION_VALUE);
                        sbNewKey.Append(sColumnName);
                        sbNewKey.Append(OBROTRA_PARAMETERS_UNION_VALUE);
                        sbNewKey.Append(dr[sPKName].ToString());

                        string sTemp = ResourcesManager.Instance.GetString(sbNewKey.ToString());
                        if (sTemp != null && sTemp.Length > 0)
                            dr[sColumnName] = sTemp;
                    }
                }

            return ds;
        }
        /// <summary>
        /// Translate word
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="sTableName"></param>
        /// <param name="sColumnName"></param>
        /// <returns></returns>
        public static DataSet DSTranslate(DataSet ds, string sTableName, string sColumnName)
        {
            // Same key scheme as the ref overload (Table_Value without spaces), but rows whose
            // value is null, DBNull or empty are skipped, since they would produce the bare key
            // "Table_". Returns the DataSet passed in.
            string sValue;
            StringBuilder sb = new StringBuilder();
            sb.Append(sTableName);
            sb.Append(OBROTRA_PARAMETERS_UNION_VALUE);

            if (ds != null)
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Columns.Contains(sColumnName))
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {

                            sValue = dr[sColumnName].ToString();
                            if (!string.IsNullOrEmpty(sValue))
                            {
                                StringBuilder sbk = new StringBuilder();
                                sbk.Append(sb.ToString());
                                sbk.Append(sValue.Trim().Replace(" ", ""));

                                dr[sColumnName] = GetResourceString(sbk.ToString(), sValue);
                            }
                        }
                }
            return ds;
        }
        public static DataSet DSTranslateSetupItems(DataSet ds, string sTableName, string sColumnName)
        {
            StringBuilder sbKey = new StringBuilder();

            // The guard requires an IDSetup column, and rows where it is DBNull are skipped in the
            // loop, so only rows tied to a setup record get their sColumnName text translated.
            // sColumnName itself is not checked and must exist.
            if (ds == null || ds.Tables.Count == 0 || !ds.Tables[0].Columns.Contains("IDSetup"))
                return ds;

            sbKey.Append(sTableName);
            sbKey.Append(OBROTRA_PARAMETERS_UNION_VALUE);

            if (ds != null)
                if (ds.Tables.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        if (dr["IDSetup"].Equals(System.DBNull.Value))
                            continue;

                        StringBuilder sbKeyChild = new StringBuilder();
                        sbKeyChild.Append(sbKey.ToString());
                        // Key is "Table_" plus the text with spaces removed, and the untrimmed
                        // text is the default.
                        sbKeyChild.Append(dr[sColumnName].ToString().Trim().Replace(" ", ""));

                        dr[sColumnName] = GetResourceString(sbKeyChild.ToString(), dr[sColumnName].ToString());
                    }
                }
            return ds;
        }
        /// <summary>
        /// Looks up each value under "Word_" plus the value with spaces removed, so "Yes" becomes
        /// the key "Word_Yes"; the current text stays when nothing is found. Only the first table
        /// is read.
        /// </summary>
        public static void DSTranslateYesNo(ref DataSet ds, string sColumnName)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Word");
            sb.Append(OBROTRA_PARAMETERS_UNION_VALUE);
            if (ds != null)
            {
                if (ds.Tables.Count > 0 && ds.Tables[0].Columns.Contains(sColumnName))
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        StringBuilder sbk = new StringBuilder();
                        sbk.Append(sb.ToString());
                        sbk.Append(dr[sColumnName].ToString().Trim().Replace(" ", ""));

                        dr[sColumnName] = GetResourceString(sbk.ToString(), dr[sColumnName].ToString());
                    }
                }
            }
        }
        /// <summary>
        /// Renames every column of the first table to the resource for its Caption, defaulting to
        /// the Caption. ds must hold at least one table, and two columns translating to the same
        /// text make the renaming throw DuplicateNameException.
        /// </summary>
        public static DataSet DSTranslateColumnNames(DataSet ds, string prefix)
        {
            foreach (DataColumn col in ds.Tables[0].Columns)
            {
                col.ColumnName = GetResourceString(col.Caption, col.Caption);
            }

            return ds;
        }
        public static DataSet dsDataTranslate(DataSet ds, string column)
        {
            // Each cell's own text is used as both the key and the default, so untranslated values
            // stay as they were.
            foreach (DataRow dr in ds.Tables[0].Rows)
                dr[column] = GetResourceString(Converter.ToStr(dr[column]), Converter.ToStr(dr[column]));
            return ds;
        }

        public static string GetResourceString(string sKey)
        {
            // Exact "True" and "False", as written by bool.ToString, are looked up as Word_Yes and
            // Word_No with the original text as default. Every other key is its own default, so a
            // missing resource returns the key itself.
            if (sKey == "True")
            {
                return GetResourceString("Word_Yes", sKey);
            }
            else if (sKey == "False")
            {
                return GetResourceString("Word_No", sKey);
            }
            return GetResourceString(sKey, sKey);
        }

        public static string GetResourceString(string sKey, string sDefault)
        {
            // Aliases are applied first, so many control-specific keys share one resource; the
            // default stays the caller's value, not the alias.
            sKey = GetNewResourceKey(sKey);

            string sResult = ResourcesManager.Instance.GetString(sKey);

            // A missing or empty resource falls back to sDefault. A found resource has each
            // literal backslash-n pair (two characters in the stored text) turned into
            // Environment.NewLine, so multi-line messages can be kept in single-line resources.
            if (string.IsNullOrEmpty(sResult))
                sResult = sDefault;
            else
                sResult = sResult.Replace("\\n", Environment.NewLine);

            // Returning here when the result is null or empty keeps the custom-term pass and the
            // colon rule away from empty text; a null default therefore comes back as null.
            if (string.IsNullOrEmpty(sResult))
                return sResult;

            sResult = TranslateTerms.TranslateResourceCustomKey(sResult);

            // Keeps label punctuation: with default "Name:" and resource "Nome", the result is
            // "Nome:". A resource that already ends in ':' gets no second one.
            if (!string.IsNullOrEmpty(sDefault) && sDefault.EndsWith(":"))
            {
                if (!sResult.EndsWith(":"))
                    sResult += ":";
            }

            return sResult;
        }
        private static string GetNewResourceKey(string sKey)
        {
            // Maps control-specific keys onto shared ones: refresh buttons to "Refresh", creation
            // buttons to "New", and one message key to its replacement. Any other key is returned
            // as is. Cases stacked without a return, including "btnUpdateCreateUser" above the
            // blank lines, fall through to the next return, so they also map to "New".
            switch (sKey)
            {
                case "RIBBON_TOOL_WinPartRefresh":
                case "frmMapas_Toolbar_Refresh":
                case "frmAgreementInvoice_uBtnRefresh":
                    return "Refresh";
                case "btnUpdateCreateUser":


                case "ctrlEntityCustomer_Create":
                case "frmLista_Toolbar_FeeNew":
                case "frmLista_Toolbar_ExpenseNew":
                case "frmLista_Toolbar_TaskNew":
                case "frmEntity_NewNode":
                case "frmEntity_NewNodeText":
                case "BackstageViewControl_bvNew":
                case "frmRequests_uBtnRequestNew":
                case "frmStartMenu_btnCaseNew":
                case "frmStartMenu_btnClientNew":
                case "frmStartMenu_btnMatterNew":
                case "frmStartMenu_btnDeadlineNew":
                case "frmLista_Toolbar_TemplateExpenseNew":
                case "frmLista_Toolbar_TemplateTaskNew":
                case "frmLista_Toolbar_DeadlineNew":
                case "frmLista_Toolbar_EntityJuristNewJurist":
                case "frmLista_Toolbar_EntityJuristNewLawyer":
                case "frmLista_Toolbar_EntityJuristNewTrainee":
                case "frmLista_Toolbar_EntityJuristNewSolicitor":
                case "ctrlEntityContact_uBtnContactNew":
                case "frmEntity_CreateNewContact":
                case "frmLista_Toolbar_EntityInsurerNew":
                case "frmLista_Toolbar_EntityCustomerNewParticular":
                case "frmLista_Toolbar_EntityCustomerNewCollective":
                case "frmLista_Toolbar_EntityMiscNewContact":
                case "frmLista_Toolbar_EntityJudicialnew":
                case "frmLista_Toolbar_EntityCustomerNew":
                case "frmLista_Toolbar_EntityTeamNew":
                case "frmLista_NewDocument":
                case "ctrlEntityCustomer_NewDocument":
                case "frmReadMatter_ceNew":
                case "frmLista_Toolbar_KLNoteNew":
                case "frmLista_Toolbar_KLAgreementNew":
                case "frmKLCase_uBtnNewCaseAgreement":
                case "frmLista_Toolbar_EntityEmployeeNew":
                case "frmEntity_EntityAlertNew":

                case "ctrlEntityCustomer_New":
                case "frmKLFolder_uBtoInsertProcedure":
                case "frmKLFolder_uBtoInsertProcedureDetail":
                case "frmKLFolderWizard_uBtnAddVersusRepresentation":
                case "frmKLFolderWizard_uBtnAddVersus":
                    return "New";
                case "Msg_INFO_UnsaveChanges":
                    return "Msg_Ask_CloseWithoutSaveChanges";
                default:
                    return sKey;
            }
        }
        /// <summary>
        /// Translate word or field resource
        /// </summary>
        /// <param name="sTableName"></param>
        /// <param name="sColumnName"></param>
        /// <param name="iIDRegister"></param>
        /// <param name="sDefault"> </param>
        /// <returns></returns>
        public static string DBFieldTranslate(string sTableName, string sColumnName, int iIDRegister, string sDefault)
        {
            // Returns sDefault when the Table_Column_Id lookup gives null or an empty string,
            // otherwise the resource.
            string sTemp = DBFieldTranslate(sTableName, sColumnName, iIDRegister);
            if (String.IsNullOrEmpty(sTemp))
            {
                return sDefault;
            }
            else
            {
                return sTemp;
            }
        }
        /// <summary>
        /// Traduz o conteúdo de um valor
        /// </summary>
        /// <param name="sTableName">Nome da tabela de domínio</param>
        /// <param name="sColumnName">Nome da coluna a ser traduzida</param>
        /// <param name="iIDRegister">Id do registo de domínio</param>
        /// <returns></returns>
        public static string DBFieldTranslate(string sTableName, string sColumnName, int iIDRegister)
        {
            // Builds Table_Column_Id, e.g. ("Status", "Name", 4) gives "Status_Name_4", and
            // returns the raw ResourcesManager result with no fallback, alias or formatting; the
            // overload above adds a default.
            string sTemp;
            StringBuilder sb = new StringBuilder();

            sb.Append(sTableName);
            sb.Append(OBROTRA_PARAMETERS_UNION_VALUE);
            sb.Append(sColumnName);
            sb.Append(OBROTRA_PARAMETERS_UNION_VALUE);
            sb.Append(iIDRegister.ToString());

            sTemp = ResourcesManager.Instance.GetString(sb.ToString());
            return sTemp;
        }

        /// <summary>
        /// Utilizado para traduzir campos de repositorios
        /// </summary>
        /// <param name="sPrefix">Nome do repositório.</param>
        /// <param name="sColumnName">Nome da coluna do repositório (campo da base de dados)</param>
        /// <returns></returns>
        public static string DBColumnTranslateWithPrefix(string sPrefix, string sColumnName)
        {
            // Key is Prefix_Column through GetResourceString, with the bare column name as
            // default, so a missing entry shows the database column name.
            StringBuilder sb = new StringBuilder();

            sb.Append(sPrefix);
            sb.Append(OBROTRA_PARAMETERS_UNION_VALUE);
            sb.Append(sColumnName);

            return GetResourceString(sb.ToString(), sColumnName);
        }
        public static string DBColumnTranslateWithPrefix(string sPrefix, string sColumnName, string sDefaultName)
        {
            string sKeyTranslated;

            StringBuilder sb = new StringBuilder();
            sb.Append(sPrefix);
            sb.Append(OBROTRA_PARAMETERS_UNION_VALUE);
            sb.Append(sColumnName);

            // Two direct lookups in order, Prefix_Column and then the bare column name, before
            // falling back to sDefaultName; these skip the alias, newline and custom-term steps of
            // GetResourceString. E.g. ("Case", "Ref", "Reference") tries "Case_Ref", then "Ref",
            // then returns "Reference".
            sKeyTranslated = ResourcesManager.Instance.GetString(sb.ToString());
            if (string.IsNullOrEmpty(sKeyTranslated))
                sKeyTranslated = ResourcesManager.Instance.GetString(sColumnName);

            if (!string.IsNullOrEmpty(sKeyTranslated))
                return sKeyTranslated;
            else
                return sDefaultName;
        }

        /// <summary>
        /// Utilizado para traduzir texto não CRUD (campos sem relação com coluna da base de dados). O sText será igual a sDefault
        /// </summary>
        /// <param name="sPrefix">Ficheiro do repositório.</param>
        /// <param name="sText">Texto a ser traduzido</param>
        /// <returns></returns>
        public static string stringTranslateWithPrefix(string sPrefix, string sText)
        {
            // The text is both the key suffix and the fallback, so untranslated text shows as
            // typed.
            return stringTranslateWithPrefix(sPrefix, sText, sText);
        }
        public static string stringTranslateWithPrefix(string sPrefix, string sText, string sDefault)
        {
            return stringTranslateWithPrefix(sPrefix, sText, sDefault, string.Empty);
        }
        public static string stringTranslateWithPrefix(string sPrefix, string sText, string sDefault, string sTranslateKeyName)
        {
            string sKey;

            StringBuilder sbKey = new StringBuilder();
            sbKey.Append(sPrefix);
            sbKey.Append(OBROTRA_PARAMETERS_UNION_VALUE);
            sbKey.Append(sText);

            // An empty default makes GetResourceString return empty when Prefix_Text has no
            // resource, which is how a miss is detected here.
            sKey = GetResourceString(sbKey.ToString(), string.Empty);

            if (string.IsNullOrEmpty(sKey))
            {
                if (!string.IsNullOrEmpty(sTranslateKeyName))
                {
                    // Swaps the text at the end of the key for sTranslateKeyName and keeps the
                    // "Prefix_" part: ("frmCase", "Save", "Guardar", "SaveBtn") tries
                    // "frmCase_Save", then "frmCase_SaveBtn" with "Guardar" as default.
                    sbKey.Remove(sbKey.Length - sText.Length, sText.Length);
                    sbKey.Append(sTranslateKeyName);
                    sKey = GetResourceString(sbKey.ToString(), sDefault);
                }
                else
                {
                    sKey = sDefault;
                }
            }

            // The result, including a plain default, goes through the custom-term pass before it
            // is returned.
            sKey = TranslateTerms.TranslateResourceCustomKey(sKey);

            return sKey;
        }

        #endregion

        #region Uteis BD

        /// <summary>
        /// Reads the autoincrement flag from a schema-table row: IsAutoIncrement for OleDb and
        /// Access, IsIdentity for SQL Server, and false for any other provider. bool.Parse on the
        /// cell's text throws FormatException when the flag is DBNull.
        /// </summary>
        public static bool ColumnIsIdentity(EnumDataProvider enumProvider, DataRow rowSchema)
        {
            switch (enumProvider)
            {
                case EnumDataProvider.OleDB:
                    return bool.Parse(rowSchema["IsAutoIncrement"].ToString());
                case EnumDataProvider.SQLServer:
                    return bool.Parse(rowSchema["IsIdentity"].ToString());
                case EnumDataProvider.Access:
                    return bool.Parse(rowSchema["IsAutoIncrement"].ToString());

                default:
                    return false;
            }
        }

        public static string GetValueToSQL(Object value, string sType, bool bAllowNull)
        {
            // The Unknown provider takes the non-OleDB branches below, giving dates in the
            // invariant general format and booleans as 1 or 0.
            return GetValueToSQL(value, sType, bAllowNull, OBROTRA.Util.Enums.EnumDataProvider.Unknown);
        }
        /// <summary>
        /// Verifica o tipo da coluna e caso seja booleano por exemplo verifica se 1 ou 0
        /// </summary>
        /// <param name="value"></param>
        /// <param name="sType"></param>
        /// <param name="bAllowNull"></param>
        /// <returns></returns>
        public static string GetValueToSQL(Object value, string sType, bool bAllowNull, OBROTRA.Util.Enums.EnumDataProvider enumProvider)
        {
            // Converts a value to literal SQL text according to its .NET type name, e.g.
            // "System.Decimal". Numbers are parsed with the current culture and written
            // invariantly, so "1,5" on a comma-decimal culture becomes "1.5". String values come
            // back unquoted and unescaped.
            bool isOleDB = enumProvider == EnumDataProvider.OleDB;

            // Null or whitespace-only values go to the empty branch below; the type name is
            // matched case-insensitively by upper-casing it.
            if (value != null && value.ToString().Trim().Length > 0)
            {
                switch (sType.ToUpper())
                {
                    case "SYSTEM.DECIMAL":
                        return Decimal.Parse(value.ToString()).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    case "SYSTEM.DOUBLE":
                        return Double.Parse(value.ToString()).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    case "SYSTEM.DATETIME":
                        // OleDB gets only the date part as yyyy-MM-dd; other providers get the
                        // invariant culture's default date-time text, which includes the time.
                        if (isOleDB)
                        {
                            return DateTime.Parse(value.ToString()).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            return DateTime.Parse(value.ToString()).ToString(System.Globalization.CultureInfo.InvariantCulture);
                        }
                    case "SYSTEM.BOOLEAN":
                        // OleDB keeps the "True"/"False" text. Other providers get "1" for a
                        // case-insensitive "TRUE" and "0" for any other text.
                        if (isOleDB)
                        {
                            return value.ToString();
                        }
                        else
                        {
                            if (value.ToString().ToUpper() == "TRUE")
                            {
                                return "1";
                            }
                            else
                            {
                                return "0";
                            }
                        }
                    default:
                        return value.ToString();
                }
            }
            else
            {
                // Empty input: with bAllowNull the literal "Null" is returned for every type.
                // Otherwise strings give an empty string and all other types give null.
                switch (sType.ToUpper())
                {
                    case "SYSTEM.STRING":
                        if (bAllowNull)
                        {
                            return "Null";
                        }
                        else
                        {
                            return String.Empty;
                        }
                    default:
                        if (bAllowNull)
                        {
                            return "Null";
                        }
                        else
                        {
                            return null;
                        }
                }
            }
        }

        /// <summary>
        /// Escapes apostrophes for a SQL string literal without doubling them twice. Doubled quotes
        /// found after the first character are first collapsed, then every quote is doubled, so
        /// both "O'Neil" and "O''Neil" give "O''Neil". Null or empty input is returned unchanged.
        /// </summary>
        public static string TrataPlica(string sValue)
        {
            if (string.IsNullOrEmpty(sValue))
                return sValue;

            while (sValue.IndexOf("''") > 0)
            {
                sValue = sValue.Replace("''", "'");
            }
            sValue = sValue.Replace("'", "''");

            return sValue;
        }

        public static string ReplacePlica(string sValue)
        {
            // Removes apostrophes entirely, since the replacement is empty.
            return ReplacePlica(sValue, "");
        }

        public static string ReplacePlica(string sValue, string sNewChar)
        {
            return ReplaceString(sValue, "'", sNewChar);
        }

        /// <summary>
        /// Null or empty sValue gives "" rather than null. An empty oldString returns sValue
        /// unchanged, because string.Replace throws on an empty search string. A null newString
        /// deletes the matches.
        /// </summary>
        public static string ReplaceString(string sValue, string oldString, string newString)
        {
            if (sValue == null || sValue.Length == 0)
            {
                return "";
            }

            if (oldString == null || oldString.Length == 0)
            {
                return sValue;
            }

            if (newString == null)
                newString = "";

            return sValue.Replace(oldString, newString);
        }

        /// <summary>
        /// Retorna o valor de uma coluna onde foi aplicado um filtro numa tabela
        /// </summary>
        /// <param name="dtTable"></param>
        /// <param name="sFilter"></param>
        /// <param name="returnColuna"></param>
        /// <returns></returns>
        public static string GetFieldByFilter(DataTable dtTable, string sFilter, int returnColuna)
        {
            // Filters a new DataView, so the table's default view is not changed, and returns the
            // first match's column at that index as text. No match or an index outside the column
            // range gives "", and an invalid filter expression throws from RowFilter.
            DataView dv = new DataView(dtTable);
            dv.RowFilter = sFilter;

            if (dv.Count > 0 && returnColuna >= 0 && returnColuna < dtTable.Columns.Count)
            {
                return dv[0][returnColuna].ToString();
            }
            else
            {
                return "";
            }
        }

        public static ArrayList GetDistinctValues(DataView dv, string sColumn)
        {
            ArrayList al = new ArrayList();
            // Sorting the caller's view is a side effect: its Sort stays set to this column
            // descending after the call. Values are compared by their ToString form, so the list
            // holds distinct texts in the view's descending order, and DBNull contributes an empty
            // string.
            dv.Sort = sColumn + " DESC ";
            for (int i = 0; i < dv.Count; i++)
            {
                if (!al.Contains(dv[i][sColumn].ToString()))
                {
                    al.Add(dv[i][sColumn].ToString());
                }
            }

            return al;
        }

        /// <summary>
        /// Retorna o valor de uma coluna onde foi aplicado um filtro numa tabela
        /// </summary>
        /// <param name="dtTable"></param>
        /// <param name="sFilter"></param>
        /// <param name="returnField"></param>
        /// <returns></returns>
        public static string GetFieldByFilter(DataTable dtTable, string sFilter, string returnField)
        {
            // Same as the index overload but selects by column name. A null or empty name gives
            // "", while a name that is not a column throws.
            DataView dv = new DataView(dtTable);
            dv.RowFilter = sFilter;

            if (dv.Count > 0 && returnField != null && returnField.Length > 0)
            {
                return dv[0][returnField].ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Turns a wildcard pattern using * into LIKE conditions joined by and, one per non-empty
        /// piece between stars. Each piece gets % on both sides; the leading % is then dropped for
        /// the first piece unless the pattern starts with *, and the trailing % for the last unless
        /// it ends with *. "ab*cd" on Name gives "Name like 'ab%' and Name like '%cd'", "*ab*"
        /// gives "Name like '%ab%'", and "ab" gives "Name like 'ab'".
        /// </summary>
        public static string BuildSimplifiedLikeExpression(string fieldName, string expression)
        {
            StringBuilder sb = new StringBuilder();

            if (expression == null || expression.Length == 0)
            {
                return string.Empty;
            }
            //verificar se tem *

            bool bStart = expression.StartsWith("*");
            bool bEnd = expression.EndsWith("*");

            string[] values;
            // Empty pieces from leading, trailing or repeated stars are dropped, so a pattern made
            // only of stars yields no condition and an empty string.
            values = expression.Split('*');

            ArrayList arValues = new ArrayList();

            foreach (string s in values)
            {
                if (s != null && s.Length > 0)
                {
                    arValues.Add(s);
                }
            }

            for (int i = 0; i < arValues.Count; i++)
            {
                string value = (string)arValues[i];
                // Pieces are quote-escaped with TrataPlica, but % or _ inside a piece are not
                // escaped. The field name is inserted as given.
                value = "%" + TrataPlica(value) + "%";
                if (i == 0 && !bStart)
                {
                    value = value.Remove(0, 1);
                }
                if (i == arValues.Count - 1 && !bEnd)
                {
                    value = value.Remove(value.Length - 1, 1);
                }

                sb.Append(fieldName + " like '" + value + "' and ");
            }
            // Removes the trailing " and " left by the loop.
            if (sb.ToString().EndsWith(" and "))
            {
                return sb.Remove(sb.Length - 5, 5).ToString();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Produces "(1, 2, 3)" from the key column of each row in view order, without quoting, so
        /// it suits numeric keys. An empty view gives "()".
        /// </summary>
        public static string BuildInclauseRange(DataView dvSource, string fieldKey)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("(");
            foreach (DataRowView dr in dvSource)
            {
                sb.Append(dr[fieldKey].ToString());
                sb.Append(", ");
            }
            if (sb.ToString().EndsWith(", "))
            {
                sb.Remove(sb.Length - 2, 2);
            }
            sb.Append(")");

            return sb.ToString();
        }

        /// <summary>
        /// Like the basic overload, but keeps only keys that are in domainValues (inDomainValues
        /// true) or not in it (false). The domain text, e.g. "(1, 2, 3)", is normalised to
        /// ",1,2,3," and each key is searched as ",k,", so key 1 does not match 11. Values at
        /// either end are found only when parentheses surround the list. When nothing is kept the
        /// result is "" instead of "()".
        /// </summary>
        public static string BuildInclauseRange(DataView dvSource, string fieldKey, string domainValues, bool inDomainValues)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sbTemp = new StringBuilder();

            domainValues = domainValues.Replace("(", ",");
            domainValues = domainValues.Replace(")", ",");
            domainValues = domainValues.Replace(" ", "");

            sb.Append("(");
            foreach (DataRowView dr in dvSource)
            {
                sbTemp.Append(",");
                sbTemp.Append(dr[fieldKey].ToString());
                sbTemp.Append(",");
                if ((inDomainValues && domainValues.Contains(sbTemp.ToString())) || (!inDomainValues && !domainValues.Contains(sbTemp.ToString())))
                {
                    sb.Append(dr[fieldKey].ToString());
                    sb.Append(", ");
                }
                sbTemp.Remove(0, sbTemp.Length);
            }
            if (sb.ToString().EndsWith(", "))
            {
                sb.Remove(sb.Length - 2, 2);
            }
            if (sb.ToString().EndsWith("("))
            {
                // Only the opening parenthesis is left at this point, so removing it makes the
                // result empty.
                sb.Remove(0, 1);
            }
            else
            {
                sb.Append(")");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Each element's ToString goes in as is; an empty list gives "()".
        /// </summary>
        public static string BuildInclauseRange(ArrayList arSource)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("(");
            foreach (object o in arSource)
            {
                sb.Append(o.ToString());
                sb.Append(", ");
            }
            if (sb.ToString().EndsWith(", "))
            {
                sb.Remove(sb.Length - 2, 2);
            }
            sb.Append(")");

            return sb.ToString();
        }

        /// <summary>
        /// Uses either the keys or the values of the hashtable, and each must be a string because
        /// the loop casts it. Order follows the hashtable's enumeration, not insertion. An empty
        /// table gives "" rather than "()".
        /// </summary>
        public static string BuildInclauseRange(Hashtable hSource, bool UseKeys)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("(");
            if (UseKeys)
            {
                foreach (string o in hSource.Keys)
                {
                    sb.Append(o);
                    sb.Append(", ");
                }
            }
            else
            {
                foreach (string o in hSource.Values)
                {
                    sb.Append(o);
                    sb.Append(", ");
                }
            }
            if (sb.ToString().EndsWith(", "))
            {
                sb.Remove(sb.Length - 2, 2);
            }
            sb.Append(")");
            if (sb.ToString().Equals("()"))
                return string.Empty;

            return sb.ToString();
        }

        /// <summary>
        /// List&lt;int&gt; version: [4, 7] gives "(4, 7)", and an empty list gives "()".
        /// </summary>
        public static string BuildInclauseRange(List<int> lstSource)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("(");
            foreach (int i in lstSource)
            {
                sb.Append(i.ToString());
                sb.Append(", ");
            }
            if (sb.ToString().EndsWith(", "))
            {
                sb.Remove(sb.Length - 2, 2);
            }
            sb.Append(")");

            return sb.ToString();
        }

        public static string BuildInclauseRange(List<string> lstSource)
        {
            return BuildInclauseRange(lstSource, ", ", "(", ")");
        }

        /// <summary>
        /// General joiner: beginText, then the items separated by separator, then endText. For
        /// example ["a", "b"] with " OR ", "[", "]" gives "[a OR b]". The trailing separator is
        /// trimmed by its length after the loop.
        /// </summary>
        public static string BuildInclauseRange(List<string> lstSource, string separator, string beginText, string endText)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(beginText);

            foreach (string s in lstSource)
            {
                sb.Append(s);
                sb.Append(separator);
            }
            if (sb.ToString().EndsWith(separator))
            {
                sb.Remove(sb.Length - separator.Length, separator.Length);
            }
            sb.Append(endText);

            return sb.ToString();
        }

        /// <summary>
        /// Quotes each string and escapes its apostrophes with TrataPlica: ["a", "O'Neil"] gives
        /// "('a', 'O''Neil')", and an empty list gives "()".
        /// </summary>
        public static string BuildInclauseStringRange(List<string> lstSource)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("(");
            foreach (string s in lstSource)
            {
                sb.Append("'");
                sb.Append(TrataPlica(s));
                sb.Append("'");
                sb.Append(", ");
            }
            if (sb.ToString().EndsWith(", "))
            {
                sb.Remove(sb.Length - 2, 2);
            }
            sb.Append(")");

            return sb.ToString();
        }


        /// <summary>
        /// Devolve o conteudo do parametro/key presente na estrutura
        /// </summary>
        /// <param name="sKeyParameter"> key que se pertende obter o valor</param>
        /// <param name="hConfig"> Estrutura onde estão presentes os parametros</param>
        /// <param name="sDefaultValue"> Em caso do Parametro não estar definido na estrutura</param>
        /// <returns></returns>
        public static string GetParameterValue(string sKeyParameter, Hashtable hConfig, string sDefaultValue)
        {
            // A key that is present but maps to empty text counts as missing and returns
            // sDefaultValue.
            if (hConfig.ContainsKey(sKeyParameter) && !string.IsNullOrEmpty(hConfig[sKeyParameter].ToString()))
            {
                return hConfig[sKeyParameter].ToString();
            }
            return sDefaultValue;
        }



        public static string GetParameterValue(string sQuery, string sParameter)
        {
            string sValue = "";
            int iIndex = -1;
            bool isFirst = false;

            //Acrescenta o '*' inical se for o primeiro parametro
            if (!sQuery.StartsWith("*"))
            {
                // Prefixing * lets a parameter at the very start of the text match "*name=" like
                // the others.
                sQuery = "*" + sQuery;
            }

            if (!sParameter.EndsWith("="))
            {
                sParameter += "=";
            }

            //Procura se o parametro existe
            iIndex = sQuery.LastIndexOf("*" + sParameter);

            //se nao encontrar zonas com *, procura o '&'
            if (iIndex < 0)
            {
                iIndex = sQuery.LastIndexOf("&" + sParameter);
            }

            if (iIndex >= 0)
            {
                int iIndexEnd = sQuery.Length;
                int iNextAND = sQuery.IndexOf("&", iIndex + 1);

                if (iNextAND < sQuery.Length && iNextAND >= 0)
                {
                    iIndexEnd = iNextAND;
                }

                int iCloseCommentary = sQuery.IndexOf("*/", iIndex + 1);
                if (iCloseCommentary >= 0 && (iNextAND < 0 || iCloseCommentary < iNextAND))
                {
                    iIndexEnd = iCloseCommentary;
                }

                // The start skips the one-character marker plus "name=", so for "&b=2" the value
                // begins at "2". Any CRLF inside the value is then removed.
                sValue = sQuery.Substring(iIndex + sParameter.Length + 1, iIndexEnd - (iIndex + sParameter.Length + 1));

                //retira o '\n' ultimo  lido(caso exista)
                if (sValue.IndexOf("\r\n") >= 0)
                {
                    sValue = sValue.Replace("\r\n", "");
                }
            }

            return sValue;
        }

        public static string GetSQLParameterValue(string sQuery, string sParameter)
        {
            // Uses "=" as start, the § end marker, and an empty default.
            return GetSQLParameterValue(sQuery, sParameter, "=", OBROTRA_PARAMETERS_END_VALUE, "");
        }

        public static string GetSQLParameterValue(string sQuery, string sParameter, string sDefault)
        {
            return GetSQLParameterValue(sQuery, sParameter, "=", OBROTRA_PARAMETERS_END_VALUE, sDefault);
        }

        public static string GetSQLParameterValue(string sQuery, string sParameter, string sStartValue, string sEndValue)
        {
            return GetSQLParameterValue(sQuery, sParameter, sStartValue, sEndValue, "");
        }

        /// <summary>
        /// Finds the first "name" + sStartValue and returns the trimmed text up to the next
        /// sEndValue, with CRLFs removed; the default is returned when the parameter is absent. An
        /// end marker must follow the parameter, because a missing one makes the Substring length
        /// negative and the call throws. Example: "IDCase= 42 §" with "IDCase" gives "42".
        /// </summary>
        public static string GetSQLParameterValue(string sQuery, string sParameter, string sStartValue, string sEndValue, string sDefault)
        {
            string sValue = sDefault;

            if (!sParameter.EndsWith(sStartValue))
            {
                sParameter += sStartValue;
            }

            int iIndex = sQuery.IndexOf(sParameter);
            if (iIndex >= 0)
            {
                int iIndexEnd = sQuery.IndexOf(sEndValue, iIndex + 1);
                sValue = sQuery.Substring(iIndex + sParameter.Length, iIndexEnd - (iIndex + sParameter.Length));
                if (sValue.IndexOf("\r\n") >= 0)
                {
                    sValue = sValue.Replace("\r\n", "");
                }
                sValue = sValue.TrimStart();
                sValue = sValue.TrimEnd();
            }
            return sValue;
        }

        /// <summary>
        /// Formata mensagens de vários tipos de erios da base de dados SQL Server. Se tiver uma mensagem de erro desconhecida, mantém a original.
        /// </summary>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public static string ErrorMessageFormatter(string errorMsg)
        {
            // Rewrites SQL Server error texts into Portuguese user messages. A message mentioning
            // DELETE and a reference constraint names the blocking table. Any other DELETE
            // message, and any non-DELETE message without UNIQUE, is returned unchanged. DELETE,
            // UNIQUE and COLUMN REFERENCE are matched case-sensitively; REFERENCE CONSTRAINT is
            // matched on the upper-cased text.
            string sErrorMessage = string.Empty;

            if (IsDeleteStatement(errorMsg))
            {
                if (IsConstraintError(errorMsg))
                {
                    return "Não foi possível apagar o registo, porque existe uma associação com a tabela " + GetConstraintTableName(errorMsg);
                }
                else
                    return errorMsg;
            }
            else
            {
                if (IsUniqueStatement(errorMsg))
                {
                    return "Não foi possível inserir o registo, porque já existe na base de dados. Verifique os dados introduzidos.";
                }
                else
                    return errorMsg;
            }
        }

        public static bool IsUniqueStatement(string errorMsg)
        {
            if (errorMsg.IndexOf("UNIQUE") != -1)
                return true;

            return false;
        }

        public static bool IsConstraintError(string errorMsg)
        {
            if (errorMsg.IndexOf("COLUMN REFERENCE") != -1 || errorMsg.ToUpper().IndexOf("REFERENCE CONSTRAINT") != -1)
                return true;

            return false;
        }

        protected static bool IsDeleteStatement(string errorMsg)
        {
            if (errorMsg.IndexOf("DELETE") != -1)
                return true;

            return false;
        }

        protected static string GetConstraintTableName(string errorMsg)
        {
            string sTableName = string.Empty;

            // The name runs from seven characters past the last "table" up to the next apostrophe,
            // so the message must contain "table" followed by an apostrophe-terminated name, or
            // Substring throws.
            int startIndex = errorMsg.LastIndexOf("table") + 7;
            int endIndex = errorMsg.IndexOf("'", errorMsg.LastIndexOf("table") + 7);
            sTableName = errorMsg.Substring(startIndex, endIndex - startIndex);

            return sTableName;
        }


        public static void GetTotalFromTable(ref Hashtable hFields, DataTable dt)
        {
            // Enumerates the keys of a clone so totals can be written into hFields while
            // iterating. For each row, every key is treated as a column name and the cell is added
            // to the running total: {Amount: 0} over rows 10 and 5.5 gives 15.5. Keys must name
            // columns of dt, and all values must convert to decimal; a DBNull cell becomes "" and
            // throws FormatException.
            System.Collections.IEnumerator enum1 = ((Hashtable)hFields.Clone()).Keys.GetEnumerator();


            foreach (DataRow dr in dt.Rows)
            {
                while (enum1.MoveNext())
                {
                    hFields[enum1.Current.ToString()] = Convert.ToDecimal(hFields[enum1.Current.ToString()].ToString()) + Convert.ToDecimal(dr[enum1.Current.ToString()].ToString());
                }
                // Reset rewinds the shared enumerator so the next row sums the same keys again.
                enum1.Reset();
            }
        }

        #endregion

        #region Segurança

        /// <summary>
        /// Realiza o processo de Descodificação da password codificada.
        /// </summary>
        /// <param name="strPwdCodificada">password codificada:</param>
        /// <returns>Retorna a password descodificada.</returns>
        public static string DescPwd(string strPwdCodificada)
        {
            // Define e inicializa as variáveis.

            string strPwdDescodificada = String.Empty;
            // Reverses CodPwd. The first character minus 'a' gives the count n of leading filler
            // letters, and the last minus 'a' gives k, the number of filler letters before each
            // real character. Tracing "bQxyauvbc": n = 1 and k = 2. The middle text, after
            // dropping the first n + 1 characters and the last one, is "xyauvb", and taking every
            // (k + 1)th character from index k yields "ab". Blank input gives "", and null or
            // malformed input lands in the catch and also gives "".
            int iIndice = 0;
            int iLetraIndice1 = 0;
            int iLetraIndice2 = 0;
            int iInicio = 0;
            string sQueFica = string.Empty;

            try
            {
                if (strPwdCodificada.Trim() == "")
                {
                    strPwdDescodificada = "";

                    return strPwdDescodificada;
                }

                // Obtém o valor da primeira letra, subtrai 97 e armazena na variável iLetraIndice1.
                // Obtém o valor da última letra, subtrai 97 e armazena na variável iLetraIndice2.
                // Retira o texto que não vai ter lixo (sQueFica).
                iLetraIndice1 = Convert.ToInt16(Strings.Asc(strPwdCodificada.Substring(0, 1)) - 97);
                iLetraIndice2 = Convert.ToInt16(Strings.Asc(strPwdCodificada.Substring(Strings.Len(strPwdCodificada) - 1, 1)) - 97);
                // Start index 2 + n − 1 = n + 1 skips the count letter and the n fillers; the
                // length also leaves out the key letter at the end.
                sQueFica = strPwdCodificada.Substring(2 + iLetraIndice1 - 1, Strings.Len(strPwdCodificada) - (iLetraIndice1 + 1) - 1);

                iInicio = iLetraIndice2 + 1;

                // Cria a password descodificada a partir do segredo obtido.

                // ciclo para criar a password descodificada.
                // Vai buscar o caracter na posição 'iInicio'.
                // Adiciona sempre 'iLetraIndice2 + 1' a 'iInicio'.
                // Termina quando o tamanho da palavra é passado.
                for (iIndice = 1; iIndice <= Strings.Len(sQueFica) / (iLetraIndice2 + 1); iIndice = Convert.ToInt16(iIndice + 1))
                {
                    // Integer division in the loop bound ignores any trailing partial group.
                    strPwdDescodificada += sQueFica.Substring(iInicio - 1, 1);

                    iInicio = Convert.ToInt16(iInicio + iLetraIndice2 + 1);
                }

                return strPwdDescodificada;
            }
            catch
            {
                // Em caso de erro a password descodificada fica em branco.
                strPwdDescodificada = String.Empty;
                return strPwdDescodificada;
            }
        }

        /// <summary>
        /// Realiza o processo de Codificação da password recebida por parametro.
        /// </summary>
        /// <param name="strPwdNaoCodificada">Recebe o valor da password que devera ser Codificada.</param>
        /// <returns>Retorna a password Codificada, caso ocorra um erro a password fica em branco.</returns>
        public static string CodPwd(string strPwdNaoCodificada)
        {
            // Produces text that DescPwd decodes. First comes a letter encoding n = current second
            // mod 5 (0 to 4), then n random letters. Each password character follows k random
            // letters, where k = second mod 3 + 1 (1 to 3), and a letter encoding k ends the text.
            // For "ab" with n = 1 and k = 2 the output has 1 + 1 + 2×3 + 1 = 9 characters. Random
            // letters come from VBMath.Rnd, so the same password encodes differently across calls.
            int i = 0;
            int j = 0;
            int aux = 0;
            int iNumLetras = 0;
            int iLetraChave = 0;
            string strPwdCodificada = String.Empty;

            try
            {
                // Cria a variável que define o 'segredo'.
                // O número de letras iniciais é o resto da divisão do 'segundo' atual por 5, este número é armazenado na variável iNumLetras.
                // A letra da chave é o resto da divisão do 'segundo' atual por 3, mais 1, este número é armazenado na variável iLetraChave.

                iNumLetras = DateTime.Now.Second % 5;
                iLetraChave = DateTime.Now.Second % 3 + 1;
                strPwdCodificada = Convert.ToString((char)(iNumLetras + 97));

                // Ciclo que cria letras aleatórias para o inicio da password.
                // Cria as letras de forma random e adiciona um número ao int para passar para char.
                // Adiciona 64 para obter letras maiusculas e 96 para minusculas.
                for (i = 1; i <= iNumLetras; i++)
                {
                    // Conversion.Int(2·Rnd + 1) is 1 or 2, which picks the case. 26·Rnd + 1 gives
                    // 1 to 26, so adding 64 or 96 lands on 'A'–'Z' or 'a'–'z'.
                    aux = Convert.ToInt32(Conversion.Int(2 * VBMath.Rnd() + 1));

                    if (aux == 1)
                        // Adiciona letra Maiúscula
                        strPwdCodificada += (char)(Convert.ToInt32(Conversion.Int(26 * VBMath.Rnd() + 1) + 64));
                    else
                        // Adiciona letra minuscula
                        strPwdCodificada += (char)(Convert.ToInt32(Conversion.Int(26 * VBMath.Rnd() + 1) + 96));
                }

                // Ciclo que adiciona as letras aleatórias e o caracter da password correspondente.
                for (j = 1; j <= strPwdNaoCodificada.Length; j++)
                {
                    // Ciclo que adiciona as letras aleatórias.
                    for (i = 1; i <= iLetraChave; i++)
                    {
                        aux = Convert.ToInt32(Conversion.Int(2 * VBMath.Rnd() + 1));

                        if (aux == 1)
                            // Adiciona letra Maiúscula.
                            strPwdCodificada += (char)(Convert.ToInt32(Conversion.Int(26 * VBMath.Rnd() + 1) + 64));
                        else
                            // Adiciona letra minuscula.
                            strPwdCodificada += (char)(Convert.ToInt32(Conversion.Int(26 * VBMath.Rnd() + 1) + 96));
                    }
                    // Adiciona caracter da password.
                    strPwdCodificada += strPwdNaoCodificada.Substring(j - 1, 1);
                }

                // Adiciona a letra chave no fim do password.
                strPwdCodificada += (char)(iLetraChave + 97);
            }
            catch
            {
                // Em caso de erro a password codificada fica em branco.
                strPwdCodificada = String.Empty;
            }
            return strPwdCodificada;
        }

        /// <summary>
        /// One-way keyed hash: the ASCII bytes of the password go through HMAC-SHA256 with a fixed
        /// ASCII key, and the 32-byte result is returned as 44 Base64 characters. Equal passwords
        /// always give equal output, so a stored value can be compared with a freshly computed one.
        /// ASCIIEncoding writes characters outside ASCII as '?'.
        /// </summary>
        public static string EncodePassword(string password)
        {
            ASCIIEncoding oASCII = new ASCIIEncoding();
            string sPassword2 = "HMAC_KEY_PLACEHOLDER";
            byte[] keyByte = oASCII.GetBytes(sPassword2);

            System.Security.Cryptography.HMACSHA256 oHash = new System.Security.Cryptography.HMACSHA256(keyByte);
            oHash.Initialize();

            byte[] messageBytes = oASCII.GetBytes(password);
            byte[] HashValue = oHash.ComputeHash(messageBytes);

            return Convert.ToBase64String(HashValue);
        }

        #endregion

        /// <summary>
        /// Reads the Layout column.
        /// </summary>
        public static byte[] getLayoutBytes(long lSize, IDataReader dr)
        {
            return getLayoutBytes(lSize, dr, "Layout");
        }

        public static byte[] getLayoutBytes(long lSize, IDataReader dr, string fieldName)
        {
            // Fills a buffer of exactly lSize bytes from the field in 100-byte chunks. Each round
            // adds the count returned by GetBytes to the total and moves the offset by 100. The
            // reader must be positioned on a row, and lSize should be the field's length in bytes.
            byte[] buffer = new byte[lSize];
            int iRead = 100;
            long iReaded = 0;
            int iPos = 0;

            while (iReaded < lSize)
            {
                iReaded += dr.GetBytes(dr.GetOrdinal(fieldName), iPos, buffer, iPos, iRead);
                iPos += iRead;
            }

            return buffer;
        }

        public static string FormatDate(DateTime Date)
        {
            // The invariant culture writes the date first as MM/dd/yyyy, so the first ten
            // characters are that date.
            return FormatDate(Date, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string FormatDate(DateTime Date, System.Globalization.CultureInfo Culture)
        {
            // Cuts the culture's general date-time text at ten characters, which is only the date
            // part when the culture's short date pattern is ten characters long.
            string Formatted = Date.ToString(Culture).Substring(0, 10);
            return Formatted;
        }

        /// <summary>
        /// Acrescenta uma linha no tipo codigo/descrição na primeira linha com código = -1 e descrição " "
        /// </summary>
        /// <param name="ds">Dataset com duas colunas apenas onde a primeira é CodigoColuna1</param>
        public static void AddBlankRow(DataSet ds)
        {
            AddBlankRow(ds, " ");
        }

        /// <summary>
        /// Acrescenta uma linha no tipo codigo/descrição na primeira linha com código = -1 e descrição texto passado no parametro "nonValueText"
        /// </summary>
        /// <param name="ds">Dataset com duas colunas apenas onde a primeira é CodigoColuna1</param>
        /// <param name="nonValueText">texto a apresentar na DESCRIÇÃO</param>
        public static void AddBlankRow(DataSet ds, string nonValueText)
        {
            // Treats column 0 as the value and column 1 as the display, and indexes the row by
            // each column's Caption, which equals the column name unless set otherwise. The -1 row
            // is inserted at the top so it comes first; on an empty table Add is used. The value
            // column must accept the integer -1.
            string DescriptionColumn;
            string ValueColumn = ds.Tables[0].Columns[0].Caption;
            DescriptionColumn = ds.Tables[0].Columns[1].Caption;

            DataRow dr = ds.Tables[0].NewRow();
            dr[DescriptionColumn] = nonValueText;
            dr[ValueColumn] = -1;
            if (ds.Tables[0].Rows.Count > 0)
                ds.Tables[0].Rows.InsertAt(dr, 0);
            else
                ds.Tables[0].Rows.Add(dr);
        }

        public static void AddBlankRow(DataSet ds, string DisplayColumn, string ValueColumn)
        {
            AddBlankRow(ds, DisplayColumn, ValueColumn, " ");
        }

        public static void AddBlankRow(DataSet ds, string DisplayColumn, string ValueColumn, string nonValueText)
        {
            string DescriptionColumn;
            // Same as above, but the value and display columns are found by name.
            ValueColumn = ds.Tables[0].Columns[ValueColumn].Caption;
            DescriptionColumn = ds.Tables[0].Columns[DisplayColumn].Caption;

            DataRow dr = ds.Tables[0].NewRow();
            dr[DescriptionColumn] = nonValueText;
            dr[ValueColumn] = -1;
            if (ds.Tables[0].Rows.Count > 0)
                ds.Tables[0].Rows.InsertAt(dr, 0);
            else
                ds.Tables[0].Rows.Add(dr);
        }

        public static void AddTextRow(DataSet ds, string DisplayColumn, string ValueColumn, string Text, int value)
        {
            AddTextRow(ds, DisplayColumn, ValueColumn, Text, value, -1);
        }

        /// <summary>
        /// Adds a row with the given text and value at indexToInsert. A negative index, as passed
        /// by the five-argument overload, appends the row at the end.
        /// </summary>
        public static void AddTextRow(DataSet ds, string DisplayColumn, string ValueColumn, string Text, int value, int indexToInsert)
        {
            string DescriptionColumn;
            ValueColumn = ds.Tables[0].Columns[ValueColumn].Caption;
            DescriptionColumn = ds.Tables[0].Columns[DisplayColumn].Caption;

            DataRow dr = ds.Tables[0].NewRow();
            dr[DescriptionColumn] = Text;
            dr[ValueColumn] = value;
            if (indexToInsert < 0)
                ds.Tables[0].Rows.Add(dr);
            else
                ds.Tables[0].Rows.InsertAt(dr, indexToInsert);
        }

        /// <summary>
        /// Creates the SQL corresponding to the pending row's inserts in a <see cref="DataTable" />
        /// </summary>
        /// <example>
        /// INSERT INTO Table(Column1,Column2,...,ColumnN) VALUES (Row1.Column1,Row1.Column2, ...,Row1.ColumnN)
        /// </example>
        /// <param name="table">The <see cref="DataTable" /> to build the SQL</param>
        /// <returns>The SQL built</returns>
        public static string BuildInsertSQL(DataTable table)
        {
            // Writes one INSERT line for each row in Rows and does not filter by RowState.
            // AutoIncrement columns are left out of both the column and the value lists so the
            // database assigns them. A table Person with auto Id, Name and Age gives "INSERT INTO
            // Person ([Name], [Age]) VALUES ('O''Neil', 30)". An empty table gives "".
            StringBuilder s = new StringBuilder("INSERT INTO " + table.TableName + " (");
            StringBuilder sql = new StringBuilder();
            bool firstCol = true;

            bool identity = false;
            string identityType = null;

            // build columns
            foreach (DataColumn column in table.Columns)
            {
                if (column.AutoIncrement)
                {
                    identity = true;
                    switch (column.DataType.Name)
                    {
                        case "Int16":
                            identityType = "smallint";
                            break;
                        case "SByte":
                            identityType = "tinyint";
                            break;
                        case "Int64":
                            identityType = "bigint";
                            break;
                        case "Decimal":
                            identityType = "decimal";
                            break;
                        default:
                            identityType = "int";
                            break;
                    }
                }
                else
                {
                    if (firstCol)
                        firstCol = false;
                    else
                    {
                        s.Append(", ");
                    }

                    // Column names are bracketed, while the table name is inserted as given.
                    s.Append("[" + column.ColumnName + "]");
                }
            }

            s.Append(") ");
            s.Append("VALUES (");

            // build values
            foreach (DataRow row in table.Rows)
            {
                sql.Append(s.ToString());
                foreach (DataColumn column in table.Columns)
                {
                    if (column.AutoIncrement)
                    {
                        continue;
                    }

                    // Strings and booleans are quoted with apostrophes doubled, so a DBNull string
                    // becomes '' rather than NULL and a boolean becomes 'True' or 'False'.
                    // Floating and decimal values use their current-culture text with commas
                    // changed to dots. Dates use the ISO form with a T, and other types go in
                    // through their default text.
                    switch (column.DataType.Name)
                    {
                        case "Boolean":
                        case "String":
                            sql.Append("'");
                            sql.Append(row[column].ToString().Replace("'", "''"));
                            sql.Append("'");
                            break;

                        case "Double":
                        case "Single":
                        case "Decimal":
                            if (row[column] == DBNull.Value)
                                sql.Append("NULL");
                            else
                                sql.Append(row[column].ToString().Replace(',', '.'));
                            break;
                        case "DateTime":
                            if (row[column] == DBNull.Value || !(row[column] is DateTime))
                                sql.Append("NULL");
                            else
                            {
                                sql.Append("'");
                                sql.Append(((DateTime)row[column]).ToString("yyyy-MM-dd'T'HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture));
                                sql.Append("'");
                            }
                            break;
                        default:
                            if (row[column] == DBNull.Value)
                                sql.Append("NULL");
                            else
                                sql.Append(row[column]);
                            break;
                    }

                    sql.Append(", ");
                }
                // Drops the last ", " before closing the row's VALUES list; AppendLine puts each
                // row's statement on its own line.
                sql.Remove(sql.Length - 2, 2);
                sql.AppendLine(")");
            }

            return sql.ToString();
        }

        /// <summary>
        /// Creates the SQL corresponding to the pending row's updates in a <see cref="DataTable" />
        /// </summary>
        /// <example>
        /// UPDATE Table SET Column1 = 'Value', Column2 = Value ... ColumnN = 'Value' WHERE KeyColumn = KeyValue
        /// </example>
        /// <param name="table">The <see cref="DataTable" /> to build the SQL</param>
        /// <returns>The SQL built, empty when the table has neither a primary key nor an AutoIncrement column</returns>
        public static string BuildUpdateSQL(DataTable table)
        {
            // Writes one UPDATE per row. Non-key columns go to SET, while AutoIncrement columns
            // and the first primary-key column go to a WHERE joined with AND. Only the first
            // primary-key column counts as key, so the rest of a composite key lands in SET.
            // Person with key Id and a Name column gives "UPDATE Person SET [Name] = 'Ann' WHERE
            // Id = 7". Rows are not filtered by RowState.
            StringBuilder s = new StringBuilder();
            StringBuilder key = new StringBuilder();
            bool firstCol = true;

            bool identity = false;
            string identityType = null;
            string nameKey = string.Empty;

            if (table.PrimaryKey != null && table.PrimaryKey.Length > 0)
            {
                nameKey = table.PrimaryKey[0].ColumnName;
            }

            // build rows
            foreach (DataRow row in table.Rows)
            {
                s.Append("UPDATE ");
                s.Append(table.TableName);
                s.Append(" SET ");
                foreach (DataColumn column in table.Columns)
                {
                    if (!column.AutoIncrement && column.ColumnName != nameKey)
                    {
                        s.Append("[" + column + "]");
                        s.Append(" = ");
                        switch (column.DataType.Name)
                        {
                            case "Boolean":
                            case "String":
                                s.Append("'");
                                s.Append(row[column].ToString().Replace("'", "''"));
                                s.Append("'");
                                break;

                            case "Double":
                            case "Single":
                            case "Decimal":
                                if (row[column] == DBNull.Value)
                                    s.Append("NULL");
                                else
                                    s.Append(row[column].ToString().Replace(',', '.'));
                                break;
                            case "DateTime":
                                if (row[column] == DBNull.Value || !(row[column] is DateTime))
                                    s.Append("NULL");
                                else
                                {
                                    s.Append("'");
                                    s.Append(((DateTime)row[column]).ToString("yyyy-MM-dd'T'HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture));
                                    s.Append("'");
                                }
                                break;
                            default:
                                if (row[column] == DBNull.Value)
                                    s.Append("NULL");
                                else
                                    s.Append(row[column]);
                                break;
                        }

                        s.Append(", ");
                    }
                    else
                    {
                        // Key values are quoted and escaped only for string columns; other types
                        // use their default text.
                        key.Append(key.Length == 0 ? " WHERE " : " AND ");
                        key.Append(column);
                        key.Append(" = ");
                        if (column.DataType == typeof(string))
                            key.Append("'" + row[column].ToString().Replace("'", "''") + "'");
                        else
                            key.Append(row[column]);
                    }
                }
                // A table without any key column gives an empty result on the first row, so no
                // UPDATE without a WHERE is produced. An empty table also gives "".
                if (key.Length == 0) return string.Empty;
                
                s.Remove(s.Length - 2, 2);
                s.AppendLine(key.ToString());
                // A fresh builder per row keeps each WHERE limited to its own row's keys.
                key = new StringBuilder();

            }

            return s.ToString();
        }

        /// <summary>
        /// Creates the SQL corresponding to the pending row's deletes in a <see cref="DataTable" />
        /// </summary>
        /// <example>
        /// DELETE Table WHERE KeyColumn IN (RowKey1, RowKey2 , ... , RowKeyN)
        /// </example>
        /// <param name="table">The <see cref="DataTable" />  to build the SQL</param>
        /// <returns>The SQL built</returns>
        public static string BuildDeleteSQL(DataTable table)
        {
            // Writes a single DELETE keyed on the first AutoIncrement or first primary-key column,
            // e.g. "DELETE Person WHERE Id IN (3, 9)". Key values come from the Original version,
            // the only one deleted rows still expose, so every row must have one. Rows that were
            // added and not yet accepted have none and make the read throw. Returns "" when no key
            // values were collected.
            StringBuilder s = new StringBuilder();
            StringBuilder keys = new StringBuilder();
            string columnKey = string.Empty;

            if (table.PrimaryKey != null && table.PrimaryKey.Length > 0)
            {
                columnKey = table.PrimaryKey[0].ColumnName;
            }

            foreach (DataColumn column in table.Columns)
            {
                if (column.AutoIncrement || column.ColumnName == columnKey)
                {
                    s.Append("DELETE ");
                    s.Append(table.TableName);
                    s.Append(" WHERE ");
                    // The header uses the column's Caption, while the values are read by
                    // ColumnName.
                    s.Append(column.Caption);
                    s.Append(" IN (");
                    break;
                }
            }

            foreach (DataRow row in table.Rows)
            {
                foreach (DataColumn column in table.Columns)
                {
                    if (column.AutoIncrement || column.ColumnName == columnKey)
                    {
                        object key = row[column.ColumnName, DataRowVersion.Original];
                        if (key is string)
                            keys.Append("'" + ((string)key).Replace("'", "''") + "'");
                        else
                            keys.Append(key);
                        keys.Append(", ");
                        // Only the first matching column in each row contributes a key.
                        break;
                    }
                }
            }

            // More than two characters means at least one key plus its separator was written.
            if (keys.Length > 2)
            {
                if( keys.ToString().EndsWith(", ") )
                {
                    keys.Remove(keys.Length - 2, 2);
                }
                
                if( !keys.ToString().EndsWith(")" ) )
                {
                    keys.AppendLine(")");
                }

                s.Append(keys.ToString());
            }

            return keys.Length > 2 ? s.ToString() : string.Empty;
        }

        /// <summary>
        /// Formats a sentence in amd list of items in the form "A, B , ... ,N e L"
        /// </summary>
        /// <param name="items">List of items.</param>
        /// <returns>The sentence constructed.</returns>
        public static string BuildSenteceItems(List<string> items)
        {
            // Joins with commas and the Portuguese "e" before the last item: ["A", "B", "C"] gives
            // "A, B e C". Two items give "A e B", one gives the item alone, and an empty list
            // gives "".
            StringBuilder sb = new StringBuilder();

            if (items.Count > 0)
                if (items.Count == 1)
                    sb.Append(items[0]);
                else
                {
                    sb.Append(items[0]);
                    for (int i = 1; i < items.Count - 1; i++)
                    {
                        sb.Append(", ");
                        sb.Append(items[i]);
                    }
                    sb.Append(" e ");
                    sb.Append(items[items.Count - 1]);
                }

            return sb.ToString();
        }

        /// <summary>
        /// Searches row by Column Caption
        /// </summary>
        /// <param name="dv">DataView to search</param>
        /// <param name="value">Value to search</param>
        /// <param name="columnName">Column caption to search for value</param>
        /// <returns>DataRow founded, null if not found</returns>
        public static DataRow getRowByID(DataView dv, string value, string columnName)
        {
            // Scans dv.Table.Rows rather than the view, so the view's filter and sort are ignored.
            // Rows in Deleted state are skipped because reading their current values throws.
            // Returns the first row whose columnName cell has the same text as value, or null; the
            // column is found by name.
            foreach (DataRow dr in dv.Table.Rows)
            {
                if (dr.RowState != DataRowState.Deleted)
                {
                    if (dr[columnName].ToString() == value)
                        return dr;
                }
            }

            return null;
        }

        //Converte um texto com a definição de dias Ex: 1;4;5;6 dias seleccionados Segunda - Quinta - Sexta - Sábado, e devolve o próximo dia a seguir ao iLastDay (0 se não existir)
        public static int GetNextDayInString(int iLastDay, string strDaysInClause)
        {
            // Wrapping the list in semicolons, e.g. "1;4;5;6" becoming ";1;4;5;6;", lets ";i;"
            // match whole numbers only. Days after iLastDay up to 7 are tried in order: iLastDay 4
            // gives 5, iLastDay 6 gives 0, and iLastDay 0 gives the first listed day.
            if (!strDaysInClause.EndsWith(";"))
            {
                strDaysInClause += ";";
            }
            if (!strDaysInClause.StartsWith(";"))
            {
                strDaysInClause = ";" + strDaysInClause;
            }

            for (int i = iLastDay + 1; i <= 7; i++)
            {
                if (strDaysInClause.Contains(";" + i.ToString() + ";"))
                    return i;
            }
            return 0;
        }

        public static int TryParseDefault(string value, int defaultValue)
        {
            int result;

            // Parsing uses the current culture; null or invalid text returns defaultValue. The
            // bool and decimal overloads below work the same way.
            if (int.TryParse(value, out result))
                return result;

            return defaultValue;
        }

        public static bool TryParseDefault(string value, bool defaultValue)
        {
            bool result;

            if (bool.TryParse(value, out result))
                return result;

            return defaultValue;
        }

        public static decimal TryParseDefault(string value, decimal defaultValue)
        {
            decimal result;

            if (decimal.TryParse(value, out result))
                return result;

            return defaultValue;
        }

        #region Extracção de texto

        /// <summary>
        /// Extrai uma substring de uma string delimitada por dois caracteres que determinam o inicio e o final.
        /// Exemplo SubString("o valor é (texto)", '(', ')') -> extrai "texto"
        /// </summary>
        /// <param name="value">String a recortar</param>
        /// <param name="ini">Caracter antes da zona a procurar</param>
        /// <param name="end">Caracter que delimita a zona procurada</param>
        /// <returns>SubString</returns>
        public static string SubString(string value, char ini, char end)
        {
            // Collects the characters after the first ini and returns at the first end that
            // follows a non-empty collection. An end seen while nothing has been collected is kept
            // as text, so "()x)" gives ")x". Later ini characters are collected too, so "a(b(c)"
            // gives "b(c". With no end the rest after ini is returned, and with no ini the result
            // is "".
            string first = "";
            bool gogo = false;
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i].Equals(end) && !first.Equals(""))
                    return first;

                if (gogo == true)
                    first += value[i];

                if (value[i].Equals(ini))
                    gogo = true;
            }

            return first;
        }

        /// <summary>
        /// Remove um determinado sufixo de um determinacdo texto e depois, com uma separação com um "-", coloca o sufixo passado por parametro
        /// </summary>
        /// <param name="sCurrentValue">Texto a partir do qual é para remover a zona à direita, com o delimitador " - ", e para acrecentar o texto passado por parâmetro para a reposição</param>
        /// <param name="sSufix">Sufixo</param>
        /// <returns></returns>
        public static string StringSetSufix(string sCurrentValue, string sSufix)
        {
            if (string.IsNullOrEmpty(sCurrentValue))
            {
                return string.Empty;
            }
            else
            {
                // A " - " at index 0 is not cut, since only lastIndex > 0 counts. "Ana - Old" with
                // "New" gives "Ana - New", "Ana" with "New" also gives "Ana - New", and an empty
                // sSufix only removes the old suffix.
                int lastIndex = sCurrentValue.LastIndexOf(" - ");

                if (lastIndex > 0)
                {
                    sCurrentValue = sCurrentValue.Substring(0, lastIndex);
                }

                if (!string.IsNullOrEmpty(sSufix))
                {
                    sCurrentValue = sCurrentValue + " - " + sSufix;
                }

                return sCurrentValue;
            }
        }

        /// <summary>
        /// Extrai o texto de um código HTML. Por outras palavras, retira as tags e fica unicamente com o texto.
        /// Remove todas as tags desde o simples texto (ex:<b>) até ao <table></table>
        /// </summary>
        /// <param name="source">Código html</param>
        /// <returns>Texto sem tags</returns>
        public static string GetStringFromHTML(string source)
        {
            // Each source character adds at most one output character, so a buffer of the source
            // length is enough. Tags are dropped, and a closing > whose tag text, upper-cased with
            // whitespace removed, is exactly BR, /DIV or /P adds a carriage return.
            // "<p>Hi</p><br>Yo" gives "Hi\r\rYo". Entities such as &amp; are left as written.
            char[] array = new char[source.Length];
            int arrayIndex = 0;

            bool inside = false;
            string tagText = string.Empty;
            const string BREAK = "BR";

            for (int i = 0; i < source.Length; i++)
            {
                char let = source[i];
                if (let == '<')
                {
                    inside = true;
                    tagText = string.Empty;
                    continue;
                }
                if (let == '>')
                {
                    inside = false;

                    if (
                            BREAK.Equals(tagText.Trim().ToUpper()) ||
                            "/DIV".Equals(tagText.Trim().ToUpper()) ||
                            "/P".Equals(tagText.Trim().ToUpper()))
                    {
                        array[arrayIndex] = '\r';
                        arrayIndex++;
                    }

                    continue;
                }
                if (!inside)
                {
                    array[arrayIndex] = let;
                    arrayIndex++;
                }
                else
                {
                    tagText += let.ToString().Trim();
                }
            }
            return new string(array, 0, arrayIndex);
        }

        #endregion

        #region Utilitarios gerais

        public static string GetProgramFilesx86Folder()
        {
            // IntPtr.Size 8 means a 64-bit process, and PROCESSOR_ARCHITEW6432 is set for 32-bit
            // processes on 64-bit Windows; in both cases the 32-bit program folder is
            // ProgramFiles(x86). On 32-bit Windows, ProgramFiles is that folder.
            if (8 == IntPtr.Size || (!String.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"))))
            {
                return System.Environment.GetEnvironmentVariable("ProgramFiles(x86)");
            }
            return System.Environment.GetEnvironmentVariable("ProgramFiles");
        }

        /// <summary>
        /// Verifica se a string é composta apenas por números
        /// </summary>
        /// <param name="str">String a verificar se é composta apenas por números</param>
        /// <returns>True se a string passada por parametro for composta apenas por números</returns>
        public static bool IsDigitsOnly(string str)
        {
            // Only ASCII 0–9 count, so other Unicode digits fail; an empty string returns true.
            foreach (char c in str)
            {
                if (c < '0' || c > '9')
                    return false;
            }

            return true;
        }

        public static string GetNumericValuesFromString(string str)
        {
            // Returns only the first run of digits: "abc12d34" gives "12", and text with no digits
            // gives "". Unlike IsDigitsOnly, \d also matches non-ASCII Unicode digits.
            return Regex.Match(str, @"\d+").Value;
        }

        #endregion

        #region Traduçao Objectos

        /// <summary>
        /// Full type names compared exactly with GetType().FullName, so subclasses of these types
        /// are not matched. Being a public mutable list, it can be extended before
        /// TranslateControls runs.
        /// </summary>
        public static List<string> lstControls = new List<string> { 
                        "OBROTRA.Windows.UserControls.ctrlGenericSearch",
                        "OBROTRA.Windows.Components.TextBoxWithDrop",
                        "Infragistics.Win.UltraWinEditors.UltraTextEditor",       
                        "Infragistics.Win.UltraWinEditors.UltraDateTimeEditor",   
                        "Infragistics.Win.UltraWinEditors.UltraComboEditor",      
                        "Infragistics.Win.UltraWinEditors.UltraCheckEditor",      
                        "Infragistics.Win.UltraWinEditors.UltraCurrencyEditor",
                        "Infragistics.Win.UltraWinEditors.UltraNumericEditor",
                        "Infragistics.Win.UltraWinEditors.UltraButton",
                        "Infragistics.Win.UltraWinEditors.UltraOptionSet",
                        "Infragistics.Win.UltraWinTree.UltraTree",                
                        "Infragistics.Win.UltraWinGrid.UltraGrid",
                        "DevExpress.XtraEditors.GridLookUpEdit",
                        "DevExpress.XtraEditors.TextEdit",
                        "DevExpress.XtraEditors.RichEditControl",
                        "DevExpress.XtraEditors.SimpleButton",
                        "DevExpress.XtraEditors.CheckEdit",
                        "DevExpress.XtraEditors.SpinEdit",
                        "DevExpress.XtraEditors.DateEdit",
                        "DevExpress.XtraEditors.DropDownButton",
                        "DevExpress.XtraGrid.GridControl",
                        "System.Windows.Forms.NumericUpDown"
        };

        #region Devex

        public static void TranslateControls(Control.ControlCollection Controls, string FormName)
        {
            TranslateControls(Controls, FormName, null);
        }

        /// <summary>
        /// Gives each control's caption the resource "FormName_ControlName" (its Tag first, when set), and walks its
        /// children. Controls of the types in lstControls hold data rather than captions and are left as they are,
        /// as are the controls named in skipNames.
        /// </summary>
        public static void TranslateControls(Control.ControlCollection Controls, string FormName, ICollection<string> skipNames)
        {
            // Skipped controls are not descended into, since continue comes before the recursion.
            // Controls with empty text or name keep their text, but their children are still
            // visited. For example, form "frmCase" and control "btnSave" give the key
            // "frmCase_btnSave".
            foreach (Control control in Controls)
            {
                if (lstControls.Contains(control.GetType().FullName) || (skipNames != null && skipNames.Contains(control.Name)))
                    continue;
                if (!string.IsNullOrEmpty(control.Text) && !string.IsNullOrEmpty(control.Name))
                    control.Text = TranslateControlText(FormName + OBROTRA_PARAMETERS_UNION_VALUE + control.Name, control.Text, control.Tag);
                TranslateControls(control.Controls, FormName, skipNames);
            }
        }

        public static string TranslateControlText(string sKeyName, string sText)
        {
            return TranslateControlText(sKeyName, sText, null);
        }

        /// <summary>
        /// A Tag, when set, is tried first as a key with an empty default. Otherwise the key goes
        /// through the one-argument GetResourceString, which returns the key itself on a miss; that
        /// case is caught by comparing with sKeyName and replaced by sText. A trailing colon on
        /// sText is carried over as in GetResourceString.
        /// </summary>
        public static string TranslateControlText(string sKeyName, string sText, object oTag)
        {
            string sTranslateText = string.Empty;

            if (oTag != null && !string.IsNullOrEmpty(oTag.ToString()))
            {
                sTranslateText = DBUtils.GetResourceString(oTag.ToString(), string.Empty);
            }

            if (string.IsNullOrEmpty(sTranslateText))
                if ((sTranslateText = DBUtils.GetResourceString(sKeyName)) != null)
                    if (sTranslateText == sKeyName)
                        sTranslateText = sText;

            if (sText != null && sText.EndsWith(":"))
                if (!sTranslateText.EndsWith(":"))
                    sTranslateText += ":";

            return sTranslateText;
        }

        /// <summary>
        /// Keeps a numeric menu prefix and the access-key ampersand: "&amp;1 - Open" with resource
        /// "Abrir" gives "&amp;1 - Abrir", and "&amp;Open" gives "&amp;Abrir". If the part before "
        /// - " is not a number, the result is the bare resource. A missing resource returns sText
        /// unchanged.
        /// </summary>
        public static string TranslateMenuText(string sText, string sKey)
        {
            int iTest;
            string sResult = DBUtils.GetResourceString(sKey, string.Empty);
            if (string.IsNullOrEmpty(sResult))
            {
                return sText;
            }
            else
            {
                if (sText.IndexOf(" - ") > 0)
                {
                    string sTest = sText.Substring(0, sText.IndexOf(" - "));
                    if (int.TryParse(sTest.Trim().Replace("&", string.Empty), out iTest))
                    {
                        sResult = sTest + " - " + sResult;
                    }
                }
                else
                {
                    if (sText.IndexOf("&") == 0)
                        sResult = "&" + sResult;
                }
            }
            return sResult;
        }

        #endregion

        #region Uteis Win

        /// <summary>
        /// Returns the server host from the data source of the "OBROTRA01" connection string,
        /// taking the part before any backslash instance name, so "srv01\SQL" gives "srv01". "."
        /// and "(local)" are replaced by this machine's name. The result is a host name or whatever
        /// the data source holds, not necessarily an IP address, and any exception gives "".
        /// </summary>
        public static string IPAddressGet()
        {
            string sIP = string.Empty;
            try
            {
                SqlConnectionStringBuilder sqlStr = new SqlConnectionStringBuilder(AppConfigManager.GetConnStrings("OBROTRA01"));

                string[] sDataSource = sqlStr.DataSource.Split('\\');

                if (sDataSource.Length > 0)
                {
                    if (sDataSource[0] == "." || sDataSource[0] == "(local)")
                    {
                        sIP = Environment.MachineName;
                    }
                    else
                    {
                        sIP = sDataSource[0];
                    }
                }
            }
            catch { }

            return sIP;
        }

        #endregion

        #endregion
    }
}
