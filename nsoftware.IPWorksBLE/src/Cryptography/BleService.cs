/*
 * Wraps one Windows GATT service with a label used for identity and two string lists for its
 * parent and included services. The lists start empty and are filled from outside this class. The
 * getters join them with commas, so ["S1","S2"] gives "S1,S2" and an empty list gives an empty
 * string. Equality compares labels, ignoring case.
 */
using System;
using System.Collections.Generic;
#pragma warning disable 1591

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class BleService : CloneableBase {
		internal Windows.Devices.Bluetooth.GenericAttributeProfile.GattDeviceService Service; 
		internal string Label; 
		private string description; 
		internal List<String> ParentServices; 
		internal List<String> IncludedServices; 
		internal static char[] Delimiters;
		
		public BleService() : this(null, null) {
		}
		
		public BleService(Windows.Devices.Bluetooth.GenericAttributeProfile.GattDeviceService gattService, string label) {
			Label = label;
			Service = gattService;
			// Name from the UUID lookup, or an empty string when there is no GATT object.
			description = (gattService != null) ? GattUuids.GetServiceName(gattService.Uuid) : "";
			ParentServices = new List<String>();
			IncludedServices = new List<String>();
		}
		
		public string GetDescription() { 
			return description;
		}
		
		public string GetLabel() { 
			return Label;
		}
		
		public string GetIncludedServices() { 
			return String.Join(",", IncludedServices);
		}
		
		public string GetParentServices() { 
			return String.Join(",", ParentServices); 
		}
		
		public string GetUuidText() {
			return (Service != null) ? Service.Uuid.ToString().ToUpper() : "";
		}
		
		public override bool Equals(object other) {
			BleService service = other as BleService;
			
			return (service != null) ? String.Equals(Label, service.Label, StringComparison.OrdinalIgnoreCase) : base.Equals(other);
		}

		/// <summary>
		/// Always throws error 702.
		/// </summary>
		public object CloneUnsupported() {
			throw new EngineException(702, "Clone is not supported by Service."); 
		}
	}
}
#pragma warning restore 1591
