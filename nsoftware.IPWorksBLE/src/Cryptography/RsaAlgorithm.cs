/*
 * Owns one RSACryptoServiceProvider and forwards encryption, signing, verification and parameter
 * import and export to it. HashData, used by the RSA base class's data-signing paths, instead gets
 * its algorithm from CryptoFactory.CreateHash by name. The base KeySizeValue is kept in step with
 * the provider. Replacing the provider on a size change, or disposing the wrapper, disposes the
 * old provider.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace nsoftware.IPWorksBLE.Cryptography
{
	/// <summary>
	/// RSA handed on to .NET's RSACryptoServiceProvider; the key is made again when KeySize changes.
	/// </summary>
	internal sealed class RsaAlgorithm : RSA
	{
		private RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();

		public RsaAlgorithm()
		{
			// Copying the provider's legal sizes makes the base KeySize setter validate new values
			// against the same ranges.
			this.LegalKeySizesValue = this.rsa.LegalKeySizes;
			this.KeySizeValue = this.rsa.KeySize;
		}

		public override int KeySize
		{
			get
			{
				return this.rsa.KeySize;
			}
			set
			{
				// The base setter throws CryptographicException for a size outside
				// LegalKeySizesValue, so a bad value leaves the current provider untouched.
				base.KeySize = value;
				// A new provider discards the old key; setting the current size keeps it.
				if (value != this.rsa.KeySize)
				{
					this.rsa.Dispose();
					this.rsa = new RSACryptoServiceProvider(value);
				}
			}
		}

		public override string KeyExchangeAlgorithm
		{
			get
			{
				return this.rsa.KeyExchangeAlgorithm;
			}
		}

		public override string SignatureAlgorithm
		{
			get
			{
				return this.rsa.SignatureAlgorithm;
			}
		}

		public override RSAParameters ExportParameters(bool includePrivateParameters)
		{
			return this.rsa.ExportParameters(includePrivateParameters);
		}

		public override void ImportParameters(RSAParameters parameters)
		{
			this.rsa.ImportParameters(parameters);
			// The imported modulus fixes the size, so a 256-byte modulus gives 2048, and the base
			// field follows it.
			this.KeySizeValue = this.rsa.KeySize;
		}

		public override byte[] Encrypt(byte[] data, RSAEncryptionPadding padding)
		{
			return this.rsa.Encrypt(data, padding);
		}

		public override byte[] Decrypt(byte[] data, RSAEncryptionPadding padding)
		{
			return this.rsa.Decrypt(data, padding);
		}

		public override byte[] SignHash(byte[] hash, HashAlgorithmName hashAlgorithm, RSASignaturePadding padding)
		{
			return this.rsa.SignHash(hash, hashAlgorithm, padding);
		}

		public override bool VerifyHash(byte[] hash, byte[] signature, HashAlgorithmName hashAlgorithm, RSASignaturePadding padding)
		{
			return this.rsa.VerifyHash(hash, signature, hashAlgorithm, padding);
		}

		protected override byte[] HashData(byte[] data, int offset, int count, HashAlgorithmName hashAlgorithm)
		{
			// The hash is created from the caller's algorithm name and disposed after this single
			// use.
			using (HashAlgorithm hash = CryptoFactory.CreateHash(hashAlgorithm.Name))
			{
				return hash.ComputeHash(data, offset, count);
			}
		}

		protected override byte[] HashData(Stream data, HashAlgorithmName hashAlgorithm)
		{
			using (HashAlgorithm hash = CryptoFactory.CreateHash(hashAlgorithm.Name))
			{
				return hash.ComputeHash(data);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.rsa.Dispose();
			}

			base.Dispose(disposing);
		}
	}
}
