/*
 * Binds HmacBase to RIPEMD160 with 64-byte blocks; the parameterless constructor passes null,
 * giving an empty key.
 */
using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class HmacRipemd160 : nsoftware.IPWorksBLE.Cryptography.HmacBase {
		public HmacRipemd160() : this((byte[])(null))
		{
		}

		public HmacRipemd160(byte[] key) : base("RIPEMD160", key)
		{
		}
	}
}
