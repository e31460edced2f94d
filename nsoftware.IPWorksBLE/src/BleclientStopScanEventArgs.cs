/*
 * Reports the end of a scan with an error code and its description; the sender sets them through
 * internal fields and handlers read them through getters.
 */
using nsoftware.IPWorksBLE.Cryptography;

namespace nsoftware.IPWorksBLE {
	public class BleclientStopScanEventArgs : System.EventArgs
	{
		internal string Charset = null;
		internal int _ErrorCode = 0;
		internal string _ErrorDescription = null;

		
		public int ErrorCode { get { return _ErrorCode; } }
		
		public string ErrorDescription { get { return _ErrorDescription; } }
		
		
		public BleclientStopScanEventArgs() {}
		
	}
	
}
