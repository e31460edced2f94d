/*
 * Configures IDEA as a symmetric algorithm with one legal key size of 128 bits and one block size
 * of 64 bits, defaulting to CBC mode with no padding. Each transform it creates receives the Mode
 * and Padding values current at that call. GenerateKey draws 16 random bytes and GenerateIV draws
 * FeedbackSize/8 bytes, 8 by default, passing them to SetKey and UpdateIV.
 */
using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal class IdeaAlgorithm : nsoftware.IPWorksBLE.Cryptography.SymmetricBase {
		public IdeaAlgorithm()
		{
			this.LegalKeySizesValue = new System.Security.Cryptography.KeySizes[] {new System.Security.Cryptography.KeySizes(128, 128, 0)};
			this.LegalBlockSizesValue = new System.Security.Cryptography.KeySizes[] {new System.Security.Cryptography.KeySizes(64, 64, 0)};
			this.BlockSizeValue = 64;
			this.FeedbackSizeValue = 64;
			this.KeySizeValue = 128;
			this.ModeValue = CipherMode.CBC;
			this.PaddingValue = PaddingMode.None;
		}

		public override ICryptoTransform CreateDecryptor(byte[] key, byte[] iv)
		{
			return new nsoftware.IPWorksBLE.Cryptography.IdeaDecryptor(key, iv, this.ModeValue, this.PaddingValue);
		}

		public override ICryptoTransform CreateEncryptor(byte[] key, byte[] iv)
		{
			return new nsoftware.IPWorksBLE.Cryptography.IdeaEncryptor(key, iv, this.ModeValue, this.PaddingValue);
		}

		public override void GenerateKey()
		{
			this.SetKey(nsoftware.IPWorksBLE.Cryptography.CryptoFactory.GenerateRandomBytes(this.KeySizeValue / 8));
		}

		public override void GenerateIV()
		{
			this.UpdateIV(nsoftware.IPWorksBLE.Cryptography.CryptoFactory.GenerateRandomBytes(this.FeedbackSizeValue / 8));
		}

		public override void SetKey(byte[] key)
		{
			base.SetKey(key);
		}
	}
}
