/*
 * Computes a 128-bit digest by buffering input into 64-byte blocks and mixing each full block into
 * four 32-bit state words. HashCore fills the buffer and calls ProcessBlock whenever it holds 64
 * bytes, and ProcessBlock resets the fill count. HashFinal pads the last block with 0x80, zeros
 * and the message length in bits, then writes out the state little-endian and zeroes it.
 */
namespace nsoftware.IPWorksBLE.Cryptography {
	using System;
	using System.Security;
	using System.Security.Cryptography;
	using System.Security.Cryptography.X509Certificates;

	internal sealed class Hash128Algorithm : HashAlgorithm
	{
		/// <summary>
		/// length counts the bytes waiting in data, and total counts every byte hashed so far.
		/// </summary>
		private uint[] state = new uint[4];
		private byte[] data = new byte[64];
		private uint[] tmp;
		private int length = 0;
		private long total = 0;
		public Hash128Algorithm()
		{
			tmp = new uint[16];
			HashSizeValue = 128;
			Initialize();
		}

		public override void Initialize()
		{
			total = 0;
			length = 0;
			state[0] = 0x67452301;
			state[1] = 0xEFCDAB89;
			state[2] = 0x98BADCFE;
			state[3] = 0x10325476;
		}


		protected override void HashCore(byte[] array, int start, int size)
		{

			while (size > 0)
			{
				int cpyLen = System.Math.Min(size, 64 - length);
				Array.Copy(array, start, data, length, cpyLen);
				size -= cpyLen;
				start += cpyLen;
				total += cpyLen;
				length += cpyLen;
				if (length == 64)
				{
					ProcessBlock();
				}
			}
		}


		protected override byte[] HashFinal()
		{
			//Message Digest Finalization
			data[length++] = 0x80;
			// The last 8 bytes of a block hold the length, so the 0x80 marker must end by byte 56.
			// Example: a 55-byte message puts 0x80 at 55 and fits in one block, while 56 bytes
			// need an extra block.
			if (length > 56)
			{
				while (length < 64)
					data[length++] = 0;
				ProcessBlock();
			}
			while (length < 56)
			{
				data[length++] = 0;
			}
			// The byte count becomes a bit count and is stored as 8 little-endian bytes: the loop
			// runs twice, writing 4 bytes each time.
			total <<= 3;
			while (length < 64)
			{
				data[length++] = (byte)(total & 0xFF);
				data[length++] = (byte)(total >> 8);
				data[length++] = (byte)(total >> 16);
				data[length++] = (byte)(total >> 24);
				total >>= 32;
			}
			ProcessBlock();
			HashValue = new byte[16];
			int shift = 0, n1 = 0;
			while (shift < 4)
			{
				HashValue[n1++] = (byte)(state[shift] & 0xFF);
				HashValue[n1++] = (byte)(state[shift] >> 8);
				HashValue[n1++] = (byte)(state[shift] >> 16);
				HashValue[n1++] = (byte)(state[shift] >> 24);
				// State is cleared once read, so Initialize must run before the instance hashes
				// again.
				state[shift] = 0;
				shift++;
			}
			return HashValue;
		}
		/// <summary>
		/// Reads the block as sixteen little-endian words and runs three rounds of 16 steps. Round
		/// one uses a bitwise select, round two a bitwise majority plus a constant, and round three
		/// XOR plus another constant, each with its own rotation amounts. The four working words
		/// are then added back into state.
		/// </summary>
		private void ProcessBlock()
		{
			uint N = state[0], L = state[1], I = state[2], C = state[3];

			for (int i = 0, n2 = 0; i < 16; i++)
				tmp[i] = (uint)
				(
					(data[n2++] & 0xFF) |
					((data[n2++] << 8) & 0xFF00) |
					((data[n2++] << 16) & 0xFF0000) |
					((data[n2++] << 24) & 0xFF000000)
				);
			N += (L & I | ~L & C) + tmp[0];
			N = N << 3 | N >> 29;
			C += (N & L | ~N & I) + tmp[1];
			C = C << 7 | C >> 25;
			I += (C & N | ~C & L) + tmp[2];
			I = I << 11 | I >> 21;
			L += (I & C | ~I & N) + tmp[3];
			L = L << 19 | L >> 13;
			N += (L & I | ~L & C) + tmp[4];
			N = N << 3 | N >> 29;
			C += (N & L | ~N & I) + tmp[5];
			C = C << 7 | C >> 25;
			I += (C & N | ~C & L) + tmp[6];
			I = I << 11 | I >> 21;
			L += (I & C | ~I & N) + tmp[7];
			L = L << 19 | L >> 13;
			N += (L & I | ~L & C) + tmp[8];
			N = N << 3 | N >> 29;
			C += (N & L | ~N & I) + tmp[9];
			C = C << 7 | C >> 25;
			I += (C & N | ~C & L) + tmp[10];
			I = I << 11 | I >> 21;
			L += (I & C | ~I & N) + tmp[11];
			L = L << 19 | L >> 13;
			N += (L & I | ~L & C) + tmp[12];
			N = N << 3 | N >> 29;
			C += (N & L | ~N & I) + tmp[13];
			C = C << 7 | C >> 25;
			I += (C & N | ~C & L) + tmp[14];
			I = I << 11 | I >> 21;
			L += (I & C | ~I & N) + tmp[15];
			L = L << 19 | L >> 13;
			N += (L & I | L & C | I & C) + tmp[0] + 0x5A827999;
			N = N << 3 | N >> 29;
			C += (N & L | N & I | L & I) + tmp[4] + 0x5A827999;
			C = C << 5 | C >> 27;
			I += (C & N | C & L | N & L) + tmp[8] + 0x5A827999;
			I = I << 9 | I >> 23;
			L += (I & C | I & N | C & N) + tmp[12] + 0x5A827999;
			L = L << 13 | L >> 19;
			N += (L & I | L & C | I & C) + tmp[1] + 0x5A827999;
			N = N << 3 | N >> 29;
			C += (N & L | N & I | L & I) + tmp[5] + 0x5A827999;
			C = C << 5 | C >> 27;
			I += (C & N | C & L | N & L) + tmp[9] + 0x5A827999;
			I = I << 9 | I >> 23;
			L += (I & C | I & N | C & N) + tmp[13] + 0x5A827999;
			L = L << 13 | L >> 19;
			N += (L & I | L & C | I & C) + tmp[2] + 0x5A827999;
			N = N << 3 | N >> 29;
			C += (N & L | N & I | L & I) + tmp[6] + 0x5A827999;
			C = C << 5 | C >> 27;
			I += (C & N | C & L | N & L) + tmp[10] + 0x5A827999;
			I = I << 9 | I >> 23;
			L += (I & C | I & N | C & N) + tmp[14] + 0x5A827999;
			L = L << 13 | L >> 19;
			N += (L & I | L & C | I & C) + tmp[3] + 0x5A827999;
			N = N << 3 | N >> 29;
			C += (N & L | N & I | L & I) + tmp[7] + 0x5A827999;
			C = C << 5 | C >> 27;
			I += (C & N | C & L | N & L) + tmp[11] + 0x5A827999;
			I = I << 9 | I >> 23;
			L += (I & C | I & N | C & N) + tmp[15] + 0x5A827999;
			L = L << 13 | L >> 19;
			N += (L ^ I ^ C) + tmp[0] + 0x6ED9EBA1;
			N = N << 3 | N >> 29;
			C += (N ^ L ^ I) + tmp[8] + 0x6ED9EBA1;
			C = C << 9 | C >> 23;
			I += (C ^ N ^ L) + tmp[4] + 0x6ED9EBA1;
			I = I << 11 | I >> 21;
			L += (I ^ C ^ N) + tmp[12] + 0x6ED9EBA1;
			L = L << 15 | L >> 17;
			N += (L ^ I ^ C) + tmp[2] + 0x6ED9EBA1;
			N = N << 3 | N >> 29;
			C += (N ^ L ^ I) + tmp[10] + 0x6ED9EBA1;
			C = C << 9 | C >> 23;
			I += (C ^ N ^ L) + tmp[6] + 0x6ED9EBA1;
			I = I << 11 | I >> 21;
			L += (I ^ C ^ N) + tmp[14] + 0x6ED9EBA1;
			L = L << 15 | L >> 17;
			N += (L ^ I ^ C) + tmp[1] + 0x6ED9EBA1;
			N = N << 3 | N >> 29;
			C += (N ^ L ^ I) + tmp[9] + 0x6ED9EBA1;
			C = C << 9 | C >> 23;
			I += (C ^ N ^ L) + tmp[5] + 0x6ED9EBA1;
			I = I << 11 | I >> 21;
			L += (I ^ C ^ N) + tmp[13] + 0x6ED9EBA1;
			L = L << 15 | L >> 17;
			N += (L ^ I ^ C) + tmp[3] + 0x6ED9EBA1;
			N = N << 3 | N >> 29;
			C += (N ^ L ^ I) + tmp[11] + 0x6ED9EBA1;
			C = C << 9 | C >> 23;
			I += (C ^ N ^ L) + tmp[7] + 0x6ED9EBA1;
			I = I << 11 | I >> 21;
			L += (I ^ C ^ N) + tmp[15] + 0x6ED9EBA1;
			L = L << 15 | L >> 17;
			state[0] += N;
			state[1] += L;
			state[2] += I;
			state[3] += C;
			length = 0;
		}
	}

}
