// Stands in for Windows' Bluetooth LE stack: the simulated radio and the peripherals file it serves.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace BleStandIn {
	internal static class SimulatedRadio {
		private const string BaseUuidSuffix = "-0000-1000-8000-00805F9B34FB";
		private static readonly Lazy<List<Peripheral>> peripherals = new Lazy<List<Peripheral>>(Load);

		internal static readonly Guid DeviceName = ParseUuid("2A00");
		internal static readonly Guid ExtendedProperties = ParseUuid("2900");
		internal static readonly Guid UserDescription = ParseUuid("2901");
		internal static readonly Guid ClientConfiguration = ParseUuid("2902");
		internal static readonly Guid PresentationFormat = ParseUuid("2904");

		internal static IReadOnlyList<Peripheral> Peripherals {
			get { return peripherals.Value; }
		}

		internal static Peripheral Find(ulong address) {
			return peripherals.Value.FirstOrDefault(p => p.Address == address);
		}

		/// <summary>
		/// Peripherals come from an XML file, BLE_DEVICES or else devices.xml beside the assembly,
		/// read once through the Lazy field rather than found over the air as by a real radio.
		/// </summary>
		private static List<Peripheral> Load() {
			string path = Environment.GetEnvironmentVariable("BLE_DEVICES");
			if (String.IsNullOrEmpty(path))
				path = Path.Combine(Path.GetDirectoryName(new Uri(typeof(SimulatedRadio).Assembly.CodeBase).LocalPath), "devices.xml");
			return XDocument.Load(path).Root.Elements("peripheral").Select(e => new Peripheral(e)).ToList();
		}

		internal static Guid ParseUuid(string text) {
			text = text.Trim();
			return new Guid(text.Length <= 8 ? text.PadLeft(8, '0') + BaseUuidSuffix : text);
		}

		internal static Guid Uuid(XElement e) {
			return ParseUuid((string)e.Attribute("uuid"));
		}

		internal static byte[] Hex(XElement e, string attribute) {
			string hex = ((string)e.Attribute(attribute) ?? "").Replace(" ", "").Replace(":", "").Replace("-", "");
			byte[] data = new byte[hex.Length / 2];
			for (int i = 0; i < data.Length; i++)
				data[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
			return data;
		}

		/// <summary>The UUID as sent on air: 2, 4 or 16 bytes, little-endian.</summary>
		internal static byte[] UuidBytes(Guid uuid) {
			string text = uuid.ToString().ToUpperInvariant();
			if (text.EndsWith(BaseUuidSuffix))
				text = text.StartsWith("0000") ? text.Substring(4, 4) : text.Substring(0, 8);
			text = text.Replace("-", "");
			byte[] data = new byte[text.Length / 2];
			for (int i = 0; i < data.Length; i++)
				data[data.Length - 1 - i] = Convert.ToByte(text.Substring(2 * i, 2), 16);
			return data;
		}
	}
}
