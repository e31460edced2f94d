/*
 * Each concrete cipher supplies only a fresh BouncyCastle engine and its legal sizes. The adapter
 * keys that engine and hands it to a private Encryptor or Decryptor, which the mode logic of
 * EncryptorBase and DecryptorBase then drives one block at a time. Block and feedback sizes are
 * kept in bits and converted to bytes when a transform is created. Each transform owns its own
 * engine, so transforms never share cipher state.
 */
using System;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace nsoftware.IPWorksBLE.Cryptography
{
	/// <summary>
	/// A cipher over a BouncyCastle block engine, run through the block modes of EncryptorBase and DecryptorBase.
	/// </summary>
	internal abstract class BlockCipherAdapter : SymmetricBase
	{
		/// <summary>
		/// The feedback size starts equal to the block size, so CFB and OFB shift a whole block at
		/// a time unless it is changed.
		/// </summary>
		protected BlockCipherAdapter(int blockBits, KeySizes keySizes, int keyBits)
		{
			this.LegalBlockSizesValue = new KeySizes[] {new KeySizes(blockBits, blockBits, 0)};
			this.LegalKeySizesValue = new KeySizes[] {keySizes};
			this.BlockSizeValue = blockBits;
			this.FeedbackSizeValue = blockBits;
			this.KeySizeValue = keyBits;
		}

		protected abstract IBlockCipher CreateEngine();

		public override ICryptoTransform CreateEncryptor(byte[] key, byte[] iv)
		{
			// Sizes are converted from bits to bytes here, so a 64-bit block becomes 8.
			return new Encryptor(this.InitEngine(key, true), iv, this.BlockSizeValue / 8, this.FeedbackSizeValue / 8, this.ModeValue, this.PaddingValue);
		}

		// CFB and OFB decrypt with the forward cipher.
		public override ICryptoTransform CreateDecryptor(byte[] key, byte[] iv)
		{
			// For every other mode, the engine is initialised for decryption.
			bool forward = this.ModeValue == CipherMode.CFB || this.ModeValue == CipherMode.OFB;
			return new Decryptor(this.InitEngine(key, forward), iv, this.BlockSizeValue / 8, this.FeedbackSizeValue / 8, this.ModeValue, this.PaddingValue);
		}

		public override void GenerateKey()
		{
			this.SetKey(CryptoFactory.GenerateRandomBytes(this.KeySizeValue / 8));
		}

		public override void GenerateIV()
		{
			this.UpdateIV(CryptoFactory.GenerateRandomBytes(this.BlockSizeValue / 8));
		}

		private IBlockCipher InitEngine(byte[] key, bool encrypting)
		{
			// Creating a new engine on each call keeps the keys and internal state of different
			// transforms apart.
			IBlockCipher engine = this.CreateEngine();
			engine.Init(encrypting, new KeyParameter(key));
			return engine;
		}

		private sealed class Encryptor : EncryptorBase
		{
			private IBlockCipher engine;

			internal Encryptor(IBlockCipher engine, byte[] iv, int blockSize, int feedbackSize, CipherMode mode, PaddingMode padding) : base(iv, blockSize, feedbackSize, mode, padding)
			{
				this.engine = engine;
				this.multipleBlocks = true;
				this.reusable = true;
			}

			protected override void EncryptBlock()
			{
				// The engine overwrites the block in buffer in place, which is where the base
				// class expects the result.
				this.engine.ProcessBlock(this.buffer, 0, this.buffer, 0);
			}
		}

		private sealed class Decryptor : DecryptorBase
		{
			private IBlockCipher engine;

			internal Decryptor(IBlockCipher engine, byte[] iv, int blockSize, int feedbackSize, CipherMode mode, PaddingMode padding) : base(iv, blockSize, feedbackSize, mode, padding)
			{
				this.engine = engine;
				this.multipleBlocks = true;
				this.reusable = true;
			}

			protected override void DecryptBlock()
			{
				this.engine.ProcessBlock(this.buffer, 0, this.buffer, 0);
			}
		}
	}

	internal sealed class Cast5Algorithm : BlockCipherAdapter
	{
		/// <summary>
		/// A 64-bit block with keys from 40 to 128 bits in 8-bit steps.
		/// </summary>
		public Cast5Algorithm() : base(64, new KeySizes(40, 128, 8), 128)
		{
		}

		protected override IBlockCipher CreateEngine()
		{
			return new Cast5Engine();
		}
	}

	internal sealed class BlowfishAlgorithm : BlockCipherAdapter
	{
		/// <summary>
		/// A 64-bit block with keys from 32 to 448 bits in 8-bit steps.
		/// </summary>
		public BlowfishAlgorithm() : base(64, new KeySizes(32, 448, 8), 128)
		{
		}

		protected override IBlockCipher CreateEngine()
		{
			return new BlowfishEngine();
		}
	}

	internal sealed class TwofishAlgorithm : BlockCipherAdapter
	{
		/// <summary>
		/// A 128-bit block with keys of 128, 192 or 256 bits; the default is 256.
		/// </summary>
		public TwofishAlgorithm() : base(128, new KeySizes(128, 256, 64), 256)
		{
		}

		protected override IBlockCipher CreateEngine()
		{
			return new TwofishEngine();
		}
	}

	internal sealed class TeaAlgorithm : BlockCipherAdapter
	{
		/// <summary>
		/// TEA, XTEA and XXTEA accept only a 128-bit key.
		/// </summary>
		public TeaAlgorithm() : base(64, new KeySizes(128, 128, 0), 128)
		{
		}

		protected override IBlockCipher CreateEngine()
		{
			return new TeaEngine();
		}
	}

	internal sealed class XTeaAlgorithm : BlockCipherAdapter
	{
		public XTeaAlgorithm() : base(64, new KeySizes(128, 128, 0), 128)
		{
		}

		protected override IBlockCipher CreateEngine()
		{
			return new XteaEngine();
		}
	}

	internal sealed class XxTeaAlgorithm : BlockCipherAdapter
	{
		public XxTeaAlgorithm() : base(64, new KeySizes(128, 128, 0), 128)
		{
		}

		protected override IBlockCipher CreateEngine()
		{
			return new XxTeaEngine();
		}
	}
}
