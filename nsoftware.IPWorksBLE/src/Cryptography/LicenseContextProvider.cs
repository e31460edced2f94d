/*
 * Stores license keys per type in one process-wide table under a lock, keyed by assembly-qualified
 * name. A type with nothing saved gives null, and resourceAssembly plays no part.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;

namespace nsoftware.IPWorksBLE.Cryptography
{
	internal sealed class LicenseContextProvider : LicenseContext
	{
		private static readonly Hashtable savedKeys = new Hashtable();

		public override string GetSavedLicenseKey(Type type, Assembly resourceAssembly)
		{
			lock (savedKeys)
			{
				return (string)savedKeys[type.AssemblyQualifiedName];
			}
		}

		public override void SetSavedLicenseKey(Type type, string key)
		{
			lock (savedKeys)
			{
				savedKeys[type.AssemblyQualifiedName] = key;
			}
		}
	}
}
