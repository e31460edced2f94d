/*
 * Binds HmacBase to SHA256 with 64-byte blocks; the parameterless constructor passes null, giving
 * an empty key.
 */
using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class HmacSha256 : nsoftware.IPWorksBLE.Cryptography.HmacBase {
		public HmacSha256() : this((byte[])(null))
		{
		}

		public HmacSha256(byte[] key) : base("SHA256", key)
		{
		}
	}
}
