/*
 * Carries a numeric code and a description alongside the exception message, with -1 as the code
 * when none is given. GetMessage picks the text to show for any exception.
 */
using System;
using System.Reflection;

namespace nsoftware.IPWorksBLE.Cryptography
{
	internal class EngineException : Exception
	{
		private int code;
		private string description;

		public EngineException(Exception inner, int code, string message) : base(message, inner)
		{
			this.code = code;
			this.description = message;
		}

		public EngineException(int code, string message) : this(null, code, message)
		{
		}

		public EngineException(string message) : this(null, -1, message)
		{
		}

		public static string GetMessage(Exception e)
		{
			// Unwraps any number of nested TargetInvocationException layers from reflected calls,
			// so a wrapped EngineException still yields its own description.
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
