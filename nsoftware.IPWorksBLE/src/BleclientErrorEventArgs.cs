/*
 * Carries an error code and its description for the client's error event; the sender sets the
 * fields internally and handlers read them through getters.
 */
using nsoftware.IPWorksBLE.Cryptography;

namespace nsoftware.IPWorksBLE {
	public class BleclientErrorEventArgs : System.EventArgs
	{
		internal static int[] StatusCodes;
		internal string Charset = null;
		internal int _ErrorCode = 0;
		internal string _Description = null;

		
		public int ErrorCode { get { return _ErrorCode; } }
		
		public string Description { get { return _Description; } }
		
		
		public BleclientErrorEventArgs() {}
		
	}
	
}
