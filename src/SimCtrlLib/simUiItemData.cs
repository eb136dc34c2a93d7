using System.Runtime.InteropServices;

namespace SimCtrlLib
{
	public class simUiItemData
	{
		public uint eventId;
		public uint groupId;
		public uint subGroupId;
		public uint state;
		public string name;
		public string prompt;
		public string bitmapFileName;

		/// <summary>
		/// Creates an instance of the simUiItemData class.
		/// </summary>
		public simUiItemData(uint eventId, string name)
		{
			this.eventId = eventId;
			this.name = name;
		}

		/// <summary>
		/// Creates an instance of the simUiItemData class from a simUiItemDataTemp instance.
		/// </summary>
		public simUiItemData(simUiItemDataTemp inDataTemp)
		{
			eventId = inDataTemp.eventId;
			groupId = inDataTemp.groupId;
			subGroupId = inDataTemp.subGroupId;
			state = inDataTemp.state;
			name = Marshal.PtrToStringUni(inDataTemp.name);
			prompt = Marshal.PtrToStringUni(inDataTemp.prompt);
			bitmapFileName = Marshal.PtrToStringUni(inDataTemp.bitmapFileName);
		}
	}
}
