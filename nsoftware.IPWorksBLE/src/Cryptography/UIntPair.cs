/*
 * Holds two UIntBlock fields, each allocated; TableCache fills one with its starting point.
 */
using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class UIntPair {
		public UIntBlock First = new UIntBlock();
		public UIntBlock Second = new UIntBlock();
	}
}
