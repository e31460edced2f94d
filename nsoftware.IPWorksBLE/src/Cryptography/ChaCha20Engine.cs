using System;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace nsoftware.IPWorksBLE.Cryptography
{
	/// <summary>
	/// ChaCha20 key stream: a 96-bit nonce with a 32-bit block counter (RFC 8439), or a 64-bit nonce with a 64-bit counter.
	/// </summary>
	internal sealed class ChaCha20Engine
	{
		private IStreamCipher cipher;

		// Starts the key stream at block number counter; an IV longer than 12 bytes gives its first 12 as the nonce.
		public void Init(byte[] key, byte[] iv, long counter)
		{
			byte[] nonce = iv;
			if (iv.Length == 8)
			{
				this.cipher = new ChaChaEngine();
			}
			else if (iv.Length >= 12)
			{
				this.cipher = new ChaCha7539Engine();
				nonce = new byte[12];
				Array.Copy(iv, 0, nonce, 0, nonce.Length);
			}
			else
			{
				throw new CryptographicException("Invalid ChaCha20 nonce size: " + iv.Length + " bytes.");
			}

			this.cipher.Init(true, new ParametersWithIV(new KeyParameter(key), nonce));
			byte[] skipped = new byte[64];
			for (long block = 0; block < counter; block++)
			{
				this.cipher.ProcessBytes(skipped, 0, skipped.Length, skipped, 0);
			}
		}

		// Encrypts the block in place.
		public void Encrypt(byte[] block)
		{
			this.cipher.ProcessBytes(block, 0, block.Length, block, 0);
		}

		// Decrypts the block in place.
		public void Decrypt(byte[] block)
		{
			this.Encrypt(block);
		}
	}
}
