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

		public bool HasName(string name)
		{
			return ConstantTimeComparer.EqualsIgnoreCase(this.name, name);
		}

		public bool IsQuery()
		{
			return this.value == null;
		}

		public string GetName()
		{
			return this.name;
		}

		public string GetValue()
		{
			return this.value;
		}

		public string GetTrimmedValue()
		{
			return this.value.Trim();
		}

		public bool GetBool()
		{
			string text = this.GetTrimmedValue();
			if (ConstantTimeComparer.EqualsIgnoreCase(text, "true"))
			{
				return true;
			}

			if (ConstantTimeComparer.EqualsIgnoreCase(text, "false"))
			{
				return false;
			}

			return this.GetInt() != 0;
		}

		public int GetInt()
		{
			int result;
			if (!int.TryParse(this.GetTrimmedValue(), out result))
			{
				throw new BleException(202, "Invalid value \"" + this.value + "\" for config property \"" + this.name + "\".");
			}

			return result;
		}
	}
}
