/*
 * Holds three IntBlock fields, each a fresh zeroed instance created with the object.
 */
using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class IntBlockTriple {
		public IntBlock Block0 = new IntBlock();
		public IntBlock Block1 = new IntBlock();
		public IntBlock Block2 = new IntBlock();
	}
}
