/*
 * Runs the demo form and client against simulated devices read from an XML file. The static
 * constructor points the BLE_DEVICES variable at that file before any form or client exists.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using nsoftware.Demos;
using nsoftware.IPWorksBLE;
using Xunit;

namespace Tests.Demo
{
    public class DemoFormTests
    {
        static DemoFormTests()
        {
            // CodeBase is a URI, so LocalPath turns it into a file path next to the test assembly.
            string dir = Path.GetDirectoryName(new Uri(typeof(DemoFormTests).Assembly.CodeBase).LocalPath);
            Environment.SetEnvironmentVariable("BLE_DEVICES", Path.Combine(dir, "Component", "test-devices.xml"));
        }

        [Fact]
        public void MainFormScansAtOnceAndListsTheDevices()
        {
            using (bleclientDemo form = new bleclientDemo())
            {
                form.Show();
                ListView devices = (ListView)form.Controls.Find("lvwDevices", true).Single();
                // The scan starts without a button click. Pumping messages for up to 10 seconds
                // lets the list fill.
                DateTime deadline = DateTime.Now.AddSeconds(10);
                while (devices.Items.Count < 3 && DateTime.Now < deadline)
                    Application.DoEvents();

                Assert.Equal("&Stop Scanning", form.Controls.Find("btnScan", true).Single().Text);
                // Sorting the item names makes the check independent of the order devices arrive
                // in.
                Assert.Equal(new[] { "7E5700000001", "7E5700000002", "7E5700000003" },
                    devices.Items.Cast<ListViewItem>().Select(i => i.Name).OrderBy(n => n));
                Assert.Equal("False", devices.Items["7E5700000003"].SubItems[4].Text);
            }
        }

        [Fact]
        public void CharacteristicIdsNameTheirService()
        {
            // the Subscribed Characteristics tab finds a characteristic's service from the first four digits of its id
            using (Bleclient ble = new Bleclient())
            {
                ble.Connect("7E5700000001");
                ble.Discover("", "", true, "");
                // The services are copied into a list before the loop, which calls Select on each
                // service.
                foreach (Service svc in ble.Services.Cast<Service>().ToList())
                {
                    ble.Select(svc.Id, "");
                    foreach (Characteristic chara in ble.Characteristics)
                        Assert.Equal(svc.Id, chara.Id.Substring(0, 4) + "00000000");
                }
                ble.Disconnect();
            }
        }
    }
}
