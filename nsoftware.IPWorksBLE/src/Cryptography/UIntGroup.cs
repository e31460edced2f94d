/*
 * Holds five UIntBlock fields, each allocated with the object. TableCache stores its base point
 * and every table entry in this form.
 */
using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class UIntGroup {
		public UIntBlock Set0 = new UIntBlock();
		public UIntBlock Set1 = new UIntBlock();
		public UIntBlock Set2 = new UIntBlock();
		public UIntBlock Set3 = new UIntBlock();
		public UIntBlock Set4 = new UIntBlock();
	}
}
