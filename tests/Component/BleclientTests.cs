/*
 * Component tests drive a Bleclient against the simulated radio and check its properties, events
 * and error codes for scanning, connecting, discovery, reads and writes, subscriptions,
 * descriptors and Config settings. The static constructor sets BLE_DEVICES to the test devices
 * file. SimulatedRadio loads its peripherals lazily, only once, so this has to happen before
 * anything touches the radio. Most tests start from the Connected helper, which connects to the
 * sensor and discovers every service, characteristic and descriptor. Until pumps DoEvents for
 * events that arrive asynchronously. Svc and Chara look objects up by UUID. Chara also changes the
 * component's selected service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using nsoftware.IPWorksBLE;
using Xunit;

namespace Tests.Component
{
    public class BleclientTests
    {
        /// <summary>
        /// Server ids are 48-bit addresses written as 12 upper-case hex digits, the same form
        /// ServerId reports. The beacon is not connectable, which the scan test and the 601 connect
        /// case both rely on.
        /// </summary>
        private const string Sensor = "7E5700000001", Tag = "7E5700000002", Beacon = "7E5700000003";
        /// <summary>
        /// These are full 128-bit UUIDs outside the Bluetooth base range, so U passes them through
        /// unchanged.
        /// </summary>
        private const string Uart = "6E400001-B5A3-F393-E0A9-E50E24DCCA9E", UartRx = "6E400002-B5A3-F393-E0A9-E50E24DCCA9E";

        /// <summary>
        /// This runs before the first test in the class, so the path is in place before the radio's
        /// Lazy list reads the file. If it were set later, an already loaded list would be kept.
        /// </summary>
        static BleclientTests()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(BleclientTests).Assembly.CodeBase).LocalPath);
            Environment.SetEnvironmentVariable("BLE_DEVICES", Path.Combine(dir, "Component", "test-devices.xml"));
        }

        [Fact]
        public void ScanReportsMatchingAdvertisementsAndScanResponses()
        {
            using (Bleclient ble = new Bleclient())
            {
                List<BleclientAdvertisementEventArgs> ads = new List<BleclientAdvertisementEventArgs>();
                List<string> events = new List<string>();
                ble.OnStartScan += (s, e) => events.Add("start " + e.ServiceUuids);
                ble.OnStopScan += (s, e) => events.Add("stop " + e.ErrorCode);
                // The handler and every read of ads take the same lock, because advertisements can
                // be added while the test thread inspects the list.
                ble.OnAdvertisement += (s, e) => { lock (ads) ads.Add(e); };

                ble.ActiveScanning = true;
                // With the 180F filter only the sensor should match, as the ServerId check below
                // confirms. OnStartScan echoes the filter text, giving "start 180F".
                ble.StartScanning("180F");
                Assert.True(ble.Scanning);
                // Active scanning is on, so the loop waits until both a plain advertisement and a
                // scan response have arrived, or fails after ten seconds.
                Until(ble, () => { lock (ads) return ads.Exists(a => a.IsScanResponse) && ads.Exists(a => !a.IsScanResponse); });
                ble.StopScanning();
                Assert.False(ble.Scanning);
                Assert.Equal(new[] { "start 180F", "stop 0" }, events);
                lock (ads)
                {
                    Assert.All(ads, a => Assert.Equal(Sensor, a.ServerId));
                    BleclientAdvertisementEventArgs ad = ads.First(a => !a.IsScanResponse);
                    Assert.Equal("Test Sensor", ad.Name);
                    Assert.Equal(-50, ad.RSSI);
                    // The sensor's advertisement carries TxPower 2 and manufacturer company 0x59
                    // with data 0A 0B. It also lists 180F in both its service UUIDs and its
                    // service data, and solicits 1805.
                    Assert.Equal(2, ad.TxPower);
                    Assert.Equal(U("180F"), ad.ServiceUuids);
                    Assert.Equal(U("180F"), ad.ServicesWithData);
                    Assert.Equal(U("1805"), ad.SolicitedServiceUuids);
                    Assert.Equal(0x59, ad.ManufacturerCompanyId);
                    Assert.Equal(new byte[] { 0x0A, 0x0B }, ad.ManufacturerDataB);
                    Assert.True(ad.IsConnectable);
                    // The scan response carries a different, longer name than the advertisement,
                    // so the two reports can be told apart.
                    Assert.Equal("Test Sensor Full", ads.First(a => a.IsScanResponse).Name);
                    ads.Clear();
                }

                ble.ActiveScanning = false;
                // A passive scan with an empty filter reports every peripheral. The loop waits for
                // the beacon.
                ble.StartScanning("");
                Until(ble, () => { lock (ads) return ads.Exists(a => a.ServerId == Beacon); });
                ble.StopScanning();
                lock (ads)
                {
                    BleclientAdvertisementEventArgs beacon = ads.First(a => a.ServerId == Beacon);
                    Assert.False(beacon.IsConnectable);
                    // The beacon advertises no transmit power, which the component reports as
                    // int.MinValue rather than 0.
                    Assert.Equal(int.MinValue, beacon.TxPower);
                    Assert.Equal(0x4C, beacon.ManufacturerCompanyId);
                    Assert.Contains(ads, a => a.ServerId == Tag);
                    // The tag is seen, but with active scanning off none of its reports is a scan
                    // response.
                    Assert.DoesNotContain(ads, a => a.ServerId == Tag && a.IsScanResponse);
                }
            }
        }

        [Fact]
        public void ConnectRenameAndDisconnect()
        {
            using (Bleclient ble = new Bleclient())
            {
                List<string> events = new List<string>();
                ble.OnConnected += (s, e) => events.Add("connected " + e.StatusCode);
                // The update event is locked because it can arrive asynchronously while Until is
                // polling the list.
                ble.OnServerUpdate += (s, e) => { lock (events) events.Add("update " + e.Name); };
                ble.OnDisconnected += (s, e) => events.Add("disconnected " + e.StatusCode);

                // The address is passed in lower case, yet ServerId comes back upper case, so
                // Connect accepts either.
                ble.Connect(Tag.ToLower());
                Assert.Equal(Tag, ble.ServerId);
                Assert.Equal("Test Tag", ble.ServerName);
                // Discovery is narrowed to the generic access service and its device name
                // characteristic, which is all the rename step needs.
                ble.Discover("1800", "2A00", false, "");
                Characteristic name = Chara(ble, "1800", "2A00");
                // In the stub, writing the device name characteristic changes the peripheral's
                // name and raises NameChanged on a pool thread. The component turns that into
                // OnServerUpdate, so the test must wait for it.
                ble.WriteValue(ble.Service, name.Id, "", Encoding.UTF8.GetBytes("Renamed Tag"));
                Until(ble, () => { lock (events) return events.Contains("update Renamed Tag"); });
                Assert.Equal("Renamed Tag", ble.ServerName);

                // Disconnect empties ServerId and Services. The event order then has to be exactly
                // connected, update, disconnected.
                ble.Disconnect();
                Assert.Equal("", ble.ServerId);
                Assert.Empty(ble.Services);
                Assert.Equal(new[] { "connected 0", "update Renamed Tag", "disconnected 0" }, events);
            }
        }

        /// <summary>
        /// An address no peripheral has gives 604. The beacon exists but refuses the connection,
        /// which gives 601. In both cases the failure arrives through OnConnected instead of an
        /// exception, and ServerId stays empty.
        /// </summary>
        [Theory]
        [InlineData("7E57000000FF", 604)]
        [InlineData(Beacon, 601)]
        public void ConnectFailureIsReportedByConnected(string serverId, int status)
        {
            using (Bleclient ble = new Bleclient())
            {
                int code = -1;
                ble.OnConnected += (s, e) => code = e.StatusCode;
                ble.Connect(serverId);
                Assert.Equal(status, code);
                Assert.Equal("", ble.ServerId);
            }
        }

        [Fact]
        public void DiscoverFindsEveryObjectOnce()
        {
            using (Bleclient ble = new Bleclient())
            {
                List<BleclientDiscoveredEventArgs> found = new List<BleclientDiscoveredEventArgs>();
                ble.OnDiscovered += (s, e) => found.Add(e);
                ble.Connect(Sensor);
                ble.Discover("", "", true, "");

                // Full discovery on the sensor finds 3 services (GattType 0), 4 characteristics
                // (type 1) and 7 descriptors (type 2).
                Assert.Equal(new[] { 3, 4, 7 }, new[] { 0, 1, 2 }.Select(t => found.Count(e => e.GattType == t)));
                // Each event is reduced to the id of the object it reports. All of these ids must
                // be 12 hex digits and unique across the three kinds.
                List<string> ids = found.Select(e => e.GattType == 0 ? e.ServiceId : e.GattType == 1 ? e.CharacteristicId : e.DescriptorId).ToList();
                Assert.All(ids, id => Assert.Matches("^[0-9A-F]{12}$", id));
                Assert.Equal(ids.Count, ids.Distinct().Count());
                Assert.Equal(found.Where(e => e.GattType == 0).Select(e => e.ServiceId).OrderBy(id => id), ble.Services.Select(s => s.Id).OrderBy(id => id));

                Service battery = ble.Services.First(s => s.Uuid == U("180F")), info = ble.Services.First(s => s.Uuid == U("180A"));
                // Inclusion is recorded both ways: battery lists the info service as included, and
                // the info service names battery as its parent.
                Assert.Equal(info.Id, battery.IncludedSvcIds);
                Assert.Equal(battery.Id, info.ParentSvcIds);
                // A ServiceList built over an empty ArrayList; Remove must return true for a
                // service that was added and leave the list empty.
                ServiceList list = new ServiceList(new System.Collections.ArrayList(), false);
                list.Add(battery);
                Assert.True(list.Remove(battery));
                Assert.Empty(list);
                Characteristic level = Chara(ble, "180F", "2A19");
                // Chara has just selected the battery service, so Characteristics holds that
                // service's single characteristic, not all four.
                Assert.Single(ble.Characteristics);
                ble.Select(battery.Id, level.Id);
                Assert.Equal(level.Id, ble.Characteristic);
                // Selecting a characteristic fills Descriptors with its own descriptors, in device
                // order.
                Assert.Equal(new[] { U("2902"), U("2904") }, ble.Descriptors.Select(d => d.Uuid));
                BleclientDiscoveredEventArgs levelFound = found.Single(e => e.CharacteristicId == level.Id && e.GattType == 1);
                Assert.Equal(battery.Id, levelFound.ServiceId);
                Assert.Equal(level.Uuid, levelFound.Uuid);
                Assert.Equal(level.Description, levelFound.Description);
            }
        }

        [Fact]
        public void DiscoveryHonoursFiltersAndIncludingService()
        {
            using (Bleclient ble = new Bleclient())
            {
                List<string> found = new List<string>();
                ble.OnDiscovered += (s, e) => found.Add(e.GattType + " " + e.Uuid);
                ble.Connect(Sensor);

                // First only the battery service is discovered. The second call, given battery's
                // id as the including service, finds 180A through the include without a full
                // service scan.
                ble.DiscoverServices("180F", "");
                string battery = Svc(ble, "180F");
                ble.DiscoverServices("", battery);
                string info = Svc(ble, "180A");
                ble.DiscoverCharacteristics(info, "2A39");
                ble.DiscoverDescriptors(info, Chara(ble, "180A", "2A39").Id);
                // The 2A39 characteristic has two presentation format descriptors, hence 2904
                // twice. The same count is checked as ValueFormatCount later.
                Assert.Equal(new[] { "0 " + U("180F"), "0 " + U("180A"), "1 " + U("2A39"), "2 " + U("2900"), "2 " + U("2901"), "2 " + U("2904"), "2 " + U("2904") }, found);
                ble.Service = battery;
                // Only the info service's characteristics were discovered, so selecting battery
                // shows none.
                Assert.Empty(ble.Characteristics);

                ble.Disconnect();
                // After reconnecting, a full service discovery must rebuild the include link that
                // the filtered discovery found.
                ble.Connect(Sensor);
                ble.DiscoverServices("", "");
                Assert.Equal(Svc(ble, "180A"), ble.Services.First(s => s.Uuid == U("180F")).IncludedSvcIds);
            }
        }

        [Fact]
        public void ReadWriteAndPostValues()
        {
            using (Bleclient ble = Connected())
            {
                List<string> events = new List<string>();
                ble.OnValue += (s, e) => events.Add("value " + e.CharacteristicId + e.DescriptorId + " " + BitConverter.ToString(e.ValueB));
                ble.OnWriteResponse += (s, e) => events.Add("written " + e.CharacteristicId + e.DescriptorId);
                Characteristic level = Chara(ble, "180F", "2A19"), setting = Chara(ble, "180A", "2A39"), maker = Chara(ble, "180A", "2A29");
                Characteristic rx = Chara(ble, Uart, UartRx);

                // ReadValue returns the value, stores it in CachedValueB and raises OnValue, which
                // gives the first expected event.
                Assert.Equal(new byte[] { 0x64 }, ble.ReadValue(Svc(ble, "180F"), level.Id, ""));
                Assert.Equal(new byte[] { 0x64 }, level.CachedValueB);
                ble.ReadValue(Svc(ble, "180A"), maker.Id, "");
                Assert.Equal("Test Works", maker.CachedValue);
                // A write with response raises OnWriteResponse ("written"). The following read
                // must return exactly the bytes written.
                ble.WriteValue(Svc(ble, "180A"), setting.Id, "", new byte[] { 2, 0 });
                Assert.Equal(new byte[] { 2, 0 }, ble.ReadValue(Svc(ble, "180A"), setting.Id, ""));
                ble.Select(Svc(ble, "180A"), setting.Id);
                Descriptor format = ble.Descriptors.First(d => d.Uuid == U("2904"));
                // With empty service and characteristic ids, the selected setting characteristic
                // is used. The seven bytes match what the later test reads through properties:
                // format 0x0E as vfSInt16, exponent 0xFE as -2, unit 272F little-endian, then
                // namespace and description.
                Assert.Equal(new byte[] { 0x0E, 0xFE, 0x2F, 0x27, 1, 0, 0 }, ble.ReadValue("", "", format.Id));
                Assert.Equal(ble.ReadValue("", "", format.Id), format.CachedValueB);
                // PostValue writes without response, so no "written" event appears for rx. The
                // value still lands in rx.CachedValueB.
                ble.PostValue(Svc(ble, Uart), rx.Id, Encoding.ASCII.GetBytes("hi"));
                Assert.Equal(Encoding.ASCII.GetBytes("hi"), rx.CachedValueB);

                // Each ReadValue raises its own OnValue, so the format descriptor read twice above
                // appears twice. Descriptor events carry the characteristic id followed by the
                // descriptor id.
                Assert.Equal(new[] { "value " + level.Id + " 64", "value " + maker.Id + " " + BitConverter.ToString(Encoding.UTF8.GetBytes("Test Works")),
                    "written " + setting.Id, "value " + setting.Id + " 02-00", "value " + setting.Id + format.Id + " 0E-FE-2F-27-01-00-00",
                    "value " + setting.Id + format.Id + " 0E-FE-2F-27-01-00-00" }, events);
            }
        }

        [Fact]
        public void RefusedOperationsAndUnknownIds()
        {
            using (Bleclient ble = Connected())
            {
                List<int> errors = new List<int>();
                ble.OnError += (s, e) => errors.Add(e.ErrorCode);
                string info = Svc(ble, "180A");
                Characteristic maker = Chara(ble, "180A", "2A29"), rx = Chara(ble, Uart, UartRx);

                // The maker characteristic allows neither writes nor subscriptions, so both calls
                // throw with code 602, and none of these calls reaches OnError.
                Assert.Equal(602, Assert.Throws<IPWorksBLEBleclientException>(() => ble.WriteValue(info, maker.Id, "", new byte[] { 1 })).Code);
                Assert.Equal(602, Assert.Throws<IPWorksBLEBleclientException>(() => ble.Subscribe(info, maker.Id)).Code);
                Assert.Empty(errors);
                // PostValue does not throw on a refused write. By the end of the read below,
                // OnError has seen two 602 codes.
                ble.PostValue(info, maker.Id, new byte[] { 1 });
                Assert.Equal(602, Assert.Throws<IPWorksBLEBleclientException>(() => ble.ReadValue(Svc(ble, Uart), rx.Id, "")).Code);
                Assert.Equal(new[] { 602, 602 }, errors);

                // An unknown service, characteristic or descriptor id, or text that is not a UUID,
                // throws 202.
                Assert.Equal(202, Assert.Throws<IPWorksBLEBleclientException>(() => ble.ReadValue("FFFF", maker.Id, "")).Code);
                Assert.Equal(202, Assert.Throws<IPWorksBLEBleclientException>(() => ble.ReadValue(info, "FFFF", "")).Code);
                Assert.Equal(202, Assert.Throws<IPWorksBLEBleclientException>(() => ble.ReadValue(info, maker.Id, "FFFF")).Code);
                Assert.Equal(202, Assert.Throws<IPWorksBLEBleclientException>(() => ble.Select("FFFF", "")).Code);
                Assert.Equal(202, Assert.Throws<IPWorksBLEBleclientException>(() => ble.DiscoverServices("not-a-uuid", "")).Code);
            }
        }

        [Fact]
        public void SubscribeDeliversNotificationsUntilUnsubscribed()
        {
            using (Bleclient ble = Connected())
            {
                List<string> events = new List<string>();
                int values = 0;
                Characteristic level = Chara(ble, "180F", "2A19");
                ble.OnSubscribed += (s, e) => events.Add("subscribed " + e.CharacteristicId);
                ble.OnUnsubscribed += (s, e) => events.Add("unsubscribed " + e.CharacteristicId);
                // Notifications come from the stub's timer thread, so the counter uses
                // Interlocked. Only the level characteristic's value 0x64 is counted.
                ble.OnValue += (s, e) => { if (e.CharacteristicId == level.Id && e.ValueB[0] == 0x64) Interlocked.Increment(ref values); };

                // ble.Service is still the battery service, left selected by the Chara call above.
                ble.Subscribe(ble.Service, level.Id);
                Assert.True(level.Subscribed);
                Until(ble, () => values > 0);
                // Setting Subscribed to false unsubscribes. The first sleep lets notifications
                // already in flight land, and the count must then stay unchanged across the second
                // sleep.
                level.Subscribed = false;
                Assert.False(level.Subscribed);
                Thread.Sleep(100);
                int received = values;
                Thread.Sleep(100);
                Assert.Equal(received, values);
                Assert.Equal(new[] { "subscribed " + level.Id, "unsubscribed " + level.Id }, events);
            }
        }

        [Fact]
        public void UserDescriptionNeedsWritableAuxiliariesAndFormatsComeFromTheDevice()
        {
            using (Bleclient ble = Connected())
            {
                Characteristic setting = Chara(ble, "180A", "2A39"), maker = Chara(ble, "180A", "2A29");
                Assert.Equal(0x10A, setting.Flags);
                Assert.Equal("Setting", setting.UserDescription);
                // The setting characteristic allows writable auxiliaries, so its user description
                // can be changed. The new text is read back through its 2901 descriptor.
                setting.UserDescription = "Mode";
                Assert.Equal("Mode", setting.UserDescription);
                ble.Select(ble.Service, setting.Id);
                Assert.Equal("Mode", Encoding.UTF8.GetString(ble.ReadValue("", "", ble.Descriptors.First(d => d.Uuid == U("2901")).Id)));
                // The maker characteristic does not allow writable auxiliaries, so the setter
                // throws 602 and the old description stays.
                Assert.Equal(602, Assert.Throws<IPWorksBLEException>(() => { maker.UserDescription = "Other"; }).Code);
                Assert.Equal("Maker", maker.UserDescription);

                // Two format descriptors exist. Index 0 is the sint16 format with exponent -2, and
                // ValueFormatIndex 1 switches to the second, uint8.
                Assert.Equal(2, setting.ValueFormatCount);
                Assert.Equal(ValueFormats.vfSInt16, setting.ValueFormat);
                Assert.Equal(-2, setting.ValueExponent);
                Assert.Equal(U("272F"), setting.ValueUnit);
                setting.ValueFormatIndex = 1;
                Assert.Equal(ValueFormats.vfUInt8, setting.ValueFormat);
            }
        }

        [Fact]
        public void ConfigSetsLogLevelAndDescribesTheObjectTree()
        {
            using (Bleclient ble = new Bleclient())
            {
                List<int> levels = new List<int>();
                ble.OnLog += (s, e) => { lock (levels) levels.Add(e.LogLevel); };
                // LogLevel starts at 1. After raising it to 2, discovery must log at both levels 1
                // and 2, and at nothing else.
                Assert.Equal("1", ble.Config("LogLevel"));
                ble.Config("LogLevel=2");
                Assert.Equal("2", ble.Config("LogLevel"));
                ble.Connect(Sensor);
                ble.Discover("", "", true, "");
                lock (levels) Assert.Equal(new[] { 1, 2 }, levels.Distinct().OrderBy(l => l));

                // GattObjTreeInfo is a text dump of the discovered tree. It shows inclusions,
                // flags such as [R,N] for the battery level, and one "Descriptor " entry for each
                // of the 7 descriptors.
                string tree = ble.Config("GattObjTreeInfo");
                Characteristic level = Chara(ble, "180F", "2A19");
                Assert.Contains("Service " + Svc(ble, "180F") + ": " + U("180F"), tree);
                Assert.Contains("includes " + Svc(ble, "180A"), tree);
                Assert.Matches("Characteristic " + level.Id + ": " + U("2A19") + ".*\\[R,N\\]", tree);
                Assert.Equal(7, Regex.Matches(tree, "Descriptor ").Count);

                // Level 0 silences logging, so the disconnect must produce no OnLog events.
                ble.Config("LogLevel=0");
                lock (levels) levels.Clear();
                ble.Disconnect();
                lock (levels) Assert.Empty(levels);
                Assert.NotEqual("", ble.Config("NodeID"));
                // An unknown Config setting throws 202.
                Assert.Equal(202, Assert.Throws<IPWorksBLEBleclientException>(() => ble.Config("NoSuchSetting=1")).Code);
            }
        }

        /// <summary>
        /// Returns a connected, fully discovered component that the caller must dispose.
        /// </summary>
        private static Bleclient Connected()
        {
            Bleclient ble = new Bleclient();
            ble.Connect(Sensor);
            ble.Discover("", "", true, "");
            return ble;
        }

        /// <summary>
        /// The condition is tested before each DoEvents call, and the test fails once ten seconds
        /// have passed without it becoming true.
        /// </summary>
        private static void Until(Bleclient ble, Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "The event did not arrive.");
                ble.DoEvents();
            }
        }

        private static string Svc(Bleclient ble, string uuid)
        {
            return ble.Services.First(s => s.Uuid == U(uuid)).Id;
        }

        /// <summary>
        /// As a side effect this selects the service, so ble.Service and ble.Characteristics change
        /// for later lines.
        /// </summary>
        private static Characteristic Chara(Bleclient ble, string service, string uuid)
        {
            ble.Select(Svc(ble, service), "");
            return ble.Characteristics.First(c => c.Uuid == U(uuid));
        }

        /// <summary>
        /// A 4-character UUID is expanded with the Bluetooth base suffix, for example "180F"
        /// becomes "0000180F-0000-1000-8000-00805F9B34FB". Any other text is returned as is, so
        /// 8-character short forms are not expanded here.
        /// </summary>
        private static string U(string uuid)
        {
            return uuid.Length == 4 ? "0000" + uuid + "-0000-1000-8000-00805F9B34FB" : uuid;
        }
    }
}
