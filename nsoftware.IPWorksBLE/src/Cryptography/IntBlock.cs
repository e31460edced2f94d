/*
 * Holds ten signed 32-bit words as plain mutable fields with no behaviour of its own. The
 * parameterless constructor leaves every word zero, and the other sets all ten in argument order.
 */
using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class IntBlock {
		public int Word0;
		public int Word1;
		public int Word2;
		public int Word3;
		public int Word4;
		public int Word5;
		public int Word6;
		public int Word7;
		public int Word8;
		public int Word9;

		public IntBlock()
		{
		}

		public IntBlock(int word0, int word1, int word2, int word3, int word4, int word5, int word6, int word7, int word8, int word9)
		{
			this.Word0 = word0;
			this.Word1 = word1;
			this.Word2 = word2;
			this.Word3 = word3;
			this.Word4 = word4;
			this.Word5 = word5;
			this.Word6 = word6;
			this.Word7 = word7;
			this.Word8 = word8;
			this.Word9 = word9;
		}
	}
}
