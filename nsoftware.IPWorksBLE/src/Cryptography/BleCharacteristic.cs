/*
 * Wraps one Windows GATT characteristic and answers questions about it lazily. Its property flags,
 * user description and presentation formats are fetched only when first needed: the owning access
 * object is asked to load the matching descriptors once, and a set of flags remembers what has
 * already been loaded. Reads, subscription state, user-description writes and value-change
 * notifications are all passed on to that owner. An instance built without an owner or without a
 * GATT object therefore returns neutral defaults such as empty bytes, zero or an empty string. Two
 * instances compare equal when their labels match, ignoring case.
 */
using System;
#pragma warning disable 1591

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class BleCharacteristic : CloneableBase {
		/// <summary>
		/// Owner that performs reads, writes, descriptor loads and notification delivery; when it
		/// is null those calls do nothing or return defaults.
		/// </summary>
		private ICharacteristicAccess access; 
		internal Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristic Characteristic;
		private string description; 
		internal string Label; 
		/// <summary>
		/// Bit set built from the Windows property flags: 1 broadcast, 2 read, 4 write without
		/// response, 8 write, 16 notify, 32 indicate, 64 authenticated signed writes, 128 reliable
		/// writes and 256 writable auxiliaries; it is 0 until LoadProperties runs.
		/// </summary>
		private int properties; 
		/// <summary>
		/// Index of the selected entry in PresentationFormats, or -1 when nothing is selected or
		/// the list is empty.
		/// </summary>
		private int formatIndex; 
		/// <summary>
		/// Set to true by MarkLoaded along with the three descriptor flags.
		/// </summary>
		internal bool IsLoaded;
		/// <summary>
		/// The three descriptor flags record which descriptor groups have already been requested
		/// from the owner, so a later call skips that request.
		/// </summary>
		internal bool ExtendedPropertiesLoaded;
		internal bool UserDescriptionLoaded; 
		internal bool FormatLoaded; 
		/// <summary>
		/// These two flags guard the cached properties and formatIndex apart from the descriptor
		/// flags, because MarkLoaded sets the descriptor flags without computing either value.
		/// </summary>
		private bool propertiesLoaded; 
		private bool formatIndexLoaded; 

		/// <summary>
		/// The parameterless form builds an instance with no owner and no GATT object, so its
		/// getters return defaults.
		/// </summary>
		public BleCharacteristic() : this(null, null, null) {
		}
		
		/// <summary>
		/// Starts with every load flag cleared and formatIndex at -1; the description comes from
		/// the UUID name lookup, or is empty when there is no GATT object.
		/// </summary>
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

			// Hooks ValueChanged once, at construction, so platform notifications reach the owner
			// through OnValueChanged.
			if (gattCharacteristic != null)
				gattCharacteristic.ValueChanged += OnValueChanged;

		}
		
		public Byte[] ReadValue() {
			// Without an owner there is nothing to read from, so the shared empty byte array is
			// returned instead.
			return (access != null) ? access.ReadValue(this) : TextConstants.EmptyBytes;
		}
		
		public string GetCharset() {
			// Only an owner that derives from SecurityProviderBase supplies a charset; any other
			// owner, or no owner, yields null.
			return (access is SecurityProviderBase) ? ((SecurityProviderBase) access).GetCharset() : null;
		}
		
		public bool CanSubscribe() {
			// True when the characteristic notifies (16) or indicates (32); for example, flags 18
			// (read plus notify) pass the first check.
			return CheckProperty(16) || CheckProperty(32);
		}
		
		public string GetDescription() { 
			return description;
		}
		
		public string GetLabel() {
			return Label;
		}
		
		public int GetProperties() { 
			// Loads on the first call; without an owner or GATT object the load returns early and
			// this returns 0.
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
			// Makes sure the user-description descriptor has been requested before UserDescription
			// is read.
			LoadUserDescription();
			return (Characteristic != null) ? Characteristic.UserDescription : "";
		}
		
		public void SetUserDescription(string text) { 
			// Refuses the write unless flag 256 (writable auxiliaries) is set, throwing error 602.
			// With no owner or GATT object, CheckProperty sees 0, so this always throws.
			if (!CheckProperty(256)) throw (new EngineException(602, "A characteristic's user description cannot be changed unless it has the 'Writable Auxiliaries' flag set."));
				
			// Loads the user description before writing, so a later GetUserDescription does not
			// send a fresh descriptor request after the write.
			LoadUserDescription();
			
			if (access != null) 
				access.WriteUserDescription(this, text);
		}
		
		public string GetUuidText() {
			// Uppercase GUID text, or an empty string when there is no GATT object.
			return (Characteristic != null) ? Characteristic.Uuid.ToString().ToUpper() : "";
		}

		public int GetExponent() {
			LoadFormats(); 
			
			// Exponent of the selected format, or 0 when none is selected. Without an owner no
			// format is selected, because LoadFormats then leaves formatIndex at -1.
			return formatIndex > -1 ? Characteristic.PresentationFormats[formatIndex].Exponent : 0;
		}
		
		public int GetFormatCode() {
			LoadFormats(); 
			
			// Turns the platform format byte into the library's own code through MapFormatType;
			// returns 0 when nothing is selected.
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
		
		public void SetFormatIndex(int index) {   
			// The count comes through LoadFormats, which sets formatIndexLoaded, so the default
			// index of 0 never later replaces the value assigned below.
			int count = this.GetFormatCount();
			
			// When the format list is empty, -1 is accepted and nothing changes, which keeps the
			// "no format" state.
			if ((count == 0) && (index == -1)) return;
			
			// Otherwise the index must lie in 0..count-1. With 2 formats, 0 and 1 are accepted
			// while 2 or -1 throw error 202; with 0 formats, any index other than -1 throws.
			if ((index < 0) || (index >= count)) throw (new EngineException(202, "Invalid value format index."));
			
			formatIndex = index;
		}
		
		public string GetUnit() {
			LoadFormats(); 
			
			// Expands Unit with GattUuids.ToFullUuid and returns it as uppercase text, or an empty
			// string when no format is selected.
			return formatIndex > -1 ? GattUuids.ToFullUuid(Characteristic.PresentationFormats[formatIndex].Unit).ToString().ToUpper() : "";
		}

		private void OnValueChanged(Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristic sender, Windows.Devices.Bluetooth.GenericAttributeProfile.GattValueChangedEventArgs args) {
			// Passes the raw notification buffer to the owner; without an owner the notification
			// is dropped.
			if (access != null) access.DeliverNotification(this, args.CharacteristicValue);
		}

		internal void MarkLoaded() { 
			// Marks all descriptor groups as loaded without requesting them; the cached properties
			// and format index are still computed on first use.
			IsLoaded = UserDescriptionLoaded = FormatLoaded = ExtendedPropertiesLoaded = true;
		}
		
		internal bool CheckProperty(int flag) { 
			// Always loads before testing, unlike HasFlag, which reads the cached bits as they
			// stand.
			LoadProperties(); 
			
			return this.HasFlag(flag);
		}
		
		private bool HasFlag(int flag) {
			// Every bit of flag must be set, so a combined mask such as 6 needs both 2 and 4.
			return (properties & flag) == flag; 
		}
		
		internal int GetRawFlags() { 
			// Returns the cached bits without loading them, so this is 0 before any load.
			return properties; 
		}
		
		/// <summary>
		/// Builds a comma-separated list of short codes from the cached bits, without loading them
		/// first. For example, flags 2|16 = 18 build ",R,N", and trimming the leading comma gives
		/// "R,N"; with no flags set the result is an empty string.
		/// </summary>
		internal string GetPropertyNames() {
			string names = "";
			
			if (this.HasFlag(1)) names += "B";
			
			if (this.HasFlag(2)) names += ",R";
			
			if (this.HasFlag(4)) names += ",WWR";
			
			if (this.HasFlag(8)) names += ",W";
			
			if (this.HasFlag(16)) names += ",N";
			
			if (this.HasFlag(32)) names += ",I";
			
			if (this.HasFlag(64)) names += ",ASR";
			
			if (this.HasFlag(128)) names += ",RW";
			
			if (this.HasFlag(256)) names += ",WA";
			
			return names.TrimStart(new char[]{','});
		}

		private void LoadProperties() {            
			Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties gattProperties;

			// Without a GATT object or an owner nothing can be loaded, so properties keeps its
			// current value.
			if ((Characteristic == null) || (access == null)) return;
			
			// Requests the descriptor group tied to ExtendedPropertiesLoaded only once; after
			// MarkLoaded this request is skipped.
			if (!ExtendedPropertiesLoaded) {
				access.LoadDescriptors(this, "00002900-0000-1000-8000-00805F9B34FB");			
				ExtendedPropertiesLoaded = true;
			}
						
			if (propertiesLoaded) return;
			
			gattProperties = Characteristic.CharacteristicProperties;
			// Resets to zero before OR-ing, so the bits reflect only the platform flags read here.
			// Each check below maps one platform flag to one bit; for example, Read and Notify
			// give 2|16 = 18.
			properties = 0;
			
			if ((gattProperties & Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.Broadcast) == Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.Broadcast) properties |= 1;
			
			if ((gattProperties & Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.Read) == Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.Read) properties |= 2;
			
			if ((gattProperties & Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.WriteWithoutResponse) == Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.WriteWithoutResponse) properties |= 4;
			
			if ((gattProperties & Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.Write) == Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.Write) properties |= 8;
			
			if ((gattProperties & Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.Notify) == Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.Notify) properties |= 16;
			
			if ((gattProperties & Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.Indicate) == Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.Indicate) properties |= 32;
			
			if ((gattProperties & Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.AuthenticatedSignedWrites) == Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.AuthenticatedSignedWrites) properties |= 64;
			
			if ((gattProperties & Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.ReliableWrites) == Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.ReliableWrites) properties |= 128;
			
			if ((gattProperties & Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.WritableAuxiliaries) == Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristicProperties.WritableAuxiliaries) properties |= 256;
			
			propertiesLoaded = true;
		}
		
		private void LoadUserDescription() {
			// Runs only while the flag is clear. With no GATT object or owner it returns without
			// setting the flag, so a later call tries again.
			if ((UserDescriptionLoaded == true) || (Characteristic == null) || (access == null)) return; 
			
			access.LoadDescriptors(this, "00002901-0000-1000-8000-00805F9B34FB");
			
			UserDescriptionLoaded = true; 
		}
		
		private void LoadFormats() {
			if ((Characteristic == null) || (access == null)) return;
			
			// Both format-related descriptor groups are requested together, only once, under the
			// FormatLoaded guard.
			if (!FormatLoaded) {
				access.LoadDescriptors(this, "00002905-0000-1000-8000-00805F9B34FB");
				access.LoadDescriptors(this, "00002904-0000-1000-8000-00805F9B34FB");
				FormatLoaded = true;
			}

			if (formatIndexLoaded) return;
			
			// The first format becomes the default selection, and an empty list leaves -1. This
			// happens only once, so a choice made with SetFormatIndex survives later calls.
			formatIndex = (Characteristic.PresentationFormats.Count > 0) ? 0 : -1;

			formatIndexLoaded = true;
		}
		
		private static int MapFormatType(byte formatType) {
			// Compares the byte against each platform format constant in turn; any byte that
			// matches none of them maps to vfUndefined.
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.Boolean) return (int)ValueFormats.vfBoolean;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.Bit2) return (int)ValueFormats.vf2Bit;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.Nibble) return (int)ValueFormats.vfNibble;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.UInt8) return (int)ValueFormats.vfUInt8;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.UInt12) return (int)ValueFormats.vfUInt12;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.UInt16) return (int)ValueFormats.vfUInt16;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.UInt24) return (int)ValueFormats.vfUInt24;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.UInt32) return (int)ValueFormats.vfUInt32;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.UInt48) return (int)ValueFormats.vfUInt48;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.UInt64) return (int)ValueFormats.vfUInt64;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.UInt128) return (int)ValueFormats.vfUInt128;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.SInt8) return (int)ValueFormats.vfSInt8;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.SInt12) return (int)ValueFormats.vfSInt12;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.SInt16) return (int)ValueFormats.vfSInt16;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.SInt24) return (int)ValueFormats.vfSInt24;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.SInt32) return (int)ValueFormats.vfSInt32;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.SInt48) return (int)ValueFormats.vfSInt48;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.SInt64) return (int)ValueFormats.vfSInt64;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.SInt128) return (int)ValueFormats.vfSInt128;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.Float32) return (int)ValueFormats.vfFloat32;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.Float64) return (int)ValueFormats.vfFloat64;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.SFloat) return (int)ValueFormats.vfSFloat;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.Float) return (int)ValueFormats.vfFloat;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.DUInt16) return (int)ValueFormats.vfDUInt16;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.Utf8) return (int)ValueFormats.vfUtf8Str;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.Utf16) return (int)ValueFormats.vfUtf16Str;
			
			if (formatType == Windows.Devices.Bluetooth.GenericAttributeProfile.GattPresentationFormatTypes.Struct) return (int)ValueFormats.vfStruct;
			
			return (int)ValueFormats.vfUndefined;
		}
		
		public override bool Equals(object b) {
			BleCharacteristic d = b as BleCharacteristic; 
			
			// Equality is by label and ignores case, so "Char1" and "char1" are equal; objects
			// that are not characteristics fall back to the base comparison.
			return (d != null) ? String.Equals(Label, d.Label, StringComparison.OrdinalIgnoreCase) : base.Equals(b);
		}

		public object CloneUnsupported() {
			// Always throws error 702.
			throw new EngineException(702, "Clone is not supported by Characteristic."); 
		}
	}
}
#pragma warning restore 1591
