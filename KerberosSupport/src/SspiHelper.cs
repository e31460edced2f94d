/*
 * Drives the client side of an SSPI handshake. AcquireCredentials fills the credential handle
 * first; AdvanceContext or CreateResponseToken then run one step at a time through
 * ContinueContext, each step taking the peer's token and returning the next one to send. An empty
 * input array marks the first step, so no existing context is passed and a new one is created.
 * Later steps continue that same context, which is updated in place. Any negative status becomes a
 * SystemException that carries the status in hex and the Win32 error text.
 */
using System;

namespace KerberosSupport
{
	internal partial class SspiHelper
	{
		static internal void AcquireCredentials(string target, string packageName, string userName, string domain, string password, bool option, 
			ref nsoftware.Sys.Internal.Public.SecHandle credential, ref nsoftware.Sys.Internal.Public.SecHandle context)
		{
			nsoftware.Sys.Internal.Public.AuthIdentity identity = null;
			ulong expiry = 0;

			// Both handle references are reset before the native call fills the credential.
			SspiHelper.ResetHandles(ref credential, ref context);
			// An explicit identity is built only when at least one of user, domain or password is
			// non-empty. Otherwise a null identity is passed.
			if (!String.IsNullOrEmpty(userName) || !String.IsNullOrEmpty(domain) || !String.IsNullOrEmpty(password))
			{
				identity = new nsoftware.Sys.Internal.Public.AuthIdentity(userName, domain, password);
			}
			// Status values below zero are failures. On success, the new handle is written into
			// the credential object.
			int status = nsoftware.Sys.Internal.Public.SecurityBase.AcquireCredentialsHandle(null, packageName, 2, IntPtr.Zero, identity, 
				IntPtr.Zero, IntPtr.Zero, credential, ref expiry); if (status < 0)
			{
				// The X8 format prints a negative status as its 32-bit two's complement, so -1
				// appears as FFFFFFFF.
				string message = String.Format("Could not acquire credentials ({0:X8}): {1}", status, ErrorMessages.LastError()); throw 
					new System.SystemException(message);
			}
		}
		/// <summary>
		/// Passes the target name only when useTargetName is set. The result is null when the
		/// package produced no token to send back.
		/// </summary>
		static internal byte[] CreateResponseToken(string target, byte[] input, bool useTargetName, ref nsoftware.Sys.Internal.Public.SecHandle credential, 
			ref nsoftware.Sys.Internal.Public.SecHandle context, ref nsoftware.Sys.Internal.Public.SecHandle auxHandle, bool extraFlag, uint contextFlags)
		{
			byte[] output;
			ContinueContext(useTargetName ? target : null, input, credential, context, contextFlags, out output);
			return output;
		}
		/// <summary>
		/// Returns true only when the status is exactly zero. A positive status still yields false,
		/// although a token may have been produced for the peer.
		/// </summary>
		static internal bool AdvanceContext(string packageName, string target, bool messageOption, byte[] input, bool contextOption, 
			ref nsoftware.Sys.Internal.Public.SecHandle credential, ref nsoftware.Sys.Internal.Public.SecHandle context, out byte[] output)
		{
			// The two options add separate bits: with both set, the flags are 65552 | 2 = 65554;
			// with neither set, they are zero.
			uint contextFlags = (messageOption ? 65552u : 0u) | (contextOption ? 2u : 0u);
			return ContinueContext(target, input, credential, context, contextFlags, out output) == 0;
		}
		static unsafe int ContinueContext(string target, byte[] input, nsoftware.Sys.Internal.Public.SecHandle credential, 
			nsoftware.Sys.Internal.Public.SecHandle context, uint contextFlags, out byte[] output)
		{
			nsoftware.Sys.Internal.Public.SecBufferDesc inputDesc, outputDesc;
			nsoftware.Sys.Internal.Public.SecBuffer inputBuffer, outputBuffer;
			uint attributes = 0;
			ulong expiry = 0;

			// The package writes at most 16384 bytes here and then reports in cbBuffer how many it
			// actually wrote.
			byte[] tokenBuffer = new byte[16384];
			output = null;
			// Pinning keeps the addresses stored in the descriptors valid during the native call.
			// The input array must not be null, since its Length is read below.
			fixed (byte* inputPointer = input)
			{
				fixed (byte* tokenPointer = tokenBuffer)
				{
					// Each descriptor holds exactly one buffer. The output buffer starts at full
					// capacity, so the package knows how much room it has.
					inputBuffer.pvBuffer = inputPointer; inputBuffer.BufferType = 2; inputBuffer.cbBuffer = input.Length; inputDesc.cBuffers = 1; 
						inputDesc.pBuffers = & inputBuffer; inputDesc.ulVersion = 0;
					outputBuffer.pvBuffer = tokenPointer; outputBuffer.BufferType = 2; outputBuffer.cbBuffer = tokenBuffer.Length; outputDesc.cBuffers = 1; 
						outputDesc.pBuffers = & outputBuffer; outputDesc.ulVersion = 0;
					// When the input is empty, a null context and a null input descriptor tell the
					// package to start a new context. In every case the same context object
					// receives the result.
					int status = nsoftware.Sys.Internal.Public.SecurityBase.InitializeSecurityContext(credential, input.Length == 0 ? null : context, 
						target, contextFlags, 0, 16, input.Length == 0 ? null : & inputDesc, 0, context, & outputDesc, ref attributes, ref expiry); if (status < 0)
					{
						string message = String.Format(
							"Could not initialize security context ({0:X8}): {1}", status, ErrorMessages.LastError()); throw
							 new System.SystemException(message);
					}
					// A size of zero means there is nothing to send, so output stays null.
					if (outputBuffer.cbBuffer != 0)
					{
						// Only the bytes the package reported are copied out of the larger token
						// buffer.
						output = new byte[outputBuffer.cbBuffer]; System.Array.Copy(tokenBuffer, output, output.Length);
					}
					return status;
				}
			}
		}
	}
}
