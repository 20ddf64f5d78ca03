/*
 * Lets a user search for and pick one record. The search mode decides which fields can be
 * searched, which column is shown and which key column is returned. The display style decides
 * which of three docked panels is shown. A search merges the fixed filter fields with the one
 * typed value and passes them to SearchBusinessRules.Search, then binds the resulting DataView to
 * the result combos. When caching is on, later searches only apply a RowFilter to that same view.
 * A selection in a result combo stores its key in dataBindValueSelected and raises
 * SelectedIndexChanged, with loadingData muting the handlers while data sources are swapped. Set
 * DisplayStyle before SearchMode, since SerchValueSet puts the option labels into the combo that
 * matches the current style.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using OBROTRA.BusinessEntities.Search;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using Infragistics.Win;

namespace OBROTRA.Windows.UserControls
{
    public class ctrlGenericSearch : UserControl
    {
        /// <summary>
        /// The active search context passed to SearchBusinessRules.Search. In SearchEntityGeneric
        /// mode SerchValueSet overwrites it with the concrete entity context chosen in
        /// ucbbTypeEntities, so the SearchMode getter then returns that concrete value.
        /// </summary>
        EnumSearchContext enumSearch;
        /// <summary>
        /// While true, the selection handlers return at once, so rebinding or mirroring an index
        /// does not publish half-updated values or bounce between cboResults and cboDescription.
        /// </summary>
        bool loadingData = false;
        /// <summary>
        /// Fixed filter fields keyed by field name. Each DB search starts from a copy of this
        /// table. FilterAddField ignores a name already present.
        /// </summary>
        Hashtable hFilterFields;
        /// <summary>
        /// Maps each searchable option's label, exactly as shown in the options combo, to its
        /// SearchField. Searches look it up with SelectedItem.ToString(), so a combo item without a
        /// matching key yields a null SearchField.
        /// </summary>
        Hashtable hFields;
        /// <summary>
        /// The last result view. It is the cache when UseCache is true, and it is the shared
        /// DataSource of every result combo, which is why the same index means the same row in each
        /// of them.
        /// </summary>
        DataView dvResults;
        bool bUseCache;
        bool bSelectFirst;
        /// <summary>
        /// When true, each non-empty DB result gets an extra row with display text " " and key -1.
        /// </summary>
        bool bBlankOption;
        string dataBindDisplay;
        string dataBindValue;
        /// <summary>
        /// String form of the selected row's key, exposed as FieldKeyValue. It is "" when nothing
        /// is selected and "-1" for the blank row.
        /// </summary>
        string dataBindValueSelected;
        EnumDisplayStyle myDisplayStyle;
        /// <summary>
        /// Entity-type labels keyed by each entity context's GetHashCode(). SerchValueSet compares
        /// ucbbTypeEntities.Value as text against those same hash codes to find the chosen type.
        /// </summary>
        Hashtable hTypeEntities;
        public bool isReset { get; set; }
        /// <summary>
        /// Backing value for Reload. Null is read as true.
        /// </summary>
        private bool? _reload;

        /// <summary>
        /// When both parent key properties are non-empty, btnSearch_Click adds them as an Equal/Int
        /// filter to that search only.
        /// </summary>
        public string ParentFieldKeyName { get; set; }
        public string ParentFieldKeyValue { get; set; }

        /// <summary>
        /// The getter reports whether the checkbox is visible. The setter narrows cboResults to 52
        /// px so the checkbox fits at its right, or widens it to 72 px and brings the combo forward
        /// when the checkbox is hidden.
        /// </summary>
        public bool SearchBasedOnParentKey
        {
            get { return uChkKeep.Visible; }
            set
            {
                if (value)
                {
                    cboResults.Size = new Size(52, 21);
                    uChkKeep.BringToFront();
                }
                else
                {
                    cboResults.Size = new Size(72, 21);
                    cboResults.BringToFront();
                }
                uChkKeep.Visible = value;
            }
        }

        /// <summary>
        /// Selects the visible panel through ChangeStyle: Basic shows pnlSearch, ExtendedResult
        /// shows pnlCombo and LargePanel shows pnlVerticalSearch.
        /// </summary>
        public enum EnumDisplayStyle
        {
            /// <summary>
            /// Combo search
            /// </summary>
            Basic,
            /// <summary>
            /// Textbox search extended for searches
            /// </summary>
            ExtendedResult,
            /// <summary>
            /// Vertical panel search
            /// </summary>
            LargePanel
        };


        /// <summary>
        /// Child controls must exist before anything else runs, so InitializeComponent comes first.
        /// The rest sets defaults, fills the entity-type table and attaches the checkbox tooltip.
        /// </summary>
        public ctrlGenericSearch()
        {

            InitializeComponent();

            hFilterFields = new Hashtable();
            hFields = new Hashtable();
            dvResults = null;
            bUseCache = false;
            bSelectFirst = true;
            bBlankOption = false;

            // Runs ChangeStyle with the field's default value, Basic (the first enum member), so
            // only pnlSearch starts visible.
            DisplayStyle = myDisplayStyle;

            hTypeEntities = new Hashtable();
          
            ParentFieldKeyName = string.Empty;
            ParentFieldKeyValue = string.Empty;

            // In design mode the constructor stops here, skipping the resource lookups, the entity
            // table and the tooltip.
            if (this.DesignMode == true) { return; }

            // Five entity types are added, each with a localized label and a Portuguese fallback.
            // Hashtable.Add throws on a key already present, so these keys may be added only once
            // per instance.
            hTypeEntities.Add(EnumSearchContext.SearchCustomer.GetHashCode(), DBUtils.GetResourceString(this.GetType().Name + "_EntityCustomer" , "Cliente"));
            hTypeEntities.Add(EnumSearchContext.SearchCourt.GetHashCode(), DBUtils.GetResourceString(this.GetType().Name + "_EntityCourt", "Tribunal"));
            hTypeEntities.Add(EnumSearchContext.SearchContact.GetHashCode(), DBUtils.GetResourceString(this.GetType().Name + "_EntityContact", "Contacto"));
            hTypeEntities.Add(EnumSearchContext.SearchLawyerSolicitSolicitorJurist.GetHashCode(), DBUtils.GetResourceString(this.GetType().Name + "_EntityLawerJuristSolicitor", "Solicitador/Jurista/Advogado"));
            hTypeEntities.Add(EnumSearchContext.SearchOthers.GetHashCode(), DBUtils.GetResourceString(this.GetType().Name + "_EntityOthers", "Restantes"));

            // The entity-type combo is filled only if SearchMode already equals
            // SearchEntityGeneric at construction time.
            if (SearchMode == EnumSearchContext.SearchEntityGeneric)
            {
                #region Fill Entitys
                // A Hashtable has no defined enumeration order, so the combo's item order, and
                // which entry becomes index 0, follows the table's internal order rather than the
                // order of the Add calls.
                System.Collections.IDictionaryEnumerator tipEntities = hTypeEntities.GetEnumerator();

                while (tipEntities.MoveNext())
                {
                    ucbbTypeEntities.Items.Add(tipEntities.Key, tipEntities.Value.ToString());    
                }
                #endregion

                // When SelectionChanged fires, ucbbTypeEntities_SelectionChanged rebuilds the
                // search fields for the chosen entity type.
                ucbbTypeEntities.SelectedIndex = 0;
            }


            //Tool tip
             Infragistics.Win.UltraWinToolTip.UltraToolTipManager utm = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager();

             // Set lbl_HeaderImage on Link Face
             string encodedImage = Infragistics.Win.FormattedLinkLabel.FormattedLinkEditor.EncodeImage(OBROTRA.Windows.Properties.Resources.search1);

             // Display a "formatted" ToolTip.
             Infragistics.Win.UltraWinToolTip.UltraToolTipInfo tooltipInfo = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo();

             // Formatted text lets the tooltip carry a bold title and the search image, encoded
             // inline with FormattedLinkEditor.EncodeImage, beside the body text.
             tooltipInfo.ToolTipTextStyle = Infragistics.Win.ToolTipTextStyle.Formatted;
             tooltipInfo.ToolTipTextFormatted =
                             "<p style='color:Black; font-family:verdana; font-weight:bold; text-smoothing-mode:AntiAlias;'> " + OBROTRA.Util.DBUtils.GetResourceString(this.Name + "_" + this.uChkKeep.Name + "_ToolTipTitleItem", "Pesquisa") + "</p> "
                              + "<p style='color:Black; font-family:verdana; text-smoothing-mode:AntiAlias;'> "
                              + "<img data='" + encodedImage + "' align='left' HSpace='5'/> "
                              + OBROTRA.Util.DBUtils.GetResourceString(this.Name + "_" + this.uChkKeep.Name + "_ToolTipItem", "Utilizar o valor da caixa de texto como filtro na pesquisa.")
                              + "</p>";

             // The tooltip attaches only to uChkKeep. Its title and body resource keys are built
             // from the control's Name plus the checkbox's Name.
             utm.SetUltraToolTip(this.uChkKeep, tooltipInfo);
             utm.DisplayStyle = ToolTipDisplayStyle.Office2007;

            //-------------------------------------
             isSearching = false;
             isReset = false;
             // Case searches show InternalReference by default. SearchInDB reads this value to
             // choose the display column for SearchCase.
             enumSearchCaseShow = EnumSearchCaseShow.ShowInternalReference;

        }


        /// <summary>
        /// Repeats the constructor's entity-table fill. Because Hashtable.Add throws on duplicate
        /// keys, it can only run on a table that does not already hold these five keys.
        /// </summary>
        private void FillucbbTypeEntities()
        {
            hTypeEntities.Add(EnumSearchContext.SearchCustomer.GetHashCode(), DBUtils.GetResourceString(this.GetType().Name + "_EntityCustomer", "Cliente"));
            hTypeEntities.Add(EnumSearchContext.SearchCourt.GetHashCode(), DBUtils.GetResourceString(this.GetType().Name + "_EntityCourt", "Tribunal"));
            hTypeEntities.Add(EnumSearchContext.SearchContact.GetHashCode(), DBUtils.GetResourceString(this.GetType().Name + "_EntityContact", "Contacto"));
            hTypeEntities.Add(EnumSearchContext.SearchLawyerSolicitSolicitorJurist.GetHashCode(), DBUtils.GetResourceString(this.GetType().Name + "_EntityLawerJuristSolicitor", "Solicitador/Jurista/Advogado"));
            hTypeEntities.Add(EnumSearchContext.SearchOthers.GetHashCode(), DBUtils.GetResourceString(this.GetType().Name + "_EntityOthers", "Restantes"));

            if (SearchMode == EnumSearchContext.SearchEntityGeneric)
            {
                #region Fill Entities
                System.Collections.IDictionaryEnumerator tipEntities = hTypeEntities.GetEnumerator();

                while (tipEntities.MoveNext())
                {
                    ucbbTypeEntities.Items.Add(tipEntities.Key, tipEntities.Value.ToString());
                }
                #endregion

                ucbbTypeEntities.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Selects the first search option when there is one. Otherwise it clears the selection, so
        /// searches with no selected option use no typed value.
        /// </summary>
        private void ctrlGenericSearch_Load(object sender, EventArgs e)
        {
            if (cboSearchOptions.Items.Count > 0)
            {
                cboSearchOptions.SelectedIndex = 0;
            }
            else
            {
                cboSearchOptions.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Every assignment, including one with the same value, rebuilds the search fields and
        /// option lists through SerchValueSet.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public EnumSearchContext SearchMode
        {
            get { return enumSearch; }
            set { 
                enumSearch = value;
                SerchValueSet();
            }
        }

        /// <summary>
        /// Rebuilds the search definition for enumSearch. It clears hFields and both option combos,
        /// sets the label, registers each searchable field under its label, adds the same labels to
        /// the option combo that fits DisplayStyle, and sets the display and key columns.
        /// hFilterFields is not cleared, and contexts without a case here leave the previous
        /// display and key columns in place.
        /// </summary>
        public void SerchValueSet()
        {
            if (hFields.Count > 0)
            {
                hFields.Clear();
            }
            if (cboSearchOptions.Items.Count > 0)
            {
                cboSearchOptions.Items.Clear();
            }
            uCboVSSearchOptions.Items.Clear();

            switch (enumSearch)
            {
                case EnumSearchContext.SearchTaskModelFolder:
                    // Changing this label fires lblSearchSource_TextChanged, which copies the text
                    // to the labels of the other two layouts.
                    lblSearchSource.Text = DBUtils.GetResourceString(this.GetType().Name + "_TitleTask","Tarefa:");
                    // The label passed here and the item added to cboSearchOptions come from the
                    // same resource key, which keeps the hFields lookup by SelectedItem text
                    // working. For example, the option "Título" maps to field Title with Like and
                    // NVarChar.
                    AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_TitleOnSearch", "Título"), "Title", true);
                    AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_InternalReference", "Ref. Interna"), "InternalReference", true);
                    cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_TitleOnSearch", "Título"));
                    cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_InternalReference", "Ref. Interna"));
                    dataBindDisplay = "Title";
                    dataBindValue = "IDKSITemplateTask";
                    // The value carries its own quotes and uses the default Equal/Int settings.
                    // btnSearch_Click clears all filters before it searches, so this filter
                    // reaches only searches started through other paths, such as LoadCache,
                    // refreshcboDescription or uBtnVSGoSearch_Click.
                    FilterAddField("IsActive", "'true'");
                    break;
                case EnumSearchContext.SearchDeadLineModelFolder :
                    lblSearchSource.Text = DBUtils.GetResourceString(this.GetType().Name + "_TitleDeadline", "Prazo:");
                    AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_TitleOnSearch", "Título"), "Title", true);
                    cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_TitleOnSearch", "Título"));
                    dataBindDisplay = "Title";
                    dataBindValue = "IDKSITemplateDeadline";
                    FilterAddField("IsActive", "'true'");
                    break;
                case EnumSearchContext.SearchExpenseModelFolder:
                    lblSearchSource.Text = DBUtils.GetResourceString(this.GetType().Name + "_TitleExpense", "Despesa:");
                    AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_TitleOnSearch", "Título"), "Title", true);
                    AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_InternalReference", "Ref. Interna"), "InternalReference", true);
                    cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_TitleOnSearch", "Título"));
                    cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_InternalReference", "Ref. Interna"));
                    dataBindDisplay = "Title";
                    dataBindValue = "IDKSITemplateExpense";
                    FilterAddField("IsActive", "'true'");
                    break;
                case EnumSearchContext.SearchFolder:
                    lblSearchSource.Text = DBUtils.GetResourceString(this.GetType().Name + "_Folder", "Dossier:");
                    AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_InternalReference", "Ref. Interna"), "InternalReference", true);
                    AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_Description", "Descrição"), "Description", true);
                    // A non-string field gets Equal and Int. The typed text is passed through
                    // Converter.StringToInt before use, so "12" filters IDKLFolder = 12.
                    AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_Number", "Número"), "IDKLFolder", false);
                    // hFields gets the same keys in every style. Only the combo that receives the
                    // labels differs: cboSearchOptions for Basic and ExtendedResult,
                    // uCboVSSearchOptions for LargePanel.
                    switch (DisplayStyle)
                    {
                        case EnumDisplayStyle.Basic:
                        case EnumDisplayStyle.ExtendedResult:
                            cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_InternalReference", "Ref. Interna"));
                            cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Description", "Descrição"));
                            cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Number", "Número"));
                            break;
                        case EnumDisplayStyle.LargePanel:
                            uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_InternalReference", "Ref. Interna"));
                            uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Description", "Descrição"));
                            uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Number", "Número"));
                            break;
                    }
                    // Folder rows show InternalReference and return IDKLFolder. These columns also
                    // exist in the table GroupFolder builds.
                    dataBindDisplay = "InternalReference";
                    dataBindValue = "IDKLFolder";
                    break;
                case EnumSearchContext.SearchCustomer: 
                    lblSearchSource.Text = DBUtils.GetResourceString(this.GetType().Name + "_Customer", "Cliente:");

                    AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_Name", "Nome"), "Name", true);
                    AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_Number", "Número"), "IDAttributeCustomer", false);
                    AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_InternalReference", "Ref. Interna"), "InternalReference", true);
                    // IDEntity and IDKLFolder are registered but never added to an options combo.
                    // Since lookups go through the selected option's text, the user cannot pick
                    // them.
                    AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_IDEntity", "Entidade"), "IDEntity", false);
                    AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_IDKLFolder", "Dossier"), "IDKLFolder", false);
                    
                    switch (DisplayStyle)
                    {
                        case EnumDisplayStyle.Basic:
                        case EnumDisplayStyle.ExtendedResult:
                            cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Name", "Nome"));
                            cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Number", "Número"));
                            cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_InternalReference", "Ref. Interna"));
                            break;
                        case EnumDisplayStyle.LargePanel:
                            uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Name", "Nome"));
                            uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Number", "Número"));
                            uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_InternalReference", "Ref. Interna"));
                            break;
                    }
                    // A customer row shows Name and returns IDEntity, not the customer number
                    // registered above.
                    dataBindDisplay = "Name";
                    dataBindValue = "IDEntity";
                    break;
                case EnumSearchContext.SearchCase: 
                    lblSearchSource.Text = DBUtils.GetResourceString(this.GetType().Name + "_Case", "Processo:");

                    AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_InternalReference", "Ref. Interna"), "InternalReference", true);
                    AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_Description", "Descrição"), "Description", true);
                    AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_JudicialCaseNumber", "Nº Processo Judicial"), "JudicialCaseNumber", true);
                    AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_CaseSource", "Processo Origem"), "CaseSource", true);
                    switch (DisplayStyle)
                    {
                        case EnumDisplayStyle.Basic:
                        case EnumDisplayStyle.ExtendedResult:
                            cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_InternalReference", "Ref. Interna"));
                            cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Description", "Descrição"));
                            cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_JudicialCaseNumber", "Nº Processo Judicial"));
                            cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_CaseSource", "Processo Origem"));
                            break;
                        case EnumDisplayStyle.LargePanel:
                            uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_InternalReference", "Ref. Interna"));
                            uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Description", "Descrição"));
                            uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_JudicialCaseNumber", "Nº Processo Judicial"));
                            uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_CaseSource", "Processo Origem"));
                            break;
                    }
                    // Only the case context preselects its first option here. The other contexts
                    // rely on ctrlGenericSearch_Load or the caller.
                    if (cboSearchOptions.Items.Count > 0)
                    {
                        cboSearchOptions.SelectedIndex = 0;
                    }
                    dataBindDisplay = "InternalReference";
                    // Case rows return IDKLCase. The display column may later be switched by
                    // SearchInDB according to enumSearchCaseShow.
                    dataBindValue = "IDKLCase";
                    break;
                // The chosen entity type comes from ucbbTypeEntities.Value, compared as text with
                // each entity context's GetHashCode(). When Value is null, nothing is registered,
                // and the display and key columns keep their previous values.
                case EnumSearchContext.SearchEntityGeneric:

                    #region SearchEntityGeneric
                    if (ucbbTypeEntities.Value == null)
                    { }
                    else
                    { 
                       #region Customer
                            // The branch that matches adds its fields and labels and then replaces
                            // enumSearch with the concrete context. The business search therefore
                            // never receives SearchEntityGeneric itself.
                            if (ucbbTypeEntities.Value.ToString() == EnumSearchContext.SearchCustomer.GetHashCode().ToString())
                            {
                                AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_Name", "Nome"), "Name", true);
                                AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_Number", "Número"), "IDAttributeCustomer", false);
                                AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_InternalReference", "Ref. Interna"), "InternalReference", true);
                                // The IDKLCase field is registered for lookups but not offered in
                                // the options combo, like the unlisted fields of the
                                // SearchCustomer branch.
                                AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_Case", "Processo"), "IDKLCase", false);

                                switch (DisplayStyle)
                                {
                                    case EnumDisplayStyle.Basic:
                                    case EnumDisplayStyle.ExtendedResult:
                                        cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Name", "Nome"));
                                        cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Number", "Número"));
                                        cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_InternalReference", "Ref. Interna"));
                                        break;
                                    case EnumDisplayStyle.LargePanel:
                                        uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Name", "Nome"));
                                        uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Number", "Número"));
                                        uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_InternalReference", "Ref. Interna"));
                                        break;
                                }
                                // From here on, SearchMode reports SearchCustomer. Only
                                // ucbbTypeEntities_SelectionChanged sets the generic mode back.
                                enumSearch = EnumSearchContext.SearchCustomer;
                                dataBindDisplay = "Name";
                                dataBindValue = "IDEntity";
                            }
                            #endregion
                            #region Court
                            else if (ucbbTypeEntities.Value.ToString() == EnumSearchContext.SearchCourt.GetHashCode().ToString())
                            {
                                AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_Name", "Nome"), "Name", true);
                                // The court number column is IDAttributeCourt, while the row key
                                // returned is still IDEntity.
                                AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_Number", "Número"), "IDAttributeCourt", false);
                                AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_Circle", "Unidade Orgânica"), "Circle", true);
                                switch (DisplayStyle)
                                {
                                    case EnumDisplayStyle.Basic:
                                    case EnumDisplayStyle.ExtendedResult:
                                        cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Name", "Nome"));
                                        cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Number", "Número"));
                                        cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Circle", "Unidade Orgânica"));
                                        break;
                                    case EnumDisplayStyle.LargePanel:
                                        uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Name", "Nome"));
                                        uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Number", "Número"));
                                        uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Circle", "Unidade Orgânica"));
                                        break;
                                }
                                // Court searches go to SearchBusinessRules.Search as SearchCourt
                                // from now on.
                                enumSearch = EnumSearchContext.SearchCourt;
                                dataBindDisplay = "Name";
                                dataBindValue = "IDEntity";
                            }
                            #endregion
                            #region Contact
                            else if (ucbbTypeEntities.Value.ToString() == EnumSearchContext.SearchContact.GetHashCode().ToString())
                            {
                                AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_Name", "Nome"), "Name", true);
                                // For contacts the "Número" option searches IDEntity itself, with
                                // Equal and Int.
                                AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_Number", "Número"), "IDEntity", false);
                                AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_CommunicationMail", "E-mail"), "Communication", true);
                                switch (DisplayStyle)
                                {
                                    case EnumDisplayStyle.Basic:
                                    case EnumDisplayStyle.ExtendedResult:
                                        cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Name", "Nome"));
                                        cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Number", "Número"));
                                        cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_CommunicationMail", "E-mail"));
                                        break;
                                    case EnumDisplayStyle.LargePanel:
                                        uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Name", "Nome"));
                                        uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Number", "Número"));
                                        uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_CommunicationMail", "E-mail"));
                                        break;
                                }
                                // Contact searches go to SearchBusinessRules.Search as
                                // SearchContact from now on.
                                enumSearch = EnumSearchContext.SearchContact;
                                dataBindDisplay = "Name";
                                dataBindValue = "IDEntity";
                            }
                            #endregion
                            #region LawyerSolicitSolicitorJurist        
                            else if (ucbbTypeEntities.Value.ToString() == EnumSearchContext.SearchLawyerSolicitSolicitorJurist.GetHashCode().ToString())
                            {
                                AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_Name", "Nome"), "Name", true);
                                // For this entity type the "Número" option searches
                                // IDAttributeJurist, while the row key returned is IDEntity.
                                AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_Number", "Número"), "IDAttributeJurist", false);
                                AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_CommunicationMail", "E-mail"), "Communication", true);
                                switch (DisplayStyle)
                                {
                                    case EnumDisplayStyle.Basic:
                                    case EnumDisplayStyle.ExtendedResult:
                                        cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Name", "Nome"));
                                        cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Number", "Número"));
                                        cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_CommunicationMail", "E-mail"));
                                        break;
                                    case EnumDisplayStyle.LargePanel:
                                        uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Name", "Nome"));
                                        uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Number", "Número"));
                                        uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_CommunicationMail", "E-mail"));
                                        break;
                                }
                                // Searches for this entity type go to SearchBusinessRules.Search
                                // as SearchLawyerSolicitSolicitorJurist from now on.
                                enumSearch = EnumSearchContext.SearchLawyerSolicitSolicitorJurist;
                                dataBindDisplay = "Name";
                                dataBindValue = "IDEntity";
                            }
                            #endregion
                            #region Others        
                            else if (ucbbTypeEntities.Value.ToString() == EnumSearchContext.SearchOthers.GetHashCode().ToString())
                            {
                                AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_Name", "Nome"), "Name", true);
                                // For the remaining entities the "Número" option searches
                                // IDEntity, and the "E-mail" option searches the Communication
                                // column with Like.
                                AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_Number", "Número"), "IDEntity", false);
                                AddSearchField(DBUtils.GetResourceString(this.GetType().Name + "_CommunicationMail", "E-mail"), "Communication", true);
                                switch (DisplayStyle)
                                {
                                    case EnumDisplayStyle.Basic:
                                    case EnumDisplayStyle.ExtendedResult:
                                        cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Name", "Nome"));
                                        cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Number", "Número"));
                                        cboSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_CommunicationMail", "E-mail"));
                                        break;
                                    case EnumDisplayStyle.LargePanel:
                                        uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Name", "Nome"));
                                        uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_Number", "Número"));
                                        uCboVSSearchOptions.Items.Add(DBUtils.GetResourceString(this.GetType().Name + "_CommunicationMail", "E-mail"));
                                        break;
                                }
                                // Searches for the remaining entities go to
                                // SearchBusinessRules.Search as SearchOthers from now on.
                                enumSearch = EnumSearchContext.SearchOthers;
                                dataBindDisplay = "Name";
                                dataBindValue = "IDEntity";
                            }
                            #endregion
                    }
                    #endregion

                break;
            }
                                  
            
        }


        /// <summary>
        /// Shorthand overload: a string field is matched with Like on NVarChar, any other field
        /// with Equal on Int.
        /// </summary>
        private void AddSearchField(string sKey, string fieldName, bool isString)
        {
            if (isString == true)
            {
                AddSearchField(sKey, fieldName, true, EnumFilterComparisionOperator.Like, EnumOBROTRADataType.NVarChar);
            }
            else
            {
                AddSearchField(sKey, fieldName, false, EnumFilterComparisionOperator.Equal, EnumOBROTRADataType.Int);
            }
        }

        /// <summary>
        /// Stores a fresh SearchField with an empty FieldValue. The value is filled in from the
        /// search text at search time. A label already present is overwritten, not duplicated.
        /// </summary>
        private void AddSearchField(string sKey, string fieldName, bool isString, EnumFilterComparisionOperator Operator, EnumOBROTRADataType dataType)
        {
            SearchField sf = new SearchField();
            sf.FieldName = fieldName;
            sf.FieldValue = "";
            sf.IsString= isString;
            sf.Operator = Operator;
            sf.DataType = dataType;
            if (hFields.ContainsKey(sKey))
            {
                hFields[sKey] = sf;
            }
            else
            {
                hFields.Add(sKey, sf);
            }
        }




        /// <summary>
        /// Each of these properties only swaps the field reference. A control assigned here is not
        /// added to Controls and does not get the event handlers wired in InitializeComponent.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public System.Windows.Forms.Button SearchButton
        {
            get { return btnSearch; }
            set { btnSearch = value; }
        }
        [System.ComponentModel.Browsable(true)]
        public System.Windows.Forms.ComboBox SearchOptions
        {
            get { return cboSearchOptions; }
            set { cboSearchOptions = value; }
        }
        [System.ComponentModel.Browsable(true)]
        public System.Windows.Forms.Label SearchLable
        {
            get { return lblSearchSource; }
            set { lblSearchSource = value; }
        }
        [System.ComponentModel.Browsable(true)]
        public System.Windows.Forms.TextBox SearchValue
        {
            get { return txtSearchValue; }
            set { txtSearchValue = value; }
        }
        /// <summary>
        /// SearchResults and CboResults both expose the same cboResults instance.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public System.Windows.Forms.ComboBox SearchResults
        {
            get { return cboResults; }
            set { cboResults = value; }
        }
        [System.ComponentModel.Browsable(true)]
        public System.Windows.Forms.Panel PnlCombo
        {
            get { return pnlCombo; }
            set { pnlCombo = value; }
        }
        [System.ComponentModel.Browsable(true)]
        public System.Windows.Forms.ComboBox CboDescription
        {
            get { return cboDescription; }
            set { cboDescription = value; }
        }
        [System.ComponentModel.Browsable(true)]
        public System.Windows.Forms.Button BtnGoSearch
        {
            get { return btnGoSearch; }
            set { btnGoSearch = value; }
        }
        [System.ComponentModel.Browsable(true)]
        public System.Windows.Forms.Label LblSearchSourceTop
        {
            get { return lblSearchSourceTop; }
            set { lblSearchSourceTop = value; }
        }
        [System.ComponentModel.Browsable(true)]
        public System.Windows.Forms.ComboBox CboResults
        {
            get { return cboResults; }
            set { cboResults = value; }
        }
        [System.ComponentModel.Browsable(true)]
        public Infragistics.Win.Misc.UltraGridBagLayoutManager UltraGridBagLayoutManager1
        {
            get { return ultraGridBagLayoutManager1; }
            set { ultraGridBagLayoutManager1 = value; }
        }
        /// <summary>
        /// The setter applies the panel visibility at once but does not rebuild the option lists.
        /// SerchValueSet must run afterwards, by setting SearchMode, when switching to or from
        /// LargePanel.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public ctrlGenericSearch.EnumDisplayStyle DisplayStyle
        {
            get { return myDisplayStyle; }
            set { myDisplayStyle = value;
                ChangeStyle();
            }
        }
        [System.ComponentModel.Browsable(true)]
        public Infragistics.Win.UltraWinEditors.UltraComboEditor UltraComboEntities
        {
            get { return ucbbTypeEntities; }
            set { ucbbTypeEntities = value; }
        }

        

        /// <summary>
        /// Shows one panel and hides the other two. The panels are docked to the top, so
        /// BringToFront on the shown panel sets its place in the docking order. LargePanel only
        /// toggles visibility.
        /// </summary>
        private void ChangeStyle()
        {
            switch (myDisplayStyle)
            {
                case EnumDisplayStyle.Basic:
                    pnlVerticalSearch.Visible = false;
                    pnlSearch.Visible = true;
                    pnlCombo.Visible = false;
                    pnlSearch.BringToFront();
                    break;
                case EnumDisplayStyle.ExtendedResult:
                    pnlVerticalSearch.Visible = false;
                    pnlSearch.Visible = false;
                    pnlCombo.Visible = true;
                    pnlCombo.BringToFront();
                    break;
                case EnumDisplayStyle.LargePanel:
                    pnlCombo.Visible = false;
                    pnlSearch.Visible = false;
                    pnlVerticalSearch.Visible = true; ;
                    break;
            }
        }

        /// <summary>
        /// The key column of the current mode, for example IDKLFolder for folders or IDEntity for
        /// entities.
        /// </summary>
        public string FieldKeyName
        {
            get { return dataBindValue; }
        }
        /// <summary>
        /// The selected key as text, updated by the selection handlers. It reads "" after an empty
        /// result and "-1" for the blank row.
        /// </summary>
        public string FieldKeyValue
        {
            get { return dataBindValueSelected;
            }
        }
        /// <summary>
        /// When true, the first Search fetches the full set from the DB without the typed value,
        /// and later searches only filter that cached view.
        /// </summary>
        public bool UseCache
        {
            get { return bUseCache; }
            set { bUseCache = value; }
        }
        /// <summary>
        /// When true, a search selects the first row, or the second one when BlankOption is set.
        /// When false, btnSearch_Click shows a "choose" prompt instead.
        /// </summary>
        public bool SelectFirst
        {
            get { return bSelectFirst; }
            set { bSelectFirst = value; }
        }
        /// <summary>
        /// Adds the blank row described at bBlankOption to non-empty DB results.
        /// </summary>
        public bool BlankOption
        {
            get { return bBlankOption; }
            set { bBlankOption = value; }
        }

        /// <summary>
        /// Explicit add and remove accessors keep the subscriber list in this private delegate.
        /// OnSelectedIndexChanged raises it with this control as the sender.
        /// </summary>
        private EventHandler onSelectedIndexChanged;
        public event EventHandler SelectedIndexChanged
        {
            add { onSelectedIndexChanged += value; }
            remove { onSelectedIndexChanged -= value; }
        }
        protected virtual void OnSelectedIndexChanged(System.EventArgs e)
        {
            if (onSelectedIndexChanged != null)
            {
                onSelectedIndexChanged(this, e);
            }
        }
        /// <summary>
        /// Ignored while loadingData is set or Reload is false. It copies the key and then mirrors
        /// the index onto cboDescription under loadingData, so that combo's handler returns early.
        /// The event is raised even when no value is selected, with the key cleared to "".
        /// </summary>
        private void cboResults_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (loadingData == true) { return; }
            if (Reload == false) { return; } 

            if (cboResults.SelectedValue != null)
            {
                dataBindValueSelected = cboResults.SelectedValue.ToString();

                loadingData = true;
                cboDescription.SelectedIndex = cboResults.SelectedIndex;
                loadingData = false;

            } 
            else
            {
                dataBindValueSelected = ""; 
            }           
            OnSelectedIndexChanged(System.EventArgs.Empty);
        }
        /// <summary>
        /// Mirror of cboResults_SelectedIndexChanged for the description combo. Both share
        /// dvResults, so copying the index selects the same row.
        /// </summary>
        private void cboDescription_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (loadingData == true) { return; }
            if (Reload == false) { return; } 

            if (cboDescription.SelectedValue != null)
            {
                dataBindValueSelected = cboDescription.SelectedValue.ToString();
                loadingData = true;
                cboResults.SelectedIndex = cboDescription.SelectedIndex;
                loadingData = false;
            }
            else
            {
                dataBindValueSelected = "";
            }
            OnSelectedIndexChanged(System.EventArgs.Empty);        
        }

        /// <summary>
        /// LargePanel result handler. It honours loadingData but not Reload, so it publishes
        /// selections even when Reload is false.
        /// </summary>
        private void uCboVSSearchResults_SelectionChanged(object sender, EventArgs e)
        {
            if (loadingData == true) { return; }
            if (uCboVSSearchResults.Value != null)
                dataBindValueSelected = uCboVSSearchResults.Value.ToString();
            else
                dataBindValueSelected = "";
            OnSelectedIndexChanged(System.EventArgs.Empty); 
        }


        /// <summary>
        /// The DropDown event is raised when either result combo drops down, when the LargePanel
        /// result editor finishes dropping down, and when Enter is pressed in cboDescription.
        /// </summary>
        private EventHandler onDropDown;
        public event EventHandler DropDown
        {
            add { onDropDown += value; }
            remove { onDropDown -= value; }
        }
        protected virtual void OnDropDown(System.EventArgs e)
        {
            if (onDropDown != null)
            {
                onDropDown(this, e);
            }
        }
        /// <summary>
        /// Passes e on unchanged. When it is called from cboDescription_KeyUp, subscribers receive
        /// null EventArgs.
        /// </summary>
        private void ComboxResult_OnDropDown(object sender, EventArgs e)
        {
            OnDropDown(e);
        }
        
        /// <summary>
        /// Defaults to Equal with a non-string Int value. For example, FilterAddField("IDEntity",
        /// "5") adds an equality filter on IDEntity with the value "5".
        /// </summary>
        public void FilterAddField(string sFieldName, string sFieldValue)
        {
            FilterAddField(sFieldName, sFieldValue, EnumFilterComparisionOperator.Equal, false, EnumOBROTRADataType.Int);
        }
        public void FilterAddField(string sFieldName, string sFieldValue, EnumFilterComparisionOperator Operator)
        {
            FilterAddField(sFieldName, sFieldValue, Operator, false, EnumOBROTRADataType.Int);
        }
        /// <summary>
        /// Only the first value for a name is kept. To change a filter, remove it first with
        /// FilterRemoveField, or clear all filters.
        /// </summary>
        public void FilterAddField(string sFieldName, string sFieldValue, EnumFilterComparisionOperator Operator, bool isString, EnumOBROTRADataType dataType)
        {
            if (!hFilterFields.ContainsKey(sFieldName))
            {
                SearchField sf = new SearchField();
                sf.FieldName = sFieldName;
                sf.FieldValue = sFieldValue;
                sf.Operator = Operator;
                sf.IsString = isString;
                sf.DataType = dataType;
                hFilterFields.Add(sFieldName, sf);
            }
        }
        public void FilterClear()
        {
            hFilterFields.Clear();
        }
        public void FilterRemoveField(string sFieldName)
        {
            hFilterFields.Remove(sFieldName);
        }
        /// <summary>
        /// When sFieldName is present, nothing is removed, other fields included. Only when it is
        /// absent is the whole table cleared.
        /// </summary>
        public void FilterRemoveAllButField(string sFieldName)
        {
            if (hFilterFields.ContainsKey(sFieldName))
            {
                return;
            }
            hFilterFields.Clear();
        }

        #region Search Options

        /// <summary>
        /// True while btnSearch_Click runs. SearchInDB then holds back the empty-selection event so
        /// the click handler can settle the selection itself.
        /// </summary>
        bool isSearching;

        /// <summary>
        /// Clears all filters, so only the parent key filter, if set, applies. It searches, then
        /// clears the filters again so they do not leak into other searches. More than one result
        /// triggers selection: with BlankOption and 4 items (a blank plus 3 rows), index 1 is the
        /// first real row, since the sorted view puts the single-space blank ahead of rows with
        /// ordinary text. When SelectFirst is off, a "choose" prompt is shown instead.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            isSearching = true;
            isReset = true;
            FilterClear();

            if (string.IsNullOrEmpty(ParentFieldKeyName) == false && string.IsNullOrEmpty(ParentFieldKeyValue) == false)
            {
                FilterAddField(ParentFieldKeyName, ParentFieldKeyValue);
            }
            
            Search();
            FilterClear();
            if (cboResults.Items.Count>1)
            {
                if (bSelectFirst == true) 
                {
                    if (bBlankOption == true)
                    {
                        cboResults.SelectedIndex = 1;
                    }
                    else{
                        cboResults.SelectedIndex = 0;
                    }
                }
                else
                {
                    cboResults.Text = DBUtils.GetResourceString("Word_Choose", "Seleccione");
                    cboResults.SelectAll();
                }
            }
            isSearching = false;
        }
        /// <summary>
        /// Enter in the search box runs the same path as the search button, with null sender and
        /// args.
        /// </summary>
        private void txtSearchValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                btnSearch_Click(null,null);
            }
        }

        private void cboResults_KeyUp(object sender, KeyEventArgs e)
        {
        }
        
        /// <summary>
        /// Queries the DB when nothing is cached yet or caching is off. With caching on, it then
        /// filters locally. For example, with UseCache true the first call runs SearchInDB, which
        /// ignores the typed text and loads everything, and FilterCachedData applies the text. A
        /// later call with dvResults already set skips the DB and only filters.
        /// </summary>
        private void Search()
        {
            if ((dvResults == null) || (!bUseCache))
            {
                if (((DisplayStyle == EnumDisplayStyle.Basic) || (DisplayStyle == EnumDisplayStyle.ExtendedResult)))
                {
                    SearchInDB();
                }
                else
                {
                    SearchInDBVS();
                }
            }

            if (bUseCache)
            {
                if (((DisplayStyle == EnumDisplayStyle.Basic) || (DisplayStyle == EnumDisplayStyle.ExtendedResult)))
                {
                    FilterCachedData();
                }
                else
                {
                    FilterCachedDataVS();
                }
            }
        }
        /// <summary>
        /// Builds a DataView RowFilter from the selected option and the typed text, then rebinds
        /// every result control to the cached view. With no option or empty text the filter is "",
        /// which shows all cached rows.
        /// </summary>
        private void FilterCachedData()
        {
            StringBuilder sbFilterSearch = new StringBuilder();
            string sString = "";
            this.Cursor = Cursors.WaitCursor;

            try
            {
                sbFilterSearch.Append("");

                if ((cboSearchOptions.SelectedItem != null) && (cboSearchOptions.SelectedItem.ToString().Length > 0)
                    && (txtSearchValue.Text != null) && (txtSearchValue.Text.ToString().Length > 0))
                {
                    // The selected option's text must be a key of hFields. The SearchField found
                    // is shared with hFields, so its FieldValue is overwritten in place.
                    SearchField sf = (SearchField)hFields[cboSearchOptions.SelectedItem.ToString()];
                    sf.FieldValue = txtSearchValue.Text.ToString();

                    if (sf.DataType == EnumOBROTRADataType.Int)
                    {
                        // Int fields are normalised through Converter.StringToInt before they are
                        // written into the filter expression.
                        sf.FieldValue = Converter.StringToInt(sf.FieldValue).ToString();
                    }

                    if (sf.IsString == true)
                    {
                        sString = "'";
                    }

                    sbFilterSearch.Append(sf.FieldName);

                    switch (sf.Operator)
                    {
                        #region EqualNotEqual
                        case EnumFilterComparisionOperator.Equal:
                            sbFilterSearch.Append(" = ");
                            sbFilterSearch.Append(sString);
                            sbFilterSearch.Append(sf.FieldValue);
                            sbFilterSearch.Append(sString);
                            break;
                        #endregion
                        #region Like
                        // Like matches anywhere in the value, with single quotes doubled. For
                        // example, O'Neil on Name gives Name like '%O''Neil%'.
                        case EnumFilterComparisionOperator.Like:
                            sbFilterSearch.Append(" like '%");
                            sbFilterSearch.Append(sf.FieldValue.Replace("'", "''"));
                            sbFilterSearch.Append("%'");
                            break;
                        #endregion
                        default:
                            sbFilterSearch.Append(" = ");
                            sbFilterSearch.Append(sString);
                            sbFilterSearch.Append(sf.FieldValue);
                            sbFilterSearch.Append(sString);
                            break;
                    }



                }


                // Suppresses the selection handlers while the data sources and indexes are reset,
                // so no intermediate selection is published.
                loadingData = true;

                if (dvResults != null)
                {
                    dvResults.RowFilter = sbFilterSearch.ToString();
                }

                cboResults.Text = "";
                cboResults.DataSource = dvResults;
                cboDescription.DataSource = dvResults;

                cboResults.SelectedIndex = -1;
                cboDescription.SelectedIndex = -1;

                // The LargePanel editor is bound to the same filtered view, so switching styles
                // keeps showing the current results.
                uCboVSSearchResults.ValueMember = dataBindValue;
                uCboVSSearchResults.DisplayMember = dataBindDisplay;
                uCboVSSearchResults.DataSource = dvResults;

                loadingData = false;
                this.Cursor = Cursors.Default;

                // Selecting index 0 with loadingData off runs cboResults_SelectedIndexChanged,
                // which sets the key and raises the event. An empty result clears the key and
                // raises the event directly. SelectFirst and BlankOption are not consulted here.
                if (cboResults.Items.Count > 0)
                {
                    cboResults.SelectedIndex = 0;
                }
                else
                {
                    dataBindValueSelected = "";
                    OnSelectedIndexChanged(System.EventArgs.Empty);
                }
            }
            finally
            {
                loadingData = false;
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// LargePanel version of FilterCachedData. It reads uCboVSSearchOptions and
        /// uTxtVSSearchText and binds only uCboVSSearchResults. Unlike the Basic version, a
        /// non-empty result gets no automatic selection.
        /// </summary>
        private void FilterCachedDataVS()
        {
            StringBuilder sbFilterSearch = new StringBuilder();
            string sString = "";
            this.Cursor = Cursors.WaitCursor;

            try
            {
                sbFilterSearch.Append("");

                if ((uCboVSSearchOptions.SelectedItem != null) && (uCboVSSearchOptions.SelectedItem.ToString().Length > 0)
                    && (uTxtVSSearchText.Text != null) && (uTxtVSSearchText.Text.ToString().Length > 0))
                {
                    SearchField sf = (SearchField)hFields[uCboVSSearchOptions.SelectedItem.ToString()];
                    sf.FieldValue = uTxtVSSearchText.Text.ToString();

                    if (sf.DataType == EnumOBROTRADataType.Int)
                    {
                        sf.FieldValue = Converter.StringToInt(sf.FieldValue).ToString();
                    }

                    if (sf.IsString == true)
                    {
                        sString = "'";
                    }

                    sbFilterSearch.Append(sf.FieldName);

                    switch (sf.Operator)
                    {
                        #region EqualNotEqual
                        case EnumFilterComparisionOperator.Equal:
                            sbFilterSearch.Append(" = ");
                            sbFilterSearch.Append(sString);
                            sbFilterSearch.Append(sf.FieldValue);
                            sbFilterSearch.Append(sString);
                            break;
                        #endregion
                        #region Like
                        case EnumFilterComparisionOperator.Like:
                            sbFilterSearch.Append(" like '%");
                            sbFilterSearch.Append(sf.FieldValue.Replace("'", "''"));
                            sbFilterSearch.Append("%'");
                            break;
                        #endregion
                        default:
                            sbFilterSearch.Append(" = ");
                            sbFilterSearch.Append(sString);
                            sbFilterSearch.Append(sf.FieldValue);
                            sbFilterSearch.Append(sString);
                            break;
                    }



                }


                loadingData = true;

                dvResults.RowFilter = sbFilterSearch.ToString();

                uCboVSSearchResults.Text = "";
                uCboVSSearchResults.DataSource = dvResults;

                loadingData = false;
                this.Cursor = Cursors.Default;

                // Only an empty result clears the key and raises the event. Otherwise the editor's
                // existing selection handling applies.
                if (uCboVSSearchResults.Items.Count <= 0)
                {
                    dataBindValueSelected = "";
                    OnSelectedIndexChanged(System.EventArgs.Empty);
                }
            }
            finally
            {
                loadingData = false;
                this.Cursor = Cursors.Default;
            }
        }


        /// <summary>
        /// Runs the DB search for the Basic and ExtendedResult layouts, rebuilds dvResults and,
        /// when not caching, binds and selects. Any exception inside the try is caught and ignored,
        /// and the finally block still resets loadingData and the cursor.
        /// </summary>
        private void SearchInDB()
        {
            DataTable dtResults = null;
            Hashtable searchFields = new Hashtable();
            this.Cursor = Cursors.WaitCursor;

            try
            {
                searchFields = new Hashtable();
                // Starts from a copy of the fixed filters, so adding the typed field below does
                // not make it a permanent filter. The copy holds the same SearchField objects.
                searchFields = (Hashtable)hFilterFields.Clone();

                // The typed value is sent to the DB only when caching is off. With caching on, the
                // full set is fetched and the text is applied later as a RowFilter.
                if ((bUseCache == false) && (cboSearchOptions.SelectedItem != null) && (cboSearchOptions.SelectedItem.ToString().Length>0)
                    && (txtSearchValue.Text != null) && (txtSearchValue.Text.ToString().Length > 0))
                {
                    SearchField sf = (SearchField)hFields[cboSearchOptions.SelectedItem.ToString()];
                    sf.FieldValue = txtSearchValue.Text.ToString();
                    if (sf.DataType == EnumOBROTRADataType.Int)
                    {
                        sf.FieldValue = Converter.StringToInt(sf.FieldValue).ToString();
                    }
                    // The table is keyed by field name. A typed field whose name is already a
                    // fixed filter makes Add throw, and that exception is caught by the method's
                    // catch.
                    searchFields.Add(sf.FieldName, sf);
                }

                dtResults = SearchBusinessRules.Search(enumSearch, searchFields);

                // Folder results go through GroupFolder so that each folder appears once, whatever
                // number of entity rows came back for it.
                if (enumSearch == EnumSearchContext.SearchFolder)
                    dvResults = GroupFolder(dtResults).DefaultView;
                else
                    dvResults = dtResults.DefaultView;

                if (dtResults != null)
                {
                    // The sort uses the display column as it stands before the case-specific
                    // switch below, so a change of enumSearchCaseShow reaches the sort only on the
                    // next search.
                    dvResults.Sort = dataBindDisplay;
                    if (enumSearch == EnumSearchContext.SearchCase)
                    {
                        // For cases, ShowInternalReference and ShowAllRestrict show
                        // InternalReference, and ShowJudicialCaseNumber shows JudicialCaseNumber.
                        // Any other value leaves the display column unchanged.
                        if ((enumSearchCaseShow == EnumSearchCaseShow.ShowInternalReference) ||
                        (enumSearchCaseShow == EnumSearchCaseShow.ShowAllRestrict))
                        {
                            dataBindDisplay = "InternalReference";
                        }
                    }
                    if (enumSearch == EnumSearchContext.SearchCase && enumSearchCaseShow == EnumSearchCaseShow.ShowJudicialCaseNumber)
                    {
                        dataBindDisplay = "JudicialCaseNumber";
                    }

                    cboResults.ValueMember = dataBindValue;
                    cboResults.DisplayMember = dataBindDisplay;

                    cboDescription.ValueMember = dataBindValue;
                    cboDescription.DisplayMember = dataBindDisplay;

                        // The blank row is added to the view's underlying table, so it also stays
                        // in the cache. It is added only when the DB returned rows, which
                        // guarantees at least two items whenever index 1 is selected below.
                        if (bBlankOption == true && dtResults.Rows.Count > 0)
                        {
                            DataRow dr = dvResults.Table.NewRow();
                            dr[dataBindDisplay] = " ";
                            dr[dataBindValue] = -1;
                            dvResults.Table.Rows.Add(dr);
                        }

                }

                // With caching on, binding is left to FilterCachedData, which Search calls next.
                if (bUseCache == false)
                {

                    loadingData = true;
                    cboResults.Text = "";
                    cboResults.DataSource = dvResults;
                    cboResults.SelectedIndex = -1;

                    cboDescription.Text = "";
                    cboDescription.DataSource = dvResults;
                    cboDescription.SelectedIndex = -1;
                    loadingData = false;

                    // With SelectFirst, the first real row is chosen: index 1 when the blank row
                    // is present, otherwise index 0. Because loadingData is off again, this runs
                    // cboResults_SelectedIndexChanged and raises the event.
                    if ((cboResults.Items.Count > 0) && (bSelectFirst == true))
                    {
                        if (bBlankOption == true)
                        {
                            cboResults.SelectedIndex = 1;
                        }
                        else
                        {
                            cboResults.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        dataBindValueSelected = "";
                        // During a button search the empty-selection event is held back, and
                        // btnSearch_Click decides the final selection.
                        if (isSearching == false)
                        {
                            OnSelectedIndexChanged(System.EventArgs.Empty);
                        }
                    }
                }

                this.Cursor = Cursors.Default;
            }
            catch (Exception)
            {

            }
            finally
            {
                loadingData = false;
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Same flow as SearchInDB but for the LargePanel editors. There is no case-specific
        /// display switch, and there is no catch, so an exception reaches the caller after the
        /// finally block restores loadingData and the cursor.
        /// </summary>
        private void SearchInDBVS()
        {
            DataTable dtResults = null;
            Hashtable searchFields = new Hashtable();
            this.Cursor = Cursors.WaitCursor;

            try
            {
                searchFields = new Hashtable();
                searchFields = (Hashtable)hFilterFields.Clone();

                if ((bUseCache == false) && (uCboVSSearchOptions.SelectedItem != null) && (uCboVSSearchOptions.SelectedItem.ToString().Length > 0)
                    && (uTxtVSSearchText.Text != null) && (uTxtVSSearchText.Text.ToString().Length > 0))
                {
                    SearchField sf = (SearchField)hFields[uCboVSSearchOptions.SelectedItem.ToString()];
                    sf.FieldValue = uTxtVSSearchText.Text.ToString();
                    if (sf.DataType == EnumOBROTRADataType.Int)
                    {
                        sf.FieldValue = Converter.StringToInt(sf.FieldValue).ToString();
                    }
                    searchFields.Add(sf.FieldName, sf);
                }

                dtResults = SearchBusinessRules.Search(enumSearch, searchFields);

                if (enumSearch == EnumSearchContext.SearchFolder)
                    dvResults = GroupFolder(dtResults).DefaultView;
                else
                    dvResults = dtResults.DefaultView;

                if (dtResults != null)
                {
                    dvResults.Sort = dataBindDisplay;
                    uCboVSSearchResults.ValueMember = dataBindValue;
                    uCboVSSearchResults.DisplayMember = dataBindDisplay;

                    if (bBlankOption == true && dtResults.Rows.Count > 0)
                    {
                        DataRow dr = dvResults.Table.NewRow();
                        dr[dataBindDisplay] = " ";
                        dr[dataBindValue] = -1;
                        dvResults.Table.Rows.Add(dr);
                    }
                }

                if (bUseCache == false)
                {
                    loadingData = true;

                    uCboVSSearchResults.Text = "";
                    uCboVSSearchResults.DataSource = dvResults;

                    loadingData = false;
                    if ((uCboVSSearchResults.Items.Count > 0) && (bSelectFirst == true))
                    {
                        if (bBlankOption == true)
                        {
                            uCboVSSearchResults.SelectedIndex = 1;
                        }
                        else
                        {
                            uCboVSSearchResults.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        dataBindValueSelected = "";
                        // No isSearching check here, so the empty-selection event always fires on
                        // this path.
                        OnSelectedIndexChanged(System.EventArgs.Empty);
                    }
                }

                this.Cursor = Cursors.Default;
            }
            finally
            {
                loadingData = false;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Reads null as true. Setting it to false makes the cboResults and cboDescription handlers
        /// ignore selection changes, while the LargePanel handler still reacts.
        /// </summary>
        public bool? Reload
        {
            get {
                return this._reload ?? true;
            }
            set {
                this._reload = value;
            }
        }

        /// <summary>
        /// Clears the filters and drops the cache, so the next Search goes back to the DB. It also
        /// empties and unbinds the three result controls. FieldKeyValue keeps its last value,
        /// because dataBindValueSelected is not touched here.
        /// </summary>
        public void Reset()
        {
            FilterClear();
            dvResults = null;
            cboResults.Text = string.Empty;
            uCboVSSearchResults.Text = string.Empty;
            cboDescription.Text = string.Empty;
            cboResults.DataSource = null;
            uCboVSSearchResults.DataSource = null;
            CboDescription.DataSource = null;
        }
        /// <summary>
        /// With UseCache on, this fills the cache from the DB and applies the current search text
        /// as a RowFilter. With caching off, it is a plain search.
        /// </summary>
        public void LoadCache()
        {
            Search();
        }

        #endregion

        #region Eventos da nova dll

        /// <summary>
        /// Switches from the ExtendedResult layout to the Basic search panel. Both layouts use
        /// cboSearchOptions, so no rebuild is needed. The DisplayStyle setter has already run
        /// ChangeStyle, so the explicit call repeats it. If no option is selected yet, the first
        /// one is chosen.
        /// </summary>
        private void btnGoSearch_Click(object sender, EventArgs e)
        {
            DisplayStyle = EnumDisplayStyle.Basic;
            ChangeStyle();
            if (cboSearchOptions.Items.Count > 0 && cboSearchOptions.SelectedItem == null)
	        {
                cboSearchOptions.SelectedIndex = 0;
	        }    
        }

        /// <summary>
        /// Re-runs Search for the listed contexts and rebinds the description combo and, for some
        /// contexts, the LargePanel editor. SearchCustomer, SearchDeadLineModelFolder and any other
        /// context not listed do nothing. In generic entity mode the concrete context stored by
        /// SerchValueSet decides the branch.
        /// </summary>
        public void refreshcboDescription()
        {
            switch (SearchMode)
            {
                case EnumSearchContext.SearchFolder:
                    // For folders and tasks the binding target depends on the style:
                    // cboDescription for Basic and ExtendedResult, uCboVSSearchResults for
                    // LargePanel.
                    Search();
                    if (((DisplayStyle == EnumDisplayStyle.Basic) || (DisplayStyle == EnumDisplayStyle.ExtendedResult))) 
                    {
                        cboDescription.ValueMember = dataBindValue;
                        cboDescription.DisplayMember = dataBindDisplay;
                        cboDescription.DataSource = dvResults;
                    }
                    else
                    {
                        uCboVSSearchResults.ValueMember = dataBindValue;
                        uCboVSSearchResults.DisplayMember = dataBindDisplay;
                        uCboVSSearchResults.DataSource = dvResults;
                    }
                    break;
                case EnumSearchContext.SearchTask:
                    Search();
                    if (((DisplayStyle == EnumDisplayStyle.Basic) || (DisplayStyle == EnumDisplayStyle.ExtendedResult)))
                    {
                        cboDescription.ValueMember = dataBindValue;
                        cboDescription.DisplayMember = dataBindDisplay;
                        cboDescription.DataSource = dvResults;
                    }
                    else
                    {
                        uCboVSSearchResults.ValueMember = dataBindValue;
                        uCboVSSearchResults.DisplayMember = dataBindDisplay;
                        uCboVSSearchResults.DataSource = dvResults;
                    }
                    
                    break;
                case EnumSearchContext.SearchExpenseModelFolder:
                case EnumSearchContext.SearchTaskModelFolder:
                    // The model-folder contexts rebind only cboDescription, whatever the display
                    // style.
                    Search();
                    cboDescription.DataSource = dvResults;
                    cboDescription.ValueMember = dataBindValue;
                    cboDescription.DisplayMember = dataBindDisplay;
                    break;
                case EnumSearchContext.SearchEntity:
                    // Entity and case contexts bind both the description combo and the LargePanel
                    // editor to the same view.
                    Search();
                    cboDescription.DataSource = dvResults;
                    cboDescription.ValueMember = dataBindValue;
                    cboDescription.DisplayMember = dataBindDisplay;

                    uCboVSSearchResults.DataSource = dvResults;
                    uCboVSSearchResults.ValueMember = dataBindValue;
                    uCboVSSearchResults.DisplayMember = dataBindDisplay;
                    break;
                case EnumSearchContext.SearchCase:
                    Search();
                    cboDescription.DataSource = dvResults;
                    cboDescription.ValueMember = dataBindValue;
                    cboDescription.DisplayMember = dataBindDisplay;

                    uCboVSSearchResults.DataSource = dvResults;
                    uCboVSSearchResults.ValueMember = dataBindValue;
                    uCboVSSearchResults.DisplayMember = dataBindDisplay;
                    break;
                case EnumSearchContext.SearchCourt:
                    Search();
                    cboDescription.DataSource = dvResults;
                    cboDescription.ValueMember = dataBindValue;
                    cboDescription.DisplayMember = dataBindDisplay;

                    uCboVSSearchResults.DataSource = dvResults;
                    uCboVSSearchResults.ValueMember = dataBindValue;
                    uCboVSSearchResults.DisplayMember = dataBindDisplay;
                    break;
                case EnumSearchContext.SearchOthers:
                    Search();
                    cboDescription.DataSource = dvResults;
                    cboDescription.ValueMember = dataBindValue;
                    cboDescription.DisplayMember = dataBindDisplay;

                    uCboVSSearchResults.DataSource = dvResults;
                    uCboVSSearchResults.ValueMember = dataBindValue;
                    uCboVSSearchResults.DisplayMember = dataBindDisplay;
                    break;
                case EnumSearchContext.SearchLawyerSolicitSolicitorJurist:
                    Search();
                    cboDescription.DataSource = dvResults;
                    cboDescription.ValueMember = dataBindValue;
                    cboDescription.DisplayMember = dataBindDisplay;

                    uCboVSSearchResults.DataSource = dvResults;
                    uCboVSSearchResults.ValueMember = dataBindValue;
                    uCboVSSearchResults.DisplayMember = dataBindDisplay;
                    break;
                case EnumSearchContext.SearchContact:
                    Search();
                    cboDescription.DataSource = dvResults;
                    cboDescription.ValueMember = dataBindValue;
                    cboDescription.DisplayMember = dataBindDisplay;

                    uCboVSSearchResults.DataSource = dvResults;
                    uCboVSSearchResults.ValueMember = dataBindValue;
                    uCboVSSearchResults.DisplayMember = dataBindDisplay;
                    break;
            }
        }

        /// <summary>
        /// Keeps the labels of the ExtendedResult and LargePanel layouts in step with the one
        /// SerchValueSet writes.
        /// </summary>
        private void lblSearchSource_TextChanged(object sender, EventArgs e)
        {
            lblSearchSourceTop.Text = lblSearchSource.Text;
            uLblVSSearchSource.Text = lblSearchSource.Text;
        }
        
        /// <summary>
        /// Unlike btnSearch_Click, this neither clears nor adds filters, so any filters already
        /// added through FilterAddField, such as IsActive, take part in the search.
        /// </summary>
        private void uBtnVSGoSearch_Click(object sender, EventArgs e)
        {
            Search();
        }

        #endregion

        /// <summary>
        /// Switching the entity type re-runs SerchValueSet in generic mode, which registers the
        /// fields of the newly chosen type. The first option is then preselected in
        /// cboSearchOptions.
        /// </summary>
        private void ucbbTypeEntities_SelectionChanged(object sender, EventArgs e)
        {
            SearchMode = EnumSearchContext.SearchEntityGeneric; 

            if (cboSearchOptions.Items.Count > 0)
                cboSearchOptions.SelectedIndex = 0;

        }

        /// <summary>
        /// Looks through the rows currently visible in cboDescription's DataView, so rows hidden by
        /// a RowFilter are skipped. A match needs the key column to hold a boxed int equal to
        /// idField. Setting SelectedValue then fires the description handler, which mirrors the
        /// index and raises SelectedIndexChanged unless Reload is false. It returns false when
        /// nothing is bound or nothing matches. A non-DataView data source makes the cast throw.
        /// </summary>
        public bool SelectItemIfExists(int idField)
        {
            if (cboDescription.DataSource != null)
            {
                DataView availableFields = (DataView)cboDescription.DataSource;

                foreach(System.Data.DataRowView x in availableFields){
                    if (x[FieldKeyName] != null && x[FieldKeyName] is int && (int)x[FieldKeyName] == idField)
                    {
                        cboDescription.SelectedValue = idField;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Chooses the display column of case searches in SearchInDB, with ShowInternalReference
        /// set as the default by the constructor.
        /// </summary>
        public EnumSearchCaseShow enumSearchCaseShow { get; set; }

        /// <summary>
        /// Enter in the description combo raises the DropDown event, passing null sender and args.
        /// </summary>
        private void cboDescription_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) { ComboxResult_OnDropDown(null, null); }
        }

        /// <summary>
        /// Collapses the folder rows into one row per distinct IDKLFolder, InternalReference,
        /// IDFolderStatus and Description. Each group keeps the smallest IDEntity, with empty or
        /// DBNull values counted as 0. For example, rows with IDEntity 15 and 9 give 9, and rows
        /// with an empty value and 9 give 0. IDKLFolder and IDFolderStatus must not be null,
        /// because Field&lt;int&gt; throws on DBNull. A non-numeric IDEntity makes int.Parse throw.
        /// </summary>
        private DataTable GroupFolder(DataTable dtResults)
        {
            var query = from tab in dtResults.AsEnumerable()
                        group tab by new
                        {
                            IDKLFolder = tab.Field<int>("IDKLFolder"),
                            InternalReference = tab.Field<string>("InternalReference"),
                            IDFolderStatus = tab.Field<int>("IDFolderStatus"),
                            Description = tab.Field<string>("Description")
                        } into grp
                        select new
                        {
                            IDKLFolder = grp.Key.IDKLFolder,
                            InternalReference = grp.Key.InternalReference,
                            IDFolderStatus = grp.Key.IDFolderStatus,
                            Description = grp.Key.Description,
                            IDEntity = grp.Min(r => string.IsNullOrEmpty(r["IDEntity"].ToString()) ? 0 : int.Parse(r["IDEntity"].ToString()))
                        };

            // A fresh typed table with fixed columns. The folder mode's display column
            // (InternalReference) and key column (IDKLFolder) therefore always exist for sorting
            // and binding.
            var dtResultDisp = new DataTable();
            dtResultDisp.Columns.Add("IDKLFolder", typeof(int));
            dtResultDisp.Columns.Add("InternalReference", typeof(string));
            dtResultDisp.Columns.Add("IDFolderStatus", typeof(int));
            dtResultDisp.Columns.Add("Description", typeof(string));
            dtResultDisp.Columns.Add("IDEntity", typeof(int));

            DataRow dr = null;
            foreach (var row in query)
            {
                dr = dtResultDisp.NewRow();
                dr["IDKLFolder"] = row.IDKLFolder;
                dr["InternalReference"] = row.InternalReference;
                dr["IDFolderStatus"] = row.IDFolderStatus;
                dr["Description"] = row.Description;
                dr["IDEntity"] = row.IDEntity;

                dtResultDisp.Rows.Add(dr);
            }
            return dtResultDisp;
        }

        #region Component Designer generated code

        /// <summary>
        /// Container for designer-created components such as ultraGridBagLayoutManager1. Dispose
        /// releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the three top-docked panels and their child controls, and wires the handlers
        /// used above: selection changes, drop-downs, key presses, button clicks, the label text
        /// sync and Load. pnlVerticalSearch starts hidden, and ucbbTypeEntities starts hidden
        /// inside pnlSearch.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlGenericSearch));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.cboSearchOptions = new System.Windows.Forms.ComboBox();
            this.txtSearchValue = new System.Windows.Forms.TextBox();
            this.cboResults = new System.Windows.Forms.ComboBox();
            this.lblSearchSource = new System.Windows.Forms.Label();
            this.ucbbTypeEntities = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.btnSearch = new System.Windows.Forms.Button();
            this.ultraGridBagLayoutManager1 = new Infragistics.Win.Misc.UltraGridBagLayoutManager(this.components);
            this.cboDescription = new System.Windows.Forms.ComboBox();
            this.pnlCombo = new System.Windows.Forms.Panel();
            this.lblSearchSourceTop = new System.Windows.Forms.Label();
            this.btnGoSearch = new System.Windows.Forms.Button();
            this.uLblVSSearchSource = new Infragistics.Win.Misc.UltraLabel();
            this.pnlVerticalSearch = new System.Windows.Forms.Panel();
            this.uCboVSSearchOptions = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.uCboVSSearchResults = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.uBtnVSGoSearch = new Infragistics.Win.Misc.UltraButton();
            this.uTxtVSSearchText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.pnlSearch = new System.Windows.Forms.Panel();
            this.uChkKeep = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            ((System.ComponentModel.ISupportInitialize)(this.ucbbTypeEntities)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridBagLayoutManager1)).BeginInit();
            this.pnlCombo.SuspendLayout();
            this.pnlVerticalSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uCboVSSearchOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uCboVSSearchResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uTxtVSSearchText)).BeginInit();
            this.pnlSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uChkKeep)).BeginInit();
            this.SuspendLayout();
            // 
            // cboSearchOptions
            // 
            this.cboSearchOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSearchOptions.FormattingEnabled = true;
            this.cboSearchOptions.Location = new System.Drawing.Point(87, 3);
            this.cboSearchOptions.Name = "cboSearchOptions";
            this.cboSearchOptions.Size = new System.Drawing.Size(117, 21);
            this.cboSearchOptions.TabIndex = 1;
            this.cboSearchOptions.TabStop = false;
            // 
            // txtSearchValue
            // 
            this.txtSearchValue.Location = new System.Drawing.Point(208, 3);
            this.txtSearchValue.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.txtSearchValue.MaxLength = 250;
            this.txtSearchValue.MinimumSize = new System.Drawing.Size(78, 20);
            this.txtSearchValue.Name = "txtSearchValue";
            this.txtSearchValue.Size = new System.Drawing.Size(78, 20);
            this.txtSearchValue.TabIndex = 0;
            this.txtSearchValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearchValue_KeyDown);
            // 
            // cboResults
            // 
            this.cboResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboResults.Location = new System.Drawing.Point(333, 3);
            this.cboResults.Name = "cboResults";
            this.cboResults.Size = new System.Drawing.Size(52, 21);
            this.cboResults.TabIndex = 3;
            this.cboResults.TabStop = false;
            this.cboResults.DropDown += new System.EventHandler(this.ComboxResult_OnDropDown);
            this.cboResults.SelectedIndexChanged += new System.EventHandler(this.cboResults_SelectedIndexChanged);
            this.cboResults.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cboResults_KeyUp);
            // 
            // lblSearchSource
            // 
            this.lblSearchSource.AutoSize = true;
            this.lblSearchSource.Location = new System.Drawing.Point(6, 6);
            this.lblSearchSource.Name = "lblSearchSource";
            this.lblSearchSource.Size = new System.Drawing.Size(44, 13);
            this.lblSearchSource.TabIndex = 4;
            this.lblSearchSource.Text = "Search:";
            this.lblSearchSource.TextChanged += new System.EventHandler(this.lblSearchSource_TextChanged);
            // 
            // ucbbTypeEntities
            // 
            this.ucbbTypeEntities.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ucbbTypeEntities.Location = new System.Drawing.Point(8, 2);
            this.ucbbTypeEntities.Name = "ucbbTypeEntities";
            this.ucbbTypeEntities.Size = new System.Drawing.Size(76, 21);
            this.ucbbTypeEntities.TabIndex = 6;
            this.ucbbTypeEntities.TabStop = false;
            this.ucbbTypeEntities.Visible = false;
            this.ucbbTypeEntities.SelectionChanged += new System.EventHandler(this.ucbbTypeEntities_SelectionChanged);
            // 
            // btnSearch
            // 
            this.btnSearch.Image = OBROTRA.Windows.Properties.Resources.search;
            this.btnSearch.Location = new System.Drawing.Point(291, 2);
            this.btnSearch.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(38, 23);
            this.btnSearch.TabIndex = 2;
            this.btnSearch.TabStop = false;
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // ultraGridBagLayoutManager1
            // 
            this.ultraGridBagLayoutManager1.ContainerControl = this;
            // 
            // cboDescription
            // 
            this.cboDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboDescription.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cboDescription.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cboDescription.FormattingEnabled = true;
            this.cboDescription.Location = new System.Drawing.Point(86, 3);
            this.cboDescription.MaxLength = 250;
            this.cboDescription.Name = "cboDescription";
            this.cboDescription.Size = new System.Drawing.Size(277, 21);
            this.cboDescription.TabIndex = 5;
            this.cboDescription.DropDown += new System.EventHandler(this.ComboxResult_OnDropDown);
            this.cboDescription.SelectedIndexChanged += new System.EventHandler(this.cboDescription_SelectedIndexChanged);
            this.cboDescription.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cboDescription_KeyUp);
            // 
            // pnlCombo
            // 
            this.pnlCombo.Controls.Add(this.cboDescription);
            this.pnlCombo.Controls.Add(this.lblSearchSourceTop);
            this.pnlCombo.Controls.Add(this.btnGoSearch);
            this.pnlCombo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCombo.Location = new System.Drawing.Point(0, 56);
            this.pnlCombo.Name = "pnlCombo";
            this.pnlCombo.Size = new System.Drawing.Size(412, 26);
            this.pnlCombo.TabIndex = 6;
            // 
            // lblSearchSourceTop
            // 
            this.lblSearchSourceTop.AutoSize = true;
            this.lblSearchSourceTop.Location = new System.Drawing.Point(6, 6);
            this.lblSearchSourceTop.Name = "lblSearchSourceTop";
            this.lblSearchSourceTop.Size = new System.Drawing.Size(44, 13);
            this.lblSearchSourceTop.TabIndex = 7;
            this.lblSearchSourceTop.Text = "Search:";
            // 
            // btnGoSearch
            // 
            this.btnGoSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGoSearch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnGoSearch.BackgroundImage")));
            this.btnGoSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnGoSearch.Location = new System.Drawing.Point(367, 2);
            this.btnGoSearch.Name = "btnGoSearch";
            this.btnGoSearch.Size = new System.Drawing.Size(38, 23);
            this.btnGoSearch.TabIndex = 6;
            this.btnGoSearch.UseVisualStyleBackColor = true;
            this.btnGoSearch.Click += new System.EventHandler(this.btnGoSearch_Click);
            // 
            // uLblVSSearchSource
            // 
            this.uLblVSSearchSource.Location = new System.Drawing.Point(8, 6);
            this.uLblVSSearchSource.Name = "uLblVSSearchSource";
            this.uLblVSSearchSource.Size = new System.Drawing.Size(76, 23);
            this.uLblVSSearchSource.TabIndex = 0;
            this.uLblVSSearchSource.Text = "Search:";
            // 
            // pnlVerticalSearch
            // 
            this.pnlVerticalSearch.Controls.Add(this.uCboVSSearchOptions);
            this.pnlVerticalSearch.Controls.Add(this.uCboVSSearchResults);
            this.pnlVerticalSearch.Controls.Add(this.uBtnVSGoSearch);
            this.pnlVerticalSearch.Controls.Add(this.uTxtVSSearchText);
            this.pnlVerticalSearch.Controls.Add(this.uLblVSSearchSource);
            this.pnlVerticalSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlVerticalSearch.Location = new System.Drawing.Point(0, 0);
            this.pnlVerticalSearch.Name = "pnlVerticalSearch";
            this.pnlVerticalSearch.Size = new System.Drawing.Size(412, 56);
            this.pnlVerticalSearch.TabIndex = 7;
            this.pnlVerticalSearch.Visible = false;
            // 
            // uCboVSSearchOptions
            // 
            this.uCboVSSearchOptions.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.uCboVSSearchOptions.Location = new System.Drawing.Point(90, 4);
            this.uCboVSSearchOptions.Name = "uCboVSSearchOptions";
            this.uCboVSSearchOptions.Size = new System.Drawing.Size(92, 21);
            this.uCboVSSearchOptions.TabIndex = 5;
            this.uCboVSSearchOptions.TabStop = false;
            // 
            // uCboVSSearchResults
            // 
            this.uCboVSSearchResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uCboVSSearchResults.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;
            this.uCboVSSearchResults.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.uCboVSSearchResults.Location = new System.Drawing.Point(8, 33);
            this.uCboVSSearchResults.Name = "uCboVSSearchResults";
            this.uCboVSSearchResults.Size = new System.Drawing.Size(396, 21);
            this.uCboVSSearchResults.TabIndex = 6;
            this.uCboVSSearchResults.TabStop = false;
            this.uCboVSSearchResults.SelectionChanged += new System.EventHandler(this.uCboVSSearchResults_SelectionChanged);
            this.uCboVSSearchResults.AfterDropDown += new System.EventHandler(this.ComboxResult_OnDropDown);
            // 
            // uBtnVSGoSearch
            // 
            this.uBtnVSGoSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.Image = OBROTRA.Windows.Properties.Resources.search;
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.uBtnVSGoSearch.Appearance = appearance1;
            this.uBtnVSGoSearch.Location = new System.Drawing.Point(367, 3);
            this.uBtnVSGoSearch.Name = "uBtnVSGoSearch";
            this.uBtnVSGoSearch.Size = new System.Drawing.Size(38, 23);
            this.uBtnVSGoSearch.TabIndex = 4;
            this.uBtnVSGoSearch.TabStop = false;
            this.uBtnVSGoSearch.Click += new System.EventHandler(this.uBtnVSGoSearch_Click);
            // 
            // uTxtVSSearchText
            // 
            this.uTxtVSSearchText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uTxtVSSearchText.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.uTxtVSSearchText.Location = new System.Drawing.Point(186, 4);
            this.uTxtVSSearchText.Name = "uTxtVSSearchText";
            this.uTxtVSSearchText.Size = new System.Drawing.Size(177, 21);
            this.uTxtVSSearchText.TabIndex = 2;
            this.uTxtVSSearchText.TabStop = false;
            // 
            // pnlSearch
            // 
            this.pnlSearch.Controls.Add(this.uChkKeep);
            this.pnlSearch.Controls.Add(this.cboResults);
            this.pnlSearch.Controls.Add(this.ucbbTypeEntities);
            this.pnlSearch.Controls.Add(this.btnSearch);
            this.pnlSearch.Controls.Add(this.lblSearchSource);
            this.pnlSearch.Controls.Add(this.txtSearchValue);
            this.pnlSearch.Controls.Add(this.cboSearchOptions);
            this.pnlSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSearch.Location = new System.Drawing.Point(0, 82);
            this.pnlSearch.Margin = new System.Windows.Forms.Padding(2);
            this.pnlSearch.Name = "pnlSearch";
            this.pnlSearch.Size = new System.Drawing.Size(412, 26);
            this.pnlSearch.TabIndex = 7;
            // 
            // uChkKeep
            // 
            this.uChkKeep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.uChkKeep.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.uChkKeep.Location = new System.Drawing.Point(390, 3);
            this.uChkKeep.Name = "uChkKeep";
            this.uChkKeep.Size = new System.Drawing.Size(15, 20);
            this.uChkKeep.TabIndex = 86;
            // 
            // ctrlGenericSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlSearch);
            this.Controls.Add(this.pnlCombo);
            this.Controls.Add(this.pnlVerticalSearch);
            this.Name = "ctrlGenericSearch";
            this.Size = new System.Drawing.Size(412, 119);
            this.Load += new System.EventHandler(this.ctrlGenericSearch_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ucbbTypeEntities)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridBagLayoutManager1)).EndInit();
            this.pnlCombo.ResumeLayout(false);
            this.pnlCombo.PerformLayout();
            this.pnlVerticalSearch.ResumeLayout(false);
            this.pnlVerticalSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uCboVSSearchOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uCboVSSearchResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uTxtVSSearchText)).EndInit();
            this.pnlSearch.ResumeLayout(false);
            this.pnlSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uChkKeep)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnSearch;
        /// <summary>
        /// Most child controls are public fields as well as being reachable through the Browsable
        /// properties above, so callers can reach them either way.
        /// </summary>
        public System.Windows.Forms.ComboBox cboSearchOptions;
        public System.Windows.Forms.ComboBox cboResults;
        public System.Windows.Forms.Panel pnlCombo;
        public System.Windows.Forms.ComboBox cboDescription;
        public System.Windows.Forms.Button btnGoSearch;
        public System.Windows.Forms.Label lblSearchSourceTop;
        public Infragistics.Win.Misc.UltraGridBagLayoutManager ultraGridBagLayoutManager1;
        private System.Windows.Forms.Panel pnlVerticalSearch;
        public Infragistics.Win.UltraWinEditors.UltraComboEditor uCboVSSearchOptions;
        public Infragistics.Win.UltraWinEditors.UltraComboEditor uCboVSSearchResults;
        private Infragistics.Win.Misc.UltraButton uBtnVSGoSearch;
        public Infragistics.Win.Misc.UltraLabel uLblVSSearchSource;
        public System.Windows.Forms.Label lblSearchSource;
        /// <summary>
        /// Starts hidden in InitializeComponent. This class never changes its Visible, so it
        /// appears only if a caller shows it, for example through UltraComboEntities.
        /// </summary>
        public Infragistics.Win.UltraWinEditors.UltraComboEditor ucbbTypeEntities;
        public System.Windows.Forms.TextBox txtSearchValue;
        private System.Windows.Forms.Panel pnlSearch;
        /// <summary>
        /// Its visibility is driven only by SearchBasedOnParentKey, which also resizes cboResults
        /// to make room for it.
        /// </summary>
        public Infragistics.Win.UltraWinEditors.UltraCheckEditor uChkKeep;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor uTxtVSSearchText;
    }
}
