/*
 * Wraps System.Numerics.BigInteger. Every operation returns a new instance and never changes the
 * receiver. Byte arrays go in and out as big-endian, while BigInteger itself works little-endian.
 * Mod, ModPow and ModInverse always return a value from zero up to the modulus. Prime candidates
 * pass trial division by small odd primes and then Miller–Rabin rounds with random witnesses.
 */
using System;
using System.Numerics;
using System.Security.Cryptography;

namespace nsoftware.IPWorksBLE.Cryptography
{
	/// <summary>
	/// Immutable arbitrary-precision integer.
	/// </summary>
	internal sealed class BigNum
	{
		public static readonly BigNum Zero = new BigNum(BigInteger.Zero);
		public static readonly BigNum One = new BigNum(BigInteger.One);

		/// <summary>
		/// The list starts at 3, because even numbers are handled before the list is used.
		/// </summary>
		private static readonly int[] SmallPrimes = { 3, 5, 7, 11, 13, 17, 19, 23, 29, 31, 37, 41, 43, 47, 53, 59, 61, 67, 71, 73, 79, 83, 89, 97 };
		/// <summary>
		/// Witnesses always come from this shared generator, not from the caller's Random.
		/// </summary>
		private static readonly RandomNumberGenerator Rng = RandomNumberGenerator.Create();

		private readonly BigInteger value;

		private BigNum(BigInteger value)
		{
			this.value = value;
		}

		/// <summary>
		/// The extra zero byte at the top keeps BigInteger from reading the magnitude as negative:
		/// the magnitude {0x80} becomes 128, not -128. Only a negative signum flips the sign; zero
		/// and positive values are treated alike.
		/// </summary>
		public BigNum(int signum, byte[] magnitude)
		{
			byte[] bytes = new byte[magnitude.Length + 1];
			for (int i = 0; i < magnitude.Length; i++)
			{
				bytes[i] = magnitude[magnitude.Length - 1 - i];
			}

			this.value = signum < 0 ? -new BigInteger(bytes) : new BigInteger(bytes);
		}

		public BigNum(int bits, Random random)
		{
			this.value = RandomBits(bits, random);
		}

		/// <summary>
		/// Setting the top bit makes the candidate exactly bits long, and setting the low bit makes
		/// it odd. The loop draws again until a candidate passes the primality test.
		/// </summary>
		public BigNum(int bits, int certainty, Random random)
		{
			BigInteger candidate;
			do
			{
				candidate = RandomBits(bits, random) | (BigInteger.One << (bits - 1)) | BigInteger.One;
			}
			while (!IsProbablePrime(candidate, certainty));
			this.value = candidate;
		}

		public static BigNum ValueOf(long value)
		{
			return new BigNum(new BigInteger(value));
		}

		public BigNum Add(BigNum other)
		{
			return new BigNum(this.value + other.value);
		}

		public BigNum Subtract(BigNum other)
		{
			return new BigNum(this.value - other.value);
		}

		public BigNum Multiply(BigNum other)
		{
			return new BigNum(this.value * other.value);
		}

		public BigNum Divide(BigNum other)
		{
			return new BigNum(BigInteger.Divide(this.value, other.value));
		}

		public BigNum Mod(BigNum modulus)
		{
			return new BigNum(Mod(this.value, modulus.value));
		}

		public BigNum Pow(int exponent)
		{
			return new BigNum(BigInteger.Pow(this.value, exponent));
		}

		public BigNum ModPow(BigNum exponent, BigNum modulus)
		{
			// BigInteger.ModPow can return a negative remainder for a negative base, so the result
			// is folded back into the range.
			return new BigNum(Mod(BigInteger.ModPow(this.value, exponent.value, modulus.value), modulus.value));
		}

		/// <summary>
		/// Uses the extended Euclidean algorithm, tracking the coefficient of the value. For 3 mod
		/// 7, lastX ends at -2, which folds to 5, and 3·5 = 15 ≡ 1 mod 7.
		/// </summary>
		public BigNum ModInverse(BigNum modulus)
		{
			BigInteger a = Mod(this.value, modulus.value), m = modulus.value;
			BigInteger x = BigInteger.Zero, lastX = BigInteger.One;
			while (!m.IsZero)
			{
				BigInteger q = BigInteger.Divide(a, m);
				BigInteger t = a - q * m;
				a = m;
				m = t;
				t = lastX - q * x;
				lastX = x;
				x = t;
			}

			// The final remainder is the gcd. Anything other than 1 means no inverse exists.
			if (!a.IsOne)
			{
				throw new ArithmeticException("BigNum not invertible.");
			}

			return new BigNum(Mod(lastX, modulus.value));
		}

		public BigNum Gcd(BigNum other)
		{
			return new BigNum(BigInteger.GreatestCommonDivisor(this.value, other.value));
		}

		public int CompareTo(BigNum other)
		{
			return this.value.CompareTo(other.value);
		}

		public bool IsProbablePrime(int certainty)
		{
			return IsProbablePrime(BigInteger.Abs(this.value), certainty);
		}

		/// <summary>
		/// The low 32 bits as an int: zero for zero, one for one.
		/// </summary>
		public int LowInt32()
		{
			// The mask follows two's-complement bits, so -1 gives 0xFFFFFFFF, which reads as the
			// int -1.
			return unchecked((int)(uint)(this.value & uint.MaxValue));
		}

		public bool TestBit(int bit)
		{
			return !((this.value >> bit) & BigInteger.One).IsZero;
		}

		public int BitLength()
		{
			// A negative value is measured through -(v+1), its bitwise complement. This gives -1 a
			// length of 0 and -128 a length of 7.
			BigInteger magnitude = this.value.Sign < 0 ? -(this.value + BigInteger.One) : this.value;
			byte[] bytes = magnitude.ToByteArray();
			int top = bytes.Length - 1;
			// Skips the high zero bytes that ToByteArray adds as sign bytes. For 128 the bytes are
			// {0x80, 0x00}, so top is 0 and the length is 8 bits. Zero gives 0.
			while (top > 0 && bytes[top] == 0)
			{
				top--;
			}

			int bits = top * 8;
			for (int v = bytes[top]; v != 0; v >>= 1)
			{
				bits++;
			}

			return bits;
		}

		public byte[] ToByteArray()
		{
			// The result keeps BigInteger's sign byte, so 128 comes out as {0x00, 0x80}.
			byte[] bytes = this.value.ToByteArray();
			Array.Reverse(bytes);
			return bytes;
		}

		public override bool Equals(object other)
		{
			BigNum number = other as BigNum;
			return number != null && number.value.Equals(this.value);
		}

		public override int GetHashCode()
		{
			return this.value.GetHashCode();
		}

		private static BigInteger Mod(BigInteger value, BigInteger modulus)
		{
			BigInteger result = BigInteger.Remainder(value, modulus);
			// Remainder takes the sign of the dividend, so -3 mod 7 first gives -3 and then 4.
			return result.Sign < 0 ? result + modulus : result;
		}

		private static BigInteger RandomBits(int bits, Random random)
		{
			// For 12 bits there are three bytes: the top byte is cleared to keep the value
			// positive, and the next byte is masked to its low four bits, so the result is below
			// 4096.
			byte[] bytes = new byte[(bits + 7) / 8 + 1];
			random.NextBytes(bytes);
			bytes[bytes.Length - 1] = 0;
			if (bits % 8 != 0)
			{
				bytes[bytes.Length - 2] &= (byte)((1 << (bits % 8)) - 1);
			}

			return new BigInteger(bytes);
		}

		private static bool IsProbablePrime(BigInteger n, int certainty)
		{
			// A certainty of zero or less accepts any number without testing it.
			if (certainty <= 0 || n == 2)
			{
				return true;
			}

			if (n < 2 || n.IsEven)
			{
				return false;
			}

			foreach (int prime in SmallPrimes)
			{
				if (n == prime)
				{
					return true;
				}

				if ((n % prime).IsZero)
				{
					return false;
				}
			}

			int bits = new BigNum(n).BitLength();
			// The number of rounds shrinks as the bit length grows and is capped at half the
			// certainty, rounded up. For 300 bits at certainty 100 that gives 15 rounds; for 80
			// bits at certainty 10 it gives 5.
			int rounds = bits < 100 ? 50 : bits < 256 ? 27 : bits < 512 ? 15 : bits < 768 ? 8 : bits < 1024 ? 4 : 2;
			rounds = Math.Min(rounds, (certainty + 1) / 2);

			BigInteger nMinusOne = n - 1;
			BigInteger d = nMinusOne;
			int s = 0;
			// Writes n-1 as d·2^s with d odd.
			while (d.IsEven)
			{
				d >>= 1;
				s++;
			}

			byte[] bytes = new byte[n.ToByteArray().Length + 1];
			for (int round = 0; round < rounds; round++)
			{
				Rng.GetBytes(bytes);
				bytes[bytes.Length - 1] = 0;
				// Reaching here means n is odd and above 97, so n-3 is positive and the witness a
				// falls between 2 and n-2.
				BigInteger a = new BigInteger(bytes) % (n - 3) + 2;
				BigInteger x = BigInteger.ModPow(a, d, n);
				if (x.IsOne || x == nMinusOne)
				{
					continue;
				}

				// Squares up to s-1 times. Reaching n-1 clears this witness; if n-1 never appears,
				// n is composite.
				int i = 1;
				for (; i < s; i++)
				{
					x = BigInteger.ModPow(x, 2, n);
					if (x == nMinusOne)
					{
						break;
					}
				}

				if (i == s)
				{
					return false;
				}
			}

			return true;
		}
	}
}
