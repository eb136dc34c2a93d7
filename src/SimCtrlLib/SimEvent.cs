using System;

namespace SimCtrlLib
{
	/// <summary>
	/// Holds the user data and event code given when a callback is registered.
	/// </summary>
	internal class SimEvent
	{
		public SimEvent(uint dwUserData, uint dwEventCode)
		{
			this.m_dwUserData = dwUserData;
			this.m_dwEventCode = dwEventCode;
		}

		public uint EventCode
		{
			get { return m_dwEventCode; }
			set { m_dwEventCode = value; }
		}

		public uint UserData
		{
			get { return m_dwUserData; }
			set { m_dwUserData = value; }
		}

		private uint m_dwUserData;
		private uint m_dwEventCode;
	}

	/// <summary>
	/// Wrappers like this keep a reference to the registered delegate; the object itself has to
	/// stay reachable for that reference to protect the delegate from collection.
	/// </summary>
	internal class SimEventStandardHandler : SimEvent
	{
		public SimEventStandardHandler(uint dwUserData, uint dwEventCode,
			StandardEventHandlerDelegate eventHandler)
			: base(dwUserData, dwEventCode)
		{
			EventHandler = eventHandler;
		}

		// Instance of the delegate, must be pinned to avoid
		//to avoid being garbage-collected
		public StandardEventHandlerDelegate EventHandler;
	}

	/// <summary>
	/// Same role as the other wrappers, for callbacks whose input is a uint array.
	/// </summary>
	internal class SimEventUInt32Handler : SimEvent
	{
		public SimEventUInt32Handler(uint dwUserData, uint dwEventCode,
			UInt32EventHandlerDelegate eventHandler)
			: base( dwUserData, dwEventCode )
		{
			EventHandler = eventHandler;
		}

		// Instance of the delegate, must be pinned to avoid
		//to avoid being garbage-collected
		public UInt32EventHandlerDelegate EventHandler;
	}

	/// <summary>
	/// Same role as the other wrappers, for callbacks whose input is a string.
	/// </summary>
	internal class SimEventStringHandler : SimEvent
	{
		public SimEventStringHandler(uint dwUserData, uint dwEventCode,
			StringEventHandlerDelegate eventHandler)
			: base(dwUserData, dwEventCode)
		{
			EventHandler = eventHandler;
		}

		// Instance of the delegate, must be pinned to avoid
		//to avoid being garbage-collected
		public StringEventHandlerDelegate EventHandler;
	}

	/// <summary>
	/// Same role as the other wrappers, for MRU list callbacks.
	/// </summary>
	internal class SimEventMRUHandler : SimEvent
	{
		public SimEventMRUHandler(uint dwUserData, uint dwEventCode,
			MRUEventHandlerDelegate eventHandler)
			: base(dwUserData, dwEventCode)
		{
			EventHandler = eventHandler;
		}

		// Instance of the delegate, must be pinned to avoid
		//to avoid being garbage-collected
		public MRUEventHandlerDelegate EventHandler;
	}

	/// <summary>
	/// Same role as the other wrappers, for UI item callbacks.
	/// </summary>
	internal class SimEventUiItemHandler : SimEvent
	{
		public SimEventUiItemHandler(uint dwUserData, uint dwEventCode,
			UiItemEventHandlerDelegate eventHandler)
			: base(dwUserData, dwEventCode)
		{
			EventHandler = eventHandler;
		}

		// Instance of the delegate, must be pinned to avoid
		//to avoid being garbage-collected
		public UiItemEventHandlerDelegate EventHandler;
	}
}
