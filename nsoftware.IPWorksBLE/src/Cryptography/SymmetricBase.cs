using System;
using System.Security.Cryptography;

namespace nsoftware.IPWorksBLE.Cryptography
{
	/// <summary>
	/// Key and IV handling shared by the library's symmetric ciphers.
	/// </summary>
	internal abstract class SymmetricBase : SymmetricAlgorithm
	{
		public override byte[] Key
		{
			get
			{
				return base.Key;
			}
			set
			{
				// The setter goes through SetKey so that overrides of SetKey also apply to
				// property assignment.
				this.SetKey(value);
			}
		}

		public override byte[] IV
		{
			get
			{
				// The getter goes through GetIvBytes so that subclasses can supply the IV.
				return this.GetIvBytes();
			}
			set
			{
				this.SetIvBytes(value);
			}
		}

		// Checks the key against the legal key sizes and sets it.
		public virtual void SetKey(byte[] key)
		{
			base.Key = key;
		}

		public virtual byte[] GetIvBytes()
		{
			return base.IV;
		}

		// Checks the IV against the block size and sets it.
		public virtual void SetIvBytes(byte[] value)
		{
			base.IV = value;
		}

		public void UpdateKey(byte[] key)
		{
			this.SetKey(key);
		}

		public void UpdateIV(byte[] iv)
		{
			this.SetIvBytes(iv);
		}
	}
}
