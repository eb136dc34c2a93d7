/*
 * Tests the SimCore entry points and the SimCtrl calls that drive them. Each test checks the
 * SimErrors code a call returns, then reads values back by event id. Core state such as the recent
 * list lasts from one test to the next, so some tests reset it first or allow for leftover
 * entries. The assembly attribute in UtilsTests makes the tests run one at a time.
 */
using System;
using System.Windows.Forms;
using SimCtrlLib;
using Xunit;

public class SimCoreTests
{
	/// <summary>
	/// Sends a Get event with no input and a 4-byte output slot, and asserts success, so a failed
	/// read fails the test right there.
	/// </summary>
	internal static uint GetUInt(uint id)
	{
		uint value = 0;
		Assert.Equal(SimErrors.SIM_SUCCESS, SimCore.SimCoreHandleUInt32Event(simEvtType.simEvtTypeGet, id, 0, null, 0, ref value, sizeof(uint)));
		return value;
	}

	/// <summary>
	/// Each new Panel creates its window when Handle is read, which gives the simulator three
	/// distinct parents.
	/// </summary>
	internal static void Init(SimCtrl simCtrl)
	{
		Assert.Equal(SimErrors.SIM_SUCCESS, simCtrl.InitSimulator(new Panel().Handle, new Panel().Handle, new Panel().Handle));
	}

	[Fact]
	public void InitSimulatorHandsTheWindowsAndCommandLineToTheCore()
	{
		Panel skin = new Panel(), props = new Panel(), output = new Panel();
		Assert.Equal(SimErrors.SIM_SUCCESS, new SimCtrl().InitSimulator(skin.Handle, props.Handle, output.Handle));
		// The core holds handles as 32-bit words, so each handle is narrowed through int to uint
		// before comparing.
		Assert.Equal((uint)(int)skin.Handle, GetUInt(SimEvents.SIM_EVT_SKIN_PARENTWND));
		Assert.Equal((uint)(int)props.Handle, GetUInt(SimEvents.SIM_EVT_PROPS_PARENTWND));
		Assert.Equal((uint)(int)output.Handle, GetUInt(SimEvents.SIM_EVT_OUTPUT_PARENTWND));
		Assert.Equal(Environment.CommandLine, SimCore.SimCoreGet(SimEvents.SIM_EVT_COMMAND_LINE, 4096));
	}

	[Fact]
	public void StartSimulatorNeedsInitSimulator()
	{
		SimCtrl simCtrl = new SimCtrl();
		// Shutting down first removes any session left by an earlier test, so the first
		// StartSimulator is expected to fail.
		simCtrl.ShutDownSimulator();
		Assert.Equal(SimErrors.SIM_FAILED, simCtrl.StartSimulator());
		Init(simCtrl);
		Assert.Equal(SimErrors.SIM_SUCCESS, simCtrl.StartSimulator());
	}

	[Fact]
	public void ShutDownSimulatorEndsTheSession()
	{
		SimCtrl simCtrl = new SimCtrl();
		Init(simCtrl);
		simCtrl.StartSimulator();
		Assert.Equal(SimErrors.SIM_SUCCESS, simCtrl.ShutDownSimulator());
		Assert.Equal(SimErrors.SIM_FAILED, simCtrl.StartSimulator());
		// Once shut down, plain events such as reset are also rejected.
		Assert.Equal(SimErrors.SIM_FAILED, SimCore.SimCoreHandleEvent(simEvtType.simEvtTypeEvent, SimEvents.SIM_EVT_RESET));
	}

	[Fact]
	public void DevicePackSentComesBack()
	{
		Assert.Equal(SimErrors.SIM_SUCCESS, SimDevicePackEvent.Send("/packs/sent.dpk"));
		Assert.Equal("/packs/sent.dpk", SimCore.SimCoreGet(SimEvents.SIM_EVT_DEVICE_PACK, 256));
	}

	[Fact]
	public void SimCoreGetCutsAtTheBuffer()
	{
		// The 8 passed here is the string's length in characters.
		SimCore.SimCoreHandleEvent(simEvtType.simEvtTypeSet, SimEvents.SIM_EVT_MIFDIR, 0, "/mif/dir", 8);
		// A 4-character limit cuts "/mif/dir" to "/mif". The array overload fills the 3-slot
		// buffer with "/mi" and returns only a status.
		Assert.Equal("/mif", SimCore.SimCoreGet(SimEvents.SIM_EVT_MIFDIR, 4));
		char[] buffer = new char[3];
		Assert.Equal(SimErrors.SIM_SUCCESS, SimCore.SimCoreGet(SimEvents.SIM_EVT_MIFDIR, buffer));
		Assert.Equal("/mi", new string(buffer));
		Assert.Equal(SimErrors.SIM_UNSUPPORTED, SimCore.SimCoreGet(SimEvents.SIM_EVT_HELP_ABOUT, buffer));
	}

	[Fact]
	public void RecentListReadsBackByIterator()
	{
		// The list is newest first: the iterator from GetIterator moves forward one entry per Get,
		// giving new.dpk and then old.dpk.
		SimDevicePackEvent.Send("/packs/old.dpk");
		SimDevicePackEvent.Send("/packs/new.dpk");
		uint iterator = SimCore.GetIterator(simEvtType.simEvtTypeGet, SimEvents.SIM_EVT_MRU_LIST);
		char[] buffer = new char[256];
		Assert.Equal(SimErrors.SIM_SUCCESS, SimCore.SimCoreGet(SimEvents.SIM_EVT_MRU_LIST, iterator, buffer));
		Assert.Equal("/packs/new.dpk", CommonUtils.Utils.StringZToString(buffer));
		Assert.Equal(SimErrors.SIM_SUCCESS, SimCore.SimCoreGet(SimEvents.SIM_EVT_MRU_LIST, iterator, buffer));
		Assert.Equal("/packs/old.dpk", CommonUtils.Utils.StringZToString(buffer));
		// The loop skips entries left by earlier tests and checks that new.dpk does not appear
		// twice. The exhausted iterator then reports SIM_END_ITERATION, and the uint overload does
		// too.
		uint status;
		while ((status = SimCore.SimCoreGet(SimEvents.SIM_EVT_MRU_LIST, iterator, buffer)) == SimErrors.SIM_SUCCESS)
			Assert.NotEqual("/packs/new.dpk", CommonUtils.Utils.StringZToString(buffer));
		Assert.Equal(SimErrors.SIM_END_ITERATION, status);
		uint[] words = new uint[64];
		Assert.Equal(SimErrors.SIM_END_ITERATION, SimCore.SimCoreHandleEvent(simEvtType.simEvtTypeGet, SimEvents.SIM_EVT_MRU_LIST, iterator, null, 0, ref words, 256));
		// An iterator value the core did not issue gives SIM_ITERATOR_MISMATCH.
		Assert.Equal(SimErrors.SIM_ITERATOR_MISMATCH, SimCore.SimCoreGet(SimEvents.SIM_EVT_MRU_LIST, iterator + 1, buffer));
	}

	[Fact]
	public void EventsAndValuesReachTheCore()
	{
		SimCtrl simCtrl = new SimCtrl();
		Init(simCtrl);
		simCtrl.StartSimulator();
		// Events succeed only after InitSimulator and StartSimulator.
		Assert.Equal(SimErrors.SIM_SUCCESS, SimCore.SimCoreHandleEvent(simEvtType.simEvtTypeEvent, SimEvents.SIM_EVT_RESET));
		UiItemEventData show = new UiItemEventData();
		show.eventType = UiItemEventData.Show;
		Assert.Equal(SimErrors.SIM_SUCCESS, SimCore.SimCoreHandleEvent(simEvtType.simEvtTypeEvent, SimEvents.SIM_EVT_TOOLS_GROUP, 0, show));
		// 321 is sent as one uint of size 4 and read back unchanged. A Set that carries no data
		// gives SIM_BADPARAM.
		Assert.Equal(SimErrors.SIM_SUCCESS, SimCore.SimCoreHandleEvent(simEvtType.simEvtTypeSet, SimEvents.SIM_EVT_SKIN_WIDTH, 0, new uint[] { 321 }, sizeof(uint)));
		Assert.Equal(321u, GetUInt(SimEvents.SIM_EVT_SKIN_WIDTH));
		Assert.Equal(SimErrors.SIM_BADPARAM, SimCore.SimCoreHandleEvent(simEvtType.simEvtTypeSet, SimEvents.SIM_EVT_SKIN_HEIGHT));
	}

	[Fact]
	public void CallbacksTurnIntoManagedObjects()
	{
		simMRUListData recent = null;
		// Each callback turns the temporary native struct into a managed simMRUListData, so after
		// the sends recent holds the list from the last call.
		MRUEventHandlerDelegate handler = delegate(uint eventType, uint userData, uint id, ref simMRUListDataTmp data, uint size, ref uint dataOut, uint sizeOut)
		{
			recent = new simMRUListData(data);
			return SimErrors.SIM_SUCCESS;
		};
		// 7 is the user data. Registering with true adds the handler and false removes it;
		// removing it a second time gives SIM_BADPARAM.
		Assert.Equal(SimErrors.SIM_SUCCESS, SimCore.SimCoreRegister(7, SimEvents.SIM_EVT_MRU_LIST, handler, true));
		SimDevicePackEvent.Send("/packs/a.dpk");
		SimDevicePackEvent.Send("/packs/b.dpk");
		// Sending a.dpk again moves it back to the front without adding a duplicate, so the list
		// runs a, b with exactly one a.
		SimDevicePackEvent.Send("/packs/a.dpk");
		Assert.Equal(SimErrors.SIM_SUCCESS, SimCore.SimCoreRegister(7, SimEvents.SIM_EVT_MRU_LIST, handler, false));
		Assert.Equal(SimErrors.SIM_BADPARAM, SimCore.SimCoreRegister(7, SimEvents.SIM_EVT_MRU_LIST, handler, false));
		Assert.Equal(new[] { "/packs/a.dpk", "/packs/b.dpk" }, new[] { recent.items[0], recent.items[1] });
		Assert.Single(recent.items, "/packs/a.dpk");
		Assert.Equal("", recent.bitmapFileName);

		// Only eventId and name are set; the prompt pointer left at zero comes out as null.
		simUiItemDataTemp native = new simUiItemDataTemp();
		native.eventId = SimEvents.SIM_EVT_TOOLS_GROUP;
		native.name = System.Runtime.InteropServices.Marshal.StringToHGlobalUni("Tools");
		simUiItemData item = new simUiItemData(native);
		Assert.Equal("Tools", item.name);
		Assert.Null(item.prompt);
	}
}
