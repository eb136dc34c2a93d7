using System;
using System.Windows.Forms;
using System.Runtime;
using CommonUtils;

using VSPlugins;


namespace SimCtrlLib
{
	public partial class SimCtrl : UserControl, IVSPlugin
	{
		public SimCtrl()
		{
			// On a fresh instance the event is always null, so this block never runs.
			if (StateChanged != null)
			{
				StateChanged = null;
			}
			InitializeComponent();
		}

		#region IVSPlugin Members

		public uint InitSimulator(IntPtr hWndSkinParent, IntPtr hWndPropsParent, IntPtr hWndOutputParent)
		{
			// Any managed exception from the native call is shown in a message box and reported as
			// SIM_FAILED.
			uint dwRet = SimErrors.SIM_SUCCESS;
			try
			{
				return SimCore.InitSimulator(hWndSkinParent, hWndPropsParent, hWndOutputParent);
			}
			catch (Exception ex)
			{
				string msg = ex.Message;
				MessageBox.Show(msg);
				dwRet = SimErrors.SIM_FAILED;
			}
			return dwRet;
		}

		public uint StartSimulator()
		{
			// Starting sends SIM_EVT_START, and shutdown sends SIM_EVT_STOP instead of
			// SIM_EVT_EXIT.
			return SimCore.StartPluings();
		}

		public uint ShutDownSimulator()
		{
			uint dwRet = SimCore.Exit();

			return dwRet;
		}

		/// <summary>
		/// Calls itself with no end, so any call ends in a stack overflow.
		/// </summary>
		public uint GetWinId()
		{
			return GetWinId();
		}

		/// <summary>
		/// The plugin action members below are empty; they do nothing or answer false or "".
		/// </summary>
		public void TriggerAction(VSAction vsAction, string optionalParameters)
		{
		}

		public bool IsEnabled(VSAction vsAction)
		{
			return false;
		}

		public bool IsChecked(VSAction vsAction)
		{
			return false;
		}

		public void UpdateActions()
		{
		}

		public string GetProperty(string propertyName)
		{
			return "";
		}

		public void SetProperty(string propertyName, string propertyVal)
		{
		}

		public void TriggerStateChanged(VSAction vsAction, VSButtonState enabled, VSButtonState bsChecked)
		{
		}

		public event EventHandler<StateChangedEventArgs> StateChanged;

		#endregion
	}
}
