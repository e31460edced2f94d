/*
 * Holds five UIntBlock fields, each allocated with the object. TableCache keeps the addition form
 * of its base point in one of these.
 */
using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class UIntBand {
		public UIntBlock Band0 = new UIntBlock();
		public UIntBlock Band1 = new UIntBlock();
		public UIntBlock Band2 = new UIntBlock();
		public UIntBlock Band3 = new UIntBlock();
		public UIntBlock Band4 = new UIntBlock();
	}
}
