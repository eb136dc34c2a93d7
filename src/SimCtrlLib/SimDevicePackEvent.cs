/*
 * Sends a device pack string to the simulator as a set event; its size is given in characters,
 * with a 4-byte output slot.
 */
using System.Runtime.InteropServices;

using CommonUtils;

namespace SimCtrlLib
{
	public class SimDevicePackEvent
	{
		public static uint Send(string dpk)
		{
			uint evtDataSize = (uint)dpk.Length;

			uint evtDataOut = 0;
			uint evtDataOutSize = (uint)Marshal.SizeOf(evtDataOut);

			return SimCore.SimCoreHandleEvent(
				simEvtType.simEvtTypeSet,
				SimEvents.SIM_EVT_DEVICE_PACK, 0, dpk, evtDataSize, ref evtDataOut, evtDataOutSize);
		}
	}
}
