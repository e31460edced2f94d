/*
 * AES algorithm that switches its BCrypt provider handle to GCM chaining when constructed.
 */
using System.Text;

namespace nsoftware.IPWorksBLE.Cryptography
{
	internal sealed class AesGcmAlgorithm : BCryptSymmetricAlgorithm
	{
		public AesGcmAlgorithm()
		{
			byte[] modeBytes = Encoding.Unicode.GetBytes(BCryptSymmetricAlgorithm.ChainingModeGcmName);
			BCryptSymmetricAlgorithm.SetProperty(this.algorithmHandle, BCryptSymmetricAlgorithm.ChainingModeName, modeBytes);
		}

		public override void GenerateIV()
		{
			// Each call installs a fresh random 12-byte IV.
			this.UpdateIV(CryptoFactory.GenerateRandomBytes(12));
		}
	}
}
