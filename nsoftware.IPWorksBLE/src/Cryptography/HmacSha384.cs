/*
 * Binds HmacBase to SHA384 with 128-byte blocks; the parameterless constructor passes null, giving
 * an empty key.
 */
using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class HmacSha384 : nsoftware.IPWorksBLE.Cryptography.HmacBase {
		public HmacSha384() : this((byte[])(null))
		{
		}

		public HmacSha384(byte[] key) : base("SHA384", key)
		{
		}
	}
}
