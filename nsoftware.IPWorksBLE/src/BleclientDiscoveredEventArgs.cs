/*
 * Reports one item found during discovery and locates it by service, characteristic and descriptor
 * ids, with its UUID, a description and an integer GattType. The sender sets the fields internally
 * and handlers read them through getters.
 */
using nsoftware.IPWorksBLE.Cryptography;

namespace nsoftware.IPWorksBLE {
	public class BleclientDiscoveredEventArgs : System.EventArgs
	{
		internal string Charset = null;
		internal int _GattType = 0;
		internal string _ServiceId = null;
		internal string _CharacteristicId = null;
		internal string _DescriptorId = null;
		internal string _Uuid = null;
		internal string _Description = null;

		
		public int GattType { get { return _GattType; } }
		
		public string ServiceId { get { return _ServiceId; } }
		
		public string CharacteristicId { get { return _CharacteristicId; } }
		
		public string DescriptorId { get { return _DescriptorId; } }
		
		public string Uuid { get { return _Uuid; } }
		
		public string Description { get { return _Description; } }
		
		
		public BleclientDiscoveredEventArgs() {}
		
	}
	
}
