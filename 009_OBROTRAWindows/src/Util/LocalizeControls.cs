/*
 * Pushes translated strings into an Infragistics ResourceCustomizer so that grid and explorer-bar
 * controls show text in the application's current culture. Localize stores the customizer in the
 * shared static _rc. Depending on the control type, it then calls one of two private methods, and
 * each of those passes a fixed list of keys to SetCustomString. SetCustomString reads the
 * translation for each key from ResourcesManager and writes it into _rc, so Localize must run
 * before either list is applied. When the current culture equals DefaultCulture, the customized
 * strings are cleared instead, and the controls fall back to their built-in texts.
 */
using System.Text;
using System.Globalization;
using Infragistics.Shared;
using OBROTRA.Util;

namespace OBROTRA.Windows.Util
{
    public static class LocalizeControls
    {
        /// <summary>
        /// Culture whose strings are never overridden: matching it makes Localize reset instead of
        /// customize. The field is public and mutable, so reassigning it changes which culture
        /// triggers the reset.
        /// </summary>
        public static CultureInfo DefaultCulture = new CultureInfo("en-US");

        /// <summary>
        /// Values start at 1, so the default value 0 matches no case in Localize and applies
        /// nothing.
        /// </summary>
        public enum EnumLocalizeControlType
        {
            UltraWinGrid=1,
            UltraWinExplorerBar=2
        }

        /// <summary>
        /// Customizer that SetCustomString writes into; each Localize call overwrites it, so it
        /// always refers to the customizer from the most recent call.
        /// </summary>
        private static ResourceCustomizer _rc;

        public static void Localize(Infragistics.Shared.ResourceCustomizer rc, EnumLocalizeControlType enumControlType)
        {
            // Stored before the culture check because the reset branch and both helper methods all
            // work through _rc.
            _rc = rc;

            // Non-default culture: apply translations for the requested control type; an
            // unrecognized type leaves the customizer untouched.
            if (DefaultCulture != OBROTRA.Util.ResourcesManager.CurrentCulture)
            {
                switch (enumControlType)
                {
                    case (EnumLocalizeControlType.UltraWinGrid):
                        LocalizeUltraWinGrid();
                        break;

                    case (EnumLocalizeControlType.UltraWinExplorerBar):
                        LocalizeUltraWinExplorerBar();
                        break;
                }
            }
            else
            {
                // Default culture: clear strings customized earlier, for example after switching
                // back from another culture, so the control shows its own texts again.
                _rc.ResetAllCustomizedStrings();
            }
        }

        /// <summary>
        /// Overrides a single key for the explorer bar.
        /// </summary>
        private static void LocalizeUltraWinExplorerBar()
        {
            SetCustomString("UltraExplorerBarGroupSettings_NavigationPaneCollapsedGroupAreaText_DefaultValue");
        }

        /// <summary>
        /// Overrides the grid's filter, summary and group-by-box strings; because each key is also
        /// the resource lookup name, any key added here needs a resource entry with exactly the
        /// same name.
        /// </summary>
        private static void LocalizeUltraWinGrid()
        {
            SetCustomString("FilterClearButtonToolTip_FilterCell");
            SetCustomString("FilterClearButtonToolTip_RowSelector");
            SetCustomString("FilterDialogAddConditionButtonText");
            SetCustomString("FilterDialogAndRadio_AccessibleDescription");
            SetCustomString("FilterDialogAndRadioText");
            SetCustomString("FilterDialogCancelButtonText");
            SetCustomString("FilterDialogDeleteButton_AccessibleDescription");
            SetCustomString("FilterDialogDeleteButtonText");
            SetCustomString("FilterDialogOkButtonNoFiltersText");
            SetCustomString("FilterDialogOkButtonText");
            SetCustomString("FilterDialogOrRadio_AccessibleDescription");
            SetCustomString("FilterDialogOrRadioText");
            SetCustomString("LDR_ColumnEditorDialog_Cancel");
            SetCustomString("RowFilterDialogBlanksItem");
            SetCustomString("RowFilterDialogDBNullItem");
            SetCustomString("RowFilterDialogEmptyTextItem");
            SetCustomString("RowFilterDialogOperandHeaderCaption");
            SetCustomString("RowFilterDialogOperatorHeaderCaption");
            SetCustomString("RowFilterDialogTitlePrefix");
            SetCustomString("RowFilterDropDown_Operator_Contains");
            SetCustomString("RowFilterDropDown_Operator_DoesNotContain");
            SetCustomString("RowFilterDropDown_Operator_DoesNotEndWith");
            SetCustomString("RowFilterDropDown_Operator_DoesNotMatch");
            SetCustomString("RowFilterDropDown_Operator_DoesNotStartWith");
            SetCustomString("RowFilterDropDown_Operator_EndsWith");
            SetCustomString("RowFilterDropDown_Operator_Like");
            SetCustomString("RowFilterDropDown_Operator_Match");
            SetCustomString("RowFilterDropDown_Operator_NotLike");
            SetCustomString("RowFilterDropDown_Operator_StartsWith");
            SetCustomString("RowFilterDropDownAllItem");
            SetCustomString("RowFilterDropDownBlanksItem");
            SetCustomString("RowFilterDropDownCustomItem");
            SetCustomString("RowFilterDropDownEquals");
            SetCustomString("RowFilterDropDownGreaterThan");
            SetCustomString("RowFilterDropDownGreaterThanOrEqualTo");
            SetCustomString("RowFilterDropDownLessThan");
            SetCustomString("RowFilterDropDownLessThanOrEqualTo");
            SetCustomString("RowFilterDropDownLike");
            SetCustomString("RowFilterDropDownMatch");
            SetCustomString("RowFilterDropDownNonBlanksItem");
            SetCustomString("RowFilterDropDownNotEquals");
            SetCustomString("RowFilterLogicalOperator_And");
            SetCustomString("RowFilterLogicalOperator_Or");
            SetCustomString("RowFilterPatternCaption");
            SetCustomString("RowFilterPatternError");
            SetCustomString("RowFilterRegexErrorCaption");
            SetCustomString("LDR_SelectSummaries");
            SetCustomString("SummaryDialog_Button_Cancel");
            SetCustomString("SummaryDialog_Button_OK");
            SetCustomString("SummaryDialogAverage");
            SetCustomString("SummaryDialogAverage_AccessibleDescription");
            SetCustomString("SummaryDialogCount");
            SetCustomString("SummaryDialogMaximum");
            SetCustomString("SummaryDialogMaximum_AccessibleDescription");
            SetCustomString("SummaryDialogCount_AccessibleDescription");
            SetCustomString("SummaryDialogMinimum");
            SetCustomString("SummaryDialogMinimum_AccessibleDescription");
            SetCustomString("SummaryDialogNone");
            SetCustomString("SummaryDialogNone_AccessibleDescription");
            SetCustomString("SummaryDialogSum");
            SetCustomString("SummaryDialogSum_AccessibleDescription");
            SetCustomString("SummaryFooterCaption_ChildBandNonGroupByRows");
            SetCustomString("SummaryFooterCaption_GroupByChildRows");
            SetCustomString("SummaryFooterCaption_RootRows");
            SetCustomString("SummaryTypeAverage");
            SetCustomString("SummaryTypeCount");
            SetCustomString("SummaryTypeCustom");
            SetCustomString("SummaryTypeMaximum");
            SetCustomString("SummaryTypeMinimum");
            SetCustomString("SummaryTypeSum");
            SetCustomString("SummaryValueInvalidDisplayFormat");
            SetCustomString("GroupByBoxDefaultPrompt");
        }

        /// <summary>
        /// Uses sKey both as the Infragistics string identifier and as the resource name; for
        /// example, "GroupByBoxDefaultPrompt" is looked up under that exact name and the result is
        /// set for that same identifier. Requires _rc to have been set by Localize.
        /// </summary>
        private static void SetCustomString(string sKey)
        {
            _rc.SetCustomizedString(sKey, OBROTRA.Util.ResourcesManager.Instance.GetString(sKey));
        }

    }
}
