/*
 * Hands a cipher to a .NET SymmetricAlgorithm while this object's own settings stay in charge. The
 * constructor seeds legal sizes and defaults from the wrapped algorithm. Configure copies the
 * current block size, feedback size, mode and padding back onto it each time an encryptor or
 * decryptor is made. The key and IV go straight to the wrapped algorithm's CreateEncryptor and
 * CreateDecryptor. The four sealed subclasses differ only in which framework algorithm they wrap.
 */
using System;
using System.Security.Cryptography;

namespace nsoftware.IPWorksBLE.Cryptography
{
	/// <summary>
	/// A cipher handed on to .NET's own implementation, with this algorithm's block size, feedback size, mode and padding.
	/// </summary>
	internal abstract class FrameworkCipher : SymmetricBase
	{
		private SymmetricAlgorithm inner;

		protected FrameworkCipher(SymmetricAlgorithm inner)
		{
			this.inner = inner;
			// Copied from the wrapped algorithm so that SymmetricAlgorithm's own size checks
			// accept exactly what it accepts.
			this.LegalKeySizesValue = inner.LegalKeySizes;
			this.LegalBlockSizesValue = inner.LegalBlockSizes;
			this.KeySizeValue = inner.KeySize;
			this.BlockSizeValue = inner.BlockSize;
			this.FeedbackSizeValue = inner.FeedbackSize;
			this.ModeValue = inner.Mode;
			this.PaddingValue = inner.Padding;
		}

		public override ICryptoTransform CreateEncryptor(byte[] key, byte[] iv)
		{
			return this.Configure().CreateEncryptor(key, iv);
		}

		public override ICryptoTransform CreateDecryptor(byte[] key, byte[] iv)
		{
			return this.Configure().CreateDecryptor(key, iv);
		}

		public override void GenerateKey()
		{
			// Key length in bytes from bits: a 256-bit key gives 32 random bytes.
			this.SetKey(CryptoFactory.GenerateRandomBytes(this.KeySizeValue / 8));
		}

		public override void GenerateIV()
		{
			this.UpdateIV(CryptoFactory.GenerateRandomBytes(this.BlockSizeValue / 8));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The wrapped algorithm is owned here and disposed with this object.
				this.inner.Dispose();
			}

			base.Dispose(disposing);
		}

		private SymmetricAlgorithm Configure()
		{
			// The wrapped algorithm's setters check values against its own limits, so an
			// unsupported block or feedback size throws here, when a transform is created.
			this.inner.BlockSize = this.BlockSizeValue;
			this.inner.FeedbackSize = this.FeedbackSizeValue;
			this.inner.Mode = this.ModeValue;
			this.inner.Padding = this.PaddingValue;
			return this.inner;
		}
	}

	internal sealed class AesAlgorithm : FrameworkCipher
	{
		public AesAlgorithm() : base(Aes.Create())
		{
		}
	}

	internal sealed class TripleDesAlgorithm : FrameworkCipher
	{
		public TripleDesAlgorithm() : base(TripleDES.Create())
		{
		}
	}

	internal sealed class Rc2Algorithm : FrameworkCipher
	{
		public Rc2Algorithm() : base(RC2.Create())
		{
		}
	}

	internal sealed class RijndaelAlgorithm : FrameworkCipher
	{
		public RijndaelAlgorithm() : base(Rijndael.Create())
		{
		}
	}
}
