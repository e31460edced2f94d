/*
 * Provides RC4 as a SymmetricAlgorithm. Every transform feeds bytes straight through a
 * BouncyCastle RC4 engine, keyed once in its constructor. The IV, the mode and the padding values
 * only satisfy the base contract and never reach the cipher.
 */
using System;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace nsoftware.IPWorksBLE.Cryptography
{
	/// <summary>
	/// RC4 (ARCFOUR) stream cipher over BouncyCastle's engine; encryption and decryption are the same transform.
	/// </summary>
	internal sealed class ArcfourAlgorithm : SymmetricBase
	{
		public ArcfourAlgorithm()
		{
			// Keys from 40 to 2048 bits are accepted in 8-bit steps. The block size is a single
			// byte.
			this.LegalKeySizesValue = new KeySizes[] {new KeySizes(40, 2048, 8)};
			this.LegalBlockSizesValue = new KeySizes[] {new KeySizes(8, 8, 0)};
			this.KeySizeValue = 128;
			this.BlockSizeValue = 8;
			this.FeedbackSizeValue = 8;
			this.ModeValue = CipherMode.CBC;
			this.PaddingValue = PaddingMode.None;
		}

		public override ICryptoTransform CreateEncryptor(byte[] key, byte[] iv)
		{
			// The iv argument is ignored. Encryption and decryption build the same transform,
			// because RC4 combines its key stream with the data by XOR.
			return new Rc4Transform(key);
		}

		public override ICryptoTransform CreateDecryptor(byte[] key, byte[] iv)
		{
			return new Rc4Transform(key);
		}

		public override void GenerateKey()
		{
			// At the default of 128 bits, this generates 16 random bytes.
			this.SetKey(CryptoFactory.GenerateRandomBytes(this.KeySizeValue / 8));
		}

		// RC4 takes no IV; one is kept only for the SymmetricAlgorithm contract.
		public override void GenerateIV()
		{
			// BlockSizeValue is 8 bits, so the IV is a single random byte.
			this.UpdateIV(CryptoFactory.GenerateRandomBytes(this.BlockSizeValue / 8));
		}

		private sealed class Rc4Transform : EncryptorBase
		{
			/// <summary>
			/// The key stream continues across ProcessBlocks calls and is never rewound.
			/// </summary>
			private IStreamCipher engine = new RC4Engine();

			internal Rc4Transform(byte[] key) : base(null, 1, 1, CipherMode.CBC, PaddingMode.None)
			{
				this.engine.Init(true, new KeyParameter(key));
				this.isStream = true;
				this.multipleBlocks = true;
				this.reusable = true;
			}

			public override void ProcessBlocks(byte[] input, byte[] output, int count)
			{
				// Reads count bytes from the start of input and writes the same number to the
				// start of output.
				this.engine.ProcessBytes(input, 0, count, output, 0);
			}
		}
	}
}
