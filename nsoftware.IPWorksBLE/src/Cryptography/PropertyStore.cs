using System;

namespace nsoftware.IPWorksBLE.Cryptography
{
	internal class PropertyStore
	{
		private int charsetMode = 0;
		private string charset = null;

		public PropertyStore(bool useUtf8)
		{
			this.charset = useUtf8 ? "UTF-8" : ConstantTimeComparer.X().WebName;
		}

		public int B()
		{
			return this.charsetMode;
		}

		public void B(int mode)
		{
			this.charsetMode = mode;
		}

		public string N()
		{
			return this.charset;
		}

		public void N(string charset)
		{
			this.charset = charset;
		}
	}
}
