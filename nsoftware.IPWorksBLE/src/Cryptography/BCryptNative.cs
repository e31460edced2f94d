/*
 * Declares P/Invoke entry points into the Windows CNG library bcrypt.dll, plus an
 * authenticated-cipher info structure that carries the nonce, associated data and tag in unmanaged
 * memory across calls. The struct's constructor copies managed arrays into HGlobal buffers, and
 * BCrypt reads and updates those buffers during Encrypt or Decrypt. Dispose frees them.
 * EncryptData and DecryptData wrap the raw calls: they size the output to the input, turn a
 * nonzero status into a BleException, and trim the result to the length BCrypt reports.
 */
using System;
using System.Runtime.InteropServices;

namespace nsoftware.IPWorksBLE.Cryptography
{
	internal sealed class BCryptNative
	{
		/// <summary>
		/// Written into dwInfoVersion of every AuthCipherModeInfo the constructor builds.
		/// </summary>
		public static int CurrentStructVersion = 1;

		/// <summary>
		/// Field order and types mirror the native authenticated cipher mode info layout, so
		/// reordering or resizing a field breaks marshaling. cbSize records the marshaled size of
		/// this managed struct.
		/// </summary>
		public struct AuthCipherModeInfo : IDisposable
		{
			public int cbSize;
			public int dwInfoVersion;
			public IntPtr pbNonce;
			public int cbNonce;
			public IntPtr pbAuthData;
			public int cbAuthData;
			public IntPtr pbTag;
			public int cbTag;
			public IntPtr pbMacContext;
			public int cbMacContext;
			public int cbAad;
			public long cbData;
			public int dwFlags;
			public AuthCipherModeInfo(byte[] nonce, byte[] authData, byte[] tag)
			{
				// Zeroes every field first, so any pointer that is not set stays IntPtr.Zero and
				// Dispose skips it.
				this = default(AuthCipherModeInfo);
				this.dwInfoVersion = BCryptNative.CurrentStructVersion;
				this.cbSize = Marshal.SizeOf(typeof(AuthCipherModeInfo));
				if (nonce != null)
				{
					this.cbNonce = nonce.Length;
					this.pbNonce = Marshal.AllocHGlobal(this.cbNonce);
					Marshal.Copy(nonce, 0, this.pbNonce, this.cbNonce);
				}

				if (authData != null)
				{
					this.cbAuthData = authData.Length;
					this.pbAuthData = Marshal.AllocHGlobal(this.cbAuthData);
					Marshal.Copy(authData, 0, this.pbAuthData, this.cbAuthData);
				}

				if (tag != null)
				{
					this.cbTag = tag.Length;
					this.pbTag = Marshal.AllocHGlobal(this.cbTag);
					Marshal.Copy(tag, 0, this.pbTag, this.cbTag);
					// Whenever a tag is given, a MAC context buffer of the tag's length is also
					// allocated; BCrypt keeps its running state there between chained calls.
					this.cbMacContext = tag.Length;
					this.pbMacContext = Marshal.AllocHGlobal(this.cbMacContext);
				}

			}

			/// <summary>
			/// Replaces only the tag buffer and its length; the MAC context buffer keeps the size
			/// chosen at construction. A null tag leaves pbTag zero and cbTag unchanged.
			/// </summary>
			public void SetTag(byte[] tag)
			{
				if (this.pbTag != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(this.pbTag);
					this.pbTag = IntPtr.Zero;
				}

				if (tag != null)
				{
					this.cbTag = tag.Length;
					this.pbTag = Marshal.AllocHGlobal(this.cbTag);
					Marshal.Copy(tag, 0, this.pbTag, this.cbTag);
				}

			}

			/// <summary>
			/// Each pointer is zeroed after it is freed, so a second Dispose on the same copy does
			/// nothing. Other copies of this value type still hold the old pointers.
			/// </summary>
			public void Dispose()
			{
				if (this.pbNonce != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(this.pbNonce);
					this.pbNonce = IntPtr.Zero;
				}

				if (this.pbTag != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(this.pbTag);
					this.pbTag = IntPtr.Zero;
				}

				if (this.pbAuthData != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(this.pbAuthData);
					this.pbAuthData = IntPtr.Zero;
				}

				if (this.pbMacContext != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(this.pbMacContext);
					this.pbMacContext = IntPtr.Zero;
				}

			}
		}

		[DllImport("bcrypt.dll", EntryPoint = "BCryptOpenAlgorithmProvider", CharSet = CharSet.Unicode)]
		public static extern int OpenAlgorithmProvider(out IntPtr algorithmHandle, string algorithmId, string implementation, int flags);
		[DllImport("bcrypt.dll", EntryPoint = "BCryptSetProperty")]
		public static extern int SetProperty(IntPtr handle, [MarshalAs(UnmanagedType.LPWStr)] string property, [In] [MarshalAs(UnmanagedType.LPArray)] byte[] input, int inputLength, int flags);
		[DllImport("bcrypt.dll", EntryPoint = "BCryptEncrypt")]
		public static extern int Encrypt(IntPtr keyHandle, [In] [MarshalAs(UnmanagedType.LPArray)] byte[] input, int inputLength, ref AuthCipherModeInfo paddingInfo, [In] [Out] [MarshalAs(UnmanagedType.LPArray)] byte[] iv, int ivLength, [Out] [MarshalAs(UnmanagedType.LPArray)] byte[] output, int outputLength, out int resultLength, int flags);
		[DllImport("bcrypt.dll", EntryPoint = "BCryptDecrypt")]
		public static extern int Decrypt(IntPtr keyHandle, [In] [MarshalAs(UnmanagedType.LPArray)] byte[] input, int inputLength, ref AuthCipherModeInfo paddingInfo, [In] [Out] [MarshalAs(UnmanagedType.LPArray)] byte[] iv, int ivLength, [Out] [MarshalAs(UnmanagedType.LPArray)] byte[] output, int outputLength, out int resultLength, int flags);
		[DllImport("bcrypt.dll", EntryPoint = "BCryptCloseAlgorithmProvider")]
		public static extern int CloseAlgorithmProvider(IntPtr algorithmHandle, int flags);
		[DllImport("bcrypt.dll", EntryPoint = "BCryptDestroyKey")]
		public static extern int DestroyKey(IntPtr keyHandle);
		[DllImport("bcrypt.dll", EntryPoint = "BCryptImportKey")]
		public static extern uint ImportKey(IntPtr algorithmHandle, IntPtr importKeyHandle, [MarshalAs(UnmanagedType.LPWStr)] string blobType, out IntPtr keyHandle, IntPtr keyObject, int keyObjectLength, byte[] input, int inputLength, uint flags);
		[DllImport("bcrypt.dll", EntryPoint = "BCryptGetProperty")]
		public static extern uint GetProperty(IntPtr handle, [MarshalAs(UnmanagedType.LPWStr)] string property, byte[] output, int outputLength, ref int resultLength, uint flags);

		/// <summary>
		/// Output is allocated at the input's length, so null or empty input still passes a
		/// zero-length buffer. The authentication tag travels through modeInfo rather than through
		/// output.
		/// </summary>
		internal static byte[] EncryptData(IntPtr keyHandle, byte[] input, byte[] iv, ref AuthCipherModeInfo modeInfo)
		{
			byte[] output;
			output = new byte[((input != null) ? input.Length : 0)];
			int resultLength = 0;
			int status = BCryptNative.Encrypt(keyHandle, input, ((input != null) ? input.Length : 0), ref modeInfo, iv, ((iv != null) ? iv.Length : 0), output, output.Length, out resultLength, 0);
			byte[] trimmed = null;
			if (status != 0)
			{
				throw new BleException("Encrypt error:" + status);
			}

			// Shrinks the result when BCrypt reports fewer bytes; for example, 32 bytes in and 16
			// reported out gives a 16-byte array.
			if (resultLength != output.Length)
			{
				trimmed = new byte[resultLength];
				Buffer.BlockCopy(output, 0, trimmed, 0, trimmed.Length);
				output = trimmed;
			}

			return output;
		}

		/// <summary>
		/// Mirrors EncryptData. Any nonzero status, such as a failed tag check on the final call,
		/// becomes BleException 2001.
		/// </summary>
		internal static byte[] DecryptData(IntPtr keyHandle, byte[] input, byte[] iv, ref AuthCipherModeInfo modeInfo)
		{
			byte[] output;
			output = new byte[((input != null) ? input.Length : 0)];
			int resultLength = 0;
			int status = BCryptNative.Decrypt(keyHandle, input, ((input != null) ? input.Length : 0), ref modeInfo, iv, ((iv != null) ? iv.Length : 0), output, output.Length, out resultLength, 0);
			byte[] trimmed = null;
			if (status != 0)
			{
				throw new BleException(2001, "Can not decrypt. error code:" + status);
			}

			if (resultLength != output.Length)
			{
				trimmed = new byte[resultLength];
				Buffer.BlockCopy(output, 0, trimmed, 0, trimmed.Length);
				output = trimmed;
			}

			return output;
		}

		public BCryptNative()
		{
		}
	}
}
