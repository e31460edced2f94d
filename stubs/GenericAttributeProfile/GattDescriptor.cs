// Stands in for Windows' Bluetooth LE stack: a descriptor of a remote characteristic.
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using BleStandIn;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Devices.Bluetooth.GenericAttributeProfile {
	public sealed class GattDescriptor {
		private readonly GattCharacteristic characteristic;
		private readonly DescriptorNode node;

		internal GattDescriptor(GattCharacteristic characteristic, DescriptorNode node) {
			this.characteristic = characteristic;
			this.node = node;
		}

		public Guid Uuid {
			get { return node.Uuid; }
		}

		public ushort AttributeHandle {
			get { return node.Handle; }
		}

		public IAsyncOperation<GattReadResult> ReadValueAsync() {
			return ReadValueAsync(BluetoothCacheMode.Cached);
		}

		/// <summary>
		/// cacheMode is ignored, so every read goes to the simulated peripheral, unlike Windows
		/// with Cached.
		/// </summary>
		public IAsyncOperation<GattReadResult> ReadValueAsync(BluetoothCacheMode cacheMode) {
			return AsyncOperation.Run(() => {
				if (!characteristic.Service.IsReachable) return new GattReadResult(GattCommunicationStatus.Unreachable, null, null);
				byte[] value;
				byte? error = characteristic.Service.Device.Peripheral.Read(characteristic.Node, node, out value);
				return new GattReadResult(Peripheral.StatusOf(error), error, value == null ? null : value.AsBuffer());
			});
		}

		public IAsyncOperation<GattWriteResult> WriteValueWithResultAsync(IBuffer value) {
			byte[] data = value.ToArray();
			return characteristic.Run(() => characteristic.Service.Device.Peripheral.Write(characteristic.Node, node, data));
		}
	}
}
