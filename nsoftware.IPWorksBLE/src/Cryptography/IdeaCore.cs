/*
 * Implements the IDEA block cipher on big-endian 16-bit words. ExpandEncryptKey fills a 52-entry
 * subkey schedule from the key, ExpandDecryptKey turns it into the inverse schedule, and
 * CipherBlock enciphers an 8-byte block in place. Both directions share CipherBlock, and only the
 * schedule differs between them. Multiply works modulo 65537 with 0 standing for 65536, and
 * Inverse is its matching inverse.
 */
using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class IdeaCore : nsoftware.IPWorksBLE.Cryptography.IdeaAlgorithm {
		private static ushort ReadUInt16(byte[] data, int offset)
		{
			return (ushort)((ushort)(data[offset] << 8) & 0xFF00 | data[offset + 1] & 0xFF);
		}

		private static void WriteUInt16(ushort value, byte[] data, int offset)
		{
			data[offset] = (byte)(value >> 8);
			data[offset + 1] = (byte)value;
		}

		/// <summary>
		/// The first key.Length/2 entries are the key words. Each later entry joins the low 9 bits
		/// of one earlier word with the high 7 bits of another. Example: index 8 gives (schedule[1]
		/// &lt;&lt; 9) | (schedule[2] &gt;&gt; 7), truncated to 16 bits.
		/// </summary>
		internal static void ExpandEncryptKey(byte[] key, ushort[] schedule)
		{
			for (int index = 0; index < schedule.Length; index++) {
				if (index < key.Length / 2) {
					schedule[index] = ReadUInt16(key, index * 2);
				}
				else {
					uint high = schedule[(index + 1) % 8 != 0 ? index - 7 : index - 15] & 0xFFFFu;
					uint low = schedule[(index + 2) % 8 < 2 ? index - 14 : index - 6] & 0xFFFFu;
					schedule[index] = (ushort)((high << 9 | low >> 7) & 0xFFFFu);
				}
			}
		}

		/// <summary>
		/// Reads encryption subkeys front to back and writes them back to front. Multiplicative
		/// keys are replaced by their inverses and additive keys by their negation mod 65536. The
		/// two additive keys swap places except at positions 1/2 and 49/50. After the first four
		/// subkeys, each of the eight passes consumes six, so all 52 are used.
		/// </summary>
		internal static void ExpandDecryptKey(byte[] key, ushort[] schedule)
		{
			ushort[] encryptSchedule = new ushort[52];
			ExpandEncryptKey(key, encryptSchedule);
			int position = 0;
			schedule[48] = Inverse(encryptSchedule[position++]);
			schedule[49] = (ushort)(-encryptSchedule[position++] & 0xFFFF);
			schedule[50] = (ushort)(-encryptSchedule[position++] & 0xFFFF);
			schedule[51] = Inverse(encryptSchedule[position++]);
			for (int round = 42; round >= 0; round -= 6) {
				schedule[round + 4] = encryptSchedule[position++];
				schedule[round + 5] = encryptSchedule[position++];
				schedule[round] = Inverse(encryptSchedule[position++]);
				if (round > 0) {
					schedule[round + 2] = (ushort)(-encryptSchedule[position++] & 0xFFFF);
					schedule[round + 1] = (ushort)(-encryptSchedule[position++] & 0xFFFF);
				}
				else {
					schedule[1] = (ushort)(-encryptSchedule[position++] & 0xFFFF);
					schedule[2] = (ushort)(-encryptSchedule[position++] & 0xFFFF);
				}
				schedule[round + 3] = Inverse(encryptSchedule[position++]);
			}
		}

		/// <summary>
		/// Each of the eight rounds uses six subkeys and the output step uses four, for exactly 52.
		/// </summary>
		internal static void CipherBlock(byte[] block, ushort[] schedule)
		{
			ushort x1 = ReadUInt16(block, 0);
			ushort x2 = ReadUInt16(block, 2);
			ushort x3 = ReadUInt16(block, 4);
			ushort x4 = ReadUInt16(block, 6);
			int position = 0;
			for (int round = 8; round > 0; round--) {
				x1 = Multiply(x1, schedule[position++]);
				x2 = (ushort)(x2 + schedule[position++] & 0xFFFF);
				x3 = (ushort)(x3 + schedule[position++] & 0xFFFF);
				x4 = Multiply(x4, schedule[position++]);
				ushort mix = (ushort)(x1 ^ x3);
				mix = Multiply(mix, schedule[position++]);
				ushort spread = (ushort)(mix + (x2 ^ x4) & 0xFFFF);
				spread = Multiply(spread, schedule[position++]);
				mix = (ushort)(spread + mix & 0xFFFF);
				x1 ^= spread;
				x4 ^= mix;
				mix ^= x2;
				x2 = (ushort)(x3 ^ spread);
				x3 = mix;
			}
			// The output step writes x3 at offset 2 and x2 at offset 4, undoing the swap made at
			// the end of the last round.
			x1 = Multiply(x1, schedule[position++]);
			WriteUInt16(x1, block, 0);
			WriteUInt16((ushort)(x3 + schedule[position++] & 0xFFFF), block, 2);
			WriteUInt16((ushort)(x2 + schedule[position++] & 0xFFFF), block, 4);
			x4 = Multiply(x4, schedule[position]);
			WriteUInt16(x4, block, 6);
		}

		/// <summary>
		/// Subtracting 1 from each operand and adding a'+b'+1 to their product yields the true
		/// product with 0 read as 65536. Because 65536 is -1 modulo 65537, low minus high reduces
		/// it, with a carry of 1 when that difference is not positive. Example: 2 and 3 give 6.
		/// Example: 0 and 0 give a product of 2^32, which wraps to 0, then the carry yields 1.
		/// </summary>
		private static ushort Multiply(ushort left, ushort right)
		{
			left = (ushort)((left & 0xFFFF) - 1 & 0xFFFF);
			ushort other = (ushort)((right & 0xFFFF) - 1 & 0xFFFF);
			uint product = (left & 0xFFFFu) * (other & 0xFFFFu) + (left & 0xFFFFu) + (other & 0xFFFFu) + 1u;
			left = (ushort)(product & 0xFFFFu);
			other = (ushort)(product >> 16 & 0xFFFFu);
			int difference = (left & 0xFFFF) - (other & 0xFFFF);
			int carry = (left & 0xFFFF) > (other & 0xFFFF) ? 0 : 1;
			left = (ushort)(difference + carry & 0xFFFF);
			return left;
		}

		/// <summary>
		/// Runs the extended Euclidean algorithm against 65537 and tracks only the input's
		/// coefficient. 0 and 1 are returned unchanged. Example: 2 gives quotient 32768 and
		/// remainder 1, so the coefficient is -32768, which becomes 32769, and 2 × 32769 = 65538 ≡
		/// 1.
		/// </summary>
		private static ushort Inverse(ushort value)
		{
			int modulus = 65537;
			int current = value & 0xFFFF;
			int previous = 0;
			int coefficient = 1;
			if (current <= 1) {
				return value;
			}
			while (true) {
				int remainder = modulus % current;
				int quotient = modulus / current;
				if (remainder == 0) {
					if (coefficient < 0) {
						coefficient += 65537;
					}
					return (ushort)(coefficient & 0xFFFF);
				}
				modulus = current;
				current = remainder;
				int saved = coefficient;
				coefficient = previous - quotient * coefficient;
				previous = saved;
			}
		}
	}
}
