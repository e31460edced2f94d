using System;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;

namespace nsoftware.IPWorksBLE.Cryptography
{
	/// <summary>
	/// Scalar multiplication on prime- and binary-field curves, for BigNumber operands.
	/// </summary>
	internal static class CurvePointMath
	{
		/// <summary>
		/// Derives b from the given point so that point lies on the curve by construction; only the
		/// field, a, point, scalar and cofactor are taken.
		/// </summary>
		public static void MultiplyFp(BigNumber x, BigNumber y, BigNumber field, BigNumber a, BigNumber scalar, int cofactor, ref BigNumber rx, ref BigNumber ry)
		{
			BigInteger p = Export(field), gx = Export(x), gy = Export(y), ca = Export(a);
			// b = y^2 - (x^3 + a*x) mod p. For p = 17, a = 2, x = 5, y = 1: 1 - 135 = -134, which
			// Mod brings to 2.
			BigInteger cb = gy.Multiply(gy).Subtract(gx.Multiply(gx).Add(ca).Multiply(gx)).Mod(p);
			Multiply(new FpCurve(p, ca, cb, null, BigInteger.ValueOf(cofactor)), gx, gy, scalar, ref rx, ref ry);
		}

		public static void MultiplyF2m(BigNumber x, BigNumber y, BigNumber a, BigNumber b, BigNumber polynomial, BigNumber scalar, int cofactor, ref BigNumber rx, ref BigNumber ry)
		{
			BigInteger poly = Export(polynomial);
			// The degree is the top set bit. For x^8+x^4+x^3+x+1, BitLength is 9, so m is 8 and
			// the terms are 1, 3 and 4.
			int m = poly.BitLength - 1;
			// Room for at most three middle terms; more would throw. A trinomial leaves the last
			// two at 0, which F2mCurve takes as a trinomial basis.
			int[] terms = new int[3];
			int count = 0;
			for (int bit = 1; bit < m; bit++)
			{
				if (poly.TestBit(bit))
				{
					terms[count++] = bit;
				}
			}

			ECCurve curve = new F2mCurve(m, terms[0], terms[1], terms[2], Export(a), Export(b), null, BigInteger.ValueOf(cofactor));
			Multiply(curve, Export(x), Export(y), scalar, ref rx, ref ry);
		}

		/// <summary>
		/// Big-endian and exactly length bytes: short values are zero-filled at the front, and
		/// words beyond length are dropped. Words[0] = 0x01020304 with length 4 gives 01 02 03 04.
		/// </summary>
		public static byte[] ToBytes(BigNumber value, int length)
		{
			byte[] result = new byte[length];
			for (int i = 0; i < length && (i >> 2) < value.WordCount; i++)
			{
				result[length - 1 - i] = (byte)(value.Words[i >> 2] >> ((i & 3) * 8));
			}

			return result;
		}

		private static void Multiply(ECCurve curve, BigInteger x, BigInteger y, BigNumber scalar, ref BigNumber rx, ref BigNumber ry)
		{
			// AffineXCoord and AffineYCoord need a normalized point.
			ECPoint point = curve.CreatePoint(x, y).Multiply(Export(scalar)).Normalize();
			rx = Import(point.AffineXCoord.ToBigInteger());
			ry = Import(point.AffineYCoord.ToBigInteger());
		}

		private static BigInteger Export(BigNumber value)
		{
			return new BigInteger(value.IsPositive ? 1 : -1, ToBytes(value, value.WordCount * 4));
		}

		private static BigNumber Import(BigInteger value)
		{
			byte[] bytes = value.ToByteArrayUnsigned();
			BigNumber result = new BigNumber();
			// ToByteArrayUnsigned returns an empty array for zero, so a single zero byte is passed
			// instead.
			BigNumber.ImportBytes(bytes.Length == 0 ? new byte[1] : bytes, result);
			return result;
		}
	}
}
