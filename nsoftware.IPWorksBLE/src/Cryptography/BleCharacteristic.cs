using System;
#pragma warning disable 1591

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class BleCharacteristic : CloneableBase {
		private ICharacteristicAccess access; 
		internal Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristic Characteristic;
		private string description; 
		internal string Label; 
		private int properties; 
		private int formatIndex; 
		internal bool IsLoaded;
		internal bool ExtendedPropertiesLoaded;
		internal bool UserDescriptionLoaded; 
		internal bool FormatLoaded; 
		private bool propertiesLoaded; 
		private bool formatIndexLoaded; 

		public BleCharacteristic() : this(null, null, null) {
		}
		
		public BleCharacteristic(ICharacteristicAccess owner, Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristic gattCharacteristic, string label){
			IsLoaded = false;
			ExtendedPropertiesLoaded = false;
			UserDescriptionLoaded = false;
			FormatLoaded = false;
			propertiesLoaded = false;
			formatIndexLoaded = false;

			access = owner;
			Characteristic = gattCharacteristic;
			description = (gattCharacteristic != null) ? GattUuids.GetCharacteristicName(gattCharacteristic.Uuid) : "";
			Label = label;
			properties = 0;
			formatIndex = -1;

			if (gattCharacteristic != null)
				gattCharacteristic.ValueChanged += OnValueChanged;

		}
		
		public Byte[] ReadValue() {
			return (access != null) ? access.ReadValue(this) : TextConstants.EmptyBytes;
		}
		
		public string GetCharset() {
			return (access is SecurityProviderBase) ? ((SecurityProviderBase) access).GetCharset() : null;
		}
		
		public bool CanSubscribe() {
			return CheckProperty(16) || CheckProperty(32);
		}
		
		public string GetDescription() { 
			return description;
		}
		
		public string GetLabel() {
			return Label;
		}
		
		public int GetProperties() { 
			LoadProperties();
			return properties;
		}
		
		public bool IsSubscribed() { 
			return (access != null) ? access.IsSubscribed(this) : false;
		}
		
		public void SetSubscribed(bool subscribed) { 
			if (access != null) access.SetSubscribed(this, subscribed);
		}

		public string GetUserDescription() { 
			LoadUserDescription();
			return (Characteristic != null) ? Characteristic.UserDescription : "";
		}
		
		public void SetUserDescription(string text) { 
			if (!CheckProperty(256)) throw (new EngineException(602, "A characteristic's user description cannot be changed unless it has the 'Writable Auxiliaries' flag set."));
				
			LoadUserDescription();
			
			if (access != null) 
				access.WriteUserDescription(this, text);
		}
		
		public string GetUuidText() {
			return (Characteristic != null) ? Characteristic.Uuid.ToString().ToUpper() : "";
		}

		public int GetExponent() {
			LoadFormats(); 
			
			return formatIndex > -1 ? Characteristic.PresentationFormats[formatIndex].Exponent : 0;
		}
		
		public int GetFormatCode() {
			LoadFormats(); 
			
			return formatIndex > -1 ? MapFormatType(Characteristic.PresentationFormats[formatIndex].FormatType) : 0;
		}
		
		public int GetFormatCount() {
			LoadFormats(); 
			
			return (Characteristic != null) ? Characteristic.PresentationFormats.Count : 0;
		}
		
		public int GetFormatIndex() { 
			LoadFormats(); 
			return formatIndex; 
		}
		
		public void SetFormatIndex(int b) {   
			int d = this.GetFormatCount();
			
			bool f = (d != 0) || ((b != -1) != false); 
			
			if (!f) return;
			
			f = (b >= 0) && (b < d);
			
			if (!f) throw (new EngineException(202, "Invalid value format index."));
			
			formatIndex = b;
		}
		
		public string GetUnit() {
			LoadFormats(); 
			
			return formatIndex > -1 ? GattUuids.ToFullUuid(Characteristic.PresentationFormats[formatIndex].Unit).ToString().ToUpper() : "";
		}

		private void OnValueChanged(Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristic sender, Windows.Devices.Bluetooth.GenericAttributeProfile.GattValueChangedEventArgs args) {
			if (access != null) access.DeliverNotification(this, args.CharacteristicValue);
		}

		internal void MarkLoaded() { 
			IsLoaded = UserDescriptionLoaded = FormatLoaded = ExtendedPropertiesLoaded = true;
		}
		
		internal bool CheckProperty(int b) { 
			LoadProperties(); 
			
			return this.HasFlag(b);
		}
		
		private bool HasFlag(int b) {
			return (properties & b) == b; 
		}
		
		internal int GetRawFlags() { 
			return properties; 
		}
		
		internal string GetPropertyNames() {
			string b = "";
			
			bool d = !this.HasFlag(1);

			if (!d) b += "B"; 
			
			d = !this.HasFlag(2);
			
			if (!d) b += ",R"; 
			
			d = !this.HasFlag(4);
			
			if (!d) b += ",WWR";
			
			d = !this.HasFlag(8);
			
			if (!d) b += ",W"; 
			
			d = !this.HasFlag(16);	
				
			if (!d) b += ",N"; 
			
			d = !this.HasFlag(32);
			
			if (!d) b += ",I"; 
			
			d = !this.HasFlag(64);
			
			if (!d) b += ",ASR"; 
			
			d = !this.HasFlag(128);
			
			if (!d) b += ",RW";
			
			d = !this.HasFlag(256); 
						
			if (!d) b += ",WA"; 
			
			return b.TrimStart(new char[]{','});
		}

		private void LoadProperties() {            
			Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties b;

			bool d = (Characteristic != null) && (access != null);

			if (!d) return;
			
			d = ExtendedPropertiesLoaded;
			
			if (!d) {
				access.LoadDescriptors(this, "00002900-0000-1000-8000-00805F9B34FB");			
				ExtendedPropertiesLoaded = true;
			}
						
			d = !propertiesLoaded;

			if (!d) return;
			
			b = Characteristic.CharacteristicProperties;
			properties = 0;
			
			d = !((b & Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.Broadcast) == Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.Broadcast);

			if (!d) properties |= 1; 
			
			d = !((b & Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.Read) == Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.Read);
			
			if (!d) properties |= 2; 
			
			d = !((b & Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.WriteWithoutResponse) == Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.WriteWithoutResponse);
			
			if (!d) properties |= 4; 

			d = !((b & Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.Write) == Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.Write);
			
			if (!d) properties |= 8;
			
			d = !((b & Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.Notify) == Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.Notify);

			if (!d) properties |= 16;
			
			d = !((b & Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.Indicate) == Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.Indicate);
			
			if (!d) properties |= 32;
			
			d = !((b & Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.AuthenticatedSignedWrites) == Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.AuthenticatedSignedWrites);

			if (!d) properties |= 64;
			
			d = !((b & Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.ReliableWrites) == Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.ReliableWrites);
			
			if (!d) properties |= 128; 
			
			d = !((b & Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.WritableAuxiliaries) == Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.WritableAuxiliaries);
			
			if (!d) properties |= 256; 
			
			propertiesLoaded = true;
		}
		
		private void LoadUserDescription() {
			if ((UserDescriptionLoaded == true) || (Characteristic == null) || (access == null)) return; 
			
			access.LoadDescriptors(this, "00002901-0000-1000-8000-00805F9B34FB");
			
			UserDescriptionLoaded = true; 
		}
		
		private void LoadFormats() {
			bool b = (Characteristic != null) && (access != null);
			
			if (!b) return;
			
			b = FormatLoaded;
			
			if (!b) {
				access.LoadDescriptors(this, "00002905-0000-1000-8000-00805F9B34FB");
				access.LoadDescriptors(this, "00002904-0000-1000-8000-00805F9B34FB");
				FormatLoaded = true;
			}

			b = !formatIndexLoaded;

			if (!b) return;
			
			formatIndex = (Characteristic.PresentationFormats.Count > 0) ? 0 : -1;

			formatIndexLoaded = true;
		}
		
		private static int MapFormatType(byte b) {
			bool d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.Boolean);
			
			if (!d) return 1;
						
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.Bit2);
			
			if (!d) return 2; 
					
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.Nibble);
			
			if (!d) return 3; 
						
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.UInt8);
			
			if (!d) return 4;
			
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.UInt12);
			
			if (!d) return 5; 
			
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.UInt16);
			
			if (!d) return 6;
			
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.UInt24);
			
			if (!d) return 7; 
			
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.UInt32);
			
			if (!d) return 8;
			
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.UInt48);
			
			if (!d) return 9; 
			
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.UInt64);
			
			if (!d) return 10;
			
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.UInt128);
			
			if (!d) return 11; 
			
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.SInt8);
			
			if (!d) return 12;
			
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.SInt12);
			
			if (!d) return 13; 
			
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.SInt16);
			
			if (!d) return 14;
			
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.SInt24);
			
			if (!d) return 15; 
			
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.SInt32);
			
			if (!d) return 16;
			
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.SInt48);
			
			if (!d) return 17; 
			
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.SInt64);
			
			if (!d) return 18;
			
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.SInt128);
			
			if (!d) return 19; 
			
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.Float32);
			
			if (!d) return 20;
			
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.Float64);
			
			if (!d) return 21; 
			
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.SFloat);
			
			if (!d) return 22;
			
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.Float);
			
			if (!d) return 23; 
			
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.DUInt16);
			
			if (!d) return 24;
			
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.Utf8);
			
			if (!d) return 25; 
			
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.Utf16);
			
			if (!d) return 26;
			
			d = !(b == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.Struct);
			
			if (!d) return 27;
			
			return 0;
		}
		
		public override bool Equals(object b) {
			BleCharacteristic d = b as BleCharacteristic; 
			
			return (d != null) ? Label.Equals(d.Label, StringComparison.OrdinalIgnoreCase) : base.Equals(b);
		}

		public object CloneUnsupported() {
			throw new EngineException(702, "Clone is not supported by Characteristic."); 
		}
	}
}
#pragma warning restore 1591
