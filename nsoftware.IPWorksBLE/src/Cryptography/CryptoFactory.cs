/*
 * Supplies ChaCha20 and ChaCha20-Poly1305 cipher objects whose encryptor and decryptor transforms
 * pass key, nonce and counter to engine objects that do the cipher work. It also holds static
 * helpers for random bytes, key-size checks and prime searches, plus a provider layer that maps
 * algorithm names to implementations. A single static current provider, which starts as the
 * default provider, is shared by all callers. The random and hash helpers resolve names through
 * GetProvider, so calling SetProvider or SetFipsMode changes what every later call creates. The
 * default provider builds managed implementations for many names, while the FIPS provider returns
 * platform CryptoServiceProvider types and rejects the rest.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
namespace nsoftware.IPWorksBLE.Cryptography
{
	/// <summary>
	/// AEAD cipher with a 256-bit key, a 128-bit block and a 128-bit tag. Every transform it
	/// creates receives the instance's starting counter and legacy flag.
	/// </summary>
	internal sealed class ChaCha20Poly1305Algorithm : AeadCipherBase
	{

		/// <summary>
		/// Starting block counter handed unchanged to every engine this instance creates; nothing
		/// in this class changes it from 0.
		/// </summary>
		private long initialCounter = 0;

		/// <summary>
		/// Passed to each engine through SetLegacy, after Init has run.
		/// </summary>
		private bool legacyMode = false;

		public ChaCha20Poly1305Algorithm()
		{
			// Each KeySizes entry has equal min and max, so only one size passes IsValidKeySize.
			// For the tag entry, 128 gives k = 0 and 0 % 64 == 0, so 128 is accepted; 192 is above
			// the max of 128 and is rejected.
			LegalBlockSizesValue = new KeySizes[]{new KeySizes(128, 128, 0)};
			LegalKeySizesValue = new KeySizes[]{new KeySizes(256, 256, 0)};
			legalTagSizes = new KeySizes[]{new KeySizes(128, 128, 64)};

			KeySizeValue = 256;
			BlockSizeValue = 128;
			FeedbackSizeValue = BlockSizeValue;

			legacyMode = false;

			// A CryptographicException from SetTagSize is discarded so construction still
			// succeeds; the tag size is then left at whatever the base class holds.
			try {
				SetTagSize(128);
			}
			catch (CryptographicException ) {
			}
		}

		// Overrides the SymmetricAlgorithm implementation.
		protected override bool IsValidNonceBits(int bits)
		{
		    // Accepts 8-byte or 12-byte nonces only; GenerateIV produces the 12-byte (96-bit)
		    // form.
		    return bits == 64 || bits == 96;
		}

      // Generates a new random key and sets it to the current Key property.
      public override void GenerateKey()
      {
         // KeySizeValue is 256, so 256 / 8 = 32 random bytes become the key.
         UpdateKey(CryptoFactory.GenerateRandomBytes(KeySizeValue / 8));
      }


      // Generates a new random nonce and sets it to the current IV property.
      public override void GenerateIV()
      {
         UpdateIV(CryptoFactory.GenerateRandomBytes(12));
      }


      // Returns an encryptor.
      public override IPayloadTransform CreateAeadEncryptor(byte[] key, byte[] iv, byte[] ad)
      {
         // The encryptor takes its tag length from the current tag size, while the decryptor below
         // always passes 16 to its engine.
         return new ChaCha20Poly1305Algorithm.ChaCha20Poly1305Encryptor(key, iv, ad, GetTagSize(), initialCounter, legacyMode);
      }


      // Returns a decryptor.
      public override IPayloadTransform CreateAeadDecryptor(byte[] key, byte[] iv, byte[] ad, byte[] tag)
      {
         // The expected tag given here goes to the engine at Init; it can be replaced later
         // through the decryptor's Payload(byte[]).
         return new ChaCha20Poly1305Algorithm.ChaCha20Poly1305Decryptor(key, iv, ad, tag, initialCounter, legacyMode);
      }


		/// <summary>
		/// Streaming AEAD encryptor: data goes through ProcessBlocks and the base buffer flush, and
		/// Payload() reads the authentication tag from the engine.
		/// </summary>
		internal sealed class ChaCha20Poly1305Encryptor : EncryptorBase, IPayloadTransform
		{
			private ChaCha20Poly1305Engine engine = new ChaCha20Poly1305Engine();

			/// <summary>
			/// The base is given 16-byte sizes and CBC/None, but isStream marks the transform as a
			/// stream cipher. The true argument to Init selects encryption with no expected tag.
			/// Any failure in Init or SetLegacy is rethrown as a CryptographicException, with the
			/// original kept as the inner exception.
			/// </summary>
			internal ChaCha20Poly1305Encryptor(byte[] key, byte[] iv, byte[] ad, int tagLength, long counter, bool legacy) : base(iv, 16, 16, System.Security.Cryptography.CipherMode.CBC, System.Security.Cryptography.PaddingMode.None)
			{
				multipleBlocks = true;
				reusable = true;
				this.isStream = true;
				try
				{
					this.engine.Init(key, iv, ad, null, tagLength, counter, true);
					this.engine.SetLegacy(legacy);
				}
				catch (System.Exception e) { throw new CryptographicException(e.Message, e); }
			}

			public override void ProcessBlocks(byte[] inputBuffer, byte[] outputBuffer, int blockSize) 
			{
				// No tag takes part in encryption, so null goes in the tag slot; blockSize is the
				// number of bytes the engine processes.
				engine.ProcessBytes(inputBuffer, outputBuffer, null, blockSize);
			}

			protected override void FlushBuffer() 
			{
				// The engine's final encrypt step replaces the pending base buffer with its own
				// output.
				buffer = engine.EncryptFinal(buffer);
			}

			public override byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
			{
				// Final block processing skips the base buffering and returns whatever the
				// engine's DoFinal produces for the given slice.
				return engine.DoFinal(inputBuffer, inputOffset, inputCount);
			}

			public byte[] Payload()
			{
				// Returns the tag as the engine reports it, so callers read it through the
				// IPayloadTransform interface.
				return engine.GetTag();
			}

			public void Payload(byte[] tag)
			{
				// An encryptor computes its tag itself, so any attempt to set one always throws.
				throw new EngineException("Encrypt can not set tag.");
			}
		} // ChaCha20Poly1305Encryptor




		/// <summary>
		/// Streaming AEAD decryptor; it mirrors the encryptor but passes a tag into processing and
		/// lets callers replace the expected tag.
		/// </summary>
		internal sealed class ChaCha20Poly1305Decryptor : DecryptorBase, IPayloadTransform
		{
			private ChaCha20Poly1305Engine engine = new ChaCha20Poly1305Engine();
			internal ChaCha20Poly1305Decryptor(byte[] key, byte[] iv, byte[] ad, byte[] tag, long counter, bool legacy) : base(iv, 16, 16, System.Security.Cryptography.CipherMode.CBC, PaddingMode.None)
			{
				multipleBlocks = true;
				reusable = true;
				this.isStream = true;
				try
				{
					// Unlike the encryptor, the tag length is fixed at 16 bytes here. The false
					// argument selects decryption against the supplied tag.
					this.engine.Init(key, iv, ad, tag, 16, counter, false);
					this.engine.SetLegacy(legacy);
				}
				catch (System.Exception e) { throw new CryptographicException(e.Message, e); }
			}

			public override void ProcessBlocks(byte[] inputBuffer, byte[] outputBuffer, byte[] inputTag, int blockSize)
			{
				// The caller's tag is forwarded so the engine can use it while processing.
				engine.ProcessBytes(inputBuffer, outputBuffer, inputTag, blockSize);
			}

			protected override void FlushBufferDecrypt() 
			{
				// The engine's final decrypt step replaces the pending buffer.
				buffer = engine.DecryptFinal(buffer);
			}

			public override byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
			{
				return engine.DoFinal(inputBuffer, inputOffset, inputCount);
			}

			public byte[] Payload()
			{
				return engine.GetTag();
			}

			public void Payload(byte[] tag)
			{
				// Lets a caller provide the expected tag after construction, replacing the one
				// given to the constructor.
				engine.SetExpectedTag(tag);
			}
		} // ChaCha20Poly1305Decryptor
	}


	/// <summary>
	/// ChaCha20 implementation. The ChaCha20 algorithm is described in RFC #7539.
	/// </summary>
	internal sealed class ChaCha20Algorithm : SymmetricBase
	{
	    /// <summary>
	    /// Starting block counter given to every transform; no member here changes it from 0.
	    /// </summary>
	    private long counter = 0;

	    public ChaCha20Algorithm()
	    {
	      // The key must be exactly 256 bits, and the block is 512 bits, which is 64 bytes per
	      // keystream block.
	      LegalKeySizesValue = new KeySizes[] { new KeySizes(256, 256, 0) };
	      LegalBlockSizesValue = new KeySizes[] { new KeySizes(512, 512, 0) };

	      BlockSizeValue = 512;
	      FeedbackSizeValue = 512;
	      KeySizeValue = 256;

	      // Stored as CBC/None and handed to the transforms' base classes, although those
	      // transforms mark themselves as streams.
	      ModeValue = CipherMode.CBC;
	      PaddingValue = PaddingMode.None;
	    }

	    public override byte[] IV
		{
			get {return GetIvBytes();}
			set {SetIvBytes(value);}
		}

		public override void SetIvBytes(byte[] value)
		{
			// Stores a clone, so later changes to the caller's array do not affect this instance.
			// A null value throws NullReferenceException when Clone is called.
			IVValue = (byte[]) value.Clone();
		}

		public override byte[] GetIvBytes()
		{
			// Returns the stored array itself, not a copy, so changes the caller makes to it
			// change the IV this instance uses.
			return IVValue;
		}


      // Generates a new random key and sets it to the current Key property.
      public override void GenerateKey()
      {
         UpdateKey(CryptoFactory.GenerateRandomBytes(KeySizeValue / 8));
      }


      // Generates a new random IV and sets it to the current IV property.
      public override void GenerateIV()
      {
         // FeedbackSizeValue is 512, so this IV is 512 / 8 = 64 random bytes, unlike the 12-byte
         // nonce of the AEAD class.
         SetIvBytes(CryptoFactory.GenerateRandomBytes(FeedbackSizeValue / 8));
      }


      // Returns a decryptor
      public override ICryptoTransform CreateDecryptor(byte[] key, byte[] iv)
      {
         // Each call creates a fresh transform and engine, set up with the given key and IV and
         // the current counter.
         return new ChaCha20Decryptor(key, iv, ModeValue, PaddingValue, this.counter);
      }


      // Returns an encryptor.
      public override ICryptoTransform CreateEncryptor(byte[] key, byte[] iv)
      {
         return new ChaCha20Encryptor(key, iv, ModeValue, PaddingValue, this.counter);
      }
	}


	/// <summary>
	/// Plain ChaCha20 encryptor that uses 64-byte blocks; the base class buffers input and
	/// ProcessFinal hands that buffer to the engine.
	/// </summary>
	internal sealed class ChaCha20Encryptor : EncryptorBase
	{
		private ChaCha20Engine engine = new ChaCha20Engine();

		// Constructor.
		internal ChaCha20Encryptor(byte[] key, byte[] iv, CipherMode mode, PaddingMode padding, long counter) : base(iv, 64, 64, mode, padding)
		{
			// The engine is set up before the flags are set; an exception from Init propagates as
			// is, with no rewrapping.
			engine.Init(key, iv, counter);

			this.isStream = true;
			multipleBlocks = true;
			reusable = true;
		}

		protected override void ProcessFinal() 
		{
			// Passes the base class's accumulated buffer to the engine's Encrypt.
			engine.Encrypt(buffer);
		}
	} // ChaCha20Encryptor


	internal sealed class ChaCha20Decryptor : DecryptorBase
	{
		private ChaCha20Engine engine = new ChaCha20Engine();

		internal ChaCha20Decryptor(byte[] key, byte[] iv, CipherMode mode, PaddingMode padding, long counter) : base(iv, 64, 64, mode, padding)
		{
			this.engine.Init(key, iv, counter);

			this.isStream = true;
			multipleBlocks = true;
			reusable = true;
		}

		protected override void ProcessFinal() 
		{
			// Passes the accumulated buffer to the engine's Decrypt; the engine handles it as
			// ChaCha20Encryptor's engine handles its buffer.
			engine.Decrypt(buffer);
		}
	} // ChaCha20Decryptor


	//
	// Internal helper class.
	//
	internal sealed class CryptoFactory
	{
		/// <summary>
		/// Casting to uint makes the shift logical rather than arithmetic. For example, -8 is
		/// 0xFFFFFFF8, and shifting right by 1 gives 0x7FFFFFFC, which is 2147483644 and not -4.
		/// </summary>
		public static int UnsignedShiftRight(int value, int numBits)
		{
			return (int) ((uint) value >> numBits);
		}
		public static long UnsignedShiftRightLong(long value, int numBits)
		{
			// Same logical shift for 64-bit values, done through ulong.
			return (long) ((ulong) value >> numBits);
		}
		public static int GetHashSize(System.Security.Cryptography.HashAlgorithm value)
		{
			return value.HashSize;
		}
		public static byte[] GetHashBytes(System.Security.Cryptography.HashAlgorithm value)
		{
			return value.Hash;
		}
		public static System.Security.Cryptography.RandomNumberGenerator CreateRandomGenerator(string value)
		{
			// Resolves the name through the current provider; an unknown name throws
			// CryptographicException.
			return AlgorithmProviderBase.GetProvider().CreateRandomNumberGenerator(value);
		}
		/// <summary>
		/// Same lookup, but a CryptographicException becomes a null return; other exception types
		/// still propagate.
		/// </summary>
		public static System.Security.Cryptography.RandomNumberGenerator TryCreateRandomGenerator(string name)
		{
			System.Security.Cryptography.RandomNumberGenerator generator = null;
			try
			{
				generator = AlgorithmProviderBase.GetProvider().CreateRandomNumberGenerator(name);
			}
			catch (System.Security.Cryptography.CryptographicException )
			{
			}
			return generator;
		}
		public static System.Security.Cryptography.HashAlgorithm CreateHash(string value)
		{
			return AlgorithmProviderBase.GetProvider().CreateHashAlgorithm(value);
		}
		/// <summary>
		/// Fills a new n-byte array from the provider's "RNG" generator. Both providers lower-case
		/// the name, so it matches their "rng" entry.
		/// </summary>
		public static byte[] GenerateRandomBytes(int n)
		{
			byte[] bytes = new byte[n];
			FillRandomRange(bytes, 0, n);
			return bytes;
		}
		public static void FillRandomBytes(System.Security.Cryptography.RandomNumberGenerator value, byte[] Data)
		{
			CopyRandomBytes(value, Data, 0, Data.Length);
		}
		public static void FillRandomRange(byte[] Data, int offset, int count)
		{
			// A new generator is requested from the current provider on each call, so a provider
			// change takes effect at once.
			CopyRandomBytes(TryCreateRandomGenerator("RNG"), Data, offset, count);
		}
		/// <summary>
		/// Clamps the count to the space after offset. For example, Data.Length 10, offset 4 and n
		/// 8 gives n = 6. The bytes are drawn into a temporary array and then copied, so only
		/// Data[offset..offset+n) is written.
		/// </summary>
		public static void CopyRandomBytes(System.Security.Cryptography.RandomNumberGenerator value, byte[] Data, int offset, int n)
		{
			// Ensure `n` is at most the number of `Data` available
			n = System.Math.Min(n, Data.Length - offset);

			byte[] buffer = new byte[n];
			value.GetBytes(buffer);
			System.Array.Copy(buffer, 0, Data, offset, n);
		}
		public static byte[] ToUnsignedBytes(BigNum value)
		{
			// Drops a leading zero byte from the big-number encoding, for example {0x00, 0x80}
			// becomes {0x80}.
			return StripLeadingZero(value.ToByteArray());
		}
		public static byte[] StripLeadingZero(byte[] data)
		{
			// Only one leading zero byte is removed. An empty array throws
			// IndexOutOfRangeException when data[0] is read.
			if (data[0] == 0)
			{
				byte[] stripped = new byte[data.Length - 1];
				System.Array.Copy(data, 1, stripped, 0, stripped.Length);
				data = stripped;
			}
			return data;
		}
		/// <summary>
		/// KeySizes helpers.
		/// </summary>
		public static int GetMinSize(System.Security.Cryptography.KeySizes value)
		{
			return value.MinSize;
		}
		public static int GetMaxSize(System.Security.Cryptography.KeySizes value)
		{
			return value.MaxSize;
		}
		public static int GetSkipSize(System.Security.Cryptography.KeySizes value)
		{
			return value.SkipSize;
		}
		/// <summary>
		/// Accepts a size that falls inside any entry's range and lands on that entry's step. With
		/// {128..256, step 64}, 192 gives k = 64 and 64 % 64 == 0, so it is valid; 160 gives 32 %
		/// 64 != 0. A step of 0 accepts any size in the range, and an empty array always returns
		/// false.
		/// </summary>
		public static bool IsValidKeySize(System.Security.Cryptography.KeySizes[] sizes, int size)
		{
			int i = 0;
			while (i < sizes.Length)
			{
				System.Security.Cryptography.KeySizes current = sizes[i];
				if (size >= GetMinSize(current) && size <= GetMaxSize(current))
				{
					int k = size - GetMinSize(current);
					if (GetSkipSize(current) == 0 || k % GetSkipSize(current) == 0)
						return true;
				}
				i++;
			}
			return false;
		}
		/// <summary>
		/// Always throws. The minimum and maximum are taken across all entries, and the step comes
		/// from the first entry with a nonzero step. For {128,128,0} and {256,256,0} the message
		/// reads multiple of 0 bits between 128 and 256.
		/// </summary>
		public static void ThrowInvalidKeySize(System.Security.Cryptography.KeySizes[] sizes)
		{
			int minSize = 0;
			int maxSize = 0;
			int skipSize = 0;
			int i = 0;
			while (i < sizes.Length)
			{
				System.Security.Cryptography.KeySizes current = sizes[i];
				if (minSize == 0 || GetMinSize(current) < minSize)
					minSize = GetMinSize(current);
				if (maxSize == 0 || GetMaxSize(current) > maxSize)
					maxSize = GetMaxSize(current);
				if (skipSize == 0)
					skipSize = GetSkipSize(current);
				i++;
			}
			throw new System.Security.Cryptography.CryptographicException(new System.Text.StringBuilder().Append("Invalid key size: must be a multiple of ").Append(skipSize).Append(" bits between ").Append(minSize).Append(" and ").Append(maxSize).Append(".").ToString());
		}
		/// <summary>
		/// Searches [lower, upper] for the first probable prime of the form value + k·modulus,
		/// using recursion to normalise value and modulus first.
		/// </summary>
		private static BigNum FindFirstPrime(BigNum lower, BigNum upper, BigNum value, BigNum modulus)
		{
			BigNum gcd = value.Gcd(modulus);
			BigNum two = BigNum.ValueOf(2);
			// Every number congruent to value modulo modulus is divisible by their gcd, so when
			// the gcd is not 1, the gcd itself is the only prime candidate. It is returned if it
			// lies within [lower, upper], and null is returned otherwise.
			if (!gcd.Equals(BigNum.One))
			{
				if (lower.CompareTo(gcd) > 0 || gcd.CompareTo(upper) > 0)
					return null;
				return gcd;
			}
			if (modulus.TestBit(0))
				return FindFirstPrime(lower, upper, BigNum.One.Subtract(value).Multiply(modulus).Mod(two).Add(value), modulus.Multiply(two));
			// Moves lower onto the progression value + k·modulus, then gives up if that point is
			// past upper.
			lower = value.Subtract(lower).Mod(modulus).Add(lower);
			if (lower.CompareTo(upper) == 1)
				return null;

			// The tester yields candidates in turn; each one is checked with IsProbablePrime(20),
			// and the first to pass is returned. Null means the range held none.
			MillerRabinTester tester = new MillerRabinTester(lower, upper, modulus);
			lower = tester.Next();
			while (lower != null)
			{
				if (lower.IsProbablePrime(20))
					return lower;
				lower = tester.Next();
			}
			return null;
		}
		/// <summary>
		/// Picks random starting points in [lower, upper] and searches a limited window above each
		/// one for a prime on the progression. It returns null only through the check on the 16th
		/// pass.
		/// </summary>
		public static BigNum FindRandomPrime(BigNum lower, BigNum upper, BigNum value, BigNum modulus, System.Random random)
		{
			int i = 0;
			while (true)
			{
				i++;
				// Runs once, on the 16th pass: a full search starts from lower, and null is
				// returned if it finds nothing. Otherwise the candidate is returned only when a
				// second search starting at that candidate finds nothing, and the random loop
				// continues.
				if (i == 16)
				{
					BigNum candidate = FindFirstPrime(lower, upper, value, modulus);
					if (candidate == null)
						return null;
					if (FindFirstPrime(candidate, upper, value, modulus) == null)
						return candidate;
				}
				BigNum range = upper.Subtract(lower);
				BigNum c;
				do
				{
					// Rejection sampling: numbers with the range's bit length are redrawn until
					// they do not exceed range, so c is uniform in [0, range]. For a range of 10
					// (4 bits), draws of 11 to 15 are rejected.
					c = new BigNum(range.BitLength(), random);
				}
				while (c.CompareTo(range) > 0);
				c = c.Add(lower);
				// The window extends modulus times the bit length of upper above c, capped at
				// upper. For example, modulus 2 and a 1024-bit upper give a window 2048 wide.
				BigNum bound = c.Add(modulus.Multiply(BigNum.ValueOf(upper.BitLength())));
				if (bound.CompareTo(upper) > 0)
					bound = upper;
				c = FindFirstPrime(c, bound, value, modulus);
				if (c != null)
					return c;
			}
		}

		/// <summary>
		/// Built once for the class. Its groups capture a cipher family name, an optional key-size
		/// suffix and an optional cbc or ecb mode; the option value 4 is passed as given.
		/// </summary>
		private static PatternMatcher cipherNamePattern = new PatternMatcher("((?:3|triple)?des|aes-gcm$|aes|rijndael|rc2|cast5|cast128|(?:blow|two)fish|rc4|chacha20-poly1305|chacha20|idea|arcfour|(?:xx|x)?tea)((?<=aes)128|192|256)?((?<=arcfour)[128|256])?(?:(?<=(?:3|triple)des)-ede)?(?:-(cbc|ecb))?", 4);
	}


	/// <summary>
	/// Base class for name-based algorithm factories. The static currentProvider it holds is the
	/// one every GetProvider caller shares.
	/// </summary>
	internal abstract class AlgorithmProviderBase
	{

		// Returns the name of the provider.
		public abstract string GetProviderName();


		// Returns a list of available AsymmetricAlgorithms.
		public abstract IList GetAsymmetricAlgorithmNames();


		// Returns a list of available HashAlgorithm names.
		public abstract IList GetHashAlgorithmNames();


		// Returns a list of all available hash algorithm names.
		public abstract IList GetAllHashNames();


		// Returns a list of available keyed hash algorithm names.
		public abstract IList GetKeyedHashNames();


		// Returns a list of available RandomNumberGenerator names.
		public abstract IList GetRandomGeneratorNames();


		// Returns a list of available symmetric cipher names.
		public abstract IList GetSymmetricAlgorithmNames();


		// Returns an AsymmetricAlgorithm that implements a certain algorithm.
		public abstract AsymmetricAlgorithm CreateAsymmetricAlgorithm(string Name);


		// Returns a HashAlgorithm that implements a certain algorithm.
		public abstract HashAlgorithm CreateHashAlgorithm(string Name);


		// Returns a HashAlgorithm that implements a certain algorithm.
		public abstract HashAlgorithm CreateDigestAlgorithm(string Name);


		// Returns a KeyedHashAlgorithm that implements a certain algorithm.
		public abstract KeyedHashAlgorithm CreateKeyedHashAlgorithm(string Name);


		// Returns a RandomNumberGenerator that implements a certain algorithm.
		public abstract RandomNumberGenerator CreateRandomNumberGenerator(string Name);


		// Returns a SymmetricAlgorithm that implements a certain algorithm.
		public abstract SymmetricAlgorithm CreateSymmetricAlgorithm(string Name);

		public static object CreateInstanceOf(System.Type value)
		{
			// Needs a public parameterless constructor on the type; errors from Activator
			// propagate to the caller.
			return System.Activator.CreateInstance(value);
		}
		public static void SetFipsMode(bool value)
		{
			// Replaces the current provider, including any custom one, with a new FIPS provider
			// for true or a new default provider for false.
			SetProvider(CreateProvider(value));
		}


		/// <summary>
		/// Accepts a provider instance, which is installed directly, or a name. A null argument, or
		/// any other type, matches neither branch and leaves the current provider unchanged.
		/// </summary>
		public static void SetProvider(object value)
		{
			/* Object can either be a provider instance 
				 or a string name. */
			if (value is AlgorithmProviderBase)
				currentProvider = (AlgorithmProviderBase) value;
			// Argument is a name, instantiate a provider.
			else if (value is string)
			{
				// An empty name, or the default provider's name, installs a new default provider.
				// Names are compared without regard to case.
				string name = (string) value;
				// Default provider.
				if (name == null || name.Length == 0 || ConstantTimeComparer.EqualsIgnoreCase(name, DefaultCryptoProvider.DefaultProviderName))
					currentProvider = new DefaultCryptoProvider();
				// FIPS-Compliant provider.
				else if (ConstantTimeComparer.EqualsIgnoreCase(name, "/n software Default FIPS-Compliant Crypto Provider"))
					currentProvider = new FipsCryptoProvider();
				// Non-FIPS-Compliant provider.
				else
					try
					{
						// Any other name goes to ReflectedAlgorithmFactory; a failure there
						// becomes an EngineException with code 202, keeping the original
						// exception.
						currentProvider = new ReflectedAlgorithmFactory(name);
	}
					catch (System.Exception E)
					{
						throw new EngineException(E, 202, "Could not set default crypto provider: " + EngineException.GetMessage(E));
	}
			}
		}
		public static AlgorithmProviderBase GetProvider()
		{
			// Returns the shared instance; the assignments in SetProvider and here are not
			// synchronised.
			return currentProvider;
		}
		public static AlgorithmProviderBase CreateProvider(bool value)
		{
			if (value)
				return new FipsCryptoProvider();
			return new DefaultCryptoProvider();
		}


		protected AlgorithmProviderBase()
		{
		}


		/// <summary>
		/// The process starts with the managed default provider until SetProvider or SetFipsMode
		/// replaces it.
		/// </summary>
		private static AlgorithmProviderBase currentProvider = new DefaultCryptoProvider();
	} // AlgorithmProviderBase



	///
	/// DefaultCryptoProvider
	///
	internal sealed class DefaultCryptoProvider : AlgorithmProviderBase
	{

		// The provider's asymmetric algorithms.
		private IList asymmetricNames = new ArrayList();


		// The provider's hash algorithms.
		private IList hashNames = new ArrayList();


		// The provider's keyed hash (MAC) algorithms.
		private IList keyedHashNames = new ArrayList();


		// The provider's random number generators.
		private IList randomGeneratorNames = new ArrayList();


		// The provider's symmetric algorithms.
		private IList symmetricNames = new ArrayList();

		/// <summary>
		/// SetProvider compares names against this field to recognise the default provider; it is a
		/// static field that is not readonly.
		/// </summary>
		public static string DefaultProviderName = "/n software Default Crypto Provider";

		/// <summary>
		/// These lists only advertise names. The Create methods accept more, for example chacha20,
		/// twofish and the sha3 variants, and the lists are returned as live objects that callers
		/// can modify.
		/// </summary>
		public DefaultCryptoProvider()
		{
			asymmetricNames.Add("rsa");
			asymmetricNames.Add("dsa");
			asymmetricNames.Add("elgamal");
			asymmetricNames.Add("ecc");

			hashNames.Add("sha1");
			hashNames.Add("sha256");
			hashNames.Add("sha-256");
			hashNames.Add("sha384");
			hashNames.Add("sha-384");
			hashNames.Add("sha512");
			hashNames.Add("sha-512");
			hashNames.Add("sha224");
			hashNames.Add("sha-224");
			hashNames.Add("md2");
			hashNames.Add("md4");
			hashNames.Add("md5");
			hashNames.Add("md5sha1");

			keyedHashNames.Add("hmacsha1");
			keyedHashNames.Add("hmacsha256");
			keyedHashNames.Add("hmacmd5");
			keyedHashNames.Add("hmacsha224");
			keyedHashNames.Add("hmacsha384");
			keyedHashNames.Add("hmacsha512");
			keyedHashNames.Add("hmacripemd160");

			randomGeneratorNames.Add("rng");
			randomGeneratorNames.Add("rc4");

			symmetricNames.Add("aes");
			symmetricNames.Add("aesgcm");
			symmetricNames.Add("3des");
			symmetricNames.Add("tripledes");
			symmetricNames.Add("des");
			symmetricNames.Add("cast5");
			symmetricNames.Add("cast128");
			symmetricNames.Add("blowfish");
			symmetricNames.Add("arcfour");
			symmetricNames.Add("chacha20-poly1305");
			symmetricNames.Add("rc2");
		}

		public override string GetProviderName()
		{
			return DefaultProviderName;
		}

		public override IList GetAsymmetricAlgorithmNames()
		{
			return asymmetricNames;
		}

		public override IList GetHashAlgorithmNames()
		{
			return hashNames;
		}


		// Returns a list of all available hash algorithms.
		public override IList GetAllHashNames()
		{
			return GetHashAlgorithmNames();
		}


		// Returns a list of available KeyedHashAlgorithms.
		public override IList GetKeyedHashNames()
		{
			return keyedHashNames;
		}


		// Returns a list of available RandomNumberGenerators.
		public override IList GetRandomGeneratorNames()
		{
			return randomGeneratorNames;
		}


		// Returns a list of available symmetric cipher names.
		public override IList GetSymmetricAlgorithmNames()
		{
			return symmetricNames;
		}


		// Returns an AsymmetricAlgorithm that implements a certain algorithm.
		public override AsymmetricAlgorithm CreateAsymmetricAlgorithm(string Name)
		{
			// Lower-casing makes matching case-insensitive. All five elliptic-curve names produce
			// a CngEccKey marked non-exportable, unlike the FIPS provider, which marks it
			// exportable.
			string name = Name.ToLower();
			if (name.Equals("rsa"))
				return new RsaAlgorithm();
			if (name.Equals("dsa"))
				return new ManagedDsa();
			if (name.Equals("elgamal"))
				return new ElGamalAlgorithm();
			if (name.Equals("ecc") || name.Equals("ecdsa") || name.Equals("ecdh") || name.Equals("ecies") || name.Equals("eddsa"))
			{
				CngEccKey x = new CngEccKey();
				x.SetExportable(false);
				return x;
			}

			throw new System.Security.Cryptography.CryptographicException("Could not create asymmetric algorithm: \"" + Name + "\" not supported.");
		}


		// Returns a HashAlgorithm that implements a certain algorithm.
		public override HashAlgorithm CreateHashAlgorithm(string Name)
		{
			// Accepts both hyphenated and unhyphenated spellings of several hashes; an unmatched
			// name throws CryptographicException with the caller's original spelling.
			string name = Name.ToLower();
			if (name.Equals("sha1") || name.Equals("sha-1"))
				return new Sha1Algorithm();
			if (name.Equals("md2"))
				return new Md2Hash();
			if (name.Equals("md4"))
				return new Hash128Algorithm();
			if (name.Equals("md5"))
				return new Md5Hash();
			if (name.Equals("md5sha1"))
				return new Md5Sha1Hash();
			if (name.Equals("sha224") || name.Equals("sha-224"))
				return new Sha224Hash();
			if (name.Equals("sha256") || name.Equals("sha-256"))
				return new Sha256Hash();
			if (name.Equals("sha384") || name.Equals("sha-384"))
				return new Sha384Hash();
			if (name.Equals("sha512") || name.Equals("sha-512"))
				return new Sha512Hash();
			if (name.Equals("sha512/224") || name.Equals("sha-512/224"))
	return new Sha512_224Hash();
			if (name.Equals("sha512/256") || name.Equals("sha-512/256"))
				return new Sha512_256Hash();
			if (name.Equals("ripemd160") || name.Equals("ripemd-160") || name.Equals("md160"))
				return new Ripemd160Hash();
			if (name.Equals("sha3_224") || name.Equals("sha3-224"))
				return new Sha3_224Hash();
			if (name.Equals("sha3_256") || name.Equals("sha3-256"))
				return new Sha3_256Hash();
			if (name.Equals("sha3_384") || name.Equals("sha3-384"))
				return new Sha3_384Hash();
			if (name.Equals("sha3_512") || name.Equals("sha3-512"))
				return new Sha3_512Hash();
			if (name.Equals("shake256"))
	return new Shake256();
			if (name.Equals("shake128"))
	return new Shake128Hash();

			throw new System.Security.Cryptography.CryptographicException("Could not create hash algorithm: \"" + Name + "\" not supported.");
		}


		// Returns a HashAlgorithm that implements a certain algorithm.
		public override HashAlgorithm CreateDigestAlgorithm(string Name)
		{
			// This provider makes no distinction between digests and hashes.
			return CreateHashAlgorithm(Name);
		}


		// Returns a KeyedHashAlgorithm that implements a certain algorithm.
		public override KeyedHashAlgorithm CreateKeyedHashAlgorithm(string Name)
		{
			string name = Name.ToLower();
			if (name.Equals("hmacsha1"))
				return new HmacSha1();
			if (name.Equals("hmacmd5"))
				return new HmacMd5();
			if (name.Equals("hmacsha256"))
				return new HmacSha256();
			if (name.Equals("hmacsha224"))
				return new HmacSha224();
			if (name.Equals("hmacsha384"))
				return new HmacSha384();
			if (name.Equals("hmacsha512"))
				return new HmacSha512();
			if (name.Equals("hmacripemd160"))
				return new HmacRipemd160();

			throw new System.Security.Cryptography.CryptographicException("Could not create keyed hash algorithm: \"" + Name + "\" not supported.");
		}


		// Returns a RandomNumberGenerator that implements a certain algorithm.
		public override RandomNumberGenerator CreateRandomNumberGenerator(string Name)
		{
			string name = Name.ToLower();
			// "rng" maps to the platform generator; "rc4" maps to a managed RC4-based generator.
			if (name.Equals("rng"))
	return new RNGCryptoServiceProvider();
			if (name.Equals("rc4"))
				return new Rc4RandomGenerator();

			throw new System.Security.Cryptography.CryptographicException("Could not create random number generator: \"" + Name + "\" not supported.");
		}


		// Returns a SymmetricAlgorithm that implements a certain algorithm.
		public override SymmetricAlgorithm CreateSymmetricAlgorithm(string Name)
		{
			// Several names are aliases that create the same class, for example 3des and
			// tripledes, or rc4 and arcfour.
			string name = Name.ToLower();
			if (name.Equals("aes"))
				return new AesAlgorithm();
			if (name.Equals("3des") || name.Equals("tripledes"))
				return new TripleDesAlgorithm();
			if (name.Equals("des"))
				return new DesAlgorithm();
			if (name.Equals("rc2"))
				return new Rc2Algorithm();
			if (name.Equals("cast5") || name.Equals("cast128"))
				return new Cast5Algorithm();
			if (name.Equals("blowfish"))
				return new BlowfishAlgorithm();
			if (name.Equals("twofish"))
				return new TwofishAlgorithm();
			if (name.Equals("idea"))
				return new IdeaCore();
			if (name.Equals("rc4") || name.Equals("arcfour"))
				return new ArcfourAlgorithm();
			if (name.Equals("tea"))
				return new TeaAlgorithm();
			if (name.Equals("xtea") || name.Equals("blocktea"))
				return new XTeaAlgorithm();
			if (name.Equals("xxtea") || name.Equals("correctedblocktea"))
				return new XxTeaAlgorithm();
			if (name.Equals("rijndael"))
				return new RijndaelAlgorithm();
			if (name.Equals("aes-gcm") || name.Equals("aesgcm"))
				return new AesGcmAlgorithm();
			if (name.Equals("chacha20"))
				return new ChaCha20Algorithm();
			if (name.Equals("chacha20-poly1305"))
	   			return new ChaCha20Poly1305Algorithm();

	   		throw new System.Security.Cryptography.CryptographicException("Could not create symmetric algorithm: \"" + Name + "\" not supported.");
		}
	} // DefaultCryptoProvider





	//
	// FipsCryptoProvider
	//
	// Implements a provider that uses Microsoft's cryptographic API.
	//
	internal sealed class FipsCryptoProvider : AlgorithmProviderBase
	{

		// The provider's asymmetric algorithms. FIPS-Compliant.
		private ArrayList asymmetricNames = new ArrayList();


		// The provider's hash algorithms. FIPS-Compliant.
		private ArrayList hashNames = new ArrayList();


		// The provider's hash algorithms, including those that are not FIPS-Compliant.
		private ArrayList allHashNames = new ArrayList();


		// The provider's keyed hash (MAC) algorithms. FIPS-Compliant.
		private ArrayList keyedHashNames = new ArrayList();


		// The provider's random number generators. FIPS-Compliant.
		private ArrayList randomGeneratorNames = new ArrayList();


		// The provider's symmetric algorithms.
		private ArrayList symmetricNames = new ArrayList();


		// AESCrytoServiceProvider type is not available under all platforms.
		private static readonly System.Type aesType = System.Type.GetType("System.Security.Cryptography.AesCryptoServiceProvider, System.Core, Version=3.5.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
		/// <summary>
		/// Type.GetType returns null when the type cannot be loaded, and Activator.CreateInstance
		/// then throws ArgumentNullException when that hash is requested.
		/// </summary>
		private static readonly System.Type sha256Type = System.Type.GetType("System.Security.Cryptography.SHA256CryptoServiceProvider, System.Core, Version=3.5.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
		private static readonly System.Type sha384Type = System.Type.GetType("System.Security.Cryptography.SHA384CryptoServiceProvider, System.Core, Version=3.5.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
		private static readonly System.Type sha512Type = System.Type.GetType("System.Security.Cryptography.SHA512CryptoServiceProvider, System.Core, Version=3.5.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");

		/// <summary>
		/// "aes" is advertised only when its type loaded. "aes-gcm" is advertised only on Windows
		/// with an OS major version above 5 that is not WinCE. allHashNames extends hashNames with
		/// md5 and md5sha1.
		/// </summary>
		public FipsCryptoProvider()
		{
			asymmetricNames.Add("rsa");
			asymmetricNames.Add("dsa");
			asymmetricNames.Add("ecdsa");

			hashNames.Add("sha1");
			hashNames.Add("sha256");
			hashNames.Add("sha-256");
			hashNames.Add("sha384");
			hashNames.Add("sha-384");
			hashNames.Add("sha512");
			hashNames.Add("sha-512");

			keyedHashNames.Add("hmacsha1");
			keyedHashNames.Add("hmacsha256");
			keyedHashNames.Add("hmacmd5");
			keyedHashNames.Add("hmacsha224");
			keyedHashNames.Add("hmacsha384");
			keyedHashNames.Add("hmacsha512");
			keyedHashNames.Add("hmacripemd160");

			randomGeneratorNames.Add("rng");

			if (aesType != null)
	     		symmetricNames.Add("aes");

			symmetricNames.Add("3des");
			symmetricNames.Add("tripledes");

			//Check if AES GCM is supported from that version.
			if (SecurityProviderBase.IsWindowsPlatform())
			{
				if (System.Environment.OSVersion.Version.Major > 5 && System.Environment.OSVersion.Platform != System.PlatformID.WinCE)
				{
					symmetricNames.Add("aes-gcm");
	   			}
			}

			allHashNames.AddRange(hashNames);
			allHashNames.Add("md5");
			allHashNames.Add("md5sha1");
		}


		// Returns the name of the provider.
		public override string GetProviderName()
		{
			return "/n software Default FIPS-Compliant Crypto Provider";
		}


		// Returns a list of available AsymmetricAlgorithms.
		public override IList GetAsymmetricAlgorithmNames()
		{
			return asymmetricNames;
		}


		// Returns a list of available HashAlgorithms.
		public override IList GetHashAlgorithmNames()
		{
			return hashNames;
		}


		// Returns a list of all available hash algorithms.
		public override IList GetAllHashNames()
		{
			return allHashNames;
		}


		// Returns a list of available HMAC names.
		public override IList GetKeyedHashNames()
		{
			return keyedHashNames;
		}


		// Returns a list of available RandomNumberGenerators.
		public override IList GetRandomGeneratorNames()
		{
			return randomGeneratorNames;
		}


		// Returns a list of available SymmetricAlgorithms.
		public override IList GetSymmetricAlgorithmNames()
		{
			return symmetricNames;
		}


		// Returns an AsymmetricAlgorithm that implements a certain algorithm.
		// Since only secure algorithms are used, there are no FIPS-Compilance issues.
		public override AsymmetricAlgorithm CreateAsymmetricAlgorithm(string Name)
		{
			string name = Name.ToLower();
			if (name.Equals("rsa"))
				return new RSACryptoServiceProvider();
			if (name.Equals("dsa"))
				return new DSACryptoServiceProvider();
			// Matches any name that ends in "ecdsa", and the key is created exportable.
			if (name.EndsWith("ecdsa"))
			{
				CngEccKey x = new CngEccKey();
				x.SetExportable(true);
				return x;
			}

			throw new System.Security.Cryptography.CryptographicException("Could not create asymmetric algorithm: \"" + Name + "\" not supported.");
		}


		// Returns a HashAlgorithm that implements a certain algorithm.
		public override HashAlgorithm CreateHashAlgorithm(string Name)
		{
			// Only sha1 and the SHA-2 family are created here. md5 gets a specific compliance
			// error, and every other name gets the generic not-supported error.
			string name = Name.ToLower();
			// Microsoft's hash implementations.
			if (name.Equals("sha1"))
	return new SHA1CryptoServiceProvider();
			if (name.Equals("sha256") || name.Equals("sha-256"))
	return (HashAlgorithm) System.Activator.CreateInstance(sha256Type);
			if (name.Equals("sha384") || name.Equals("sha-384"))
	return (HashAlgorithm) System.Activator.CreateInstance(sha384Type);
			if (name.Equals("sha512") || name.Equals("sha-512"))
	return (HashAlgorithm) System.Activator.CreateInstance(sha512Type);
	  
			// Not FIPS-Compliant.
			if (name.Equals("md5") || name.Equals("md24"))
			throw new System.Security.Cryptography.CryptographicException("Hash algorithm \"" + Name + "\" is not supported in FIPS compliance mode.");

			throw new System.Security.Cryptography.CryptographicException("Could not create hash algorithm: \"" + Name + "\" not supported.");
		}


		// Returns a HashAlgorithm that implements a certain algorithm.
		public override HashAlgorithm CreateDigestAlgorithm(string Name)
		{
			// Digest use permits the managed md5 and md5sha1 that CreateHashAlgorithm rejects; all
			// other names fall through to the hash rules.
			string name = Name.ToLower();
			// Not FIPS-Compliant.
			if (name.Equals("md5"))
				return new Md5Hash();
			if (name.Equals("md5sha1"))
				return new Md5Sha1Hash();
	
			return CreateHashAlgorithm(Name);
		}


		// Returns a KeyedHashAlgorithm that implements a certain algorithm.
		public override KeyedHashAlgorithm CreateKeyedHashAlgorithm(string Name)
		{
			// hmacsha1 and hmacsha256 are created directly. Other names go to the framework
			// factory in upper case, so "hmacsha512" becomes "HMACSHA512".
			string name = Name.ToLower();
			// Microsoft's implementations.
			if (name.Equals("hmacsha1"))
	return new HMACSHA1();
			if (name.Equals("hmacsha256"))
	return new HMACSHA256();

			System.Security.Cryptography.KeyedHashAlgorithm hmac;
			// A null result, or any exception from the framework lookup, ends in the same
			// not-supported CryptographicException, and the original exception is discarded.
			try
			{
				hmac = System.Security.Cryptography.KeyedHashAlgorithm.Create(Name.ToUpper());
				if (hmac == null)
					throw new System.Security.Cryptography.CryptographicException("Could not create keyed hash algorithm: \"" + Name + "\" not supported.");
				return hmac;
			}
			catch (System.Exception )
			{
				throw new System.Security.Cryptography.CryptographicException("Could not create keyed hash algorithm: \"" + Name + "\" not supported.");
			}
		}

		// Returns a RandomNumberGenerator that implements a certain algorithm.
		public override RandomNumberGenerator CreateRandomNumberGenerator(string Name)
		{
			// Microsoft's implementations.
			string name = Name.ToLower();
			// "rng" is the only generator name this provider accepts.
			if (name.Equals("rng"))
	return new RNGCryptoServiceProvider();

			throw new System.Security.Cryptography.CryptographicException("Could not create random number generator: \"" + Name + "\" not supported.");
		}


		// Returns a SymmetricAlgorithm that implements a certain algorithm.
		public override SymmetricAlgorithm CreateSymmetricAlgorithm(string Name)
		{
			// "aes" succeeds only when its type loaded. "aes-gcm" is matched case-insensitively
			// against the caller's original Name and returns the same AesGcmAlgorithm class that
			// the default provider uses.
			string name = Name.ToLower();
			// Microsoft's implementations.
			if (name.Equals("aes") && aesType != null)
			{
			         return (SymmetricAlgorithm) System.Activator.CreateInstance(aesType);
			}
			if (name.Equals("3des") || name.Equals("tripledes"))
	return new TripleDESCryptoServiceProvider();

			if (ConstantTimeComparer.EqualsIgnoreCase(Name, "aes-gcm"))
			{
				return new AesGcmAlgorithm();
			}

			throw new System.Security.Cryptography.CryptographicException("Could not create symmetric algorithm: \"" + Name + "\" not supported.");
		}
	} // FipsCryptoProvider
}
