/*
 * Random subclass whose methods all draw bytes from a cryptographic generator through NextBytes.
 */
using System;
using System.Security.Cryptography;

namespace nsoftware.IPWorksBLE.Cryptography
{
	internal sealed class SecureRandom : Random
	{
		private RandomNumberGenerator generator = CryptoFactory.TryCreateRandomGenerator("RNG");
		private byte[] buffer = new byte[4];

		public override int Next()
		{
			this.NextBytes(this.buffer);
			// Taking the value modulo int.MaxValue keeps results between 0 and int.MaxValue minus
			// 1.
			return (int)(BitConverter.ToUInt32(this.buffer, 0) % int.MaxValue);
		}

		public override int Next(int maxValue)
		{
			if (maxValue < 0)
			{
				throw new ArgumentOutOfRangeException("maxValue");
			}

			return this.Next(0, maxValue);
		}

		public override int Next(int minValue, int maxValue)
		{
			if (minValue > maxValue)
			{
				throw new ArgumentOutOfRangeException("minValue is greater than maxValue.");
			}

			// For example, range 0 to 10 with NextDouble 0.97: 9.7 minus 0.5 is 9.2, which rounds
			// to 9. The clamp keeps results within minValue and maxValue.
			return (int)Math.Min(Math.Max(Math.Round(minValue + (this.NextDouble() * (maxValue - minValue)) - 0.5, 0, MidpointRounding.AwayFromZero), (double)minValue), (double)maxValue);
		}

		public override void NextBytes(byte[] data)
		{
			if (data == null)
			{
				throw new ArgumentOutOfRangeException("buffer");
			}

			CryptoFactory.CopyRandomBytes(this.generator, data, 0, data.Length);
		}

		public override double NextDouble()
		{
			this.NextBytes(this.buffer);
			uint value = BitConverter.ToUInt32(this.buffer, 0);
			// Dividing by 2 to the 32nd keeps the result below 1.
			return value / 4.294967296e+09;
		}

		public SecureRandom()
		{
		}
	}
}
