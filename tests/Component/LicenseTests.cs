/*
 * These tests check that license unlocking refuses runtime keys, including null, with the
 * library's LicenseError code. They also check that a design-time license context gets no saved
 * key and that validation returns no key.
 */
using System;
using System.ComponentModel;
using nsoftware.IPWorksBLE;
using nsoftware.IPWorksBLE.Cryptography;
using Xunit;

namespace Tests.Component
{
    public class LicenseTests
    {
        [Theory]
        [InlineData("1A2B3C4D-5E6F-7081-92A3-B4C5D6E7F809")]
        [InlineData(null)]
        public void UnlockRefusesEveryRuntimeKey(string key)
        {
            // Product number 40 and the Bleclient type are passed along with the key. A
            // well-formed GUID and null must both fail.
            EngineException ex = Assert.ThrowsAny<EngineException>(() => LicenseHelper.Unlock(40, typeof(Bleclient), key));
            Assert.Equal(LicenseHelper.LicenseError, ex.GetCode());
        }

        [Fact]
        public void NoKeyIsDerivedOrSaved()
        {
            SavingContext context = new SavingContext();
            LicenseContext previous = LicenseManager.CurrentContext;
            using (Bleclient ble = new Bleclient())
            {
                Assert.Equal("", ble.RuntimeLicense);
                // The context is swapped only around Validate and restored in finally, so other
                // tests keep the previous one.
                LicenseManager.CurrentContext = context;
                try
                {
                    Assert.Null(LicenseManager.Validate(typeof(Bleclient), ble).LicenseKey);
                }
                finally
                {
                    LicenseManager.CurrentContext = previous;
                }
            }
            Assert.False(context.Saved);
        }

        /// <summary>
        /// This context reports design-time use and only records whether a key was saved.
        /// </summary>
        private sealed class SavingContext : LicenseContext
        {
            public bool Saved;

            public override LicenseUsageMode UsageMode
            {
                get { return LicenseUsageMode.Designtime; }
            }

            public override void SetSavedLicenseKey(Type type, string key)
            {
                this.Saved = true;
            }
        }
    }
}
