/*
 * Declares the ElGamal contract on AsymmetricAlgorithm, with ciphertext as a pair of byte arrays.
 * FromXmlString leaves the key unchanged and ToXmlString produces no XML, so keys move only
 * through ElGamalParameters.
 */
using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal abstract class ElGamalBase : System.Security.Cryptography.AsymmetricAlgorithm {
		public abstract byte[] Decrypt(byte[][] data);

		public abstract byte[][] Encrypt(byte[] data);

		public abstract nsoftware.IPWorksBLE.Cryptography.ElGamalParameters ExportParameters(bool includePrivate);

		public abstract void ImportParameters(nsoftware.IPWorksBLE.Cryptography.ElGamalParameters parameters);

		public override void FromXmlString(string xml)
		{
		}

		public override string ToXmlString(bool includePrivate)
		{
			return "";
		}

		protected ElGamalBase() : base()
		{
		}
	}
}
