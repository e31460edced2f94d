// Stands in for Windows' Bluetooth LE stack: a remote peripheral and its connection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BleStandIn;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Foundation;

namespace Windows.Devices.Bluetooth {
	public sealed class BluetoothLEDevice : IDisposable {
		internal readonly Peripheral Peripheral;
		private readonly object sync = new object();
		private bool connected;
		private bool disposed;

		private BluetoothLEDevice(Peripheral peripheral) {
			Peripheral = peripheral;
			peripheral.NameChanged += OnNameChanged;
		}

		public ulong BluetoothAddress {
			get { return Peripheral.Address; }
		}

		public string Name {
			get { return Peripheral.Name; }
		}

		public BluetoothConnectionStatus ConnectionStatus {
			get { return connected ? BluetoothConnectionStatus.Connected : BluetoothConnectionStatus.Disconnected; }
		}

		internal bool IsConnected {
			get { return connected; }
		}

		public event TypedEventHandler<BluetoothLEDevice, object> ConnectionStatusChanged;
		public event TypedEventHandler<BluetoothLEDevice, object> NameChanged;

		public static IAsyncOperation<BluetoothLEDevice> FromBluetoothAddressAsync(ulong bluetoothAddress) {
			return AsyncOperation.Run(() => {
				Peripheral peripheral = SimulatedRadio.Find(bluetoothAddress);
				return peripheral == null ? null : new BluetoothLEDevice(peripheral);
			});
		}

		public IAsyncOperation<GattDeviceServicesResult> GetGattServicesAsync() {
			return GetGattServicesAsync(BluetoothCacheMode.Cached);
		}

		/// <summary>
		/// cacheMode is ignored. Windows queries the device when given Uncached, but this stub
		/// always serves the peripheral's services and connects on the first call.
		/// </summary>
		public IAsyncOperation<GattDeviceServicesResult> GetGattServicesAsync(BluetoothCacheMode cacheMode) {
			return GetServices(s => s.Primary);
		}

		public IAsyncOperation<GattDeviceServicesResult> GetGattServicesForUuidAsync(Guid serviceUuid) {
			return GetServices(s => s.Primary && s.Uuid == serviceUuid);
		}

		private IAsyncOperation<GattDeviceServicesResult> GetServices(Func<ServiceNode, bool> filter) {
			return AsyncOperation.Run(() => Connect()
				? new GattDeviceServicesResult(GattCommunicationStatus.Success, null, Peripheral.Services.Where(filter).Select(s => new GattDeviceService(this, s)).ToList())
				: new GattDeviceServicesResult(GattCommunicationStatus.Unreachable, null, new GattDeviceService[0]));
		}

		private bool Connect() {
			lock (sync) {
				if (connected) return true;
				if (disposed || !Peripheral.Connect()) return false;
				connected = true;
			}
			RaiseConnectionStatusChanged();
			return true;
		}

		public void Dispose() {
			lock (sync) {
				if (disposed) return;
				disposed = true;
				Peripheral.NameChanged -= OnNameChanged;
				if (!connected) return;
				connected = false;
			}
			Peripheral.Disconnect();
			RaiseConnectionStatusChanged();
		}

		private void RaiseConnectionStatusChanged() {
			Task.Run(() => {
				TypedEventHandler<BluetoothLEDevice, object> handler = ConnectionStatusChanged;
				if (handler != null) handler(this, null);
			});
		}

		private void OnNameChanged() {
			TypedEventHandler<BluetoothLEDevice, object> handler = NameChanged;
			if (handler != null) handler(this, null);
		}
	}
}
