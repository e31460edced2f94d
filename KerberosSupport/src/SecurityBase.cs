/*
 * Declares the native Windows bindings for client-side Kerberos and Negotiate work: the SSPI
 * functions in secur32.dll, CloseHandle from kernel32.dll, and the sequential-layout types those
 * calls marshal. Callers acquire a credential handle and build a context on it; the message,
 * signature and query calls then take that same context handle. SecHandle and AuthIdentity are
 * classes, so the marshaller passes them as pointers, and a null reference becomes a null pointer.
 * Every import sets SetLastError, so the Win32 error text can be read right after a failing call.
 */
using System;
using System.Runtime.InteropServices;

namespace nsoftware.Sys.Internal.Public
{
	internal class SecurityBase : IDisposable
	{
		/// <summary>
		/// The base type holds no state of its own, so it has nothing to release.
		/// </summary>
		public virtual void Dispose()
		{
		}
		/// <summary>
		/// The ANSI entry point is bound, so the principal, package and identity strings are
		/// marshalled as single-byte text. Because the credential is marked In and Out, the handle
		/// the function writes comes back into the SecHandle object the caller passed.
		/// </summary>
		[DllImport("secur32.dll", EntryPoint="AcquireCredentialsHandleA", CharSet=CharSet.Ansi, SetLastError=true)] static internal extern int AcquireCredentialsHandle(string principal, string package, uint credentialUse, IntPtr logonId, AuthIdentity authData, IntPtr getKeyFunction, IntPtr getKeyArgument, [In, Out] SecHandle credential, ref ulong expiry);
		/// <summary>
		/// The input and output descriptors are raw pointers, so the caller must keep every buffer
		/// they point to pinned for the whole call. Passing one SecHandle as both context and
		/// newContext lets the native side update that handle in place.
		/// </summary>
		[DllImport("secur32.dll", EntryPoint="InitializeSecurityContextA", CharSet=CharSet.Ansi, SetLastError=true)] static unsafe internal extern int InitializeSecurityContext(SecHandle credential, SecHandle context, string target, uint contextFlags, int reserved1, int targetDataRep, SecBufferDesc* input, int reserved2, [In, Out] SecHandle newContext, SecBufferDesc* output, ref uint contextAttributes, ref ulong expiry);
		[DllImport("secur32.dll", SetLastError=true)] static internal extern int DeleteSecurityContext(SecHandle context);
		[DllImport("secur32.dll", SetLastError=true)] static internal extern int FreeCredentialsHandle(SecHandle credential);
		/// <summary>
		/// Releases a buffer that the security package allocated during an earlier call.
		/// </summary>
		[DllImport("secur32.dll", SetLastError=true)] static unsafe internal extern int FreeContextBuffer(void* buffer);
		/// <summary>
		/// The buffer must point to a structure that matches the requested attribute, because the
		/// native side writes into it directly.
		/// </summary>
		[DllImport("secur32.dll", EntryPoint="QueryContextAttributesA", SetLastError=true)] static unsafe internal extern int QueryContextAttributes(SecHandle context, uint attribute, void* buffer);
		[DllImport("secur32.dll", EntryPoint="QueryCredentialsAttributesA", SetLastError=true)] static unsafe internal extern int QueryCredentialsAttributes(SecHandle credential, uint attribute, void* buffer);
		/// <summary>
		/// On success the token is an open handle, which must be closed later through CloseHandle.
		/// </summary>
		[DllImport("secur32.dll", SetLastError=true)] static internal extern int QuerySecurityContextToken(SecHandle context, out IntPtr token);
		[DllImport("secur32.dll", SetLastError=true)] static unsafe internal extern int EncryptMessage(SecHandle context, uint qualityOfProtection, SecBufferDesc* message, uint sequence);
		[DllImport("secur32.dll", SetLastError=true)] static unsafe internal extern int DecryptMessage(SecHandle context, SecBufferDesc* message, uint sequence, ref uint qualityOfProtection);
		[DllImport("secur32.dll", SetLastError=true)] static unsafe internal extern int MakeSignature(SecHandle context, uint qualityOfProtection, SecBufferDesc* message, uint sequence);
		[DllImport("secur32.dll", SetLastError=true)] static unsafe internal extern int VerifySignature(SecHandle context, SecBufferDesc* message, uint sequence, ref uint qualityOfProtection);
		[DllImport("kernel32.dll", SetLastError=true)] static internal extern int CloseHandle(IntPtr handle);
	}

	/// <summary>
	/// Holds two pointer-sized words. Because it is a class, the native side can fill an instance
	/// in place when that instance is passed as an output.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)] internal class SecHandle
	{
		public IntPtr dwLower;
		public IntPtr dwUpper;
	}

	[StructLayout(LayoutKind.Sequential)] unsafe internal struct SecBuffer
	{
		public int cbBuffer;
		public int BufferType;
		public void* pvBuffer;
	}

	[StructLayout(LayoutKind.Sequential)] unsafe internal struct SecBufferDesc
	{
		public uint ulVersion;
		public uint cBuffers;
		public SecBuffer* pBuffers;
	}

	/// <summary>
	/// Strings are marshalled as ANSI pointers, each followed by its length. Flags keeps its
	/// initial value of 1, because the constructor never changes it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)] internal class AuthIdentity
	{
		public string User;
		public int UserLength;
		public string Domain;
		public int DomainLength;
		public string Password;
		public int PasswordLength;
		public int Flags = 1;
		/// <summary>
		/// A null string gives a length of zero; any other string gives the character count of the
		/// managed string.
		/// </summary>
		public AuthIdentity(string user, string domain, string password)
		{
			User = user; UserLength = user == null ? 0 : user.Length;
			Domain = domain; DomainLength = domain == null ? 0 : domain.Length;
			Password = password; PasswordLength = password == null ? 0 : password.Length;
		}
	}
}
