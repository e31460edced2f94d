/*
 * Names each hash by binding one concrete algorithm to a shared adapter base. The .NET built-in
 * algorithms go to BclHashAdapter and the BouncyCastle digests to DigestHashAdapter. Each
 * construction creates a fresh algorithm instance, and only Shake256 adds a member of its own.
 */
using System;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto.Digests;

namespace nsoftware.IPWorksBLE.Cryptography
{
	internal sealed class Sha1Algorithm : BclHashAdapter
	{
		public Sha1Algorithm() : base(SHA1.Create())
		{
		}
	}

	internal sealed class Md5Hash : BclHashAdapter
	{
		public Md5Hash() : base(MD5.Create())
		{
		}
	}

	internal sealed class Md5Sha1Hash : BclHashAdapter
	{
		/// <summary>
		/// Two algorithms go to the base, MD5 first and SHA-1 second.
		/// </summary>
		public Md5Sha1Hash() : base(MD5.Create(), SHA1.Create())
		{
		}
	}

	internal sealed class Sha256Hash : BclHashAdapter
	{
		public Sha256Hash() : base(SHA256.Create())
		{
		}
	}

	internal sealed class Sha384Hash : BclHashAdapter
	{
		public Sha384Hash() : base(SHA384.Create())
		{
		}
	}

	internal sealed class Sha512Hash : BclHashAdapter
	{
		public Sha512Hash() : base(SHA512.Create())
		{
		}
	}

	internal sealed class Ripemd160Hash : BclHashAdapter
	{
		public Ripemd160Hash() : base(RIPEMD160.Create())
		{
		}
	}

	internal sealed class Md2Hash : DigestHashAdapter
	{
		public Md2Hash() : base(new MD2Digest())
		{
		}
	}

	internal sealed class Sha224Hash : DigestHashAdapter
	{
		public Sha224Hash() : base(new Sha224Digest())
		{
		}
	}

	internal sealed class Sha512_224Hash : DigestHashAdapter
	{
		/// <summary>
		/// This is SHA-512/224: the SHA-512 rounds with their own initial values and output cut to
		/// 224 bits, which is not the same as SHA-224.
		/// </summary>
		public Sha512_224Hash() : base(new Sha512tDigest(224))
		{
		}
	}

	internal sealed class Sha512_256Hash : DigestHashAdapter
	{
		public Sha512_256Hash() : base(new Sha512tDigest(256))
		{
		}
	}

	internal sealed class Sha3_224Hash : DigestHashAdapter
	{
		public Sha3_224Hash() : base(new Sha3Digest(224))
		{
		}
	}

	internal sealed class Sha3_256Hash : DigestHashAdapter
	{
		public Sha3_256Hash() : base(new Sha3Digest(256))
		{
		}
	}

	internal sealed class Sha3_384Hash : DigestHashAdapter
	{
		public Sha3_384Hash() : base(new Sha3Digest(384))
		{
		}
	}

	internal sealed class Sha3_512Hash : DigestHashAdapter
	{
		public Sha3_512Hash() : base(new Sha3Digest(512))
		{
		}
	}

	internal sealed class Shake128Hash : DigestHashAdapter
	{
		/// <summary>
		/// The argument picks the SHAKE128 variant by security strength; it does not set the output
		/// length.
		/// </summary>
		public Shake128Hash() : base(new ShakeDigest(128))
		{
		}
	}

	internal sealed class Shake256 : DigestHashAdapter
	{
		public Shake256() : base(new ShakeDigest(256))
		{
		}

		/// <summary>
		/// Sets the output length in bits.
		/// </summary>
		public void SetOutputLength(int bits)
		{
			// The value is in bits, not bytes: 512 here stands for a 64-byte output.
			this.HashSizeValue = bits;
		}
	}
}
