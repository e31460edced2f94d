/*
 * Wraps one Windows GATT descriptor together with the provider that reads its bytes and a label
 * used for identity. Reads and charset lookup go through the provider. Without one, reads return
 * the shared empty byte array and the charset is null. Two descriptors are equal when their labels
 * match, ignoring case.
 */
using System;
using System.Text;
#pragma warning disable 1591

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class BleDescriptor : CloneableBase {
		private IBytesProvider provider; 
		internal Windows.Devices.Bluetooth.GenericAttributeProfile.GattDescriptor Descriptor; 
		private string description; 
		internal string Label; 

		public BleDescriptor() : this(null, null, null) {
		}
		
		public BleDescriptor(IBytesProvider owner, Windows.Devices.Bluetooth.GenericAttributeProfile.GattDescriptor gattDescriptor, string label){
			provider = owner; 
			Descriptor = gattDescriptor; 
			// Readable name looked up from the UUID, or an empty string when there is no GATT
			// object.
			description = (gattDescriptor != null) ? GattUuids.GetDescriptorName(gattDescriptor.Uuid) : ""; 
			Label = label;
		}
		
		public Byte[] ReadValue() { 
			return (provider != null) ? provider.GetBytes(this) : TextConstants.EmptyBytes;
		}
		
		public string GetCharset() {
			return (provider is SecurityProviderBase) ? ((SecurityProviderBase) provider).GetCharset() : null;
		}
		
		public string GetDescription() {
			return description; 
		}
		
		public string GetLabel() {
			return Label;
		}
		
		public string GetUuidText() {
			return (Descriptor != null) ? Descriptor.Uuid.ToString().ToUpper() : "";
		}
		
		public override bool Equals(object other){
			BleDescriptor descriptor = other as BleDescriptor;
			return (descriptor != null) ? String.Equals(Label, descriptor.Label, StringComparison.OrdinalIgnoreCase) : base.Equals(other); 
		}

		public object CloneUnsupported() {
			// Always throws error 702.
			throw new EngineException(702, "Clone is not supported by Descriptor."); 
		}
	}
}
#pragma warning restore 1591
