/*
 * Checks how text settings passed to a security provider are stored, read back and used, and how
 * the crypto-provider choice made through those settings changes what the factory creates. A
 * setting given as "name=value" is applied, and a bare name is expected to return its current
 * value. FIPS mode and the chosen provider are static state shared across tests, so every test
 * that changes them restores the default in a finally block. Sha256OnlyProvider is a custom
 * provider loaded by its type name.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using nsoftware.IPWorksBLE.Cryptography;
using Xunit;

namespace Tests.Crypto
{
	/// <summary>
	/// Answers every hash request with SHA-256, whatever the name, so a 256-bit result proves this
	/// provider is the one in use.
	/// </summary>
	public sealed class Sha256OnlyProvider
	{
		public HashAlgorithm GetHashAlgorithm(string name)
		{
			return SHA256.Create();
		}
	}

	public class ConfigTests
	{
		/// <summary>
		/// xUnit builds a new test-class instance for each test, so each test gets a fresh
		/// provider. The FIPS and provider settings are static and outlive it.
		/// </summary>
		private readonly SecurityProviderBase provider = new SecurityProviderBase(new object());

		[Fact]
		public void CharsetSettingsAreStoredQueriedAndUsedForText()
		{
			// The second call shows that setting names are matched without regard to case and with
			// surrounding spaces trimmed.
			this.provider.ApplyConfigString("charset=iso-8859-1");
			this.provider.ApplyConfigString(" CharsetMode = 1");

			// "Encoding" is expected to read back the charset stored under "charset".
			Assert.Equal("iso-8859-1", this.provider.ApplyConfigString("Encoding"));
			Assert.Equal("1", this.provider.ApplyConfigString("charsetmode"));
			// Under ISO-8859-1 the single byte 0xE9 is "é". UTF-8 would need the two bytes C3 A9,
			// so a one-byte match proves the stored charset is in use.
			Assert.Equal("\u00e9", TextCodec.DecodeText(new byte[] { 0xE9 }, this.provider.GetCharset()));
			Assert.Equal(new byte[] { 0xE9 }, TextCodec.EncodeText("\u00e9", this.provider.GetCharset()));
		}

		[Theory]
		[InlineData("NoSuchSetting=1")]
		[InlineData("charsetmode=one")]
		[InlineData("UseFIPSCompliantAPI=maybe")]
		public void BadSettingsFailWithInvalidValueCode(string setting)
		{
			// ThrowsAny also accepts subclasses of EngineException. An unknown name, a non-numeric
			// number and a non-boolean flag must all give code 202.
			EngineException error = Assert.ThrowsAny<EngineException>(() => this.provider.ApplyConfigString(setting));

			Assert.Equal(202, error.GetCode());
		}

		[Fact]
		public void FipsSwitchChangesProviderAndHashesUntilSwitchedBack()
		{
			try
			{
				this.provider.ApplyConfigString("UseFIPSCompliantAPI=True");

				Assert.Equal("True", this.provider.ApplyConfigString("UseFIPSCompliantAPI"));
				Assert.Equal("/n software Default FIPS-Compliant Crypto Provider", this.provider.ApplyConfigString("CryptoProvider"));
				// MD2 is expected to be unavailable while the FIPS provider is active.
				Assert.Throws<CryptographicException>(() => CryptoFactory.CreateHash("md2"));

				this.provider.ApplyConfigString("UseFIPSCompliantAPI=0");

				Assert.Equal("/n software Default Crypto Provider", this.provider.ApplyConfigString("CryptoProvider"));
				// After switching back, the default provider creates MD2 with its 128-bit digest.
				Assert.Equal(128, CryptoFactory.CreateHash("md2").HashSize);
			}
			finally
			{
				// Resets both static switches so a failed assertion cannot leave FIPS mode on for
				// later tests.
				AlgorithmProviderBase.SetFipsMode(false);
				SecurityProviderBase.UseFipsApi = false;
			}
		}

		[Fact]
		public void ProvidersListNamesUnderTheFamilyTheirFactoriesCreate()
		{
			try
			{
				this.provider.ApplyConfigString("UseFIPSCompliantAPI=True");
				AlgorithmProviderBase fips = AlgorithmProviderBase.GetProvider();

				// Under FIPS, HMAC names must be listed only as keyed hashes and never among plain
				// hashes. The next check also fixes their order.
				Assert.DoesNotContain(fips.GetHashAlgorithmNames().Cast<string>(), name => name.StartsWith("hmac"));
				Assert.Equal(new[] { "hmacsha1", "hmacsha256", "hmacmd5", "hmacsha224", "hmacsha384", "hmacsha512", "hmacripemd160" }, fips.GetKeyedHashNames().Cast<string>());

				this.provider.ApplyConfigString("UseFIPSCompliantAPI=False");
				AlgorithmProviderBase standard = AlgorithmProviderBase.GetProvider();
				foreach (string name in standard.GetSymmetricAlgorithmNames())
				{
					// Record.Exception returns null when creation succeeds, which passes. Only a
					// CryptographicException fails the check.
					Assert.IsNotType<CryptographicException>(Record.Exception(() => standard.CreateSymmetricAlgorithm(name)));
				}
			}
			finally
			{
				AlgorithmProviderBase.SetFipsMode(false);
				SecurityProviderBase.UseFipsApi = false;
			}
		}

		[Fact]
		public void RandomBytesTakeEveryValueAndRandomIntegersAreNonNegative()
		{
			SecureRandom random = new SecureRandom();

			// The chance that 4096 uniform bytes contain no zero is (255/256)^4096, about e^-16 or
			// 1e-7, so a miss points to a biased generator.
			Assert.Contains((byte)0, CryptoFactory.GenerateRandomBytes(4096));
			// Like System.Random.Next, values must stay in 0 to int.MaxValue - 1, checked over 64
			// draws.
			Assert.All(Enumerable.Range(0, 64).Select(i => random.Next()), value => Assert.InRange(value, 0, int.MaxValue - 1));
		}

		[Fact]
		public void CryptoProviderIsChosenByName()
		{
			// The assembly-qualified name lets the setting locate the type in the test assembly.
			string typeName = typeof(Sha256OnlyProvider).AssemblyQualifiedName;
			try
			{
				this.provider.ApplyConfigString("CryptoProvider=" + typeName);

				Assert.Equal(typeName, this.provider.ApplyConfigString("CryptoProvider"));
				// Sha256OnlyProvider returns SHA-256 even when asked for "md2", hence 256 bits.
				Assert.Equal(256, CryptoFactory.CreateHash("md2").HashSize);

				// Provider names are matched without regard to case.
				this.provider.ApplyConfigString("CryptoProvider=/N SOFTWARE DEFAULT FIPS-COMPLIANT CRYPTO PROVIDER");
				Assert.IsType<FipsCryptoProvider>(AlgorithmProviderBase.GetProvider());

				// An empty value returns to the default provider. An unknown type name is rejected
				// with code 202.
				this.provider.ApplyConfigString("CryptoProvider=");
				Assert.IsType<DefaultCryptoProvider>(AlgorithmProviderBase.GetProvider());
				Assert.Equal(202, Assert.ThrowsAny<EngineException>(() => this.provider.ApplyConfigString("CryptoProvider=No.Such.Provider")).GetCode());
			}
			finally
			{
				AlgorithmProviderBase.SetFipsMode(false);
			}
		}
	}
}
