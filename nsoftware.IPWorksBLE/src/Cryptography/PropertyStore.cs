/*
 * Holds two independent settings: a charset mode starting at 0, and a charset name starting as
 * UTF-8 or the WebName of ConstantTimeComparer's default encoding.
 */
using System;

namespace nsoftware.IPWorksBLE.Cryptography
{
	internal class PropertyStore
	{
		private int charsetMode = 0;
		private string charset = null;

		public PropertyStore(bool useUtf8)
		{
			this.charset = useUtf8 ? "UTF-8" : ConstantTimeComparer.GetDefaultEncoding().WebName;
		}

		public int GetCharsetMode()
		{
			return this.charsetMode;
		}

		public void SetCharsetMode(int mode)
		{
			this.charsetMode = mode;
		}

		public string GetCharset()
		{
			return this.charset;
		}

		public void SetCharset(string charset)
		{
			this.charset = charset;
		}
	}
}
