/*
 * Binds HmacBase to SHA224 with 64-byte blocks; the parameterless constructor passes null, giving
 * an empty key.
 */
using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class HmacSha224 : nsoftware.IPWorksBLE.Cryptography.HmacBase {
		public HmacSha224() : this((byte[])(null))
		{
		}

		public HmacSha224(byte[] key) : base("SHA224", key)
		{
		}
	}
}
