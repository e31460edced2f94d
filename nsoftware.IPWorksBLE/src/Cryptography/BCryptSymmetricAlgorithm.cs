/*
 * Base for AES algorithms run through Windows CNG. The constructor opens an AES provider handle,
 * SetKey imports the key as a native key handle, and subclasses set the chaining mode on that
 * shared handle. Each transform wraps a CipherTransform, which reads the IV, associated data,
 * expected tag and tag size from the owning algorithm. It keeps native mode info across calls,
 * holds back partial blocks while chaining, and clears the chain flag on the final block so BCrypt
 * finishes the tag. Dispose destroys the key and closes the provider.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace nsoftware.IPWorksBLE.Cryptography
{
	internal abstract class BCryptSymmetricAlgorithm : AeadCipherBase
	{
		/// <summary>
		/// BCrypt property and value names, passed as UTF-16 strings to GetProperty and
		/// SetProperty.
		/// </summary>
		internal static string ChainingModeCbcName = "ChainingModeCBC";
		internal static string ChainingModeCcmName = "ChainingModeCCM";
		internal static string ChainingModeCfbName = "ChainingModeCFB";
		internal static string ChainingModeEcbName = "ChainingModeECB";
		internal static string ChainingModeGcmName = "ChainingModeGCM";
		internal static string AuthTagLengthName = "AuthTagLength";
		internal static string BlockLengthName = "BlockLength";
		internal static string ChainingModeName = "ChainingMode";
		internal static string IVName = "IV";
		internal static string KeyLengthName = "KeyLength";
		internal static string ObjectLengthName = "ObjectLength";
		internal static byte[] RsaMagic1 = new byte[] {0x52, 0x53, 0x41, 0x31};
		internal static byte[] RsaMagic2 = new byte[] {0x52, 0x53, 0x41, 0x32};
		/// <summary>
		/// Magic placed at the start of the key data blob that ImportKey builds.
		/// </summary>
		internal static byte[] KeyBlobMagic = new byte[] {0x4B, 0x44, 0x42, 0x4D};
		internal static string KeyDataBlobName = "KeyDataBlob";
		internal static string RsaFullPrivateBlobName = "RSAFULLPRIVATEBLOB";
		internal static string RsaPrivateBlobName = "RSAPRIVATEBLOB";
		internal static string RsaPublicBlobName = "RSAPUBLICBLOB";
		internal static int NoFlags = 0;
		/// <summary>
		/// Set in modeInfo.dwFlags while more chained calls will follow; cleared before the final
		/// block.
		/// </summary>
		internal static int ChainBufferFlag = 1;
		internal static int ReservedFlag = 2;
		public static string ProviderName = "Microsoft Primitive Provider";

		/// <summary>
		/// Drives one encrypt or decrypt operation; once TransformFinalBlock has run, only Restart
		/// makes it usable again.
		/// </summary>
		private sealed class CipherTransform : IPayloadTransform, ICryptoTransform, IDisposable
		{
			private BCryptNative.AuthCipherModeInfo modeInfo;
			private byte[] ivBuffer;
			public void SetBuffering(bool value)
			{
				this.buffering = value;
			}
			private BCryptSymmetricAlgorithm algorithm = null;
			private bool encrypting = false;
			private bool finalized = false;
			private byte[] pendingBytes = null;
			private bool buffering = false;
			/// <summary>
			/// Initialize runs here, before the wrapper calls SetBuffering, so the chain-flag
			/// decision at construction sees buffering as false. Restart reapplies that decision
			/// using the current setting.
			/// </summary>
			public CipherTransform(BCryptSymmetricAlgorithm owner, bool encrypt)
			{
				this.algorithm = owner;
				this.encrypting = encrypt;
				if (encrypt)
				{
					this.Initialize(owner.IV, owner.GetAssociatedData(), SecurityProviderBase.EmptyByteArray, owner.GetTagSize());
				}
				else
				{
					this.Initialize(owner.IV, owner.GetAssociatedData(), owner.GetExpectedTag(), owner.GetTagSize());
				}

			}

			private void Initialize(byte[] nonce, byte[] authData, byte[] tag, int tagSize)
			{
				try
				{
					// AuthTagLength returns the minimum, maximum and increment as 32-bit values;
					// offset 4 reads the maximum.
					byte[] tagLengths = BCryptSymmetricAlgorithm.GetProperty(this.algorithm.algorithmHandle, BCryptSymmetricAlgorithm.AuthTagLengthName);
					int maxTagLength = BitConverter.ToInt32(tagLengths, 4);
					this.ivBuffer = new byte[maxTagLength];
					// With no tag, a zeroed buffer of the maximum length gives BCrypt room to
					// write the computed tag during encryption.
					if (tag == null || tag.Length == 0)
					{
						tag = new byte[maxTagLength];
					}

					// Frees native buffers from a previous Initialize before the struct is
					// overwritten. On first use every pointer is zero, so nothing is freed.
					this.modeInfo.Dispose();
					this.modeInfo = new BCryptNative.AuthCipherModeInfo(nonce, authData, tag);
					if (this.algorithm.IsNotCcmMode())
					{
						if (!this.buffering)
						{
							this.modeInfo.dwFlags = this.modeInfo.dwFlags | BCryptSymmetricAlgorithm.ChainBufferFlag;
						}
					}
				}
				catch
				{
					// Releases any native memory already allocated, then rethrows.
					this.Dispose();
					throw;
				}
			}

			/// <summary>
			/// Copies the current native tag out; after a final encrypt this is the computed tag.
			/// </summary>
			public byte[] Payload()
			{
				byte[] tag = new byte[this.modeInfo.cbTag];
				Marshal.Copy(this.modeInfo.pbTag, tag, 0, this.modeInfo.cbTag);
				return tag;
			}

			public void Payload(byte[] tag)
			{
				this.modeInfo.SetTag(tag);
			}

			public bool CanReuseTransform
			{
				get
				{
					return false;
				}
			}

			public bool CanTransformMultipleBlocks
			{
				get
				{
					return true;
				}
			}

			public int InputBlockSize
			{
				get
				{
					return this.algorithm.BlockSize;
				}
			}

			public int OutputBlockSize
			{
				get
				{
					return this.algorithm.BlockSize;
				}
			}

			/// <summary>
			/// In CCM mode nothing is processed and 0 bytes are reported, which leaves all the work
			/// to TransformFinalBlock.
			/// </summary>
			public int TransformBlock(byte[] input, int offset, int count, byte[] output, int outputOffset)
			{
				if (this.algorithm.IsNotCcmMode())
				{
					byte[] result = this.Process(input, offset, count);
					Array.Copy(result, 0, output, outputOffset, result.Length);
					return result.Length;
				}
				else
				{
					return 0;
				}
			}

			public byte[] TransformFinalBlock(byte[] input, int offset, int count)
			{
				// A second final call returns an empty array instead of running BCrypt again.
				if (this.finalized)
				{
					return SecurityProviderBase.EmptyByteArray;
				}
				else
				{
					this.finalized = true;
					if (!this.encrypting)
					{
						if (this.algorithm.chainingMode == BCryptSymmetricAlgorithm.ChainingModeGcmName)
						{
							// Tag size is in bits, so with a 128-bit size a 16-byte expected tag
							// passes and a 12-byte one throws.
							if (this.algorithm.GetTagSize() / 8 != this.Payload().Length)
							{
								throw new BleException(2001, "Failed to decrypt: invalid cipher/tag.");
							}

						}

					}

					// Clearing the chain flag marks this as the last chained call, so Process
					// holds nothing back, including any partial block.
					this.modeInfo.dwFlags = this.modeInfo.dwFlags & ~BCryptSymmetricAlgorithm.ChainBufferFlag;
					return this.Process(input, offset, count);
				}
			}

			private byte[] Process(byte[] input, int offset, int count)
			{
				byte[] combined, data;
				int remainder;
				if (!this.buffering)
				{
					// Prepends the bytes held back last time; for example, 5 pending plus 27 new
					// gives 32 bytes at offset 0.
					if (this.pendingBytes != null && this.pendingBytes.Length > 0)
					{
						combined = new byte[this.pendingBytes.Length + count];
						ArrayHelper.Copy(this.pendingBytes, 0, combined, 0, this.pendingBytes.Length);
						ArrayHelper.Copy(input, offset, combined, this.pendingBytes.Length, count);
						this.pendingBytes = null;
						input = combined;
						offset = 0;
						count = input.Length;
					}

				}

				data = null;
				try
				{
					data = input;
					if ((this.modeInfo.dwFlags & BCryptSymmetricAlgorithm.ChainBufferFlag) == BCryptSymmetricAlgorithm.ChainBufferFlag)
					{
						// BlockSize is in bits, so at 128 a block is 16 bytes: 37 bytes send 32
						// and keep 5 in pendingBytes.
						remainder = count % (this.algorithm.BlockSize / 8);
						if (remainder > 0)
						{
							count -= remainder;
							this.pendingBytes = ConstantTimeComparer.CopyRange(data, offset + count, remainder);
						}
					}

					// Copies the exact slice because the native call takes whole arrays, not an
					// offset.
					if (offset > 0 || count != input.Length)
					{
						data = new byte[count];
						Array.Copy(input, offset, data, 0, data.Length);
					}

					if (this.buffering && count == 0)
					{
						return SecurityProviderBase.EmptyByteArray;
					}

					if (this.encrypting)
					{
						return BCryptNative.EncryptData(this.algorithm.keyHandle, data, this.ivBuffer, ref this.modeInfo);
					}

					return BCryptNative.DecryptData(this.algorithm.keyHandle, data, this.ivBuffer, ref this.modeInfo);
				}
				finally
				{
					// Zeroes only the temporary copy, never the caller's array.
					if (data != input)
					{
						Array.Clear(data, 0, data.Length);
					}

				}
			}

			~CipherTransform()
			{
				this.Dispose(false);
			}

			public void Dispose()
			{
				this.Dispose(true);
				GC.SuppressFinalize(this);
			}

			private void Dispose(bool disposing)
			{
				this.modeInfo.Dispose();
			}

			/// <summary>
			/// Reinitializes native state for a new nonce, associated data and tag, then pushes the
			/// tag size back to the owner.
			/// </summary>
			public void Restart(byte[] nonce, byte[] authData, byte[] tag, int tagSize)
			{
				this.finalized = false;
				this.Initialize(nonce, authData, tag, tagSize);
				this.algorithm.SetTagSize(tagSize);
			}
		}

		/// <summary>
		/// Encryption wrapper. ProcessPending transforms the inherited buffer in place, and the
		/// final tag is read through Payload().
		/// </summary>
		private sealed class EncryptorTransform : AeadTransformBase, IPayloadTransform, ICryptoTransform, IDisposable
		{
			private CipherTransform transform = null;
			public EncryptorTransform(BCryptSymmetricAlgorithm owner) : base(owner.IV, owner.BlockSize, owner.BlockSize, CipherMode.CBC, PaddingMode.None)
			{
				this.transform = new CipherTransform(owner, true);
				this.isStream = true;
				this.transform.SetBuffering(owner.IsAuthenticated());
			}

			public override void Restart(byte[] nonce, byte[] authData, int tagSize)
			{
				this.transform.Restart(nonce, authData, SecurityProviderBase.EmptyByteArray, tagSize);
			}

			protected override void ProcessPending()
			{
				this.transform.TransformBlock(this.buffer, 0, this.buffer.Length, this.buffer, 0);
			}

			public override byte[] TransformFinalBlock(byte[] input, int offset, int count)
			{
				return this.transform.TransformFinalBlock(input, offset, count);
			}

			public byte[] Payload()
			{
				return this.transform.Payload();
			}

			public void Payload(byte[] tag)
			{
			}
		}

		/// <summary>
		/// Decryption wrapper. The expected tag arrives through Payload(byte[]) or Restart before
		/// the final block.
		/// </summary>
		private sealed class DecryptorTransform : CipherTransformBase, IPayloadTransform, ICryptoTransform, IDisposable
		{
			private CipherTransform transform = null;
			public DecryptorTransform(BCryptSymmetricAlgorithm owner) : base(owner.IV, owner.BlockSize, owner.BlockSize, CipherMode.CBC, PaddingMode.None)
			{
				this.transform = new CipherTransform(owner, false);
				this.isStream = true;
				this.transform.SetBuffering(owner.IsAuthenticated());
			}

			public override void Restart(byte[] nonce, byte[] authData, byte[] tag, int tagSize)
			{
				this.transform.Restart(nonce, authData, tag, tagSize);
			}

			protected override void ProcessPending()
			{
				this.transform.TransformBlock(this.buffer, 0, this.buffer.Length, this.buffer, 0);
			}

			public override byte[] TransformFinalBlock(byte[] input, int offset, int count)
			{
				return this.transform.TransformFinalBlock(input, offset, count);
			}

			public byte[] Payload()
			{
				throw new NotSupportedException();
			}

			public void Payload(byte[] tag)
			{
				this.transform.Payload(tag);
			}
		}

		protected IntPtr algorithmHandle = IntPtr.Zero;
		private IntPtr keyHandle = IntPtr.Zero;
		private IntPtr keyObject = IntPtr.Zero;
		/// <summary>
		/// Defaults to the GCM name. TransformFinalBlock checks the tag length only under the GCM
		/// name, and TransformBlock does nothing under the CCM name.
		/// </summary>
		private string chainingMode = ChainingModeGcmName;
		private bool authenticated = false;
		public BCryptSymmetricAlgorithm()
		{
			int status;
			// Legal sizes in bits: block 128 only, keys 128, 192 or 256, and tags 96 to 128 in
			// steps of 8.
			KeySizes[] sizes = new KeySizes[1];
			sizes[0] = new KeySizes(128, 128, 0);
			this.LegalBlockSizesValue = sizes;
			sizes = new KeySizes[1];
			sizes[0] = new KeySizes(128, 256, 64);
			this.LegalKeySizesValue = sizes;
			sizes = new KeySizes[1];
			sizes[0] = new KeySizes(96, 128, 8);
			this.legalTagSizes = sizes;
			this.BlockSizeValue = 128;
			this.KeySizeValue = 128;
			this.FeedbackSizeValue = 128;
			try
			{
				// If the default tag size of 96 is rejected, the exception is ignored rather than
				// failing construction.
				this.SetTagSize(96);
			}
			catch (CryptographicException)
			{
			}

			// Opened last, so the handle exists before a subclass constructor sets its chaining
			// mode on it; failure throws.
			status = BCryptNative.OpenAlgorithmProvider(out this.algorithmHandle, "AES", ProviderName, 0);
			if (status != 0)
			{
				throw new BleException("Cannot open AES algorithm provider.");
			}

		}

		public bool IsAuthenticated()
		{
			return this.authenticated;
		}

		public bool IsNotCcmMode()
		{
			return this.chainingMode != ChainingModeCcmName;
		}

		/// <summary>
		/// The arguments are not read. The transform copies the IV, associated data, expected tag
		/// and tag size from this object, so set them beforehand.
		/// </summary>
		public override IPayloadTransform CreateEncryptor(byte[] key, byte[] iv, byte[] authData)
		{
			return new EncryptorTransform(this);
		}

		public override IPayloadTransform CreateDecryptor(byte[] key, byte[] iv, byte[] authData, byte[] tag)
		{
			return new DecryptorTransform(this);
		}

		public override void GenerateKey()
		{
			// KeySizeValue is in bits; for example, 128 gives a 16-byte random key.
			this.SetKey(CryptoFactory.GenerateRandomBytes(this.KeySizeValue / 8));
		}

		public override void SetKey(byte[] key)
		{
			base.SetKey(key);
			this.ImportKey();
		}

		private void DestroyKeys()
		{
			// The key handle is destroyed before keyObject, the memory it was imported into, is
			// freed.
			if (this.keyHandle != IntPtr.Zero)
			{
				BCryptNative.DestroyKey(this.keyHandle);
				this.keyHandle = IntPtr.Zero;
			}

			if (this.keyObject != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(this.keyObject);
				this.keyObject = IntPtr.Zero;
			}

		}

		/// <summary>
		/// Destroys the key before closing the provider that created it. Both handles are zeroed,
		/// so repeat calls skip them.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			this.DestroyKeys();
			if (this.algorithmHandle != IntPtr.Zero)
			{
				BCryptNative.CloseAlgorithmProvider(this.algorithmHandle, 0);
				this.algorithmHandle = IntPtr.Zero;
			}

		}

		private void ImportKey()
		{
			// ObjectLength gives the number of bytes BCrypt needs for the key object, read as a
			// 32-bit integer.
			byte[] objectLengthBytes = GetProperty(this.algorithmHandle, ObjectLengthName);
			int objectLength = BitConverter.ToInt32(objectLengthBytes, 0);
			this.DestroyKeys();
			this.keyObject = Marshal.AllocHGlobal(objectLength);
			int versionSize = 4;
			int lengthSize = 4;
			byte[] blob = new byte[KeyBlobMagic.Length + versionSize + lengthSize + this.Key.Length];
			int position = 0;
			ArrayHelper.Copy(KeyBlobMagic, 0, blob, position, KeyBlobMagic.Length);
			position += KeyBlobMagic.Length;
			// The version occupies four bytes; only the first is set to 1, and the rest stay zero.
			blob[position] = 1;
			position += versionSize;
			// The layout is magic, version, length, key: a 16-byte key yields a 28-byte blob. The
			// length bytes come from BitConverter in machine byte order.
			byte[] keyLengthBytes = BitConverter.GetBytes(this.Key.Length);
			ArrayHelper.Copy(keyLengthBytes, 0, blob, position, lengthSize);
			position += lengthSize;
			ArrayHelper.Copy(this.Key, 0, blob, position, this.Key.Length);
			uint status = BCryptNative.ImportKey(this.algorithmHandle, IntPtr.Zero, KeyDataBlobName, out this.keyHandle, this.keyObject, objectLength, blob, blob.Length, 0u);
			if (status != 0u)
			{
				throw new BleException(string.Format("Can not import key, status code:{0}", status));
			}

		}

		protected static byte[] GetProperty(IntPtr handle, string property)
		{
			// Two calls: the first, with no buffer, only reports the size; the second fills a
			// buffer of that size.
			int size = 0;
			uint status = BCryptNative.GetProperty(handle, property, null, 0, ref size, 0u);
			byte[] value;
			if (status != 0u)
			{
				throw new BleException(string.Format("Can not get size, ret_code code:{0}", status));
			}

			value = new byte[size];
			status = BCryptNative.GetProperty(handle, property, value, value.Length, ref size, 0u);
			if (status != 0u)
			{
				throw new BleException(string.Format("Can not get property:{0}, ret_code code:{1}", property, status));
			}

			return value;
		}

		protected static void SetProperty(IntPtr handle, string property, byte[] value)
		{
			int status = BCryptNative.SetProperty(handle, property, value, value.Length, 0);
			if (status != 0)
			{
				throw new BleException("Cannot set property:" + property);
			}

		}

	}
}
