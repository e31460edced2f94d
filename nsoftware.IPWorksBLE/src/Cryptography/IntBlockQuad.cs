/*
 * Holds four IntBlock fields, each created with the instance. It has the same shape as
 * IntBlockGroup but is a separate type, so the two are not interchangeable.
 */
using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class IntBlockQuad {
		public nsoftware.IPWorksBLE.Cryptography.IntBlock Quad0 = new nsoftware.IPWorksBLE.Cryptography.IntBlock();
		public nsoftware.IPWorksBLE.Cryptography.IntBlock Quad1 = new nsoftware.IPWorksBLE.Cryptography.IntBlock();
		public nsoftware.IPWorksBLE.Cryptography.IntBlock Quad2 = new nsoftware.IPWorksBLE.Cryptography.IntBlock();
		public nsoftware.IPWorksBLE.Cryptography.IntBlock Quad3 = new nsoftware.IPWorksBLE.Cryptography.IntBlock();
	}
}
