/*
 * Reports license failures with code 1001. Unlock throws EngineException in every case, and its
 * message tells a null or empty key from a given one. Run and N set rc to 1001 and return null.
 */
using System;

namespace nsoftware.IPWorksBLE.Cryptography
{
	internal static class LicenseHelper
	{
		internal const int LicenseError = 1001;

		public static void Unlock(int product, Type type, string runtimeKey)
		{
			if (runtimeKey == null || runtimeKey.Length == 0)
			{
				throw new EngineException(LicenseError, "No runtime license was given for " + type.Name + " (product " + product + ").");
			}
			throw new EngineException(LicenseError, "The runtime license given for " + type.Name + " (product " + product + ") is not valid.");
		}

		public static string Run(int product, Type type, ref int rc)
		{
			return N(product, type, ref rc);
		}

		public static string N(int product, Type type, ref int rc)
		{
			rc = LicenseError;
			return null;
		}
	}
}
