// Stands in for Windows' Bluetooth LE stack: scanning the simulated radio for advertisements.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BleStandIn;
using Windows.Foundation;

namespace Windows.Devices.Bluetooth.Advertisement {
	/// <summary>
	/// Windows reports advertisements as the radio receives them and offers advertisement and
	/// signal-strength filters. This stub has no filters, and it replays every peripheral captured
	/// at Start once each second until Stop.
	/// </summary>
	public sealed class BluetoothLEAdvertisementWatcher {
		private const int AdvertisingInterval = 1000;
		private const byte Flags = 0x01, CompleteServiceUuids16 = 0x03, CompleteServiceUuids32 = 0x05, CompleteServiceUuids128 = 0x07;
		private const byte CompleteLocalName = 0x09, TxPowerLevel = 0x0A, ManufacturerSpecificData = 0xFF;
		private readonly object sync = new object();
		private Timer timer;

		public BluetoothLEAdvertisementWatcher() {
			Status = BluetoothLEAdvertisementWatcherStatus.Created;
		}

		public BluetoothLEScanningMode ScanningMode { get; set; }

		public BluetoothLEAdvertisementWatcherStatus Status { get; private set; }

		public event TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementReceivedEventArgs> Received;
		public event TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementWatcherStoppedEventArgs> Stopped;

		public void Start() {
			IReadOnlyList<Peripheral> peripherals = SimulatedRadio.Peripherals;
			lock (sync) {
				if (Status == BluetoothLEAdvertisementWatcherStatus.Started) return;
				Status = BluetoothLEAdvertisementWatcherStatus.Started;
				// The peripheral list is read before the lock and captured by the timer, so
				// peripherals added to the simulated radio after Start are never reported by this
				// watcher.
				timer = new Timer(state => Scan(peripherals), null, 0, AdvertisingInterval);
			}
		}

		public void Stop() {
			lock (sync) {
				if (Status != BluetoothLEAdvertisementWatcherStatus.Started) return;
				Status = BluetoothLEAdvertisementWatcherStatus.Stopping;
				timer.Dispose();
			}
			Task.Run(() => {
				lock (sync) {
					if (Status != BluetoothLEAdvertisementWatcherStatus.Stopping) return;
					Status = BluetoothLEAdvertisementWatcherStatus.Stopped;
				}
				TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementWatcherStoppedEventArgs> handler = Stopped;
				if (handler != null) handler(this, new BluetoothLEAdvertisementWatcherStoppedEventArgs(BluetoothError.Success));
			});
		}

		private void Scan(IReadOnlyList<Peripheral> peripherals) {
			foreach (Peripheral p in peripherals) {
				BluetoothLEAdvertisementType type = p.Connectable ? BluetoothLEAdvertisementType.ConnectableUndirected
					: p.ScanResponseName != null ? BluetoothLEAdvertisementType.ScannableUndirected : BluetoothLEAdvertisementType.NonConnectableUndirected;
				Raise(new BluetoothLEAdvertisementReceivedEventArgs(p.Address, p.Rssi, p.TxPower, type, p.Connectable, Advertise(p)));
				if (ScanningMode == BluetoothLEScanningMode.Active && type != BluetoothLEAdvertisementType.NonConnectableUndirected)
					Raise(new BluetoothLEAdvertisementReceivedEventArgs(p.Address, p.Rssi, null, BluetoothLEAdvertisementType.ScanResponse, p.Connectable, ScanResponse(p)));
			}
		}

		private void Raise(BluetoothLEAdvertisementReceivedEventArgs args) {
			TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementReceivedEventArgs> handler = Received;
			if (handler != null && Status == BluetoothLEAdvertisementWatcherStatus.Started) handler(this, args);
		}

		private static BluetoothLEAdvertisement Advertise(Peripheral p) {
			string name = p.Name;
			var advertisement = new BluetoothLEAdvertisement(name);
			Add(advertisement, Flags, new byte[] { (byte)(p.Connectable ? 0x06 : 0x04) });
			if (name.Length > 0) Add(advertisement, CompleteLocalName, Encoding.UTF8.GetBytes(name));
			foreach (Guid uuid in p.ServiceUuids)
				advertisement.ServiceUuids.Add(uuid);
			AddUuids(advertisement, p.ServiceUuids, CompleteServiceUuids16, CompleteServiceUuids32, CompleteServiceUuids128);
			AddUuids(advertisement, p.SolicitedUuids, BluetoothLEAdvertisementDataTypes.ServiceSolicitation16BitUuids,
				BluetoothLEAdvertisementDataTypes.ServiceSolicitation32BitUuids, BluetoothLEAdvertisementDataTypes.ServiceSolicitation128BitUuids);
			if (p.TxPower != null) Add(advertisement, TxPowerLevel, new byte[] { (byte)(sbyte)p.TxPower.Value });
			foreach (KeyValuePair<Guid, byte[]> data in p.ServiceData) {
				byte[] uuid = SimulatedRadio.UuidBytes(data.Key);
				Add(advertisement, uuid.Length == 2 ? BluetoothLEAdvertisementDataTypes.ServiceData16BitUuids
					: uuid.Length == 4 ? BluetoothLEAdvertisementDataTypes.ServiceData32BitUuids : BluetoothLEAdvertisementDataTypes.ServiceData128BitUuids, uuid.Concat(data.Value).ToArray());
			}
			foreach (KeyValuePair<ushort, byte[]> data in p.ManufacturerData) {
				advertisement.ManufacturerData.Add(new BluetoothLEManufacturerData(data.Key, data.Value));
				Add(advertisement, ManufacturerSpecificData, new[] { (byte)data.Key, (byte)(data.Key >> 8) }.Concat(data.Value).ToArray());
			}
			return advertisement;
		}

		private static BluetoothLEAdvertisement ScanResponse(Peripheral p) {
			var advertisement = new BluetoothLEAdvertisement(p.ScanResponseName ?? "");
			if (p.ScanResponseName != null) Add(advertisement, CompleteLocalName, Encoding.UTF8.GetBytes(p.ScanResponseName));
			return advertisement;
		}

		private static void AddUuids(BluetoothLEAdvertisement advertisement, IEnumerable<Guid> uuids, byte type16, byte type32, byte type128) {
			foreach (IGrouping<int, byte[]> group in uuids.Select(SimulatedRadio.UuidBytes).GroupBy(b => b.Length))
				Add(advertisement, group.Key == 2 ? type16 : group.Key == 4 ? type32 : type128, group.SelectMany(b => b).ToArray());
		}

		private static void Add(BluetoothLEAdvertisement advertisement, byte type, byte[] data) {
			advertisement.DataSections.Add(new BluetoothLEAdvertisementDataSection(type, data));
		}
	}
}
