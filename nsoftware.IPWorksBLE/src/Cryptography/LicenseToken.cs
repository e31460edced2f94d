/*
 * Keeps a license key as bytes and reads it back as default-encoding text without trailing NULs.
 * Dispose zeroes and drops the bytes, after which LicenseKey returns null.
 */
using System;
using System.ComponentModel;
using System.Text;

namespace nsoftware.IPWorksBLE.Cryptography
{
	internal sealed class LicenseToken : License
	{
		private byte[] key;

		public LicenseToken(byte[] key)
		{
			this.key = key;
		}

		public override string LicenseKey
		{
			get { return this.key == null ? null : Encoding.Default.GetString(this.key).TrimEnd('\0'); }
		}

		public override void Dispose()
		{
			if (this.key != null)
			{
				Array.Clear(this.key, 0, this.key.Length);
				this.key = null;
			}
		}
	}
}
