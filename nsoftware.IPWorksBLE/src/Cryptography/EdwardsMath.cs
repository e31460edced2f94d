using System;
using System.Numerics;

namespace nsoftware.IPWorksBLE.Cryptography
{
	/// <summary>
	/// Ed25519 and Ed448 point arithmetic. Ed25519 field elements are IntBlocks of ten limbs (26/25 bits),
	/// points IntBlockQuads (X, Y, Z, T); Ed448 field elements are UIntBlocks of sixteen 28-bit limbs,
	/// affine points UIntPairs (x, y), points UIntGroups (X, Y, Z, Ta, Tb) with T = Ta * Tb, and
	/// UIntBands the addition form (X, Y, Z, X + Y, d * T).
	/// </summary>
	internal static class EdwardsMath
	{
		private sealed class Curve
		{
			public BigInteger Prime;
			public BigInteger A;
			public BigInteger D;
		}

		private static readonly BigInteger P25519 = BigInteger.Pow(2, 255) - 19;
		/// <summary>
		/// A = p - 1 stands for -1. D = -121665 / 121666 mod p, with the inverse taken as
		/// 121666^(p-2) by Fermat.
		/// </summary>
		private static readonly Curve Ed25519 = new Curve { Prime = P25519, A = P25519 - 1, D = Mod(-121665 * BigInteger.ModPow(121666, P25519 - 2, P25519), P25519) };
		private static readonly BigInteger[] Base25519 = Extended(
			BigInteger.Parse("15112221349535400772501151409588531511454012693041857206046113283949847762202"),
			BigInteger.Parse("46316835694926478169428394003475163141307993866256225615783033603165251855960"));

		private static readonly BigInteger P448 = BigInteger.Pow(2, 448) - BigInteger.Pow(2, 224) - 1;
		/// <summary>
		/// Ed448 uses A = 1 and D = -39081 mod p.
		/// </summary>
		private static readonly Curve Ed448 = new Curve { Prime = P448, A = BigInteger.One, D = P448 - 39081 };
		private static readonly BigInteger Base448X = BigInteger.Parse("224580040295924300187604334099896036246789641632564134246125461686950415467406032909029192869357953282578032075146446173674602635247710");
		private static readonly BigInteger Base448Y = BigInteger.Parse("298819210078481492676017930443930673437544040154080242095928241372331506189835876003536878655418784733982303233503462500531545062832660");

		/// <summary>
		/// These are the start bits of the ten limbs, alternating 26 and 25 bits wide. The final
		/// 255 only closes the last limb.
		/// </summary>
		private static readonly int[] Offsets25519 = { 0, 26, 51, 77, 102, 128, 153, 179, 204, 230, 255 };

		/// <summary>
		/// This is double-and-add over all 256 bits, most significant first. Only the first 32
		/// bytes of scalar are read, little-endian.
		/// </summary>
		public static void MultiplyBase25519(ref IntBlockQuad point, byte[] scalar)
		{
			BigInteger k = FromLittleEndian(scalar, 32);
			BigInteger[] pre = Precompute(Ed25519, Base25519);
			// The neutral element (0, 1) in extended form.
			BigInteger[] r = Extended(BigInteger.Zero, BigInteger.One);
			for (int bit = 255; bit >= 0; bit--)
			{
				r = Double(Ed25519, r);
				if (!((k >> bit) & BigInteger.One).IsZero)
				{
					r = Add(Ed25519, r, pre);
				}
			}

			if (point == null)
			{
				point = new IntBlockQuad();
			}

			SetBlock(point.Quad0, r[0]);
			SetBlock(point.Quad1, r[1]);
			SetBlock(point.Quad2, r[2]);
			// IntBlockQuad has a single T slot, so the split factors are multiplied into one
			// element here.
			SetBlock(point.Quad3, Mod(r[3] * r[4], P25519));
		}

		public static void Encode25519(byte[] output, IntBlockQuad point)
		{
			Encode(Ed25519, output, 32, GetBlock(point.Quad0), GetBlock(point.Quad1), GetBlock(point.Quad2));
		}

		public static void SetBase448(UIntPair point)
		{
			SetBlock(point.First, Base448X);
			SetBlock(point.Second, Base448Y);
		}

		public static void FromAffine(ref UIntGroup result, UIntPair point)
		{
			SetGroup(ref result, Extended(GetBlock(point.First), GetBlock(point.Second)));
		}

		public static void ToAdditionForm(ref UIntBand result, UIntGroup point)
		{
			BigInteger[] pre = Precompute(Ed448, GetGroup(point));
			if (result == null)
			{
				result = new UIntBand();
			}

			SetBlock(result.Band0, pre[0]);
			SetBlock(result.Band1, pre[1]);
			SetBlock(result.Band2, pre[2]);
			SetBlock(result.Band3, pre[3]);
			SetBlock(result.Band4, pre[4]);
		}

		public static void Copy(ref UIntGroup result, UIntGroup point)
		{
			SetGroup(ref result, GetGroup(point));
		}

		/// <summary>
		/// point arrives by value, so SetGroup writes into its existing blocks. A null point would
		/// throw in GetGroup.
		/// </summary>
		public static void DoubleInPlace(UIntGroup point)
		{
			SetGroup(ref point, Double(Ed448, GetGroup(point)));
		}

		/// <summary>
		/// Reads the first 56 bytes as fourteen little-endian words, so bytes must hold at least
		/// 56. A scalar array of any other length is replaced.
		/// </summary>
		public static void ReadScalar448(ref uint[] scalar, byte[] bytes)
		{
			if (scalar == null || scalar.Length != 14)
			{
				scalar = new uint[14];
			}

			for (int i = 0; i < 14; i++)
			{
				scalar[i] = (uint)(bytes[4 * i] | (bytes[4 * i + 1] << 8) | (bytes[4 * i + 2] << 16) | (bytes[4 * i + 3] << 24));
			}
		}

		/// <summary>
		/// Sets point to scalar * B as the sum of the tables' 2^i * B.
		/// </summary>
		public static void MultiplyBase448(UIntGroup point, uint[] scalar)
		{
			// Both table calls must come first. Tables[bit] is read for every bit up to
			// scalar.Length * 32, which is 448 for fourteen words.
			TableCache.InitializeTables();
			TableCache.EnsureTables();
			BigInteger[] r = Extended(BigInteger.Zero, BigInteger.One);
			UIntBand band = null;
			for (int bit = 0; bit < scalar.Length * 32; bit++)
			{
				if (((scalar[bit >> 5] >> (bit & 31)) & 1) != 0)
				{
					ToAdditionForm(ref band, TableCache.Tables[bit]);
					r = Add(Ed448, r, new BigInteger[] { GetBlock(band.Band0), GetBlock(band.Band1), GetBlock(band.Band2), GetBlock(band.Band3), GetBlock(band.Band4) });
				}
			}

			SetGroup(ref point, r);
		}

		public static void Encode448(byte[] output, UIntGroup point)
		{
			Encode(Ed448, output, 57, GetBlock(point.Set0), GetBlock(point.Set1), GetBlock(point.Set2));
		}

		/// <summary>
		/// Extended form is (X, Y, Z, Ta, Tb) with Z = 1 and T = x * y kept as two factors.
		/// </summary>
		private static BigInteger[] Extended(BigInteger x, BigInteger y)
		{
			return new BigInteger[] { x, y, BigInteger.One, x, y };
		}

		/// <summary>
		/// This produces the q operand for Add, which reads q[3] as X + Y and q[4] as d * T.
		/// </summary>
		private static BigInteger[] Precompute(Curve c, BigInteger[] p)
		{
			return new BigInteger[] { p[0], p[1], p[2], Mod(p[0] + p[1], c.Prime), Mod(c.D * p[3] * p[4], c.Prime) };
		}

		/// <summary>
		/// Doubling never reads T. The last two outputs E and H are the new T factors.
		/// </summary>
		private static BigInteger[] Double(Curve c, BigInteger[] p)
		{
			BigInteger a = p[0] * p[0], b = p[1] * p[1], cc = 2 * p[2] * p[2], d = c.A * a;
			BigInteger e = (p[0] + p[1]) * (p[0] + p[1]) - a - b, g = d + b, f = g - cc, h = d - b;
			return Reduce(c, e * f, g * h, f * g, e, h);
		}

		private static BigInteger[] Add(Curve c, BigInteger[] p, BigInteger[] q)
		{
			// cc = d * T1 * T2, taking T1 from p's factors and d * T2 from q's addition form.
			BigInteger a = p[0] * q[0], b = p[1] * q[1], cc = Mod(p[3] * p[4], c.Prime) * q[4], d = p[2] * q[2];
			BigInteger e = (p[0] + p[1]) * q[3] - a - b, f = d - cc, g = d + cc, h = b - c.A * a;
			return Reduce(c, e * f, g * h, f * g, e, h);
		}

		private static BigInteger[] Reduce(Curve c, params BigInteger[] values)
		{
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = Mod(values[i], c.Prime);
			}

			return values;
		}

		/// <summary>
		/// Z must be nonzero for the inverse z^(p-2). y is written little-endian over length bytes,
		/// and x's parity goes into the top bit of the last byte. Math.Min drops the sign byte
		/// ToByteArray may append.
		/// </summary>
		private static void Encode(Curve c, byte[] output, int length, BigInteger x, BigInteger y, BigInteger z)
		{
			BigInteger inverse = BigInteger.ModPow(z, c.Prime - 2, c.Prime);
			x = Mod(x * inverse, c.Prime);
			y = Mod(y * inverse, c.Prime);
			Array.Clear(output, 0, length);
			byte[] bytes = y.ToByteArray();
			Array.Copy(bytes, 0, output, 0, Math.Min(bytes.Length, length));
			output[length - 1] |= (byte)(x.IsEven ? 0 : 0x80);
		}

		private static BigInteger FromLittleEndian(byte[] bytes, int length)
		{
			// The extra zero byte keeps the value non-negative when the top input bit is set.
			byte[] data = new byte[length + 1];
			Array.Copy(bytes, 0, data, 0, length);
			return new BigInteger(data);
		}

		private static BigInteger Mod(BigInteger value, BigInteger modulus)
		{
			// Remainder keeps the dividend's sign, so negatives are shifted into [0, modulus).
			BigInteger result = BigInteger.Remainder(value, modulus);
			return result.Sign < 0 ? result + modulus : result;
		}

		private static BigInteger GetBlock(IntBlock block)
		{
			int[] words = { block.Word0, block.Word1, block.Word2, block.Word3, block.Word4, block.Word5, block.Word6, block.Word7, block.Word8, block.Word9 };
			BigInteger value = BigInteger.Zero;
			for (int i = 0; i < words.Length; i++)
			{
				// Limbs may be negative or wider than nominal, because the sum is reduced
				// afterwards.
				value += new BigInteger(words[i]) << Offsets25519[i];
			}

			return Mod(value, P25519);
		}

		private static void SetBlock(IntBlock block, BigInteger value)
		{
			int[] w = new int[10];
			for (int i = 0; i < w.Length; i++)
			{
				// Each limb is masked to its width, so the stored words are never negative.
				w[i] = (int)(uint)((value >> Offsets25519[i]) & ((BigInteger.One << (Offsets25519[i + 1] - Offsets25519[i])) - 1));
			}

			block.Word0 = w[0];
			block.Word1 = w[1];
			block.Word2 = w[2];
			block.Word3 = w[3];
			block.Word4 = w[4];
			block.Word5 = w[5];
			block.Word6 = w[6];
			block.Word7 = w[7];
			block.Word8 = w[8];
			block.Word9 = w[9];
		}

		private static BigInteger GetBlock(UIntBlock block)
		{
			uint[] parts = { block.Part0, block.Part1, block.Part2, block.Part3, block.Part4, block.Part5, block.Part6, block.Part7, block.Part8, block.Part9, block.Part10, block.Part11, block.Part12, block.Part13, block.Part14, block.Part15 };
			BigInteger value = BigInteger.Zero;
			for (int i = 0; i < parts.Length; i++)
			{
				// Sixteen 28-bit limbs cover exactly 448 bits.
				value += new BigInteger(parts[i]) << (28 * i);
			}

			return Mod(value, P448);
		}

		private static void SetBlock(UIntBlock block, BigInteger value)
		{
			uint[] p = new uint[16];
			for (int i = 0; i < p.Length; i++)
			{
				p[i] = (uint)((value >> (28 * i)) & 0xFFFFFFF);
			}

			block.Part0 = p[0];
			block.Part1 = p[1];
			block.Part2 = p[2];
			block.Part3 = p[3];
			block.Part4 = p[4];
			block.Part5 = p[5];
			block.Part6 = p[6];
			block.Part7 = p[7];
			block.Part8 = p[8];
			block.Part9 = p[9];
			block.Part10 = p[10];
			block.Part11 = p[11];
			block.Part12 = p[12];
			block.Part13 = p[13];
			block.Part14 = p[14];
			block.Part15 = p[15];
		}

		private static BigInteger[] GetGroup(UIntGroup point)
		{
			return new BigInteger[] { GetBlock(point.Set0), GetBlock(point.Set1), GetBlock(point.Set2), GetBlock(point.Set3), GetBlock(point.Set4) };
		}

		private static void SetGroup(ref UIntGroup point, BigInteger[] values)
		{
			if (point == null)
			{
				point = new UIntGroup();
			}

			SetBlock(point.Set0, values[0]);
			SetBlock(point.Set1, values[1]);
			SetBlock(point.Set2, values[2]);
			SetBlock(point.Set3, values[3]);
			SetBlock(point.Set4, values[4]);
		}
	}
}
