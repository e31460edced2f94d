using System;
using System.Reflection;

namespace nsoftware.IPWorksBLE.Cryptography
{
	internal class EngineException : Exception
	{
		private int code;
		private string description;

		public EngineException(Exception inner, int code, string m) : base(m, inner)
		{
			this.code = code;
			this.description = m;
		}

		public EngineException(int code, string m) : this(null, code, m)
		{
		}

		public EngineException(string m) : this(null, -1, m)
		{
		}

		public static string F(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null)
			{
				e = e.InnerException;
			}
			return e is EngineException ? ((EngineException)e).GetDescription() : e.Message;
		}

		public int GetCode()
		{
			return this.code;
		}

		public string GetDescription()
		{
			return this.description;
		}
	}
}
