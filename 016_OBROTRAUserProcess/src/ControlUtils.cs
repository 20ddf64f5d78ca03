/*
 * Static helpers for Infragistics WinForms controls. They map text to Infragistics enums, add
 * translated button columns to UltraGrid bands, and hide, size, place, translate and lock grid
 * columns. They also read or set typed editor values, returning fallbacks instead of throwing on a
 * wrong type. The button-column helpers all route to the nine-argument GriAddButtonColumn, which
 * drops any column with the same key, adds it again and fills each row's cell, so they only reach
 * rows that already exist. Captions and button texts come from DBUtils calls taking a prefix, a
 * key and a default text. The getters return -1, 0, null or DateTime.MinValue when the value has
 * the wrong type.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using OBROTRA.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace OBROTRA.UserProcess
{
    public class ControlUtils
    {
        #region conversoes de tipos

        /// <summary>
        /// Matching ignores case, so "center" and "Center" both give HAlign.Center; any other text
        /// falls to HAlign.Default, and a null argument throws on ToUpper.
        /// </summary>
        public static HAlign GetHAlign(String sHAlign)
        {
            switch (sHAlign.ToUpper())
            {
                case "CENTER": return HAlign.Center;
                case "LEFT": return HAlign.Left;
                case "RIGHT": return HAlign.Right;
                default: return HAlign.Default;
            }
        }

        /// <summary>
        /// Maps a plain bool onto the three-state DefaultableBoolean; it never yields
        /// DefaultableBoolean.Default.
        /// </summary>
        public static DefaultableBoolean GetDefaultBoolFalse(bool bValue)
        {
            if (bValue)
                return DefaultableBoolean.True;
            else
                return DefaultableBoolean.False;
        }

        /// <summary>
        /// Case-insensitive like GetHAlign; unknown text, including an empty string, falls back to
        /// SummaryType.Sum rather than failing, so "avg" gives Sum, not Average.
        /// </summary>
        public static SummaryType GetSummaryType(String sSummaryType)
        {
            switch (sSummaryType.ToUpper())
            {
                case "SUM": return SummaryType.Sum;
                case "MINIMUM": return SummaryType.Minimum;
                case "MAXIMUM": return SummaryType.Maximum;
                case "FORMULA": return SummaryType.Formula;
                case "COUNT": return SummaryType.Count;
                case "AVERAGE": return SummaryType.Average;
                case "CUSTOM": return SummaryType.Custom;
                default: return SummaryType.Sum;
            }
        }

        /// <summary>
        /// Rebuilds the "CreateDocument" button column as visible position 0 of band 0 and writes a
        /// translated button text into each top-level row. Rows whose CCTipoDocumentoID is 52, 12,
        /// 56, 59 or 60 get an empty, disabled cell instead when countryIsPT is true and SerieID is
        /// zero or less. Both cells must exist in band 0 and convert to int.
        /// </summary>
        public static void AddCreateDocColumn(UltraGrid uGrid, String nameForTranslate, bool countryIsPT)
        {
            // Removing first keeps a single column with this key when the method runs again on the
            // same grid.
            if (uGrid.DisplayLayout.Bands[0].Columns.Exists("CreateDocument"))
                uGrid.DisplayLayout.Bands[0].Columns.Remove("CreateDocument");
            UltraGridColumn CreateDocumentColumn = uGrid.DisplayLayout.Bands[0].Columns.Add("CreateDocument");
            CreateDocumentColumn.Width = 40;
            CreateDocumentColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
            CreateDocumentColumn.ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
            CreateDocumentColumn.CellDisplayStyle = Infragistics.Win.UltraWinGrid.CellDisplayStyle.FormattedText;
            CreateDocumentColumn.Header.VisiblePosition = 0;
            CreateDocumentColumn.Header.Caption = OBROTRA.Util.DBUtils.stringTranslateWithPrefix(nameForTranslate, "CreateDocument", "Criar");

            foreach (UltraGridRow myRow in uGrid.Rows)
            {
                // The inner if has no else, so a row of a listed type with countryIsPT false or
                // SerieID above zero falls through to the normal button text below.
                if (Convert.ToInt32(myRow.Cells["CCTipoDocumentoID"].Value) == 52 || Convert.ToInt32(myRow.Cells["CCTipoDocumentoID"].Value) == 12 ||
                   Convert.ToInt32(myRow.Cells["CCTipoDocumentoID"].Value) == 56 || Convert.ToInt32(myRow.Cells["CCTipoDocumentoID"].Value) == 59
                    || Convert.ToInt32(myRow.Cells["CCTipoDocumentoID"].Value) == 60)
                    if (countryIsPT == true && Convert.ToInt32(myRow.Cells["SerieID"].Value) <= 0)
                    {
                        myRow.Cells["CreateDocument"].Value = "";
                        myRow.Cells["CreateDocument"].Activation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                        // continue skips the assignment below so the disabled cell stays empty.
                        continue;
                    }
                myRow.Cells["CreateDocument"].Value = OBROTRA.Util.DBUtils.stringTranslateWithPrefix(nameForTranslate, "NewDocument", "Novo");
            }
        }

        /// <summary>
        /// Band 0, visible position 0, with "Criar" and "Novo" as header and button defaults.
        /// </summary>
        public static void GridAddButtonNewToColumn(UltraGrid uGrid, String key, String keyHeaderText, String keyButtonText, String PrefixForTranslate)
        {
            GriAddButtonColumn(uGrid, key, keyHeaderText, keyButtonText, PrefixForTranslate, "Criar", "Novo");
        }
        /// <summary>
        /// Appends a "Detail" column after the last band-0 column. The empty header key leaves the
        /// header blank, and the button text is translated under the "Word" prefix with "Detalhe"
        /// as default.
        /// </summary>
        public static void GridAddButtonDetailToColumn(UltraGrid uGrid)
        {
            GriAddButtonColumn(uGrid, 0, "Detail", uGrid.DisplayLayout.Bands[0].Columns.Count, "", "Detail", "Word", "", "Detalhe");
        }

        /// <summary>
        /// A negative iPosition means append after the current last column of band 0; a too-large
        /// value is clamped inside GriAddButtonColumn, e.g. 50 on a 10-column band becomes 10.
        /// </summary>
        public static void GridAddButtonOpenToColumn(UltraGrid uGrid, int iPosition)
        {
            if (iPosition < 0)
                iPosition = uGrid.DisplayLayout.Bands[0].Columns.Count;
            GriAddButtonColumn(uGrid, 0, "Open", iPosition, "", "Open", "Word", "", "Abrir");
        }

        /// <summary>
        /// Works on band 1, so the grid needs a child band. The header is translated from key
        /// "Litigation" with an empty default. The button key and its default are both the
        /// Word_Litigation resource string.
        /// </summary>
        public static void GridAddButtonContenciosoToColumn(UltraGrid uGrid)
        {
            GriAddButtonColumn(uGrid, 1, "Litigation", uGrid.DisplayLayout.Bands[1].Columns.Count, "Litigation", OBROTRA.Util.DBUtils.GetResourceString("Word_Litigation"), "Word", "", OBROTRA.Util.DBUtils.GetResourceString("Word_Litigation"));
        }
        #endregion

        #region botoes

        /// <summary>
        /// Short form for band 0 that places the new column at visible position 0.
        /// </summary>
        public static void GriAddButtonColumn(UltraGrid uGrid, String key, String keyHeaderText, String keyButtonText, String PrefixForTranslate, String headerDefaultText, String buttonDefaultText)
        {
            GriAddButtonColumn(uGrid, 0, key, 0, keyHeaderText, keyButtonText, PrefixForTranslate, headerDefaultText, buttonDefaultText);
        }

        /// <summary>
        /// Returns early when the grid has no bands and clamps a negative band or position to 0. It
        /// then drops any existing column with the key and clamps the position to the remaining
        /// column count. Next it translates the header and button texts, adds and styles the
        /// column, and fills the button texts. Only bands 0 and 1 get cell values; on a higher band
        /// the column is added but its cells stay empty.
        /// </summary>
        public static void GriAddButtonColumn(UltraGrid uGrid, int iband, String key, int iColumnPosition, String keyHeaderText, String keyButtonText, String PrefixForTranslate, String headerDefaultText, String buttonDefaultText)
        {
            if (uGrid.DisplayLayout.Bands.Count == 0)
                return;

            if (iband < 0)
                iband = 0;

            if (iColumnPosition < 0)
                iColumnPosition = 0;

            if (uGrid.DisplayLayout.Bands[iband].Columns.Exists(key))
                uGrid.DisplayLayout.Bands[iband].Columns.Remove(key);
            if (iColumnPosition > uGrid.DisplayLayout.Bands[iband].Columns.Count)
                iColumnPosition = uGrid.DisplayLayout.Bands[iband].Columns.Count;
            String sHeaderText = string.Empty;
            // An empty header key skips translation and leaves the caption blank, whatever
            // headerDefaultText holds.
            if (!String.IsNullOrEmpty(keyHeaderText))
                sHeaderText = OBROTRA.Util.DBUtils.stringTranslateWithPrefix(PrefixForTranslate, keyHeaderText, headerDefaultText);
            String sButtonText = OBROTRA.Util.DBUtils.stringTranslateWithPrefix(PrefixForTranslate, keyButtonText, buttonDefaultText);
            // Width is estimated at 8 per character, so "Novo" gives 32 and "Detalhe" 56.
            int width = sButtonText.Length * 8;
            UltraGridColumn column = uGrid.DisplayLayout.Bands[iband].Columns.Add(key);
            column.Width = width;
            column.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
            column.ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
            column.CellDisplayStyle = Infragistics.Win.UltraWinGrid.CellDisplayStyle.FormattedText;
            column.CellButtonAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
            column.Header.VisiblePosition = iColumnPosition;
            column.Header.Caption = sHeaderText;

            foreach (UltraGridRow myRow in uGrid.Rows)
            {
                // Band 1 cells are reached through each top-level row's ChildBands[0], so only
                // child rows under top-level rows receive the text.
                if (iband == 0)
                    myRow.Cells[key].Value = sButtonText;
                else if (iband == 1)
                    foreach (UltraGridRow subRow in myRow.ChildBands[0].Rows)
                        subRow.Cells[key].Value = sButtonText;
            }
        }
        #endregion

        #region Ocultar Colunas & set width

        /// <summary>
        /// Band 0; the column keeps its place in the column chooser.
        /// </summary>
        public static void GridHideColumn(UltraGrid grid, String columnName)
        {
            GridHideColumn(grid, 0, columnName, false);
        }

        public static void GridHideColumn(UltraGrid grid, String columnName, bool bExcludeFromColumnChooser)
        {
            GridHideColumn(grid, 0, columnName, bExcludeFromColumnChooser);
        }

        /// <summary>
        /// Hides each listed name in band 0; names not in the band are skipped.
        /// </summary>
        public static void GridHideColumn(UltraGrid grid, List<String> columnsToHide)
        {
            columnsToHide.ForEach(delegate(String col)
            {
                GridHideColumn(grid, 0, col);
            });
        }

        public static void GridHideColumn(UltraGrid grid, int bandIndex, String columnName)
        {
            GridHideColumn(grid, bandIndex, columnName, false);
        }

        /// <summary>
        /// Missing column names are ignored. Any exception raised here is logged as three ERROR
        /// lines (message, source, stack trace) and not rethrown, so callers never see it.
        /// </summary>
        public static void GridHideColumn(UltraGrid grid, int bandIndex, String columnName, bool bExcludeFromColumnChooser)
        {
            try
            {
                if (grid.DisplayLayout.Bands[bandIndex].Columns.Exists(columnName))
                {
                    grid.DisplayLayout.Bands[bandIndex].Columns[columnName].Hidden = true;
                    // Without the flag the hidden column keeps its entry in the column chooser.
                    if (bExcludeFromColumnChooser)
                        grid.DisplayLayout.Bands[bandIndex].Columns[columnName].ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                }
            }
            catch (Exception e)
            {
                Logger.append("\tMessage: " + e.Message, Logger.ERROR);
                Logger.append("\tSource: " + e.Source, Logger.ERROR);
                Logger.append("\tStackTrace: " + e.StackTrace, Logger.ERROR);
            }
        }

        /// <summary>
        /// Hides every listed member of band 0 except the one equal to the drop-down's
        /// DisplayMember, so only that column stays visible; names not present are skipped.
        /// </summary>
        public static void UDDGridHideColumnsExceptDisplayMember(UltraDropDown uDDGrid, List<String> lstAllObjectMembers)
        {
            foreach (String prop in lstAllObjectMembers)
                if (uDDGrid.DisplayMember != prop)
                    UDDGridHideColumn(uDDGrid, prop);
        }

        public static void UDDGridHideColumn(UltraDropDown uDDGrid, String columnName)
        {
            UDDGridHideColumn(uDDGrid, 0, columnName);
        }

        /// <summary>
        /// Unlike GridHideColumn there is no try/catch here, so exceptions reach the caller.
        /// </summary>
        public static void UDDGridHideColumn(UltraDropDown uDDGrid, int bandIndex, String columnName)
        {
            if (uDDGrid.DisplayLayout.Bands[bandIndex].Columns.Exists(columnName))
            {
                uDDGrid.DisplayLayout.Bands[bandIndex].Columns[columnName].Hidden = true;
            }
        }

        public static void UDDGridSetWidth(UltraDropDown uDDGrid, String columnName, int width)
        {
            UDDGridSetWidth(uDDGrid, 0, columnName, width);
        }

        /// <summary>
        /// Does nothing when the column is absent.
        /// </summary>
        public static void UDDGridSetWidth(UltraDropDown uDDGrid, int bandIndex, String columnName, int width)
        {
            if (uDDGrid.DisplayLayout.Bands[bandIndex].Columns.Exists(columnName))
            {
                uDDGrid.DisplayLayout.Bands[bandIndex].Columns[columnName].Width = width;
            }
        }

        public static void GridSetColPosition(UltraGrid uGrdAgreements, String columnName, int positionIndex)
        {
            GridSetColPosition(uGrdAgreements, 0, columnName, positionIndex);
        }

        /// <summary>
        /// Missing columns are ignored; the shorter overload uses band 0.
        /// </summary>
        public static void GridSetColPosition(UltraGrid uGrdAgreements, int bandIndex, String columnName, int positionIndex)
        {
            if (uGrdAgreements.DisplayLayout.Bands[bandIndex].Columns.Exists(columnName))
            {
                uGrdAgreements.DisplayLayout.Bands[bandIndex].Columns[columnName].Header.SetVisiblePosition(positionIndex, false);
            }
        }
        #endregion

        #region Traduzir
        /// <summary>
        /// Band 0, with the grid's Name as translation prefix.
        /// </summary>
        public static void GridTranslate(UltraGrid myGrd)
        {
            GridTranslate(myGrd, 0);
        }
        /// <summary>
        /// Traduz as colunas do grid
        /// Nota: é preciso ter no Ficheiro Resource as keys da forma "prefixKey"_"columnKey"
        /// </summary>
        /// <param name="myGrd"></param>
        /// <param name="prefixKey"></param>
        public static void GridTranslate(UltraGrid myGrd, String prefixKey)
        {
            GridTranslate(myGrd, prefixKey, 0);
        }

        /// <summary>
        /// The grid's Name serves as the translation prefix.
        /// </summary>
        public static void GridTranslate(UltraGrid myGrd, int bandIndex)
        {
            GridTranslate(myGrd, myGrd.Name, bandIndex);
        }
        /// <summary>
        /// Loops over the columns of the band behind myGrd.Rows and writes each caption into the
        /// column with the same key in band bandIndex. Each caption comes from
        /// DBColumnTranslateWithPrefix(prefixKey, column key). For bandIndex 0 both point at band
        /// 0.
        /// </summary>
        public static void GridTranslate(UltraGrid myGrd, String prefixKey, int bandIndex)
        {
            foreach (UltraGridColumn column in myGrd.Rows.Band.Columns)
            {
                myGrd.DisplayLayout.Bands[bandIndex].Columns[column.Key].Header.
                    Caption = OBROTRA.Util.DBUtils.DBColumnTranslateWithPrefix(prefixKey, column.Key);
            }
        }
        #endregion

        #region coluna c/default h align
        /// <summary>
        /// Right-aligns cells of Int32, Decimal and DateTime columns in the band behind myGrd.Rows.
        /// Matching is by type Name, so Int64 or Double columns keep their alignment.
        /// </summary>
        public static void GridCellDefaultHAlign(UltraGrid myGrd)
        {
            foreach (UltraGridColumn column in myGrd.Rows.Band.Columns)
            {
                if (column.DataType.Name.Equals("Int32") || column.DataType.Name.Equals("Decimal") || column.DataType.Name.Equals("DateTime"))
                {
                    column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                }
            }
        }
        #endregion

        public static void GridSetWidth(UltraGrid uGrdLista, String columnName, int width)
        {
            GridSetWidth(uGrdLista, 0, columnName, width);
        }

        /// <summary>
        /// Ignores a missing column.
        /// </summary>
        public static void GridSetWidth(UltraGrid uGrdLista, int bandIndex, String columnName, int width)
        {
            if (uGrdLista.DisplayLayout.Bands[bandIndex].Columns.Exists(columnName))
            {
                uGrdLista.DisplayLayout.Bands[bandIndex].Columns[columnName].Width = width;
            }
        }

        /// <summary>
        /// Wraps the one name in a list and uses band 0 with AllowUpdate set.
        /// </summary>
        public static void GridSetColumnsReadOnly(UltraGrid uGrdLista, String excludeColumnName)
        {
            List<String> lstExcludeColumnNames = new List<String>();
            lstExcludeColumnNames.Add(excludeColumnName);
            GridSetColumnsReadOnly(uGrdLista, 0, lstExcludeColumnNames, true);
        }

        public static void GridSetColumnsReadOnly(UltraGrid uGrdLista, List<String> lstExcludeColumnNames)
        {
            GridSetColumnsReadOnly(uGrdLista, 0, lstExcludeColumnNames, true);
        }
        /// <summary>
        /// Wrinting to a cell in a recordset is enabled when the cell is editable although is not readonly
        /// We have to exclude from editable all the columns we dont want editable
        /// after this we don't need to have the col.CellActivation - Infragistics.Win.UltraWinGrid.Activation.AllowEdit 
        /// </summary>
        /// <param name="uGrdLista"></param>
        /// <param name="bandIndex"></param>
        /// <param name="lstExcludeColumnNames"></param>
        public static void GridSetColumnsReadOnly(UltraGrid uGrdLista, int bandIndex, List<String> lstExcludeColumnNames, bool bSetGridAllowUpdate)
        {
            // Every column not in the exclude list becomes NoEdit, and excluded columns keep
            // whatever CellActivation they had. List.Contains compares case-sensitively, so
            // "Valor" does not exclude "valor".
            foreach (Infragistics.Win.UltraWinGrid.UltraGridColumn col in uGrdLista.DisplayLayout.Bands[bandIndex].Columns)
            {
                if (!lstExcludeColumnNames.Contains(col.Key))
                {
                    col.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
                }
            }
            // Sets AllowUpdate to True on the grid-wide Override, so editing is allowed at grid
            // level while the locked columns refuse it.
            if (bSetGridAllowUpdate)
                uGrdLista.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
        }
        #region controls values

        /// <summary>
        /// Devolve o id do user a partir de uma combobox (usado nos combos das Participacoes)
        /// </summary>
        /// <param name="Value"></param>
        /// <returns>Devolve o id do user ou -1</returns>
        public static int GetIDFromCombo(Object Value)
        {
            // Only a boxed int passes; a long, a string such as "5" or DBNull gives -1.
            if (Value != null && Value is int)
                return (int)Value;
            return -1;
        }

        /// <summary>
        /// Utilizada para obter os valores das caixas de texto das moedas
        /// usada já com alguns controlos de seguranca.
        /// </summary>
        /// <param name="value">valor que pode ser null</param>
        /// <returns>valor decimal correspondente ao valor decimal</returns>
        public static decimal GetControlDecimalValue(Object Value)
        {
            // A boxed int or double is not decimal and yields 0, the same as null.
            if (Value != null && Value is decimal)
                return (decimal)Value;
            return 0;
        }

        /// <summary>
        /// Returns null for any non-string, including DBNull.
        /// </summary>
        public static String GetControlStringValue(Object Value)
        {
            if (Value != null && Value is String)
                return (String)Value;
            return null;
        }

        /// <summary>
        /// DateTime.MinValue marks "no date", which SetUltraDateTimeEditorDate treats as empty.
        /// </summary>
        public static DateTime getControlDate(Object Value)
        {
            if (Value != null && Value is DateTime)
                return (DateTime)Value;
            return DateTime.MinValue;
        }

        /// <summary>
        /// Parses text such as "42" to 42; null, empty or non-numeric text like "4a" gives -1. A
        /// parsed negative like "-3" is returned unchanged.
        /// </summary>
        public static int GetIDFromCtrlSearch(String Value)
        {
            int iResult;
            if (Value != null && Value != string.Empty && Int32.TryParse(Value, out iResult))
                return iResult;
            return -1;
        }

        /// <summary>
        /// -1 is returned for anything but a boxed int, so it cannot be told apart from a real
        /// value of -1.
        /// </summary>
        public static int GetControlIntValue(Object Value)
        {
            if (Value != null && Value is int)
                return (int)Value;
            return -1;
        }
        #endregion

        /// <summary>
        /// Obtem o id qdo o datasource de um comboeditor é passado como DataView ou como DataTable
        /// </summary>
        /// <param name="myCombo"></param>
        /// <param name="filterColumn"></param>
        /// <param name="getColumn"></param>
        /// <returns></returns>
        public static int GetIDUserFromCombo(UltraComboEditor myCombo, String filterColumn, String getColumn)
        {
            // Finds rows of the underlying table whose filterColumn equals the combo's int Value.
            // It returns getColumn from the first match when that is an int above 0; every other
            // case gives -1. A DataTable source is read through its DefaultView.
            if (myCombo.DataSource != null)
            {
                DataView dvMyCombo = null;
                if (myCombo.DataSource is DataTable)
                    dvMyCombo = ((DataTable)myCombo.DataSource).DefaultView;
                else
                    dvMyCombo = (DataView)myCombo.DataSource;
                // Select runs on dvMyCombo.Table, so the view's own RowFilter and sort do not
                // apply.
                if (dvMyCombo != null && dvMyCombo.Table.Columns.Contains(filterColumn))
                {
                    if (myCombo.Value != null && myCombo.Value is int && (int)myCombo.Value != -1)
                    {
                        // The filter is built as text, e.g. filterColumn "UserID" and Value 7 give
                        // "UserID = 7".
                        DataRow[] rowToGet = dvMyCombo.Table.Select("" + filterColumn + " = " + myCombo.Value.ToString() + "");
                        if (rowToGet[0][getColumn] != null && rowToGet[0][getColumn] is int && (int)rowToGet[0][getColumn] > 0)
                            return (int)rowToGet[0][getColumn];
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Obtem o id a partir do texto visivel no combo - apenas o 1º
        /// </summary>
        /// <param name="myCombo"></param>
        /// <param name="filterColumn"></param>
        /// <param name="getColumn"></param>
        /// <returns></returns>
        public static int GetIDFromComboByText(UltraComboEditor myCombo, String filterColumn, String getColumn, String text)
        {
            // Expects a DataView source. The text is quoted with its single quotes doubled, so
            // filterColumn "Name" and text "O'Neil" give "Name = 'O''Neil'", and null text
            // searches for ''. Only the first matching row counts; a non-int getColumn gives -1.
            DataView dvMyCombo = (DataView)myCombo.DataSource;
            DataRow[] rowToGet = dvMyCombo.Table.Select("" + filterColumn + " = '" + (text ?? string.Empty).Replace("'", "''") + "'");
            if (rowToGet.Length > 0 && rowToGet[0][getColumn] != null && rowToGet[0][getColumn] is int)
                return (int)rowToGet[0][getColumn];
            return -1;
        }

        /// <summary>
        /// True only for a boxed int above 0; 0, negatives, null and other types give false.
        /// </summary>
        public static bool IsValueIntNNGTZero(Object value)
        {
            if (value != null && value is int && (int)value > 0)
                return true;
            return false;
        }

        /// <summary>
        /// True only for a boxed decimal above 0; a boxed int such as 5 gives false.
        /// </summary>
        public static bool IsValueDecimalNNGTZero(Object value)
        {
            if (value != null && value is decimal && (decimal)value > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Compares each DataValue through its text form, so a DataValue of 7 or "7" both match
        /// value 7; the first match returns true.
        /// </summary>
        public static bool IsItemInListItems(ValueListItemsCollection myListItems, int value)
        {
            int itemValue;
            foreach (ValueListItem dval in myListItems.All)
                if (Int32.TryParse(dval.DataValue.ToString(), out itemValue) && itemValue == value)
                    return true;
            return false;
        }

        /// <summary>
        /// Set int value to combo
        /// </summary>
        /// <param name="uCbo"></param>
        /// <param name="value">value>0 => set the value ; otherwise clear the combo</param>
        public static void SetUltraComboEditorInt(UltraComboEditor uCbo, int value)
        {
            // 0 and negatives clear the combo, so the -1 fallback of the getters above maps back
            // to an empty combo.
            if (value > 0)
                uCbo.Value = value;
            else
                uCbo.Clear();
        }

        /// <summary>
        /// Set string value to text editor
        /// </summary>
        /// <param name="uTxt"></param>
        /// <param name="value">value not null or empty => set the value ; otherwise clear the text editor</param>
        public static void SetUltraTextEditorString(UltraTextEditor uTxt, String value)
        {
            if (value != null && !value.Equals(string.Empty))
                uTxt.Value = value;
            else
                uTxt.Clear();
        }

        /// <summary>
        /// Set date to UltraDateTimeEditor
        /// </summary>
        /// <param name="uDte"></param>
        /// <param name="value">if(value != null && value != DateTime.MinValue)=> set the value ; otherwise clear the UltraDateTimeEditor</param>
        public static void SetUltraDateTimeEditorDate(UltraDateTimeEditor uDte, DateTime? value)
        {
            // DateTime.MinValue, as returned by getControlDate, is treated like null and clears
            // the editor.
            if (value != null && value != DateTime.MinValue)
                uDte.Value = value;
            else
                uDte.Value = null;
        }

        /// <summary>
        /// Set uLbl text
        /// </summary>
        /// <param name="uLbl"></param>
        /// <param name="value">if value not null or empty => set the value ; otherwise clear the text</param>
        public static void SetUltraLabelString(UltraLabel uLbl, String value)
        {
            if (value != null && !value.Equals(string.Empty))
                uLbl.Text = value;
            else
                uLbl.Text = string.Empty;
        }

        /// <summary>
        /// Copies the Tab key action mappings to the Enter key
        /// </summary>
        /// <param name="Grid"></param>
        public static void MakeEnterActLikeTab(Infragistics.Win.UltraWinGrid.UltraGrid Grid)
        {
            // Each Tab mapping gets a copy bound to Enter with the same action, states and special
            // keys. A mapping that requires Shift with Tab therefore yields one requiring Shift
            // with Enter.
            foreach (Infragistics.Win.UltraWinGrid.GridKeyActionMapping action in Grid.KeyActionMappings)
            {
                if (action.KeyCode == Keys.Tab)
                {
                    Infragistics.Win.UltraWinGrid.GridKeyActionMapping kam =
                        new Infragistics.Win.UltraWinGrid.GridKeyActionMapping
                            (Keys.Enter,
                            action.ActionCode,
                            action.StateDisallowed,
                            action.StateRequired,
                            action.SpecialKeysDisallowed,
                            action.SpecialKeysRequired);
                    Grid.KeyActionMappings.Add(kam);
                }
            }
        }
    
    }
}
