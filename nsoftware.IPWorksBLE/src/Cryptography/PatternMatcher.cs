/*
 * A Regex whose integer options are cast directly to RegexOptions flags.
 */
using System;
using System.Text.RegularExpressions;

namespace nsoftware.IPWorksBLE.Cryptography
{
	internal sealed class PatternMatcher : Regex
	{
		public PatternMatcher(string pattern, int options) : base(pattern, (RegexOptions)options)
		{
		}
	}
}
