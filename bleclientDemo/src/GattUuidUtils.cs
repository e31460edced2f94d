/*
 * Turns Bluetooth GATT UUID strings into readable names for display, using three lookup tables of
 * services, characteristics and descriptors that the static constructor fills once. GetNiceNames
 * splits a comma-separated list and passes each piece to GetNiceName. GetNiceName trims and
 * upper-cases the piece, then searches the service, characteristic and descriptor tables in that
 * order, and returns the input itself when nothing matches. IsStandardUuid checks one table,
 * picked by a type code, for a UUID. NormalizeUuidStr expands 16-bit and 32-bit short forms to the
 * full upper-case, dashed 36-character form in which every key in these tables is written. The
 * tables are static state shared by all of these methods.
 */
using System;
using System.Collections.Generic;

namespace nsoftware.Demos
{
	/// <summary>
	/// Holds only static members. Callers use the class directly and never create an instance, and
	/// every method reads the same three shared tables.
	/// </summary>
	public class GattUuidUtils
	{
		/// <summary>
		/// Service table, keyed by full UUID. Most keys use the base form
		/// 0000xxxx-0000-1000-8000-00805F9B34FB, where the 16-bit number sits in the first group. A
		/// further group uses the F000xxxx-0451-4000-B000-000000000000 form. The field is public
		/// and not readonly, so code elsewhere can replace it, and the lookups would then use the
		/// new table.
		/// </summary>
		public static GattUuidCollection serviceUuids;
		/// <summary>
		/// Characteristic table, in the same key format as the service table. The standard 00002Axx
		/// entries come first, followed by the entries in the F000xxxx form that belong with the
		/// services in that form.
		/// </summary>
		public static GattUuidCollection characteristicUuids;
		/// <summary>
		/// Descriptor table, keyed by full UUIDs in the 000029xx range. GetNiceName checks it last,
		/// after services and characteristics.
		/// </summary>
		public static GattUuidCollection descriptorUuids;

		/// <summary>
		/// The runtime runs a static constructor once, before any static member of the class is
		/// first used. This means GetNiceName and IsStandardUuid never see a null or half-filled
		/// table, even on their very first call.
		/// </summary>
		static GattUuidUtils()
		{
			// Each key is written as 36 upper-case hex characters with dashes. That is the exact
			// shape GetNiceName produces by upper-casing a full-form input, and the shape
			// NormalizeUuidStr returns. A key entered here in lower case or without dashes would
			// not be in the form those methods produce.
			serviceUuids = new GattUuidCollection{
				new GattUuid("00001800-0000-1000-8000-00805F9B34FB", "Generic Access"),
				new GattUuid("00001801-0000-1000-8000-00805F9B34FB", "Generic Attribute"),
				new GattUuid("00001802-0000-1000-8000-00805F9B34FB", "Immediate Alert"),
				new GattUuid("00001803-0000-1000-8000-00805F9B34FB", "Link Loss"),
				new GattUuid("00001804-0000-1000-8000-00805F9B34FB", "Tx Power"),
				new GattUuid("00001805-0000-1000-8000-00805F9B34FB", "Current Time Service"),
				new GattUuid("00001806-0000-1000-8000-00805F9B34FB", "Reference Time Update Service"),
				new GattUuid("00001807-0000-1000-8000-00805F9B34FB", "Next DST Change Service"),
				new GattUuid("00001808-0000-1000-8000-00805F9B34FB", "Glucose"),
				new GattUuid("00001809-0000-1000-8000-00805F9B34FB", "Health Thermometer"),
				new GattUuid("0000180A-0000-1000-8000-00805F9B34FB", "Device Information"),
				new GattUuid("0000180D-0000-1000-8000-00805F9B34FB", "Heart Rate"),
				new GattUuid("0000180E-0000-1000-8000-00805F9B34FB", "Phone Alert Status Service"),
				new GattUuid("0000180F-0000-1000-8000-00805F9B34FB", "Battery Service"),
				new GattUuid("00001810-0000-1000-8000-00805F9B34FB", "Blood Pressure"),
				new GattUuid("00001811-0000-1000-8000-00805F9B34FB", "Alert Notification Service"),
				new GattUuid("00001812-0000-1000-8000-00805F9B34FB", "Human Interface Device"),
				new GattUuid("00001813-0000-1000-8000-00805F9B34FB", "Scan Parameters"),
				new GattUuid("00001814-0000-1000-8000-00805F9B34FB", "Running Speed and Cadence"),
				new GattUuid("00001815-0000-1000-8000-00805F9B34FB", "Automation IO"),
				new GattUuid("00001816-0000-1000-8000-00805F9B34FB", "Cycling Speed and Cadence"),
				new GattUuid("00001818-0000-1000-8000-00805F9B34FB", "Cycling Power"),
				new GattUuid("00001819-0000-1000-8000-00805F9B34FB", "Location and Navigation"),
				new GattUuid("0000181A-0000-1000-8000-00805F9B34FB", "Environmental Sensing"),
				new GattUuid("0000181B-0000-1000-8000-00805F9B34FB", "Body Composition"),
				new GattUuid("0000181C-0000-1000-8000-00805F9B34FB", "User Data"),
				new GattUuid("0000181D-0000-1000-8000-00805F9B34FB", "Weight Scale"),
				new GattUuid("0000181E-0000-1000-8000-00805F9B34FB", "Bond Management Service"),
				new GattUuid("0000181F-0000-1000-8000-00805F9B34FB", "Continuous Glucose Monitoring"),
				new GattUuid("00001820-0000-1000-8000-00805F9B34FB", "Internet Protocol Support Service"),
				new GattUuid("00001821-0000-1000-8000-00805F9B34FB", "Indoor Positioning"),
				new GattUuid("00001822-0000-1000-8000-00805F9B34FB", "Pulse Oximeter Service"),
				new GattUuid("00001823-0000-1000-8000-00805F9B34FB", "HTTP Proxy"),
				new GattUuid("00001824-0000-1000-8000-00805F9B34FB", "Transport Discovery"),
				new GattUuid("00001825-0000-1000-8000-00805F9B34FB", "Object Transfer Service"),
				new GattUuid("00001826-0000-1000-8000-00805F9B34FB", "Fitness Machine"),
				new GattUuid("00001827-0000-1000-8000-00805F9B34FB", "Mesh Provisioning Service"),
				new GattUuid("00001828-0000-1000-8000-00805F9B34FB", "Mesh Proxy Service"),
				new GattUuid("F000AA00-0451-4000-B000-000000000000", "IR Temperature Service"),
				new GattUuid("F000AA20-0451-4000-B000-000000000000", "Humidity Service"),
				new GattUuid("F000AA40-0451-4000-B000-000000000000", "Barometer Service"),
				new GattUuid("F000AA80-0451-4000-B000-000000000000", "Movement Service"),
				new GattUuid("F000AA70-0451-4000-B000-000000000000", "Luxometer Service"),
				new GattUuid("0000FFE0-0000-1000-8000-00805F9B34FB", "Simple Keys Service"),
				new GattUuid("F000AA64-0451-4000-B000-000000000000", "IO Service"),
				new GattUuid("F000AC00-0451-4000-B000-000000000000", "Register Service"),
				new GattUuid("F000CCC0-0451-4000-B000-000000000000", "Connection Control Service"),
				new GattUuid("F000FFC0-0451-4000-B000-000000000000", "OAT Service")
			};

			// The three tables share no UUID: services use 000018xx, characteristics 00002Axx and
			// descriptors 000029xx, and in the other forms each characteristic key differs from
			// its service key. This is why the order in which GetNiceName searches the tables does
			// not change any result for the current entries.
			characteristicUuids = new GattUuidCollection{
				new GattUuid("00002A00-0000-1000-8000-00805F9B34FB", "Device Name"),
				new GattUuid("00002A01-0000-1000-8000-00805F9B34FB", "Appearance"),
				new GattUuid("00002A02-0000-1000-8000-00805F9B34FB", "Peripheral Privacy Flag"),
				new GattUuid("00002A03-0000-1000-8000-00805F9B34FB", "Reconnection Address"),
				new GattUuid("00002A04-0000-1000-8000-00805F9B34FB", "Peripheral Preferred Connection Parameters"),
				new GattUuid("00002A05-0000-1000-8000-00805F9B34FB", "Service Changed"),
				new GattUuid("00002A06-0000-1000-8000-00805F9B34FB", "Alert Level"),
				new GattUuid("00002A07-0000-1000-8000-00805F9B34FB", "Tx Power Level"),
				new GattUuid("00002A08-0000-1000-8000-00805F9B34FB", "Date Time"),
				new GattUuid("00002A09-0000-1000-8000-00805F9B34FB", "Day of Week"),
				new GattUuid("00002A0A-0000-1000-8000-00805F9B34FB", "Day Date Time"),
				new GattUuid("00002A0B-0000-1000-8000-00805F9B34FB", "Exact Time 100"),
				new GattUuid("00002A0C-0000-1000-8000-00805F9B34FB", "Exact Time 256"),
				new GattUuid("00002A0D-0000-1000-8000-00805F9B34FB", "DST Offset"),
				new GattUuid("00002A0E-0000-1000-8000-00805F9B34FB", "Time Zone"),
				new GattUuid("00002A0F-0000-1000-8000-00805F9B34FB", "Local Time Information"),
				new GattUuid("00002A10-0000-1000-8000-00805F9B34FB", "Secondary Time Zone"),
				new GattUuid("00002A11-0000-1000-8000-00805F9B34FB", "Time with DST"),
				new GattUuid("00002A12-0000-1000-8000-00805F9B34FB", "Time Accuracy"),
				new GattUuid("00002A13-0000-1000-8000-00805F9B34FB", "Time Source"),
				new GattUuid("00002A14-0000-1000-8000-00805F9B34FB", "Reference Time Information"),
				new GattUuid("00002A15-0000-1000-8000-00805F9B34FB", "Time Broadcast"),
				new GattUuid("00002A16-0000-1000-8000-00805F9B34FB", "Time Update Control Point"),
				new GattUuid("00002A17-0000-1000-8000-00805F9B34FB", "Time Update State"),
				new GattUuid("00002A18-0000-1000-8000-00805F9B34FB", "Glucose Measurement"),
				new GattUuid("00002A19-0000-1000-8000-00805F9B34FB", "Battery Level"),
				new GattUuid("00002A1A-0000-1000-8000-00805F9B34FB", "Battery Power State"),
				new GattUuid("00002A1B-0000-1000-8000-00805F9B34FB", "Battery Level State"),
				new GattUuid("00002A1C-0000-1000-8000-00805F9B34FB", "Temperature Measurement"),
				new GattUuid("00002A1D-0000-1000-8000-00805F9B34FB", "Temperature Type"),
				new GattUuid("00002A1E-0000-1000-8000-00805F9B34FB", "Intermediate Temperature"),
				new GattUuid("00002A1F-0000-1000-8000-00805F9B34FB", "Temperature Celsius"),
				new GattUuid("00002A20-0000-1000-8000-00805F9B34FB", "Temperature Fahrenheit"),
				new GattUuid("00002A21-0000-1000-8000-00805F9B34FB", "Measurement Interval"),
				new GattUuid("00002A22-0000-1000-8000-00805F9B34FB", "Boot Keyboard Input Report"),
				new GattUuid("00002A23-0000-1000-8000-00805F9B34FB", "System ID"),
				new GattUuid("00002A24-0000-1000-8000-00805F9B34FB", "Model Number String"),
				new GattUuid("00002A25-0000-1000-8000-00805F9B34FB", "Serial Number String"),
				new GattUuid("00002A26-0000-1000-8000-00805F9B34FB", "Firmware Revision String"),
				new GattUuid("00002A27-0000-1000-8000-00805F9B34FB", "Hardware Revision String"),
				new GattUuid("00002A28-0000-1000-8000-00805F9B34FB", "Software Revision String"),
				new GattUuid("00002A29-0000-1000-8000-00805F9B34FB", "Manufacturer Name String"),
				new GattUuid("00002A2A-0000-1000-8000-00805F9B34FB", "IEEE 11073-20601 Regulatory Certification Data List"),
				new GattUuid("00002A2B-0000-1000-8000-00805F9B34FB", "Current Time"),
				new GattUuid("00002A2C-0000-1000-8000-00805F9B34FB", "Magnetic Declination"),
				new GattUuid("00002A2F-0000-1000-8000-00805F9B34FB", "Position 2D"),
				new GattUuid("00002A30-0000-1000-8000-00805F9B34FB", "Position 3D"),
				new GattUuid("00002A31-0000-1000-8000-00805F9B34FB", "Scan Refresh"),
				new GattUuid("00002A32-0000-1000-8000-00805F9B34FB", "Boot Keyboard Output Report"),
				new GattUuid("00002A33-0000-1000-8000-00805F9B34FB", "Boot Mouse Input Report"),
				new GattUuid("00002A34-0000-1000-8000-00805F9B34FB", "Glucose Measurement Context"),
				new GattUuid("00002A35-0000-1000-8000-00805F9B34FB", "Blood Pressure Measurement"),
				new GattUuid("00002A36-0000-1000-8000-00805F9B34FB", "Intermediate Cuff Pressure"),
				new GattUuid("00002A37-0000-1000-8000-00805F9B34FB", "Heart Rate Measurement"),
				new GattUuid("00002A38-0000-1000-8000-00805F9B34FB", "Body Sensor Location"),
				new GattUuid("00002A39-0000-1000-8000-00805F9B34FB", "Heart Rate Control Point"),
				new GattUuid("00002A3A-0000-1000-8000-00805F9B34FB", "Removable"),
				new GattUuid("00002A3B-0000-1000-8000-00805F9B34FB", "Service Required"),
				new GattUuid("00002A3C-0000-1000-8000-00805F9B34FB", "Scientific Temperature Celsius"),
				new GattUuid("00002A3D-0000-1000-8000-00805F9B34FB", "String"),
				new GattUuid("00002A3E-0000-1000-8000-00805F9B34FB", "Network Availability"),
				new GattUuid("00002A3F-0000-1000-8000-00805F9B34FB", "Alert Status"),
				new GattUuid("00002A40-0000-1000-8000-00805F9B34FB", "Ringer Control point"),
				new GattUuid("00002A41-0000-1000-8000-00805F9B34FB", "Ringer Setting"),
				new GattUuid("00002A42-0000-1000-8000-00805F9B34FB", "Alert Category ID Bit Mask"),
				new GattUuid("00002A43-0000-1000-8000-00805F9B34FB", "Alert Category ID"),
				new GattUuid("00002A44-0000-1000-8000-00805F9B34FB", "Alert Notification Control Point"),
				new GattUuid("00002A45-0000-1000-8000-00805F9B34FB", "Unread Alert Status"),
				new GattUuid("00002A46-0000-1000-8000-00805F9B34FB", "New Alert"),
				new GattUuid("00002A47-0000-1000-8000-00805F9B34FB", "Supported New Alert Category"),
				new GattUuid("00002A48-0000-1000-8000-00805F9B34FB", "Supported Unread Alert Category"),
				new GattUuid("00002A49-0000-1000-8000-00805F9B34FB", "Blood Pressure Feature"),
				new GattUuid("00002A4A-0000-1000-8000-00805F9B34FB", "HID Information"),
				new GattUuid("00002A4B-0000-1000-8000-00805F9B34FB", "Report Map"),
				new GattUuid("00002A4C-0000-1000-8000-00805F9B34FB", "HID Control Point"),
				new GattUuid("00002A4D-0000-1000-8000-00805F9B34FB", "Report"),
				new GattUuid("00002A4E-0000-1000-8000-00805F9B34FB", "Protocol Mode"),
				new GattUuid("00002A4F-0000-1000-8000-00805F9B34FB", "Scan Interval Window"),
				new GattUuid("00002A50-0000-1000-8000-00805F9B34FB", "PnP ID"),
				new GattUuid("00002A51-0000-1000-8000-00805F9B34FB", "Glucose Feature"),
				new GattUuid("00002A52-0000-1000-8000-00805F9B34FB", "Record Access Control Point"),
				new GattUuid("00002A53-0000-1000-8000-00805F9B34FB", "RSC Measurement"),
				new GattUuid("00002A54-0000-1000-8000-00805F9B34FB", "RSC Feature"),
				new GattUuid("00002A55-0000-1000-8000-00805F9B34FB", "SC Control Point"),
				new GattUuid("00002A56-0000-1000-8000-00805F9B34FB", "Digital"),
				new GattUuid("00002A57-0000-1000-8000-00805F9B34FB", "Digital Output"),
				new GattUuid("00002A58-0000-1000-8000-00805F9B34FB", "Analog"),
				new GattUuid("00002A59-0000-1000-8000-00805F9B34FB", "Analog Output"),
				new GattUuid("00002A5A-0000-1000-8000-00805F9B34FB", "Aggregate"),
				new GattUuid("00002A5B-0000-1000-8000-00805F9B34FB", "CSC Measurement"),
				new GattUuid("00002A5C-0000-1000-8000-00805F9B34FB", "CSC Feature"),
				new GattUuid("00002A5D-0000-1000-8000-00805F9B34FB", "Sensor Location"),
				new GattUuid("00002A5E-0000-1000-8000-00805F9B34FB", "PLX Spot-Check Measurement"),
				new GattUuid("00002A5F-0000-1000-8000-00805F9B34FB", "PLX Continuous Measurement Characteristic"),
				new GattUuid("00002A60-0000-1000-8000-00805F9B34FB", "Pulse Oximetry Pulsatile Event Characteristic"),
				new GattUuid("00002A61-0000-1000-8000-00805F9B34FB", "PLX Features"),
				new GattUuid("00002A62-0000-1000-8000-00805F9B34FB", "Pulse Oximetry Control Point"),
				new GattUuid("00002A63-0000-1000-8000-00805F9B34FB", "Cycling Power Measurement"),
				new GattUuid("00002A64-0000-1000-8000-00805F9B34FB", "Cycling Power Vector"),
				new GattUuid("00002A65-0000-1000-8000-00805F9B34FB", "Cycling Power Feature"),
				new GattUuid("00002A66-0000-1000-8000-00805F9B34FB", "Cycling Power Control Point"),
				new GattUuid("00002A67-0000-1000-8000-00805F9B34FB", "Location and Speed Characteristic"),
				new GattUuid("00002A68-0000-1000-8000-00805F9B34FB", "Navigation"),
				new GattUuid("00002A69-0000-1000-8000-00805F9B34FB", "Position Quality"),
				new GattUuid("00002A6A-0000-1000-8000-00805F9B34FB", "LN Feature"),
				new GattUuid("00002A6B-0000-1000-8000-00805F9B34FB", "LN Control Point"),
				new GattUuid("00002A6C-0000-1000-8000-00805F9B34FB", "Elevation"),
				new GattUuid("00002A6D-0000-1000-8000-00805F9B34FB", "Pressure"),
				new GattUuid("00002A6E-0000-1000-8000-00805F9B34FB", "Temperature"),
				new GattUuid("00002A6F-0000-1000-8000-00805F9B34FB", "Humidity"),
				new GattUuid("00002A70-0000-1000-8000-00805F9B34FB", "True Wind Speed"),
				new GattUuid("00002A71-0000-1000-8000-00805F9B34FB", "True Wind Direction"),
				new GattUuid("00002A72-0000-1000-8000-00805F9B34FB", "Apparent Wind Speed"),
				new GattUuid("00002A73-0000-1000-8000-00805F9B34FB", "Apparent Wind Direction"),
				new GattUuid("00002A74-0000-1000-8000-00805F9B34FB", "Gust Factor"),
				new GattUuid("00002A75-0000-1000-8000-00805F9B34FB", "Pollen Concentration"),
				new GattUuid("00002A76-0000-1000-8000-00805F9B34FB", "UV Index"),
				new GattUuid("00002A77-0000-1000-8000-00805F9B34FB", "Irradiance"),
				new GattUuid("00002A78-0000-1000-8000-00805F9B34FB", "Rainfall"),
				new GattUuid("00002A79-0000-1000-8000-00805F9B34FB", "Wind Chill"),
				new GattUuid("00002A7A-0000-1000-8000-00805F9B34FB", "Heat Index"),
				new GattUuid("00002A7B-0000-1000-8000-00805F9B34FB", "Dew Point"),
				new GattUuid("00002A7D-0000-1000-8000-00805F9B34FB", "Descriptor Value Changed"),
				new GattUuid("00002A7E-0000-1000-8000-00805F9B34FB", "Aerobic Heart Rate Lower Limit"),
				new GattUuid("00002A7F-0000-1000-8000-00805F9B34FB", "Aerobic Threshold"),
				new GattUuid("00002A80-0000-1000-8000-00805F9B34FB", "Age"),
				new GattUuid("00002A81-0000-1000-8000-00805F9B34FB", "Anaerobic Heart Rate Lower Limit"),
				new GattUuid("00002A82-0000-1000-8000-00805F9B34FB", "Anaerobic Heart Rate Upper Limit"),
				new GattUuid("00002A83-0000-1000-8000-00805F9B34FB", "Anaerobic Threshold"),
				new GattUuid("00002A84-0000-1000-8000-00805F9B34FB", "Aerobic Heart Rate Upper Limit"),
				new GattUuid("00002A85-0000-1000-8000-00805F9B34FB", "Date of Birth"),
				new GattUuid("00002A86-0000-1000-8000-00805F9B34FB", "Date of Threshold Assessment"),
				new GattUuid("00002A87-0000-1000-8000-00805F9B34FB", "Email Address"),
				new GattUuid("00002A88-0000-1000-8000-00805F9B34FB", "Fat Burn Heart Rate Lower Limit"),
				new GattUuid("00002A89-0000-1000-8000-00805F9B34FB", "Fat Burn Heart Rate Upper Limit"),
				new GattUuid("00002A8A-0000-1000-8000-00805F9B34FB", "First Name"),
				new GattUuid("00002A8B-0000-1000-8000-00805F9B34FB", "Five Zone Heart Rate Limits"),
				new GattUuid("00002A8C-0000-1000-8000-00805F9B34FB", "Gender"),
				new GattUuid("00002A8D-0000-1000-8000-00805F9B34FB", "Heart Rate Max"),
				new GattUuid("00002A8E-0000-1000-8000-00805F9B34FB", "Height"),
				new GattUuid("00002A8F-0000-1000-8000-00805F9B34FB", "Hip Circumference"),
				new GattUuid("00002A90-0000-1000-8000-00805F9B34FB", "Last Name"),
				new GattUuid("00002A91-0000-1000-8000-00805F9B34FB", "Maximum Recommended Heart Rate"),
				new GattUuid("00002A92-0000-1000-8000-00805F9B34FB", "Resting Heart Rate"),
				new GattUuid("00002A93-0000-1000-8000-00805F9B34FB", "Sport Type for Aerobic and Anaerobic Thresholds"),
				new GattUuid("00002A94-0000-1000-8000-00805F9B34FB", "Three Zone Heart Rate Limits"),
				new GattUuid("00002A95-0000-1000-8000-00805F9B34FB", "Two Zone Heart Rate Limit"),
				new GattUuid("00002A96-0000-1000-8000-00805F9B34FB", "VO2 Max"),
				new GattUuid("00002A97-0000-1000-8000-00805F9B34FB", "Waist Circumference"),
				new GattUuid("00002A98-0000-1000-8000-00805F9B34FB", "Weight"),
				new GattUuid("00002A99-0000-1000-8000-00805F9B34FB", "Database Change Increment"),
				new GattUuid("00002A9A-0000-1000-8000-00805F9B34FB", "User Index"),
				new GattUuid("00002A9B-0000-1000-8000-00805F9B34FB", "Body Composition Feature"),
				new GattUuid("00002A9C-0000-1000-8000-00805F9B34FB", "Body Composition Measurement"),
				new GattUuid("00002A9D-0000-1000-8000-00805F9B34FB", "Weight Measurement"),
				new GattUuid("00002A9E-0000-1000-8000-00805F9B34FB", "Weight Scale Feature"),
				new GattUuid("00002A9F-0000-1000-8000-00805F9B34FB", "User Control Point"),
				new GattUuid("00002AA0-0000-1000-8000-00805F9B34FB", "Magnetic Flux Density - 2D"),
				new GattUuid("00002AA1-0000-1000-8000-00805F9B34FB", "Magnetic Flux Density - 3D"),
				new GattUuid("00002AA2-0000-1000-8000-00805F9B34FB", "Language"),
				new GattUuid("00002AA3-0000-1000-8000-00805F9B34FB", "Barometric Pressure Trend"),
				new GattUuid("00002AA4-0000-1000-8000-00805F9B34FB", "Bond Management Control Point"),
				new GattUuid("00002AA5-0000-1000-8000-00805F9B34FB", "Bond Management Features"),
				new GattUuid("00002AA6-0000-1000-8000-00805F9B34FB", "Central Address Resolution"),
				new GattUuid("00002AA7-0000-1000-8000-00805F9B34FB", "CGM Measurement"),
				new GattUuid("00002AA8-0000-1000-8000-00805F9B34FB", "CGM Feature"),
				new GattUuid("00002AA9-0000-1000-8000-00805F9B34FB", "CGM Status"),
				new GattUuid("00002AAA-0000-1000-8000-00805F9B34FB", "CGM Session Start Time"),
				new GattUuid("00002AAB-0000-1000-8000-00805F9B34FB", "CGM Session Run Time"),
				new GattUuid("00002AAC-0000-1000-8000-00805F9B34FB", "CGM Specific Ops Control Point"),
				new GattUuid("00002AAD-0000-1000-8000-00805F9B34FB", "Indoor Positioning Configuration"),
				new GattUuid("00002AAE-0000-1000-8000-00805F9B34FB", "Latitude"),
				new GattUuid("00002AAF-0000-1000-8000-00805F9B34FB", "Longitude"),
				new GattUuid("00002AB0-0000-1000-8000-00805F9B34FB", "Local North Coordinate"),
				new GattUuid("00002AB1-0000-1000-8000-00805F9B34FB", "Local East Coordinate"),
				new GattUuid("00002AB2-0000-1000-8000-00805F9B34FB", "Floor Number"),
				new GattUuid("00002AB3-0000-1000-8000-00805F9B34FB", "Altitude"),
				new GattUuid("00002AB4-0000-1000-8000-00805F9B34FB", "Uncertainty"),
				new GattUuid("00002AB5-0000-1000-8000-00805F9B34FB", "Location Name"),
				new GattUuid("00002AB6-0000-1000-8000-00805F9B34FB", "URI"),
				new GattUuid("00002AB7-0000-1000-8000-00805F9B34FB", "HTTP Headers"),
				new GattUuid("00002AB8-0000-1000-8000-00805F9B34FB", "HTTP Status Code"),
				new GattUuid("00002AB9-0000-1000-8000-00805F9B34FB", "HTTP Entity Body"),
				new GattUuid("00002ABA-0000-1000-8000-00805F9B34FB", "HTTP Control Point"),
				new GattUuid("00002ABB-0000-1000-8000-00805F9B34FB", "HTTPS Security"),
				new GattUuid("00002ABC-0000-1000-8000-00805F9B34FB", "TDS Control Point"),
				new GattUuid("00002ABD-0000-1000-8000-00805F9B34FB", "OTS Feature"),
				new GattUuid("00002ABE-0000-1000-8000-00805F9B34FB", "Object Name"),
				new GattUuid("00002ABF-0000-1000-8000-00805F9B34FB", "Object Type"),
				new GattUuid("00002AC0-0000-1000-8000-00805F9B34FB", "Object Size"),
				new GattUuid("00002AC1-0000-1000-8000-00805F9B34FB", "Object First-Created"),
				new GattUuid("00002AC2-0000-1000-8000-00805F9B34FB", "Object Last-Modified"),
				new GattUuid("00002AC3-0000-1000-8000-00805F9B34FB", "Object ID"),
				new GattUuid("00002AC4-0000-1000-8000-00805F9B34FB", "Object Properties"),
				new GattUuid("00002AC5-0000-1000-8000-00805F9B34FB", "Object Action Control Point"),
				new GattUuid("00002AC6-0000-1000-8000-00805F9B34FB", "Object List Control Point"),
				new GattUuid("00002AC7-0000-1000-8000-00805F9B34FB", "Object List Filter"),
				new GattUuid("00002AC8-0000-1000-8000-00805F9B34FB", "Object Changed"),
				new GattUuid("00002AC9-0000-1000-8000-00805F9B34FB", "Resolvable Private Address Only"),
				new GattUuid("00002ACC-0000-1000-8000-00805F9B34FB", "Fitness Machine Feature"),
				new GattUuid("00002ACD-0000-1000-8000-00805F9B34FB", "Treadmill Data"),
				new GattUuid("00002ACE-0000-1000-8000-00805F9B34FB", "Cross Trainer Data"),
				new GattUuid("00002ACF-0000-1000-8000-00805F9B34FB", "Step Climber Data"),
				new GattUuid("00002AD0-0000-1000-8000-00805F9B34FB", "Stair Climber Data"),
				new GattUuid("00002AD1-0000-1000-8000-00805F9B34FB", "Rower Data"),
				new GattUuid("00002AD2-0000-1000-8000-00805F9B34FB", "Indoor Bike Data"),
				new GattUuid("00002AD3-0000-1000-8000-00805F9B34FB", "Training Status"),
				new GattUuid("00002AD4-0000-1000-8000-00805F9B34FB", "Supported Speed Range"),
				new GattUuid("00002AD5-0000-1000-8000-00805F9B34FB", "Supported Inclination Range"),
				new GattUuid("00002AD6-0000-1000-8000-00805F9B34FB", "Supported Resistance Level Range"),
				new GattUuid("00002AD7-0000-1000-8000-00805F9B34FB", "Supported Heart Rate Range"),
				new GattUuid("00002AD8-0000-1000-8000-00805F9B34FB", "Supported Power Range"),
				new GattUuid("00002AD9-0000-1000-8000-00805F9B34FB", "Fitness Machine Control Point"),
				new GattUuid("00002ADA-0000-1000-8000-00805F9B34FB", "Fitness Machine Status"),
				new GattUuid("F000AA01-0451-4000-B000-000000000000", "IR Temperature Data"),
				new GattUuid("F000AA02-0451-4000-B000-000000000000", "IR Temperature Config"),
				new GattUuid("F000AA03-0451-4000-B000-000000000000", "IR Temperature Period"),
				new GattUuid("F000AA21-0451-4000-B000-000000000000", "Humidity Data"),
				new GattUuid("F000AA22-0451-4000-B000-000000000000", "Humidity Config"),
				new GattUuid("F000AA23-0451-4000-B000-000000000000", "Humidity Period"),
				new GattUuid("F000AA41-0451-4000-B000-000000000000", "Barometer Data"),
				new GattUuid("F000AA42-0451-4000-B000-000000000000", "Barometer Config"),
				new GattUuid("F000AA44-0451-4000-B000-000000000000", "Barometer Period"),
				new GattUuid("F000AA81-0451-4000-B000-000000000000", "Movement Data"),
				new GattUuid("F000AA82-0451-4000-B000-000000000000", "Movement Config"),
				new GattUuid("F000AA83-0451-4000-B000-000000000000", "Movement Period"),
				new GattUuid("F000AA71-0451-4000-B000-000000000000", "Luxometer Data"),
				new GattUuid("F000AA72-0451-4000-B000-000000000000", "Luxometer Config"),
				new GattUuid("F000AA73-0451-4000-B000-000000000000", "Luxometer Period"),
				new GattUuid("0000FFE1-0000-1000-8000-00805F9B34FB", "Key press state"),
				new GattUuid("F000AA65-0451-4000-B000-000000000000", "IO Data"),
				new GattUuid("F000AA66-0451-4000-B000-000000000000", "IO Config"),
				new GattUuid("F000AC01-0451-4000-B000-000000000000", "Register Data"),
				new GattUuid("F000AC02-0451-4000-B000-000000000000", "Register Address"),
				new GattUuid("F000AC03-0451-4000-B000-000000000000", "Register Device ID"),
				new GattUuid("F000CCC1-0451-4000-B000-000000000000", "Connection Parameters"),
				new GattUuid("F000CCC2-0451-4000-B000-000000000000", "Request Connection Parameters"),
				new GattUuid("F000CCC3-0451-4000-B000-000000000000", "Disconnect Request"),
				new GattUuid("F000FFC1-0451-4000-B000-000000000000", "OAT Image Identify"),
				new GattUuid("F000FFC2-0451-4000-B000-000000000000", "OAT Image Block")
			};

			// These entries are listed alphabetically by name rather than by number. The methods
			// here reach the table only through Contains and the string indexer, never by
			// position.
			descriptorUuids = new GattUuidCollection{
				new GattUuid("00002905-0000-1000-8000-00805F9B34FB", "Characteristic Aggregate Format"),
				new GattUuid("00002900-0000-1000-8000-00805F9B34FB", "Characteristic Extended Properties"),
				new GattUuid("00002904-0000-1000-8000-00805F9B34FB", "Characteristic Presentation Format"),
				new GattUuid("00002901-0000-1000-8000-00805F9B34FB", "Characteristic User Description"),
				new GattUuid("00002902-0000-1000-8000-00805F9B34FB", "Client Characteristic Configuration"),
				new GattUuid("0000290B-0000-1000-8000-00805F9B34FB", "Environmental Sensing Configuration"),
				new GattUuid("0000290C-0000-1000-8000-00805F9B34FB", "Environmental Sensing Measurement"),
				new GattUuid("0000290D-0000-1000-8000-00805F9B34FB", "Environmental Sensing Trigger Setting"),
				new GattUuid("00002907-0000-1000-8000-00805F9B34FB", "External Report Reference"),
				new GattUuid("00002909-0000-1000-8000-00805F9B34FB", "Number of Digitals"),
				new GattUuid("00002908-0000-1000-8000-00805F9B34FB", "Report Reference"),
				new GattUuid("00002903-0000-1000-8000-00805F9B34FB", "Server Characteristic Configuration"),
				new GattUuid("0000290E-0000-1000-8000-00805F9B34FB", "Time Trigger Setting"),
				new GattUuid("00002906-0000-1000-8000-00805F9B34FB", "Valid Range"),
				new GattUuid("0000290A-0000-1000-8000-00805F9B34FB", "Value Trigger Setting")
			};
		}

		/// <summary>
		/// Converts a comma-separated list of UUIDs into a comma-and-space-separated list of names
		/// in the same order. For example,
		/// "00002A19-0000-1000-8000-00805F9B34FB,00002A00-0000-1000-8000-00805F9B34FB" becomes
		/// "Battery Level, Device Name". A null argument throws NullReferenceException at the Split
		/// call.
		/// </summary>
		public static string GetNiceNames(string uuidsStr)
		{
			// RemoveEmptyEntries drops the pieces between doubled or trailing commas, so "a,,b,"
			// yields two entries. An empty input therefore yields no entries, and the method
			// returns an empty string. Spaces around a piece are kept here and only removed later,
			// by the Trim in GetNiceName.
			string[] uuids = uuidsStr.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

			// Names are collected in input order, one per piece, and duplicates are kept. If the
			// same UUID appears twice, its name appears twice.
			List<string> niceNames = new List<string>();
			foreach (string uuid in uuids)
			{
				// GetNiceName only trims and upper-cases the piece and does not expand short
				// forms. A piece such as "180F" is looked up as written. A piece that is not found
				// comes back as its own trimmed, upper-cased text.
				niceNames.Add(GetNiceName(uuid));
			}

			// Join puts ", " between the names but not after the last one. A single input piece
			// gives just its name.
			return String.Join(", ", niceNames);
		}

		/// <summary>
		/// Returns the name from the first table that contains the UUID, checking services, then
		/// characteristics, then descriptors. Otherwise it returns the trimmed, upper-cased UUID.
		/// For example, " 0000180f-0000-1000-8000-00805f9b34fb " becomes
		/// "0000180F-0000-1000-8000-00805F9B34FB", which is found in the service table as "Battery
		/// Service". A null argument throws NullReferenceException at Trim.
		/// </summary>
		public static string GetNiceName(string uuid)
		{
			// ToUpper brings a lower-case 36-character input into the upper-case form in which the
			// keys are written. ToUpper follows the current culture. Dashes and the "0x" prefix
			// are left as they are, so a key is matched only when the input already has the full
			// dashed form.
			uuid = uuid.Trim().ToUpper();

			// Test for members of the standard dictionaries
			if (serviceUuids.Contains(uuid))
			{
				// Contains is checked before the indexer, so the indexer is only reached with a
				// key the table reports as present.
				return serviceUuids[uuid].Name;
			}
			else if (GattUuidUtils.characteristicUuids.Contains(uuid))
			{
				// This branch is reached only when the service table lacks the UUID. A UUID added
				// to both tables would always resolve to its service name.
				return GattUuidUtils.characteristicUuids[uuid].Name;
			}
			else if (GattUuidUtils.descriptorUuids.Contains(uuid))
			{
				// The descriptor table is the last one checked. A UUID that misses here falls
				// through to the final return, and the caller gets the normalized input text
				// instead of a name.
				return GattUuidUtils.descriptorUuids[uuid].Name;
			}

			// Return the same UUID that was passed in if nothing was found
			return uuid;
		}

		/// <summary>
		/// Reports whether a UUID appears in the one table chosen by uuidType, using the type
		/// constants defined on bleclientDemo. The Uuid value is passed to Contains without
		/// trimming or upper-casing. To match, it must already be in the upper-case, dashed
		/// 36-character form, such as the output of NormalizeUuidStr.
		/// </summary>
		public static bool IsStandardUuid(GattUuid gattUuid, int uuidType)
		{
			// Only uuidType is read to choose a branch. With an unknown type code the method
			// returns false without touching gattUuid, even when gattUuid is null. For the three
			// known codes, a null gattUuid throws at the .Uuid access.
			switch(uuidType)
			{
				// Case labels must be compile-time constants, so TYPE_SERVICE, TYPE_CHARACTERISTIC
				// and TYPE_DESCRIPTOR have to be const values. They must also be distinct, or this
				// switch would not compile.
				case bleclientDemo.TYPE_SERVICE: return serviceUuids.Contains(gattUuid.Uuid);
				case bleclientDemo.TYPE_CHARACTERISTIC: return characteristicUuids.Contains(gattUuid.Uuid);
				case bleclientDemo.TYPE_DESCRIPTOR: return descriptorUuids.Contains(gattUuid.Uuid);
			}

			// Error
			return false;
		}


		/// <summary>
		/// Converts any accepted UUID spelling into the 36-character upper-case dashed form, or
		/// returns null when the text cannot be parsed. A null argument throws
		/// NullReferenceException at Trim, which runs outside the try block, so that exception is
		/// not caught here.
		/// </summary>
		public static string NormalizeUuidStr(string uuidStr)
		{
			// normalize all uuids to fixed 36 upper-case characters with dashes

			// Trim 0x and dashes
			uuidStr = uuidStr.Trim().Replace("0x", "").Replace("-", "");

			// The length is checked after "0x" and dashes are removed, and each short form is
			// padded to the 32 hex digits the Guid constructor accepts without dashes. For
			// example, "0x180F" becomes "180F" (4 digits), then "0000" + "180F" +
			// "00001000800000805F9B34FB", which is 32 digits. "0000180F" (8 digits) gets only the
			// 24-digit suffix. Any other length is passed on unchanged. Only a lower-case "0x" is
			// stripped, so an input starting with "0X" keeps those characters and fails to parse.
			if (uuidStr.Length == 4)
			{
				// 2-byte short uuid required - prefix and postfix with defaults
				uuidStr = "0000" + uuidStr + "00001000800000805F9B34FB";
			}
			else if (uuidStr.Length == 8)
			{
				// 4-byte uuid required - postfix with defaults
				uuidStr = uuidStr + "00001000800000805F9B34FB";
			}

			// 128-bit uuid now expected
			try
			{
				// The Guid constructor parses hex digits in either case. It accepts 32 bare digits
				// as well as the dashed 36-character form, although the dashes were already
				// removed above. Text of any other length, text with non-hex characters, or an
				// empty string throws FormatException, which is handled by the catch below.
				Guid guid = new Guid(uuidStr);
				// Guid.ToString() with no format writes the dashed 8-4-4-4-12 layout in lower
				// case, and ToUpper makes it match the table keys. For example, "180F" ends as
				// "0000180F-0000-1000-8000-00805F9B34FB", the Battery Service key.
				return guid.ToString().ToUpper();
			}
			catch(Exception ex)
			{
                // A parse failure is written to the console, and the method then returns null
                // instead of throwing. Callers must therefore check for null before using the
                // result as a lookup key or passing it to GetNiceName, whose Trim would throw on
                // null.
                Console.WriteLine(ex.ToString());
				return null;
			}
		}
	}
}
