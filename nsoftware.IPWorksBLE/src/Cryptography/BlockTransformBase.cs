using System;
using System.Security.Cryptography;

namespace nsoftware.IPWorksBLE.Cryptography
{
	/// <summary>
	/// State shared by the cipher transforms. The cipher function works on the block in <c>buffer</c> in place;
	/// <c>mode</c> is the chaining mode, and <c>isStream</c> marks a stream or AEAD transform, which neither
	/// chains nor pads.
	/// </summary>
	internal abstract class BlockTransformBase : ICryptoTransform
	{
		protected bool multipleBlocks;
		protected byte[] buffer;
		protected CipherMode mode;
		protected bool reusable;
		protected bool isStream;
		protected int blockSize;
		protected int segmentSize;
		protected PaddingMode padding;
		private byte[] iv;
		private byte[] register;

		protected BlockTransformBase(byte[] iv, int blockSize, int feedbackSize, CipherMode mode, PaddingMode padding)
		{
			this.iv = iv == null ? null : (byte[])iv.Clone();
			this.blockSize = blockSize;
			this.segmentSize = mode == CipherMode.CFB || mode == CipherMode.OFB ? feedbackSize : blockSize;
			this.mode = mode;
			this.padding = padding;
			this.buffer = new byte[blockSize];
		}

		public bool CanReuseTransform
		{
			get
			{
				return this.reusable;
			}
		}

		public bool CanTransformMultipleBlocks
		{
			get
			{
				return this.multipleBlocks;
			}
		}

		public int InputBlockSize
		{
			get
			{
				return this.segmentSize;
			}
		}

		public int OutputBlockSize
		{
			get
			{
				return this.segmentSize;
			}
		}

		public abstract int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset);

		public abstract byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount);

		// The chaining value, started from the IV.
		protected byte[] Register()
		{
			if (this.register == null)
			{
				if (this.iv == null || this.iv.Length != this.blockSize)
				{
					throw new CryptographicException("The IV does not match the block size of the cipher.");
				}

				this.register = (byte[])this.iv.Clone();
			}

			return this.register;
		}

		// Shifts a segment into the chaining value (CFB and OFB).
		protected void Shift(byte[] source, int offset)
		{
			byte[] value = this.Register();
			Array.Copy(value, this.segmentSize, value, 0, this.blockSize - this.segmentSize);
			Array.Copy(source, offset, value, this.blockSize - this.segmentSize, this.segmentSize);
		}

		protected void CheckLength(int count)
		{
			if (count % this.segmentSize != 0)
			{
				throw new CryptographicException("The data length is not a multiple of the block size.");
			}
		}

		protected static byte[] Slice(byte[] data, int offset, int count)
		{
			byte[] result = new byte[count];
			Array.Copy(data, offset, result, 0, count);
			return result;
		}

		// Returns to the IV after a final block, for reuse.
		protected virtual void Reset()
		{
			this.register = null;
			this.buffer = new byte[this.blockSize];
		}

		public virtual void Dispose()
		{
			if (this.register != null)
			{
				Array.Clear(this.register, 0, this.register.Length);
			}

			if (this.buffer != null)
			{
				Array.Clear(this.buffer, 0, this.buffer.Length);
			}
		}
	}
}
