// Stands in for Windows' Bluetooth LE stack: a GATT service of a connected peripheral.
using System;
using System.Collections.Generic;
using System.Linq;
using BleStandIn;
using Windows.Foundation;

namespace Windows.Devices.Bluetooth.GenericAttributeProfile {
	/// <summary>
	/// Windows also offers OpenAsync and per-UUID characteristic lookups; this stub has neither.
	/// </summary>
	public sealed class GattDeviceService : IDisposable {
		internal readonly ServiceNode Node;
		private bool disposed;

		internal GattDeviceService(BluetoothLEDevice device, ServiceNode node) {
			Device = device;
			Node = node;
		}

		public Guid Uuid {
			get { return Node.Uuid; }
		}

		public ushort AttributeHandle {
			get { return Node.Handle; }
		}

		public BluetoothLEDevice Device { get; }

		internal bool IsReachable {
			get { return !disposed && Device.IsConnected; }
		}

		public IAsyncOperation<GattCharacteristicsResult> GetCharacteristicsAsync() {
			return GetCharacteristicsAsync(BluetoothCacheMode.Cached);
		}

		/// <summary>
		/// cacheMode is ignored here and below, unlike Windows, which queries the device for
		/// Uncached.
		/// </summary>
		public IAsyncOperation<GattCharacteristicsResult> GetCharacteristicsAsync(BluetoothCacheMode cacheMode) {
			return AsyncOperation.Run(() => IsReachable
				? new GattCharacteristicsResult(GattCommunicationStatus.Success, null, Node.Characteristics.Select(c => new GattCharacteristic(this, c)).ToList())
				: new GattCharacteristicsResult(GattCommunicationStatus.Unreachable, null, new GattCharacteristic[0]));
		}

		public IAsyncOperation<GattDeviceServicesResult> GetIncludedServicesAsync() {
			return GetIncludedServicesAsync(BluetoothCacheMode.Cached);
		}

		public IAsyncOperation<GattDeviceServicesResult> GetIncludedServicesAsync(BluetoothCacheMode cacheMode) {
			return AsyncOperation.Run(() => IsReachable
				? new GattDeviceServicesResult(GattCommunicationStatus.Success, null, Node.Included.Select(s => new GattDeviceService(Device, s)).ToList())
				: new GattDeviceServicesResult(GattCommunicationStatus.Unreachable, null, new GattDeviceService[0]));
		}

		public void Dispose() {
			disposed = true;
		}
	}
}
