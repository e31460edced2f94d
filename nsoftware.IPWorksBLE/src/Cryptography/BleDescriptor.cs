using System;
using System.Text;
#pragma warning disable 1591

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class BleDescriptor : CloneableBase {
		private IBytesProvider provider; 
		internal Windows.Devices.Bluetooth.GenericAttributeProfile.GattDescriptor Descriptor; 
		private string uuid; 
		internal string Label; 

		public BleDescriptor() : this(null, null, null) {
		}
		
		public BleDescriptor(IBytesProvider c, Windows.Devices.Bluetooth.GenericAttributeProfile.GattDescriptor d, string f){
			provider = c; 
			Descriptor = d; 
			uuid = (d != null) ? GattUuids.FormatDescriptorUuid(d.Uuid) : ""; 
			Label = f;
		}
		
		public Byte[] ReadValue() { 
			return (provider != null) ? (Byte[]) provider.GetBytes(this) : (Byte[]) TextConstants.EmptyBytes;
		}
		
		public string n() {
			return (provider is SecurityProviderBase) ? ((SecurityProviderBase) provider).GetCharset() : null;
		}
		
		public string GetUuid() {
			return uuid; 
		}
		
		public string GetLabel() {
			return Label;
		}
		
		public string GetUuidText() {
			return (Descriptor != null) ? Descriptor.Uuid.ToString().ToUpper() : "";
		}
		
		public override bool Equals(object c){
			BleDescriptor d = c as BleDescriptor;
			return (d != null) ? Label.Equals(d.Label, StringComparison.OrdinalIgnoreCase) : base.Equals(c); 
		}

		public object Clone2() {
			throw new EngineException(702, "Clone is not supported by Descriptor."); 
		}
	}
}
#pragma warning restore 1591
