using System;
using System.Collections.Generic;
#pragma warning disable 1591

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class BleService : CloneableBase {
		internal Windows.Devices.Bluetooth.GenericAttributeProfile.GattDeviceService Service; 
		internal string Label; 
		private string uuid; 
		internal List<String> Characteristics; 
		internal List<String> IncludedServices; 
		internal static char[] Delimiters;
		
		public BleService() : this(null, null) {
		}
		
		public BleService(Windows.Devices.Bluetooth.GenericAttributeProfile.GattDeviceService b, string c) {
			Label = c;
			Service = b;
			uuid = (b != null) ? GattUuids.FormatServiceUuid(b.Uuid) : "";
			Characteristics = new List<String>();
			IncludedServices = new List<String>();
		}
		
		public string GetUuid() { 
			return uuid;
		}
		
		public string GetLabel() { 
			return Label;
		}
		
		public string GetIncludedServices() { 
			return String.Join(",", IncludedServices);
		}
		
		public string GetCharacteristicIds() { 
			return String.Join(",", Characteristics); 
		}
		
		public string GetUuidText() {
			return (Service != null) ? Service.Uuid.ToString().ToUpper() : "";
		}
		
		public override bool Equals(object b) {
			BleService d = b as BleService;
			
			return (d != null) ? Label.Equals(d.Label, StringComparison.OrdinalIgnoreCase) : base.Equals(b);
		}

		public object Clone3() {
			throw new EngineException(702, "Clone is not supported by Service."); 
		}
	}
}
#pragma warning restore 1591
