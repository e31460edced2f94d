using System;

namespace nsoftware.IPWorksBLE.Cryptography
{
	internal class BleException : EngineException
	{
		public BleException(Exception e) : base(e, e is EngineException ? ((EngineException)e).GetCode() : -1, EngineException.F(e))
		{
		}

		public BleException(int code, string m) : base(code, m)
		{
		}

		public BleException(string m) : base(m)
		{
		}
	}
}
