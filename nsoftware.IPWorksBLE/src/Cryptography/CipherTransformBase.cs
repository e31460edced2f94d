using System;
using System.Security.Cryptography;

namespace nsoftware.IPWorksBLE.Cryptography
{
	/// <summary>
	/// Base of the decrypting AEAD transforms: a stream whose data in <c>buffer</c> a subclass processes in ProcessPending.
	/// </summary>
	internal abstract class CipherTransformBase : DecryptorBase
	{
		protected CipherTransformBase(byte[] iv, int blockSize, int feedbackSize, CipherMode mode, PaddingMode padding) : base(iv, blockSize, feedbackSize, mode, padding)
		{
		}

		// Restarts the transform with a new nonce, associated data and expected tag.
		public abstract void Restart(byte[] nonce, byte[] ad, byte[] tag, int tagSize);

		protected abstract void ProcessPending();

		protected override void ProcessFinal()
		{
			this.ProcessPending();
		}
	}
}
