/*
 * A payload entry for native calls: a class id, a data pointer and the size of that data.
 */
using System;

namespace SimCtrlLib
{
	public struct SimEvtData
	{
		public SimEvtData(uint classIDIn, IntPtr intPtrIn, uint dataSizeIn)
		{
			this.classID = classIDIn;
			this.intPtr = intPtrIn;
			this.dataSize = dataSizeIn;
		}

		public uint classID;
		public IntPtr intPtr;
		public uint dataSize;
	}

}
