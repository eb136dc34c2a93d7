using System;

namespace VSPlugins
{
	/// <summary>
	/// The interface a plugin implements to be driven by the host environment.
	/// </summary>
	public interface IVSPlugin
	{
		/// <summary>
		/// The methods below are called by the host to query and drive plugin actions.
		/// </summary>
		uint GetWinId();

		void TriggerAction(VSAction vsAction, string optionalParameters);

		bool IsEnabled(VSAction vsAction);

		bool IsChecked(VSAction vsAction);

		void UpdateActions();

		string GetProperty(string propertyName);

		void SetProperty(string propertyName, string propertyVal);

		void TriggerStateChanged(VSAction vsAction, VSButtonState enabled, VSButtonState bsChecked);

		/// <summary>
		/// Raised to tell the host that an action's enabled or checked state has changed.
		/// </summary>
		event EventHandler<StateChangedEventArgs> StateChanged;
	}
}
