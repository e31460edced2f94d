/*
 * Holds three IntBlock references. The parameterless constructor creates fresh blocks, while the
 * other stores the given blocks without copying, so changes through either reference are shared.
 */
using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class IntBlockTrio {
		public IntBlock First;
		public IntBlock Second;
		public IntBlock Third;

		public IntBlockTrio() {
			this.First = new IntBlock();
			this.Second = new IntBlock();
			this.Third = new IntBlock();
		}

		public IntBlockTrio(IntBlock first, IntBlock second, IntBlock third) {
			this.First = first;
			this.Second = second;
			this.Third = third;
		}
	}
}
