/*
 * Encrypts data with a block cipher whose single-block function a subclass provides. It runs that
 * function in ECB, CBC, CFB or OFB and pads the final block, or, when isStream is set, hands the
 * bytes to a stream routine instead. On the block path, TransformBlock and TransformFinalBlock
 * step through the input one segment at a time with EncryptSegment. EncryptSegment uses
 * this.buffer as the working block passed to EncryptBlock and reads its chaining state through
 * Register. TransformFinalBlock pads or slices the tail into buffer, lets FlushBuffer encrypt it
 * there, takes the result and then calls Reset.
 */
using System;
using System.Security.Cryptography;

namespace nsoftware.IPWorksBLE.Cryptography
{
	/// <summary>
	/// Encrypting transform: ECB, CBC, CFB and OFB with the paddings of PaddingMode, or a stream when <c>isStream</c> is set.
	/// A subclass supplies the cipher function on <c>buffer</c> by overriding EncryptBlock, ProcessBlock or ProcessFinal,
	/// or the stream by ProcessBlocks and FlushBuffer.
	/// </summary>
	internal abstract class EncryptorBase : BlockTransformBase
	{
		protected EncryptorBase(byte[] iv, int blockSize, int feedbackSize, CipherMode mode, PaddingMode padding) : base(iv, blockSize, feedbackSize, mode, padding)
		{
		}

		/// <summary>
		/// Default chain: EncryptBlock calls ProcessBlock, which calls ProcessFinal, which throws,
		/// so a subclass must override at least one of the three, and whichever it overrides must
		/// leave its output in this.buffer, where every caller here reads it back.
		/// </summary>
		protected virtual void EncryptBlock()
		{
			this.ProcessBlock();
		}

		protected virtual void ProcessBlock()
		{
			this.ProcessFinal();
		}

		protected virtual void ProcessFinal()
		{
			throw new CryptographicException(this.GetType().Name + " has no cipher function.");
		}

		// Stream path: encrypts the first count bytes of input into output, a block at a time through the buffer.
		public virtual void ProcessBlocks(byte[] input, byte[] output, int count)
		{
			// The last piece may be shorter than blockSize: count 20 with blockSize 16 gives a
			// 16-byte and then a 4-byte call to EncryptBlock, and each result is copied back at
			// the same offset using the buffer's own length.
			for (int offset = 0; offset < count; offset += this.blockSize)
			{
				this.buffer = Slice(input, offset, Math.Min(this.blockSize, count - offset));
				this.EncryptBlock();
				Array.Copy(this.buffer, 0, output, offset, this.buffer.Length);
			}
		}

		// Encrypts the final data held in the buffer, leaving the result there.
		protected virtual void FlushBuffer()
		{
			byte[] data = this.buffer;
			byte[] result = new byte[data.Length];
			if (this.isStream)
			{
				this.ProcessBlocks(data, result, data.Length);
			}
			else
			{
				// EncryptSegment uses buffer as its one-block scratch area, so the padded data is
				// held in data and a fresh blockSize array takes buffer's place before the loop.
				this.buffer = new byte[this.blockSize];
				for (int offset = 0; offset < data.Length; offset += this.segmentSize)
				{
					this.EncryptSegment(data, offset, result, offset);
				}
			}

			// The ciphertext replaces buffer, which is where TransformFinalBlock collects it.
			this.buffer = result;
		}

		public override int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
		{
			// In stream mode no length check is made and the output has exactly inputCount bytes.
			if (this.isStream)
			{
				byte[] result = new byte[inputCount];
				this.ProcessBlocks(Slice(inputBuffer, inputOffset, inputCount), result, inputCount);
				Array.Copy(result, 0, outputBuffer, outputOffset, inputCount);
				return inputCount;
			}

			this.CheckLength(inputCount);
			// Each segment is read from and written to the caller's arrays at matching offsets,
			// with no intermediate copy of the whole input.
			for (int offset = 0; offset < inputCount; offset += this.segmentSize)
			{
				this.EncryptSegment(inputBuffer, inputOffset + offset, outputBuffer, outputOffset + offset);
			}

			return inputCount;
		}

		public override byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
		{
			// Block modes first pad the tail to a whole number of segments; stream mode encrypts
			// the bytes as given, so its result has inputCount bytes.
			this.buffer = this.isStream ? Slice(inputBuffer, inputOffset, inputCount) : this.Pad(inputBuffer, inputOffset, inputCount);
			this.FlushBuffer();
			byte[] result = this.buffer;
			this.Reset();
			return result;
		}

		private void EncryptSegment(byte[] input, int inputOffset, byte[] output, int outputOffset)
		{
			byte[] chain;
			switch (this.mode)
			{
				case CipherMode.ECB:
					// ECB: each block is encrypted on its own, with nothing carried from earlier
					// blocks.
					Array.Copy(input, inputOffset, this.buffer, 0, this.blockSize);
					this.EncryptBlock();
					Array.Copy(this.buffer, 0, output, outputOffset, this.blockSize);
					break;
				case CipherMode.CBC:
					// CBC: the plaintext is XORed with the bytes from Register before encryption,
					// and the ciphertext is then written into that same array as the value the
					// next block is combined with.
					chain = this.Register();
					for (int i = 0; i < this.blockSize; i++)
					{
						this.buffer[i] = (byte)(input[inputOffset + i] ^ chain[i]);
					}

					this.EncryptBlock();
					Array.Copy(this.buffer, 0, chain, 0, this.blockSize);
					Array.Copy(this.buffer, 0, output, outputOffset, this.blockSize);
					break;
				case CipherMode.CFB:
				case CipherMode.OFB:
					// CFB and OFB encrypt the register, not the data, and XOR only segmentSize
					// bytes of that result into the output, so an 8-bit segment turns one full
					// cipher call into a single output byte.
					Array.Copy(this.Register(), 0, this.buffer, 0, this.blockSize);
					this.EncryptBlock();
					if (this.mode == CipherMode.OFB)
					{
						// OFB feeds the encrypted register itself back through Shift, so the
						// keystream does not depend on the data.
						this.Shift(this.buffer, 0);
					}

					for (int i = 0; i < this.segmentSize; i++)
					{
						output[outputOffset + i] = (byte)(input[inputOffset + i] ^ this.buffer[i]);
					}

					if (this.mode == CipherMode.CFB)
					{
						// CFB feeds back the ciphertext just written to output, so each segment
						// depends on the previous one.
						this.Shift(output, outputOffset);
					}

					break;
				default:
					// Any other CipherMode, such as CTS, fails here on the first segment rather
					// than at construction.
					throw new CryptographicException("Cipher mode " + this.mode + " is not supported.");
			}
		}

		private byte[] Pad(byte[] input, int offset, int count)
		{
			int size = this.segmentSize;
			// Rounds up to the next multiple of segmentSize and adds a whole extra segment when
			// count is already aligned: with size 16, count 20 gives 32 (fill 12) and count 32
			// gives 48 (fill 16).
			int length = count - count % size + size;
			// None keeps the data length as it is, and Zeros adds nothing to aligned data;
			// unaligned Zeros input still rounds up, and the new array's default zero bytes are
			// the padding.
			if (this.padding == PaddingMode.None || (this.padding == PaddingMode.Zeros && count % size == 0))
			{
				length = count;
			}

			this.CheckLength(length);
			byte[] data = new byte[length];
			Array.Copy(input, offset, data, 0, count);
			int fill = length - count;
			switch (this.padding)
			{
				case PaddingMode.PKCS7:
					// PKCS7: every pad byte holds the pad length, for example twelve bytes of
					// value 12.
					for (int i = count; i < length; i++)
					{
						data[i] = (byte)fill;
					}

					break;
				case PaddingMode.ANSIX923:
					// ANSI X9.23: the pad bytes stay zero except the last one, which holds the pad
					// length.
					data[length - 1] = (byte)fill;
					break;
				case PaddingMode.ISO10126:
					// ISO 10126: the fill - 1 bytes after count are filled through
					// CryptoFactory.FillRandomRange, then the last byte holds the pad length.
					CryptoFactory.FillRandomRange(data, count, fill - 1);
					data[length - 1] = (byte)fill;
					break;
			}

			return data;
		}
	}
}
