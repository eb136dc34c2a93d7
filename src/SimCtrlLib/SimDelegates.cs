/*
 * Internal class with only an empty constructor and no state.
 */
using CommonUtils;

namespace SimCtrlLib
{
	internal class SimDelegates
	{
		public SimDelegates()
		{

		}
	}
}
