/*
 * Windows Forms control that lets the host environment drive the simulator through the plugin
 * interface. Its lifecycle calls forward to SimCore, and on success or shutdown it switches the
 * four simulator actions on or off. Enabled and checked state is held per action in two arrays
 * indexed by VSAction, and every change goes through TriggerStateChanged, which records the state
 * and then raises StateChanged. Property names are matched by reflection against the constant
 * names in SimEvents.
 */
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
			if (StateChanged != null)
			{
				StateChanged = null;
			}
			InitializeComponent();
		}

		#region IVSPlugin Members

		public uint InitSimulator(IntPtr hWndSkinParent, IntPtr hWndPropsParent, IntPtr hWndOutputParent)
		{
			uint dwRet = SimErrors.SIM_SUCCESS;
			try
			{
				dwRet = SimCore.InitSimulator(hWndSkinParent, hWndPropsParent, hWndOutputParent);
				if (dwRet == SimErrors.SIM_SUCCESS)
				{
					// Actions are switched on only when the native init reports SIM_SUCCESS.
					EnableActions(VSButtonState.eButtonStateOn);
				}
			}
			catch (Exception ex)
			{
				// An exception is shown to the user in a message box and turned into SIM_FAILED,
				// so the caller still gets a status code.
				MessageBox.Show(ex.Message);
				dwRet = SimErrors.SIM_FAILED;
			}
			return dwRet;
		}

		public uint StartSimulator()
		{
			return SimCore.StartPlugins();
		}

		public uint ShutDownSimulator()
		{
			uint dwRet = SimCore.Exit();

			// Actions are switched off whatever status Exit returned.
			EnableActions(VSButtonState.eButtonStateOff);
			return dwRet;
		}

		// The actions that TriggerAction performs.
		private static readonly VSAction[] simulatorActions = new VSAction[] {
			VSAction.eActionSimulatorLoadDevice,
			VSAction.eActionSimulatorChangeAppletDir,
			VSAction.eActionSimulatorViewOutputWindow,
			VSAction.eActionSimulatorViewOutputProperties};

		// Recorded enabled and checked state of each action, indexed by VSAction.
		private VSButtonState[] m_enabled = new VSButtonState[(int)VSAction.eActionSimulatorLast + 1];
		/// <summary>
		/// Length is eActionSimulatorLast + 1, which is 22: slots 0 to 14 for common actions and 15
		/// to 21 for simulator actions. Every VSAction value therefore has a slot.
		/// </summary>
		private VSButtonState[] m_checked = new VSButtonState[(int)VSAction.eActionSimulatorLast + 1];

		private void EnableActions(VSButtonState enabled)
		{
			foreach (VSAction vsAction in simulatorActions)
			{
				// Only the enabled state changes; each action keeps the checked state already
				// stored for it.
				TriggerStateChanged(vsAction, enabled, m_checked[(int)vsAction]);
			}
		}

		public uint GetWinId()
		{
			return (uint)(int)Handle;
		}

		public void TriggerAction(VSAction vsAction, string optionalParameters)
		{
			// Actions not listed here, including every common action and the dynamic items, are
			// ignored.
			switch (vsAction)
			{
				case VSAction.eActionSimulatorLoadDevice:
					SimDevicePackEvent.Send(optionalParameters);
					break;
				case VSAction.eActionSimulatorChangeAppletDir:
					// The length is given in characters, not bytes.
					SimCore.SimCoreHandleEvent(simEvtType.simEvtTypeSet, SimEvents.SIM_EVT_APPDIR, 0,
						optionalParameters, (uint)optionalParameters.Length);
					break;
				case VSAction.eActionSimulatorViewOutputWindow:
				case VSAction.eActionSimulatorViewOutputProperties:
					// Toggles the checked state and keeps the enabled state: a checked action
					// becomes Off, any other becomes On.
					TriggerStateChanged(vsAction, m_enabled[(int)vsAction],
						IsChecked(vsAction) ? VSButtonState.eButtonStateOff : VSButtonState.eButtonStateOn);
					break;
			}
		}

		public bool IsEnabled(VSAction vsAction)
		{
			return m_enabled[(int)vsAction] == VSButtonState.eButtonStateOn;
		}

		public bool IsChecked(VSAction vsAction)
		{
			return m_checked[(int)vsAction] == VSButtonState.eButtonStateOn;
		}

		public void UpdateActions()
		{
			// Re-raises StateChanged with the stored state for every action from 0 through 21.
			for (VSAction vsAction = VSAction.eActionCommonFirst; vsAction <= VSAction.eActionSimulatorLast; vsAction++)
			{
				TriggerStateChanged(vsAction, m_enabled[(int)vsAction], m_checked[(int)vsAction]);
			}
		}

		// The SimEvents id of that name, or null where SimEvents holds no such name.
		private static object SimEventId(string propertyName)
		{
			// GetField finds a public static field by its exact name, consts included;
			// "SIM_EVT_APPDIR" gives its boxed uint, and an unknown name gives null.
			System.Reflection.FieldInfo field = typeof(SimEvents).GetField(propertyName);
			return (field != null) ? field.GetValue(null) : null;
		}

		public string GetProperty(string propertyName)
		{
			object id = SimEventId(propertyName);
			// An unknown name gives ""; a known one reads at most 1024 chars.
			return (id != null) ? SimCore.SimCoreGet((uint)id, 1024) : "";
		}

		public void SetProperty(string propertyName, string propertyVal)
		{
			object id = SimEventId(propertyName);
			if (id != null)
			{
				// An unknown name is silently ignored; the value is sent with its length in
				// characters.
				SimCore.SimCoreHandleEvent(simEvtType.simEvtTypeSet, (uint)id, 0, propertyVal, (uint)propertyVal.Length);
			}
		}

		public void TriggerStateChanged(VSAction vsAction, VSButtonState enabled, VSButtonState bsChecked)
		{
			// The state is stored before the event is raised, so handlers that call IsEnabled or
			// IsChecked see the new values.
			m_enabled[(int)vsAction] = enabled;
			m_checked[(int)vsAction] = bsChecked;

			if (StateChanged != null)
			{
				StateChanged(this, new StateChangedEventArgs(vsAction, enabled, bsChecked));
			}
		}

		public event EventHandler<StateChangedEventArgs> StateChanged;

		#endregion
	}
}
