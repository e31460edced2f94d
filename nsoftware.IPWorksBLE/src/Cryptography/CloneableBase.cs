/*
 * Base type that adds a shallow Clone, plus overridable type-name and copy hooks that do nothing
 * here.
 */
using System;

namespace nsoftware.IPWorksBLE.Cryptography
{
	internal abstract class CloneableBase : TextConstants, ICloneable
	{
		/// <summary>
		/// MemberwiseClone shares reference fields between the original and the clone.
		/// </summary>
		public virtual object Clone()
		{
			return this.MemberwiseClone();
		}

		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public virtual string GetTypeName()
		{
			return null;
		}

		public virtual void CopyFrom(CloneableBase other)
		{
		}

		protected CloneableBase()
		{
		}
	}
}
