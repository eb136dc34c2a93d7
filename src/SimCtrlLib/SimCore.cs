/*
 * Static wrapper over the three C entry points of Simulator.dll: SimCoreRegister,
 * SimCoreGetIterator and SimCoreHandleEvent. Each entry point is declared several times, so the
 * delegate or array type chosen decides how arguments are marshalled. The public overloads wrap
 * single values into one-element arrays, give sizes in bytes, and copy native output back into ref
 * parameters. InitSimulator, StartPlugins and Exit build SimEvtData arrays through
 * SimEvtDataHelper and send the SIM_EVT_INIT, SIM_EVT_START and SIM_EVT_STOP events as
 * simEvtTypeEvent calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using CommonUtils;

namespace SimCtrlLib
{
	/// <summary>
	/// Under code access security, every caller up the stack must hold unmanaged code permission
	/// before any member of this class runs.
	/// </summary>
	[SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode)]

	//the class implements access functions to the standard C interface of the SimulatorDesk
	public class SimCore
	{
		/// <summary>
		/// The IntPtr form takes a raw function pointer; the MRU and Status overloads below convert
		/// their delegates with GetFunctionPointerForDelegate and pass them through here.
		/// </summary>
		[DllImport("Simulator.dll", EntryPoint="SimCoreRegister", CallingConvention=CallingConvention.Cdecl)]
		private static extern uint CSimCoreRegister(uint dwUserData, uint dwEventCode, IntPtr eventHandler, bool bRegister);

		[DllImport("Simulator.dll", EntryPoint="SimCoreRegister", CallingConvention=CallingConvention.Cdecl)]
		// Used to register a Standard Event
		private static extern uint CSimCoreRegister(uint dwUserData, uint dwEventCode,
			StandardEventHandlerDelegate eventHandler, bool bRegister);

		[DllImport("Simulator.dll", EntryPoint="SimCoreRegister", CallingConvention=CallingConvention.Cdecl)]
		public static extern  uint CSimCoreRegister(uint dwUserData, uint dwEventCode,
															 UInt32EventHandlerDelegate eventHandler,bool bRegister);

		// Used to register an MRU event.
		[DllImport("Simulator.dll", EntryPoint="SimCoreRegister", CallingConvention=CallingConvention.Cdecl)]
		private static extern uint CSimCoreRegister(uint dwUserData, uint dwEventCode,
			MRUEventHandlerDelegate eventHandler, bool bRegister);

		// Used to register an Ui Item event
		[DllImport("Simulator.dll", EntryPoint="SimCoreRegister", CallingConvention=CallingConvention.Cdecl)]
		private static extern uint CSimCoreRegister(uint dwUserData, uint dwEventCode,
			UiItemEventHandlerDelegate eventHandler, bool bRegister);

		/// <summary>
		/// Passes straight through to the native SimCoreGetIterator; the value it returns is what
		/// the dwIterator argument of the HandleEvent overloads takes.
		/// </summary>
		[DllImport("Simulator.dll", EntryPoint="SimCoreGetIterator", CallingConvention=CallingConvention.Cdecl)]
		private static extern uint CSimCoreGetIterator(uint dwEventType, uint dwEventID);

		// Send an event or get status, iterator version with input dataEvtData
		[DllImport("Simulator.dll", EntryPoint="SimCoreHandleEvent", CallingConvention=CallingConvention.Cdecl)]
		private static extern uint CSimCoreHandleEvent(uint dwEventType, uint dwId, uint dwIterator,
			SimEvtData[] simEvtDataIn, uint sizeEvtDataIn,
			[Out]uint[] simEvtDataOut, uint sizeEvtDataOut);

		// Send an event or get status, iterator version with input data EvtUiItemData
		[DllImport("Simulator.dll", EntryPoint="SimCoreHandleEvent", CallingConvention=CallingConvention.Cdecl)]
		private static extern uint CSimCoreHandleEvent(uint dwEventType, uint dwId, uint dwIterator,
			UiItemEventData[] simEvtDataIn, uint sizeEvtDataIn,
			[Out]uint[] simEvtDataOut, uint sizeEvtDataOut);

		/// <summary>
		/// Public raw form: the uint arrays are marshalled as native arrays, and the sizes are
		/// passed unchanged, so the caller must give them in the units the native side expects.
		/// </summary>
		[DllImport("Simulator.dll", EntryPoint="SimCoreHandleEvent", CallingConvention=CallingConvention.Cdecl)]
		public static extern uint CSimCoreHandleEvent(uint dwEventType, uint dwId, uint dwIterator,
			uint[] simEvtDataIn, uint sizeEvtDataIn,
			[Out]uint[] simEvtDataOut, uint sizeEvtDataOut);

		/// <summary>
		/// CharSet.Unicode marshals the char[] output as UTF-16, which is how SimCoreGet reads text
		/// back.
		/// </summary>
		[DllImport("Simulator.dll", EntryPoint="SimCoreHandleEvent", CallingConvention=CallingConvention.Cdecl, CharSet=CharSet.Unicode)]
		public static extern uint CSimCoreHandleEvent(uint dwEventType, uint dwId, uint dwIterator,
			uint[] simEvtDataIn, uint sizeEvtDataIn,
			[Out]char[] simEvtDataOut, uint sizeEvtDataOut);

		/// <summary>
		/// The input string goes out as UTF-16 because of CharSet.Unicode; callers in this code
		/// pass its length in characters, not bytes.
		/// </summary>
		[DllImport("Simulator.dll", EntryPoint="SimCoreHandleEvent", CallingConvention=CallingConvention.Cdecl, CharSet=CharSet.Unicode)]
		private static extern uint CSimCoreHandleEvent(uint dwEventType, uint dwId, uint dwIterator,
			 string simEvtDataIn, uint sizeEvtDataIn,
			 [Out]uint[] simEvtDataOut, uint sizeEvtDataOut);

		/// <summary>
		/// Runs once, before the first static member is used; InitSimCore has an empty body, so the
		/// call does nothing more.
		/// </summary>
		static SimCore()
		{
			//TO MAKE SURE WE INITIALIZE THIS CONTROL
			InitSimCore();
		}

		public static uint SimCoreHandleEvent(uint eventType, uint id, uint iterator,
			UiItemEventData dataIn)
		{
			UiItemEventData[] simEvtDataIn = new UiItemEventData[]{dataIn};

			// The size is that of one UiItemEventData, two uints or 8 bytes. No output buffer is
			// given, so the native side gets null with size 0.
			return CSimCoreHandleEvent(eventType, id, iterator, simEvtDataIn, (uint)Marshal.SizeOf(dataIn), null, 0);
		}

		public static string SimCoreGet(uint id, uint maxLength)
		{
			//we have to make sure that the string is long enough, so we allocate a character array
			char[] buffer = new char[maxLength];

			SimCoreGet( id, buffer );

			return Utils.StringZToString(buffer);
		}

		public static uint SimCoreGet(uint id, [Out]char[] simEvtDataOut)
		{
			// The output size goes in bytes: Length times 2, so 1024 chars gives 2048.
			return CSimCoreHandleEvent(simEvtType.simEvtTypeGet, id, 0, null, 0, simEvtDataOut, (uint)(simEvtDataOut.Length * sizeof(char)));
		}

		public static uint SimCoreGet(uint id, uint iterator, [Out]char[] simEvtDataOut)
		{
			// Same as the overload above, but it reads one step of an iteration obtained from
			// GetIterator.
			return CSimCoreHandleEvent(simEvtType.simEvtTypeGet, id, iterator, null, 0, simEvtDataOut, (uint)(simEvtDataOut.Length * sizeof(char)));
		}

		public static uint SimCoreRegister(uint dwUserData, uint dwEventCode,
			UInt32EventHandlerDelegate eventHandler,bool bRegister)
		{
			return CSimCoreRegister( dwUserData, dwEventCode, eventHandler, bRegister );
		}

		public static uint SimCoreRegister(uint dwUserData, uint dwEventCode,
			StandardEventHandlerDelegate eventHandler, bool bRegister)
		{
			return CSimCoreRegister(dwUserData, dwEventCode, eventHandler, bRegister);
		}

		public static uint SimCoreRegister(uint dwUserData, uint dwEventCode,
			MRUEventHandlerDelegate eventHandler, bool bRegister)
		{
			// MRU handlers take their data by ref struct, so they go through the IntPtr
			// declaration as a raw function pointer.
			return CSimCoreRegister(dwUserData, dwEventCode, Marshal.GetFunctionPointerForDelegate(eventHandler), bRegister);
		}

		public static uint SimCoreRegister(uint dwUserData, uint dwEventCode,
			StatusEventHandlerDelegate eventHandler, bool bRegister)
		{
			// Status handlers have no matching extern, so they are converted to a pointer the same
			// way as MRU handlers.
			return CSimCoreRegister(dwUserData, dwEventCode, Marshal.GetFunctionPointerForDelegate(eventHandler), bRegister);
		}

		public static uint SimCoreRegister(uint dwUserData, uint dwEventCode,
			UiItemEventHandlerDelegate eventHandler, bool bRegister)
		{
			return CSimCoreRegister(dwUserData, dwEventCode, eventHandler, bRegister);
		}

		public static uint GetIterator(uint dwEventType, uint dwEventID)
		{
			return CSimCoreGetIterator(dwEventType, dwEventID);
		}

		public static uint SimCoreHandleEvent(uint dwEventType, uint dwId, uint dwIterator,
			SimEvtData[] simEvtDataIn, uint sizeEvtDataIn)
		{
			// A one-element output buffer; the size passed below is its first element, which has
			// just been created and is therefore 0.
			uint[] simEvtDataOut = new uint[1];

			return CSimCoreHandleEvent(dwEventType, dwId, dwIterator,
				simEvtDataIn, sizeEvtDataIn,
				simEvtDataOut, simEvtDataOut[0]);
		}

		public static uint SimCoreHandleEvent(uint dwEventType, uint dwId, uint dwIterator,
			SimEvtData[] simEvtDataIn, uint sizeEvtDataIn,
			ref uint simEvtDataOut, uint sizeEvtDataOut)
		{
			// A copy of the ref value is sent, and the native result is written back to
			// simEvtDataOut.
			uint[] simEvtDataOut2 = new uint[1];
			// The ref value is copied in first, so the native side sees the caller's value as the
			// buffer's starting contents.
			simEvtDataOut2[0] = simEvtDataOut;

			uint returnStatus = CSimCoreHandleEvent(dwEventType, dwId, dwIterator, simEvtDataIn, sizeEvtDataIn, simEvtDataOut2, sizeEvtDataOut);

			// Copies the value back only after the native call has returned a status.
			simEvtDataOut = simEvtDataOut2[0];

			return returnStatus;
		}

		public static uint SimCoreHandleEvent(uint dwEventType, uint dwId)
		{
			uint dwOut = 0;
			// The cast picks this SimEvtData[] overload; a bare null would fit the uint[] and
			// string overloads as well and would not compile. The output size is dwOut, which is
			// 0.
			return SimCoreHandleEvent(dwEventType, dwId, 0, (SimEvtData[])null, 0, ref dwOut, dwOut);
		}

		public static uint SimCoreHandleEvent(uint dwEventType, uint dwId, uint iterator,
			UInt32[] dataIn, UInt32 dataInSize)
		{
			UInt32[] dataOut = null;

			// A null output with size 0 tells the native side that no output buffer exists.
			return CSimCoreHandleEvent(dwEventType, dwId, iterator, dataIn, dataInSize, dataOut, 0);
		}

		public static uint SimCoreHandleEvent(uint dwEventType, uint dwId, uint iterator,
			UInt32[] dataIn, UInt32 dataInSize, ref UInt32[] dataOut, UInt32 dataOutSize)
		{
			// dataOut is never reassigned; the native side fills its elements.
			return CSimCoreHandleEvent(dwEventType, dwId, iterator, dataIn, dataInSize, dataOut, dataOutSize);
		}

		public static uint SimCoreHandleEvent(uint dwEventType, uint dwId, uint dwIterator,
			 string simEvtDataIn, uint sizeEvtDataIn)
		{
			uint dummy = 0;

			// dummy is only a target for the ref parameter; with an output size of 0, its value is
			// not used afterwards.
			return SimCoreHandleEvent(dwEventType, dwId, dwIterator, simEvtDataIn, sizeEvtDataIn, ref dummy, 0);
		}

		public static uint SimCoreHandleEvent(uint dwEventType, uint dwId, uint dwIterator,
			 string simEvtDataIn, uint sizeEvtDataIn,
			 ref uint simEvtDataOut, uint sizeEvtDataOut)
		{
			uint[] simEvtDataOut2 = new uint[1];
			uint returnStatus = 0;

			// Any exception from the native call is swallowed and SIM_FAILED is returned.
			try
			{
				returnStatus = CSimCoreHandleEvent(dwEventType, dwId, dwIterator, simEvtDataIn, sizeEvtDataIn, simEvtDataOut2, sizeEvtDataOut);

				// If the native call throws, this line is skipped, so simEvtDataOut keeps the
				// caller's value and the catch sets SIM_FAILED.
				simEvtDataOut = simEvtDataOut2[0];

			}
			catch 
			{
				returnStatus = SimErrors.SIM_FAILED;
			}

			return returnStatus;
		}

		public static uint SimCoreHandleUInt32Event(uint dwEventType, uint dwId, uint dwIterator,
			UInt32[] simEvtDataIn, uint sizeEvtDataIn,
			ref uint simEvtDataOut, uint sizeEvtDataOut)
		{
			uint[] simEvtDataOut2 = new uint[1];

			// Same copy-out pattern as the SimEvtData[] overload, but with uint[] input; no
			// exception handling here.
			uint returnStatus = CSimCoreHandleEvent(dwEventType, dwId, dwIterator, simEvtDataIn, sizeEvtDataIn, simEvtDataOut2, sizeEvtDataOut);

			simEvtDataOut = simEvtDataOut2[0];

			return returnStatus;
		}

		/// <summary>
		/// The native init receives three window handles as 32-bit values and the process command
		/// line as a UTF-16 string, each tagged with its SimEvents id.
		/// </summary>
		public static uint InitSimulator(IntPtr hWndSkinParent, IntPtr hWndPropsParent, IntPtr hWndOutputParent)
		{
			//parent windows of the skin, the properties and the output
			SimEvtDataHelper evtDataHelper0 = new SimEvtDataHelper(SimEvents.SIM_EVT_SKIN_PARENTWND, (uint)(int)hWndSkinParent);
			// Each (uint)(int) cast narrows the window handle to the 32-bit payload that
			// SimEvtDataHelper writes.
			SimEvtDataHelper evtDataHelper1 = new SimEvtDataHelper(SimEvents.SIM_EVT_PROPS_PARENTWND, (uint)(int)hWndPropsParent);
			SimEvtDataHelper evtDataHelper2 = new SimEvtDataHelper(SimEvents.SIM_EVT_OUTPUT_PARENTWND, (uint)(int)hWndOutputParent);
			SimEvtDataHelper evtDataHelper3 = new SimEvtDataHelper(SimEvents.SIM_EVT_COMMAND_LINE, Environment.CommandLine);

			// The array holds copies of each helper's SimEvtData, and their pointers refer to
			// unmanaged memory that the helper frees in its finalizer.
			SimEvtData[] simEvtDataIn = new SimEvtData[] {
															evtDataHelper0.SimEvtData,
															evtDataHelper1.SimEvtData,
															evtDataHelper2.SimEvtData,
															evtDataHelper3.SimEvtData};

			// Size in bytes is count times SizeOf(SimEvtData): 24 bytes per entry with 8-byte
			// pointers (uint, padding, IntPtr, uint, padding), so 96 for four entries, or 48 with
			// 4-byte pointers.
			uint simEvtDataInSize = (uint)(simEvtDataIn.Length * Marshal.SizeOf(simEvtDataIn[0]));

			uint evtDataOut = 0;
			// The output slot is one uint, 4 bytes, and it starts at 0.
			uint evtDataOutSize = (uint)Marshal.SizeOf(evtDataOut);

			return SimCore.SimCoreHandleEvent(simEvtType.simEvtTypeEvent, SimEvents.SIM_EVT_INIT, 0,
				simEvtDataIn, simEvtDataInSize, ref evtDataOut, evtDataOutSize);
		}

		/// <summary>
		/// A reference to this dummy parameter must be present
		/// for the static constructor of the class to execute
		/// </summary>
		public static uint DummyParam
		{
			get
			{
				return _dummyParam;
			}
		}

		/// <summary>
		/// Not assigned anywhere in this class, so DummyParam reads 0 unless a derived class sets
		/// it.
		/// </summary>
		protected static uint _dummyParam;

		/// <summary>
		/// Left empty; the static constructor calls it.
		/// </summary>
		public static void InitSimCore()
		{
		}

		public static uint StartPlugins()
		{
			SimEvtDataHelper evtDataHelper = new SimEvtDataHelper(SimEvents.SIM_EVT_COMMAND_LINE, Environment.CommandLine);

			SimEvtData[] simEvtDataIn = new SimEvtData[] {
															evtDataHelper.SimEvtData};

			// One entry, so the size is a single SimEvtData: 24 or 12 bytes depending on pointer
			// size.
			uint simEvtDataInSize = (uint)(simEvtDataIn.Length * Marshal.SizeOf(simEvtDataIn[0]));

			uint evtDataOut = 0;
			uint evtDataOutSize = (uint)Marshal.SizeOf(evtDataOut);

			//send the command (files or saved environment session) that was passed on the command line
			return SimCore.SimCoreHandleEvent(simEvtType.simEvtTypeEvent, SimEvents.SIM_EVT_START, 0,
				simEvtDataIn, simEvtDataInSize, ref evtDataOut, evtDataOutSize);
		}

		public static uint Exit()
		{
			// evt data
			SimEvtData[] simEvtDataIn = new SimEvtData[0];
			// Stop carries no input: an empty array and size 0, with only the 4-byte output slot.
			uint simEvtDataInSize = 0;

			// out data
			uint evtDataOut = 0;
			uint evtDataOutSize = (uint)Marshal.SizeOf(evtDataOut);

			return SimCore.SimCoreHandleEvent(simEvtType.simEvtTypeEvent, SimEvents.SIM_EVT_STOP, 0,
				simEvtDataIn, simEvtDataInSize, ref evtDataOut, evtDataOutSize);
		}
	}
}
