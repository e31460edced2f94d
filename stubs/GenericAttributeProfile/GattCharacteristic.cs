// Stands in for Windows' Bluetooth LE stack: a characteristic of a remote GATT service.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using BleStandIn;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Devices.Bluetooth.GenericAttributeProfile {
	/// <summary>
	/// This stub has only the result-returning write methods. Windows also offers WriteValueAsync,
	/// a read of the configuration descriptor and ProtectionLevel.
	/// </summary>
	public sealed class GattCharacteristic {
		internal readonly CharacteristicNode Node;
		private TypedEventHandler<GattCharacteristic, GattValueChangedEventArgs> valueChanged;

		internal GattCharacteristic(GattDeviceService service, CharacteristicNode node) {
			Service = service;
			Node = node;
			UserDescription = node.UserDescription ?? "";
			PresentationFormats = node.Formats.AsReadOnly();
		}

		public Guid Uuid {
			get { return Node.Uuid; }
		}

		public ushort AttributeHandle {
			get { return Node.Handle; }
		}

		public GattCharacteristicProperties CharacteristicProperties {
			get { return Node.Properties; }
		}

		public string UserDescription { get; }

		public IReadOnlyList<GattPresentationFormat> PresentationFormats { get; }

		public GattDeviceService Service { get; }

		private Peripheral Peripheral {
			get { return Service.Device.Peripheral; }
		}

		public event TypedEventHandler<GattCharacteristic, GattValueChangedEventArgs> ValueChanged {
			add {
				lock (Node) {
					if (valueChanged == null) Node.Notified += OnNotified;
					valueChanged += value;
				}
			}
			remove {
				lock (Node) {
					valueChanged -= value;
					if (valueChanged == null) Node.Notified -= OnNotified;
				}
			}
		}

		public IAsyncOperation<GattDescriptorsResult> GetDescriptorsAsync() {
			return GetDescriptorsAsync(BluetoothCacheMode.Cached);
		}

		/// <summary>
		/// cacheMode is ignored here, unlike Windows, where Uncached goes to the device.
		/// </summary>
		public IAsyncOperation<GattDescriptorsResult> GetDescriptorsAsync(BluetoothCacheMode cacheMode) {
			return AsyncOperation.Run(() => Service.IsReachable
				? new GattDescriptorsResult(GattCommunicationStatus.Success, null, Node.Descriptors.Select(d => new GattDescriptor(this, d)).ToList())
				: new GattDescriptorsResult(GattCommunicationStatus.Unreachable, null, new GattDescriptor[0]));
		}

		public IAsyncOperation<GattReadResult> ReadValueAsync() {
			return ReadValueAsync(BluetoothCacheMode.Cached);
		}

		/// <summary>
		/// cacheMode is ignored. Windows returns the cached value for Cached, while this stub
		/// always reads from the simulated peripheral.
		/// </summary>
		public IAsyncOperation<GattReadResult> ReadValueAsync(BluetoothCacheMode cacheMode) {
			return AsyncOperation.Run(() => {
				if (!Service.IsReachable) return new GattReadResult(GattCommunicationStatus.Unreachable, null, null);
				byte[] value;
				byte? error = Peripheral.Read(Node, out value);
				return new GattReadResult(Peripheral.StatusOf(error), error, value == null ? null : value.AsBuffer());
			});
		}

		public IAsyncOperation<GattWriteResult> WriteValueWithResultAsync(IBuffer value) {
			return WriteValueWithResultAsync(value, GattWriteOption.WriteWithResponse);
		}

		public IAsyncOperation<GattWriteResult> WriteValueWithResultAsync(IBuffer value, GattWriteOption writeOption) {
			byte[] data = value.ToArray();
			return Run(() => Peripheral.Write(Node, data, writeOption));
		}

		public IAsyncOperation<GattWriteResult> WriteClientCharacteristicConfigurationDescriptorWithResultAsync(GattClientCharacteristicConfigurationDescriptorValue clientCharacteristicConfigurationDescriptorValue) {
			return Run(() => Peripheral.Subscribe(Node, (int)clientCharacteristicConfigurationDescriptorValue));
		}

		internal IAsyncOperation<GattWriteResult> Run(Func<byte?> write) {
			return AsyncOperation.Run(() => {
				if (!Service.IsReachable) return new GattWriteResult(GattCommunicationStatus.Unreachable, null);
				byte? error = write();
				return new GattWriteResult(Peripheral.StatusOf(error), error);
			});
		}

		private void OnNotified(byte[] value) {
			TypedEventHandler<GattCharacteristic, GattValueChangedEventArgs> handler = valueChanged;
			if (handler != null && Service.IsReachable)
				handler(this, new GattValueChangedEventArgs(value.AsBuffer(), DateTimeOffset.Now));
		}
	}
}
