/*
 * Holds shared character and byte constants, plus two values computed once when the type loads:
 * the runtime's line separator and a tag built from the runtime major version.
 */
using System;

namespace nsoftware.IPWorksBLE.Cryptography
{
	internal class TextConstants
	{
		public static byte[] EmptyBytes = new byte[] {};
		public static char[] EmptyChars = new char[] {};
		public static string CarriageReturn = '\r'.ToString();
		public static string LineFeed = '\n'.ToString();
		public static string ColonText = ':'.ToString();
		public static string NewLineText = CarriageReturn + LineFeed;
		public static byte[] CrByte = new byte[] {13};
		public static byte[] LfByte = new byte[] {10};
		public static byte[] SpaceByte = new byte[] {32};
		public static byte[] TabByte = new byte[] {9};
		public static byte[] CrLfBytes = new byte[] {13, 10};
		public static byte[] DoubleCrLfBytes = new byte[] {13, 10, 13, 10};
		/// <summary>
		/// Follows Environment.NewLine, so unlike NewLineText it is a single line feed on Unix-like
		/// systems.
		/// </summary>
		public static string LineSeparator = GetNewLine();
		public static byte[] LineSeparatorBytes = ConstantTimeComparer.GetBytes(LineSeparator);
		public static string VersionName = GetVersionName();
		/// <summary>
		/// Static field initializers run before this body.
		/// </summary>
		static TextConstants()
		{
			try
			{
				System.Configuration.ConfigurationSettings.GetConfig("");
			}
			catch (Exception)
			{
			}
		}

		public static string GetNewLine()
		{
			return Environment.NewLine;
		}

		public static string GetVersionName()
		{
			// For example, runtime major version 4 gives DN4.
			return "DN" + Environment.Version.Major;
		}

		public TextConstants()
		{
		}
	}
}
