// Stands in for Windows' Bluetooth LE stack: advertisement data and the watcher's event data.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Storage.Streams;

namespace Windows.Devices.Bluetooth.Advertisement {
	public enum BluetoothLEScanningMode {
		Passive = 0,
		Active = 1
	}

	public enum BluetoothLEAdvertisementWatcherStatus {
		Created = 0,
		Started = 1,
		Stopping = 2,
		Stopped = 3,
		Aborted = 4
	}

	public enum BluetoothLEAdvertisementType {
		ConnectableUndirected = 0,
		ConnectableDirected = 1,
		ScannableUndirected = 2,
		NonConnectableUndirected = 3,
		ScanResponse = 4
	}

	/// <summary>
	/// Windows defines a property for every advertisement data type, including the ones the watcher
	/// writes here; this stub has only these six.
	/// </summary>
	public static class BluetoothLEAdvertisementDataTypes {
		public static byte ServiceSolicitation16BitUuids => 0x14;
		public static byte ServiceSolicitation128BitUuids => 0x15;
		public static byte ServiceData16BitUuids => 0x16;
		public static byte ServiceSolicitation32BitUuids => 0x1F;
		public static byte ServiceData32BitUuids => 0x20;
		public static byte ServiceData128BitUuids => 0x21;
	}

	public sealed class BluetoothLEManufacturerData {
		/// <summary>
		/// Windows offers public constructors and settable properties here, while this stub fixes
		/// both values on construction.
		/// </summary>
		internal BluetoothLEManufacturerData(ushort companyId, byte[] data) {
			CompanyId = companyId;
			Data = data.AsBuffer();
		}

		public ushort CompanyId { get; }
		public IBuffer Data { get; }
	}

	public sealed class BluetoothLEAdvertisementDataSection {
		internal BluetoothLEAdvertisementDataSection(byte dataType, byte[] data) {
			DataType = dataType;
			Data = data.AsBuffer();
		}

		public byte DataType { get; }
		public IBuffer Data { get; }
	}

	public sealed class BluetoothLEAdvertisement {
		/// <summary>
		/// In Windows this class has a public parameterless constructor and a settable LocalName.
		/// Here it can only be built internally, and its name is fixed.
		/// </summary>
		internal BluetoothLEAdvertisement(string localName) {
			LocalName = localName;
		}

		public string LocalName { get; }
		public IList<Guid> ServiceUuids { get; } = new List<Guid>();
		public IList<BluetoothLEManufacturerData> ManufacturerData { get; } = new List<BluetoothLEManufacturerData>();
		public IList<BluetoothLEAdvertisementDataSection> DataSections { get; } = new List<BluetoothLEAdvertisementDataSection>();
	}

	public sealed class BluetoothLEAdvertisementReceivedEventArgs {
		internal BluetoothLEAdvertisementReceivedEventArgs(ulong address, short rssi, short? txPower, BluetoothLEAdvertisementType type, bool isConnectable, BluetoothLEAdvertisement advertisement) {
			BluetoothAddress = address;
			RawSignalStrengthInDBm = rssi;
			TransmitPowerLevelInDBm = txPower;
			AdvertisementType = type;
			IsConnectable = isConnectable;
			Advertisement = advertisement;
			Timestamp = DateTimeOffset.Now;
		}

		public ulong BluetoothAddress { get; }
		public short RawSignalStrengthInDBm { get; }
		public short? TransmitPowerLevelInDBm { get; }
		public BluetoothLEAdvertisementType AdvertisementType { get; }
		public bool IsConnectable { get; }
		public bool IsScanResponse {
			get { return AdvertisementType == BluetoothLEAdvertisementType.ScanResponse; }
		}
		public BluetoothLEAdvertisement Advertisement { get; }
		public DateTimeOffset Timestamp { get; }
	}

	public sealed class BluetoothLEAdvertisementWatcherStoppedEventArgs {
		internal BluetoothLEAdvertisementWatcherStoppedEventArgs(BluetoothError error) {
			Error = error;
		}

		public BluetoothError Error { get; }
	}
}
