/*
 * Copies a native MRU list record into managed fields, reading each string pointer as UTF-16.
 */
using System;
using System.Runtime.InteropServices;

namespace SimCtrlLib
{
	public class simMRUListData
	{
		public UInt32 itemID;
		public string caption;
		public string selectOption;
		public string bitmapFileName;
		public string[] items;
		public UInt32 sizeMRUList;

		/// <summary>
		/// Creates an instance of the simMRUListData class from a simMRUListDataTmp instance.
		/// </summary>
		public simMRUListData( simMRUListDataTmp inData )
		{
			itemID = inData.itemID;
			sizeMRUList = inData.sizeMRUList;
			// A zero caption or selectOption pointer gives null, while bitmapFileName falls back
			// to "".
			caption = Marshal.PtrToStringUni(inData.caption);
			bitmapFileName = (inData.bitmapFileName != IntPtr.Zero) ? Marshal.PtrToStringUni(inData.bitmapFileName) : "" ;
			selectOption = Marshal.PtrToStringUni(inData.selectOption);

			// sizeMRUList is read as the byte size of a pointer array: 32 bytes with 8-byte
			// pointers gives 4 items.
			items = new string[inData.sizeMRUList / Marshal.SizeOf(inData.items)];

			int i = 0;
			foreach (string str in items)
			{
				// Item i is read from the pointer at byte offset i times the pointer size.
				items[i] = Marshal.PtrToStringUni(Marshal.ReadIntPtr(inData.items, i * Marshal.SizeOf(typeof(IntPtr))));
				i++;
			}
		}
	}
}
