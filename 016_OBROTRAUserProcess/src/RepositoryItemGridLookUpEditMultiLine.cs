/*
 * A grid lookup repository item registered as "GridLookUpEditMultiLine". Assigning DataSource
 * builds the columns, turns on auto-complete with a starts-with popup filter, hides every column
 * except DisplayMember, and hides the headers, indicator and filter row. When IsBasicList is set,
 * it also appends two rows to the source itself: an add-new entry with value -9999 and a
 * manage-list entry with value -9998. The static constructor registers the editor before first
 * use.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using OBROTRA.Util;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace OBROTRA.UserProcess
{
    /// <summary>
    /// The attribute names the static method that performs the registration.
    /// </summary>
    [UserRepositoryItem("RegisterGridLookUpEditMultiLine")]
    public class RepositoryItemGridLookUpEditMultiLine : RepositoryItemGridLookUpEdit
    {
        #region Register Editor

        static RepositoryItemGridLookUpEditMultiLine()
        {
            RegisterGridLookUpEditMultiLine();
        }

        public RepositoryItemGridLookUpEditMultiLine()
        {
           
        }

        public static void RegisterGridLookUpEditMultiLine()
        {
            // The registered name matches EditorTypeName, and the entry pairs the editor, this
            // repository item and GridLookUpEditMultiLineBaseViewInfo with a ButtonEditPainter.
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("GridLookUpEditMultiLine", typeof(GridLookUpEditMultiLine), typeof(RepositoryItemGridLookUpEditMultiLine),
                typeof(GridLookUpEditMultiLineBaseViewInfo), new ButtonEditPainter(), true, EditImageIndexes.GridLookUpEdit, typeof(DevExpress.Accessibility.PopupEditAccessible)));
        }

        public override string EditorTypeName
        {
            get
            {
                return "GridLookUpEditMultiLine";
            }
        }


        #region Events
        /// <summary>
        /// The base source is assigned first, so PopulateViewColumns creates the columns before the
        /// visibility loop below runs.
        /// </summary>
        public new object DataSource
        {
            get
            {
                return base.DataSource;
            }
            set
            {
                base.DataSource = value;

                PopulateViewColumns();

                ValidateOnEnterKey = true;
                base.TextEditStyle = TextEditStyles.Standard;
                View.OptionsView.ShowIndicator = false;
                View.OptionsView.ShowColumnHeaders = false;
                View.OptionsView.ShowAutoFilterRow = false;


                base.PopupFilterMode = PopupFilterMode.StartsWith;
                base.AutoComplete = true;
                base.ImmediatePopup = true;
                base.BestFitMode = BestFitMode.BestFitResizePopup;


                // DisplayMember must already be set: if it is empty, every column that has a field
                // name is hidden.
                foreach (GridColumn gridCol in View.Columns)
                {
                    if (gridCol.FieldName != this.DisplayMember)
                    {
                        gridCol.Visible = false;
                    }
                }

                //For basic list function
                if(IsBasicList && base.DataSource != null)
                {
                    if (base.DataSource is DataTable)
                    {
                        var dataSourceDt = base.DataSource as DataTable;

                        // Rows go into the table itself, so other views of the same table see them
                        // too.
                        DataRow dr = dataSourceDt.NewRow();
                        dr[this.DisplayMember] = DBUtils.GetResourceString("BasicListUtils_AddNew", "<..Adicionar Novo..>");
                        dr[this.ValueMember] = -9999;
                        dataSourceDt.Rows.Add(dr);

                        dr = dataSourceDt.NewRow();
                        dr[this.DisplayMember] = DBUtils.GetResourceString("BasicListUtils_ManageList", "<..Gerir Lista..>");
                        dr[this.ValueMember] = -9998;
                        dataSourceDt.Rows.Add(dr);
                    }
                    else if(base.DataSource is DataView)
                    {
                        DataView dataSourceView = base.DataSource as DataView;

                        // The rows are added to the view's underlying table and appear in the view
                        // only if they pass its filter.
                        DataRow dr = dataSourceView.Table.NewRow();
                        dr[this.DisplayMember] = DBUtils.GetResourceString("BasicListUtils_AddNew", "<..Adicionar Novo..>");
                        dr[this.ValueMember] = -9999;
                        dataSourceView.Table.Rows.Add(dr);

                        dr = dataSourceView.Table.NewRow();
                        dr[this.DisplayMember] = DBUtils.GetResourceString("BasicListUtils_ManageList", "<..Gerir Lista..>");
                        dr[this.ValueMember] = -9998;
                        dataSourceView.Table.Rows.Add(dr);
                    }
                    else if (base.DataSource.GetType().IsGenericType)
                    {
                        // The first generic argument is taken as the item type. It must have a
                        // parameterless constructor, a ValueMember property that accepts an int
                        // and a DisplayMember property that accepts a string.
                        var typeData = base.DataSource.GetType().GetGenericArguments().FirstOrDefault();
                        var addMethod = base.DataSource.GetType().GetMethod("Add");

                        object data;
                        int id;
                        string displayText;

                        //Adicionar Novo
                        id = -9999;
                        displayText = DBUtils.GetResourceString("BasicListUtils_AddNew", "<..Adicionar Novo..>");
                        data = Activator.CreateInstance(typeData);
                        data.GetType().GetProperty(this.ValueMember).SetValue(data, id, null);
                        data.GetType().GetProperty(this.DisplayMember).SetValue(data, displayText, null);
                        addMethod.Invoke(base.DataSource, new object[] { data });

                        //Gerir Lista
                        id = -9998;
                        displayText = DBUtils.GetResourceString("BasicListUtils_ManageList", "<..Gerir Lista..>");
                        data = Activator.CreateInstance(typeData);
                        data.GetType().GetProperty(this.ValueMember).SetValue(data, id, null);
                        data.GetType().GetProperty(this.DisplayMember).SetValue(data, displayText, null);
                        addMethod.Invoke(base.DataSource, new object[] { data });
                    } 
                    else
                    {
                        // Sources that are not a DataTable, DataView or generic type are rejected
                        // with NotImplementedException.
                        throw new NotImplementedException();
                    }
                    
                }

            }
        }

        public override string DisplayMember
        {
            get
            {
                return base.DisplayMember;
            }
            set
            {
                base.DisplayMember = value;
            }
        }

        public override string ValueMember
        {
            get
            {
                return base.ValueMember;
            }
            set
            {
                base.ValueMember = value;
            }
        }

        /// <summary>
        /// The getter always returns false, while the setter still stores the value on the base
        /// class.
        /// </summary>
        public override bool AutoHeight
        {
            get
            {
                return false;
            }
            set
            {
                base.AutoHeight = value;
            }
        }


        #endregion

        /// <summary>
        /// Returning false turns off the mask box for this editor.
        /// </summary>
        protected override bool UseMaskBox
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets or sets if the control apply the option of basic list.
        /// </summary>
        [Description("Gets or sets if the control apply the option of basic list."), Browsable(true)]
        public bool IsBasicList { get; set; }

        #endregion
    }
}
