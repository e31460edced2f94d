using System;
using System.IO;
using System.Security.Cryptography;

namespace nsoftware.IPWorksBLE.Cryptography
{
	/// <summary>
	/// Base of the managed DSA: hashes for SignData/VerifyData through the current crypto provider.
	/// </summary>
	internal abstract class DsaBase : DSA
	{
		/// <summary>
		/// SignData and VerifyData hash through these. Each call creates its own hash from
		/// CryptoFactory by name and disposes it afterwards.
		/// </summary>
		protected override byte[] HashData(byte[] data, int offset, int count, HashAlgorithmName hashAlgorithm)
		{
			using (HashAlgorithm hash = CryptoFactory.CreateHash(hashAlgorithm.Name))
			{
				return hash.ComputeHash(data, offset, count);
			}
		}

		protected override byte[] HashData(Stream data, HashAlgorithmName hashAlgorithm)
		{
			using (HashAlgorithm hash = CryptoFactory.CreateHash(hashAlgorithm.Name))
			{
				return hash.ComputeHash(data);
			}
		}
	}
}
