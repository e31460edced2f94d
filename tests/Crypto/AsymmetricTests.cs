/*
 * These tests check the library's asymmetric algorithms against fixed vectors or against
 * independent math. EdDSA keys are compared with known public keys. The P-256 public point is
 * checked against BouncyCastle. DSA domain parameters are checked with BigInteger arithmetic. DSA,
 * ElGamal and RSA are round-tripped through sign and verify or encrypt and decrypt.
 */
using System;
using System.Linq;
using System.Numerics;
using System.Security.Cryptography;
using System.Text;
using nsoftware.IPWorksBLE.Cryptography;
using Xunit;

namespace Tests.Crypto
{
	public class AsymmetricTests
	{
		private static byte[] Unhex(string hex)
		{
			return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
		}

		/// <summary>
		/// The bytes are reversed to little-endian and a zero byte is appended, so the value is
		/// always read as positive. For example {0x80} gives 128 rather than -128.
		/// </summary>
		private static BigInteger Unsigned(byte[] bigEndian)
		{
			return new BigInteger(bigEndian.Reverse().Concat(new byte[] { 0 }).ToArray());
		}

		/// <summary>
		/// kind 3 is used for the Ed25519 test and kind 4 for Ed448. Exporting with true returns
		/// the parameters including the derived public key.
		/// </summary>
		private static EccKeyParameters ImportEd(int kind, byte[] secret)
		{
			EccKeyBase key = (EccKeyBase)AlgorithmProviderBase.GetProvider().CreateAsymmetricAlgorithm("eddsa");
			key.ImportKeyParameters(new EccKeyParameters { AlgorithmKind = kind, PrivateSeed = secret });
			return key.ExportKeyParameters(true);
		}

		[Fact]
		public void Ed25519PublicKeyOfRfc8032FirstVector()
		{
			byte[] secret = Unhex("9d68b2611d09c6f951f6cec145ff2f35cd9047342d34e1508eb9f3485dc22c1f");
			byte[] expected = Unhex("d75a980182b10ab7d54bfed3c964073a0ee172f3daa62325af021a68f707511a");

			Assert.Equal(expected, EdDsaKeyOps.DerivePublicKey(secret));
			Assert.Equal(expected, ImportEd(3, secret).PublicKey);
			Assert.True(EdDsaKeyOps.IsValidKeyPair(expected, secret, true));
			// Flipping one bit of the public key must make the pair invalid.
			expected[0] ^= 1;
			Assert.False(EdDsaKeyOps.IsValidKeyPair(expected, secret, true));
		}

		[Fact]
		public void Ed448PublicKeyThroughShake256AndTables()
		{
			// The Ed448 seed is 57 bytes, here the values 0 to 56.
			byte[] secret = Enumerable.Range(0, 57).Select(i => (byte)i).ToArray();
			byte[] expected = Unhex("18d0a70e42a742dfb561279893385061d7b4dad8f6feed4791eaab66b2f4a4f02fc09462a8bfb1842d0bac60e8a1b3e55ba2407f33226f3800");

			EccKeyParameters parameters = ImportEd(4, secret);

			Assert.Equal(4, parameters.AlgorithmKind);
			Assert.Equal(expected, parameters.PublicKey);
		}

		[Fact]
		public void ManagedP256KeyPairHasPublicPointOfPrivateScalar()
		{
			EccKeyParameters parameters = ((EccKeyBase)AlgorithmProviderBase.GetProvider().CreateAsymmetricAlgorithm("ecc")).ExportKeyParameters(true);
			Org.BouncyCastle.Asn1.X9.X9ECParameters curve = Org.BouncyCastle.Asn1.Nist.NistNamedCurves.GetByName("P-256");
			// The expected point is G multiplied by the exported private scalar, computed
			// independently with BouncyCastle and normalized to affine coordinates.
			Org.BouncyCastle.Math.EC.ECPoint expected = curve.G.Multiply(new Org.BouncyCastle.Math.BigInteger(1, parameters.PrivateKey)).Normalize();

			Assert.Equal(32, parameters.PrivateKey.Length);
			// The private scalar must be below the curve order n.
			Assert.True(Unsigned(parameters.PrivateKey) < Unsigned(curve.N.ToByteArrayUnsigned()));
			Assert.Equal(expected.AffineXCoord.GetEncoded(), parameters.PublicX);
			Assert.Equal(expected.AffineYCoord.GetEncoded(), parameters.PublicY);
		}

		[Fact]
		public void DsaSignsAndVerifiesWithGeneratedDomain()
		{
			byte[] message = Encoding.ASCII.GetBytes("characteristic value");
			using (DSA dsa = (DSA)AlgorithmProviderBase.GetProvider().CreateAsymmetricAlgorithm("dsa"))
			{
				// Setting KeySize to 512 makes new domain parameters. Q must be 20 bytes with its
				// top bit set and must divide P - 1.
				dsa.KeySize = 512;
				DSAParameters parameters = dsa.ExportParameters(false);
				Assert.Equal(20, parameters.Q.Length);
				Assert.True(parameters.Q[0] >= 0x80);
				Assert.True((Unsigned(parameters.P) - 1) % Unsigned(parameters.Q) == 0);

				byte[] signature = dsa.SignData(message, HashAlgorithmName.SHA1);

				Assert.True(dsa.VerifyData(message, signature, HashAlgorithmName.SHA1));
				message[0] ^= 1;
				Assert.False(dsa.VerifyData(message, signature, HashAlgorithmName.SHA1));

				message[0] ^= 1;
				signature = dsa.SignData(message, HashAlgorithmName.SHA256);
				// The signature is r and s, each as long as Q (20 bytes), so 40 bytes whatever the
				// hash.
				Assert.Equal(40, signature.Length);
				Assert.True(dsa.VerifyData(message, signature, HashAlgorithmName.SHA256));
			}
		}

		[Fact]
		public void ElGamalEncryptsAndDecryptsWithGeneratedKey()
		{
			ElGamalBase elGamal = (ElGamalBase)AlgorithmProviderBase.GetProvider().CreateAsymmetricAlgorithm("elgamal");
			// A 512-bit key gives a 64-byte prime whose top bit is set.
			elGamal.KeySize = 512;
			ElGamalParameters parameters = elGamal.ExportParameters(true);
			Assert.Equal(64, parameters.Prime.Length);
			Assert.True(parameters.Prime[0] >= 0x80);

			byte[][] cipher = elGamal.Encrypt(Encoding.ASCII.GetBytes("secret"));

			Assert.Equal("secret", Encoding.ASCII.GetString(elGamal.Decrypt(cipher)));
		}

		[Fact]
		public void RsaSignsAndEncryptsAfterKeySizeChange()
		{
			byte[] message = Encoding.ASCII.GetBytes("m");
			using (RSA rsa = (RSA)AlgorithmProviderBase.GetProvider().CreateAsymmetricAlgorithm("rsa"))
			{
				// After changing KeySize to 1024 the key must be usable, with a 128-byte modulus,
				// for both signing and encryption.
				rsa.KeySize = 1024;
				byte[] signature = rsa.SignData(message, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);

				Assert.Equal(128, rsa.ExportParameters(false).Modulus.Length);
				Assert.True(rsa.VerifyData(message, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
				Assert.Equal(message, rsa.Decrypt(rsa.Encrypt(message, RSAEncryptionPadding.Pkcs1), RSAEncryptionPadding.Pkcs1));
			}
		}
	}
}
