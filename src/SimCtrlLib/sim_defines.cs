/*
 * Constants shared with the native simulator: the status codes its calls return, the ids passed as
 * the event id or payload class id, and UI state flags. SimCtrl looks up SimEvents fields by name
 * through reflection, so renaming a constant changes which property names GetProperty and
 * SetProperty accept.
 */
namespace SimCtrlLib
{
	public struct SimErrors
	{
		/// <summary>
		/// Results are compared against SIM_SUCCESS, and SIM_FAILED is returned in its place when a
		/// managed exception is caught.
		/// </summary>
		public const uint SIM_SUCCESS = 0;
		/// <summary>
		/// Each failure code is a distinct power of two, 1 through 256 with 64 unused, so no two
		/// codes share a bit.
		/// </summary>
		public const uint SIM_FAILED = 1;
		public const uint SIM_UNSUPPORTED = 2;
		public const uint SIM_BADPARAM = 4;
		public const uint SIM_UNKNOWN_ERROR = 8;
		public const uint SIM_ITERATOR_MISMATCH = 16;
		public const uint SIM_END_ITERATION = 32;
		public const uint SIM_USER_CANCELLED = 128;
		public const uint SIM_ERR_UNSAVED_DATA = 256;
	} // SimErrors

	public struct SimEvents
	{
		// Custom event ids.
		public const uint SIM_EVT_RESET = 0x106FD1F;
		public const uint SIM_EVT_PUSH_BUTTON = 0x106FD20;
		/// <summary>
		/// SimCtrl sets this with the applet directory string that the host passes to the
		/// change-applet-dir action.
		/// </summary>
		public const uint SIM_EVT_APPDIR = 0x1070A4F;
		public const uint SIM_EVT_MIFDIR = 0x1070A50;
		public const uint SIM_EVT_APPLET = 0x1071B60;
		public const uint SIM_EVT_EXTAPPDIR = 0x1070A52;
		public const uint SIM_EVT_EXTMIFDIR = 0x1071120;
		public const uint SIM_EVT_FINAL_APP_END = 0x10753D5;

		public const uint SIMPLUGIN_ITEM_VERSION = 0x103CBA3;
		public const uint SIMPLUGIN_ITEM_NAME = 0x103CBA4;

		/// <summary>
		/// SIM_EVT_INIT, SIM_EVT_START and SIM_EVT_STOP are the ids sent by SimCore.InitSimulator,
		/// StartPlugins and Exit.
		/// </summary>
		public const uint SIM_EVT_INIT = 0x1071107;              // Initialize the console
		public const uint SIM_EVT_FSROOT = 0x1071108;             // Fs root directory of the applications
		public const uint SIM_EVT_EXIT = 0x1071116;               // Clean up the console
		public const uint SIM_EVT_DEBUG_OUTPUT = 0x1070B00;       // Send debug output to a plugin window

		public const uint SIM_EVT_START = 0x107135D;
		public const uint SIM_EVT_STOP = 0x107135E;

		// Get/Set skin parent wnd event id
		public const uint SIM_EVT_SKIN_PARENTWND = 0x1070A51;
		/// <summary>
		/// The parent window ids above are not sent as event ids; InitSimulator uses them as class
		/// ids of its payload entries.
		/// </summary>
		public const uint SIM_EVT_SKIN_WIDTH = 0x1071BFC;
		public const uint SIM_EVT_SKIN_HEIGHT = 0x1071BFD;
		public const uint SIM_EVT_SKIN_SIZE = 0x1271BFD;
		public const uint SIM_EVT_SKIN_DIMENSIONS = 0x1072753;

		// Get/Set output parent wnd event id
		public const uint SIM_EVT_OUTPUT_PARENTWND = 0x107213D;

		// Get/Set props parent wnd event id
		public const uint SIM_EVT_PROPS_PARENTWND = 0x1072140;

		// Get/Set device pack information
		public const uint SIM_EVT_DEVICE_PACK = 0x1070A53;

		public const uint SIM_EVT_HELP_CONTENTS = 0x107252B;
		public const uint SIM_EVT_HELP_ABOUT = 0x107252C;

		public const uint SIM_EVT_MRU_LIST = 0x1072D0B;

		public const uint SIM_EVT_PROCESSING_START = 0x1073383;
		public const uint SIM_EVT_PROCESSING_END = 0x1073384;

		public const uint SIM_EVT_UPDATE_STATUS_PANEL = 0x1073C20;

		public const uint SIM_STATUS_PANEL_KEEPWIDTH = 0xffffffff;

		// Session environment related
		public const uint SIM_EVT_COMMAND_LINE = 0x1073C21;

		public const uint SIM_EVT_INSERT_UI = 0x1073385;

		/// <summary>
		/// In each pair the first value is 0 and the second a separate bit, so a state word of 3
		/// has both CHECKED and DISABLED set.
		/// </summary>
		public const uint UISTATE_UNCHECKED = 0;
		public const uint UISTATE_CHECKED = 1;
		public const uint UISTATE_ENABLED = 0;
		public const uint UISTATE_DISABLED = 2;
		public const uint UISTATE_AVAILABLE = 0;
		public const uint UISTATE_UNAVAILABLE = 4;
		public const uint UISTATE_NO_PARENT = 0;
		public const uint UISTATE_USES_PARENT = 8;
		/// <summary>
		/// CAN_APPLY and CAN_REVERT are further single bits, 16 and 32, with no zero partner.
		/// </summary>
		public const uint UISTATE_CAN_APPLY = 16;
		public const uint UISTATE_CAN_REVERT = 32;

		public const uint SIM_EVT_TOOLS_GROUP = 0x1073397;
		public const uint SIM_EVT_SETTINGS_GROUP = 0x1073398;
		public const uint SIM_EVT_FEATURES_GROUP = 0x10734F6;

		public const uint SIM_EVT_SUSPEND = 0x106FD1D;
		public const uint SIM_EVT_RESUME = 0x106FD1E;

	} // SimEvents

}
