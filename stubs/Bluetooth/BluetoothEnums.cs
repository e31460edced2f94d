// Stands in for Windows' Bluetooth LE stack: the Windows.Devices.Bluetooth enumerations.
namespace Windows.Devices.Bluetooth {
	public enum BluetoothConnectionStatus {
		Disconnected = 0,
		Connected = 1
	}

	public enum BluetoothCacheMode {
		Cached = 0,
		Uncached = 1
	}

	public enum BluetoothError {
		Success = 0,
		RadioNotAvailable = 1,
		ResourceInUse = 2,
		DeviceNotConnected = 3,
		OtherError = 4,
		DisabledByPolicy = 5,
		NotSupported = 6,
		DisabledByUser = 7,
		ConsentRequired = 8,
		TransportNotSupported = 9
	}
}
