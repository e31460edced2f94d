// Stands in for Windows' Bluetooth LE stack: the GATT enumerations and assigned numbers.
using System;

namespace Windows.Devices.Bluetooth.GenericAttributeProfile {
	public enum GattCommunicationStatus {
		Success = 0,
		Unreachable = 1,
		ProtocolError = 2,
		AccessDenied = 3
	}

	public enum GattWriteOption {
		WriteWithResponse = 0,
		WriteWithoutResponse = 1
	}

	public enum GattClientCharacteristicConfigurationDescriptorValue {
		None = 0,
		Notify = 1,
		Indicate = 2
	}

	[Flags]
	public enum GattCharacteristicProperties : uint {
		None = 0,
		Broadcast = 1,
		Read = 2,
		WriteWithoutResponse = 4,
		Write = 8,
		Notify = 16,
		Indicate = 32,
		AuthenticatedSignedWrites = 64,
		ExtendedProperties = 128,
		ReliableWrites = 256,
		WritableAuxiliaries = 512
	}

	/// <summary>
	/// Windows lists many more protocol error codes; this stub defines only these six.
	/// </summary>
	public static class GattProtocolError {
		public static byte InvalidHandle => 0x01;
		public static byte ReadNotPermitted => 0x02;
		public static byte WriteNotPermitted => 0x03;
		public static byte RequestNotSupported => 0x06;
		public static byte AttributeNotFound => 0x0A;
		public static byte InvalidAttributeValueLength => 0x0D;
	}

	public static class GattPresentationFormatTypes {
		public static byte Boolean => 0x01;
		public static byte Bit2 => 0x02;
		public static byte Nibble => 0x03;
		public static byte UInt8 => 0x04;
		public static byte UInt12 => 0x05;
		public static byte UInt16 => 0x06;
		public static byte UInt24 => 0x07;
		public static byte UInt32 => 0x08;
		public static byte UInt48 => 0x09;
		public static byte UInt64 => 0x0A;
		public static byte UInt128 => 0x0B;
		public static byte SInt8 => 0x0C;
		public static byte SInt12 => 0x0D;
		public static byte SInt16 => 0x0E;
		public static byte SInt24 => 0x0F;
		public static byte SInt32 => 0x10;
		public static byte SInt48 => 0x11;
		public static byte SInt64 => 0x12;
		public static byte SInt128 => 0x13;
		public static byte Float32 => 0x14;
		public static byte Float64 => 0x15;
		public static byte SFloat => 0x16;
		public static byte Float => 0x17;
		public static byte DUInt16 => 0x18;
		public static byte Utf8 => 0x19;
		public static byte Utf16 => 0x1A;
		public static byte Struct => 0x1B;
	}
}
