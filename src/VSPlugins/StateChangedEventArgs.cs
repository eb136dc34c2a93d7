using System;
using CommonUtils;

namespace VSPlugins
{
	/// <summary>
	/// The event args class sent to StateChanged subscribers.
	/// </summary>
	public class StateChangedEventArgs : EventArgs
	{
		// VSAction of the state that changed.
		public readonly VSAction vsAction;

		// New enabled button state.
		public readonly VSButtonState bsEnabled;

		// New checked button state.
		public readonly VSButtonState bsChecked;

		/// <summary>
		/// The fields are readonly, so the arguments are fixed for the life of the object.
		/// </summary>
		public StateChangedEventArgs(VSAction vsAction, VSButtonState bsEnabled, VSButtonState bsChecked)
		{
			this.vsAction = vsAction;
			this.bsEnabled = bsEnabled;
			this.bsChecked = bsChecked;
		}
	}
}
