/*
 * Links checkboxes to controls: each Add wraps one checkbox and its controls in a new
 * CheckEnableControl, and RefreshValues re-checks every control's current text.
 */
using System.Collections.Generic;

namespace OBROTRA.UserProcess
{
    /// <summary>
    /// Collection of CheckEnableControl
    /// </summary>
    public class CkeckEnableControlCollection : List<CheckEnableControl>
    {
        public void Add(Infragistics.Win.UltraWinEditors.UltraCheckEditor checkEditor, List<System.Windows.Forms.Control> controls)
        {
            CheckEnableControl c = new CheckEnableControl(checkEditor);
            c.AddControlsRange(controls);
            base.Add(c);
        }

        public void Add(Infragistics.Win.UltraWinEditors.UltraCheckEditor checkEditor, System.Windows.Forms.Control control)
        {
            CheckEnableControl c = new CheckEnableControl(checkEditor);
            c.AddControl(control);
            base.Add(c);
        }

        public void RefreshValues()
        {
            // Refresh can only tick checkboxes, never untick them. A control whose text, with
            // underscores and percent signs removed and trimmed, is neither empty nor "0" ticks
            // its box.
            ForEach(cec => cec.RefreshControls());
        }
    }
}
