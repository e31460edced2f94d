/*
 * Defines sequential-layout structures that native query calls fill with names and
 * domain-controller details. It also provides ErrorMessages, which turns Win32 error codes into
 * readable text for exception messages.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace KerberosSupport
{
	[StructLayout(LayoutKind.Sequential)] internal struct SecPkgNames
	{
		/// <summary>
		/// Holds a native pointer to the name rather than a managed string.
		/// </summary>
		public IntPtr UserName;
	}

	[StructLayout(LayoutKind.Sequential)] internal struct NegotiateInfo
	{
		public IntPtr ClientName;
		public IntPtr ServerName;
	}

	/// <summary>
	/// The string fields marshal as UTF-16, following the Unicode CharSet.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] internal struct DomainControllerInfo
	{
		public string DomainControllerName;
		public string DomainControllerAddress;
		public uint DomainControllerAddressType;
		public Guid DomainGuid;
		public string DomainName;
		public string DnsForestName;
		public uint Flags;
		public string DcSiteName;
		public string ClientSiteName;
	}

	internal static class ErrorMessages
	{
		/// <summary>
		/// The parameterless Win32Exception reads the calling thread's last Win32 error. This only
		/// gives a meaningful message when called right after the failing import.
		/// </summary>
		static public string LastError()
		{
			return new Win32Exception().Message;
		}
		/// <summary>
		/// Builds the message for an explicit code instead of the thread's last error.
		/// </summary>
		static public string ForCode(int code)
		{
			return new Win32Exception(code).Message;
		}
	}
}
