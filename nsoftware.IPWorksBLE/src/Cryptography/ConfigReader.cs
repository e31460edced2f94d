using System;

namespace nsoftware.IPWorksBLE.Cryptography
{
	internal class ConfigReader
	{
		private string name;
		private string value;

		public ConfigReader(string setting)
		{
			int index = setting.IndexOf('=');
			if (index < 0)
			{
				this.name = setting.Trim();
			}
			else
			{
				this.name = setting.Substring(0, index).Trim();
				this.value = setting.Substring(index + 1);
			}
		}

		public bool z(string name)
		{
			return ConstantTimeComparer.e(this.name, name);
		}

		public bool s()
		{
			return this.value == null;
		}

		public string K()
		{
			return this.name;
		}

		public string U()
		{
			return this.value;
		}

		public string d()
		{
			return this.value.Trim();
		}

		public bool I()
		{
			string text = this.d();
			if (ConstantTimeComparer.e(text, "true"))
			{
				return true;
			}

			if (ConstantTimeComparer.e(text, "false"))
			{
				return false;
			}

			return this.h() != 0;
		}

		public int h()
		{
			int result;
			if (!int.TryParse(this.d(), out result))
			{
				throw new BleException(202, "Invalid value \"" + this.value + "\" for config property \"" + this.name + "\".");
			}

			return result;
		}
	}
}
