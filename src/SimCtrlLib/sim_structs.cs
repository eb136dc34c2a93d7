/*
 * Interop shapes for the native simulator: the event type codes, the Cdecl callback signatures
 * that SimCore registers, and sequential Unicode structs whose string fields arrive as raw
 * pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace SimCtrlLib
{
	public struct simEvtType
	{
		/// <summary>
		/// These go in the first argument of SimCoreHandleEvent: reads use Get, property and
		/// directory writes use Set, and init, start and stop use Event.
		/// </summary>
		public const uint simEvtTypeEvent  = 0;
		public const uint simEvtTypeGet    = 1;
		public const uint simEvtTypeSet    = 2;
	}
#pragma warning disable 0169
#pragma warning disable 0649

	/// <summary>
	/// Every handler shares the leading type, user data and id arguments and ends with its input,
	/// the input size, a ref output uint and the output size; only the input type differs.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate uint StandardEventHandlerDelegate(uint dwEventType, uint dwUserData, uint dwId,
		SimEvtData[] pInData, uint sizeInData, [In][Out] ref uint pOutData, uint sizeOutData);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate uint StringEventHandlerDelegate(uint dwEventType, uint dwUserData, uint dwId,
		string pInData, uint sizeInData, [In][Out] ref uint pOutData, uint sizeOutData);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate uint UInt32EventHandlerDelegate(uint dwEventType, uint dwUserData, uint dwId,
		uint[] pInData, uint sizeInData, [In][Out] ref uint pOutData, uint sizeOutData);

	/// <summary>
	/// The strings are IntPtr fields so the layout matches the native record; reading them takes
	/// Marshal.PtrToStringUni.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
	public struct simStatusPanelData
	{
		public uint itemId;
		public IntPtr statusText;
		public IntPtr statusTooltip;
		public uint suggestedWidth;
	}

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate uint StatusEventHandlerDelegate(uint dwEventType, uint dwUserData, uint dwId,
		ref simStatusPanelData pInData, uint sizeInData, [In][Out] ref uint pOutData, uint sizeOutData);

	//struct corrresponding to what the coresim expects in the call
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
	public struct simMRUListDataTmp
	{
		public UInt32 itemID;
		public IntPtr caption;
		public IntPtr selectOption;
		public IntPtr bitmapFileName;
		/// <summary>
		/// items points to an array of string pointers, and sizeMRUList is that array's size in
		/// bytes as simMRUListData reads it.
		/// </summary>
		public IntPtr items;
		public UInt32 sizeMRUList;
	}

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate uint MRUEventHandlerDelegate(uint dwEventType, uint dwUserData, uint dwId,
		ref simMRUListDataTmp pInData, uint sizeInData, [In][Out] ref uint pOutData, uint sizeOutData);

	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
	public struct UiItemEventData
	{
		/// <summary>
		/// Consts take no space in the layout, so the marshalled struct is just two uints, 8 bytes.
		/// </summary>
		public const uint None = 0;
		public const uint Show = 1;
		public const uint Close = 2;
		public const uint OK = 3;
		public const uint Cancel = 4;
		public const uint Apply = 5;

		public uint eventType;		// the event that occurs one the MenuItem
		public uint extraData;		// editable as you want
	}	// MenuItemEventData

	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
	public struct simUiItemDataTemp
	{
		/// <summary>
		/// simUiItemData's constructor copies these fields and reads the three pointers as UTF-16
		/// strings.
		/// </summary>
		public uint eventId;
		public uint groupId;
		public uint subGroupId;
		public uint state;
		public IntPtr name;
		public IntPtr prompt;
		public IntPtr bitmapFileName;
	}
#pragma warning restore 0649
#pragma warning restore 0169

	/// <summary>
	/// UiItem handlers receive the native record by ref, and SimCore passes the delegate directly
	/// to its matching extern.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate uint UiItemEventHandlerDelegate(uint dwEventType, uint dwUserData, uint dwId,
			ref simUiItemDataTemp pInData, uint sizeInData, [In][Out] ref uint pOutData, uint sizeOutData);
}
