/*
 * Implements DSA signing and verification on BigNum arithmetic, Ed25519 and Ed448 key generation
 * and checks, and an ECC key holder whose key pair comes from the Windows CNG key storage provider
 * or from managed curve arithmetic. ManagedDsa keeps p, q, g, y and x as fields and generates them
 * on first export if none were imported. CngEccKey sends Edwards-curve kinds to EdDsaKeyOps and
 * handles the other kinds through CNG or GenerateManagedKeyPair. Both key classes fill their keys
 * lazily, so an export before any import creates a fresh key pair.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace nsoftware.IPWorksBLE.Cryptography
{
   /// <summary>
   /// DSA over BigNum values kept in fields. G being null means no domain parameters are loaded,
   /// and the signing, verifying and exporting methods check it before doing anything else.
   /// </summary>
   internal sealed class ManagedDsa : DsaBase
   {
       public ManagedDsa(bool enforceFipsConstraints)
	   {
			EnforceFipsConstraints = enforceFipsConstraints;
			// Accepted sizes of the prime p run from 512 to 4096 bits in steps of 64. This list is
			// only checked on import when FIPS constraints are enforced.
			LegalKeySizesValue = new KeySizes[] { new KeySizes(512, 4096, 64) };
			KeySizeValue = 1024;
	   }

	   /// <summary>
	   /// When true, ImportParameters rejects a prime whose bit length is not in
	   /// LegalKeySizesValue.
	   /// </summary>
	   bool EnforceFipsConstraints = false;

       /// <summary>
       /// Chooses the output of CreateSignature: 0 gives raw r||s, 1 gives a DER SEQUENCE of two
       /// INTEGERs, and any other value throws.
       /// </summary>
       int SigFormat = 0;

       HashAlgorithm SHA = new Sha1Algorithm();

       int ReservedValue = 0;

       /// <summary>
       /// Prime is p, Q is the subgroup order q, G is the generator, Y = G^X mod p is the public
       /// key, and X is the private key. X may be null when only a public key was imported.
       /// </summary>
       BigNum Prime = null;

       BigNum Q = null;

       BigNum G = null;

       BigNum Y = null;

       BigNum X = null;

       BigNum ReservedNumber = null;

       public ManagedDsa() : this(false) { }

        /// <summary>
        /// Creates the signature.
        /// </summary>
        /// <param name="rgbHash">The RGB hash.</param>
        /// <returns>The signature.</returns>
        /// <exception cref="T:System.ArgumentNullException">rgbHash is null.</exception>
        /// <exception cref="T:System.Security.Cryptography.CryptographicException">DSA parameters or private key not set, or unknown signature format.</exception>
        public override byte[] CreateSignature(byte[] rgbHash)
        {
            // The null checks on G and X stop signing without domain parameters or without a
            // private key. Q is not tested separately because import and generation always set it
            // together with G.
            if (rgbHash == null)
            {
                throw new System.ArgumentNullException("rgbHash");
            }
            else if (G == null)
            {
                throw new System.Security.Cryptography.CryptographicException("DSA parameters not set.");
            }
            else if (X == null)
            {
                throw new System.Security.Cryptography.CryptographicException("Cannot sign without a private key.");
            }

            // qSize is the byte length of q, for example 20 for a 160-bit q. It sets how many
            // random bytes k is drawn from and the fixed width of r and s in raw output.
            int qSize = Q.BitLength() / 8;

            System.Byte[] rndBytes, sigR, sigS;
            BigNum k, r, s;

            while (true)
            {
                // Rejection sampling keeps k in the range 1..q-1. Draws that are zero or at least
                // q are discarded, so no modular reduction is needed.
                do
                {
                    rndBytes = CryptoFactory.GenerateRandomBytes(qSize);

                    k = new BigNum(1, rndBytes);
                } while (k.Equals(BigNum.Zero) || k.CompareTo(Q) >= 0);

                // The whole hash is read as one unsigned big-endian integer. It is not truncated
                // to the bit length of q.
                BigNum m = new BigNum(1, rgbHash);

                // Standard DSA: r = (g^k mod p) mod q, then s = k^-1 (m + x r) mod q.
                r = G.ModPow(k, Prime).Mod(Q);

                BigNum inv = k.ModInverse(Q);

                BigNum x = m.Add(X.Multiply(r));

                s = inv.Multiply(x).Mod(Q);

                sigR = CryptoFactory.ToUnsignedBytes(r);
                sigS = CryptoFactory.ToUnsignedBytes(s);

                // Raw output has to be exactly 2*qSize bytes for VerifySignature to split it in
                // half. So whenever the unsigned form of r or s is not exactly qSize bytes long,
                // the loop draws a new k instead of padding.
                if (sigR.Length != qSize ||
                    sigS.Length != qSize)
                {
                    // retry with a new random value
                    continue;
                }

                System.Byte[] signature = null;
                if (SigFormat == 0)
                {
                    // raw r||s
                    signature = new System.Byte[sigR.Length + sigS.Length];
                    System.Array.Copy(sigR, 0, signature, 0, sigR.Length);
                    System.Array.Copy(sigS, 0, signature, sigR.Length, sigS.Length);
                }
                else if (SigFormat == 1)
                {
                    // ASN.1 DER
                    // 30 len 02 r_len r 02 s_len s
                    // in big endian order, a leading zero where the top bit is set
                    sigR = r.ToByteArray();
                    // ToByteArray is used here instead of ToUnsignedBytes, so a value whose top
                    // bit is set keeps the leading zero that DER INTEGERs need. For example, a
                    // 20-byte r and a 21-byte s give 45 content bytes and a 47-byte signature.
                    sigS = s.ToByteArray();
                    signature = new System.Byte[sigR.Length + sigS.Length + 2 + 2 + 2];
                    int index = 0;
                    signature[index++] = (byte)0x30;
                    // The SEQUENCE length is written as a single short-form byte: both INTEGER
                    // bodies plus their two tag bytes and two length bytes.
                    signature[index++] = (byte)((sigR.Length + sigS.Length + (4)) & 0xFF); // length
                    signature[index++] = (byte)0x02;
                    signature[index++] = (byte)((sigR.Length) & 0xFF);
                    System.Array.Copy(sigR, 0, signature, index, sigR.Length);
                    index += sigR.Length;
                    signature[index++] = (byte)0x02;
                    signature[index++] = (byte)((sigS.Length) & 0xFF);
                    System.Array.Copy(sigS, 0, signature, index, sigS.Length);
                }
                else
                {
                    throw new System.Security.Cryptography.CryptographicException("Unknown signature format");
                }

                return signature;
            }
        }

		/// <summary>
		/// Builds new domain parameters and a key pair whose size follows KeySizeValue. The bit
		/// size N of q is 160 below 2048 bits, 224 below 3072 bits and 256 otherwise, so the
		/// default 1024-bit key gets a 160-bit q.
		/// </summary>
		void GenerateKey()
		{
			int N = 0;
            System.Random rnd = new System.Random();

			if (KeySizeValue >= 512 &&
                KeySizeValue <= 4096 &&
                KeySizeValue % 64 == 0)
			{
				if (KeySizeValue < 2048)
				{
					N = 160;
				}
				else if (KeySizeValue < 3072)
				{
					N = 224;
				}
				else
				{
					N = 256;
				}
			}

			// q is searched for in [2^(N-1), 2^N - 1] so that it has exactly N bits. p is searched
			// for in the same way with KeySizeValue bits.
			BigNum minQ = Two.Pow(N - 1);
			BigNum maxQ = Two.Pow(N).Subtract(BigNum.One);
			BigNum minP = Two.Pow(KeySizeValue - 1);
			BigNum maxP = Two.Pow(KeySizeValue).Subtract(BigNum.One);

			//generate q and p
			do {
				// The FindRandomPrime arguments (One, Q) for p appear to require p ≡ 1 mod q. A
				// null result means no such p was found, and the whole search restarts with a new
				// q.
				Q = CryptoFactory.FindRandomPrime(minQ, maxQ, BigNum.Zero, BigNum.One, rnd);
				Prime = CryptoFactory.FindRandomPrime(minP, maxP, BigNum.One, Q, rnd);
			} while (Prime == null);

			BigNum h = Two;
			// e = (p-1)/q. Raising h to e gives an element of the order-q subgroup, and h is
			// increased from 2 until the result is greater than 1.
			BigNum e = Prime.Subtract(BigNum.One).Divide(Q);

			//compute g
			while (h.CompareTo(Prime.Subtract(BigNum.One)) < 0)
			{
				G = h.ModPow(e, Prime);
				if (G.CompareTo(BigNum.One) > 0)
					break;
				h = h.Add(BigNum.One);
			}

			//generate x
			do
			{
				// x is drawn from N/8 random bytes and kept only if 0 < x < q. Y is then computed
				// as g^x mod p.
				X = new BigNum(1, CryptoFactory.GenerateRandomBytes(N / 8));
			} while (X.CompareTo(BigNum.Zero) <= 0 ||
                     X.CompareTo(Q) >= 0);

			//assign the public key
			Y = G.ModPow(X, Prime);
		}

		/// <summary>
		/// Generates a complete key first if no parameters are loaded, so exporting from a fresh
		/// instance creates a key. Y is left out of the result when it is null.
		/// </summary>
		public override DSAParameters ExportParameters(bool includePrivateParameters)
        {
			//generate key
			if (G == null) {
				GenerateKey();
			}

			DSAParameters parameters = new DSAParameters();
			parameters.P = CryptoFactory.ToUnsignedBytes(Prime);
			parameters.Q = CryptoFactory.ToUnsignedBytes(Q);
			parameters.G = CryptoFactory.ToUnsignedBytes(G);
			if (Y != null)
			{
				parameters.Y = CryptoFactory.ToUnsignedBytes(Y);
			}
			if (includePrivateParameters)
			{
				parameters.X = CryptoFactory.ToUnsignedBytes(X);
			}

            return parameters;
        }

        /// <summary>
        /// Imports the specified DSA parameters, with an optional check of the key size
        /// against the legal key sizes.
        /// </summary>
        /// <param name="parameters">The DSA parameters to import.</param>
        /// <exception cref="T:System.Security.Cryptography.CryptographicException">Bad parameter values, including key sizes outside the legal key sizes when strict compliance is requested.</exception>
		public override void ImportParameters(DSAParameters parameters)
        {
			// These locals shadow the fields of the same names until they are assigned at the end.
			// Validation throws before any field changes, so a failed import leaves the current
			// key intact.
			BigNum P = null, Q = null;
			// P and Q are parsed inside the condition and must not be zero by LowInt32. G must be
			// present, and at least one of Y and X must be given so that a public key can be
			// stored or derived.
			bool ok = parameters.P != null &&
						(P = new BigNum(1, parameters.P)).LowInt32() != 0 &&
						parameters.Q != null &&
						(Q = new BigNum(1, parameters.Q)).LowInt32() != 0 &&
						parameters.G != null &&
						(parameters.Y != null || parameters.X != null);

			if (!ok) {
				throw new System.Security.Cryptography.CryptographicException("Specified DSA parameters are invalid.");
			}

			if (EnforceFipsConstraints &&   // do FIPS check?
                  !CryptoFactory.IsValidKeySize(LegalKeySizesValue, P.BitLength())) // failed to match one of the legal sizes?
              {
                  CryptoFactory.ThrowInvalidKeySize(LegalKeySizesValue);
              }

			// The key size is taken from the actual bit length of p, so KeySizeValue always
			// describes the imported prime.
			KeySizeValue = P.BitLength();
			this.Prime = P;
			this.Q = Q;
			this.G = new BigNum(1, parameters.G);
			// X is cleared first so that importing a public-only key drops any earlier private
			// key.
			this.X = null;
			if(parameters.Y != null)
			{
				this.Y = new BigNum(1, parameters.Y);
			}
			if(parameters.X != null)
			{
				this.X = new BigNum(1, parameters.X);
			}
			// With X only, the public key is recomputed as y = g^x mod p.
			if(parameters.Y == null)
			{
				this.Y = this.G.ModPow(this.X, this.Prime);
			}
        }

        /// <summary>
        /// Verifies the signature.
        /// </summary>
        /// <param name="rgbHash">The RGB hash.</param>
        /// <param name="rgbSignature">The signature.</param>
        /// <returns></returns>
        /// <exception cref="T:System.Security.Cryptography.CryptographicException">DSA parameters not set.</exception>
        /// <exception cref="T:System.ArgumentNullException">rgbHash is null.
        /// -or-
        /// rgbSignature is null.</exception>
        public override bool VerifySignature(byte[] rgbHash, byte[] rgbSignature)
        {
			// Argument checks come first. A signature shorter than the hash is then rejected
			// without parsing.
			if (rgbHash == null)
            {
                throw new System.ArgumentNullException("rgbHash");
            }
            else if (rgbSignature == null)
            {
                throw new System.ArgumentNullException("rgbSignature");
            }
            else if (G == null)
            {
                throw new System.Security.Cryptography.CryptographicException("DSA parameters not set.");
            }
			else if (rgbSignature.Length < rgbHash.Length)
			{
				return false;
			}

			byte[] sigR = null, sigS = null;

            // ASN.1 DER
            // 30 len 02 r_len r 02 s_len s
            // in big endian order
            if(IsDerSignature(rgbSignature))
            {
                 // The outer length byte is kept so it can be checked against the parsed parts.
                 // Index 3 holds the length of r, because bytes 0 to 2 are the 0x30 tag, the
                 // length and the 0x02 tag.
                 int length = rgbSignature[1];
                 int index = 3;

                 sigR = new byte[rgbSignature[index++]];
                 Array.Copy(rgbSignature, index, sigR, 0, sigR.Length);
                 // Moves past r and past the 0x02 tag of s, landing on the length byte of s.
                 index += sigR.Length + 1;

                 int sLength = rgbSignature[index++];

                 if(sLength <= 0)
                    return false;
                 sigS = new byte[sLength];
                 Array.Copy(rgbSignature, index, sigS, 0, sigS.Length);

                 // The outer length must equal both bodies plus four header bytes, for example 20
                 // + 20 + 4 = 44.
                 if (length != sigS.Length + sigR.Length + 4)
                     return false;
            }
            // raw r||s
            else
            {
                // A raw signature is split with the first half, rounded down, taken as r: 40 bytes
                // split 20/20 and 41 bytes split 20/21.
                sigR = new byte[rgbSignature.Length / 2];
                Array.Copy(rgbSignature, 0, sigR, 0, sigR.Length);
                int sLength = rgbSignature.Length - sigR.Length;
                if (sLength <= 0)
                    return false;
                sigS = new byte[sLength];
                System.Array.Copy(rgbSignature, sigR.Length, sigS, 0, rgbSignature.Length - sigR.Length);
            }

            BigNum r = new BigNum(1, sigR);
            BigNum s = new BigNum(1, sigS);

            // Both r and s must lie strictly between 0 and q. Otherwise the signature is rejected
            // before any modular inverse is taken.
            if(!(BigNum.Zero.CompareTo(r) < 0 &&
                    Q.CompareTo(r) > 0) ||
                    !(BigNum.Zero.CompareTo(s) < 0 &&
                    Q.CompareTo(s) > 0))
                    return false;

            BigNum hash = new BigNum(1, rgbHash);

            // Standard DSA check: w = s^-1 mod q, u1 = H w mod q, u2 = r w mod q, and the
            // signature holds when (g^u1 y^u2 mod p) mod q equals r.
            BigNum winv = s.ModInverse(Q);
            BigNum u1 = hash.Multiply(winv).Mod(Q);
            BigNum u2 = r.Multiply(winv).Mod(Q);
            BigNum v1 = G.ModPow(u1, Prime);
            BigNum v2 = Y.ModPow(u2, Prime);
            BigNum v = v1.Multiply(v2).Mod(Prime).Mod(Q);

            return v.Equals(r);
        }

		/// <summary>
        /// Always returns null.
        /// </summary>
        /// <value>always null reference (<b>Nothing</b> in VB.NET).</value>
        public override string KeyExchangeAlgorithm
        {
            get { return null; }
        }

		/// <summary>
        /// Always returns <c>http://www.w3.org/2000/09/xmldsig#dsa-sha1 </c>.
        /// </summary>
        /// <value>string that contains URI namespace of the signature algorithm.</value>
        public override string SignatureAlgorithm
        {
            get { return "http://www.w3.org/2000/09/xmldsig#dsa-sha1"; }
        }

	#region IDisposable

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        ~ManagedDsa()
        {
            Dispose(false);
        }

        /// <summary>
        /// Disposes the specified disposing.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected override void Dispose(bool disposing)
        {
        }
    #endregion

/// <summary>
/// Decides between DER and raw r||s by structure alone. It needs at least 6 bytes, a 0x30 tag at
/// byte 0, a 0x02 tag at byte 2, and a second 0x02 tag placed right after the r body whose length
/// is given at byte 3.
/// </summary>
private static bool IsDerSignature(byte[] signature)
{
    int index = 0;
    if (signature == null || signature.Length < 6)
        return false;
    if (signature[index++] != (byte)0x30)
        return false;
    // len of byte[] = totallen, totallen = data_length + 2 + 2
    if (index + (signature[index++] & 0xFF) > signature.Length)
        return false;
    if (signature[index++] != (byte)0x02)
        return false;
    int dataLength = (signature[index] & 0xFF);
    // Skips the r body and then steps onto the expected tag of s. For a 20-byte r the index goes
    // from 3 to 24.
    index+=dataLength;
    index++;

    if (index >= signature.Length)
        return false;
    if (signature[index++] != (byte)0x02)
        return false;
    dataLength = (signature[index] & 0xFF);
    // index now points at the length byte of s, so the last byte of s, at index + length, must
    // still be inside the array.
    if (index + dataLength >= signature.Length)
        return false;

    return true;
}

	private static BigNum Two = BigNum.ValueOf(2L);

	private static BigNum TwoPow160 = Two.Pow(160);
}

/// <summary>
/// Common base for ECC keys, whose parameters are exchanged as EccKeyParameters rather than the
/// framework parameter types.
/// </summary>
internal abstract class EccKeyBase : AsymmetricAlgorithm
{
        internal static char[] separators;

        public abstract EccKeyParameters ExportKeyParameters(bool includePrivateParameters);
        public abstract void ImportKeyParameters(EccKeyParameters parameters);
}

/// <summary>
/// Carries either form of ECC key. Weierstrass curves use PublicX, PublicY, PrivateKey and
/// CurveDefinition. Edwards curves use PublicKey and PrivateSeed. AlgorithmKind holds one of the
/// Kind values of CngEccKey.
/// </summary>
internal sealed class EccKeyParameters
{
   // Fields
   public int AlgorithmKind = 0;
   public byte[] PrivateKey = null;
   public byte[] PublicX = null;
   public byte[] PublicY = null;
   public EccCurve CurveDefinition = null;
   public byte[] PublicKey = null;
   public byte[] PrivateSeed = null;
}

/// <summary>
/// Provides Ed25519 and Ed448 key generation and validation.
/// </summary>
internal sealed class EdDsaKeyOps
{
        /// <summary>
        /// Exception messages shared by the EdDSA checks. The length checks below throw with
        /// BadKeyLengthMessage.
        /// </summary>
        public static string BadKeyLengthMessage = "Bad key parameter length";
        public static string BadPublicKeyLengthMessage = "Bad public key parameter length";
        public static string BadSecretKeyLengthMessage = "Bad secret key parameter length";
        public static string BadSignatureLengthMessage = "Bad signature parameter length";
        public static string BadMessageHashLengthMessage = "Bad message hash length";
        public static string BadContextLengthMessage = "Bad context parameter length";
        public static string InvalidSecretKeyMessage = "Invalid secret key";

        private static byte[] Dom2Prefix0 = { 0x53, 0x69, 0x67, 0x45, 0x64, 0x32, 0x35, 0x35,
                                0x31, 0x39, 0x20, 0x6E, 0x6F, 0x20, 0x45, 0x64,
                                0x32, 0x35, 0x35, 0x31, 0x39, 0x20, 0x63, 0x6F,
                                0x6C, 0x6C, 0x69, 0x73, 0x69, 0x6F, 0x6E, 0x73,
                                0x00 };
        private static byte[] Dom2Prefix1 = { 0x53, 0x69, 0x67, 0x45, 0x64, 0x32, 0x35, 0x35,
                                    0x31, 0x39, 0x20, 0x6E, 0x6F, 0x20, 0x45, 0x64,
                                    0x32, 0x35, 0x35, 0x31, 0x39, 0x20, 0x63, 0x6F,
                                    0x6C, 0x6C, 0x69, 0x73, 0x69, 0x6F, 0x6E, 0x73,
                                    0x01 };
        private static byte[] Dom4Prefix0 = { 0x53, 0x69, 0x67, 0x45, 0x64, 0x34, 0x34, 0x38,
                                    0x00 };
        private static byte[] Dom4Prefix1 = { 0x53, 0x69, 0x67, 0x45, 0x64, 0x34, 0x34, 0x38,
                                    0x01 };
        private static byte[] DerivePkLabel = { 0x64, 0x65, 0x72, 0x69, 0x76, 0x65, 0x70, 0x6b };
        private static byte[] SignonceLabel = { 0x73, 0x69, 0x67, 0x6e, 0x6f, 0x6e, 0x63, 0x65 };

        /// <summary>
        /// Ed25519 public key from a 32-byte seed: hash the seed with SHA-512, clamp the first half
        /// into a scalar, multiply the base point by it and encode the result. Both buffers must be
        /// exactly 32 bytes.
        /// </summary>
        public static void GenerateEd25519PublicKey(byte[] secretKey, byte[] publicKey)
        {
            if (secretKey.Length != 32 ||
                publicKey.Length != 32)
                throw new System.Security.Cryptography.CryptographicException(BadKeyLengthMessage);

            IntBlockQuad A = new IntBlockQuad();

            byte[] hashKey;
            System.Security.Cryptography.HashAlgorithm hash = CryptoFactory.CreateHash("SHA512");
            hashKey = hash.ComputeHash(secretKey, 0, secretKey.Length);
            // Clamping clears the low three bits of byte 0 and, in byte 31, clears the top bit and
            // sets the one below it. The scalar is then a multiple of 8 with a fixed highest bit.
            hashKey[0] = (byte)(hashKey[0] & 0xf8);
            hashKey[31] = (byte)((hashKey[31] & 0x3f) | 0x40);

            EdwardsMath.MultiplyBase25519(ref A, hashKey);
            EdwardsMath.Encode25519(publicKey, A);
        }

        /// <summary>
        /// Fills the caller's private buffer with fresh random bytes, then writes the matching
        /// public key into the caller's public buffer.
        /// </summary>
        public static void GenerateEd25519KeyPair(byte[] publicKey, byte[] privateKey)
        {
            if (publicKey.Length != 32 || privateKey.Length != 32)
                throw new System.Security.Cryptography.CryptographicException(BadKeyLengthMessage);

            System.Security.Cryptography.RandomNumberGenerator rand = CryptoFactory.CreateRandomGenerator("RNG");

            rand.GetBytes(privateKey);

            GenerateEd25519PublicKey(privateKey, publicKey);
        }

		/// <summary>
		/// Ed448 public key from a 57-byte seed. SHAKE256 is asked for 912 bits, which is 114
		/// bytes, and the first 57 bytes are clamped and read into the 14 words of T, which hold
		/// 448 bits, before the base-point multiply.
		/// </summary>
		public static void GenerateEd448PublicKey(byte[] secretKey, byte[] publicKey)
        {
            if (secretKey.Length != 57 ||
                publicKey.Length != 57)
                throw new System.Security.Cryptography.CryptographicException(BadKeyLengthMessage);

			UIntGroup A = new UIntGroup();

			uint[] T = new uint[14];

            byte[] hashKey;
            Shake256 digest = new Shake256();
			digest.SetOutputLength(912);
			hashKey = digest.ComputeHash(secretKey, 0, 57);
			// Clears the low two bits of byte 0 and sets the top bit of byte 55.
			hashKey[0] &= 0xfc;
			hashKey[55] |= 0x80;

            EdwardsMath.ReadScalar448(ref T, hashKey);
            EdwardsMath.MultiplyBase448(A, T);
            EdwardsMath.Encode448(publicKey, A);
        }

        /// <summary>
        /// Same flow as GenerateEd25519KeyPair, with 57-byte buffers and the Ed448 derivation.
        /// </summary>
        public static void GenerateEd448KeyPair(byte[] publicKey, byte[] privateKey)
        {
            if (publicKey.Length != 57 || privateKey.Length != 57)
                throw new System.Security.Cryptography.CryptographicException(BadKeyLengthMessage);

            System.Security.Cryptography.RandomNumberGenerator rand = CryptoFactory.CreateRandomGenerator("RNG");

            rand.GetBytes(privateKey);

            GenerateEd448PublicKey(privateKey, publicKey);
        }

        /// <summary>
        /// Passes when at least one key is present, each present key is 32 or 57 bytes, and both
        /// share a length when both are given. For example, a 32-byte private key with a 57-byte
        /// public key fails. Only when priv is true and both keys exist is the public key rebuilt
        /// from the private one and compared in constant time.
        /// </summary>
        public static bool IsValidKeyPair(byte[] publicKey, byte[] privateKey, bool priv)
        {
            bool valid = true;
            bool hasPublic = (publicKey != null && publicKey.Length > 0);
            bool hasPrivate = (privateKey != null && privateKey.Length > 0);
            byte[] derived;

            if (!hasPublic && !hasPrivate)
                valid = false;

            if (hasPublic)
                valid = valid && (publicKey.Length == 32 || publicKey.Length == 57);
            if (hasPrivate)
            {
                valid = valid && (privateKey.Length == 32 || privateKey.Length == 57);
                if (hasPublic)
                {
                    valid = valid && (privateKey.Length == publicKey.Length);
                }
            }
            if (valid && priv != false && hasPublic != false && hasPrivate != false)
            {
                if (publicKey.Length == 32)
                {
                    derived = new byte[32];
                    GenerateEd25519PublicKey(privateKey, derived);
                    valid = ConstantTimeComparer.ConstantTimeEquals(publicKey, derived);
                }
                else if (publicKey.Length == 57)
                {
                    derived = new byte[57];
                    GenerateEd448PublicKey(privateKey, derived);
                    valid = ConstantTimeComparer.ConstantTimeEquals(publicKey, derived);
                }
                else
                {
                    valid = false;
                }
            }

            return valid;
        }

        /// <summary>
        /// The curve is chosen by length alone: 32 bytes selects Ed25519, and any other length goes
        /// to the Ed448 path, which throws unless it is 57 bytes.
        /// </summary>
        public static byte[] DerivePublicKey(byte[] privateKey)
        {
            bool is25519 = (privateKey.Length == 32);

            byte[] publicKey;
            if (is25519)
            {
                publicKey = new byte[32];
                GenerateEd25519PublicKey(privateKey, publicKey);
            }
            else
            {
                publicKey = new byte[57];
                GenerateEd448PublicKey(privateKey, publicKey);
            }
            return publicKey;
        }
}

/// <summary>
/// ECC key created through the CNG key storage provider or in managed code, or an EdDSA key.
/// </summary>
internal sealed class CngEccKey : EccKeyBase
{

# region NCrypt imports

   [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
   private static extern uint NCryptOpenStorageProvider(
      out IntPtr phProvider,
      [MarshalAsAttribute(UnmanagedType.LPWStr)]
      string pszProviderName,
      int dwFlags);

   [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
   private static extern uint NCryptCreatePersistedKey(
      IntPtr hProvider,
      out IntPtr phKey,
      [MarshalAsAttribute(UnmanagedType.LPWStr)]
      string pszAlgId,
      [MarshalAsAttribute(UnmanagedType.LPWStr)]
      string pszKeyName,
      int dwLegacyKeySpec,
      int dwFlags);

   [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
   private static extern uint NCryptSetProperty(
      IntPtr hObject,
      [MarshalAsAttribute(UnmanagedType.LPWStr)]
      string pszProperty,
      byte[] pbInput,
      int cbInput,
      uint  dwFlags);

   [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
   private static extern uint NCryptFinalizeKey(
      IntPtr hKey,
      int dwFlags);

   [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
   private static extern uint NCryptExportKey(
      IntPtr hKey,
      IntPtr hExportKey,
      [MarshalAsAttribute(UnmanagedType.LPWStr)]
      string pszBlobType,
      IntPtr pParameterList,
      byte[] pbOutput,
      int cbOutput,
      out int pcbResult,
      int dwFlags);

   [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
   private static extern uint NCryptFreeObject(
      IntPtr hObject);

#endregion

   // Private member variables
   private int m_curve;
   /// <summary>
   /// Chooses where ExportKeyParameters creates a missing Weierstrass key pair: through CNG when
   /// true, or in managed code when false.
   /// </summary>
   private bool m_exportable;
   /// <summary>
   /// Weierstrass key material: m_d is the private scalar and m_publicX and m_publicY are the
   /// public point. The m_ed fields hold the Edwards seed and public key instead, and m_curve
   /// decides which group is used.
   /// </summary>
   private byte[] m_d = null;
   private byte[] m_publicX = null;
   private byte[] m_publicY = null;
   private EccCurve m_domainParameters = null;
   private bool m_fFinalized = true;
   private bool m_privateKey = false;
   private bool m_fSeedSet = false;
   private int m_seedLength = 0;
   private int m_cspProviderType = 0;
   private int m_reserved = 0;
   private PaddingMode m_paddingMode = PaddingMode.PKCS7;
   private int m_flags = 0;
   private bool m_fPublicOnly = false;
   private bool m_fSeedVerifierSet = false;
   private int m_representation = 0;
   private byte[] m_edSecretKey = null;
   private byte[] m_edPublicKey = null;
   private bool m_fEdFinalized = false;
   private byte[] m_publicKeyBlob = EmptyBlob;

   /// <summary>
   /// m_curve starts as 0, which equals KindP256.
   /// </summary>
   public CngEccKey()
   {
      m_curve = 0;
      m_exportable = true;
   }

   public void SetExportable(bool exportable)
   {
      m_exportable = exportable;
   }

   /// <summary>
   /// Edwards kinds go to ExportEdKeyParameters. For the other kinds a missing public point
   /// triggers generation of a new pair, so exporting from a fresh instance yields a new P-256 key.
   /// </summary>
   public override EccKeyParameters ExportKeyParameters(bool includePrivateParameters)
   {
      if (m_curve == KindEd25519 || m_curve == KindEd448)
      {
         return ExportEdKeyParameters(includePrivateParameters);
      }

      // if we don't have a public key, then we need to create one
      if (m_publicX == null)
      {
         if (m_exportable)
         {
            // create the key pair through CNG
            CreateCngKeyPair();
         }
         else
         {
            // generate the key pair in managed code
            EccKeyParameters p = new EccKeyParameters();
            // GenerateManagedKeyPair fills the curve definition in p when none is given, so the
            // definition it used is kept in m_domainParameters.
            p.AlgorithmKind = m_curve;
            GenerateManagedKeyPair(p);

            m_publicX = p.PublicX;
            m_publicY = p.PublicY;
            m_d = p.PrivateKey;
            m_domainParameters = p.CurveDefinition;
         }
      }

      EccKeyParameters ecparams = new EccKeyParameters();
      ecparams.AlgorithmKind = m_curve;
      ecparams.PublicX = m_publicX;
      ecparams.PublicY = m_publicY;

      // only include the private key if we were asked to
      if (includePrivateParameters)
      {
         ecparams.PrivateKey = m_d;
      }

      return ecparams;
   }

   /// <summary>
   /// For Weierstrass curves both coordinates are required and must not be zero by LowInt32. Every
   /// array is copied, so later changes to the caller's arrays do not affect this key.
   /// </summary>
   public override void ImportKeyParameters(EccKeyParameters parameters)
   {
      // parameters are for an edwards curve
      if (parameters.AlgorithmKind == KindEd25519 || parameters.AlgorithmKind == KindEd448)
      {
         ImportEdKeyParameters(parameters);
         return;
      }

      // verify the parameters
      bool ok = (parameters.PublicX != null && new BigNum(1, parameters.PublicX).LowInt32() != 0 &&
                 parameters.PublicY != null && new BigNum(1, parameters.PublicY).LowInt32() != 0);
      if (!ok)
      {
         throw new System.Security.Cryptography.CryptographicException("Specified ECC parameters are invalid.");
      }

      // copy the parameters
      m_publicX = new byte[parameters.PublicX.Length];
      Buffer.BlockCopy(parameters.PublicX, 0, m_publicX, 0, m_publicX.Length);
      m_publicY = new byte[parameters.PublicY.Length];
      Buffer.BlockCopy(parameters.PublicY, 0, m_publicY, 0, m_publicY.Length);
      // Cleared first so that a public-only import drops any earlier private scalar.
      m_d = null;
      if (parameters.PrivateKey != null)
      {
         m_d = new byte[parameters.PrivateKey.Length];
         Buffer.BlockCopy(parameters.PrivateKey, 0, m_d, 0, m_d.Length);
      }

      // set the curve
      m_curve = parameters.AlgorithmKind;
      m_domainParameters = parameters.CurveDefinition;
   }

   /// <summary>
   /// Only valid for Edwards kinds. It derives a missing public key from the seed, or generates a
   /// whole new pair of the length that matches the curve when neither key is present.
   /// </summary>
   public EccKeyParameters ExportEdKeyParameters(bool includePrivateParameters)
   {
      // verify that we are an edwards curve
      if (m_curve != KindEd25519 && m_curve != KindEd448)
         throw new System.Security.Cryptography.CryptographicException("Invalid Curve.");

      bool ed25 = (m_curve == KindEd25519);

      // if we don't have the public key, then create it
      if (m_edPublicKey == null && m_edSecretKey != null)
      {
            // set the public key
            m_edPublicKey = EdDsaKeyOps.DerivePublicKey(m_edSecretKey);
      }
      else if (m_edPublicKey == null && m_edSecretKey == null)
      {
         if (ed25)
         {
            m_edPublicKey = new byte[32];
            m_edSecretKey = new byte[32];
            EdDsaKeyOps.GenerateEd25519KeyPair(m_edPublicKey, m_edSecretKey);
         }
         else
         {
            m_edPublicKey = new byte[57];
            m_edSecretKey = new byte[57];
            EdDsaKeyOps.GenerateEd448KeyPair(m_edPublicKey, m_edSecretKey);
         }
      }

      EccKeyParameters ecparams = new EccKeyParameters();
      ecparams.AlgorithmKind = m_curve;
      ecparams.PublicKey = m_edPublicKey;

      // only include the private key if we were asked to
      if (includePrivateParameters)
      {
         ecparams.PrivateSeed = m_edSecretKey;
      }

      return ecparams;
   }

   /// <summary>
   /// The pair must pass IsValidKeyPair with the derivation check on. The arrays are stored by
   /// reference, and the curve kind is set from the public key length, 32 for Ed25519 and 57
   /// otherwise.
   /// </summary>
   public void ImportEdKeyParameters(EccKeyParameters parameters)
   {
      // test for validity
      bool ok = EdDsaKeyOps.IsValidKeyPair(parameters.PublicKey, parameters.PrivateSeed, true);
      if (!ok)
      {
         throw new System.Security.Cryptography.CryptographicException("Specified EdDSA parameters are invalid.");
      }

      // set the secret/public keys
      m_edSecretKey = parameters.PrivateSeed;
      m_edPublicKey = parameters.PublicKey;
      if (m_edSecretKey != null && m_edPublicKey == null)
      {
		 // derive the public key
         m_edPublicKey = EdDsaKeyOps.DerivePublicKey(m_edSecretKey);
      }
      m_curve = (m_edPublicKey.Length == 32) ? KindEd25519 : KindEd448;
   }

/// <summary>
/// Imports a CNG ECC key blob.
/// </summary>
/// <param name="blob">An ECCKEY blob.</param>
   public void ImportCngBlob(byte[] blob)
   {
      // The 8-byte header is followed by X and Y, plus d for a private blob. An even value in
      // header byte 3 marks a private blob. For example, a 104-byte private blob gives (104 - 8) /
      // 3 = 32-byte fields.
      bool isPrivate = ((blob[3] % 2) == 0);
      int parts = (isPrivate) ? 3 : 2;
      int keyLength = ((blob.Length - 8) / parts);
      int i;

      // sanity check the blob
      if (keyLength < 32)
      {
		 throw new EngineException("Invalid CNGKey");
      }

      m_publicX = new byte[keyLength];
      m_publicY = new byte[keyLength];

      i = 8;
      Buffer.BlockCopy(blob, i, m_publicX, 0, m_publicX.Length);
      i += keyLength;
      Buffer.BlockCopy(blob, i, m_publicY, 0, m_publicY.Length);
      m_d = null;
      if (isPrivate)
      {
         m_d = new byte[keyLength];
         i += keyLength;
         Buffer.BlockCopy(blob, i, m_d, 0, m_d.Length);
      }
   }

   /// <summary>
   /// Maps the NIST kinds to CNG algorithm names. Other kinds yield an empty name, which
   /// NCryptCreatePersistedKey then receives.
   /// </summary>
   string GetAlgorithmName()
   {
      if (m_curve == KindP256)
      {
         return AlgP256;
      }
      else if (m_curve == KindP384)
      {
         return AlgP384;
      }
      else if (m_curve == KindP521)
      {
         return AlgP521;
      }

      return "";
   }

   /// <summary>
   /// Opens the provider only when the handle is still zero, so a handle that is already open is
   /// reused.
   /// </summary>
   void OpenProvider(ref IntPtr providerHandle)
   {
      // get a provider handle
      if (providerHandle.Equals(System.IntPtr.Zero))
      {
         uint status = NCryptOpenStorageProvider(out providerHandle, StorageProviderName, 0);
         if (status != SUCCESS)
         {
            this.CheckStatus(status);
         }
      }
   }

   #region Verify status

   /// <summary>
   /// Returns on success and throws EngineException otherwise, with a fixed message for the known
   /// codes. Unknown codes are shown in lowercase hex, so 0x8009000F becomes "Inner Error:
   /// 0x8009000f".
   /// </summary>
   void CheckStatus(uint status)
   {
      // success, no need to throw
      if (status == SUCCESS)
      {
         return;
      }
      // check for invalid handle
      else if (status == NTE_INVALID_HANDLE)
      {
         throw new EngineException("Inner Error: The supplied handle is invalid.");
      }
      // check for invalid length
      else if (status == NTE_BUFFER_TOO_SMALL ||
               status == NTE_NOT_SUPPORTED)
      {
         throw new EngineException("Inner Error: The buffer supplied to a function was too small.");
      }
      // check for a general invalid parameter
      else if (status == NTE_INVALID_PARAMETER)
      {
         throw new EngineException("Inner Error: The parameter is incorrect.");
      }

      // something we have not implemented through CNG
      throw new EngineException("Inner Error: 0x" + Convert.ToString((long)status, 16));
   }

   #endregion

   /// <summary>
   /// Creates the pair inside the software key storage provider, then exports it as a private blob
   /// and parses that blob into the fields. The finally block frees both handles even when
   /// CheckStatus throws partway through.
   /// </summary>
   void CreateCngKeyPair()
   {
      uint status = 0;
      IntPtr providerHandle = System.IntPtr.Zero;
      IntPtr keyPairHandle = System.IntPtr.Zero;

      try
      {
         // open a handle to the CNG storage provider
         OpenProvider(ref providerHandle);

         // create an empty key with the given algorithm, we will be the only owner
         status = NCryptCreatePersistedKey(providerHandle, out keyPairHandle, GetAlgorithmName(), null, 0, 0);
         if (status != SUCCESS)
         {
            this.CheckStatus(status);
         }

         // set the export policy on the key
         byte[] exportPolicy = System.BitConverter.GetBytes(AllowExportFlag);
         status = NCryptSetProperty(keyPairHandle,
            NCRYPT_EXPORT_POLICY_PROPERTY,
            exportPolicy,
            exportPolicy.Length,
            NCRYPT_PERSIST_FLAG);
         if (status != SUCCESS)
         {
            this.CheckStatus(status);
         }

         // finalize the keypair
         status = NCryptFinalizeKey(keyPairHandle, 0);
         if (status != SUCCESS)
         {
            this.CheckStatus(status);
            return;
         }

         // export the key
         int expectedLength = 0;
         // Called first with a null buffer to learn the blob size, then again with a buffer of
         // that size.
         status = NCryptExportKey(keyPairHandle, IntPtr.Zero, ECCPRIVATEBLOB,
            IntPtr.Zero, null, 0, out expectedLength, 0);
         if (status != SUCCESS)
         {
            this.CheckStatus(status);
         }

         // call again
         byte[] key = new byte[expectedLength];
         status = NCryptExportKey(keyPairHandle, IntPtr.Zero, ECCPRIVATEBLOB,
            IntPtr.Zero, key, key.Length, out expectedLength, 0);

         if (status != SUCCESS)
         {
            this.CheckStatus(status);
         }

         // import the blob
         ImportCngBlob(key);
         return;
      }
      finally
      {
         ReleaseHandle(ref providerHandle);
         ReleaseHandle(ref keyPairHandle);
      }
   }

   /// <summary>
   /// Zeroing the handle after freeing it makes a second release of the same variable do nothing.
   /// </summary>
   void ReleaseHandle(ref IntPtr obj)
   {
      if (obj != IntPtr.Zero)
      {
         NCryptFreeObject(obj);
         obj = IntPtr.Zero;
      }
   }

   #region Not Implemented

   public override void FromXmlString(string xmlString)
   {
   }

   public override string ToXmlString(bool includePrivateParameters)
   {
      return "";
   }

   public override string SignatureAlgorithm
   {
      get
      {
         return "ECDsa";
      }
   }

   public override string KeyExchangeAlgorithm
   {
      get
      {
         return null;
      }
   }

   #region IDisposable

   ~CngEccKey()
   {
   }

   protected override void Dispose(bool disposing)
   {
      return;
   }
   #endregion
   #endregion

 /// <summary>
 /// Makes a Weierstrass key pair in managed code. It draws a random scalar k, reduces it mod the
 /// order n and retries on zero, so k lies in 1..n-1. The public point is k times the base point,
 /// computed over a prime or binary field depending on the curve.
 /// </summary>
 static void GenerateManagedKeyPair(EccKeyParameters ecparams)
   {
      // in the case of the CNG provider, some domain parameters
      // are not exposed so let's use the default for the curve
      if (ecparams.CurveDefinition == null)
      {
         ecparams.CurveDefinition = new EccCurve();
      }
      EccCurve curve = ecparams.CurveDefinition;

      // validate or set the curve
      if (curve.GetKind() != ecparams.AlgorithmKind)
      {
         // The curve definition is switched to the requested kind when they differ, so
         // AlgorithmKind takes precedence over any definition supplied.
         curve.SetKind(ecparams.AlgorithmKind);
      }

      BigNumber x = new BigNumber();
      BigNumber y = new BigNumber();
      BigNumber a = new BigNumber();
      BigNumber b = new BigNumber();
      BigNumber order = new BigNumber();
      BigNumber field = new BigNumber();
      BigNumber k = new BigNumber();
      BigNumber publicX = new BigNumber();
      BigNumber publicY = new BigNumber();
      BigNumber t = new BigNumber();

      BigNumber.ImportBytesRange(curve.Field, 0, curve.Field.Length, field);
      BigNumber.ImportBytesRange(curve.Order, 0, curve.Order.Length, order);
      EccCurve.ToFieldElement(curve.BaseX, field, ref x);
      EccCurve.ToFieldElement(curve.BaseY, field, ref y);
      EccCurve.ToFieldElement(curve.A, field, ref a);
      EccCurve.ToFieldElement(curve.B, field, ref b);

      do
      {
         // generate a random number between 1 and n - 1
         BigNumber.FillRandom(t, order.WordCount);
         BigNumber.Remainder(t, order, ref k);
      }
      while (BigNumber.IsZero(k));

      // get the field type (prime or binary)
      int size = (EccCurve.BitLength(curve.Order) + 7) >> 3;
      int eccsize;

      if (curve.FieldType == PrimeFieldType)
      {
         // On a prime field the coordinates are padded to the byte length of the field modulus.
         // The binary branch uses one bit less in the same rounding.
         eccsize = ((EccCurve.BitLength(curve.Field) + 7) >> 3);
         CurvePointMath.MultiplyFp(x, y, field, a, k, curve.Cofactor, ref publicX, ref publicY);
      }
      else if (curve.FieldType == BinaryFieldType)
      {
         eccsize = (((EccCurve.BitLength(curve.Field) + 7) - 1) >> 3);
         CurvePointMath.MultiplyF2m(x, y, a, b, field, k, curve.Cofactor, ref publicX, ref publicY);
      }
      else
      {
         throw new System.Security.Cryptography.CryptographicException("Unsupported field");
      }

      // set the private key
      ecparams.PrivateKey = CurvePointMath.ToBytes(k, size);

      // set the public point x coordinate
      ecparams.PublicX = CurvePointMath.ToBytes(publicX, eccsize);

      // set the public point y coordinate
      ecparams.PublicY = CurvePointMath.ToBytes(publicY, eccsize);
   }

   #region CNG Definitions

    public static String EcPublicKeyOid = "1.2.840.10045.2.1";
    public static String P256Oid = "1.2.840.10045.3.1.7";
    public static String P384Oid = "1.3.132.0.34";
    public static String P521Oid = "1.3.132.0.35";
    public static String CurveEd25519Oid = "1.3.6.1.4.1.11591.15.1";
    public static String CurveX25519Oid = "1.3.6.1.4.1.11591.15.2";
    public static String KdfHash = "HASH";
    public static String KdfHmac = "HMAC";
    public static String KdfTlsPrf = "TLS_PRF";
    public static String KdfSp800Concat = "SP800_56A_CONCAT";
    /// <summary>
    /// Curve kind codes stored in m_curve and EccKeyParameters.AlgorithmKind. Ed25519 and Ed448
    /// take the Edwards code paths, and the first three map to CNG algorithm names.
    /// </summary>
    public static int KindP256 = 0;
    public static int KindP384 = 1;
    public static int KindP521 = 2;
    public static int KindEd25519 = 3;
    public static int KindEd448 = 4;
    public static int KindReserved5 = 5;
    public static int KindReserved8 = 8;
    public static int KindReserved9 = 9;
    public static int KindReserved10 = 10;
    public static int KindReserved11 = 11;
    public static int KindReserved12 = 12;

    private static string AlgP256 = "ECDSA_P256";
    private static string AlgP384 = "ECDSA_P384";
    private static string AlgP521 = "ECDSA_P521";
    private static string StorageProviderName = "Microsoft Software Key Storage Provider";
    private static int AllowExportFlag = 2;
    private static byte[] EmptyBlob = new byte[0];

    /// <summary>
    /// CNG status codes handled by CheckStatus. Any other non-zero status ends up in its generic
    /// hex message.
    /// </summary>
    private const uint SUCCESS = 0;
    private const uint NTE_INVALID_HANDLE = 0x80090026;
    private const uint NTE_INVALID_PARAMETER = 0x80090027;
    private const uint NTE_BUFFER_TOO_SMALL = 0x80090028;
    private const uint NTE_NOT_SUPPORTED = 0x80090029;
    private const uint NCRYPT_PERSIST_FLAG = 0x80000000;
    private const string NCRYPT_EXPORT_POLICY_PROPERTY = "Export Policy";
    private const string ECCPRIVATEBLOB = "ECCPRIVATEBLOB";
    /// <summary>
    /// Field type codes compared with EccCurve.FieldType. Any other value makes
    /// GenerateManagedKeyPair throw.
    /// </summary>
    private const int PrimeFieldType = 24577;
    private const int BinaryFieldType = 24578;

   #endregion
}
}
