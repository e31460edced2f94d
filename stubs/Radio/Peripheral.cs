// Stands in for Windows' Bluetooth LE stack: one simulated peripheral, its advertising data and its GATT server.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Windows.Devices.Bluetooth.GenericAttributeProfile;

namespace BleStandIn {
	internal sealed class Peripheral {
		private const int MaxValueLength = 512;
		internal readonly ulong Address;
		internal readonly short Rssi;
		internal readonly short? TxPower;
		internal readonly bool Connectable;
		internal readonly string ScanResponseName;
		internal readonly List<Guid> ServiceUuids;
		internal readonly List<Guid> SolicitedUuids;
		internal readonly List<KeyValuePair<Guid, byte[]>> ServiceData;
		internal readonly List<KeyValuePair<ushort, byte[]>> ManufacturerData;
		internal readonly List<ServiceNode> Services = new List<ServiceNode>();
		private readonly object sync = new object();
		private string name;
		private int clients;

		internal event Action NameChanged;

		internal Peripheral(XElement e) {
			Address = Convert.ToUInt64(((string)e.Attribute("address")).Replace(":", ""), 16);
			name = (string)e.Attribute("name") ?? "";
			Rssi = (short)((int?)e.Attribute("rssi") ?? -60);
			TxPower = (short?)(int?)e.Attribute("txPower");
			Connectable = (bool?)e.Attribute("connectable") ?? true;
			ScanResponseName = (string)e.Attribute("scanResponseName");
			ServiceUuids = e.Elements("advertise").Select(SimulatedRadio.Uuid).ToList();
			SolicitedUuids = e.Elements("solicit").Select(SimulatedRadio.Uuid).ToList();
			ServiceData = e.Elements("serviceData").Select(d => new KeyValuePair<Guid, byte[]>(SimulatedRadio.Uuid(d), SimulatedRadio.Hex(d, "data"))).ToList();
			ManufacturerData = e.Elements("manufacturer")
				.Select(m => new KeyValuePair<ushort, byte[]>(Convert.ToUInt16((string)m.Attribute("company"), 16), SimulatedRadio.Hex(m, "data"))).ToList();

			ushort handle = 0;
			foreach (XElement s in e.Elements("service"))
				Services.Add(new ServiceNode(s, ref handle));
			foreach (var pair in e.Elements("service").Zip(Services, (s, node) => new { s, node }))
				pair.node.Included = pair.s.Elements("include").Select(i => Services.First(x => x.Uuid == SimulatedRadio.Uuid(i))).ToList();
			foreach (CharacteristicNode c in Characteristics().Where(c => c.Uuid == SimulatedRadio.DeviceName))
				c.Value = Encoding.UTF8.GetBytes(name);
		}

		internal string Name {
			get { lock (sync) return name; }
		}

		/// <summary>
		/// Only Success or ProtocolError come out of this stub, while the Windows
		/// GattCommunicationStatus also has Unreachable and AccessDenied, which a real stack can
		/// report.
		/// </summary>
		internal static GattCommunicationStatus StatusOf(byte? protocolError) {
			return protocolError == null ? GattCommunicationStatus.Success : GattCommunicationStatus.ProtocolError;
		}

		internal bool Connect() {
			if (!Connectable) return false;
			lock (sync) clients++;
			return true;
		}

		internal void Disconnect() {
			lock (sync) {
				if (--clients > 0) return;
				foreach (CharacteristicNode c in Characteristics())
					Configure(c, 0);
			}
		}

		internal byte? Read(CharacteristicNode c, out byte[] value) {
			value = null;
			if (!c.Has(GattCharacteristicProperties.Read)) return GattProtocolError.ReadNotPermitted;
			lock (sync) value = (byte[])c.Value.Clone();
			return null;
		}

		internal byte? Write(CharacteristicNode c, byte[] value, GattWriteOption option) {
			if (!c.Has(option == GattWriteOption.WriteWithoutResponse ? GattCharacteristicProperties.WriteWithoutResponse : GattCharacteristicProperties.Write))
				return GattProtocolError.WriteNotPermitted;
			if (value.Length > MaxValueLength) return GattProtocolError.InvalidAttributeValueLength;
			lock (sync) {
				c.Value = value;
				if (c.Uuid != SimulatedRadio.DeviceName) return null;
				name = Encoding.UTF8.GetString(value);
			}
			Task.Run(() => {
				Action handler = NameChanged;
				if (handler != null) handler();
			});
			return null;
		}

		internal byte? Read(CharacteristicNode c, DescriptorNode d, out byte[] value) {
			lock (sync) {
				if (d.Uuid == SimulatedRadio.ClientConfiguration)
					value = new byte[] { (byte)c.Configuration, 0 };
				else if (d.Uuid == SimulatedRadio.UserDescription)
					value = Encoding.UTF8.GetBytes(c.UserDescription);
				else
					value = (byte[])d.Value.Clone();
			}
			return null;
		}

		internal byte? Write(CharacteristicNode c, DescriptorNode d, byte[] value) {
			if (d.Uuid == SimulatedRadio.ClientConfiguration)
				return value.Length != 2 ? GattProtocolError.InvalidAttributeValueLength : Subscribe(c, value[0] | value[1] << 8);
			if (d.Uuid == SimulatedRadio.UserDescription ? !c.Has(GattCharacteristicProperties.WritableAuxiliaries) : !d.Writable)
				return GattProtocolError.WriteNotPermitted;
			if (value.Length > MaxValueLength) return GattProtocolError.InvalidAttributeValueLength;
			lock (sync) {
				if (d.Uuid == SimulatedRadio.UserDescription)
					c.UserDescription = Encoding.UTF8.GetString(value);
				else
					d.Value = value;
			}
			return null;
		}

		/// <summary>Applies a client characteristic configuration: bit 0 notifications, bit 1 indications.</summary>
		internal byte? Subscribe(CharacteristicNode c, int configuration) {
			if (configuration > 3 || !c.Has(GattCharacteristicProperties.Notify) && !c.Has(GattCharacteristicProperties.Indicate)
				|| (configuration & 1) != 0 && !c.Has(GattCharacteristicProperties.Notify) || (configuration & 2) != 0 && !c.Has(GattCharacteristicProperties.Indicate))
				return GattProtocolError.RequestNotSupported;
			lock (sync) Configure(c, configuration);
			return null;
		}

		private void Configure(CharacteristicNode c, int configuration) {
			if (c.Notifier != null) c.Notifier.Dispose();
			c.Notifier = null;
			c.Configuration = configuration;
			if (configuration != 0 && c.NotifyInterval > 0)
				c.Notifier = new Timer(state => Notify(c), null, c.NotifyInterval, c.NotifyInterval);
		}

		private void Notify(CharacteristicNode c) {
			byte[] value;
			lock (sync) {
				if (c.Configuration == 0) return;
				value = (byte[])c.Value.Clone();
			}
			c.RaiseNotified(value);
		}

		private IEnumerable<CharacteristicNode> Characteristics() {
			return Services.SelectMany(s => s.Characteristics);
		}
	}
}
