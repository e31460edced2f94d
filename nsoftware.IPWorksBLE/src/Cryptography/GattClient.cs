/*
 * Drives a Bluetooth LE central through the Windows WinRT APIs: it scans for advertisements,
 * connects to one device by its hex address, and discovers its services, characteristics and
 * descriptors. It also reads, writes and subscribes to their values, reporting each outcome
 * through the IEventRaiser given at construction. Discovered objects are kept in lists keyed by
 * labels built from attribute handles, and the selected service and characteristic are used
 * whenever an id argument is empty. The watcher, device and caches are shared with WinRT callback
 * handlers and are changed under the gate lock, with handlers first checking that their sender is
 * still current. Asynchronous WinRT calls are made blocking by Await, and Drop tears the state
 * down on disconnect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text;
using System.Threading;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.Advertisement;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Foundation;
using Windows.Storage.Streams;
#pragma warning disable 1591

namespace nsoftware.IPWorksBLE.Cryptography {
	internal sealed class GattClient : SecurityProviderBase, ICharacteristicAccess, IBytesProvider {
		/// <summary>
		/// Kind codes passed as the first argument of FireDiscovered.
		/// </summary>
		private const int ServiceType = 0, CharacteristicType = 1, DescriptorType = 2;
		/// <summary>
		/// 0x2901 expanded by ParseUuid onto the Bluetooth base UUID, the Characteristic User
		/// Description descriptor.
		/// </summary>
		private static readonly Guid UserDescriptionUuid = ParseUuid("2901");
		private readonly IEventRaiser raiser;
		/// <summary>
		/// Guards the collections below and the swaps of watcher and device, since WinRT handlers
		/// touch them too.
		/// </summary>
		private readonly object gate = new object();
		private readonly List<BleService> services = new List<BleService>();
		/// <summary>
		/// Characteristics per service label and descriptors per characteristic label; each list is
		/// created when its parent is first added, and a missing key reads as an empty list.
		/// </summary>
		private readonly Dictionary<string, List<BleCharacteristic>> characteristics = new Dictionary<string, List<BleCharacteristic>>();
		private readonly Dictionary<string, List<BleDescriptor>> descriptors = new Dictionary<string, List<BleDescriptor>>();
		/// <summary>
		/// Last bytes read, written or notified, keyed by characteristic or descriptor label; these
		/// are what ReadValue(BleCharacteristic) and GetBytes return without a device call.
		/// </summary>
		private readonly Dictionary<string, byte[]> values = new Dictionary<string, byte[]>();
		private readonly HashSet<string> subscriptions = new HashSet<string>();
		/// <summary>
		/// Addresses that already passed the scan filter, so that their later advertisements, such
		/// as scan responses carrying no service UUIDs, are still reported.
		/// </summary>
		private readonly HashSet<ulong> matched = new HashSet<ulong>();
		/// <summary>
		/// Empty means every advertisement is reported.
		/// </summary>
		private List<Guid> scanFilter = new List<Guid>();
		private BluetoothLEAdvertisementWatcher watcher;
		private BluetoothLEDevice device;
		/// <summary>
		/// serviceId and characteristicId are the selection used whenever a service or
		/// characteristic id argument is empty.
		/// </summary>
		private string deviceId = "", deviceName = "", serviceId = "", characteristicId = "";
		private bool activeScanning;
		private int timeout;
		/// <summary>
		/// Log calls at or below this level are fired: 1 covers scan and connection messages, 2
		/// GATT operations, and 3 each advertisement and notification.
		/// </summary>
		private int logLevel = 1;

		public GattClient(IEventRaiser raiser, object sync) : base(sync) {
			this.raiser = raiser;
		}

		public int GetTimeout() {
			return timeout;
		}

		public void SetTimeout(int seconds) {
			timeout = seconds;
		}

		public bool IsActiveScanning() {
			return activeScanning;
		}

		public void SetActiveScanning(bool active) {
			activeScanning = active;
		}

		public bool IsScanning() {
			return watcher != null;
		}

		public override bool IsOpen() {
			return device != null;
		}

		public string GetDeviceAddress() {
			return deviceId;
		}

		public string GetDeviceName() {
			return deviceName;
		}

		public string GetServiceId() {
			return serviceId;
		}

		public string GetCharacteristicId() {
			return characteristicId;
		}

		public IList GetServices() {
			// Returns a copy so callers can iterate while handlers change the list.
			lock (gate) return new List<BleService>(services);
		}

		public IList GetCharacteristics() {
			// With no service selected the key is empty, and an empty list comes back.
			return Snapshot(characteristics, serviceId);
		}

		public IList GetDescriptors() {
			return Snapshot(descriptors, characteristicId);
		}

		public void SelectService(string id) {
			// FindService matches case-insensitively and throws 202 for an unknown id, so the
			// stored label's own spelling is kept; moving to another service clears the
			// characteristic selection.
			string label = String.IsNullOrEmpty(id) ? "" : FindService(id).Label;
			if (label != serviceId) characteristicId = "";
			serviceId = label;
		}

		public void SelectCharacteristic(string id) {
			// Resolves within the selected service; with none selected, FindService looks up an
			// empty id and throws 202.
			characteristicId = String.IsNullOrEmpty(id) ? "" : FindCharacteristic(FindService(serviceId), id).Label;
		}

		public void SelectServiceAndCharacteristic(string sid, string cid) {
			SelectService(sid);
			SelectCharacteristic(cid);
		}

		protected internal override string ApplyConfig(ConfigReader config) {
			if (config.HasName("LogLevel")) {
				// A query returns the current level; a set returns an empty string.
				if (config.IsQuery()) return logLevel.ToString();
				logLevel = config.GetInt();
				return "";
			}
			// Built from the cached tree rather than from new device queries.
			if (config.HasName("GattObjTreeInfo")) return GetGattObjTreeInfo();
			return base.ApplyConfig(config);
		}

		public override void OnError(int code, string description) {
			raiser.FireError(code, description);
		}

		public void DoEvents() {
			Pump();
			ThrowPendingErrors();
		}

		public override void Release(bool disposing) {
			// Only explicit disposal releases anything; the watcher is nulled under the lock
			// before Stop, so OnStopped sees a stale sender and fires no StopScan event.
			if (!disposing) return;
			BluetoothLEAdvertisementWatcher w;
			lock (gate) {
				w = watcher;
				watcher = null;
			}
			if (w != null) w.Stop();
			// Drop(null) detaches whatever device is current, which is disposed outside the lock,
			// and no Disconnected event is fired here.
			BluetoothLEDevice d = Drop(null);
			if (d != null) d.Dispose();
		}

		#region Scanning

		public void StartScan(string serviceUuids) {
			// Parsed first, so an invalid UUID throws before any running scan is stopped.
			List<Guid> filter = ParseUuids(serviceUuids);
			// Restarting stops the old watcher, which fires its StopScan event.
			if (watcher != null) StopScan();
			BluetoothLEAdvertisementWatcher w = new BluetoothLEAdvertisementWatcher();
			w.ScanningMode = activeScanning ? BluetoothLEScanningMode.Active : BluetoothLEScanningMode.Passive;
			// Handlers are attached before the watcher is published under the lock, and matched is
			// cleared so the new filter is checked afresh for each address.
			w.Received += OnReceived;
			w.Stopped += OnStopped;
			lock (gate) {
				scanFilter = filter;
				matched.Clear();
				watcher = w;
			}
			Log(1, "Scanning started" + (activeScanning ? " (active)." : "."), "Scan");
			raiser.FireStartScan(serviceUuids ?? "");
			// A StartScan event handler may have stopped or replaced this scan, in which case this
			// watcher is not started.
			if (watcher == w) w.Start();
			ThrowPendingErrors();
		}

		public void StopScan() {
			BluetoothLEAdvertisementWatcher w;
			lock (gate) {
				w = watcher;
				watcher = null;
			}
			if (w == null) return;
			w.Stop();
			Log(1, "Scanning stopped.", "Scan");
			raiser.FireStopScan(0, "");
			ThrowPendingErrors();
		}

		private void OnReceived(BluetoothLEAdvertisementWatcher w, BluetoothLEAdvertisementReceivedEventArgs e) {
			try {
				BluetoothLEAdvertisement ad = e.Advertisement;
				List<Guid> withData = new List<Guid>(), solicited = new List<Guid>();
				foreach (BluetoothLEAdvertisementDataSection section in ad.DataSections) {
					byte[] data = section.Data.ToArray();
					// Service data sections begin with one UUID followed by its data, so only the
					// leading UUID is taken.
					int size = UuidSize(section.DataType, BluetoothLEAdvertisementDataTypes.ServiceData16BitUuids,
						BluetoothLEAdvertisementDataTypes.ServiceData32BitUuids, BluetoothLEAdvertisementDataTypes.ServiceData128BitUuids);
					if (size > 0 && data.Length >= size) withData.Add(FromAir(data, 0, size));
					size = UuidSize(section.DataType, BluetoothLEAdvertisementDataTypes.ServiceSolicitation16BitUuids,
						BluetoothLEAdvertisementDataTypes.ServiceSolicitation32BitUuids, BluetoothLEAdvertisementDataTypes.ServiceSolicitation128BitUuids);
					// Solicitation sections list UUIDs back to back: a 16-bit section of 4 bytes
					// yields two UUIDs, and a trailing partial UUID is dropped.
					for (int i = 0; size > 0 && i + size <= data.Length; i += size) solicited.Add(FromAir(data, i, size));
				}
				lock (gate) {
					// Advertisements from a watcher that has since been stopped or replaced are
					// ignored.
					if (w != watcher) return;
					if (scanFilter.Count > 0 && !matched.Contains(e.BluetoothAddress)) {
						// The filter matches listed service UUIDs or service data UUIDs, not
						// solicited ones; once an address matches, it is remembered until the next
						// StartScan.
						if (!scanFilter.Exists(u => ad.ServiceUuids.Contains(u) || withData.Contains(u))) return;
						matched.Add(e.BluetoothAddress);
					}
				}
				string id = FormatAddress(e.BluetoothAddress);
				Log(3, (e.IsScanResponse ? "Scan response from " : "Advertisement from ") + id + ".", "Scan");
				BluetoothLEManufacturerData m = ad.ManufacturerData.Count > 0 ? ad.ManufacturerData[0] : null;
				// A missing TX power is passed as int.MinValue; only the first manufacturer data
				// entry is reported, with company -1 and empty data when there is none.
				raiser.FireAdvertisement(id, ad.LocalName ?? "", e.RawSignalStrengthInDBm,
					e.TransmitPowerLevelInDBm.HasValue ? e.TransmitPowerLevelInDBm.Value : int.MinValue,
					Join(ad.ServiceUuids), Join(withData), Join(solicited), m != null ? m.CompanyId : -1,
					m != null ? m.Data.ToArray() : EmptyByteArray, e.IsConnectable, e.IsScanResponse);
			}
			catch (Exception ex) {
				// Errors are turned into an error event instead of leaving the WinRT handler.
				Report("Advertisement", ex);
			}
		}

		private void OnStopped(BluetoothLEAdvertisementWatcher w, BluetoothLEAdvertisementWatcherStoppedEventArgs e) {
			lock (gate) {
				// After StopScan or Release the watcher field is already cleared, so their own
				// stop is not reported a second time.
				if (w != watcher) return;
				watcher = null;
			}
			string description = e.Error == BluetoothError.Success ? "" : "Scanning aborted: " + e.Error + ".";
			// A non-success stop fires the error event and then StopScan with the same code.
			if (e.Error != BluetoothError.Success) OnError((int)e.Error, description);
			raiser.FireStopScan((int)e.Error, description);
		}

		#endregion

		#region Connection

		public void Connect(string id) {
			// Accepts hex digits with optional ':' or '-' separators; the id is then re-formatted
			// as 12 uppercase hex digits for events and GetDeviceAddress.
			ulong address = ParseAddress(id);
			// Any current connection is dropped first, firing its Disconnected event.
			Disconnect();
			id = FormatAddress(address);
			Log(1, "Connecting to " + id + ".", "Connection");
			BluetoothLEDevice d = Await(BluetoothLEDevice.FromBluetoothAddressAsync(address));
			if (d == null) {
				// Connection failures are reported through the Connected event with a nonzero
				// code, not thrown.
				raiser.FireConnected(604, "No device with the address " + id + " was found.");
			}
			else {
				// An uncached service query serves as the connection check; on failure the device
				// is disposed and no state is kept.
				GattDeviceServicesResult r = Await(d.GetGattServicesAsync(BluetoothCacheMode.Uncached));
				EngineException ex = Failed("Connection", r.Status, r.ProtocolError, false);
				if (ex != null) {
					d.Dispose();
					raiser.FireConnected(ex.GetCode(), ex.GetDescription());
				}
				else {
					// Published under the lock before the handlers are attached, so a status
					// callback finds this device current.
					lock (gate) {
						device = d;
						deviceId = id;
						deviceName = d.Name ?? "";
					}
					d.ConnectionStatusChanged += OnConnectionStatusChanged;
					d.NameChanged += OnNameChanged;
					Log(1, "Connected to " + id + ".", "Connection");
					raiser.FireConnected(0, "");
				}
			}
			ThrowPendingErrors();
		}

		public void Disconnect() {
			// Does nothing and fires no event when not connected.
			BluetoothLEDevice d = Drop(null);
			if (d == null) return;
			d.Dispose();
			Log(1, "Disconnected.", "Connection");
			raiser.FireDisconnected(0, "");
			ThrowPendingErrors();
		}

		private BluetoothLEDevice Drop(BluetoothLEDevice expected) {
			BluetoothLEDevice d;
			lock (gate) {
				d = device;
				// With expected set, only that exact device is dropped, so a late callback from a
				// replaced device cannot tear down the new one.
				if (d == null || (expected != null && d != expected)) return null;
				d.ConnectionStatusChanged -= OnConnectionStatusChanged;
				d.NameChanged -= OnNameChanged;
				// Every discovered service object is disposed and all caches and selections are
				// cleared; the device is returned for the caller to dispose outside the lock.
				foreach (BleService s in services) s.Service.Dispose();
				device = null;
				deviceId = deviceName = serviceId = characteristicId = "";
				services.Clear();
				characteristics.Clear();
				descriptors.Clear();
				values.Clear();
				subscriptions.Clear();
			}
			return d;
		}

		private void OnConnectionStatusChanged(BluetoothLEDevice d, object args) {
			// Only a Disconnected status counts, and only while d is still the current device.
			if (d.ConnectionStatus != BluetoothConnectionStatus.Disconnected || Drop(d) == null) return;
			d.Dispose();
			Log(1, "The device disconnected.", "Connection");
			raiser.FireDisconnected(601, "The device disconnected.");
		}

		private void OnNameChanged(BluetoothLEDevice d, object args) {
			string name = d.Name ?? "";
			lock (gate) {
				if (d != device) return;
				deviceName = name;
			}
			raiser.FireServerUpdate(name, "");
		}

		private BluetoothLEDevice Device() {
			// Connection check used before discovery; throws 601 when not connected.
			BluetoothLEDevice d = device;
			if (d == null) throw new BleException(601, "Not connected.");
			return d;
		}

		#endregion

		#region Discovery

		public void DiscoverServices(string serviceUuids, string characteristicUuids, bool discoverDescriptors, string includedByServiceId) {
			// An empty characteristic UUID string parses to an empty filter, which matches all
			// characteristics.
			Discover(serviceUuids, includedByServiceId, ParseUuids(characteristicUuids), discoverDescriptors);
		}

		public void DiscoverServiceTree(string serviceUuids, string includedByServiceId) {
			// A null characteristic filter makes DiscoverService skip characteristics altogether,
			// so only services and included services are found.
			Discover(serviceUuids, includedByServiceId, null, false);
		}

		public void DiscoverServiceCharacteristics(string sid, string characteristicUuids) {
			// Called only for its 601 check.
			Device();
			DiscoverCharacteristics(FindService(sid), ParseUuids(characteristicUuids), false);
			ThrowPendingErrors();
		}

		public void DiscoverDescriptors(string sid, string cid) {
			Device();
			BleService s = FindService(sid);
			DiscoverDescriptors(s, FindCharacteristic(s, cid));
			ThrowPendingErrors();
		}

		private void Discover(string serviceUuids, string parentId, List<Guid> characteristicUuids, bool discoverDescriptors) {
			BluetoothLEDevice d = Device();
			List<Guid> filter = ParseUuids(serviceUuids);
			// With a parent id, discovery starts from that service's included services instead of
			// the device's top-level ones; the same service filter applies at every depth.
			BleService parent = String.IsNullOrEmpty(parentId) ? null : FindService(parentId);
			HashSet<string> visited = new HashSet<string>();
			// Non-matching service objects are disposed at once; matching ones go through
			// AddService, which keeps one object per label.
			foreach (GattDeviceService s in ListServices(d, parent))
				if (Matches(filter, s.Uuid)) DiscoverService(s, parent, filter, characteristicUuids, discoverDescriptors, visited);
				else s.Dispose();
			ThrowPendingErrors();
		}

		private void DiscoverService(GattDeviceService gs, BleService parent, List<Guid> filter, List<Guid> characteristicUuids, bool discoverDescriptors, HashSet<string> visited) {
			BleService s = AddService(gs, parent);
			// AddService runs first so the parent link is recorded even for a service reached
			// again; visited then limits events and recursion to once per label in one call, which
			// also stops include cycles.
			if (!visited.Add(s.Label)) return;
			Log(2, "Discovered service " + s.Label + ".", "GATT");
			raiser.FireDiscovered(ServiceType, s.Label, "", "", s.GetUuidText(), s.GetDescription());
			if (characteristicUuids != null) DiscoverCharacteristics(s, characteristicUuids, discoverDescriptors);
			foreach (GattDeviceService included in ListServices(null, s))
				if (Matches(filter, included.Uuid)) DiscoverService(included, s, filter, characteristicUuids, discoverDescriptors, visited);
				else included.Dispose();
		}

		private void DiscoverCharacteristics(BleService s, List<Guid> filter, bool discoverDescriptors) {
			GattCharacteristicsResult r = Await(s.Service.GetCharacteristicsAsync(BluetoothCacheMode.Uncached));
			// A failure fires an error event and skips this service's characteristics, while
			// discovery of the other services goes on.
			if (Failed("Characteristic discovery", r.Status, r.ProtocolError, true) != null) return;
			foreach (GattCharacteristic gc in r.Characteristics) {
				if (!Matches(filter, gc.Uuid)) continue;
				BleCharacteristic c = AddCharacteristic(s, gc);
				Log(2, "Discovered characteristic " + c.Label + ".", "GATT");
				raiser.FireDiscovered(CharacteristicType, s.Label, c.Label, "", c.GetUuidText(), c.GetDescription());
				if (discoverDescriptors) DiscoverDescriptors(s, c);
			}
		}

		private void DiscoverDescriptors(BleService s, BleCharacteristic c) {
			GattDescriptorsResult r = Await(c.Characteristic.GetDescriptorsAsync(BluetoothCacheMode.Uncached));
			if (Failed("Descriptor discovery", r.Status, r.ProtocolError, true) != null) return;
			foreach (GattDescriptor gd in r.Descriptors) {
				BleDescriptor x = AddDescriptor(c, gd);
				Log(2, "Discovered descriptor " + x.Label + ".", "GATT");
				raiser.FireDiscovered(DescriptorType, s.Label, c.Label, x.Label, x.GetUuidText(), x.GetDescription());
			}
		}

		private IReadOnlyList<GattDeviceService> ListServices(BluetoothLEDevice d, BleService parent) {
			GattDeviceServicesResult r = Await(parent == null ? d.GetGattServicesAsync(BluetoothCacheMode.Uncached)
				: parent.Service.GetIncludedServicesAsync(BluetoothCacheMode.Uncached));
			// A failed query yields an empty list, so the caller's loop does nothing.
			return Failed("Service discovery", r.Status, r.ProtocolError, true) == null ? r.Services : new GattDeviceService[0];
		}

		private BleService AddService(GattDeviceService gs, BleService parent) {
			// A service at handle 0x000C is labelled 000C00000000.
			string label = Label("", gs.AttributeHandle);
			lock (gate) {
				// If the label already exists, the stored object is kept and the new WinRT object
				// is disposed.
				BleService s = services.Find(x => x.Label == label);
				if (s == null) {
					s = new BleService(gs, label);
					services.Add(s);
					characteristics[label] = new List<BleCharacteristic>();
				}
				else gs.Dispose();
				// Each parent-child link is recorded once, in both directions.
				if (parent != null && !parent.IncludedServices.Contains(label)) {
					parent.IncludedServices.Add(label);
					// the ids of the including services, read back as Service.ParentSvcIds
					s.ParentServices.Add(parent.Label);
				}
				return s;
			}
		}

		private BleCharacteristic AddCharacteristic(BleService s, GattCharacteristic gc) {
			// The service's four handle digits come first: characteristic handle 0x000E under
			// service 000C00000000 gives 000C000E0000.
			string label = Label(s.Label.Substring(0, 4), gc.AttributeHandle);
			lock (gate) {
				List<BleCharacteristic> list = characteristics[s.Label];
				BleCharacteristic c = list.Find(x => x.Label == label);
				if (c == null) {
					c = new BleCharacteristic(this, gc, label);
					list.Add(c);
					descriptors[label] = new List<BleDescriptor>();
				}
				return c;
			}
		}

		private BleDescriptor AddDescriptor(BleCharacteristic c, GattDescriptor gd) {
			// Descriptor handle 0x0010 under 000C000E0000 gives 000C000E0010, so each label
			// carries the handles of its parents.
			string label = Label(c.Label.Substring(0, 8), gd.AttributeHandle);
			lock (gate) {
				List<BleDescriptor> list = descriptors[c.Label];
				BleDescriptor x = list.Find(y => y.Label == label);
				if (x == null) {
					x = new BleDescriptor(this, gd, label);
					list.Add(x);
				}
				return x;
			}
		}

		private string GetGattObjTreeInfo() {
			// Works on snapshot copies, so the lock is not held while the text is built;
			// characteristics are indented two spaces and descriptors four.
			StringBuilder tree = new StringBuilder();
			foreach (BleService s in GetServices()) {
				tree.Append("Service ").Append(s.Label).Append(": ").Append(s.GetUuidText()).Append(Named(s.GetDescription()));
				if (s.IncludedServices.Count > 0) tree.Append(", includes ").Append(s.GetIncludedServices());
				tree.AppendLine();
				foreach (BleCharacteristic c in Snapshot(characteristics, s.Label)) {
					c.GetProperties();
					tree.Append("  Characteristic ").Append(c.Label).Append(": ").Append(c.GetUuidText()).Append(Named(c.GetDescription()))
						.Append(" [").Append(c.GetPropertyNames()).AppendLine("]");
					foreach (BleDescriptor x in Snapshot(descriptors, c.Label))
						tree.Append("    Descriptor ").Append(x.Label).Append(": ").Append(x.GetUuidText()).AppendLine(Named(x.GetDescription()));
				}
			}
			return tree.ToString();
		}

		#endregion

		#region Values

		public byte[] ReadValue(string sid, string cid, string did) {
			BleService s = FindService(sid);
			BleCharacteristic c = FindCharacteristic(s, cid);
			BleDescriptor x = String.IsNullOrEmpty(did) ? null : FindDescriptor(c, did);
			// An empty descriptor id reads the characteristic value; empty service or
			// characteristic ids fall back to the selection.
			GattReadResult r = Await(x == null ? c.Characteristic.ReadValueAsync(BluetoothCacheMode.Uncached) : x.Descriptor.ReadValueAsync(BluetoothCacheMode.Uncached));
			// A failure both fires the error event and throws.
			EngineException ex = Failed("Read", r.Status, r.ProtocolError, true);
			if (ex != null) throw ex;
			byte[] value = r.Value.ToArray();
			// The bytes are cached under the label that was read.
			Store(x == null ? c.Label : x.Label, value);
			Log(2, "Read " + value.Length + " bytes from " + (x == null ? c.Label : x.Label) + ".", "GATT");
			raiser.FireValue(s.Label, c.Label, x == null ? "" : x.Label, x == null ? c.GetUuidText() : x.GetUuidText(), x == null ? c.GetDescription() : x.GetDescription(), value);
			ThrowPendingErrors();
			return value;
		}

		public void WriteValue(string sid, string cid, string did, byte[] value) {
			BleService s = FindService(sid);
			BleCharacteristic c = FindCharacteristic(s, cid);
			BleDescriptor x = String.IsNullOrEmpty(did) ? null : FindDescriptor(c, did);
			value = value ?? EmptyByteArray;
			// Characteristic writes made here always request a response.
			GattWriteResult r = Await(x == null ? c.Characteristic.WriteValueWithResultAsync(value.AsBuffer(), GattWriteOption.WriteWithResponse)
				: x.Descriptor.WriteValueWithResultAsync(value.AsBuffer()));
			// A failure throws without an error event, and nothing is cached.
			EngineException ex = Failed("Write", r.Status, r.ProtocolError, false);
			if (ex != null) throw ex;
			Store(x == null ? c.Label : x.Label, value);
			Log(2, "Wrote " + value.Length + " bytes to " + (x == null ? c.Label : x.Label) + ".", "GATT");
			raiser.FireWriteResponse(s.Label, c.Label, x == null ? "" : x.Label, x == null ? c.GetUuidText() : x.GetUuidText(), x == null ? c.GetDescription() : x.GetDescription());
			ThrowPendingErrors();
		}

		public void WriteCharacteristic(string sid, string cid, byte[] value) {
			BleService s = FindService(sid);
			BleCharacteristic c = FindCharacteristic(s, cid);
			value = value ?? EmptyByteArray;
			// A response is requested only when Write is set and WriteWithoutResponse is not; with
			// both set, the write is unacknowledged and no WriteResponse event follows.
			bool acknowledged = !Has(c, GattCharacteristicProperties.WriteWithoutResponse) && Has(c, GattCharacteristicProperties.Write);
			GattWriteResult r = Await(c.Characteristic.WriteValueWithResultAsync(value.AsBuffer(),
				acknowledged ? GattWriteOption.WriteWithResponse : GattWriteOption.WriteWithoutResponse));
			// Failures fire an error event instead of throwing; the value is cached only on
			// success.
			if (Failed("Write", r.Status, r.ProtocolError, true) == null) {
				Store(c.Label, value);
				Log(2, "Posted " + value.Length + " bytes to " + c.Label + ".", "GATT");
				if (acknowledged) raiser.FireWriteResponse(s.Label, c.Label, "", c.GetUuidText(), c.GetDescription());
			}
			ThrowPendingErrors();
		}

		public void Subscribe(string sid, string cid) {
			BleService s = FindService(sid);
			BleCharacteristic c = FindCharacteristic(s, cid);
			// Notify is preferred when both Notify and Indicate are supported.
			Configure(c, Has(c, GattCharacteristicProperties.Notify) ? GattClientCharacteristicConfigurationDescriptorValue.Notify
				: GattClientCharacteristicConfigurationDescriptorValue.Indicate);
			raiser.FireSubscribed(s.Label, c.Label, c.GetUuidText(), c.GetDescription());
			ThrowPendingErrors();
		}

		public void Unsubscribe(string sid, string cid) {
			BleService s = FindService(sid);
			BleCharacteristic c = FindCharacteristic(s, cid);
			Configure(c, GattClientCharacteristicConfigurationDescriptorValue.None);
			raiser.FireUnsubscribed(s.Label, c.Label, c.GetUuidText(), c.GetDescription());
			ThrowPendingErrors();
		}

		private void Configure(BleCharacteristic c, GattClientCharacteristicConfigurationDescriptorValue configuration) {
			bool enable = configuration != GattClientCharacteristicConfigurationDescriptorValue.None;
			// Writes the client characteristic configuration descriptor; a failure throws before
			// the subscription set changes.
			GattWriteResult r = Await(c.Characteristic.WriteClientCharacteristicConfigurationDescriptorWithResultAsync(configuration));
			EngineException ex = Failed(enable ? "Subscribe" : "Unsubscribe", r.Status, r.ProtocolError, false);
			if (ex != null) throw ex;
			lock (gate) {
				if (enable) subscriptions.Add(c.Label);
				else subscriptions.Remove(c.Label);
			}
			Log(2, (enable ? "Subscribed to " : "Unsubscribed from ") + c.Label + ".", "GATT");
		}

		private void Store(string label, byte[] value) {
			lock (gate) values[label] = value;
		}

		private byte[] Cached(string label) {
			byte[] value;
			// Unknown labels give EmptyByteArray rather than null.
			lock (gate) return values.TryGetValue(label, out value) ? value : EmptyByteArray;
		}

		#endregion

		#region ICharacteristicAccess, IBytesProvider

		public void DeliverNotification(BleCharacteristic c, IBuffer value) {
			try {
				string sid = ServiceOf(c);
				// Notifications for a characteristic no longer in the tree, for example after a
				// disconnect cleared it, are dropped.
				if (sid == null) return;
				byte[] data = value.ToArray();
				Store(c.Label, data);
				Log(3, "Notification of " + data.Length + " bytes from " + c.Label + ".", "GATT");
				raiser.FireValue(sid, c.Label, "", c.GetUuidText(), c.GetDescription(), data);
			}
			catch (Exception ex) {
				Report("Notification", ex);
			}
		}

		public byte[] ReadValue(BleCharacteristic c) {
			// Cached bytes only; no device read is made.
			return Cached(c.Label);
		}

		public byte[] GetBytes(BleDescriptor descriptor) {
			return Cached(descriptor.Label);
		}

		public bool IsSubscribed(BleCharacteristic c) {
			// Also false once the characteristic has left the tree; ServiceOf takes gate again,
			// which the reentrant lock allows.
			lock (gate) return subscriptions.Contains(c.Label) && ServiceOf(c) != null;
		}

		public void SetSubscribed(BleCharacteristic c, bool enable) {
			string sid = ServiceOf(c);
			// The service is found by searching for this characteristic object, and 202 is thrown
			// if it is no longer in the tree.
			if (sid == null) throw new BleException(202, "Unknown characteristic id \"" + c.Label + "\".");
			if (enable) Subscribe(sid, c.Label);
			else Unsubscribe(sid, c.Label);
		}

		// loads the values of the characteristic's discovered descriptors of the given UUID
		public void LoadDescriptors(BleCharacteristic c, string uuid) {
			// new Guid needs a full GUID string here; the 4- and 8-digit forms that ParseUuid
			// expands are not accepted.
			Guid id = new Guid(uuid);
			foreach (BleDescriptor x in Snapshot(descriptors, c.Label)) {
				if (x.Descriptor.Uuid != id) continue;
				try {
					GattReadResult r = Await(x.Descriptor.ReadValueAsync(BluetoothCacheMode.Uncached));
					// Reads returning a non-success status are skipped silently; Await failures
					// are logged at level 2 and the loop moves on.
					if (r.Status == GattCommunicationStatus.Success) Store(x.Label, r.Value.ToArray());
				}
				catch (EngineException ex) {
					Log(2, "Could not load descriptor " + x.Label + ": " + ex.GetDescription(), "GATT");
				}
			}
		}

		public void WriteUserDescription(BleCharacteristic c, string text) {
			GattCharacteristic gc = c.Characteristic;
			// Descriptors are fetched fresh from the device rather than from the cache, and a
			// missing 0x2901 descriptor throws 702.
			GattDescriptorsResult r = Await(gc.GetDescriptorsAsync(BluetoothCacheMode.Uncached));
			EngineException ex = Failed("User description write", r.Status, r.ProtocolError, false);
			if (ex != null) throw ex;
			GattDescriptor gd = r.Descriptors.FirstOrDefault(d => d.Uuid == UserDescriptionUuid);
			if (gd == null) throw new BleException(702, "The characteristic has no user description.");
			byte[] value = Encoding.UTF8.GetBytes(text ?? "");
			GattWriteResult w = Await(gd.WriteValueWithResultAsync(value.AsBuffer()));
			ex = Failed("User description write", w.Status, w.ProtocolError, false);
			if (ex != null) throw ex;
			// Cached under the label AddDescriptor would give this descriptor, whether or not it
			// was discovered.
			Store(Label(c.Label.Substring(0, 8), gd.AttributeHandle), value);
			// The characteristic object is then replaced with a fresh one at the same handle,
			// keeping the old one if the query fails or finds none.
			GattCharacteristicsResult fresh = Await(gc.Service.GetCharacteristicsAsync(BluetoothCacheMode.Uncached));
			if (fresh.Status == GattCommunicationStatus.Success)
				c.Characteristic = fresh.Characteristics.FirstOrDefault(f => f.AttributeHandle == gc.AttributeHandle) ?? gc;
		}

		#endregion

		#region Helpers

		private T Await<T>(IAsyncOperation<T> operation) {
			using (CancellationTokenSource cts = new CancellationTokenSource()) {
				try {
					// Blocks until the operation completes, passing timeout, the token source and
					// Pump to RunOperationSync.
					return operation.RunOperationSync(timeout, cts, Pump);
				}
				catch (AggregateException ex) {
					// An inner EngineException is rethrown as is, and any other inner exception is
					// wrapped in a BleException.
					throw ex.InnerException as EngineException ?? new BleException(ex.InnerException);
				}
			}
		}

		private static void Pump() {
			// On a WinForms UI thread, queued messages are processed while waiting; each call then
			// sleeps 1 ms.
			if (SynchronizationContext.Current is System.Windows.Forms.WindowsFormsSynchronizationContext) System.Windows.Forms.Application.DoEvents();
			Thread.Sleep(1);
		}

		private EngineException Failed(string operation, GattCommunicationStatus status, byte? protocolError, bool report) {
			EngineException ex;
			// Maps status to codes: Unreachable gives 601, AccessDenied 603, and anything else 602
			// with the protocol error text, where a missing protocol error reads as 0x00.
			if (status == GattCommunicationStatus.Success) return null;
			else if (status == GattCommunicationStatus.Unreachable) ex = new BleException(601, operation + " failed: the device is unreachable.");
			else if (status == GattCommunicationStatus.AccessDenied) ex = new BleException(603, operation + " failed: access denied.");
			else ex = new BleException(602, operation + " failed: " + ProtocolErrorText(protocolError ?? 0) + ".");
			// With report set, the error event fires here; the caller still decides whether to
			// throw the returned exception.
			if (report) OnError(ex.GetCode(), ex.GetDescription());
			return ex;
		}

		private static string ProtocolErrorText(byte error) {
			if (error == GattProtocolError.ReadNotPermitted) return "read not permitted";
			if (error == GattProtocolError.WriteNotPermitted) return "write not permitted";
			if (error == GattProtocolError.RequestNotSupported) return "request not supported";
			if (error == GattProtocolError.InvalidHandle) return "invalid handle";
			if (error == GattProtocolError.AttributeNotFound) return "attribute not found";
			if (error == GattProtocolError.InvalidAttributeValueLength) return "invalid attribute value length";
			// Bytes not listed are shown as two hex digits, for example 14 as protocol error 0x0E.
			return "protocol error 0x" + error.ToString("X2");
		}

		private void Report(string operation, Exception ex) {
			EngineException e = ex as EngineException;
			// Exceptions other than EngineException get code -1.
			OnError(e != null ? e.GetCode() : -1, operation + " failed: " + EngineException.GetMessage(ex));
		}

		private void Log(int level, string message, string type) {
			if (level <= logLevel) raiser.FireLog(level, message, type);
		}

		private BleService FindService(string id) {
			return Find(services, String.IsNullOrEmpty(id) ? serviceId : id, s => s.Label, "service");
		}

		private BleCharacteristic FindCharacteristic(BleService s, string id) {
			return Find(Lookup(characteristics, s.Label), String.IsNullOrEmpty(id) ? characteristicId : id, c => c.Label, "characteristic");
		}

		private BleDescriptor FindDescriptor(BleCharacteristic c, string id) {
			return Find(Lookup(descriptors, c.Label), id, d => d.Label, "descriptor");
		}

		private T Find<T>(List<T> list, string id, Func<T, string> label, string kind) where T : class {
			lock (gate) {
				// Case-insensitive match; the lock covers only the search, and an unknown, empty
				// or null id throws 202.
				T o = list.Find(x => label(x).Equals(id, StringComparison.OrdinalIgnoreCase));
				if (o != null) return o;
			}
			throw new BleException(202, "Unknown " + kind + " id \"" + id + "\".");
		}

		private string ServiceOf(BleCharacteristic c) {
			lock (gate) {
				// Linear search by reference across every service's list, returning the service
				// label or null.
				foreach (KeyValuePair<string, List<BleCharacteristic>> p in characteristics)
					if (p.Value.Exists(x => ReferenceEquals(x, c))) return p.Key;
			}
			return null;
		}

		private List<T> Snapshot<T>(Dictionary<string, List<T>> map, string key) {
			lock (gate) return new List<T>(Lookup(map, key));
		}

		private static List<T> Lookup<T>(Dictionary<string, List<T>> map, string key) {
			List<T> list;
			// A null or missing key yields a new empty list that is not stored in the map.
			return key != null && map.TryGetValue(key, out list) ? list : new List<T>();
		}

		private static bool Has(BleCharacteristic c, GattCharacteristicProperties property) {
			// True only when every bit of property is set.
			return (c.Characteristic.CharacteristicProperties & property) == property;
		}

		private static bool Matches(List<Guid> filter, Guid uuid) {
			return filter.Count == 0 || filter.Contains(uuid);
		}

		// the handles of the service, characteristic and descriptor, four hex digits each
		private static string Label(string parent, ushort handle) {
			// Shorter labels are right-padded with '0' to 12 characters, which is why a service
			// label ends in eight zeros.
			return (parent + handle.ToString("X4")).PadRight(12, '0');
		}

		private static string Named(string name) {
			return String.IsNullOrEmpty(name) ? "" : " (" + name + ")";
		}

		private static List<Guid> ParseUuids(string text) {
			// Splits on commas, semicolons and spaces and drops empty entries, so null or blank
			// text gives an empty list.
			return (text ?? "").Split(new char[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(ParseUuid).ToList();
		}

		private static Guid ParseUuid(string text) {
			string uuid = text.Trim();
			try {
				// A 4-digit UUID gets 0000 in front and an 8-digit one the Bluetooth base UUID
				// suffix, so ABCD becomes 0000ABCD-0000-1000-8000-00805F9B34FB; any other length
				// goes to Guid as given.
				if (uuid.Length == 4) uuid = "0000" + uuid;
				return new Guid(uuid.Length == 8 ? uuid + "-0000-1000-8000-00805F9B34FB" : uuid);
			}
			catch (FormatException) {
				throw new BleException(202, "Invalid UUID \"" + text + "\".");
			}
		}

		private static string Join(IEnumerable<Guid> uuids) {
			// Uppercase UUIDs joined with commas; an empty sequence gives an empty string.
			return String.Join(",", uuids.Select(u => u.ToString().ToUpper()));
		}

		private static int UuidSize(byte type, byte uuids16, byte uuids32, byte uuids128) {
			// Returns 0 for section types other than the three given, which the callers treat as
			// carrying no UUID.
			return type == uuids16 ? 2 : type == uuids32 ? 4 : type == uuids128 ? 16 : 0;
		}

		// a 16-, 32- or 128-bit UUID as sent on air, little-endian
		private static Guid FromAir(byte[] data, int offset, int size) {
			StringBuilder hex = new StringBuilder();
			// Bytes are reversed into hex: data 0D 18 gives 180D, which ParseUuid then expands.
			for (int i = offset + size - 1; i >= offset; i--) hex.Append(data[i].ToString("X2"));
			return ParseUuid(hex.ToString());
		}

		private static string FormatAddress(ulong address) {
			// Twelve uppercase hex digits, zero-padded.
			return address.ToString("X12");
		}

		private static ulong ParseAddress(string id) {
			ulong address;
			// Strips ':' and '-' and parses hex; null, other characters or a value beyond 64 bits
			// throw 202.
			if (id == null || !UInt64.TryParse(id.Trim().Replace(":", "").Replace("-", ""), NumberStyles.AllowHexSpecifier, null, out address))
				throw new BleException(202, "Invalid server id \"" + id + "\".");
			return address;
		}

		#endregion
	}
}
#pragma warning restore 1591
