/*
 * Wraps the Windows security support provider calls used for Kerberos-style authentication:
 * acquiring credentials, building context tokens, encrypting, decrypting, signing and verifying
 * data, reading the authenticated user name, and locating a domain controller. SspiHelper holds
 * static helpers that take credential and context handles by reference, so callers own those
 * handles. KerberosClient keeps one credential/context pair per instance and routes token exchange
 * through SspiHelper. When the process-wide cache is switched on, it can share a credential handle
 * with other instances through a reference-counted CredentialEntry. EstablishContext (or
 * WrapMessage) must run before the signing, token and user-name calls, since those need a context
 * handle.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO.Compression;
using nsoftware.IPWorksBLE;

namespace KerberosSupport
{
	[EditorBrowsableAttribute(EditorBrowsableState.Never)] internal partial class SspiHelper:nsoftware.Sys.Internal.Public.SecurityBase
	{
		static internal int[] ReservedBuffers;
		/// <summary>
		/// Frees whatever the two handles hold and replaces each with a fresh, empty SecHandle
		/// rather than null. Callers can then pass them straight back into the provider calls for a
		/// new negotiation.
		/// </summary>
		static internal void ResetHandles(ref nsoftware.Sys.Internal.Public.SecHandle credential, ref nsoftware.Sys.Internal.Public.SecHandle context)
		{
			if (context != null)
			{
				nsoftware.Sys.Internal.Public.SecurityBase.DeleteSecurityContext(context);
			}
			context = new nsoftware.Sys.Internal.Public.SecHandle();
			if (credential != null)
			{
				nsoftware.Sys.Internal.Public.SecurityBase.FreeCredentialsHandle(credential);
			}
			credential = new nsoftware.Sys.Internal.Public.SecHandle();
		}
		/// <summary>
		/// Frees both handles and sets each reference to null. A later NextToken or WrapMessage
		/// call will then acquire new credentials, because both paths check for null.
		/// </summary>
		static internal void ReleaseHandles(ref nsoftware.Sys.Internal.Public.SecHandle credential, ref nsoftware.Sys.Internal.Public.SecHandle context)
		{
			if (context != null)
			{
				nsoftware.Sys.Internal.Public.SecurityBase.DeleteSecurityContext(context);
				context = null;
			}
			if (credential != null)
			{
				nsoftware.Sys.Internal.Public.SecurityBase.FreeCredentialsHandle(credential);
				credential = null;
			}
		}
		/// <summary>
		/// Reads the user name of an established context through attribute 1 and returns it as an
		/// ANSI string. If the context is null or the query returns non-zero, it returns an empty
		/// string instead of throwing.
		/// </summary>
		static unsafe internal string GetContextUserName(nsoftware.Sys.Internal.Public.SecHandle context)
		{
			SecPkgNames names;

			if (context == null) return String.Empty;
			if (nsoftware.Sys.Internal.Public.SecurityBase.QueryContextAttributes(context, 1u, & 
				names) != 0)
			{
				return String.Empty;
			}
			try
			{
				return System.Runtime.InteropServices.Marshal.PtrToStringAnsi(names.UserName);
			}
			finally
			{
				// The provider allocates the name buffer, so it is released here even when the
				// string conversion throws.
				if (names.UserName != System.IntPtr.Zero) nsoftware.Sys.Internal.Public.SecurityBase.FreeContextBuffer(names.UserName.ToPointer());
			}
		}
		/// <summary>
		/// Same as GetContextUserName, but it queries the credential handle instead of a context.
		/// On a null handle or a failed query it returns an empty string.
		/// </summary>
		static unsafe internal string GetCredentialUserName(nsoftware.Sys.Internal.Public.SecHandle credential)
		{
			SecPkgNames names;

			if (credential == null) return String.Empty;
			if (nsoftware.Sys.Internal.Public.SecurityBase.QueryCredentialsAttributes(credential, 1u, & 
				names) != 0)
			{
				return String.Empty;
			}
			try
			{
				return System.Runtime.InteropServices.Marshal.PtrToStringAnsi(names.UserName);
			}
			finally
			{
				if (names.UserName != System.IntPtr.Zero) nsoftware.Sys.Internal.Public.SecurityBase.FreeContextBuffer(names.UserName.ToPointer());
			}
		}
		/// <summary>
		/// Performs one step of the token exchange. Credentials are acquired on demand when either
		/// handle is null, with the target passed only if useTargetName is set. An empty input
		/// selects the first token and any other input is treated as a server reply. input must not
		/// be null, since its Length is read without a check.
		/// </summary>
		static internal byte[] NextToken(string packageName, string target, string userName, string domain, string password, byte[] input, bool
			 useTargetName, ref nsoftware.Sys.Internal.Public.SecHandle credential, ref nsoftware.Sys.Internal.Public.SecHandle context, ref nsoftware.Sys.Internal.Public.SecHandle auxHandle, bool extraFlag, int contextFlags)
		{
			if (credential == null || context == null)
			{
				AcquireCredentials(useTargetName ? target : null, packageName, userName, domain, password, false, ref credential, ref context);
			}
			return input.Length == 0 ? CreateInitialToken(target, ref credential, ref context, (uint)contextFlags) : CreateResponseToken(target, input, useTargetName, ref credential, ref context, 
				ref auxHandle, extraFlag, (uint)contextFlags);
		}
		static unsafe byte[] CreateInitialToken(string target, ref nsoftware.Sys.Internal.Public.SecHandle credential, ref nsoftware.Sys.Internal.Public.SecHandle context, 
			uint contextFlags)
		{
			nsoftware.Sys.Internal.Public.SecBufferDesc bufferDesc;
			nsoftware.Sys.Internal.Public.SecBuffer buffer;
			uint attributes = 0;
			ulong expiry = 0;
			byte[] result = null;

			// A fixed 16 KB output buffer. The provider writes the token into it and reports the
			// real size in cbBuffer, which is used to trim the result.
			byte[] tokenBuffer = new byte[16384];
			// Holds the monitor of the target string object for the whole call, so concurrent
			// calls that pass the same string instance run one at a time.
			System.Threading.Monitor.Enter(target); try
			{
				fixed (byte* pointer = tokenBuffer)
				{
					buffer.pvBuffer = pointer; buffer.BufferType = 2; buffer.cbBuffer = tokenBuffer.Length; bufferDesc.cBuffers = 1; bufferDesc.
						pBuffers = & buffer; bufferDesc.ulVersion = 0;
					int status = nsoftware.Sys.Internal.Public.SecurityBase.InitializeSecurityContext(credential, null, target, contextFlags,
						 0, 16, null, 0, context, & bufferDesc, ref attributes, 
						ref expiry); if (status < 0)
					{
						string message = String.Format(
							"Could not initialize security context ({0:X8}): {1}", status, ErrorMessages.LastError()); throw
							 new System.SystemException(message);
					}
					// Only status 0 or 590610 with a non-empty output yields a token. Other
					// non-negative statuses return null, which the caller must handle.
					if ((status == 0 || status == 590610L) && buffer.cbBuffer != 0)
					{
						result = new byte[buffer.cbBuffer]; System.Array.Copy(tokenBuffer, 0, result, 0, result.Length);
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(target);
			}
			return result;
		}
		/// <summary>
		/// Wraps data with three buffers: a 4096-byte token area, a copy of the payload encrypted
		/// in place, and a padding area as long as the data. The result is the three parts joined
		/// in that order, each cut to the length the provider reports. For example, with 60 header
		/// bytes, 100 payload bytes and 0 padding, the result is 160 bytes.
		/// </summary>
		static unsafe public byte[] EncryptData(nsoftware.Sys.Internal.Public.SecHandle context, bool wrapNoEncrypt, byte[]
			 data, int sequence)
		{
			nsoftware.Sys.Internal.Public.SecBufferDesc bufferDesc;
			nsoftware.Sys.Internal.Public.SecBuffer[] buffers = new nsoftware.Sys.Internal.Public.SecBuffer[3];

			byte[] header = new byte[4096];
			byte[] padding = new byte[data.Length];
			byte[] payload = new byte[data.Length];
			// The payload is copied so the caller's array is left as it was when the provider
			// encrypts in place.
			System.Array.Copy(data, payload, data.Length);
			fixed (nsoftware.Sys.Internal.Public.SecBuffer* buffersPointer = buffers)
			{
				fixed (byte* payloadPointer = payload)
				{
					fixed (byte* headerPointer = header)
					{
						fixed (byte* paddingPointer = padding)
						{
							buffers[0] = new nsoftware.Sys.Internal.Public.SecBuffer(); buffers[0].pvBuffer = headerPointer; buffers[0].
								cbBuffer = header.Length; buffers[0].BufferType = 2; buffers[1] = new nsoftware.Sys.Internal.Public.SecBuffer(); buffers[1]
								.pvBuffer = payloadPointer; buffers[1].cbBuffer = payload.Length; buffers[1].BufferType = 1; buffers[2] = new nsoftware.Sys.Internal.Public.SecBuffer
								(); buffers[2].pvBuffer = paddingPointer; buffers[2].cbBuffer = padding.Length; buffers[2].BufferType = 9; bufferDesc.cBuffers = (uint)buffers.
								Length; bufferDesc.pBuffers = buffersPointer; bufferDesc.ulVersion = 0;
							// With wrapNoEncrypt, -2147483647 is passed, which as a uint is
							// 0x80000001. Otherwise the quality-of-protection value is 0.
							int status = nsoftware.Sys.Internal.Public.SecurityBase.EncryptMessage(context, (uint)(wrapNoEncrypt ? -2147483647
								 : 0), & bufferDesc, (uint)sequence);
							if (status < 0)
							{
								string message = String.Format("Error Encrypting Data ({0:X8}): {1}", status, ErrorMessages.LastError()); throw
									 new System.SystemException(message);
							}
							byte[] result = new byte[buffers[0].cbBuffer + buffers[1].cbBuffer + buffers[2].cbBuffer];
							System.Array.Copy(header, result, buffers[0].cbBuffer); System.Array.Copy(payload, 0, result, buffers[0].cbBuffer, 
								buffers[1].cbBuffer); System.Array.Copy(padding, 0, result, buffers[0].cbBuffer + buffers[1].cbBuffer, 
								buffers[2].cbBuffer); return result;
						}
					}
				}
			}
		}
		/// <summary>
		/// Unwraps a message produced by the peer's matching wrap call. The whole input goes in as
		/// a single buffer of type 10, and a second, empty buffer of type 1 receives the plaintext
		/// location from the provider. The provider may change the bytes of data, since the buffer
		/// points into that array.
		/// </summary>
		static unsafe public byte[] DecryptData(nsoftware.Sys.Internal.Public.SecHandle context, byte[] data, int
			 sequence, ref bool wasNotEncrypted)
		{
			nsoftware.Sys.Internal.Public.SecBufferDesc bufferDesc;
			nsoftware.Sys.Internal.Public.SecBuffer[] buffers = new nsoftware.Sys.Internal.Public.SecBuffer[2];

			fixed (nsoftware.Sys.Internal.Public.SecBuffer* buffersPointer = buffers)
			{
				fixed (byte* dataPointer = data)
				{
					buffers[0] = new nsoftware.Sys.Internal.Public.SecBuffer(); buffers[0].pvBuffer = dataPointer; buffers[0].
						cbBuffer = data.Length; buffers[0].BufferType = 10; buffers[1] = new nsoftware.Sys.Internal.Public.SecBuffer(); buffers[1].
						pvBuffer = null; buffers[1].cbBuffer = 0; buffers[1].BufferType = 1; bufferDesc.cBuffers = (uint)buffers.
						Length; bufferDesc.pBuffers = buffersPointer; bufferDesc.ulVersion = 0;
					uint qualityOfProtection = 0; int status = nsoftware.Sys.Internal.Public.SecurityBase.DecryptMessage(context, &
						 bufferDesc, (uint)sequence, ref qualityOfProtection); if (status < 0)
					{
						string message = String.Format("Error decrypting message data ({0:X8}): {1}", status, ErrorMessages.LastError()); 
							throw new System.SystemException(message);
					}
					// The second buffer's pointer and length are set by the provider and point
					// inside the pinned data array. They are copied out before the fixed block
					// ends. wasNotEncrypted becomes true when the returned quality value has
					// either bit of 0x80000001 set.
					wasNotEncrypted = !((qualityOfProtection & 2147483649) == 0); byte[] result = new byte[buffers[1].cbBuffer]; System.Runtime.InteropServices.
						Marshal.Copy(new System.IntPtr(buffers[1].pvBuffer), result, 0, buffers[1].cbBuffer); return result;
				}
			}
		}
	}
	internal sealed partial class KerberosClient:SspiHelper
	{
		/// <summary>
		/// Looks up a domain controller. The buffer it returns must be freed with NetApiBufferFree,
		/// which is declared next.
		/// </summary>
		[DllImport("Netapi32.dll", EntryPoint="DsGetDcName", CharSet=System.Runtime.InteropServices.CharSet.Unicode, SetLastError=false, PreserveSig=true)] static extern uint DsGetDcName(string computerName, string domainName, System.IntPtr domainGuid, string siteName, uint flags, out System.IntPtr domainControllerInfo);
		[DllImport("Netapi32.dll", EntryPoint="NetApiBufferFree", CharSet=System.Runtime.InteropServices.CharSet.Unicode, SetLastError=false, PreserveSig=true)] static extern int NetApiBufferFree(System.IntPtr buffer);
		public bool IsKerberos()
		{
			// This is an exact, case-sensitive comparison. It decides which attribute GetUserName
			// queries.
			return packageName == "Kerberos";
		}
		public void SetPackageName(string name)
		{
			packageName = name;
		}
		static public void SetUseCache(bool value)
		{
			useCache = value;
		}
		static public bool GetUseCache()
		{
			return useCache;
		}
		/// <summary>
		/// Removes and frees every cache entry that has expired or currently has no holders. This
		/// means a valid but idle credential is also freed.
		/// </summary>
		static public void PurgeCache()
		{
			cache.PurgeExpired();
		}

		static public int GetCacheLifetime()
		{
			return cacheLifetime;
		}
		static public void SetCacheLifetime(int value)
		{
			cacheLifetime = value;
		}
		/// <summary>
		/// Asks for a domain controller of the current machine's domain with flag 1073741824. The
		/// argument is not used as input. When it has at least one element, slot 0 receives the
		/// domain name with any leading or trailing backslashes trimmed. The controller name is
		/// returned as the API gives it.
		/// </summary>
		static public string FindDomainControllerName(string[] domainName)
		{
			System.IntPtr infoPointer = System.IntPtr.Zero; uint status; string message; DomainControllerInfo info; try
			{
				status = DsGetDcName(null, null, System.IntPtr.Zero, null, 1073741824, out infoPointer); if (status != 0)
				{
					message = String.Format("Could not query for the Domain Controller information ({0:X8}): {1}"
						, status, ErrorMessages.ForCode((int)status)); throw new System.SystemException(message);
				}
				// The structure and its strings are copied into managed memory here, so freeing
				// the native buffer in finally is done after they are read.
				info = (DomainControllerInfo)System.Runtime.InteropServices.Marshal.PtrToStructure(infoPointer, typeof(DomainControllerInfo));
				if (domainName != null && domainName.Length > 0)
				{
					domainName[0] = info.DomainName.Trim('\\');
				}
				return info.DomainControllerName;
			}
			finally
			{
				if (infoPointer != System.IntPtr.Zero)
				{
					NetApiBufferFree(infoPointer);
				}
			}
		}
		public KerberosClient()
		{
		}
		/// <summary>
		/// A cache-backed instance deletes only its own context and drops its reference, leaving
		/// the shared credential handle to the cache. Otherwise both handles are freed.
		/// </summary>
		public override void Dispose()
		{
			if (cachedEntry != null)
			{
				if (contextHandle != null)
				{
					nsoftware.Sys.Internal.Public.SecurityBase.DeleteSecurityContext(contextHandle);
					contextHandle = null;
				}
				cachedEntry.Release();
				cachedEntry = null;
				// The credential belongs to the cache entry. Clearing the field without freeing it
				// keeps other holders working.
				credentialHandle = null;
			}
			else
			{
				SspiHelper.ReleaseHandles(ref credentialHandle, ref contextHandle);
			}
		}
		public void SetCredentials(string user, string domainName, string userPassword)
		{
			userName = user; password = userPassword; domain = domainName;
		}
		/// <summary>
		/// Sets up credentials for the target. On a cache hit keyed by user, domain and target, it
		/// reuses the shared credential with a new empty context and skips acquisition. Otherwise,
		/// when either handle is null, it acquires new credentials and, if caching is on, registers
		/// them with a reference count of 1.
		/// </summary>
		public void EstablishContext(string target, bool contextOption)
		{
			targetName = target; if (credentialHandle == null && useCache)
			{
				cachedEntry = cache.FindEntry(userName, domain, targetName);
				if (cachedEntry != null)
				{
					cachedEntry.AddRef();
					credentialHandle = cachedEntry.GetCredentialHandle();
					contextHandle = new nsoftware.Sys.Internal.Public.SecHandle();
					return;
				}
			}
			if (credentialHandle == null || contextHandle == null)
			{
				SspiHelper.AcquireCredentials(target, packageName, userName, domain, password, contextOption, ref credentialHandle, ref contextHandle);
				if (useCache)
				{
					// The entry keeps the handle for cacheLifetime seconds, measured from now.
					// Later changes to the lifetime do not affect existing entries.
					cachedEntry = cache.AddEntry(new CredentialEntry(CredentialEntry.BuildKey(userName, domain, targetName), credentialHandle, cacheLifetime));
					cachedEntry.AddRef();
				}
			}
		}

		/// <summary>
		/// Returns an empty string before any context exists. Query failures throw.
		/// </summary>
		public string GetUserName()
		{
			if (contextHandle == null) return "";
			if (IsKerberos())
			{
				return GetNegotiatedUserName();
			}
			else
			{
				return GetNamesUserName();
			}
		}
		/// <summary>
		/// The returned token handle belongs to the caller and should be passed to CloseToken.
		/// Without a context handle it returns IntPtr.Zero.
		/// </summary>
		public System.IntPtr GetSecurityToken()
		{
			System.IntPtr token; int status; string message; if (contextHandle == null) return System.IntPtr.Zero;
			token = IntPtr.Zero;
			status = nsoftware.Sys.Internal.Public.SecurityBase.QuerySecurityContextToken(contextHandle, out token); if (status !=
				 0)
			{
				message = String.Format("Error consuming security token ({0:X8}): {1}", status, ErrorMessages.LastError()); throw 
					new System.SystemException(message);
			}
			return token;
		}
		public void CloseToken(System.IntPtr token)
		{
			if (token == System.IntPtr.Zero) return;
			nsoftware.Sys.Internal.Public.SecurityBase.CloseHandle(token);
		}
		/// <summary>
		/// Creates the context on first use, then passes the message step to AdvanceContext with
		/// the instance's handles by reference, so any handles AdvanceContext replaces stay in this
		/// instance.
		/// </summary>
		public bool WrapMessage(string target, bool messageOption, bool contextOption, byte[] input, out byte[] output)
		{
			output = null;
			if (credentialHandle == null || contextHandle == null)
			{
				EstablishContext(target, contextOption);
			}
			return AdvanceContext(packageName, target, messageOption, input, contextOption, ref credentialHandle, ref contextHandle, out output);
		}
		/// <summary>
		/// Both signing helpers use sequence number 0. Signer and verifier therefore have to agree
		/// on that value.
		/// </summary>
		public byte[] SignData(byte[] data)
		{
			return ComputeSignature(data, 0);
		}
		public void CheckSignature(byte[] data, byte[] signature)
		{
			VerifyMessageSignature(data, 0, signature);
		}
		/// <summary>
		/// Tries the given computer name first. If that lookup returns non-zero, it retries for the
		/// local machine, and it throws only when both attempts fail.
		/// </summary>
		public string FindDomainController(string computerName)
		{
			System.IntPtr infoPointer = System.IntPtr.Zero; uint status; string message; DomainControllerInfo info; try
			{
				status = DsGetDcName(computerName, null, System.IntPtr.Zero, null, 1073741824, out infoPointer); if (status != 0)
				{
					status = DsGetDcName(null, null, System.IntPtr.Zero, null, 1073741824, out infoPointer);
				}
				if (status != 0)
				{
					message = String.Format("Could not query for the Domain Controller information ({0:X8}): {1}"
						, status, ErrorMessages.ForCode((int)status)); throw new System.SystemException(message);
				}
				info = (DomainControllerInfo)System.Runtime.InteropServices.Marshal.PtrToStructure(infoPointer, typeof(DomainControllerInfo));
				return info.DomainControllerName;
			}
			finally
			{
				if (infoPointer != System.IntPtr.Zero)
				{
					NetApiBufferFree(infoPointer);
				}
			}
		}

		/// <summary>
		/// Signs data with the instance's context. The provider writes the signature into a 16 KB
		/// buffer, and the result is cut to the length reported in the second buffer. contextHandle
		/// must be set, since it is passed without a check.
		/// </summary>
		internal unsafe byte[] ComputeSignature(byte[] data, uint sequence)
		{
			nsoftware.Sys.Internal.Public.SecBufferDesc bufferDesc;
			nsoftware.Sys.Internal.Public.SecBuffer[] buffers = new nsoftware.Sys.Internal.Public.SecBuffer[2];

			byte[] signature = null; byte[] signatureBuffer = new byte[16384];
			fixed (nsoftware.Sys.Internal.Public.SecBuffer* buffersPointer = buffers)
			{
				fixed (byte* dataPointer = data)
				{
					fixed (byte* signaturePointer = signatureBuffer)
					{
						buffers[0] = new nsoftware.Sys.Internal.Public.SecBuffer(); buffers[0].pvBuffer = dataPointer; buffers[0].cbBuffer = 
							data.Length; buffers[0].BufferType = 1; buffers[1] = new nsoftware.Sys.Internal.Public.SecBuffer(); buffers[1].pvBuffer = 
							signaturePointer; buffers[1].cbBuffer = signatureBuffer.Length; buffers[1].BufferType = 2; bufferDesc.cBuffers = 2; bufferDesc.pBuffers = buffersPointer; 
							bufferDesc.ulVersion = 0; int status = nsoftware.Sys.Internal.Public.SecurityBase.MakeSignature(contextHandle, 
							0, & bufferDesc, sequence); if (status < 0)
						{
							string message = String.Format("Error Signing Data ({0:X8}): {1}", status, ErrorMessages.LastError()); throw new 
								System.SystemException(message);
						}
						signature = new byte[buffers[1].cbBuffer]; System.Array.Copy(signatureBuffer, 0, signature, 0, signature.Length); return signature;
					}
				}
			}
		}
		/// <summary>
		/// Checks a signature over data. It returns normally on success and throws SystemException
		/// on any negative status, so the caller treats "no exception" as valid.
		/// </summary>
		internal unsafe void VerifyMessageSignature(byte[] data, uint sequence, byte[] signature)
		{
			nsoftware.Sys.Internal.Public.SecBufferDesc bufferDesc;
			nsoftware.Sys.Internal.Public.SecBuffer[] buffers = new nsoftware.Sys.Internal.Public.SecBuffer[2];

			fixed (nsoftware.Sys.Internal.Public.SecBuffer* buffersPointer = buffers)
			{
				fixed (byte* dataPointer = data)
				{
					fixed (byte* signaturePointer = signature)
					{
						buffers[0] = new nsoftware.Sys.Internal.Public.SecBuffer(); buffers[0].pvBuffer = dataPointer; buffers[0].cbBuffer = 
							data.Length; buffers[0].BufferType = 1; buffers[1] = new nsoftware.Sys.Internal.Public.SecBuffer(); buffers[1].pvBuffer = 
							signaturePointer; buffers[1].cbBuffer = signature.Length; buffers[1].BufferType = 2; bufferDesc.cBuffers = 2; bufferDesc.pBuffers = buffersPointer; 
							bufferDesc.ulVersion = 0; uint qualityOfProtection = 0; int status = nsoftware.Sys.Internal.Public.SecurityBase.
							VerifySignature(contextHandle, & bufferDesc, sequence, ref qualityOfProtection); if (status < 0)
						{
							string message = String.Format("Error Verifying Signature ({0:X8}): {1}", status, ErrorMessages.LastError()); throw new 
								System.SystemException(message);
						}
					}
				}
			}
		}
		unsafe int QueryNegotiationInfo(nsoftware.Sys.Internal.Public.SecHandle context, uint attribute, ref NegotiateInfo info)
		{
			fixed (NegotiateInfo* infoPointer = & info)
			{
				return nsoftware.Sys.Internal.Public.SecurityBase.QueryContextAttributes(context, attribute, infoPointer);
			}
		}
		unsafe int QueryNames(nsoftware.Sys.Internal.Public.SecHandle context, uint attribute, ref SecPkgNames names)
		{
			fixed (SecPkgNames* namesPointer = & names)
			{
				return nsoftware.Sys.Internal.Public.SecurityBase.QueryContextAttributes(context, attribute, namesPointer);
			}
		}
		/// <summary>
		/// Used for the Kerberos package. It queries attribute 13 and returns the client name. Both
		/// the client and server name buffers are freed, even though only the client name is read.
		/// A null client name gives an empty string.
		/// </summary>
		unsafe string GetNegotiatedUserName()
		{
			NegotiateInfo info; info = new NegotiateInfo();
			int status = QueryNegotiationInfo(contextHandle, 13u, ref info); string message; if (status != 0)
			{
				message = String.Format("Could not query for authenticated user name ({0:X8}): {1}", status, ErrorMessages.
					ForCode(status)); throw new System.SystemException(message);
			}
			try
			{
				if (info.ClientName != System.IntPtr.Zero)
				{
					return System.Runtime.InteropServices.Marshal.PtrToStringAnsi(info.ClientName);
				}
			}
			finally
			{
				if (info.ClientName != System.IntPtr.Zero) nsoftware.Sys.Internal.Public.SecurityBase.FreeContextBuffer(info.ClientName.ToPointer());
				if (info.ServerName != System.IntPtr.Zero) nsoftware.Sys.Internal.Public.SecurityBase.FreeContextBuffer(info.ServerName.ToPointer());
			}
			return "";
		}
		/// <summary>
		/// Used for packages other than Kerberos. It queries attribute 1 and frees the name buffer
		/// after copying it.
		/// </summary>
		unsafe string GetNamesUserName()
		{
			SecPkgNames names; names = new SecPkgNames();
			int status = QueryNames(contextHandle, 1u, ref names); string message; if (status != 0)
			{
				message = String.Format("Could not query for authenticated user name ({0:X8}): {1}", status, ErrorMessages.
					ForCode(status)); throw new System.SystemException(message);
			}
			try
			{
				if (names.UserName != System.IntPtr.Zero)
				{
					return System.Runtime.InteropServices.Marshal.PtrToStringAnsi(names.UserName);
				}
			}
			finally
			{
				if (names.UserName != System.IntPtr.Zero) nsoftware.Sys.Internal.Public.SecurityBase.FreeContextBuffer(names.UserName.ToPointer());
			}
			return "";
		}
		/// <summary>
		/// These static fields are shared by every KerberosClient. Caching is off until
		/// SetUseCache(true), and the lifetime is in seconds, 3600 by default.
		/// </summary>
		static bool useCache = false;
		static CredentialCache cache = new CredentialCache();
		static int cacheLifetime = 3600;
		private nsoftware.Sys.Internal.Public.SecHandle credentialHandle = null;
		private nsoftware.Sys.Internal.Public.SecHandle contextHandle = null;
		private string targetName = null;
		private string userName = null;
		private string password = null;
		private string domain = null;
		/// <summary>
		/// This is set only when the credential handle came from or was registered with the cache.
		/// Dispose uses it to decide who frees that handle.
		/// </summary>
		private CredentialEntry cachedEntry = null;
		private string packageName = "Kerberos";
	}

	/// <summary>
	/// A process-wide list of credential entries. Every operation locks the cache object, so
	/// lookups, adds and purges from different instances do not interleave.
	/// </summary>
	internal sealed class CredentialCache
	{
		public CredentialEntry FindEntry(string userName, string domain, string target)
		{
			// Returns the first entry whose key matches and that is still valid. Expired entries
			// with the same key are skipped rather than removed.
			lock (this) {string key = CredentialEntry.BuildKey(userName, domain, target);
				foreach (CredentialEntry entry in entries)
				{
					if (key == entry.GetKey() && entry.IsValid())
					{
						return entry;
					}
				}
				return null; }
		}
		public void PurgeExpired()
		{
			// Walks backwards so that RemoveAt does not shift indexes that are still to be
			// visited.
			lock (this){ for(int index = this.entries.Count - 1; index >= 0; index--)
			{
				CredentialEntry entry = (CredentialEntry)this.entries[index];
				if (!entry.IsValid() || !entry.IsInUse())
				{
					this.entries.RemoveAt(index);
					entry.FreeCredentials();
				}
				} }
		}
		public CredentialEntry AddEntry(CredentialEntry entry)
		{
			lock (this) { this.entries.Add(entry); return entry; }
		}
		private System.Collections.ArrayList entries = new System.Collections.ArrayList();
	}

	/// <summary>
	/// A credential handle tied to a cache key, with a reference count and an expiry time. Its
	/// counters and flags are guarded by a private lock object.
	/// </summary>
	internal sealed class CredentialEntry
	{
		private string key;
		private nsoftware.Sys.Internal.Public.SecHandle credentialHandle;
		private int refCount;
		private bool valid;
		private System.DateTime expires;
		private object syncRoot;
		public CredentialEntry(string key, nsoftware.Sys.Internal.Public.SecHandle credentialHandle, int lifetime)
		{
			this.key = key; this.credentialHandle = credentialHandle; this.valid = true;
			// The expiry uses local time, which IsValid compares against DateTime.Now. For
			// example, with a lifetime of 3600, the entry stays valid for one hour.
			this.expires = System.DateTime.Now.AddSeconds(lifetime); this.syncRoot = new object();
		}
		public string GetKey()
		{
			return this.key;
		}
		public nsoftware.Sys.Internal.Public.SecHandle GetCredentialHandle()
		{
			return credentialHandle;
		}
		public int AddRef()
		{
			lock (this.syncRoot) {
			return refCount = refCount + 1; }
		}
		public void Release()
		{
			lock (this.syncRoot) { refCount--; }
		}
		public bool IsInUse()
		{
		lock (this.syncRoot) {
			return refCount > 0; }
		}
		public bool IsValid()
		{
			lock (this.syncRoot) {
			return valid && expires > System.DateTime.Now; }
		}
		static public string BuildKey(string userName, string domain, string target)
		{
			// Joins the three parts with hyphens, so ("user", "DOM", "HTTP/srv") becomes
			// "user-DOM-HTTP/srv". Null parts format as empty text, giving "--" when all three are
			// null.
			return String.Format("{0}-{1}-{2}", userName, domain, target);
		}
		/// <summary>
		/// Frees the handle at most once. It then marks the entry invalid, so FindEntry no longer
		/// returns it.
		/// </summary>
		public void FreeCredentials()
		{
			lock (this.syncRoot) {
			if (credentialHandle != null)
			{
				nsoftware.Sys.Internal.Public.SecurityBase.FreeCredentialsHandle(credentialHandle);
				credentialHandle = null;
				valid = false;
			}}
		}
	}
}
