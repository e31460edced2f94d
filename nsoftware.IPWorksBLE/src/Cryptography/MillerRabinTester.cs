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

		public BigNum k()
		{
			if (this.next == null || this.next.CC(this.upper) > 0)
			{
				this.next = null;
				return null;
			}

			BigNum candidate = this.next;
			this.next = candidate.W(this.step);
			return candidate;
		}
	}
}
