/*
 * Each part is fed the same input, and the digest is the concatenation of their digests.
 */
using System;
using System.Security.Cryptography;

namespace nsoftware.IPWorksBLE.Cryptography
{
	/// <summary>
	/// Hands hashing on to .NET's own algorithms; with several, the digest is their digests in order.
	/// </summary>
	internal abstract class BclHashAdapter : HashAlgorithm
	{
		private HashAlgorithm[] parts;

		/// <summary>
		/// The sizes add up: a 128-bit part and a 160-bit part give 288 bits, so HashFinal returns
		/// 36 bytes.
		/// </summary>
		protected BclHashAdapter(params HashAlgorithm[] parts)
		{
			this.parts = parts;
			foreach (HashAlgorithm part in parts)
			{
				this.HashSizeValue += part.HashSize;
			}
		}

		public override void Initialize()
		{
			foreach (HashAlgorithm part in this.parts)
			{
				part.Initialize();
			}
		}

		protected override void HashCore(byte[] array, int start, int size)
		{
			foreach (HashAlgorithm part in this.parts)
			{
				// No output buffer is passed, so each part only absorbs the bytes without copying
				// them out.
				part.TransformBlock(array, start, size, null, 0);
			}
		}

		protected override byte[] HashFinal()
		{
			byte[] result = new byte[this.HashSizeValue / 8];
			int offset = 0;
			foreach (HashAlgorithm part in this.parts)
			{
				// An empty final block finishes the part without adding data; result is only a
				// placeholder input here.
				part.TransformFinalBlock(result, 0, 0);
				byte[] digest = part.Hash;
				Array.Copy(digest, 0, result, offset, digest.Length);
				offset += digest.Length;
				// Re-initializing each part lets the adapter hash another message after this one.
				part.Initialize();
			}

			return result;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (HashAlgorithm part in this.parts)
				{
					part.Dispose();
				}
			}

			base.Dispose(disposing);
		}
	}
}
