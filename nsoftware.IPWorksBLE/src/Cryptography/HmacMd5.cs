/*
 * Binds HmacBase to MD5 with 64-byte blocks; the parameterless constructor passes null, giving an
 * empty key.
 */
using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class HmacMd5 : nsoftware.IPWorksBLE.Cryptography.HmacBase {
		public HmacMd5() : this((byte[])(null))
		{
		}

		public HmacMd5(byte[] key) : base("MD5", key)
		{
		}
	}
}
