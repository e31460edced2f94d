using System;

namespace nsoftware.IPWorksBLE.Cryptography
{
	/// <summary>
	/// DES (FIPS 46-3): the cipher of DesCipher and the block primitives its transforms call.
	/// A round key is kept as two 24-bit words, so a schedule is 32 words.
	/// </summary>
	internal sealed class DesAlgorithm : DesCipher
	{
		private static readonly byte[] InitialPermutation = {58, 50, 42, 34, 26, 18, 10, 2, 60, 52, 44, 36, 28, 20, 12, 4, 62, 54, 46, 38, 30, 22, 14, 6, 64, 56, 48, 40, 32, 24, 16, 8, 57, 49, 41, 33, 25, 17, 9, 1, 59, 51, 43, 35, 27, 19, 11, 3, 61, 53, 45, 37, 29, 21, 13, 5, 63, 55, 47, 39, 31, 23, 15, 7};
		/// <summary>
		/// Built in the static constructor as the inverse of InitialPermutation.
		/// </summary>
		private static readonly byte[] FinalPermutation = new byte[64];
		private static readonly byte[] Expansion = {32, 1, 2, 3, 4, 5, 4, 5, 6, 7, 8, 9, 8, 9, 10, 11, 12, 13, 12, 13, 14, 15, 16, 17, 16, 17, 18, 19, 20, 21, 20, 21, 22, 23, 24, 25, 24, 25, 26, 27, 28, 29, 28, 29, 30, 31, 32, 1};
		private static readonly byte[] Permutation = {16, 7, 20, 21, 29, 12, 28, 17, 1, 15, 23, 26, 5, 18, 31, 10, 2, 8, 24, 14, 32, 27, 3, 9, 19, 13, 30, 6, 22, 11, 4, 25};
		private static readonly byte[] KeyPermutation1 = {57, 49, 41, 33, 25, 17, 9, 1, 58, 50, 42, 34, 26, 18, 10, 2, 59, 51, 43, 35, 27, 19, 11, 3, 60, 52, 44, 36, 63, 55, 47, 39, 31, 23, 15, 7, 62, 54, 46, 38, 30, 22, 14, 6, 61, 53, 45, 37, 29, 21, 13, 5, 28, 20, 12, 4};
		private static readonly byte[] KeyPermutation2 = {14, 17, 11, 24, 1, 5, 3, 28, 15, 6, 21, 10, 23, 19, 12, 4, 26, 8, 16, 7, 27, 20, 13, 2, 41, 52, 31, 37, 47, 55, 30, 40, 51, 45, 33, 48, 44, 49, 39, 56, 34, 53, 46, 42, 50, 36, 29, 32};
		/// <summary>
		/// Eight boxes of 64 four-bit entries, one hex digit per entry.
		/// </summary>
		private static readonly byte[] SBoxes = new byte[512];
		private static readonly string[] SBoxText = {
			"E4D12FB83A6C59070F74E2D1A6CB953841E8D62BFC973A50FC8249175B3EA06D",
			"F18E6B34972DC05A3D47F28EC01A69B50E7BA4D158C6932FD8A13F42B67C05E9",
			"A09E63F51DC7B428D709346A285ECBF1D6498F30B12C5AE71AD069874FE3B52C",
			"7DE3069A1285BC4FD8B56F03472C1AE9A690CB7DF13E52843F06A1D8945BC72E",
			"2C417AB6853FD0E9EB2C47D150FA3986421BAD78F9C5630EB8C71E2D6F09A453",
			"C1AF92680D34E75BAF427C9561DE0B389EF528C3704A1DB6432C95FABE17608D",
			"4B2EF08D3C975A61D0B7491AE35C2F8614BDC37EAF6805926BD814A7950FE23C",
			"D2846FB1A93E50C71FD8A374C56B0E927B419CE206ADF35821E74A8DFC90356B"};

		static DesAlgorithm()
		{
			for (int i = 0; i < 64; i++)
			{
				FinalPermutation[InitialPermutation[i] - 1] = (byte)(i + 1);
			}

			for (int i = 0; i < SBoxes.Length; i++)
			{
				SBoxes[i] = Convert.ToByte(SBoxText[i / 64].Substring(i % 64, 1), 16);
			}
		}

		// Key schedule of the 8 key bytes at offset.
		internal static void ExpandKey(byte[] key, int offset, uint[] subKeys)
		{
			ulong halves = Permute(ReadBlock(key, offset), KeyPermutation1, 64);
			// PC-1 yields 56 bits: c is the upper 28 and d the lower 28.
			uint c = (uint)(halves >> 28);
			uint d = (uint)halves & 0xFFFFFFF;
			for (int round = 0; round < 16; round++)
			{
				// Rounds 1, 2, 9 and 16 rotate by one bit and the rest by two, 28 in all, so c and
				// d end where they began.
				int shift = round == 0 || round == 1 || round == 8 || round == 15 ? 1 : 2;
				c = ((c << shift) | (c >> (28 - shift))) & 0xFFFFFFF;
				d = ((d << shift) | (d >> (28 - shift))) & 0xFFFFFFF;
				// PC-2 picks 48 of the 56 bits, stored as two 24-bit words.
				ulong roundKey = Permute(((ulong)c << 28) | d, KeyPermutation2, 56);
				subKeys[2 * round] = (uint)(roundKey >> 24);
				subKeys[2 * round + 1] = (uint)roundKey & 0xFFFFFF;
			}
		}

		// Encrypts an 8-byte block in place.
		internal static void EncryptBlock(byte[] block, uint[] subKeys)
		{
			Crypt(block, subKeys, false);
		}

		// Decrypts an 8-byte block in place.
		internal static void DecryptBlock(byte[] block, uint[] subKeys)
		{
			Crypt(block, subKeys, true);
		}

		private static void Crypt(byte[] block, uint[] subKeys, bool decrypt)
		{
			ulong halves = Permute(ReadBlock(block, 0), InitialPermutation, 64);
			uint left = (uint)(halves >> 32);
			uint right = (uint)halves;
			for (int round = 0; round < 16; round++)
			{
				// Decryption runs the same schedule in reverse order.
				int k = decrypt ? 15 - round : round;
				ulong mixed = Permute(right, Expansion, 32) ^ (((ulong)subKeys[2 * k] << 24) | subKeys[2 * k + 1]);
				uint substituted = 0;
				for (int box = 0; box < 8; box++)
				{
					// Box 0 takes bits 47 to 42 of the 48-bit value, and each later box the next
					// six.
					int six = (int)(mixed >> (42 - 6 * box)) & 0x3F;
					// The outer two bits pick the row and the middle four the column, giving
					// row*16+column. For 0b100101: row 3, column 2, index 50.
					int index = ((six & 0x20) | ((six & 1) << 4)) | ((six >> 1) & 0xF);
					substituted = (substituted << 4) | SBoxes[box * 64 + index];
				}

				uint next = left ^ (uint)Permute(substituted, Permutation, 32);
				left = right;
				right = next;
			}

			// The halves are swapped before the final permutation, which undoes the swap of the
			// last round.
			ulong output = Permute(((ulong)right << 32) | left, FinalPermutation, 64);
			for (int n = 0; n < 8; n++)
			{
				block[n] = (byte)(output >> (56 - 8 * n));
			}
		}

		private static ulong ReadBlock(byte[] data, int offset)
		{
			ulong value = 0;
			for (int n = 0; n < 8; n++)
			{
				value = (value << 8) | data[offset + n];
			}

			return value;
		}

		// Picks the bits named by the table (1 = most significant of width bits).
		private static ulong Permute(ulong value, byte[] table, int width)
		{
			ulong result = 0;
			foreach (byte position in table)
			{
				// Table position 1 is the most significant of width bits; with width 32 it reads
				// bit 31.
				result = (result << 1) | ((value >> (width - position)) & 1);
			}

			return result;
		}
	}
}
