using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace KerberosSupport
{
	[StructLayout(LayoutKind.Sequential)] internal struct SecPkgNames
	{
		public IntPtr l;
	}

	[StructLayout(LayoutKind.Sequential)] internal struct NegotiateInfo
	{
		public IntPtr i;
		public IntPtr o;
	}

	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] internal struct DomainControllerInfo
	{
		public string w;
		public string DomainControllerAddress;
		public uint DomainControllerAddressType;
		public Guid DomainGuid;
		public string S;
		public string DnsForestName;
		public uint Flags;
		public string DcSiteName;
		public string ClientSiteName;
	}

	internal static class ErrorMessages
	{
		static public string a()
		{
			return new Win32Exception().Message;
		}
		static public string x(int code)
		{
			return new Win32Exception(code).Message;
		}
	}
}
