/*
 * Lists three button states, numbered 0 through 2.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace VSPlugins {
    public enum VSButtonState {
        /// <summary>
        /// First and Last reuse the end states' values to mark the range.
        /// </summary>
        eButtonFirst = 0,
        eButtonStateIndeterminate = 0,
        eButtonStateOff = 1,
        eButtonStateOn = 2,
        eButtonStateLast = 2,
	}
}
