/*
 * Upper itself is included. Once a candidate passes it, or if lower was null, every later call
 * gives null. Example: lower 3, step 2, upper 7 yields 3, 5, 7, then null.
 */
using System;

namespace nsoftware.IPWorksBLE.Cryptography
{
	/// <summary>
	/// Steps through the candidates lower, lower + step, ... up to upper.
	/// </summary>
	internal sealed class MillerRabinTester
	{
		private BigNum next;
		private BigNum upper;
		private BigNum step;

		public MillerRabinTester(BigNum lower, BigNum upper, BigNum step)
		{
			this.next = lower;
			this.upper = upper;
			this.step = step;
		}

		public BigNum Next()
		{
			if (this.next == null || this.next.CompareTo(this.upper) > 0)
			{
				this.next = null;
				return null;
			}

			BigNum candidate = this.next;
			this.next = candidate.Add(this.step);
			return candidate;
		}
	}
}
