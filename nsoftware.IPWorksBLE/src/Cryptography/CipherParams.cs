/*
 * Bundles a round count, a seed, a limit and a lookup table. The constructor stores the table
 * reference itself rather than a copy.
 */
using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class CipherParams {
		public int Rounds;
		public uint Seed;
		public int Limit;
		public uint[] Table;

		public CipherParams(int rounds, uint seed, int limit, uint[] table)
		{
			this.Rounds = rounds;
			this.Seed = seed;
			this.Limit = limit;
			this.Table = table;
		}
	}
}
