using DevExpress.XtraEditors;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;

namespace OBROTRA.UserProcess
{
    /// <summary>
    /// Static helpers that give GridLookUpEdit controls a common look and the same contains-style
    /// search.
    /// </summary>
    public class DevExpressCustomControl
    {
        /// <summary>
        /// Definição do componente do grid
        /// </summary>
        public static void GridLookUpEditFormat(GridLookUpEdit grid, int popupHeight)
        {
            DevExpressCustomControl.GridLookUpEditFormat(grid, popupHeight, false);
        }

        /// <summary>
        /// Definição do componente do grid
        /// </summary>
        public static void GridLookUpEditFormat(GridLookUpEdit grid, int popupHeight, bool bShowColumnHeaders)
        {
            grid.Properties.ValidateOnEnterKey = true;
            grid.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;

            grid.Properties.View.OptionsView.ShowAutoFilterRow = false;

            grid.Properties.View.OptionsView.ShowColumnHeaders = bShowColumnHeaders;

            grid.Properties.View.OptionsView.ShowIndicator = false;
            // The popup width is taken from the editor's width at call time, so call this after
            // the control has been sized.
            grid.Properties.PopupFormMinSize = new Size(grid.Width, popupHeight);
            grid.Properties.PopupFormSize = new Size(grid.Width, popupHeight);
            // Typed text keeps the rows that contain it anywhere, not only at the start.
            grid.Properties.PopupFilterMode = DevExpress.XtraEditors.PopupFilterMode.Contains;
            grid.Properties.AutoComplete = true;
            grid.Properties.ImmediatePopup = true;

            // Column widths are fitted to their content when the popup opens.
            grid.Properties.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFit;
        }

        /// <summary>
        /// Ocultar colunas do grid da resolução com o texto da coluna na linguagem do utilizador
        /// </summary>        
        public static void GridLookUpHideColumns(GridLookUpEdit grid)
        {
            GridLookUpHideColumns(grid, null);
        }

        /// <summary>
        /// Ocultar colunas do grid da resolução com o texto da coluna na linguagem do utilizador e manter visíveis as colunas que 
        /// são passadas na lista com a string da coluna
        /// </summary>        
        public static void GridLookUpHideColumns(GridLookUpEdit grid, List<string> lstColumnsNoToHide)
        {
            // A null list is treated as empty.
            if (lstColumnsNoToHide == null)
            {
                lstColumnsNoToHide = new List<string>();
            }

            // The display member always stays visible even if the caller left it out. It is added
            // to the caller's own list, which this call modifies.
            if (lstColumnsNoToHide.Count == 0 ||
                (lstColumnsNoToHide.Exists(item => item == grid.Properties.DisplayMember) == false))
            {
                lstColumnsNoToHide.Add(grid.Properties.DisplayMember);
            }

            System.Collections.Hashtable hColumnsVisibleAndTranslated = new Hashtable();
            lstColumnsNoToHide.ForEach(item =>
                                       {
                                           // Duplicate names are skipped so that Hashtable.Add
                                           // does not throw.
                                           if (hColumnsVisibleAndTranslated.ContainsKey(item) == false)
                                           {
                                               // The field name doubles as the resource key for the
                                               // column caption.
                                               hColumnsVisibleAndTranslated.Add(item, OBROTRA.Util.DBUtils.GetResourceString(item));
                                           }
                                       });

            GridLookUpHideTranlateColumns(grid, hColumnsVisibleAndTranslated);
        }

        /// <summary>
        /// Ocultar colunas do grid da resolução com o texto da coluna na linguagem do utilizador e manter visíveis as colunas que 
        /// são passadas na lista com a string da coluna e o caption da coluna visivel
        /// </summary>        
        public static void GridLookUpHideTranlateColumns(GridLookUpEdit grid, System.Collections.Hashtable hColumnsVisibleAndTranslated)
        {
            // Columns that are not in the table are hidden, and kept columns get the table value
            // as their caption. Columns that were already hidden are not shown again.
            foreach (DevExpress.XtraGrid.Columns.GridColumn column in grid.Properties.View.Columns)
            {
                if (hColumnsVisibleAndTranslated.ContainsKey(column.FieldName))
                {
                    column.Caption = hColumnsVisibleAndTranslated[column.FieldName].ToString();
                }
                else
                {
                    column.Visible = false;
                }
            }
        }
    }
}
