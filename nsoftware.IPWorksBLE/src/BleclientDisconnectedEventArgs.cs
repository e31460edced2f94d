/*
 * Holds the status code and description reported on disconnection; the sender fills them through
 * internal fields and handlers read them through getters.
 */
using nsoftware.IPWorksBLE.Cryptography;

namespace nsoftware.IPWorksBLE {
	public class BleclientDisconnectedEventArgs : System.EventArgs
	{
		internal string Charset = null;
		internal int _StatusCode = 0;
		internal string _Description = null;

		
		public int StatusCode { get { return _StatusCode; } }
		
		public string Description { get { return _Description; } }
		
		
		public BleclientDisconnectedEventArgs() {}
		
	}
	
}
