using System;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security;
using nsoftware.IPWorksBLE;

namespace nsoftware.IPWorksBLE{
	sealed class BleclientExtraValues: LicenseProvider{

		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			int rc = 0;
			nsoftware.IPWorksBLE.Cryptography.LicenseToken lic = null;

			if (null != context)
			{
				if (LicenseUsageMode.Runtime == context.UsageMode)
				{
					// get the installed key and pass it to the component
					String svd = null;
					// A SecurityException leaves svd null, so a runtime context then falls through
					// to the key lookup below.
					try {
						svd = context.GetSavedLicenseKey(type, null);
					}
					catch(SecurityException){}
					if (null != svd)
					{
						byte[] abLic = Encoding.Default.GetBytes(svd + "\0");
						lic = new nsoftware.IPWorksBLE.Cryptography.LicenseToken(abLic);
						
						// This cast throws unless instance is a Bleclient.
						Bleclient ctlA = (Bleclient)instance;
						ctlA.RuntimeLicense = svd;
					}
					
					// you MUST return here or you will create a license and undermine the whole scheme.
					if (lic != null)
						return lic;
				}
				if (lic == null)
				{
					String key = null;
					try {
						key = Cryptography.LicenseHelper.N(40, type, ref rc);
					}
					catch(Exception){}
					// Only a non-null key is saved. Lookup errors are swallowed, and the demo
					// token is still returned.
					if (null != key) context.SetSavedLicenseKey(type, key);
				}
				
				// give away a free demo license object so that editors can open the component. must be non-null.
				return new nsoftware.IPWorksBLE.Cryptography.LicenseToken(null);
			}
			return null;
		}
	}
}
