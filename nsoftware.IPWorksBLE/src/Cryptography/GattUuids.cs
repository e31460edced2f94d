/*
 * Maps GATT services, characteristics and descriptors to display names through three static tables
 * keyed by full 128-bit UUIDs. Table builds each one once from pairs of 16-bit short values and
 * names, and ToFullUuid widens each short value, so callers must pass the full UUID, not the short
 * form. Any UUID not in a table gives an empty string, including one not built from a short value.
 */
using System;
using System.Collections.Generic;
#pragma warning disable 1591

namespace nsoftware.IPWorksBLE.Cryptography {
	internal static class GattUuids {
		private static readonly Dictionary<Guid, string> services = Table(
			0x1800, "Generic Access", 0x1801, "Generic Attribute", 0x1802, "Immediate Alert", 0x1803, "Link Loss",
			0x1804, "Tx Power", 0x1805, "Current Time Service", 0x1808, "Glucose", 0x1809, "Health Thermometer",
			0x180A, "Device Information", 0x180D, "Heart Rate", 0x180F, "Battery Service", 0x1810, "Blood Pressure",
			0x1812, "Human Interface Device", 0x1813, "Scan Parameters", 0x1814, "Running Speed and Cadence",
			0x1816, "Cycling Speed and Cadence", 0x1818, "Cycling Power", 0x181A, "Environmental Sensing");

		private static readonly Dictionary<Guid, string> characteristics = Table(
			0x2A00, "Device Name", 0x2A01, "Appearance", 0x2A02, "Peripheral Privacy Flag", 0x2A03, "Reconnection Address",
			0x2A04, "Peripheral Preferred Connection Parameters", 0x2A05, "Service Changed", 0x2A06, "Alert Level",
			0x2A07, "Tx Power Level", 0x2A19, "Battery Level", 0x2A1C, "Temperature Measurement", 0x2A1D, "Temperature Type",
			0x2A23, "System ID", 0x2A24, "Model Number String", 0x2A25, "Serial Number String", 0x2A26, "Firmware Revision String",
			0x2A27, "Hardware Revision String", 0x2A28, "Software Revision String", 0x2A29, "Manufacturer Name String",
			0x2A2B, "Current Time", 0x2A35, "Blood Pressure Measurement", 0x2A37, "Heart Rate Measurement",
			0x2A38, "Body Sensor Location", 0x2A4D, "Report", 0x2A50, "PnP ID", 0x2A6E, "Temperature", 0x2A6F, "Humidity");

		private static readonly Dictionary<Guid, string> descriptors = Table(
			0x2900, "Characteristic Extended Properties", 0x2901, "Characteristic User Description",
			0x2902, "Client Characteristic Configuration", 0x2903, "Server Characteristic Configuration",
			0x2904, "Characteristic Presentation Format", 0x2905, "Characteristic Aggregate Format", 0x2906, "Valid Range",
			0x2907, "External Report Reference", 0x2908, "Report Reference");

		/// <summary>
		/// Entries alternate short value and name. An odd count throws IndexOutOfRangeException on
		/// the missing name, and a repeated value keeps the last name.
		/// </summary>
		private static Dictionary<Guid, string> Table(params object[] entries) {
			Dictionary<Guid, string> table = new Dictionary<Guid, string>();
			for (int i = 0; i < entries.Length; i += 2)
				table[ToFullUuid((ushort)(int)entries[i])] = (string)entries[i + 1];
			return table;
		}

		private static string Lookup(Dictionary<Guid, string> table, Guid uuid) {
			string name;
			return table.TryGetValue(uuid, out name) ? name : "";
		}

		public static string GetServiceName(Guid uuid) {
			return Lookup(services, uuid);
		}

		public static string GetCharacteristicName(Guid uuid) {
			return Lookup(characteristics, uuid);
		}

		public static string GetDescriptorName(Guid uuid) {
			return Lookup(descriptors, uuid);
		}

		/// <summary>
		/// The short value fills the first field and the rest is fixed: 0x180D gives
		/// 0000180d-0000-1000-8000-00805f9b34fb.
		/// </summary>
		public static Guid ToFullUuid(ushort shortUuid) {
			return new Guid(shortUuid, 0x0000, 0x1000, 0x80, 0x00, 0x00, 0x80, 0x5F, 0x9B, 0x34, 0xFB);
		}
	}
}
