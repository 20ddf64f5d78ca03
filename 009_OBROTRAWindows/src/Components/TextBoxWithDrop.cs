/*
 * Stacks a text editor above a hidden grid drop-down that lists Suggestions. The drop-down opens
 * when the editor is entered empty, arrow keys move its selected row, and hiding it copies that
 * row's text into the editor. VisibleChanged keeps the control's height in step, growing it to fit
 * the rows when shown and shrinking it to the editor when hidden. Value, ValueChanged and KeyPress
 * pass through to the inner editor. Suggestions should be filled before focus or SetValue, because
 * those are the points where it is bound as the data source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;


namespace OBROTRA.Windows.Components {
    public partial class TextBoxWithDrop : UserControl
    {
        /// <summary>
        /// The drop-down holds the list object it was given, so replacing this property has no
        /// effect until Enter or SetValue assigns it again.
        /// </summary>
        public List<string> Suggestions { get; set; }
        
        public TextBoxWithDrop()
        {
            InitializeComponent();
            Suggestions = new List<string>();
            // The designer size of 174 includes the hidden drop-down, so the control starts
            // collapsed to the editor's height.
            this.Height = uTxtEditor.Height;
        }

        private void uTxtEditor_Enter(object sender, EventArgs e)
        {
            // The list only opens on entry when the editor is empty; with text present, KeyUp
            // decides whether to show it.
            if(uTxtEditor.Value == null || uTxtEditor.Text.Equals(string.Empty)) {
                uDropDown.DataSource = Suggestions;
                uDropDown.Visible = true;
                uDropDown.Height = 100;
                uDropDown.DisplayLayout.Bands[0].ColHeadersVisible = false;
                uDropDown.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
                uDropDown.Show();
            }
        }

        public void SetValue(string value) {

            // Binds and lays out the list without showing it, so the loop below has rows to search
            // even before the editor was ever focused.
            if (uTxtEditor.Value == null || uTxtEditor.Text.Equals(string.Empty) || uDropDown.DataSource == null)
            {
                uDropDown.DataSource = Suggestions;
                uDropDown.Height = 100;
                uDropDown.DisplayLayout.Bands[0].ColHeadersVisible = false;
                uDropDown.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            }

            if (uDropDown.DataSource != null)
            {
                foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in uDropDown.DisplayLayout.Rows)
                {
                    // Selects the first row whose item text equals value; with no match, any
                    // earlier selection stays as it was.
                    if (row.ListObject.ToString() == value)
                    {
                        row.Selected = true;
                        break;
                    }
                }
            }
            
            // Setting the editor value raises its ValueChanged, which this control forwards to its
            // own subscribers.
            uTxtEditor.Value = value;
        }

        private void uTxtEditor_KeyUp(object sender, KeyEventArgs e)
        {

            // With no rows, every key is ignored, Escape and Return included.
            if (uDropDown.Rows.Count <= 0)
            {
                return;
            }

            switch (e.KeyCode)
            {
                // Down with no selection picks row 0 and stops at the last row without wrapping:
                // with 3 rows and index 2 selected, nothing changes.
                case Keys.Down:
                    //Select Row
                    if (uDropDown.SelectedRow == null)
                    {
                        uDropDown.Rows[0].Selected = true;
                    }
                    else if (uDropDown.SelectedRow.Index < uDropDown.Rows.Count - 1)
                    {
                        uDropDown.Rows[uDropDown.SelectedRow.Index + 1].Selected = true;
                    }

                    break;
                case Keys.Up:
                    //Select Row
                    if (uDropDown.SelectedRow == null)
                    {
                        // Up with no selection jumps to the last row.
                        uDropDown.Rows[uDropDown.Rows.Count - 1].Selected = true;
                    }
                    else if (uDropDown.SelectedRow.Index > 0)
                    {
                        uDropDown.Rows[uDropDown.SelectedRow.Index - 1].Selected = true;
                    }
                    break;
                case Keys.Return:
                    //Close dropdown
                    if (uDropDown.Visible)
                    {
                        uDropDown.Hide();
                        // Return is marked handled only when it closed the list, so with the list
                        // closed it passes on.
                        e.Handled = true;
                    }
                    break;
                case Keys.Escape:
                    // Hiding runs uDropDown_VisibleChanged, which copies any selected row into the
                    // editor.
                    uDropDown.Hide();
                    break;
                case Keys.Right:
                default:
                    if (uTxtEditor.Value != null && !uTxtEditor.Text.Equals(string.Empty))
                    {
                        // Typed text replaces any earlier row selection; Right keeps it.
                        if (e.KeyCode != Keys.Right)
                        {
                            uDropDown.SelectedRow = null;
                        }
                        // If the selection was cleared above, the typed text stays; after Right,
                        // the kept row's text overwrites the editor.
                        uDropDown.Hide();
                    }
                    else
                    {
                        uDropDown.Show();
                    }
                    break;
            }
        }

        private void uDropDown_VisibleChanged(object sender, EventArgs e)
        {
            if (uDropDown.Visible)
            {
                if (uDropDown.DisplayLayout.Bands.Count > 0 && uDropDown.DisplayLayout.Bands[0].Columns.Count > 0)
                {
                    int textEditorHeight = uTxtEditor.Height;

                    var rowsCount = uDropDown.Rows.Count;
                    // Height is editor height plus one cell height per row, with no upper limit:
                    // editor 21, 5 rows of 20 gives 121.
                    var height = uDropDown.DisplayLayout.Bands[0].Columns[0].CellSizeResolved;
                    this.Height = textEditorHeight + (rowsCount * height.Height);
                }
                else
                {
                    this.Height = uTxtEditor.Height;
                }
            }
            else
            {
                if (uDropDown.SelectedRow != null && !String.IsNullOrEmpty(uDropDown.SelectedRow.ListObject.ToString()))
                {
                    uTxtEditor.Value = uDropDown.SelectedRow.ListObject.ToString();
                    // Selecting all text lets the next keystroke replace the chosen suggestion.
                    uTxtEditor.SelectAll();
                }
                this.Height = uTxtEditor.Height;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Browsable(true)]
        public event EventHandler ValueChanged;
        
        public void uTxtEditor_ValueChanged(object sender, EventArgs e) {
            if (ValueChanged != null) {
                ValueChanged(sender, e);
            }
        }

        private void uDropDown_DoubleClick(object sender, EventArgs e) {
            uDropDown.Hide();
        }

        /// <summary>
        /// This declaration hides the KeyPress event inherited from Control, so handlers added
        /// through this type receive the inner editor's key presses.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Browsable(true)]
        public event EventHandler KeyPress;

        /// <summary>
        /// The editor's KeyPress is wired here, so the sender is the inner editor, not this
        /// control.
        /// </summary>
        public void uTxtEditor_KeyPress(object sender, KeyPressEventArgs e) {
            if (KeyPress != null) {
                KeyPress(sender, e);
            }
        }

        public bool IsInEditMode{
            get {
                return uTxtEditor.IsInEditMode;
            }
        }

        public int SelectedRowIndex {
            get { 
                if (uDropDown.SelectedRow != null) {
                    return uDropDown.SelectedRow.Index;
                }
                else {
                    // -1 means no row is selected.
                    return -1;
                }
            }
        }

        public Object Value {
            get {
                return uTxtEditor.Value;
            }
            set {
                uTxtEditor.Value = value;
            }
        }

        private void uTxtEditor_Leave(object sender, EventArgs e)
        {
            // Hiding on leave also commits any selected row into the editor through
            // uDropDown_VisibleChanged.
            uDropDown.Hide();
        }


    }
}
