// Stands in for Windows' Bluetooth LE stack: the Windows Runtime buffer and its byte[] bridge.
using System;
using BleStandIn;
using Windows.Storage.Streams;

namespace Windows.Storage.Streams {
	public interface IBuffer {
		uint Capacity { get; }
		uint Length { get; set; }
	}
}

namespace System.Runtime.InteropServices.WindowsRuntime {
	public static class WindowsRuntimeBufferExtensions {
		public static IBuffer AsBuffer(this byte[] source) {
			if (source == null) throw new ArgumentNullException("source");
			return new ByteBuffer(source);
		}

		public static byte[] ToArray(this IBuffer source) {
			if (source == null) throw new ArgumentNullException("source");
			// Only buffers made by AsBuffer in this stub are accepted; any other IBuffer throws
			// InvalidCastException, unlike Windows, which copies from any buffer.
			var buffer = (ByteBuffer)source;
			byte[] data = new byte[buffer.Length];
			Array.Copy(buffer.Data, data, data.Length);
			return data;
		}
	}
}

namespace BleStandIn {
	internal sealed class ByteBuffer : IBuffer {
		internal readonly byte[] Data;
		private uint length;

		internal ByteBuffer(byte[] data) {
			Data = data;
			length = (uint)data.Length;
		}

		public uint Capacity {
			get { return (uint)Data.Length; }
		}

		public uint Length {
			get { return length; }
			set {
				if (value > Capacity) throw new ArgumentException("The length exceeds the buffer's capacity.");
				length = value;
			}
		}
	}
}
