/*
 * Carries one advertisement or scan response seen while scanning. The sender fills the internal
 * fields, and handlers read them through getters that never change them. Manufacturer data is kept
 * as raw bytes and turned into text only when asked, using the charset stored with the event.
 */
using nsoftware.IPWorksBLE.Cryptography;

namespace nsoftware.IPWorksBLE {
	public class BleclientAdvertisementEventArgs : System.EventArgs
	{
		/// <summary>
		/// Charset handed to the text decoder by ManufacturerData; it stays null unless the sender
		/// sets it.
		/// </summary>
		internal string Charset = null;
		internal string _ServerId = null;
		internal string _Name = null;
		internal int _RSSI = 0;
		internal int _TxPower = 0;
		internal string _ServiceUuids = null;
		internal string _ServicesWithData = null;
		internal string _SolicitedServiceUuids = null;
		internal int _ManufacturerCompanyId = 0;
		internal byte[] _ManufacturerDataB = null;
		internal bool _IsConnectable = false;
		internal bool _IsScanResponse = false;

		
		public string ServerId { get { return _ServerId; } }
		
		public string Name { get { return _Name; } }
		
		public int RSSI { get { return _RSSI; } }
		
		public int TxPower { get { return _TxPower; } }
		
		public string ServiceUuids { get { return _ServiceUuids; } }
		
		public string ServicesWithData { get { return _ServicesWithData; } }
		
		public string SolicitedServiceUuids { get { return _SolicitedServiceUuids; } }
		
		public int ManufacturerCompanyId { get { return _ManufacturerCompanyId; } }
		
		public byte[] ManufacturerDataB { get { return _ManufacturerDataB; } }
		/// <summary>
		/// Decodes ManufacturerDataB again on every read instead of caching a string, so each read
		/// returns a new decode of the same bytes.
		/// </summary>
		public string ManufacturerData {
			get { return TextCodec.DecodeText(ManufacturerDataB, Charset); }
		}
		
		public bool IsConnectable { get { return _IsConnectable; } }
		
		public bool IsScanResponse { get { return _IsScanResponse; } }
		
		
		public BleclientAdvertisementEventArgs() {}
		
	}
	
}
