/*
 * Part of the main wizard form that localises the Infragistics grid's built-in texts and keeps the
 * inventory grid's count columns consistent while the user edits them. UltraWinControlsTranslate
 * copies translated strings from ResourcesManager into the grid's resource customizer. The
 * AfterCellUpdate handler links three columns: ticking "Seleccionar" recomputes "Acerto" from
 * "Existente" and "ClosingStockQuantity", unticking zeroes both, and typing in "Existente"
 * recomputes "Acerto" and ticks the row. The shared ColumnStartAction field and btnUnSelect.Tag
 * tell the "Existente" branch when it must not re-tick a row. KeyUp makes Enter move down one row
 * in the same column and reopen the editor.
 */
using System;
using System.Data;
using System.Text;
using Infragistics.Excel;
using System.Windows.Forms;
using System.Data.OleDb;

using OBROTRA.Windows.Forms;
using OBROTRA.Util;
using OBROTRA.BusinessComponents;
using OBROTRA.ExceptionHandling;
using Microsoft.Win32;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using OBROTRA.BusinessEntities;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace OBROTRA.SAFTPT.Forms
{
    public partial class frmMain : FormWizardBase
    {
        /// <summary>
        /// Each grid text key is looked up in ResourcesManager under the same key name, so the
        /// resource store must hold an entry for every key listed here.
        /// </summary>
        private void UltraWinControlsTranslate()
        {
            ResourcesManager rm = ResourcesManager.Instance;

            #region Translate Infragistics.Win.UltraWinGrid.UltraGrid
            // The customizer comes from the static Resources class of the UltraWinGrid assembly,
            // not from a grid instance, so the overrides are not tied to grdInventory alone.
            Infragistics.Shared.ResourceCustomizer rc = Infragistics.Win.UltraWinGrid.Resources.Customizer;
            rc.SetCustomizedString("GroupByBoxDefaultPrompt", rm.GetString("GroupByBoxDefaultPrompt"));
            rc.SetCustomizedString("ColumnChooserButtonToolTip", rm.GetString("ColumnChooserButtonToolTip"));
            rc.SetCustomizedString("ColumnChooserDialogCaption", rm.GetString("ColumnChooserDialogCaption"));
            rc.SetCustomizedString("RowFilterDropDownCustomItem", rm.GetString("RowFilterDropDownCustomItem"));
            rc.SetCustomizedString("RowFilterDropDownBlanksItem", rm.GetString("RowFilterDropDownBlanksItem"));
            rc.SetCustomizedString("RowFilterDropDownNonBlanksItem", rm.GetString("RowFilterDropDownNonBlanksItem"));
            rc.SetCustomizedString("FilterClearButtonToolTip_FilterCell", rm.GetString("FilterClearButtonToolTip_FilterCell"));
            rc.SetCustomizedString("FilterClearButtonToolTip_RowSelector", rm.GetString("FilterClearButtonToolTip_RowSelector"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_Contains", rm.GetString("RowFilterDropDown_Operator_Contains"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_Contains", rm.GetString("RowFilterDropDown_Operator_Contains"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_DoesNotContain", rm.GetString("RowFilterDropDown_Operator_DoesNotContain"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_DoesNotEndWith", rm.GetString("RowFilterDropDown_Operator_DoesNotEndWith"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_DoesNotMatch", rm.GetString("RowFilterDropDown_Operator_DoesNotMatch"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_DoesNotStartWith", rm.GetString("RowFilterDropDown_Operator_DoesNotStartWith"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_EndsWith", rm.GetString("RowFilterDropDown_Operator_EndsWith"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_Equals", rm.GetString("RowFilterDropDown_Operator_Equals"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_GreaterThan", rm.GetString("RowFilterDropDown_Operator_GreaterThan"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_GreaterThanOrEqualTo", rm.GetString("RowFilterDropDown_Operator_GreaterThanOrEqualTo"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_LessThan", rm.GetString("RowFilterDropDown_Operator_LessThan"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_LessThanOrEqualTo", rm.GetString("RowFilterDropDown_Operator_LessThanOrEqualTo"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_Like", rm.GetString("RowFilterDropDown_Operator_Like"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_Match", rm.GetString("RowFilterDropDown_Operator_Match"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_NotEquals", rm.GetString("RowFilterDropDown_Operator_NotEquals"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_NotLike", rm.GetString("RowFilterDropDown_Operator_NotLike"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_StartsWith", rm.GetString("RowFilterDropDown_Operator_StartsWith"));
            rc.SetCustomizedString("RowFilterDropDownAllItem", rm.GetString("RowFilterDropDownAllItem"));
            rc.SetCustomizedString("RowFilterDropDownBlanksItem", rm.GetString("RowFilterDropDownBlanksItem"));
            rc.SetCustomizedString("RowFilterDropDownCustomItem", rm.GetString("RowFilterDropDownCustomItem"));
            rc.SetCustomizedString("RowFilterDropDownEquals", rm.GetString("RowFilterDropDownEquals"));
            rc.SetCustomizedString("RowFilterDropDownGreaterThan", rm.GetString("RowFilterDropDownGreaterThan"));
            rc.SetCustomizedString("RowFilterDropDownGreaterThanOrEqualTo", rm.GetString("RowFilterDropDownGreaterThanOrEqualTo"));
            rc.SetCustomizedString("RowFilterDropDownLessThan", rm.GetString("RowFilterDropDownLessThan"));
            rc.SetCustomizedString("RowFilterDropDownLessThanOrEqualTo", rm.GetString("RowFilterDropDownLessThanOrEqualTo"));
            rc.SetCustomizedString("RowFilterDropDownLike", rm.GetString("RowFilterDropDownLike"));
            rc.SetCustomizedString("RowFilterDropDownMatch", rm.GetString("RowFilterDropDownMatch"));
            rc.SetCustomizedString("RowFilterDropDownNonBlanksItem", rm.GetString("RowFilterDropDownNonBlanksItem"));
            rc.SetCustomizedString("RowFilterDropDownNotEquals", rm.GetString("RowFilterDropDownNotEquals"));
            rc.SetCustomizedString("RowFilterDialogTitlePrefix", rm.GetString("RowFilterDialogTitlePrefix"));
            rc.SetCustomizedString("RowFilterDialogBlanksItem", rm.GetString("RowFilterDialogBlanksItem"));
            rc.SetCustomizedString("RowFilterDialogDBNullItem", rm.GetString("RowFilterDialogDBNullItem"));
            rc.SetCustomizedString("RowFilterDialogEmptyTextItem", rm.GetString("RowFilterDialogEmptyTextItem"));
            rc.SetCustomizedString("RowFilterDialogOperandHeaderCaption", rm.GetString("RowFilterDialogOperandHeaderCaption"));
            rc.SetCustomizedString("RowFilterDialogOperatorHeaderCaption", rm.GetString("RowFilterDialogOperatorHeaderCaption"));
            rc.SetCustomizedString("FilterDialogAddConditionButtonText", rm.GetString("FilterDialogAddConditionButtonText"));
            rc.SetCustomizedString("FilterDialogAndRadio_AccessibleDescription", rm.GetString("FilterDialogAndRadio_AccessibleDescription"));
            rc.SetCustomizedString("FilterDialogDeleteButtonText", rm.GetString("FilterDialogDeleteButtonText"));
            rc.SetCustomizedString("FilterDialogOkButtonNoFiltersText", rm.GetString("FilterDialogOkButtonNoFiltersText"));
            rc.SetCustomizedString("FilterDialogOkButtonText", rm.GetString("FilterDialogOkButtonText"));
            rc.SetCustomizedString("FilterDialogOrRadio_AccessibleDescription", rm.GetString("FilterDialogOrRadio_AccessibleDescription"));
            rc.SetCustomizedString("FilterDialogOrRadioText", rm.GetString("FilterDialogOrRadioText"));
            rc.SetCustomizedString("FilterDialogTitle", rm.GetString("FilterDialogTitle"));
            rc.SetCustomizedString("FilterDialogApplyLabelText", rm.GetString("FilterDialogApplyLabelText"));
            rc.SetCustomizedString("FilterDialogAllComboItem", rm.GetString("FilterDialogAllComboItem"));
            rc.SetCustomizedString("FilterDialogAnyComboItem", rm.GetString("FilterDialogAnyComboItem"));
            rc.SetCustomizedString("FilterDialogConditionAddButtonText", rm.GetString("FilterDialogConditionAddButtonText"));
            rc.SetCustomizedString("FilterDialogConditionDeleteButtonText", rm.GetString("FilterDialogConditionDeleteButtonText"));
            rc.SetCustomizedString("SummaryFooterCaption_RootRows", rm.GetString("SummaryFooterCaption_RootRows"));
            rc.SetCustomizedString("GroupByBoxDefaultPromptSingleBandCardView", rm.GetString("GroupByBoxDefaultPromptSingleBandCardView"));
            rc.SetCustomizedString("DeleteMultipleRowsPrompt", rm.GetString("DeleteMultipleRowsPrompt"));
            rc.SetCustomizedString("DeleteRowsMessageTitle", rm.GetString("DeleteRowsMessageTitle"));
            rc.SetCustomizedString("DataErrorCellUpdateUnableToUpdateValue", rm.GetString("DataErrorCellUpdateUnableToUpdateValue"));
            rc.SetCustomizedString("ErrMSgEditorValNotValid", rm.GetString("ErrMSgEditorValNotValid"));
            rc.SetCustomizedString("DeleteSingleRowPrompt", rm.GetString("DeleteSingleRowPrompt"));
            rc.SetCustomizedString("DataErrorMessageTitle", rm.GetString("DataErrorMessageTitle"));
            #endregion Translate Infragistics.Win.UltraWinGrid.UltraGrid
        }

        #region grdInventory
        /// <summary>
        /// Returns at once when the grid has no active cell; for an "Existente" cell the switch
        /// takes no action, so every update goes ahead unchanged.
        /// </summary>
        private void grdInventory_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            if (grdInventory.ActiveCell == null)
                return;

            switch (((Infragistics.Shared.KeyedSubObjectBase)e.Cell.Column).Key)
            {
                case "Existente":
                    break;
            }
        }

        private void grdInventory_AfterCellUpdate(object sender, CellEventArgs e)
        {
            // Edits made while no cell is active are ignored, so value changes made that way never
            // trigger the recalculation below.
            if (grdInventory.ActiveCell == null)
                return;
            // Skips rows that are not data rows and rows whose "Acerto" cell is hidden; only
            // visible adjustment rows get recalculated.
            if (e.Cell == null || !e.Cell.Row.IsDataRow ||
                e.Cell.Row.Cells["Acerto"].Hidden)
                return;

            // Parsing errors, such as a "Seleccionar" value Boolean.Parse rejects or an empty
            // "ClosingStockQuantity", are caught here and published rather than thrown out of the
            // grid event.
            try
            {
                switch (((Infragistics.Shared.KeyedSubObjectBase)e.Cell.Column).Key)
                {
                    case "Seleccionar":
                        {
                            // The checkbox value is read through ToString and Boolean.Parse, so a
                            // null value counts as unticked and takes the reset branch.
                            if (e.Cell.Value != null && Boolean.Parse(e.Cell.Value.ToString()))
                            {
                                // Acerto is the counted quantity minus the stock quantity: with
                                // Existente 12 and ClosingStockQuantity 15 it becomes -3; with no
                                // count entered it becomes 0.
                                if (e.Cell.Row.Cells["Existente"].Value != null && e.Cell.Row.Cells["Existente"].Value != DBNull.Value)
                                    e.Cell.Row.Cells["Acerto"].Value = decimal.Parse(e.Cell.Row.Cells["Existente"].Value.ToString()) - decimal.Parse(e.Cell.Row.Cells["ClosingStockQuantity"].Value.ToString());
                                else
                                    e.Cell.Row.Cells["Acerto"].Value = 0;
                            }
                            else
                            {
                                // ColumnStartAction is set before Existente is cleared and reset
                                // straight after, so if the assignment below re-enters this
                                // handler, the "Existente" branch sees the reset in progress and
                                // does not tick the row again.
                                ColumnStartAction = "Seleccionar";
                                e.Cell.Row.Cells["Existente"].Value = 0;
                                e.Cell.Row.Cells["Acerto"].Value = 0;
                                ColumnStartAction = string.Empty;
                            }
                        } break;
                    // Runs when the user types a counted quantity; it recomputes the adjustment
                    // and then ticks the row so the entry counts as selected.
                    case "Existente":
                        {
                            // Same formula as the "Seleccionar" branch: Existente 20 against
                            // ClosingStockQuantity 15 gives Acerto 5, and a cleared count gives 0.
                            if (e.Cell.Value != null && e.Cell.Value != DBNull.Value)
                                e.Cell.Row.Cells["Acerto"].Value = decimal.Parse(e.Cell.Value.ToString()) - decimal.Parse(e.Cell.Row.Cells["ClosingStockQuantity"].Value.ToString());
                            else
                                e.Cell.Row.Cells["Acerto"].Value = 0;

                            // The row is ticked only when btnUnSelect.Tag is not "TRUE", no
                            // unticking reset is under way, and the row is not ticked already, so
                            // bulk unselection and the reset above cannot re-select rows.
                            if (Converter.ToStr(btnUnSelect.Tag) != "TRUE" && ColumnStartAction != "Seleccionar" &&
                                !Boolean.Parse(e.Cell.Row.Cells["Seleccionar"].Value.ToString()))
                                e.Cell.Row.Cells["Seleccionar"].Value = true;
                        } break;
                }
            }
            catch (Exception ex)
            {
                // The published message says, in Portuguese, that an error occurred while updating
                // values in the list.
                ExceptionManager.Publish("Ocorreu um erro ao actualizar valores na listagem.", ex);
            }
        }

        /// <summary>
        /// Enter commits the current cell and continues editing in the same column of the next row,
        /// like moving down a spreadsheet column.
        /// </summary>
        private void grdInventory_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // The cell is kept before the actions below change the active cell, because its
                // column picks the cell to open on the next row.
                UltraGridCell activecell = grdInventory.ActiveCell;
                if (activecell == null)
                    return;

                // Leaving edit mode first commits the typed value, which raises the cell update
                // events above before the row changes; the false arguments mean neither Shift nor
                // Control is treated as held.
                grdInventory.PerformAction(UltraGridAction.ExitEditMode, false, false);
                grdInventory.PerformAction(UltraGridAction.NextRow, false, false);

                // When no row is active after the move, the handler stops here and the grid stays
                // out of edit mode.
                if (grdInventory.ActiveRow == null)
                    return;

                grdInventory.ActiveCell = grdInventory.ActiveRow.Cells[activecell.Column];

                // The key is marked handled and suppressed so the grid does not process this Enter
                // a second time.
                e.SuppressKeyPress = true;
                e.Handled = true;

                // Reopens the editor on the same column of the new row so the next value can be
                // typed straight away.
                grdInventory.PerformAction(UltraGridAction.EnterEditMode, false, false);
            }
        }
        #endregion grdInventory


        /// <summary> 
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose call, not during
            // finalisation; the base class is disposed in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
