/*
 * Runs XXTEA as a BouncyCastle IBlockCipher on 8-byte blocks. Init loads the 16-byte key as four
 * big-endian words and fixes the direction. ProcessBlock reads two words, transforms them in place
 * with Encrypt or Decrypt, and writes them back the same way. Decrypt replays the rounds and words
 * in reverse with the same Mix, so both must agree on sum and key index at every step.
 */
using System;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;

namespace nsoftware.IPWorksBLE.Cryptography
{
	/// <summary>
	/// XXTEA (corrected block TEA, Wheeler and Needham 1998) on 64-bit blocks, words big-endian like BouncyCastle's TEA and XTEA.
	/// </summary>
	internal sealed class XxTeaEngine : IBlockCipher
	{
		private const uint Delta = 0x9E3779B9;
		private const int Words = 2;
		/// <summary>
		/// By integer division, 6 + 52 / 2 gives 32 rounds.
		/// </summary>
		private const int Rounds = 6 + 52 / Words;
		private uint[] key = new uint[4];
		private bool encrypting;
		private bool initialised;

		public string AlgorithmName
		{
			get
			{
				return "XXTEA";
			}
		}

		public int GetBlockSize()
		{
			return Words * 4;
		}

		public void Init(bool forEncryption, ICipherParameters parameters)
		{
			// Parameters other than KeyParameter fail this cast with InvalidCastException.
			byte[] value = ((KeyParameter)parameters).GetKey();
			if (value.Length != 16)
			{
				throw new ArgumentException("XXTEA requires a 128-bit key.");
			}

			for (int n = 0; n < 4; n++)
			{
				this.key[n] = ReadWord(value, n * 4);
			}

			this.encrypting = forEncryption;
			this.initialised = true;
		}

		public int ProcessBlock(byte[] inBuf, int inOff, byte[] outBuf, int outOff)
		{
			if (!this.initialised)
			{
				throw new InvalidOperationException("XXTEA not initialised.");
			}

			// inBuf needs 8 bytes from inOff, or ReadWord throws IndexOutOfRangeException.
			uint[] v = new uint[Words];
			for (int n = 0; n < Words; n++)
			{
				v[n] = ReadWord(inBuf, inOff + n * 4);
			}

			if (this.encrypting)
			{
				this.Encrypt(v);
			}
			else
			{
				this.Decrypt(v);
			}

			for (int n = 0; n < Words; n++)
			{
				for (int b = 0; b < 4; b++)
				{
					// Shifts of 24, 16, 8 and 0 bits write word 0x01234567 as bytes 01 23 45 67.
					outBuf[outOff + n * 4 + b] = (byte)(v[n] >> (24 - 8 * b));
				}
			}

			return Words * 4;
		}

		private void Encrypt(uint[] v)
		{
			uint sum = 0;
			uint z = v[Words - 1];
			for (int round = 0; round < Rounds; round++)
			{
				sum += Delta;
				uint e = (sum >> 2) & 3;
				for (int p = 0; p < Words; p++)
				{
					uint y = v[(p + 1) % Words];
					z = v[p] += this.Mix(sum, y, z, p, e);
				}
			}
		}

		private void Decrypt(uint[] v)
		{
			// 32 × 0x9E3779B9 wraps to 0xC6EF3720, the sum after Encrypt's last round; unchecked
			// is needed because the constant expression overflows uint.
			uint sum = unchecked((uint)Rounds * Delta);
			uint y = v[0];
			for (int round = 0; round < Rounds; round++)
			{
				uint e = (sum >> 2) & 3;
				for (int p = Words - 1; p >= 0; p--)
				{
					uint z = v[(p + Words - 1) % Words];
					y = v[p] -= this.Mix(sum, y, z, p, e);
				}

				sum -= Delta;
			}
		}

		private uint Mix(uint sum, uint y, uint z, int p, uint e)
		{
			// The key index is (p & 3) ^ e, so p 0 takes key word e and p 1 takes e ^ 1, and as e
			// changes with sum every key word gets used.
			return (((z >> 5) ^ (y << 2)) + ((y >> 3) ^ (z << 4))) ^ ((sum ^ y) + (this.key[(p & 3) ^ e] ^ z));
		}

		private static uint ReadWord(byte[] data, int offset)
		{
			return (uint)(data[offset] << 24 | data[offset + 1] << 16 | data[offset + 2] << 8 | data[offset + 3]);
		}
	}
}
