/*
 * The constructor keys the engine once and clears the seed afterwards. From then on GetBytes
 * yields consecutive keystream, and GetNonZeroBytes draws from GetBytes one byte at a time.
 */
using System;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace nsoftware.IPWorksBLE.Cryptography
{
	/// <summary>
	/// Random bytes from an RC4 key stream keyed by the system generator, the first 1536 bytes dropped (RFC 4345).
	/// </summary>
	internal sealed class Rc4RandomGenerator : RandomNumberGenerator
	{
		private RC4Engine engine = new RC4Engine();

		public Rc4RandomGenerator()
		{
			byte[] seed = new byte[32];
			using (RNGCryptoServiceProvider system = new RNGCryptoServiceProvider())
			{
				system.GetBytes(seed);
			}

			this.engine.Init(true, new KeyParameter(seed));
			Array.Clear(seed, 0, seed.Length);
			this.GetBytes(new byte[1536]);
		}

		public override void GetBytes(byte[] data)
		{
			// The engine's keystream position is shared state, so concurrent callers are
			// serialized here to keep it from interleaving.
			lock (this.engine)
			{
				// RC4 output is input XOR keystream, so zeroing the buffer first makes the result
				// the keystream itself, whatever the buffer held.
				Array.Clear(data, 0, data.Length);
				this.engine.ProcessBytes(data, 0, data.Length, data, 0);
			}
		}

		public override void GetNonZeroBytes(byte[] data)
		{
			byte[] one = new byte[1];
			for (int i = 0; i < data.Length; i++)
			{
				do
				{
					this.GetBytes(one);
				}
				while (one[0] == 0);
				data[i] = one[0];
			}
		}
	}
}
