/*
 * Runs the provider's ciphers against published known-answer vectors, encrypting through a stream,
 * in one call and decrypting back. It checks that bad padding, lengths and keys are refused. The
 * ChaCha20 tests cross internal block boundaries to show keystream position carries over between
 * calls. The AEAD test reaches the extra key, nonce, associated data and tag overloads through
 * AeadCipherBase and reads or supplies the tag through Payload. Hex strings are parsed and printed
 * in lowercase so the expected values compare directly.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using nsoftware.IPWorksBLE.Cryptography;
using Xunit;

namespace Tests.Crypto
{
	public class SymmetricTests
	{
		/// <summary>
		/// The RFC 8439 sample plaintext, 114 ASCII characters.
		/// </summary>
		private const string Sunscreen = "Ladies and Gentlemen of the class of '99: If I could offer you only one tip for the future, sunscreen would be it.";

		private static byte[] Bytes(string hex)
		{
			// Parses pairs of hex digits, so an odd trailing digit is ignored.
			byte[] result = new byte[hex.Length / 2];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
			}

			return result;
		}

		private static string Hex(byte[] data)
		{
			return BitConverter.ToString(data).Replace("-", "").ToLowerInvariant();
		}

		private static byte[] Range(int first, int count)
		{
			byte[] result = new byte[count];
			for (int i = 0; i < count; i++)
			{
				// The cast wraps at 256: Range(0x80, 32) gives 0x80 to 0x9F.
				result[i] = (byte)(first + i);
			}

			return result;
		}

		private static byte[] Run(ICryptoTransform transform, byte[] data)
		{
			using (MemoryStream output = new MemoryStream())
			{
				using (CryptoStream stream = new CryptoStream(output, transform, CryptoStreamMode.Write))
				{
					// Splitting the data into a 5-byte write and the rest makes the transform
					// buffer input that is not block-aligned. The data must hold at least 5 bytes.
					stream.Write(data, 0, 5);
					// Disposing the CryptoStream flushes the final block and padding, so the
					// output is read only after the inner using ends.
					stream.Write(data, 5, data.Length - 5);
				}

				return output.ToArray();
			}
		}

		// FIPS 81 (DES), RFC 2144 (CAST5), the IDEA paper, SP 800-38A (AES), RFC 6229 (RC4); paddings computed independently.
		[Theory]
		[InlineData("des", CipherMode.ECB, PaddingMode.None, "0123456789abcdef", "", "4e6f77206973207468652074696d6520666f7220616c6c20", "3fa40e8a984d48156a271787ab8883f9893d51ec4b563b53")]
		[InlineData("des", CipherMode.CBC, PaddingMode.PKCS7, "0123456789abcdef", "1234567890abcdef", "4e6f77206973207468652074696d6520666f7220616c6c20", "e5c7cdde872bf27c43e934008c389c0f683788499a7c05f662c16a27e4fcf277")]
		[InlineData("des", CipherMode.CFB, PaddingMode.PKCS7, "0123456789abcdef", "1234567890abcdef", "4e6f77206973207468652074696d6520666f7220616c6c20", "f3096249c7f46e51a69e839b1a92f78403467133898ea622fc4b2ab688b8d108")]
		[InlineData("des", CipherMode.OFB, PaddingMode.ANSIX923, "0123456789abcdef", "1234567890abcdef", "4e6f77206973207468652074696d6520666f722061", "f3096249c7f46e5135f24a242eeb3d3f3d6d5be3253694e0")]
		[InlineData("cast5", CipherMode.ECB, PaddingMode.None, "0123456712345678234567893456789a", "", "0123456789abcdef", "238b4fe5847e44b2")]
		[InlineData("idea", CipherMode.ECB, PaddingMode.None, "00010002000300040005000600070008", "", "0000000100020003", "11fbed2b01986de5")]
		[InlineData("aes", CipherMode.CBC, PaddingMode.PKCS7, "2b7e151628aed2a6abf7158809cf4f3c", "000102030405060708090a0b0c0d0e0f", "6bc1bee22e409f96e93d7e117393172a", "7649abac8119b246cee98e9b12e9197d8964e0b149c10b7b682e6e39aaeb731c")]
		[InlineData("arcfour", CipherMode.ECB, PaddingMode.None, "0102030405", "", "00000000000000000000000000000000", "b2396305f03dc027ccc3524a0a1118a8")]
		public void ProviderCiphersGiveKnownAnswersAndDecryptBack(string name, CipherMode mode, PaddingMode padding, string key, string iv, string text, string expected)
		{
			byte[] plain = Bytes(text);
			using (SymmetricAlgorithm cipher = AlgorithmProviderBase.GetProvider().CreateSymmetricAlgorithm(name))
			{
				cipher.Mode = mode;
				cipher.Padding = padding;
				cipher.Key = Bytes(key);
				// ECB and RC4 cases give no IV and keep whatever the cipher already holds.
				if (iv.Length > 0)
				{
					cipher.IV = Bytes(iv);
				}

				Assert.Equal(expected, Hex(Run(cipher.CreateEncryptor(), plain)));
				// A single TransformFinalBlock must match the streamed result. For example, 24
				// bytes of DES-CBC under PKCS7 add a whole padding block: 32 bytes, or 64 hex
				// digits.
				Assert.Equal(expected, Hex(cipher.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length)));
				// The decrypted bytes are compared as lowercase hex, which is why the inputs are
				// lowercase.
				Assert.Equal(text, Hex(Run(cipher.CreateDecryptor(), Bytes(expected))));
			}
		}

		[Fact]
		public void BlockModesRefuseBadPaddingLengthAndKey()
		{
			using (SymmetricAlgorithm des = AlgorithmProviderBase.GetProvider().CreateSymmetricAlgorithm("des"))
			{
				des.Padding = PaddingMode.PKCS7;
				des.Key = Bytes("0123456789abcdef");
				des.IV = Bytes("1234567890abcdef");
				// Five bytes under PKCS7 fill one 8-byte block with three padding bytes.
				byte[] sealedText = des.CreateEncryptor().TransformFinalBlock(new byte[5], 0, 5);
				// With a single CBC block, changing any ciphertext bit scrambles the whole
				// decrypted block. Fixed key and IV make the padding failure repeatable.
				sealedText[7] ^= 1;
				Assert.Throws<CryptographicException>(() => des.CreateDecryptor().TransformFinalBlock(sealedText, 0, 8));
				// Seven bytes are not a whole DES block.
				Assert.Throws<CryptographicException>(() => des.CreateDecryptor().TransformFinalBlock(sealedText, 0, 7));

				des.Padding = PaddingMode.None;
				// Without padding, 5 bytes cannot be encrypted.
				Assert.Throws<CryptographicException>(() => des.CreateEncryptor().TransformFinalBlock(new byte[5], 0, 5));
				// 0101010101010101 is a DES weak key. The next line gives a 7-byte key where DES
				// takes 8.
				Assert.Throws<CryptographicException>(() => des.Key = Bytes("0101010101010101"));
				Assert.Throws<CryptographicException>(() => des.Key = new byte[7]);
			}
		}

		[Fact]
		public void ChaCha20KeyStreamMatchesRfc8439AcrossBlockBoundaries()
		{
			byte[] key = Range(0, 32);
			byte[] nonce = Bytes("000000000000004a00000000");
			// 64 leading zero bytes use up keystream block 0, so the sample text is encrypted from
			// block 1 as in RFC 8439 2.4.2.
			byte[] plain = new byte[64 + Sunscreen.Length];
			Encoding.ASCII.GetBytes(Sunscreen, 0, Sunscreen.Length, plain, 64);
			using (SymmetricAlgorithm chacha = AlgorithmProviderBase.GetProvider().CreateSymmetricAlgorithm("chacha20"))
			{
				ICryptoTransform encryptor = chacha.CreateEncryptor(key, nonce);
				byte[] sealedText = new byte[plain.Length];
				// 100 bytes end in the middle of the second 64-byte block, so the final call must
				// continue from byte 36 of that block's keystream.
				encryptor.TransformBlock(plain, 0, 100, sealedText, 0);
				encryptor.TransformFinalBlock(plain, 100, plain.Length - 100).CopyTo(sealedText, 100);

				// RFC 8439 2.4.2 starts at block counter 1: the first 64 bytes here are block 0.
				Assert.Equal("6e2e359a2568f98041ba0728dd0d6981e97e7aec1d4360c20a27afccfd9fae0bf91b65c5524733ab8f593dabcd62b3571639d624e65152ab8f530c359f0861d807ca0dbf500d6a6156a38e088a22b65e52bc514d16ccf806818ce91ab77937365af90bbf74a35be6b40b8eedf2785e42874d", Hex(sealedText).Substring(128));
				// Dropping 128 hex digits skips the 64 bytes of block 0.
				Assert.Equal(Hex(plain), Hex(chacha.CreateDecryptor(key, nonce).TransformFinalBlock(sealedText, 0, sealedText.Length)));
			}
		}

		[Fact]
		public void ChaCha20Poly1305MatchesRfc8439AndRefusesTampering()
		{
			byte[] key = Range(0x80, 32);
			byte[] nonce = Bytes("070000004041424344454647");
			byte[] ad = Bytes("50515253c0c1c2c3c4c5c6c7");
			byte[] plain = Encoding.ASCII.GetBytes(Sunscreen);
			const string Expected = "d31a8d34648e60db7b86afbc53ef7ec2a4aded51296e08fea9e2b5a736ee62d63dbea45e8ca9671282fafb69da92728b1a71de0a9e060b2905d6a5b67ecd3b3692ddbd7f2d778b8c9803aee328091b58fab324e4fad675945585808b4831d7bc3ff4def08e4b7a9de576d26586cec64b6116";
			const string Tag = "1ae10b594f09e26a7e902ecbd0600691";
			// The AEAD overloads taking associated data and a tag exist only on AeadCipherBase,
			// hence the cast.
			AeadCipherBase aead = (AeadCipherBase)AlgorithmProviderBase.GetProvider().CreateSymmetricAlgorithm("chacha20-poly1305");

			IPayloadTransform encryptor = aead.CreateEncryptor(key, nonce, ad);
			byte[] sealedText = new byte[plain.Length];
			// 48 bytes fit Poly1305's 16-byte blocks but end partway through a 64-byte ChaCha20
			// block.
			encryptor.TransformBlock(plain, 0, 48, sealedText, 0);
			encryptor.TransformFinalBlock(plain, 48, plain.Length - 48).CopyTo(sealedText, 48);
			Assert.Equal(Expected, Hex(sealedText));
			// After the final block, Payload() returns the 16-byte tag.
			Assert.Equal(Tag, Hex(encryptor.Payload()));

			Assert.Equal(Sunscreen, Encoding.ASCII.GetString(aead.CreateDecryptor(key, nonce, ad, Bytes(Tag)).TransformFinalBlock(sealedText, 0, sealedText.Length)));

			byte[] badTag = Bytes(Tag);
			badTag[15] ^= 1;
			// A wrong tag is reported as BleException, not CryptographicException.
			Assert.Throws<BleException>(() => aead.CreateDecryptor(key, nonce, ad, badTag).TransformFinalBlock(sealedText, 0, sealedText.Length));
			// The tag can be supplied later through Payload. The associated data here differs from
			// the data used to encrypt, so the correct tag must still fail.
			IPayloadTransform decryptor = aead.CreateDecryptor(key, nonce, Bytes("50"), null);
			decryptor.Payload(Bytes(Tag));
			Assert.Throws<BleException>(() => decryptor.TransformFinalBlock(sealedText, 0, sealedText.Length));

			// A 4-byte nonce and a 16-byte key are refused, where 12 and 32 bytes are used above.
			Assert.ThrowsAny<CryptographicException>(() => aead.CreateEncryptor(key, Range(0, 4), ad));
			Assert.ThrowsAny<CryptographicException>(() => aead.CreateDecryptor(Range(0, 16), nonce, ad, Bytes(Tag)));
		}
	}
}
