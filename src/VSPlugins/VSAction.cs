namespace VSPlugins
{
	/// <summary>
	/// The list of actions relevant to the VisualStudio environment.
	/// </summary>
	public enum VSAction
	{
		// Order must match Visual Studio VSCommands.cs struct!
		// Common commands usually have a standardized action.
		eActionCommonFirst = 0,
		eActionNew = eActionCommonFirst,
		eActionOpen,
		eActionSave,
		eActionSaveAs,
		eActionRecentFiles,
		eActionRevertToSaved,
		eActionPageSetup,
		eActionPrint,
		eActionPreferences,
		eActionCut,
		eActionCopy,
		eActionPaste,
		eActionUndo,
		eActionRedo,
		eActionDelete,
		eActionCommonLast = eActionDelete,

		/// <summary>
		/// Follows eActionDelete, so it takes the value 15.
		/// </summary>
		eActionSimulatorFirst,
		eActionSimulatorLoadDevice = eActionSimulatorFirst,
		eActionSimulatorChangeAppletDir,
		eActionSimulatorViewOutputWindow, // Toggle.
		eActionSimulatorViewOutputProperties, // Toggle.
		eActionSimulatorDynamicMenuItem,	// The plugin must do interesting things to support this type.
		eActionSimulatorDynamicToolBarItem,	// The plugin must do interesting things to support this type.
		eActionSimulatorDynamicStatusBarItem,	// The plugin must do interesting things to support this type.
		/// <summary>
		/// Range bounds are aliases; code that iterates First..Last covers each action once.
		/// </summary>
		eActionSimulatorLast = eActionSimulatorDynamicStatusBarItem
	};
}
