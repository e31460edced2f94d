/*
 * An ArrayList under another name, adding no members or behavior.
 */
using System;
using System.Collections;

namespace nsoftware.IPWorksBLE.Cryptography
{
	internal class NativeList : ArrayList
	{
	}
}
