using System;

namespace SimpleAI
{
	public static class FlagUtils
	{
		/// <summary>
		/// Tests the flag.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the flag is set inside of flags; otherwise, <c>false</c>.
		/// </returns>
		/// <param name='flags'>
		/// Flags to test.
		/// </param>
		/// <param name='flag'>
		/// Flag to test flags against.
		/// </param>
		public static bool TestFlag(int flags, int flag)
		{
			// True if any bit of flag is set, not only when all of them are. A zero flag always
			// gives false.
			return ( flags & flag ) != 0;
		}
		
		public static int SetFlag(int flags, int flag)
		{
			// Only the local copy changes, so callers must store the returned value.
			return flags |= flag;
		}
		
		public static int ClearFlag(int flags, int flag)
		{
			return flags & ~flag;
		}
	}
}
