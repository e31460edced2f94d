/*
 * Holds ten signed 64-bit values as mutable fields that all start at zero. It has no behaviour of
 * its own.
 */
using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class LongBlock {
		public long Long0 = 0;
		public long Long1 = 0;
		public long Long2 = 0;
		public long Long3 = 0;
		public long Long4 = 0;
		public long Long5 = 0;
		public long Long6 = 0;
		public long Long7 = 0;
		public long Long8 = 0;
		public long Long9 = 0;
	}
}
