/*
 * The settings are held between calls: the nonce goes through the IV setter, and the tag size,
 * associated data and expected tag are kept in fields. The two-argument CreateEncryptor and
 * CreateDecryptor read those fields and pass them on to the AEAD factory methods. Those factory
 * methods throw unless a subclass overrides them, so a subclass must supply at least
 * CreateAeadEncryptor and CreateAeadDecryptor.
 */
using System;
using System.Security.Cryptography;

namespace nsoftware.IPWorksBLE.Cryptography
{
	/// <summary>
	/// Base of the authenticated ciphers: nonce, tag size, associated data and expected tag.
	/// Subclasses supply the transforms through CreateAeadEncryptor/CreateAeadDecryptor or the
	/// three- and four-argument CreateEncryptor/CreateDecryptor.
	/// </summary>
	internal abstract class AeadCipherBase : SymmetricBase
	{
		// Legal tag sizes in bits.
		protected KeySizes[] legalTagSizes;
		/// <summary>
		/// Stays at zero until SetTagSize accepts a value.
		/// </summary>
		private int tagBits;
		private byte[] associatedData;
		private byte[] tag;

		// Tag size in bits.
		public int GetTagSize()
		{
			return this.tagBits;
		}

		public void SetTagSize(int bits)
		{
			// If a subclass never sets the legal sizes, every tag size is rejected.
			if (this.legalTagSizes == null || !CryptoFactory.IsValidKeySize(this.legalTagSizes, bits))
			{
				throw new CryptographicException("Invalid tag size: " + bits + " bits.");
			}

			this.tagBits = bits;
		}

		// Associated data.
		public byte[] GetAssociatedData()
		{
			// Returns the stored array itself, so changes a caller makes to it affect later
			// transforms.
			return this.associatedData;
		}

		public void SetAssociatedData(byte[] value)
		{
			// Cloning keeps later changes to the caller's array out of the stored associated data.
			this.associatedData = value == null ? null : (byte[])value.Clone();
		}

		// Tag expected by decryption.
		public byte[] GetExpectedTag()
		{
			return this.tag;
		}

		public void SetExpectedTag(byte[] value)
		{
			this.tag = value == null ? null : (byte[])value.Clone();
		}

		protected virtual bool IsValidNonceBits(int bits)
		{
			// Nonce sizes come from byte counts times eight, so the modulo check always passes and
			// only an empty array is rejected.
			return bits > 0 && bits % 8 == 0;
		}

		public override void SetIvBytes(byte[] value)
		{
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}

			// A 12-byte nonce gives 96 bits and is accepted.
			if (!this.IsValidNonceBits(value.Length * 8))
			{
				throw new CryptographicException("Invalid nonce size: " + value.Length * 8 + " bits.");
			}

			this.IVValue = (byte[])value.Clone();
		}

		public override ICryptoTransform CreateEncryptor(byte[] key, byte[] iv)
		{
			return this.CreateEncryptor(key, iv, this.GetAssociatedData());
		}

		public override ICryptoTransform CreateDecryptor(byte[] key, byte[] iv)
		{
			// The decryptor receives both the stored associated data and the expected tag, so both
			// must be set before this call.
			return this.CreateDecryptor(key, iv, this.GetAssociatedData(), this.GetExpectedTag());
		}

		public virtual IPayloadTransform CreateEncryptor(byte[] key, byte[] iv, byte[] ad)
		{
			return this.CreateAeadEncryptor(key, iv, ad);
		}

		public virtual IPayloadTransform CreateDecryptor(byte[] key, byte[] iv, byte[] ad, byte[] tag)
		{
			return this.CreateAeadDecryptor(key, iv, ad, tag);
		}

		public virtual IPayloadTransform CreateAeadEncryptor(byte[] key, byte[] iv, byte[] ad)
		{
			// The default refuses to build a transform, which makes a subclass that lacks AEAD
			// support fail here instead of producing output.
			throw new CryptographicException(this.GetType().Name + " does not create AEAD transforms.");
		}

		public virtual IPayloadTransform CreateAeadDecryptor(byte[] key, byte[] iv, byte[] ad, byte[] tag)
		{
			throw new CryptographicException(this.GetType().Name + " does not create AEAD transforms.");
		}
	}
}
