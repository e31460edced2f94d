/*
 * Signed big integers are kept as a sign flag plus a fixed array of 32-bit words, least
 * significant word first, with WordCount marking how many words are in use. Every operation is a
 * static method that writes into a caller-supplied object, and most of them assume WordCount has
 * been trimmed so the top word is nonzero. Add and Subtract call each other to reduce mixed signs
 * to work on magnitudes only. Multiply is built on MultiplyByWord, ShiftWordsLeft and Add, and
 * Remainder is built on ShiftLeftOne, TestBit, IsGreaterThan and Subtract.
 */
namespace nsoftware.IPWorksBLE.Cryptography {
	using System;
	using System.Security;
	using System.Security.Cryptography;
	using System.Runtime;
	using System.Security.Cryptography.X509Certificates;

	/// <summary>
	/// Holds a sign and a magnitude; IsFrozen is set only by the constructor.
	/// </summary>
	internal sealed class BigNumber
	{
		public int WordCount;
		public uint[] Words;
		public bool IsPositive;
		public bool IsFrozen;
		/// <summary>
		/// A fresh instance holds the value 1, not 0, so callers that need zero must call SetZero.
		/// </summary>
		public BigNumber()
		{
			Words = new uint[MaxWords];
			Words[0] = 1;
			WordCount = 1;
			IsPositive = true;
			IsFrozen = false;
		}
		/// <summary>
		/// Fills the low words with four random bytes each and zeroes every word above them, so the
		/// result is a nonnegative value of at most words*32 bits.
		/// </summary>
		public static void FillRandom(BigNumber bi, int words)
		{
			if (!(words < MaxWords)) throw new CryptographicException(TooLargeMessage);
			RandomNumberGenerator rng = CryptoFactory.CreateRandomGenerator("RNG");
			byte[] data = new byte[4];
			int index = 0;
			while (index < words)
			{
				CryptoFactory.FillRandomBytes(rng, data);
				bi.Words[index] = (uint)ConstantTimeComparer.ToInt32BigEndian(data);
				index++;
			}
			bi.WordCount = words;
			bi.IsPositive = true;
			int x = bi.WordCount;
			while (x < MaxWords)
			{
				bi.Words[x] = 0;
				x++;
			}
		}
		/// <summary>
		/// Bytes are read big-endian: the last four bytes become Words[0], and a shorter leading
		/// group fills the top word.
		/// </summary>
		public static void ImportBytes(byte[] val, BigNumber ret)
		{
			ImportBytesRange(val, 0, val.Length, ret);
		}
		/// <summary>
		/// Example: 6 bytes b0..b5 give Words[0] from b2..b5, and the leftover b1 then b0 go into
		/// Words[1] at bit 0 and bit 8; leading zero words are trimmed afterwards.
		/// </summary>
		public static void ImportBytesRange(byte[] val, int index, int count, BigNumber ret)
		{
			if (!(count >> 2 <= MaxWords)) throw new CryptographicException(TooLargeMessage);
			ret.WordCount = count >> 2;
			int x1 = count;
			for (int j = 0; j < ret.WordCount; j++)
			{
				ret.Words[j] = (uint)
					(
					((val[index + x1 - 4] & 0xFF) << 24) |
					((val[index + x1 - 3] & 0xFF) << 16) |
					((val[index + x1 - 2] & 0xFF) << 8) |
					((val[index + x1 - 1] & 0xFF))
					);
				x1 -= 4;
			}
			if (x1 > 0)
			{
				ret.WordCount++;
				ret.Words[ret.WordCount - 1] = 0;
				for (int i = 0; x1 > 0; i += 8)
				{

					ret.Words[ret.WordCount - 1] |= (uint)((long)ret.Words[ret.WordCount - 1] | (((val[index + x1 - 1] & 0xFF) << i)));
					x1--;
				}
			}
			while (ret.Words[ret.WordCount - 1] == 0 && ret.WordCount > 1)
				ret.WordCount--;
		}
		/// <summary>
		/// Bits are numbered from 1 here, so bitNum 1 is the lowest bit; Remainder relies on this
		/// when it walks from BitLength down to 1.
		/// </summary>
		public static int TestBit(BigNumber bi, int bitNum)
		{
			return (int)((bi.Words[(bitNum - 1) >> 5] >> ((bitNum - 1) & 31)) & 1);
		}
		/// <summary>
		/// Bits are numbered from 0 here, unlike TestBit; setting a bit above the current top word
		/// extends WordCount to include it.
		/// </summary>
		public static void SetBit(BigNumber bi, int bitNum, bool val)
		{
			if (!(bi.WordCount <= MaxWords && (bitNum >> 5) < MaxWords)) throw new CryptographicException(TooLargeMessage);
			if (val)
				bi.Words[bitNum >> 5] = bi.Words[bitNum >> 5] | (1u << (bitNum & 31));
			else
				bi.Words[bitNum >> 5] = bi.Words[bitNum >> 5] & ~(1u << (bitNum & 31));
			if (bitNum >> 5 >= bi.WordCount)
				bi.WordCount = (bitNum >> 5) + 1;
		}
		/// <summary>
		/// Word WordCount is cleared first so that the top bit of the old highest word lands in it,
		/// and WordCount grows only if that bit was set.
		/// </summary>
		public static void ShiftLeftOne(BigNumber bi)
		{
			if (!(bi.WordCount < MaxWords)) throw new CryptographicException(TooLargeMessage);
			bi.Words[bi.WordCount] = 0;
			int x = bi.WordCount;
			while (x >= 1)
			{
				bi.Words[x] = bi.Words[x] << 1 | bi.Words[x - 1] >> 31;
				x--;
			}
			bi.Words[0] = bi.Words[0] << 1;
			if (bi.Words[bi.WordCount] != 0)
			{
				bi.WordCount++;
			}
		}
		/// <summary>
		/// Copies bit by bit from a working copy that ShiftRightOne consumes, so bi is left
		/// unchanged. Example: shift 37 gives wordOffset 1 and bitOffset 5; source bit 30 gets
		/// retOffset 35, which wraps to bit 3 of word 2, i.e. bit 67. The sign of ret is not set.
		/// </summary>
		public static void ShiftLeftBits(BigNumber bi, int shift, BigNumber ret)
		{
			int wordOffset = shift >> 5;
			int bitOffset = shift % 32;
			if (!(wordOffset + bi.WordCount + 1 <= MaxWords)) throw new CryptographicException(TooLargeMessage);
			BigNumber dx = new BigNumber();
			CopyFrom(ref dx, bi);
			uint i = 0;
			while (i < wordOffset + bi.WordCount + 1)
			{
				ret.Words[i] = 0;
				i++;
			}
			i = 0;
			while (!IsZero(dx))
			{
				int bit = (int)dx.Words[0] & 1;
				uint retIdx = (uint)((i >> 5) + wordOffset + 1);
				int retOffset = (int)(i % 32) + bitOffset;
				if ((retOffset >= 32))
				{
					retOffset -= 32;
					retIdx++;

				}
				ret.Words[retIdx - 1] = ret.Words[retIdx - 1] | (uint)(bit << retOffset);
				ShiftRightOne(dx);
				i++;
			}
			ret.WordCount = bi.WordCount + wordOffset + 1;
			Trim(ret);

		}
		/// <summary>
		/// Clearing Words[WordCount] makes the top word take in zero bits from above; WordCount
		/// drops by one if the top word becomes zero.
		/// </summary>
		public static void ShiftRightOne(BigNumber bi)
		{
			if (!(bi.WordCount <= MaxWords)) throw new CryptographicException(TooLargeMessage);
			bi.Words[bi.WordCount] = 0;
			for (int i = 0; i < bi.WordCount; i++)
				bi.Words[i] = bi.Words[i] >> 1 | bi.Words[i + 1] << 31;
			bi.WordCount = ((bi.Words[bi.WordCount - 1] != 0) || !(bi.WordCount > 1)) ? bi.WordCount : bi.WordCount - 1;
		}
		/// <summary>
		/// Example: n 40 gives nMod32 8 and nDiv32 1, so each new word is the word two above
		/// shifted left 24, ORed with the word one above shifted right 8. Shifting by at least the
		/// number of used words leaves zero.
		/// </summary>
		public static void ShiftRightBits(BigNumber bi, int n)
		{
			if (n == 0)
				return;
			if (!(bi.WordCount <= MaxWords)) throw new CryptographicException(TooLargeMessage);
			var nMod32 = n & 31;
			var nDiv32 = n >> 5;
			if (nDiv32 >= bi.WordCount)
			{
				bi.WordCount = 1;
				bi.Words[0] = 0;
				return;
			}

			// A whole-word shift only moves words; the general loop below would shift by 32, which
			// C# masks to 0.
			if (nMod32 == 0)
			{
				for (int i = 0; i < bi.WordCount - nDiv32; i++)
				{
					bi.Words[i] = bi.Words[i + nDiv32];
				}
				bi.WordCount -= nDiv32;
				return;
			}

			for (int i = 0; i < bi.WordCount - nDiv32 - 1; i++)
			{
				bi.Words[i] = (bi.Words[i + nDiv32 + 1] << (32 - nMod32)) | (bi.Words[i + nDiv32] >> nMod32);
			}

			bi.Words[bi.WordCount - nDiv32 - 1] = bi.Words[bi.WordCount - 1] >> nMod32;

			if (bi.Words[bi.WordCount - nDiv32 - 1] == 0)
				bi.WordCount -= (nDiv32 + 1);
			else
				bi.WordCount -= nDiv32;
		}
		/// <summary>
		/// Mixed signs become a Subtract with the negative operand's flag turned positive for the
		/// call, then restored unless it is also the output. Other code reading these operands
		/// meanwhile sees the changed sign.
		/// </summary>
		public static void Add(BigNumber bi1, BigNumber bi2, BigNumber ret)
		{
			if (!(bi1.WordCount <= MaxWords && !(bi2.WordCount > MaxWords))) throw new CryptographicException(TooLargeMessage);
			if (bi1.IsPositive && !(bi2.IsPositive))
			{
				bi2.IsPositive = true;
				Subtract(bi1, bi2, ret);
				if (ret != bi2)
					bi2.IsPositive = false;
				return;
			}
			if (!(bi1.IsPositive) && bi2.IsPositive)
			{
				bi1.IsPositive = true;
				Subtract(bi2, bi1, ret);
				if (ret != bi1)
					bi1.IsPositive = false;
				return;

			}
			BigNumber bigger = ret;
			// Swapping the operands when needed keeps bi1 the longer one, so the first loop covers
			// bi2's words and the second only carries through bi1's upper words.
			if (bi1.WordCount < bi2.WordCount)
			{
				Add(bi2, bi1, bigger);
				return;
			}
			long num = 0;
			uint carry = 0;
			bigger.IsPositive = true;
			for (int i = 0; i < bi2.WordCount; i++)
			{
				// Sums are done in long so that two full words plus a carry, at most 2^33 - 1,
				// cannot overflow.
				num = (bi1.Words[i] & 0xFFFFFFFFL) + (bi2.Words[i] & 0xFFFFFFFFL) + (carry & 0xFFFFFFFFL);
				if (num > 0xFFFFFFFFL)
				{
					bigger.Words[i] = (uint)(num - 0x100000000L);
					carry = 1;
				}
				else
				{
					bigger.Words[i] = (uint)(num);
					carry = 0;
				}
			}
			for (int i = bi2.WordCount; i < bi1.WordCount; i++)
			{
				num = (bi1.Words[i] & 0xFFFFFFFFL) + (carry & 0xFFFFFFFFL);
				if (num > 0xFFFFFFFFL)
				{
					bigger.Words[i] = (uint)(num - 0x100000000L);
					carry = 1;

				}
				else
				{
					bigger.Words[i] = (uint)(num);
					carry = 0;

				}
			}
			if (carry > 0)
			{
				if (!(bi1.WordCount < MaxWords)) throw new CryptographicException(TooLargeMessage);

				bigger.Words[bi1.WordCount] = 1;
				bigger.WordCount = bi1.WordCount + 1;
			}
			else
				bigger.WordCount = bi1.WordCount;
			// Both operands negative: the magnitudes were added, so the result becomes negative.
			if (!(bi1.IsPositive || bi2.IsPositive))
				bigger.IsPositive = false;
		}
		/// <summary>
		/// Every sign combination is reduced to subtracting a smaller or equal nonnegative
		/// magnitude; the mixed cases go through Add with a sign flag flipped for the call.
		/// </summary>
		public static void Subtract(BigNumber bi1, BigNumber bi2, BigNumber ret)
		{
			if (!(bi1.WordCount <= MaxWords && !(bi2.WordCount > MaxWords))) throw new CryptographicException(TooLargeMessage);
			if (!bi1.IsPositive && bi2.IsPositive)
			{
				bi1.IsPositive = true;
				Add(bi1, bi2, ret);
				bi1.IsPositive = false;
				ret.IsPositive = false;
				return;
			}

			if (bi1.IsPositive && !bi2.IsPositive)
			{
				bi2.IsPositive = true;
				Add(bi1, bi2, ret);
				bi2.IsPositive = false;
				ret.IsPositive = true;

				return;
			}
			if ((!bi1.IsPositive && !bi2.IsPositive))
			{
				bi1.IsPositive = true;
				bi2.IsPositive = true;
				Subtract(bi2, bi1, ret);
				if (ret != bi2)
					bi2.IsPositive = false;

				if (ret != bi1)
					bi1.IsPositive = false;
				return;
			}

			BigNumber bigger = ret;
			// IsGreaterThan compares magnitudes only, so when bi2 is larger the difference is
			// computed the other way round and negated.
			if (IsGreaterThan(bi2, bi1) && !IsEqual(bi2, bi1))
			{
				Subtract(bi2, bi1, bigger);
				bigger.IsPositive = false;
			}
			else
			{
				var num1 = bi1.Words;
				var num2 = bi2.Words;
				int carry = 0;
				uint word2 = 0;
				for (int x = 0; x < bi1.WordCount; x++)
				{
					if ((x + 1) > bi2.WordCount)
					{
						word2 = 0;
					}
					else
					{
						word2 = num2[x];
					}
					long tmp = (num1[x] & 0xFFFFFFFFL) - (word2 & 0xFFFFFFFFL) - (carry & 0xFFFFFFFFL);
					// A borrow happens when this word is smaller than the subtrahend word plus the
					// previous borrow; 2^32 is then added back to the negative long difference.
					if (num1[x] >= (long)word2 + carry)
					{
						bigger.Words[x] = (uint)tmp;
						carry = 0;
					}
					else
					{
						bigger.Words[x] = (uint)(tmp + 0x100000000L);
						carry = 1;
					}
				}
				bigger.WordCount = bi1.WordCount;
				while (bigger.Words[bigger.WordCount - 1] == 0 && bigger.WordCount > 1)
					bigger.WordCount--;
				bigger.IsPositive = true;
			}
			if (!(bi1.IsPositive || bi2.IsPositive))
				bigger.IsPositive = !bigger.IsPositive;

		}
		/// <summary>
		/// Schoolbook multiplication: each word of bi2 times bi1 is shifted by its word position
		/// and added to the running total. The larger magnitude is made bi1, so the loop runs over
		/// the shorter operand's words.
		/// </summary>
		public static void Multiply(BigNumber bi1, BigNumber bi2, ref BigNumber result)
		{
			if (!(bi1.WordCount <= MaxWords && !(bi2.WordCount > MaxWords))) throw new CryptographicException(TooLargeMessage);
			if (IsZero(bi1) || IsZero(bi2))
			{
				SetZero(result);
				return;
			}

			BigNumber[] product = new BigNumber[] { result };
			if (IsGreaterThan(bi2, bi1) && !IsEqual(bi1, bi2))
			{
				Multiply(bi2, bi1, ref product[0]);
				result = product[0];
			}
			else
			{
				BigNumber current = new BigNumber();
				BigNumber[] sum = new BigNumber[] { new BigNumber() };
				product[0] = result;
				BigNumber tmp = sum[0];
				SetZero(product[0]);
				SetZero(current);
				SetZero(sum[0]);
				int i = 0;
				while (i < bi2.WordCount)
				{
					MultiplyByWord(bi1, bi2.Words[i], current);
					ShiftWordsLeft(current, i);
					Add(product[0], current, sum[0]);
					// Add writes into a buffer other than its input, and the two buffers are then
					// swapped so the new total becomes product[0].
					SwapFirst(product, sum);
					i++;
				}

				result = product[0];
				// After an odd number of swaps the total sits in the temporary buffer; it is
				// copied back so that the caller's original object holds the product.
				if (tmp != sum[0])
				{
					CopyFrom(ref sum[0], product[0]);
					SwapFirst(sum, product);
					result = product[0];
				}
			}
			if (!(bi1.IsPositive == bi2.IsPositive))
			{
				result.IsPositive = false;
			}
			else
			{
				result.IsPositive = true;
			}
			Trim(result);
		}
		/// <summary>
		/// Always leaves at least one word, so zero is represented as a single zero word.
		/// </summary>
		public static void Trim(BigNumber bi)
		{
			if (!(bi.WordCount <= MaxWords)) throw new CryptographicException(TooLargeMessage);
			int x = bi.WordCount - 1;
			while (x > 0 && bi.Words[x] == 0)
				x--;
			bi.WordCount = x + 1;
		}
		public static void SwapFirst(BigNumber[] b1, BigNumber[] b2)
		{
			BigNumber b = b1[0];
			b1[0] = b2[0];
			b2[0] = b;
		}
		/// <summary>
		/// A WordCount below 1 also counts as zero; otherwise every used word is checked, so
		/// untrimmed zeros are detected too.
		/// </summary>
		public static bool IsZero(BigNumber bi)
		{
			if (bi.WordCount < 1 || (bi.WordCount == 1 && bi.Words[0] == 0))
				return true;
			if (!(bi.WordCount <= MaxWords)) throw new CryptographicException(TooLargeMessage);
			for (int i = 0; i < bi.WordCount; i++)
				if (bi.Words[i] != 0)
					return false;
			return true;
		}
		/// <summary>
		/// Bits are numbered from 0, as in SetBit; a negative bit number gives false.
		/// </summary>
		public static bool GetBitFlag(BigNumber bi, int Bit)
		{
			if (Bit < 0) return false;
			return ((bi.Words[Bit >> 5] & (1 << (Bit & 31))) != 0);
		}
		/// <summary>
		/// Compares magnitudes only, ignoring sign, and expects both values trimmed, since a longer
		/// WordCount is taken as the larger value.
		/// </summary>
		public static bool IsGreaterThan(BigNumber bi1, BigNumber bi2)
		{
			if (!(bi1.WordCount <= MaxWords && !(bi2.WordCount > MaxWords))) throw new CryptographicException(TooLargeMessage);
			int bi1L = bi1.WordCount;
			int bi2L = bi2.WordCount;
			if (bi1L == bi2L)
			{
				int i = bi1L - 1;
				while (i > 0 && (bi1.Words[i] == bi2.Words[i]))
					i--;
				return (bi1.Words[i] > bi2.Words[i]);


			}
			else
			{
				return (bi1L > bi2L);

			}

		}
		/// <summary>
		/// Signs must match unless both values are zero, so +0 and -0 compare equal.
		/// </summary>
		public static bool IsEqual(BigNumber bi1, BigNumber bi2)
		{
			if (!(bi1.WordCount <= MaxWords && !(bi2.WordCount > MaxWords))) throw new CryptographicException(TooLargeMessage);
			if (bi1.WordCount != bi2.WordCount)
				return false;
			if ((bi1.IsPositive != bi2.IsPositive) && !(IsZero(bi1) && IsZero(bi2)))
				return false;
			for (int i = 0; i < bi1.WordCount; i++)
				if (bi1.Words[i] != bi2.Words[i])
					return false;
			return true;

		}
		/// <summary>
		/// The sign flag is left unchanged.
		/// </summary>
		public static void SetZero(BigNumber bi)
		{
			bi.Words[0] = 0;
			bi.WordCount = 1;

			for (int x = 1; x < MaxWords; x++)
			{
				bi.Words[x] = 0;
			}
		}
		/// <summary>
		/// Words above the copied range are zeroed so that later code reading past WordCount, such
		/// as shifts, finds zeros.
		/// </summary>
		public static void CopyFrom(ref BigNumber dst, BigNumber src)
		{
			if (!(src.WordCount <= MaxWords)) throw new CryptographicException(TooLargeMessage);
			Array.Copy(src.Words, 0, dst.Words, 0, src.WordCount);

			dst.WordCount = src.WordCount;
			dst.IsPositive = src.IsPositive;
			for (int i = dst.WordCount; i < MaxWords; i++)
			{
				dst.Words[i] = 0;
			}
		}
		/// <summary>
		/// Counts the position of the highest set bit plus one. Example: one word with value 5
		/// gives 3.
		/// </summary>
		public static int BitLength(BigNumber bi)
		{
			if (!(bi.WordCount <= MaxWords)) throw new CryptographicException(TooLargeMessage);
			int x = bi.WordCount - 1;
			while (x > 1 && bi.Words[x] == 0)
				x--;
			uint data = bi.Words[x];
			x <<= 5;
			while (data != 0)
			{
				data >>= 1;
				x++;
			}
			return x;
		}
		/// <summary>
		/// Moves words upward starting from the top so that no word is overwritten before it is
		/// copied; this multiplies by 2^(32*n).
		/// </summary>
		public static void ShiftWordsLeft(BigNumber bi, int n)
		{
			if (!(bi.WordCount + n <= MaxWords)) throw new CryptographicException(TooLargeMessage);
			if (n == 0)
				return;
			int i = bi.WordCount - 1;
			while (i >= 0)
			{
				bi.Words[n + i] = bi.Words[i];
				i--;
			}
			i = 0;
			while (i < n)
			{
				bi.Words[i] = 0;
				i++;
			}
			bi.WordCount += n;
		}
		/// <summary>
		/// Binary long division keeping only the remainder: each bit of bi1, from the highest, is
		/// shifted into ret, and bi2 is taken away whenever ret reaches it. The result is correct
		/// for nonnegative inputs; ret starts at zero, and its sign comes from Subtract.
		/// </summary>
		public static void Remainder(BigNumber bi1, BigNumber bi2, ref BigNumber ret)
		{
			if (!(bi1.WordCount <= MaxWords && bi2.WordCount <= MaxWords)) throw new CryptographicException(TooLargeMessage);
			if (IsZero(bi2)) throw new CryptographicException(DivideByZeroMessage);
			BigNumber tmp = new BigNumber();
			SetZero(ret);
			int bits = BitLength(bi1);
			int i = bits;
			while (i >= 1)
			{
				ShiftLeftOne(ret);
				ret.Words[0] = ret.Words[0] | (uint)TestBit(bi1, i);
				if (IsGreaterThan(ret, bi2))
				{
					Subtract(ret, bi2, tmp);
					CopyFrom(ref ret, tmp);
				}
				else if (IsEqual(ret, bi2))
				{
					SetZero(ret);
				}
				i--;
			}
		}
		/// <summary>
		/// A 32-by-32-bit product plus carry can reach 2^64 - 2^32, which is past long's maximum
		/// and wraps negative; the num &lt; 0 test and the ulong shift still recover the correct
		/// high word as the carry.
		/// </summary>
		public static void MultiplyByWord(BigNumber bi, uint word, BigNumber ret)
		{
			if (!(bi.WordCount <= MaxWords)) throw new CryptographicException(TooLargeMessage);
			uint carry = 0;
			int i = 0;
			while (i < bi.WordCount)
			{
				long num = (bi.Words[i] & 0xFFFFFFFFL) * (word & 0xFFFFFFFFL) + (carry & 0xFFFFFFFFL);
				if (num > 0xFFFFFFFFL || num < 0)
				{
					carry = (uint)((ulong)num >> 32);
					num &= 0xFFFFFFFFL;
				}
				else
				{
					carry = 0;
				}
				ret.Words[i] = (uint)num;
				i++;
			}
			if (carry != 0)
			{
				if (!(bi.WordCount < MaxWords)) throw new CryptographicException(TooLargeMessage);
				ret.Words[bi.WordCount] = carry;
				ret.WordCount = bi.WordCount + 1;
			}
			else
			{
				ret.WordCount = bi.WordCount;
			}
			int x = ret.WordCount - 1;
			while (x > 0 && ret.Words[x] == 0)
				x--;
			ret.WordCount = x + 1;
		}
		/// <summary>
		/// Caps every value at 768 words, i.e. 24,576 bits; the array size is set from it in the
		/// constructor.
		/// </summary>
		public static short MaxWords = 768;
		public static string TooLargeMessage = "Number too large";
		public static string DivideByZeroMessage = "Division by zero";
		public static BigNumber Scratch = new BigNumber();
	}

}
