/*
 * Holds three UIntBlock fields, each created with the object; TableCache declares an array of
 * these as Extras.
 */
using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class UIntTriple {
		public UIntBlock Trio0 = new UIntBlock();
		public UIntBlock Trio1 = new UIntBlock();
		public UIntBlock Trio2 = new UIntBlock();
	}
}
