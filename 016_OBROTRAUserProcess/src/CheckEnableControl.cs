using System;
using System.Collections.Generic;
using Infragistics.Win.UltraWinEditors;
using System.Windows.Forms;

namespace OBROTRA.UserProcess
{
    /// <summary>
    /// Enable or disable control/s on changing checked state of a checkbox
    /// </summary>
    public class CheckEnableControl
    {
        private UltraCheckEditor checkControl;
        private List<Control> controls;

        public CheckEnableControl(UltraCheckEditor checkControl)
        {
            controls = new List<Control>();
            this.checkControl = checkControl;
            // The handler stays attached for the life of the check editor; nothing here detaches
            // it.
            checkControl.CheckedChanged += new EventHandler(checkControl_CheckedChanged);
        }

        /// <summary>
        /// CheckedChanged event
        /// </summary>
        private void checkControl_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in controls)
            {
                // Every registered field follows the box, so enabled state is set only on a
                // checked change, not at registration.
                c.Enabled = checkControl.Checked;
            }
        }

        /// <summary>
        /// TextChanged event
        /// </summary>
        private void item_TextChanged(object sender, EventArgs e)
        {
            // A field counts as filled only when, after removing underscores and percent signs and
            // trimming, something other than empty or a single "0" is left; for example "_1_%"
            // leaves "1" and ticks the box, while "__%" or " 0 " does not. The box is only ever
            // ticked here, never cleared.
            if (((Control)sender).Text != null && ((Control)sender).Text.Replace("_", string.Empty).Replace("%", string.Empty).Trim() != string.Empty && ((Control)sender).Text.Replace("_", string.Empty).Replace("%", string.Empty).Trim() != "0")
            {
                checkControl.Checked = true;
            }
        }

        /// <summary>
        /// Registers a control
        /// to enable/disable on changing a state of corresponding checkbox
        /// </summary>
        /// <param name="control">Control to enable/disable</param>
        public void AddControl(Control control)
        {
            controls.Add(control);
            control.TextChanged += new EventHandler(item_TextChanged);
        }

        /// <summary>
        /// Registers multiple controls
        /// to enable/disable on changing a state of corresponding checkbox
        /// </summary>
        /// <param name="controlsRange">List of controls to enable/disable</param>
        public void AddControlsRange(List<Control> controlsRange)
        {
            // Each control gets its own TextChanged handler, so adding the same control twice
            // attaches it twice.
            controls.AddRange(controlsRange);
            foreach (Control c in controlsRange)
            {
                c.TextChanged += new EventHandler(item_TextChanged);
            }
        }

        /// <summary>
        /// Refresh state of registered controls
        /// based on control's text value
        /// </summary>
        public void RefreshControls()
        {
            // Runs the text test on every registered field, so fields that already hold a value
            // tick the box; a box with all fields empty keeps its current state.
            controls.ForEach(c => item_TextChanged(c, null));
        }
    }
}
