/*
 * Binds HmacBase to SHA512 with 128-byte blocks; the parameterless constructor passes null, giving
 * an empty key.
 */
using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class HmacSha512 : nsoftware.IPWorksBLE.Cryptography.HmacBase {
		public HmacSha512() : this((byte[])(null))
		{
		}

		public HmacSha512(byte[] key) : base("SHA512", key)
		{
		}
	}
}
