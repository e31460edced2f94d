/*
 * Exception for this engine, built from a code and message or by wrapping another exception.
 */
using System;

namespace nsoftware.IPWorksBLE.Cryptography
{
	internal class BleException : EngineException
	{
		/// <summary>
		/// The wrapped exception's code is kept when it is an EngineException; otherwise the code
		/// is -1.
		/// </summary>
		public BleException(Exception e) : base(e, e is EngineException ? ((EngineException)e).GetCode() : -1, EngineException.GetMessage(e))
		{
		}

		public BleException(int code, string message) : base(code, message)
		{
		}

		public BleException(string message) : base(message)
		{
		}
	}
}
