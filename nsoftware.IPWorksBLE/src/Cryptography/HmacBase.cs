/*
 * Computes HMAC over seven named hashes. SetKey turns the key into inner and outer pad blocks,
 * HashCore feeds the inner pad and then the data to the inner hash in block-sized pieces, and
 * HashFinal closes the inner hash and hashes the outer pad followed by the inner digest. The
 * hashing flag ties these steps together: HashCore sets it on the first data, Initialize clears
 * it, and SetKey refuses to run while it is set. Subclasses choose the hash only by passing its
 * name.
 */
using System;






using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal abstract class HmacBase : System.Security.Cryptography.KeyedHashAlgorithm {
		private string algorithmName;
		private byte[] innerPad;
		private byte[] outerPad;
		private bool hashing = false;
		private System.Security.Cryptography.HashAlgorithm innerHash = null;
		private System.Security.Cryptography.HashAlgorithm outerHash = null;
		private byte[] buffer = null;
		private int bufferLength = 0;
		private int blockSize = 64;

		/// <summary>
		/// SetBlockSize must run first because it allocates the pad arrays. InitializeHash must
		/// come before SetKey because a key longer than the block is hashed with innerHash.
		/// </summary>
		protected HmacBase(string algorithm, byte[] key) : base()
		{
			this.SetBlockSize(algorithm);
			this.InitializeHash(algorithm);
			this.SetKey(key);
		}

		/// <summary>
		/// SHA384 and SHA512 use 128-byte blocks and the other five names use 64. An unknown name
		/// throws before any pad array is allocated.
		/// </summary>
		public void SetBlockSize(string algorithm)
		{
			if (ConstantTimeComparer.EqualsIgnoreCase(algorithm, "SHA1")) {
				this.blockSize = 64;
			}
			else if (ConstantTimeComparer.EqualsIgnoreCase(algorithm, "SHA224")) {
				this.blockSize = 64;
			}
			else if (ConstantTimeComparer.EqualsIgnoreCase(algorithm, "SHA256")) {
				this.blockSize = 64;
			}
			else if (ConstantTimeComparer.EqualsIgnoreCase(algorithm, "SHA384")) {
				this.blockSize = 128;
			}
			else if (ConstantTimeComparer.EqualsIgnoreCase(algorithm, "SHA512")) {
				this.blockSize = 128;
			}
			else if (ConstantTimeComparer.EqualsIgnoreCase(algorithm, "MD5")) {
				this.blockSize = 64;
			}
			else if (ConstantTimeComparer.EqualsIgnoreCase(algorithm, "RIPEMD160")) {
				this.blockSize = 64;
			}
			else {
				throw new System.Security.Cryptography.CryptographicException("Keyed hash algorithm " + algorithm + " is not supported.");
			}
			this.innerPad = new byte[this.blockSize];
			this.outerPad = new byte[this.blockSize];
		}

		public void InitializeHash(string algorithm)
		{
			this.algorithmName = algorithm;
			this.innerHash = this.CreateHashAlgorithm(this.algorithmName);
			this.outerHash = this.CreateHashAlgorithm(this.algorithmName);
			this.hashing = false;
			// The digest size is read from the created hash, so HashValue gets one byte per 8
			// bits, for example 32 bytes when the hash reports 256 bits.
			this.HashSizeValue = nsoftware.IPWorksBLE.Cryptography.CryptoFactory.GetHashSize(this.outerHash);
			this.HashValue = new byte[this.HashSizeValue / 8];
		}

		protected virtual System.Security.Cryptography.HashAlgorithm CreateHashAlgorithm(string algorithm)
		{
			return nsoftware.IPWorksBLE.Cryptography.CryptoFactory.CreateHash(algorithm);
		}

		public override byte[] Key {
			get {
				return base.Key;
			}
			set {
				this.SetKey(value);
			}
		}

		/// <summary>
		/// A null key becomes an empty key, and a key longer than the block is replaced by its
		/// digest. Any other key is cloned, so later changes to the caller's array do not reach the
		/// pads.
		/// </summary>
		public void SetKey(byte[] key)
		{
			if (this.hashing) {
				throw new System.Security.Cryptography.CryptographicException("Cannot set key once hashing has begun.");
			}
			else if (key == null) {
				this.KeyValue = new byte[0];
			}
			else if (key.Length > this.blockSize) {
				this.KeyValue = this.innerHash.ComputeHash(key);
			}
			else {
				this.KeyValue = ((byte[])(key.Clone()));
			}
			// The pads are cleared first so that bytes from a longer earlier key do not linger.
			// The zero fill also extends a short key to a full block.
			for (int index = 0; index < this.blockSize; index++) {
				this.innerPad[index] = this.outerPad[index] = (byte)0x00;
			}
			System.Array.Copy(this.KeyValue, 0, this.innerPad, 0, this.KeyValue.Length);
			System.Array.Copy(this.KeyValue, 0, this.outerPad, 0, this.KeyValue.Length);
			// 0x36 and 0x5c are the standard HMAC inner and outer pad bytes.
			for (int index = 0; index < this.blockSize; index++) {
				this.innerPad[index] = (byte)(this.innerPad[index] ^ (byte)0x36);
				this.outerPad[index] = (byte)(this.outerPad[index] ^ (byte)0x5c);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				this.innerHash.Dispose();
				this.outerHash.Dispose();
			}
			base.Dispose(disposing);
		}

		public override void Initialize()
		{
			this.hashing = false;
			this.bufferLength = 0;
			this.innerHash.Initialize();
			this.outerHash.Initialize();
		}

		protected override void HashCore(byte[] data, int offset, int count)
		{
			// On the first data after Initialize, the inner hash restarts and absorbs the inner
			// pad block, and a fresh block buffer is allocated.
			if (!this.hashing) {
				this.innerHash.Initialize();
				this.innerHash.TransformBlock(this.innerPad, 0, this.blockSize, this.innerPad, 0);
				this.buffer = new byte[this.blockSize];
				this.hashing = true;
			}
			int done = 0;
			// Data is collected into whole blocks, and each full block is passed to the inner
			// hash. Example with a 64-byte block and 100 bytes into an empty buffer: the first 64
			// bytes are transformed and 36 stay buffered.
			while (done < count) {
				int chunk = System.Math.Min(this.buffer.Length - this.bufferLength, count - done);
				System.Array.Copy(data, offset + done, this.buffer, this.bufferLength, chunk);
				this.bufferLength += chunk;
				done += chunk;
				if (this.bufferLength == this.buffer.Length) {
					this.innerHash.TransformBlock(this.buffer, 0, this.buffer.Length, this.buffer, 0);
					this.bufferLength = 0;
				}
			}
		}

		protected override byte[] HashFinal()
		{
			// Flushes the buffered tail, which is shorter than one block, and ends the inner hash.
			this.innerHash.TransformFinalBlock(this.buffer, 0, this.bufferLength);
			this.bufferLength = 0;
			byte[] innerResult = nsoftware.IPWorksBLE.Cryptography.CryptoFactory.GetHashBytes(this.innerHash);
			this.outerHash.Initialize();
			// The outer hash restarts for every result and is fed the outer pad followed by the
			// inner digest. The method returns the HashValue array itself.
			this.outerHash.TransformBlock(this.outerPad, 0, this.blockSize, this.outerPad, 0);
			this.outerHash.TransformFinalBlock(innerResult, 0, innerResult.Length);
			System.Array.Copy(nsoftware.IPWorksBLE.Cryptography.CryptoFactory.GetHashBytes(this.outerHash), 0, this.HashValue, 0, this.HashSizeValue / 8);
			return this.HashValue;
		}
	}
}
