/*
 * Implements ElGamal encryption over a prime modulus with BigNum arithmetic, producing a two-part
 * ciphertext. Keys come either from ImportParameters or from GenerateKeyPair, which the first
 * ExportParameters call runs when no generator is set yet. Encrypt and Decrypt throw until a
 * generator exists, and Decrypt also needs a private key. EncryptBlock pads the message into a
 * block of modulus size before the modular exponentiations, and DecryptBlock reverses the
 * arithmetic and strips that padding. SecureRandom adapts RandomNumberGenerator to System.Random
 * for the key-generation BigNum constructors.
 */
using System;


using System.IO;

using System.Text;



using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class ElGamalAlgorithm : nsoftware.IPWorksBLE.Cryptography.ElGamalBase {
		public ElGamalAlgorithm() : this(false)
		{
		}

		BigNum prime = null;
		BigNum generator = null;
		BigNum publicKey = null;
		BigNum privateKey = null;
		bool strictKeySize = false;

		/// <summary>
		/// With strict set, ImportParameters passes the modulus bit length to
		/// CryptoFactory.IsValidKeySize against LegalKeySizesValue (512 to 4096 in steps of 64).
		/// Without it, KeySize simply follows the imported modulus. The default of 1024 bits is
		/// what GenerateKeyPair uses.
		/// </summary>
		public ElGamalAlgorithm(bool strict) : base()
		{
			this.strictKeySize = strict;
			this.LegalKeySizesValue = new KeySizes[] {new KeySizes(512, 4096, 64)};
			this.KeySizeValue = 1024;
		}

		public override byte[] Decrypt(byte[][] data)
		{
			return this.DecryptBlock(data);
		}

		public override byte[][] Encrypt(byte[] data)
		{
			return this.EncryptBlock(data);
		}

		/// <summary>
		/// Keys are generated on demand here with a full-size exponent, so exporting from a fresh
		/// instance creates a key pair. The private part is added only when includePrivate is true.
		/// </summary>
		public override nsoftware.IPWorksBLE.Cryptography.ElGamalParameters ExportParameters(bool includePrivate)
		{
			if (this.generator == null) {
				this.GenerateKeyPair(true);
			}
			nsoftware.IPWorksBLE.Cryptography.ElGamalParameters parameters = new nsoftware.IPWorksBLE.Cryptography.ElGamalParameters();
			parameters.Prime = nsoftware.IPWorksBLE.Cryptography.CryptoFactory.ToUnsignedBytes(this.prime);
			parameters.Generator = nsoftware.IPWorksBLE.Cryptography.CryptoFactory.ToUnsignedBytes(this.generator);
			parameters.PublicKey = nsoftware.IPWorksBLE.Cryptography.CryptoFactory.ToUnsignedBytes(this.publicKey);
			if (includePrivate) {
				parameters.PrivateKey = nsoftware.IPWorksBLE.Cryptography.CryptoFactory.ToUnsignedBytes(this.privateKey);
			}
			return parameters;
		}

		public override void ImportParameters(nsoftware.IPWorksBLE.Cryptography.ElGamalParameters parameters)
		{
			BigNum modulus = null;
			// Rejects a missing prime, generator or public key, and also a prime whose low 32-bit
			// word is zero. The prime is parsed once here so that its bit length can be checked
			// next.
			if (parameters.Prime == null || (((modulus = new BigNum(1, parameters.Prime)).LowInt32() == 0) || (parameters.Generator == null || parameters.PublicKey == null))) {
				throw new System.Security.Cryptography.CryptographicException("Specified ElGamal parameters are invalid.");
			}
			if (this.strictKeySize && !nsoftware.IPWorksBLE.Cryptography.CryptoFactory.IsValidKeySize(this.LegalKeySizesValue, modulus.BitLength())) {
				nsoftware.IPWorksBLE.Cryptography.CryptoFactory.ThrowInvalidKeySize(this.LegalKeySizesValue);
			}
			this.KeySizeValue = modulus.BitLength();
			this.prime = modulus;
			this.generator = new BigNum(1, parameters.Generator);
			if (parameters.PublicKey != null) {
				this.publicKey = new BigNum(1, parameters.PublicKey);
			}
			// The old private key is cleared first. Importing public-only parameters therefore
			// leaves an instance that can encrypt, and Decrypt then throws.
			this.privateKey = null;
			if (parameters.PrivateKey != null) {
				this.privateKey = new BigNum(1, parameters.PrivateKey);
			}
		}

		public override string KeyExchangeAlgorithm {
			get {
				return null;
			}
		}

		public override string SignatureAlgorithm {
			get {
				return "http://www.w3.org/2000/09/xmldsig#elgamal";
			}
		}

		~ElGamalAlgorithm()
		{
			Dispose(false);
		}

		/// <summary>
		/// The override does no work, so the finalizer above has nothing to release.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
		}

		/// <summary>
		/// data[0] is the first ciphertext part (g^k mod p) and data[1] is the second (m·y^k mod
		/// p), as EncryptBlock returns them.
		/// </summary>
		private byte[] DecryptBlock(byte[][] data)
		{
			if (data == null) {
				throw new System.ArgumentNullException("rgb");
			}
			if (data.Length != 2) {
				throw new System.Security.Cryptography.CryptographicException("Invlid ElGamal data.");
			}
			if (this.generator == null) {
				throw new System.Security.Cryptography.CryptographicException("ElGamal parameters not set.");
			}
			if (this.privateKey == null) {
				throw new System.Security.Cryptography.CryptographicException("Cannot decrypt without a private key.");
			}
			// This is the modulus size in bytes, rounded up: a 1024-bit prime gives 128 and a
			// 1025-bit prime gives 129.
			int length = (this.prime.BitLength() + 7) / 8;
			BigNum first = new BigNum(1, data[0]);
			BigNum second = new BigNum(1, data[1]);
			// Raising the first part to p-1-x is the same as dividing by its x-th power modulo p.
			// Multiplying by the second part therefore recovers the padded block without a
			// separate modular inverse.
			BigNum result = first.ModPow(this.prime.Subtract(BigNum.One).Subtract(this.privateKey), this.prime);
			result = result.Multiply(second).Mod(this.prime);
			byte[] padded = result.ToByteArray();
			if (padded.Length > length) {
				throw new System.Security.Cryptography.CryptographicException("Invalid cipher text length.");
			}
			// The recovered block must start with a byte no greater than 2. A larger value means
			// the ciphertext does not match this key pair.
			if (padded[0] > 2) {
				string message = "Invalid cipher text. The data may not have been encrypted with the public key corresponding to the specified private key data.";
				throw new System.Security.Cryptography.CryptographicException(message);
			}
			// Scans from index 1 for the first zero byte, which separates the filler from the
			// message. index stops at that zero or at the array end.
			int index = 1;
			while (index < padded.Length && padded[index] != 0) {
				index++;
			}
			// Bytes 1 through 8 must all be nonzero filler, so the delimiter has to sit at index 9
			// or later.
			if (index < 9) {
				throw new System.Security.Cryptography.CryptographicException("Inadequate amount of padding in encrypted message.");
			}
			if (index == padded.Length) {
				throw new System.Security.Cryptography.CryptographicException("No delimiter between padding and encrypted data found.");
			}
			// Everything after the delimiter is the message. A delimiter in the last byte yields
			// an empty array.
			byte[] plain = new byte[padded.Length - index - 1];
			System.Array.Copy(padded, index + 1, plain, 0, plain.Length);
			return plain;
		}

		/// <summary>
		/// Builds a block of modulus size with byte 0 zero, byte 1 set to 2, nonzero random filler,
		/// one zero delimiter and the message at the end. It returns g^k mod p and m·y^k mod p as
		/// the two parts.
		/// </summary>
		public byte[][] EncryptBlock(byte[] data)
		{
			if (data == null) {
				throw new System.ArgumentNullException("rgb");
			}
			if (this.generator == null) {
				throw new System.Security.Cryptography.CryptographicException("ElGamal parameters not set.");
			}
			int length = (this.prime.BitLength() + 7) / 8;
			// Eleven bytes are reserved for the two header bytes, the delimiter and at least eight
			// filler bytes. With a 128-byte modulus, at most 117 message bytes fit.
			if (data.Length > (length - 11)) {
				throw new System.Security.Cryptography.CryptographicException("Message too long.");
			}
			byte[] padded = new byte[length];
			padded[1] = 0x02;
			nsoftware.IPWorksBLE.Cryptography.CryptoFactory.FillRandomRange(padded, 2, length - data.Length - 3);
			// Zero filler bytes become 1 so that the first zero after byte 1 is the delimiter.
			// Example with length 128 and a 10-byte message: filler covers indices 2 to 116, index
			// 117 stays zero, and the message fills 118 to 127.
			for (int index = 2; index < length - data.Length - 1; index++) {
				if (padded[index] == 0) {
					padded[index] = 0x01;
				}
			}
			System.Array.Copy(data, 0, padded, length - data.Length, data.Length);
			BigNum message = new BigNum(1, padded);
			// The random ephemeral exponent is compared with p-1 and redrawn once if it is larger.
			BigNum ephemeral = new BigNum(1, nsoftware.IPWorksBLE.Cryptography.CryptoFactory.GenerateRandomBytes(this.KeySizeValue - 1));
			if (ephemeral.CompareTo(this.prime.Subtract(BigNum.One)) > 0) {
				ephemeral = new BigNum(1, nsoftware.IPWorksBLE.Cryptography.CryptoFactory.GenerateRandomBytes(this.KeySizeValue - 1));
			}
			byte[][] result = new byte[2][];
			result[0] = this.generator.ModPow(ephemeral, this.prime).ToByteArray();
			BigNum shared = this.publicKey.ModPow(ephemeral, this.prime);
			result[1] = message.Multiply(shared).Mod(this.prime).ToByteArray();
			return result;
		}

		/// <summary>
		/// Draws the prime and a helper exponent from SecureRandom. With fullExponent true, the
		/// exponent gets KeySize-1 bits; otherwise GetExponentBits chooses a smaller size.
		/// </summary>
		private void GenerateKeyPair(bool fullExponent)
		{
			System.Random random = new SecureRandom();
			int exponentBits = this.KeySizeValue - 1;
			if (!fullExponent) {
				exponentBits = this.GetExponentBits(this.KeySizeValue);
			}
			BigNum exponent = new BigNum(exponentBits, 100, random);
			this.prime = new BigNum(this.KeySizeValue, 100, random);
			BigNum squareCheck = null;
			BigNum orderCheck = null;
			// Generator candidates of half the key size are drawn until neither test power has a
			// low 32-bit word equal to 1.
			do {
				this.generator = new BigNum((this.KeySizeValue / 2), random);
				squareCheck = this.generator.ModPow(new BigNum(2, random), this.prime);
				orderCheck = this.generator.ModPow(exponent, this.prime);
			} while ((squareCheck.LowInt32() == 1 || orderCheck.LowInt32() == 1));
			// Redraws until privateKey < p-1, which keeps the exponent p-1-x used in DecryptBlock
			// positive.
			do {
				this.privateKey = new BigNum(this.KeySizeValue, random);
			} while (this.privateKey.CompareTo(this.prime.Subtract(BigNum.One)) >= 0);
			this.publicKey = this.generator.ModPow(this.privateKey, this.prime);
		}

		/// <summary>
		/// Returns the value of the first band whose upper bound is at least keySize: 1024 gives
		/// 165 and 2048 gives 225. Sizes above 5120 fall to keySize/8 + 200, so 6144 gives 968.
		/// </summary>
		private int GetExponentBits(int keySize)
		{
			if (keySize <= 512) {
				return 119;
			}
			else if (keySize <= 768) {
				return 145;
			}
			else if (keySize <= 1024) {
				return 165;
			}
			else if (keySize <= 1280) {
				return 183;
			}
			else if (keySize <= 1536) {
				return 198;
			}
			else if (keySize <= 1792) {
				return 212;
			}
			else if (keySize <= 2048) {
				return 225;
			}
			else if (keySize <= 2304) {
				return 237;
			}
			else if (keySize <= 2560) {
				return 249;
			}
			else if (keySize <= 2816) {
				return 249;
			}
			else if (keySize <= 3072) {
				return 259;
			}
			else if (keySize <= 3328) {
				return 269;
			}
			else if (keySize <= 3584) {
				return 279;
			}
			else if (keySize <= 3840) {
				return 288;
			}
			else if (keySize <= 4096) {
				return 296;
			}
			else if (keySize <= 4352) {
				return 305;
			}
			else if (keySize <= 4608) {
				return 313;
			}
			else if (keySize <= 4864) {
				return 320;
			}
			else if (keySize <= 5120) {
				return 328;
			}
			else if (keySize <= 2560) {
				return 335;
			}
			else {
				return (keySize / 8 + 200);
			}
		}

		/// <summary>
		/// Lets BigNum constructors that take a System.Random draw their bits from
		/// RandomNumberGenerator.
		/// </summary>
		private sealed class SecureRandom : System.Random {
			private readonly RandomNumberGenerator generator = RandomNumberGenerator.Create();

			protected override double Sample()
			{
				byte[] bytes = new byte[8];
				this.generator.GetBytes(bytes);
				// Keeps the top 53 bits of a random 64-bit value and divides by 2^53, giving a
				// double in [0, 1) where every value is exactly representable.
				return (System.BitConverter.ToUInt64(bytes, 0) >> 11) / (double)(1UL << 53);
			}

			public override int Next()
			{
				// Scales Sample to the range 0 through int.MaxValue - 1.
				return (int)(this.Sample() * int.MaxValue);
			}

			public override int Next(int minValue, int maxValue)
			{
				// The span is computed as a long, so a span wider than int, such as int.MinValue
				// to int.MaxValue, does not overflow.
				return (int)(minValue + (long)(this.Sample() * ((long)maxValue - minValue)));
			}

			public override void NextBytes(byte[] buffer)
			{
				this.generator.GetBytes(buffer);
			}
		}
	}
}
