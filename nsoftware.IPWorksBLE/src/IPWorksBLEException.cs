/*
 * An exception carrying an integer Code, which stays 0 unless it is built from an EngineException
 * that supplies both the message and the code. Serialization writes Code under the name "Code" and
 * reads it back on deserialization.
 */
using System;
using System.Runtime.Serialization;
using nsoftware.IPWorksBLE.Cryptography;

namespace nsoftware.IPWorksBLE {
	[Serializable]
	public class IPWorksBLEException : Exception {
		private int code = 0;

		public int Code { get { return code; } }

		public IPWorksBLEException() : base() {}
		public IPWorksBLEException(string msg) : base(msg) {}
		public IPWorksBLEException(string msg, Exception e) : base(msg, e) {}
		protected IPWorksBLEException(SerializationInfo info, StreamingContext context) : base(info, context) {
			// GetInt32 throws SerializationException if the data has no "Code" entry.
			code = info.GetInt32("Code");
		}

		[System.Security.SecurityCritical]
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("Code", code);
		}

		internal IPWorksBLEException(EngineException e) : base(e.GetDescription()) {
			code = e.GetCode();
		}
	}
}
