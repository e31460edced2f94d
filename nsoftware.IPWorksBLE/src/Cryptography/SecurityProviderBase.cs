/*
 * Shared base for security components. Static flags choose between platform and managed crypto,
 * and turn FIPS mode on or off, for the whole process. Each instance carries a lock object, a
 * charset property store and a slot for deferred errors. Background code records failures with
 * SetError, and callers surface them later with ThrowPendingErrors under the same lock.
 * ApplyConfig reads or writes named settings.
 */
using System;

namespace nsoftware.IPWorksBLE.Cryptography
{
	internal class SecurityProviderBase : IDisposable
	{
		protected static bool IsMono = false;
		public static byte[] EmptyByteArray = new byte[] {};
		public static char[] EmptyCharArray = new char[] {};
		public static byte[] CrByteValue = new byte[] {13};
		public static byte[] LfByteValue = new byte[] {10};
		public static byte[] CrLfByteValue = new byte[] {13, 10};
		public static byte[] DoubleCrLfByteValue = new byte[] {13, 10, 13, 10};
		public static string CrLfString = "\r\n";
		public static byte[] NewLineBytes = ConstantTimeComparer.GetBytes(CrLfString);
		public static string Backslash = "\\";
		public static bool IsMonoRuntime()
		{
			return IsMono;
		}

		public static bool UsePlatformApi = true;
		/// <summary>
		/// True for the Win32NT, Win32S, Win32Windows and WinCE platform IDs.
		/// </summary>
		public static bool IsWindowsPlatform()
		{
			return !(Environment.OSVersion.Platform != PlatformID.Win32NT && Environment.OSVersion.Platform != PlatformID.Win32S && Environment.OSVersion.Platform != PlatformID.Win32Windows) || Environment.OSVersion.Platform == PlatformID.WinCE;
		}

		public static bool UseFipsApi = false;
		/// <summary>
		/// Only enabling can fail, and only under Mono outside Windows; disabling always succeeds.
		/// The flag is static, so the change affects every instance.
		/// </summary>
		public static void SetUsePlatformApi(bool enable)
		{
			string message;
			if (enable)
			{
				message = "The 'UsePlatformSecurityAPI' functionality is unavailable in current platform.";
				if (SecurityProviderBase.IsMonoRuntime() && !SecurityProviderBase.IsWindowsPlatform())
				{
					throw new BleException(702, message);
				}

			}

			UsePlatformApi = enable;
		}

		static SecurityProviderBase()
		{
			// Any exception from this configuration lookup is ignored.
			try
			{
				System.Configuration.ConfigurationSettings.GetConfig("");
			}
			catch (Exception)
			{
			}
			// Mono exposes a Mono.Runtime type. Under Mono the platform API stays on only on
			// Windows.
			if (Type.GetType("Mono.Runtime") != null)
			{
				IsMono = true;
				UsePlatformApi = SecurityProviderBase.IsWindowsPlatform();
			}

		}

		public bool IsLocked = false;
		/// <summary>
		/// Lock target for SetError and ThrowPendingErrors; SetSyncObject rejects null with error
		/// 202.
		/// </summary>
		protected internal object syncObject = null;
		protected internal bool isInitialized = false;
		protected internal SecurityProviderBase(object sync)
		{
			this.SetSyncObject(sync);
			// Field initializers run before this body, so propertyStore already exists when the
			// charset mode is applied.
			this.SetCharsetMode(this.GetCodePageMode());
		}

		~SecurityProviderBase()
		{
			try
			{
				// Any exception during finalization is swallowed.
				this.Dispose();
			}
			catch
			{
			}

		}

		public void Dispose()
		{
			try
			{
				// The first call passes true and later calls pass false. isDisposed is set and
				// finalization suppressed even if Release throws.
				this.Release(!this.isDisposed);
			}
			finally
			{
				this.isDisposed = true;
				GC.SuppressFinalize(this);
			}
		}

		public virtual void Release(bool disposing)
		{
		}

		public object GetSyncObject()
		{
			return this.syncObject;
		}

		public void SetSyncObject(object sync)
		{
			if (sync == null)
			{
				throw new BleException(202, "Synchronization object cannot be null.");
			}

			this.syncObject = sync;
		}

		protected internal virtual int GetCodePageMode()
		{
			// Returns 1 when the default encoding's code page is 932, otherwise 0.
			if (ConstantTimeComparer.GetDefaultEncoding().CodePage == 932)
			{
				return 1;
			}

			return 0;
		}

		public virtual void SetFlag(bool value)
		{
		}

		public virtual bool IsOpen()
		{
			return false;
		}

		public virtual void SetCharsetMode(int mode)
		{
			this.propertyStore.SetCharsetMode(mode);
		}

		public virtual int GetCharsetMode()
		{
			return this.propertyStore.GetCharsetMode();
		}

		public virtual void SetCharset(string charset)
		{
			this.propertyStore.SetCharset(charset);
		}

		public virtual string GetCharset()
		{
			return this.propertyStore.GetCharset();
		}

		protected internal PropertyStore propertyStore = new PropertyStore(false);
		/// <summary>
		/// Keeps only the first error until it is thrown or cleared. A null argument clears it, and
		/// exceptions of other types are wrapped in BleException.
		/// </summary>
		public virtual void SetError(Exception error)
		{
			lock (this.syncObject)
			{
				if (error == null)
				{
					this.pendingError = null;
				}
				else
				{
					if (this.pendingError == null)
					{
						this.pendingError = error is BleException ? (BleException)error : new BleException(error);
					}

				}

			}
		}

		protected internal void ThrowPendingErrors()
		{
			lock (this.syncObject)
			{
				// pendingError is thrown and cleared first; pendingCloseError is thrown only on a
				// call where no pendingError remains.
				if (this.pendingError != null)
				{
					try
					{
						throw this.pendingError;
					}
					finally
					{
						this.pendingError = null;
					}
				}

				if (this.pendingCloseError != null)
				{
					try
					{
						throw this.pendingCloseError;
					}
					finally
					{
						this.pendingCloseError = null;
					}
				}

			}
		}

		protected internal BleException pendingError = null;
		protected internal BleException pendingCloseError = null;
		/// <summary>
		/// A query returns the current value as text, and a set returns an empty string. An unknown
		/// name throws error 202.
		/// </summary>
		protected internal virtual string ApplyConfig(ConfigReader config)
		{
			if (config.HasName("UsePlatformSecurityAPI"))
			{
				if (config.IsQuery())
				{
					return SecurityProviderBase.UsePlatformApi.ToString();
				}
				else
				{
					SecurityProviderBase.SetUsePlatformApi(config.GetBool());
				}

			}
			else if (config.HasName("UseInternalSecurityAPI") || config.HasName("UseManagedSecurityAPI"))
			{
				// These two names are the inverse of UsePlatformSecurityAPI, so setting true turns
				// the platform API off.
				if (config.IsQuery())
				{
					return (!SecurityProviderBase.UsePlatformApi).ToString();
				}

				SecurityProviderBase.SetUsePlatformApi(!config.GetBool());
			}
			else if (config.HasName("UseFIPSCompliantAPI"))
			{
				if (config.IsQuery())
				{
					return SecurityProviderBase.UseFipsApi.ToString();
				}
				else
				{
					// Stored in the static flag and then pushed to the algorithm provider.
					SecurityProviderBase.UseFipsApi = config.GetBool();
					AlgorithmProviderBase.SetFipsMode(SecurityProviderBase.UseFipsApi);
				}

			}
			else if (config.HasName("CryptoProvider"))
			{
				if (config.IsQuery())
				{
					return AlgorithmProviderBase.GetProvider().GetProviderName();
				}
				else
				{
					AlgorithmProviderBase.SetProvider(config.GetValue());
				}

			}
			else if (config.HasName("charset") || config.HasName("encoding"))
			{
				if (config.IsQuery())
				{
					return this.GetCharset();
				}
				else
				{
					this.SetCharset(config.GetTrimmedValue());
				}

			}
			else if (config.HasName("charsetmode"))
			{
				if (config.IsQuery())
				{
					return this.GetCharsetMode().ToString();
				}
				else
				{
					this.SetCharsetMode(config.GetInt());
				}

			}
			else
			{
				throw new BleException(202, "Unknown config property name \"" + config.GetName() + "\".");
			}

			return "";
		}

		public string ApplyConfigString(string setting)
		{
			return this.ApplyConfig(new ConfigReader(setting));
		}

		public virtual void OnError(int code, string description)
		{
		}

		protected internal bool isDisposed = false;
		public virtual int CompareOrdinal(string first, string second)
		{
			return string.Compare(first, second, StringComparison.Ordinal);
		}

		/// <summary>
		/// Lowercases both strings using the current culture, then compares them ordinally.
		/// </summary>
		public virtual int CompareIgnoreCase(string first, string second)
		{
			return this.CompareOrdinal(first.ToLower(), second.ToLower());
		}

		/// <summary>
		/// Same as CompareLength, but both strings are lowercased first.
		/// </summary>
		public virtual int CompareLengthIgnoreCase(string first, string second, int length)
		{
			int firstLength = Math.Min(first.Length, length);
			int secondLength = Math.Min(second.Length, length);
			return this.CompareOrdinal(ConstantTimeComparer.Substring(first.ToLower(), 0, firstLength), ConstantTimeComparer.Substring(second.ToLower(), 0, secondLength));
		}

		/// <summary>
		/// Compares only the first length characters of each string; for example, abcdef and abcxyz
		/// with length 3 compare equal.
		/// </summary>
		public virtual int CompareLength(string first, string second, int length)
		{
			int firstLength = Math.Min(first.Length, length);
			int secondLength = Math.Min(second.Length, length);
			return this.CompareOrdinal(ConstantTimeComparer.Substring(first, 0, firstLength), ConstantTimeComparer.Substring(second, 0, secondLength));
		}

	}
}
