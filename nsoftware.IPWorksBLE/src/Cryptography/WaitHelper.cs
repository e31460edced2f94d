/*
 * Waits on sync's monitor for up to ms; the caller must hold sync's lock.
 */
using System;
using System.Threading;

namespace nsoftware.IPWorksBLE.Cryptography
{
	internal static class WaitHelper
	{
		public static void Wait(object sync, int ms)
		{
			Monitor.Wait(sync, ms);
		}
	}
}
