/*
 * Reports the response to a write and names its target by service, characteristic and descriptor
 * ids, plus a UUID and description. The sender sets the fields internally and handlers read them
 * through getters.
 */
using nsoftware.IPWorksBLE.Cryptography;

namespace nsoftware.IPWorksBLE {
	public class BleclientWriteResponseEventArgs : System.EventArgs
	{
		internal string Charset = null;
		internal string _ServiceId = null;
		internal string _CharacteristicId = null;
		/// <summary>
		/// DescriptorId identifies the descriptor when the write was aimed at one; it stays null
		/// unless the sender sets it.
		/// </summary>
		internal string _DescriptorId = null;
		internal string _Uuid = null;
		internal string _Description = null;

		
		public string ServiceId { get { return _ServiceId; } }
		
		public string CharacteristicId { get { return _CharacteristicId; } }
		
		public string DescriptorId { get { return _DescriptorId; } }
		
		public string Uuid { get { return _Uuid; } }
		
		public string Description { get { return _Description; } }
		
		
		public BleclientWriteResponseEventArgs() {}
		
	}
	
}
