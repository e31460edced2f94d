using System;
using Org.BouncyCastle.Crypto.Macs;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Utilities;

namespace nsoftware.IPWorksBLE.Cryptography
{
	/// <summary>
	/// ChaCha20-Poly1305 AEAD (RFC 8439). With the legacy option set, the tag covers the associated data and
	/// the ciphertext each followed by its 64-bit length, unpadded (draft-agl-tls-chacha20poly1305).
	/// </summary>
	internal sealed class ChaCha20Poly1305Engine
	{
		private ChaCha20Engine cipher = new ChaCha20Engine();
		private Poly1305 mac = new Poly1305();
		private byte[] associatedData;
		private byte[] expectedTag;
		private byte[] tag;
		private bool encrypting;
		private bool legacy;
		private bool started;
		private long dataLength;

		// Keys the cipher and the MAC; the Poly1305 key is key stream block number counter, the data starts at the next block.
		// The tag is always 16 bytes: tagLen states it (the callers pass 128 bits or 16 bytes).
		public void Init(byte[] key, byte[] iv, byte[] ad, byte[] tag, int tagLen, long counter, bool encrypt)
		{
			this.cipher.Init(key, iv, counter);
			byte[] block = new byte[64];
			this.cipher.Encrypt(block);
			this.mac.Init(new KeyParameter(block, 0, 32));
			Array.Clear(block, 0, block.Length);
			this.associatedData = ad == null ? new byte[0] : (byte[])ad.Clone();
			this.expectedTag = tag == null ? null : (byte[])tag.Clone();
			this.encrypting = encrypt;
			this.started = false;
			this.dataLength = 0;
			this.tag = null;
		}

		public void SetLegacy(bool legacy)
		{
			this.legacy = legacy;
		}

		// Sets the expected tag.
		public void SetExpectedTag(byte[] tag)
		{
			this.expectedTag = (byte[])tag.Clone();
		}

		// The tag computed by the final block.
		public byte[] GetTag()
		{
			return this.tag == null ? null : (byte[])this.tag.Clone();
		}

		// Processes the first count bytes of input into output.
		public void ProcessBytes(byte[] input, byte[] output, byte[] tag, int count)
		{
			if (tag != null)
			{
				this.SetExpectedTag(tag);
			}

			byte[] data = new byte[count];
			Array.Copy(input, 0, data, 0, count);
			this.Process(data);
			Array.Copy(data, 0, output, 0, count);
		}

		// Encrypts the last bytes and computes the tag.
		public byte[] EncryptFinal(byte[] rest)
		{
			byte[] data = (byte[])rest.Clone();
			this.Process(data);
			this.Finish();
			return data;
		}

		// Decrypts the last bytes and checks the tag.
		public byte[] DecryptFinal(byte[] rest)
		{
			byte[] data = (byte[])rest.Clone();
			this.Process(data);
			this.Finish();
			if (this.expectedTag == null || !Arrays.FixedTimeEquals(this.expectedTag, this.tag))
			{
				Array.Clear(data, 0, data.Length);
				throw new BleException(2001, "Failed to decrypt: invalid cipher/tag.");
			}

			return data;
		}

		public byte[] DoFinal(byte[] input, int offset, int count)
		{
			byte[] rest = new byte[count];
			Array.Copy(input, offset, rest, 0, count);
			return this.encrypting ? this.EncryptFinal(rest) : this.DecryptFinal(rest);
		}

		private void Process(byte[] data)
		{
			if (!this.started)
			{
				this.started = true;
				this.mac.BlockUpdate(this.associatedData, 0, this.associatedData.Length);
				this.EndSection(this.associatedData.Length);
			}

			if (!this.encrypting)
			{
				this.mac.BlockUpdate(data, 0, data.Length);
			}

			this.cipher.Encrypt(data);
			if (this.encrypting)
			{
				this.mac.BlockUpdate(data, 0, data.Length);
			}

			this.dataLength += data.Length;
		}

		private void Finish()
		{
			this.Process(new byte[0]);
			this.EndSection(this.dataLength);
			if (!this.legacy)
			{
				this.AddLength(this.associatedData.Length);
				this.AddLength(this.dataLength);
			}

			this.tag = new byte[16];
			this.mac.DoFinal(this.tag, 0);
		}

		// Ends the associated data or the ciphertext: padding to 16 bytes, or in legacy mode its length.
		private void EndSection(long length)
		{
			if (this.legacy)
			{
				this.AddLength(length);
			}
			else if (length % 16 != 0)
			{
				this.mac.BlockUpdate(new byte[16], 0, 16 - (int)(length % 16));
			}
		}

		private void AddLength(long length)
		{
			byte[] value = new byte[8];
			for (int i = 0; i < value.Length; i++)
			{
				value[i] = (byte)(length >> (8 * i));
			}

			this.mac.BlockUpdate(value, 0, value.Length);
		}
	}
}
