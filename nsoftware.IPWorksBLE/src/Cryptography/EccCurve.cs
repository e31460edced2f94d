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
		public byte[] f;
		/// <summary>Group order.</summary>
		public byte[] dd;
		/// <summary>Base point x.</summary>
		public byte[] h;
		/// <summary>Base point y.</summary>
		public byte[] dc;
		/// <summary>Coefficient a.</summary>
		public byte[] v;
		/// <summary>Coefficient b.</summary>
		public byte[] X;
		/// <summary>Field type: 24577 prime, 24578 binary.</summary>
		public int dh;
		/// <summary>Cofactor.</summary>
		public int Q;

		private int kind = -1;

		public int P()
		{
			return this.kind;
		}

		public void y(int kind)
		{
			string name;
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
			this.f = parameters.Curve.Field.Characteristic.ToByteArrayUnsigned();
			this.dd = parameters.N.ToByteArrayUnsigned();
			this.h = parameters.G.AffineXCoord.ToBigInteger().ToByteArrayUnsigned();
			this.dc = parameters.G.AffineYCoord.ToBigInteger().ToByteArrayUnsigned();
			this.v = parameters.Curve.A.ToBigInteger().ToByteArrayUnsigned();
			this.X = parameters.Curve.B.ToBigInteger().ToByteArrayUnsigned();
			this.dh = 24577;
			this.Q = parameters.H.IntValue;
			this.kind = kind;
		}

		public static int j(byte[] value)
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

		public static void J(byte[] value, BigNumber field, ref BigNumber result)
		{
			BigNumber number = new BigNumber();
			BigNumber.ImportBytes(value, number);
			result = new BigNumber();
			BigNumber.Remainder(number, field, ref result);
		}
	}
}
