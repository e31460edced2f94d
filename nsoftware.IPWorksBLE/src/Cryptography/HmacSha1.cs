/*
 * Binds HmacBase to SHA1 with 64-byte blocks; the parameterless constructor passes null, giving an
 * empty key.
 */
using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class HmacSha1 : nsoftware.IPWorksBLE.Cryptography.HmacBase {
		public HmacSha1() : this((byte[])(null))
		{
		}

		public HmacSha1(byte[] key) : base("SHA1", key)
		{
		}
	}
}
