/*
 * Checks hashes and HMAC from the current provider against published digests of "abc" and the RFC
 * 4231 vector. The digest is computed whole, computed twice to show state resets, and fed in two
 * pieces.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using nsoftware.IPWorksBLE.Cryptography;
using Xunit;

namespace Tests.Crypto
{
	public class HashTests
	{
		/// <summary>
		/// BitConverter gives "A9-99-..."; removing dashes and lowercasing matches the expected
		/// strings.
		/// </summary>
		internal static string Hex(byte[] data)
		{
			return BitConverter.ToString(data).Replace("-", "").ToLowerInvariant();
		}

		[Theory]
		[InlineData("sha1", "a9993e364706816aba3e25717850c26c9cd0d89d")]
		[InlineData("md5sha1", "900150983cd24fb0d6963f7d28e17f72a9993e364706816aba3e25717850c26c9cd0d89d")]
		[InlineData("ripemd160", "8eb208f7e05d987a9b044a8e98c6b087f15a0bfc")]
		[InlineData("md2", "da853b0d3f88d99b30283a69e6ded6bb")]
		[InlineData("sha-224", "23097d223405d8228642a477bda255b32aadbce4bda0b3f7e36c9da7")]
		[InlineData("sha512/256", "53048e2681941ef99b2e29b76b4c7dabe4c2d0c634fc6d46e0e2f13107e7af23")]
		[InlineData("sha3-256", "3a985da74fe225b2045c172d6bd390bd855f086e3e9d525b46bfe24511431532")]
		[InlineData("shake128", "5881092dd818bf5cf8a3ddb793fbcba74097d5c526a6d35f97b83351940f2cc8")]
		public void DefaultProviderHashesGiveKnownDigestsAgainAndInPieces(string name, string expected)
		{
			byte[] abc = Encoding.ASCII.GetBytes("abc");
			using (HashAlgorithm hash = AlgorithmProviderBase.GetProvider().CreateHashAlgorithm(name))
			{
				// Each hex digit is 4 bits: sha1's 40 digits give 160. md5sha1's 72 digits give
				// 288 bits, the sha1 digest above preceded by 32 more digits.
				Assert.Equal(expected.Length * 4, hash.HashSize);
				Assert.Equal(expected, Hex(hash.ComputeHash(abc)));
				Assert.Equal(expected, Hex(hash.ComputeHash(abc)));

				// The input arrives as "a" then "bc". A null output buffer is allowed, and the
				// digest is then read from Hash.
				hash.TransformBlock(abc, 0, 1, null, 0);
				hash.TransformFinalBlock(abc, 1, 2);
				Assert.Equal(expected, Hex(hash.Hash));
			}
		}

		[Fact]
		public void HmacOverProviderHashMatchesRfc4231()
		{
			// RFC 4231 test case 1 uses a key of 20 bytes of 0x0b.
			byte[] key = Enumerable.Repeat((byte)0x0b, 20).ToArray();
			using (KeyedHashAlgorithm hmac = AlgorithmProviderBase.GetProvider().CreateKeyedHashAlgorithm("hmacsha256"))
			{
				hmac.Key = key;
				Assert.Equal("b0344c61d8db38535ca8afceaf0bf12b881dc200c9833da726e9376c2e32cff7", Hex(hmac.ComputeHash(Encoding.ASCII.GetBytes("Hi There"))));
			}
		}
	}
}
