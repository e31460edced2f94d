using System;
using System.Security.Cryptography;
using Org.BouncyCastle.Asn1.Nist;
using Org.BouncyCastle.Asn1.X9;

namespace nsoftware.IPWorksBLE.Cryptography
{
	/// <summary>
	/// Domain parameters of a short Weierstrass curve, as big-endian bytes.
	/// </summary>
	internal sealed class EccCurve
	{
		/// <summary>Field modulus (prime) or reduction polynomial (binary).</summary>
		public byte[] Field;
		/// <summary>Group order.</summary>
		public byte[] Order;
		/// <summary>Base point x.</summary>
		public byte[] BaseX;
		/// <summary>Base point y.</summary>
		public byte[] BaseY;
		/// <summary>Coefficient a.</summary>
		public byte[] A;
		/// <summary>Coefficient b.</summary>
		public byte[] B;
		/// <summary>Field type: 24577 prime, 24578 binary.</summary>
		public int FieldType;
		/// <summary>Cofactor.</summary>
		public int Cofactor;

		private int kind = -1;

		public int GetKind()
		{
			return this.kind;
		}

		public void SetKind(int kind)
		{
			string name;
			// Kinds 0, 1 and 2 select P-256, P-384 and P-521. Any other kind throws and leaves
			// every field and the kind unchanged.
			if (kind == 0)
			{
				name = "P-256";
			}
			else if (kind == 1)
			{
				name = "P-384";
			}
			else if (kind == 2)
			{
				name = "P-521";
			}
			else
			{
				throw new CryptographicException("Unsupported curve.");
			}

			X9ECParameters parameters = NistNamedCurves.GetByName(name);
			this.Field = parameters.Curve.Field.Characteristic.ToByteArrayUnsigned();
			this.Order = parameters.N.ToByteArrayUnsigned();
			this.BaseX = parameters.G.AffineXCoord.ToBigInteger().ToByteArrayUnsigned();
			this.BaseY = parameters.G.AffineYCoord.ToBigInteger().ToByteArrayUnsigned();
			this.A = parameters.Curve.A.ToBigInteger().ToByteArrayUnsigned();
			this.B = parameters.Curve.B.ToBigInteger().ToByteArrayUnsigned();
			// This is always the prime field type, since only NIST prime curves are loaded.
			this.FieldType = 24577;
			this.Cofactor = parameters.H.IntValue;
			this.kind = kind;
		}

		/// <summary>
		/// Counts the bits from the highest set bit down. For example, {0x00, 0x01, 0x80} gives 9.
		/// An empty or all-zero array gives 0.
		/// </summary>
		public static int BitLength(byte[] value)
		{
			int index = 0;
			while (index < value.Length && value[index] == 0)
			{
				index++;
			}

			if (index == value.Length)
			{
				return 0;
			}

			int bits = (value.Length - index - 1) * 8;
			for (int top = value[index]; top != 0; top >>= 1)
			{
				bits++;
			}

			return bits;
		}

		public static void ToFieldElement(byte[] value, BigNumber field, ref BigNumber result)
		{
			BigNumber number = new BigNumber();
			BigNumber.ImportBytes(value, number);
			// result is rebound to a new object, so the caller's earlier instance is not written
			// to.
			result = new BigNumber();
			BigNumber.Remainder(number, field, ref result);
		}
	}
}
