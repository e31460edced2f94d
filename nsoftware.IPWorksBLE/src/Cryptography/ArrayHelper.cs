/*
 * Copies a range of bytes between arrays through Buffer.BlockCopy, so offsets and count are in
 * bytes.
 */
using System;

namespace nsoftware.IPWorksBLE.Cryptography
{
	internal static class ArrayHelper
	{
		public static void Copy(byte[] source, int sourceOffset, byte[] destination, int destinationOffset, int count)
		{
			Buffer.BlockCopy(source, sourceOffset, destination, destinationOffset, count);
		}
	}
}
