/*
 * Tests SimCtrl as a host sees it: triggering actions, enabled and checked states, StateChanged
 * notifications, and properties named by event identifier strings.
 */
using System.Collections.Generic;
using SimCtrlLib;
using VSPlugins;
using Xunit;

public class SimCtrlTests
{
	[Fact]
	public void HostActionsReachTheSimulator()
	{
		SimCtrl simCtrl = new SimCtrl();
		// GetWinId reports the control's own handle narrowed to 32 bits.
		Assert.Equal((uint)(int)simCtrl.Handle, simCtrl.GetWinId());
		simCtrl.TriggerAction(VSAction.eActionSimulatorLoadDevice, "/packs/host.dpk");
		Assert.Equal("/packs/host.dpk", SimCore.SimCoreGet(SimEvents.SIM_EVT_DEVICE_PACK, 256));
		simCtrl.TriggerAction(VSAction.eActionSimulatorChangeAppletDir, "/applets");
		// The applet directory can be read back as the SIM_EVT_APPDIR property.
		Assert.Equal("/applets", simCtrl.GetProperty("SIM_EVT_APPDIR"));
	}

	[Fact]
	public void ViewTogglesFlipTheirCheckedState()
	{
		SimCtrl simCtrl = new SimCtrl();
		List<StateChangedEventArgs> changes = new List<StateChangedEventArgs>();
		simCtrl.StateChanged += (sender, e) => changes.Add(e);
		// Each trigger flips the checked state and raises exactly one StateChanged. eActionOpen is
		// not a simulator action, so it raises nothing and the count stays at 2.
		simCtrl.TriggerAction(VSAction.eActionSimulatorViewOutputWindow, null);
		Assert.True(simCtrl.IsChecked(VSAction.eActionSimulatorViewOutputWindow));
		simCtrl.TriggerAction(VSAction.eActionSimulatorViewOutputWindow, null);
		Assert.False(simCtrl.IsChecked(VSAction.eActionSimulatorViewOutputWindow));
		Assert.Equal(new[] { VSButtonState.eButtonStateOn, VSButtonState.eButtonStateOff }, changes.ConvertAll(e => e.bsChecked).ToArray());
		Assert.All(changes, e => Assert.Equal(VSAction.eActionSimulatorViewOutputWindow, e.vsAction));
		simCtrl.TriggerAction(VSAction.eActionOpen, null);
		Assert.Equal(2, changes.Count);
	}

	[Fact]
	public void InitSimulatorEnablesTheSimulatorActions()
	{
		SimCtrl simCtrl = new SimCtrl();
		SimCoreTests.Init(simCtrl);
		// Initialisation enables the simulator actions but not the dynamic menu item or
		// non-simulator actions such as Save; shutting down disables them again.
		Assert.True(simCtrl.IsEnabled(VSAction.eActionSimulatorLoadDevice));
		Assert.True(simCtrl.IsEnabled(VSAction.eActionSimulatorViewOutputProperties));
		Assert.False(simCtrl.IsEnabled(VSAction.eActionSimulatorDynamicMenuItem));
		Assert.False(simCtrl.IsEnabled(VSAction.eActionSave));
		simCtrl.ShutDownSimulator();
		Assert.False(simCtrl.IsEnabled(VSAction.eActionSimulatorLoadDevice));
	}

	[Fact]
	public void UpdateActionsAnnouncesEachActionOnce()
	{
		SimCtrl simCtrl = new SimCtrl();
		List<VSAction> announced = new List<VSAction>();
		simCtrl.StateChanged += (sender, e) => announced.Add(e.vsAction);
		simCtrl.UpdateActions();
		// Every action from 0 through eActionSimulatorLast is announced, which gives Last + 1
		// events; the set comparison shows there are no repeats.
		Assert.Equal((int)VSAction.eActionSimulatorLast + 1, announced.Count);
		Assert.Equal(announced.Count, new HashSet<VSAction>(announced).Count);
	}

	[Fact]
	public void PropertiesAreTheSimulatorsValues()
	{
		SimCtrl simCtrl = new SimCtrl();
		simCtrl.SetProperty("SIM_EVT_FSROOT", "/fs/root");
		Assert.Equal("/fs/root", simCtrl.GetProperty("SIM_EVT_FSROOT"));
		// Setting an unknown name has no effect, and reading it returns an empty string.
		simCtrl.SetProperty("NoSuchEvent", "x");
		Assert.Equal("", simCtrl.GetProperty("NoSuchEvent"));
	}
}
