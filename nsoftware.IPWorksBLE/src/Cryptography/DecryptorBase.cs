using System;
using System.Security.Cryptography;

namespace nsoftware.IPWorksBLE.Cryptography
{
	/// <summary>
	/// Decrypting transform: ECB, CBC, CFB and OFB with the paddings of PaddingMode, or a stream when <c>isStream</c> is set.
	/// A subclass supplies the cipher function on <c>buffer</c> by overriding DecryptBlock, ProcessBlock or ProcessFinal
	/// (the forward cipher in CFB and OFB), or the stream by ProcessBlocks and FlushBufferDecrypt.
	/// </summary>
	internal abstract class DecryptorBase : BlockTransformBase
	{
		// The last plaintext segment, held back until the final block shows whether it carries the padding.
		private byte[] held;

		protected DecryptorBase(byte[] iv, int blockSize, int feedbackSize, CipherMode mode, PaddingMode padding) : base(iv, blockSize, feedbackSize, mode, padding)
		{
		}

		protected virtual void DecryptBlock()
		{
			this.ProcessBlock();
		}

		protected virtual void ProcessBlock()
		{
			this.ProcessFinal();
		}

		protected virtual void ProcessFinal()
		{
			// A subclass must override DecryptBlock, ProcessBlock or ProcessFinal; otherwise the
			// default chain ends here.
			throw new CryptographicException(this.GetType().Name + " has no cipher function.");
		}

		// Stream path: decrypts the first count bytes of input into output, a block at a time through the buffer.
		public virtual void ProcessBlocks(byte[] input, byte[] output, byte[] tag, int count)
		{
			for (int offset = 0; offset < count; offset += this.blockSize)
			{
				// The last piece is shorter than a block when count is not a multiple of
				// blockSize.
				this.buffer = Slice(input, offset, Math.Min(this.blockSize, count - offset));
				this.DecryptBlock();
				Array.Copy(this.buffer, 0, output, offset, this.buffer.Length);
			}
		}

		// Decrypts the final data held in the buffer, leaving the result there.
		protected virtual void FlushBufferDecrypt()
		{
			byte[] data = this.buffer;
			this.buffer = this.Decrypt(data, 0, data.Length);
		}

		public override int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
		{
			byte[] result = this.Decrypt(inputBuffer, inputOffset, inputCount);
			// Data with nothing to strip goes straight out. Otherwise the last segment is held
			// back, because it may end in padding that only TransformFinalBlock can remove.
			if (this.isStream || !this.HoldsBack() || inputCount == 0)
			{
				Array.Copy(result, 0, outputBuffer, outputOffset, inputCount);
				return inputCount;
			}

			int written = 0;
			if (this.held != null)
			{
				Array.Copy(this.held, 0, outputBuffer, outputOffset, this.held.Length);
				written = this.held.Length;
			}

			// Needs inputCount >= segmentSize. With segment 16 and 48 bytes per call, the first
			// call writes 32 and holds 16; later calls write 16 held plus 32, so 48.
			int kept = inputCount - this.segmentSize;
			Array.Copy(result, 0, outputBuffer, outputOffset + written, kept);
			this.held = Slice(result, kept, this.segmentSize);
			return written + kept;
		}

		public override byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
		{
			this.buffer = Slice(inputBuffer, inputOffset, inputCount);
			this.FlushBufferDecrypt();
			byte[] result = this.buffer;
			if (!this.isStream)
			{
				if (this.held != null)
				{
					// The held segment goes in front of the final data, so Unpad sees the padding
					// at the true end.
					byte[] joined = new byte[this.held.Length + result.Length];
					Array.Copy(this.held, 0, joined, 0, this.held.Length);
					Array.Copy(result, 0, joined, this.held.Length, result.Length);
					result = joined;
				}

				result = this.Unpad(result);
			}

			// Clears the held segment so the transform can start a new message.
			this.Reset();
			return result;
		}

		protected override void Reset()
		{
			base.Reset();
			this.held = null;
		}

		private bool HoldsBack()
		{
			// Zeros padding is never stripped, so the zero fill stays in the output.
			return this.padding != PaddingMode.None && this.padding != PaddingMode.Zeros;
		}

		private byte[] Decrypt(byte[] input, int offset, int count)
		{
			byte[] result = new byte[count];
			if (this.isStream)
			{
				this.ProcessBlocks(Slice(input, offset, count), result, null, count);
				return result;
			}

			this.CheckLength(count);
			// Starts each call with a fresh block-sized work buffer.
			this.buffer = new byte[this.blockSize];
			for (int i = 0; i < count; i += this.segmentSize)
			{
				this.DecryptSegment(input, offset + i, result, i);
			}

			return result;
		}

		private void DecryptSegment(byte[] input, int inputOffset, byte[] output, int outputOffset)
		{
			switch (this.mode)
			{
				case CipherMode.ECB:
				case CipherMode.CBC:
					Array.Copy(input, inputOffset, this.buffer, 0, this.blockSize);
					this.DecryptBlock();
					if (this.mode == CipherMode.CBC)
					{
						byte[] chain = this.Register();
						for (int i = 0; i < this.blockSize; i++)
						{
							this.buffer[i] ^= chain[i];
						}

						// The ciphertext just decrypted goes into the register array as the
						// chaining value for the next block. It is read from input, which the
						// output never overwrites.
						Array.Copy(input, inputOffset, chain, 0, this.blockSize);
					}

					Array.Copy(this.buffer, 0, output, outputOffset, this.blockSize);
					break;
				case CipherMode.CFB:
				case CipherMode.OFB:
					// CFB and OFB run the cipher on the register, not the ciphertext.
					Array.Copy(this.Register(), 0, this.buffer, 0, this.blockSize);
					this.DecryptBlock();
					// CFB feeds the ciphertext back into the register, while OFB feeds back the
					// cipher output.
					this.Shift(this.mode == CipherMode.CFB ? input : this.buffer, this.mode == CipherMode.CFB ? inputOffset : 0);
					// Only segmentSize bytes of each cipher output are used, so 8-bit CFB costs
					// one block operation per byte.
					for (int i = 0; i < this.segmentSize; i++)
					{
						output[outputOffset + i] = (byte)(input[inputOffset + i] ^ this.buffer[i]);
					}

					break;
				default:
					throw new CryptographicException("Cipher mode " + this.mode + " is not supported.");
			}
		}

		private byte[] Unpad(byte[] data)
		{
			if (!this.HoldsBack() || data.Length == 0)
			{
				return data;
			}

			int fill = data[data.Length - 1];
			// The last byte is the pad length; it must be 1 to segmentSize and fit in the data.
			bool valid = fill > 0 && fill <= this.segmentSize && fill <= data.Length;
			// PKCS7 needs every pad byte equal to the length and ANSIX923 needs zeros; ISO10126
			// pad bytes are not checked. With PKCS7 and data ending 03 03 03, 3 bytes are
			// stripped.
			for (int i = data.Length - fill; valid && i < data.Length - 1; i++)
			{
				if ((this.padding == PaddingMode.PKCS7 && data[i] != fill) || (this.padding == PaddingMode.ANSIX923 && data[i] != 0))
				{
					valid = false;
				}
			}

			if (!valid)
			{
				throw new CryptographicException("Padding is invalid and cannot be removed.");
			}

			return Slice(data, 0, data.Length - fill);
		}
	}
}
