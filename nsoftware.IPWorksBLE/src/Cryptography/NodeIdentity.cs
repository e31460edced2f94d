/*
 * Returns the first non-loopback interface's hardware address as dash-separated hex pairs, such as
 * 00-1A-2B-3C-4D-5E. It falls back to the machine name when no such interface has an address.
 */
using System;
using System.Net.NetworkInformation;

namespace nsoftware.IPWorksBLE.Cryptography
{
	internal static class NodeIdentity
	{
		public static string GetNodeID()
		{
			foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
			{
				if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
				{
					continue;
				}
				byte[] address = nic.GetPhysicalAddress().GetAddressBytes();
				if (address.Length > 0)
				{
					return BitConverter.ToString(address);
				}
			}
			return Environment.MachineName;
		}
	}
}
