/*
 * Wraps IdeaCore as an encrypting transform. The constructor expands the key once into a 52-entry
 * schedule, and each ProcessBlock call enciphers the 8-byte buffer in place.
 */
using System.Security.Cryptography;


using System.Net.Sockets;




using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class IdeaEncryptor : nsoftware.IPWorksBLE.Cryptography.EncryptorBase {
		private ushort[] keySchedule = new ushort[52];

		internal IdeaEncryptor(byte[] key, byte[] iv, System.Security.Cryptography.CipherMode mode, System.Security.Cryptography.PaddingMode padding) : base(iv, 8, 8, mode, padding)
		{
			nsoftware.IPWorksBLE.Cryptography.IdeaCore.ExpandEncryptKey(key, this.keySchedule);
			this.multipleBlocks = true;
			this.reusable = true;
		}

		protected override void ProcessBlock()
		{
			nsoftware.IPWorksBLE.Cryptography.IdeaCore.CipherBlock(this.buffer, this.keySchedule);
		}
	}
}
