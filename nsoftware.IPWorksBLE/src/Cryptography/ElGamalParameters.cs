/*
 * Carries the ElGamal prime, generator and keys as unsigned byte arrays. PrivateKey stays null
 * unless it was requested.
 */
using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class ElGamalParameters {
		public byte[] Prime = null;
		public byte[] Generator = null;
		public byte[] PublicKey = null;
		public byte[] PrivateKey = null;
	}
}
