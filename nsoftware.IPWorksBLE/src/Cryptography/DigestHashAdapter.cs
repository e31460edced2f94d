using System;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto;

namespace nsoftware.IPWorksBLE.Cryptography
{
	/// <summary>
	/// A HashAlgorithm over a BouncyCastle digest; an extendable-output digest gives HashSize bits.
	/// </summary>
	internal abstract class DigestHashAdapter : HashAlgorithm
	{
		private IDigest digest;

		protected DigestHashAdapter(IDigest digest)
		{
			this.digest = digest;
			// HashSize is in bits, so a 32-byte digest gives 256.
			this.HashSizeValue = digest.GetDigestSize() * 8;
		}

		public override void Initialize()
		{
			this.digest.Reset();
		}

		protected override void HashCore(byte[] array, int start, int size)
		{
			this.digest.BlockUpdate(array, start, size);
		}

		protected override byte[] HashFinal()
		{
			// Bits are rounded up to whole bytes. An extendable-output digest writes exactly this
			// many bytes, and a fixed digest writes its own size.
			byte[] result = new byte[(this.HashSizeValue + 7) / 8];
			IXof xof = this.digest as IXof;
			if (xof != null)
			{
				xof.OutputFinal(result, 0, result.Length);
			}
			else
			{
				this.digest.DoFinal(result, 0);
			}

			return result;
		}
	}
}
