using System;
using System.Security.Cryptography;
using nsoftware.IPWorksBLE.Cryptography;
using Xunit;

namespace Tests.Crypto
{
	public sealed class Sha256OnlyProvider
	{
		public HashAlgorithm GetHashAlgorithm(string name)
		{
			return SHA256.Create();
		}
	}

	public class ConfigTests
	{
		private readonly SecurityProviderBase provider = new SecurityProviderBase(new object());

		[Fact]
		public void CharsetSettingsAreStoredQueriedAndUsedForText()
		{
			this.provider.ApplyConfigString("charset=iso-8859-1");
			this.provider.ApplyConfigString(" CharsetMode = 1");

			Assert.Equal("iso-8859-1", this.provider.ApplyConfigString("Encoding"));
			Assert.Equal("1", this.provider.ApplyConfigString("charsetmode"));
			Assert.Equal("\u00e9", TextCodec.DecodeText(new byte[] { 0xE9 }, this.provider.GetCharset()));
			Assert.Equal(new byte[] { 0xE9 }, TextCodec.EncodeText("\u00e9", this.provider.GetCharset()));
		}

		[Theory]
		[InlineData("NoSuchSetting=1")]
		[InlineData("charsetmode=one")]
		[InlineData("UseFIPSCompliantAPI=maybe")]
		public void BadSettingsFailWithInvalidValueCode(string setting)
		{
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
				Assert.Throws<CryptographicException>(() => CryptoFactory.CreateHash("md2"));

				this.provider.ApplyConfigString("UseFIPSCompliantAPI=0");

				Assert.Equal("/n software Default Crypto Provider", this.provider.ApplyConfigString("CryptoProvider"));
				Assert.Equal(128, CryptoFactory.CreateHash("md2").HashSize);
			}
			finally
			{
				AlgorithmProviderBase.SetFipsMode(false);
				SecurityProviderBase.UseFipsApi = false;
			}
		}

		[Fact]
		public void CryptoProviderIsChosenByName()
		{
			string typeName = typeof(Sha256OnlyProvider).AssemblyQualifiedName;
			try
			{
				this.provider.ApplyConfigString("CryptoProvider=" + typeName);

				Assert.Equal(typeName, this.provider.ApplyConfigString("CryptoProvider"));
				Assert.Equal(256, CryptoFactory.CreateHash("md2").HashSize);

				this.provider.ApplyConfigString("CryptoProvider=/N SOFTWARE DEFAULT FIPS-COMPLIANT CRYPTO PROVIDER");
				Assert.IsType<FipsCryptoProvider>(AlgorithmProviderBase.GetProvider());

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
