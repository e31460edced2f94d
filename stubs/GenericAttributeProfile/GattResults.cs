// Stands in for Windows' Bluetooth LE stack: the results and event data of GATT operations.
using System;
using System.Collections.Generic;
using Windows.Storage.Streams;

namespace Windows.Devices.Bluetooth.GenericAttributeProfile {
	public sealed class GattDeviceServicesResult {
		internal GattDeviceServicesResult(GattCommunicationStatus status, byte? protocolError, IReadOnlyList<GattDeviceService> services) {
			Status = status;
			ProtocolError = protocolError;
			Services = services;
		}

		public GattCommunicationStatus Status { get; }
		public byte? ProtocolError { get; }
		public IReadOnlyList<GattDeviceService> Services { get; }
	}

	public sealed class GattCharacteristicsResult {
		internal GattCharacteristicsResult(GattCommunicationStatus status, byte? protocolError, IReadOnlyList<GattCharacteristic> characteristics) {
			Status = status;
			ProtocolError = protocolError;
			Characteristics = characteristics;
		}

		public GattCommunicationStatus Status { get; }
		public byte? ProtocolError { get; }
		public IReadOnlyList<GattCharacteristic> Characteristics { get; }
	}

	public sealed class GattDescriptorsResult {
		internal GattDescriptorsResult(GattCommunicationStatus status, byte? protocolError, IReadOnlyList<GattDescriptor> descriptors) {
			Status = status;
			ProtocolError = protocolError;
			Descriptors = descriptors;
		}

		public GattCommunicationStatus Status { get; }
		public byte? ProtocolError { get; }
		public IReadOnlyList<GattDescriptor> Descriptors { get; }
	}

	public sealed class GattReadResult {
		internal GattReadResult(GattCommunicationStatus status, byte? protocolError, IBuffer value) {
			Status = status;
			ProtocolError = protocolError;
			Value = value;
		}

		public GattCommunicationStatus Status { get; }
		public byte? ProtocolError { get; }
		public IBuffer Value { get; }
	}

	public sealed class GattWriteResult {
		internal GattWriteResult(GattCommunicationStatus status, byte? protocolError) {
			Status = status;
			ProtocolError = protocolError;
		}

		public GattCommunicationStatus Status { get; }
		public byte? ProtocolError { get; }
	}

	public sealed class GattValueChangedEventArgs {
		internal GattValueChangedEventArgs(IBuffer characteristicValue, DateTimeOffset timestamp) {
			CharacteristicValue = characteristicValue;
			Timestamp = timestamp;
		}

		public IBuffer CharacteristicValue { get; }
		public DateTimeOffset Timestamp { get; }
	}

	public sealed class GattPresentationFormat {
		internal GattPresentationFormat(byte formatType, int exponent, ushort unit, byte namespaceId, ushort description) {
			FormatType = formatType;
			Exponent = exponent;
			Unit = unit;
			Namespace = namespaceId;
			Description = description;
		}

		public byte FormatType { get; }
		public int Exponent { get; }
		public ushort Unit { get; }
		public byte Namespace { get; }
		public ushort Description { get; }
	}
}
