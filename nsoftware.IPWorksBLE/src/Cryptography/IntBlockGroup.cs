/*
 * Groups four IntBlock fields, each allocated with the object, so none starts out null.
 */
using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class IntBlockGroup {
		public IntBlock Group0 = new IntBlock();
		public IntBlock Group1 = new IntBlock();
		public IntBlock Group2 = new IntBlock();
		public IntBlock Group3 = new IntBlock();
	}
}
