/*
 * Holds mutable working state as public fields: key, IV, block and tag buffers, two counters, two
 * schedules and position markers. Every array starts null, Index starts at -1 and IsFinal starts
 * true.
 */
using System;






using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class CipherState {
		public byte[] Key = null;
		public byte[] Iv = null;
		public byte[] Block = null;
		public byte[] Tag = null;
		public uint Flags = 0;
		public int Position = 0;
		public bool IsFinal = true;
		public ulong Counter0 = 0;
		public ulong Counter1 = 0;
		public ulong[] Schedule0 = null;
		public ulong[] Schedule1 = null;
		public byte[] Data = null;
		public uint[] Words = null;
		public int RoundCount = 0;
		public int Index = -1;
	}
}
