/*
 * Holds sixteen unsigned 32-bit words as mutable fields with no behaviour of its own. The
 * parameterless constructor leaves every word zero, and the other assigns its sixteen arguments to
 * Part0 through Part15 in order. Other types here nest these blocks two, three or five at a time,
 * and TableCache builds its points from them.
 */
using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class UIntBlock {
		public uint Part0;
		public uint Part1;
		public uint Part2;
		public uint Part3;
		public uint Part4;
		public uint Part5;
		public uint Part6;
		public uint Part7;
		public uint Part8;
		public uint Part9;
		public uint Part10;
		public uint Part11;
		public uint Part12;
		public uint Part13;
		public uint Part14;
		public uint Part15;

		public UIntBlock()
		{
		}

		public UIntBlock(uint part0, uint part1, uint part2, uint part3, uint part4, uint part5, uint part6, uint part7, uint part8, uint part9, uint part10, uint part11, uint part12, uint part13, uint part14, uint part15)
		{
			this.Part0 = part0;
			this.Part1 = part1;
			this.Part2 = part2;
			this.Part3 = part3;
			this.Part4 = part4;
			this.Part5 = part5;
			this.Part6 = part6;
			this.Part7 = part7;
			this.Part8 = part8;
			this.Part9 = part9;
			this.Part10 = part10;
			this.Part11 = part11;
			this.Part12 = part12;
			this.Part13 = part13;
			this.Part14 = part14;
			this.Part15 = part15;
		}
	}
}
