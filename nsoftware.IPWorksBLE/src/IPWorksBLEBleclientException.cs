/*
 * Exception type for the client component. The standard constructors pass on to the base
 * exception, while the protected constructor and GetObjectData support serialization. An internal
 * constructor wraps an EngineException raised inside the library.
 */
using System;
using System.Runtime.Serialization;
using nsoftware.IPWorksBLE.Cryptography;

namespace nsoftware.IPWorksBLE {
	[Serializable]
	public class IPWorksBLEBleclientException : IPWorksBLEException {
		public IPWorksBLEBleclientException() : base() {}
		public IPWorksBLEBleclientException(string msg) : base(msg) {}
		public IPWorksBLEBleclientException(string msg, System.Exception e) : base(msg,e) {} 
		protected IPWorksBLEBleclientException(SerializationInfo info, StreamingContext context ) : base( info, context ){}

		[System.Security.SecurityCritical]
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info,context);
		}
		
		internal IPWorksBLEBleclientException( EngineException e ) : base (e) {}
	}
}
