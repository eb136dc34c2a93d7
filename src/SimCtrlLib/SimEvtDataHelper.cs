/*
 * Builds SimEvtData entries whose payload is copied into unmanaged global memory: either a UTF-16
 * string or a 4-byte unsigned value.
 */
using System;
using System.Runtime.InteropServices;

namespace SimCtrlLib
{
	//wraps a SimEvtData whose data lives in unmanaged memory, freed on finalization
	public class SimEvtDataHelper
	{
		private SimEvtData _evtData;

		public SimEvtDataHelper(uint classIDIn, string stringIn)
		{
			IntPtr stringPtr = Marshal.StringToHGlobalUni(stringIn);
			// dataSize counts characters, not bytes: "abc" gives 3, although 8 bytes are
			// allocated, terminator included.
			_evtData = new SimEvtData(classIDIn, stringPtr, (uint)stringIn.Length);
		}

		public SimEvtDataHelper(uint classIDIn, uint uInt32In)
		{
			_evtData = new SimEvtData();
			_evtData.classID = classIDIn;
			// For the numeric form dataSize is in bytes: 4.
			_evtData.dataSize = (uint)Marshal.SizeOf(uInt32In);
			_evtData.intPtr = Marshal.AllocHGlobal(Marshal.SizeOf(uInt32In));
			Marshal.StructureToPtr(uInt32In, _evtData.intPtr, true);
		}

		public SimEvtData SimEvtData
		{
			get
			{
				return _evtData;
			}
		}

		~SimEvtDataHelper()
		{
			Marshal.FreeHGlobal(_evtData.intPtr);
		}
	}
}
