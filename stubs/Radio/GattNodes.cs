// Stands in for Windows' Bluetooth LE stack: the attributes of a simulated peripheral's GATT database.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Windows.Devices.Bluetooth.GenericAttributeProfile;

namespace BleStandIn {
	internal sealed class ServiceNode {
		internal readonly Guid Uuid;
		internal readonly ushort Handle;
		internal readonly bool Primary;
		internal readonly List<CharacteristicNode> Characteristics = new List<CharacteristicNode>();
		internal List<ServiceNode> Included;

		internal ServiceNode(XElement e, ref ushort handle) {
			Uuid = SimulatedRadio.Uuid(e);
			Handle = ++handle;
			Primary = (bool?)e.Attribute("primary") ?? true;
			handle += (ushort)e.Elements("include").Count();
			foreach (XElement c in e.Elements("characteristic"))
				Characteristics.Add(new CharacteristicNode(c, ref handle));
		}
	}

	internal sealed class CharacteristicNode {
		internal readonly Guid Uuid;
		internal readonly ushort Handle;
		internal readonly GattCharacteristicProperties Properties;
		internal readonly int NotifyInterval;
		internal readonly List<GattPresentationFormat> Formats = new List<GattPresentationFormat>();
		internal readonly List<DescriptorNode> Descriptors = new List<DescriptorNode>();
		internal byte[] Value;
		internal string UserDescription;
		internal int Configuration;
		internal Timer Notifier;

		internal event Action<byte[]> Notified;

		internal CharacteristicNode(XElement e, ref ushort handle) {
			Uuid = SimulatedRadio.Uuid(e);
			handle += 2;
			Handle = handle;
			string properties = String.Join(",", ((string)e.Attribute("properties") ?? "None").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries));
			Properties = (GattCharacteristicProperties)Enum.Parse(typeof(GattCharacteristicProperties), properties);
			Value = e.Attribute("text") != null ? Encoding.UTF8.GetBytes((string)e.Attribute("text")) : SimulatedRadio.Hex(e, "value");
			UserDescription = (string)e.Attribute("description");
			NotifyInterval = (int?)e.Attribute("notifyMs") ?? 1000;

			int extended = (Has(GattCharacteristicProperties.ReliableWrites) ? 1 : 0) | (Has(GattCharacteristicProperties.WritableAuxiliaries) ? 2 : 0);
			if (extended != 0) {
				Properties |= GattCharacteristicProperties.ExtendedProperties;
				Descriptors.Add(new DescriptorNode(SimulatedRadio.ExtendedProperties, ++handle, new byte[] { (byte)extended, 0 }, false));
			}
			if (Has(GattCharacteristicProperties.Notify) || Has(GattCharacteristicProperties.Indicate))
				Descriptors.Add(new DescriptorNode(SimulatedRadio.ClientConfiguration, ++handle, null, false));
			if (UserDescription != null)
				Descriptors.Add(new DescriptorNode(SimulatedRadio.UserDescription, ++handle, null, false));
			foreach (XElement f in e.Elements("format")) {
				string type = (string)f.Attribute("type");
				var property = typeof(GattPresentationFormatTypes).GetProperty(type);
				var format = new GattPresentationFormat(property != null ? (byte)property.GetValue(null) : Convert.ToByte(type, 16), (int?)f.Attribute("exponent") ?? 0,
					Convert.ToUInt16((string)f.Attribute("unit") ?? "2700", 16), (byte)((int?)f.Attribute("namespace") ?? 1), Convert.ToUInt16((string)f.Attribute("description") ?? "0", 16));
				Formats.Add(format);
				Descriptors.Add(new DescriptorNode(SimulatedRadio.PresentationFormat, ++handle, new byte[] { format.FormatType, (byte)(sbyte)format.Exponent,
					(byte)format.Unit, (byte)(format.Unit >> 8), format.Namespace, (byte)format.Description, (byte)(format.Description >> 8) }, false));
			}
			foreach (XElement d in e.Elements("descriptor"))
				Descriptors.Add(new DescriptorNode(SimulatedRadio.Uuid(d), ++handle, SimulatedRadio.Hex(d, "value"), (bool?)d.Attribute("writable") ?? false));
		}

		internal bool Has(GattCharacteristicProperties property) {
			return (Properties & property) == property;
		}

		internal void RaiseNotified(byte[] value) {
			Action<byte[]> handler = Notified;
			if (handler != null) handler(value);
		}
	}

	internal sealed class DescriptorNode {
		internal readonly Guid Uuid;
		internal readonly ushort Handle;
		internal readonly bool Writable;
		internal byte[] Value;

		internal DescriptorNode(Guid uuid, ushort handle, byte[] value, bool writable) {
			Uuid = uuid;
			Handle = handle;
			Value = value;
			Writable = writable;
		}
	}
}
