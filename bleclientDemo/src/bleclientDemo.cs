/*
 * Runs a Windows Forms client for Bluetooth LE devices through one Bleclient component.
 * Advertisements from scanning fill the device list. A successful connect raises OnConnected,
 * which opens the browse tab and starts a full discovery, and each OnDiscovered event adds one
 * node to a tree of services, characteristics and descriptors. Selecting a tree node fills the
 * data page whose index equals the node's level, and its buttons read, write, post or subscribe
 * through the component. Bytes are shown through ValueFormatter with a display type and custom
 * format kept per UUID in two dictionaries, which the form shares with the rows on the Subscribed
 * tab that OnValue keeps current. Characteristic values from OnValue are also written to a file,
 * and console output traces a few fixed UUIDs and device names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;

namespace nsoftware.Demos
{
    public partial class bleclientDemo : Form
    {
        // GATT Property Flags (https://developer.bluetooth.org/gatt/characteristics/Pages/CharacteristicViewer.aspx?u=org.bluetooth.characteristic.gatt.characteristic_properties.xml)
        const int FLAG_BROADCAST = 0x01;
        /// <summary>
        /// FLAG_READ controls the Read button and whether a cached value is shown at all.
        /// </summary>
        const int FLAG_READ = 0x02;
        const int FLAG_WRITE_NO_RESPONSE = 0x04;
        const int FLAG_WRITE = 0x08;
        const int FLAG_NOTIFY = 0x10;
        const int FLAG_INDICATE = 0x20;
        const int FLAG_AUTH_SIGNED_WRITE = 0x40;
        const int FLAG_RELIABLE_WRITE = 0x80;
        /// <summary>
        /// The only flag above the low byte; when it is set, the characteristic's user description
        /// becomes editable.
        /// </summary>
        const int FLAG_WRITABLE_AUXILIARIES = 0x100;

        /// <summary>
        /// Foreground colour for services that the selected service lists in IncludedSvcIds;
        /// ColorServiceNode applies it.
        /// </summary>
        private static readonly Color CHILD_SVC_COLOR = Color.DodgerBlue;
        /// <summary>
        /// Foreground colour for services listed in the selected service's ParentSvcIds.
        /// </summary>
        private static readonly Color PARENT_SVC_COLOR = Color.Firebrick;

        /// <summary>
        /// Raw bytes behind the value box of whichever characteristic or descriptor the browse tab
        /// shows; both data pages share it, while each subscribed row keeps its own copy.
        /// </summary>
        private byte[] currValue = new byte[0];
        /// <summary>
        /// Keyed by UUID rather than object id, so every characteristic or descriptor with the same
        /// UUID shares one display type; HandleGattObjDiscovered seeds each new UUID with HexBytes.
        /// </summary>
        private Dictionary<string, DisplayType> uuidDisplayTypes = new Dictionary<string, DisplayType>();
        /// <summary>
        /// Rows on the Subscribed tab; each SubscribedCharacteristic adds itself in its constructor
        /// and removes itself in RemoveAndDispose.
        /// </summary>
        private List<SubscribedCharacteristic> subscribedCharacteristics = new List<SubscribedCharacteristic>();
        /// <summary>
        /// Custom formats per UUID, loaded once in the constructor and saved back through
        /// SaveCustomFormats whenever one is edited.
        /// </summary>
        private SortedDictionary<string, CustomFormat> uuidCustomFormats;

        /// <summary>
        /// These values also equal each node's TreeNode.Level in treeGattObjects and the page index
        /// in tabCtrlGattData, whose pages are added in the same server, service, characteristic,
        /// descriptor order.
        /// </summary>
        internal const int TYPE_SERVER = 0;
        internal const int TYPE_SERVICE = 1;
        internal const int TYPE_CHARACTERISTIC = 2;
        internal const int TYPE_DESCRIPTOR = 3;

        // Used to prevent events from firing when the app is updating displayed values for characteristic/descriptor
        private bool suppressEvents = false;

        /// <summary>
        /// Windows Forms needs a single-threaded apartment, and so does the clipboard access behind
        /// the Copy Value menu item.
        /// </summary>
        [STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();

            // Runs the message loop until the form closes.
            Application.Run(new bleclientDemo());
		}
		
		public bleclientDemo()
		{
			// Must come first, because every later step touches designer-created controls or
			// bleclient1.
			InitializeComponent();

            // Loaded before any discovery can run, so HandleGattObjDiscovered can test for keys
            // and add them.
            this.uuidCustomFormats = ValueFormatter.LoadCustomFormats();

            // Together these two resets start the form in its disconnected layout: an empty tree
            // behind the overlay label and no subscribed rows.
            ResetBrowseTab();
            ResetSubscribedCharacteristicsTab();

            this.bleclient1.RuntimeLicense = "YOUR_RUNTIME_LICENSE";
            // The combo's index is sent as the level number, the same scale TranslateLogLevel
            // reads back: index 3 sends "LogLevel=3".
            this.bleclient1.Config("LogLevel=" + cbbLogLevel.SelectedIndex);

            // Make the ListView double-buffered so it updates more smoothly
            lvwDevices.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(lvwDevices, true, null);

            // Start scanning right away
            this.btnScan_Click(null, null);
		}

        protected override void Dispose(bool disposing)
        {
            // components holds bleclient1, ToolTip1 and contextMenuStrip1, which the designer
            // created with it, so disposing it also releases the BLE component.
            if (disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }

        private void bleclient1_OnAdvertisement(object sender, nsoftware.IPWorksBLE.BleclientAdvertisementEventArgs e)
        {
            // Logging comes first and is gated by the Log Advertisements checkbox; the device
            // table is updated either way.
            this.LogAdvertisement(e);
            this.HandleAdvertisement(e);
        }

        private void bleclient1_OnConnected(object sender, nsoftware.IPWorksBLE.BleclientConnectedEventArgs e)
        {
            // A StatusCode of 0 means success; any other value is logged and shown with its
            // description, and the browse tab keeps its overlay.
            if (e.StatusCode == 0)
            {
                this.Log("Successfully connected to server");
                SetUpBrowseTab();
            }
            else
            {
                Log("Failed to connect to server: [" + e.StatusCode + "] " + e.Description);
                MessageBox.Show("Error Connecting: [" + e.StatusCode + "] " + e.Description);
            }

            // Re-enables the controls btnConnect_Click disabled, after success and failure alike;
            // Disconnect is enabled only when the component reports a ServerId.
            this.tbSelectedServerId.Enabled = this.lvwDevices.Enabled = true;
            this.tbConnectedServerId.Text = String.IsNullOrEmpty(this.bleclient1.ServerId) ? "[Not Connected]" : this.bleclient1.ServerId;
            this.btnDisconnect.Enabled = !String.IsNullOrEmpty(bleclient1.ServerId);
            this.btnConnect.Enabled = true;
        }

        private void bleclient1_OnDisconnected(object sender, nsoftware.IPWorksBLE.BleclientDisconnectedEventArgs e)
        {
            // Runs for disconnects the user asked for and for those the device started; the tree
            // and rows are cleared because their ids belong to the old connection.
            Log("Disconnected from server: [" + e.StatusCode + "] " + e.Description);
            ResetBrowseTab(); 
            ResetSubscribedCharacteristicsTab();

            this.btnDisconnect.Enabled = false;
            this.tbConnectedServerId.Text = "[Not Connected]";
            this.tbSelectedServerId.Enabled = true;
            this.btnConnect.Enabled = true;
        }

        private void bleclient1_OnDiscovered(object sender, nsoftware.IPWorksBLE.BleclientDiscoveredEventArgs e)
        {
            // Each discovered service, characteristic or descriptor arrives here one at a time.
            this.HandleGattObjDiscovered(e);
        }

        private void bleclient1_OnError(object sender, nsoftware.IPWorksBLE.BleclientErrorEventArgs e)
        {
            // Component errors are both logged and shown in a modal message box.
            this.LogAndShowMessage("Error: [" + e.ErrorCode + "] " + e.Description);
        }

        private void bleclient1_OnLog(object sender, nsoftware.IPWorksBLE.BleclientLogEventArgs e)
        {
            // The numeric level is shown as text through TranslateLogLevel; a level it does not
            // know shows as empty brackets.
            this.Log("Log [" + this.TranslateLogLevel(e.LogLevel) + "]: " + e.LogType + " - " + e.Message);
        }
        
        private void bleclient1_OnServerUpdate(object sender, nsoftware.IPWorksBLE.BleclientServerUpdateEventArgs e)
        {
            this.Log("Server Update: Name=" + e.Name);
            // Refreshes the root tree node and the server name box after the device reports a new
            // name.
            this.UpdateServerName();
        }

        private void bleclient1_OnStartScan(object sender, nsoftware.IPWorksBLE.BleclientStartScanEventArgs e)
        {
            this.Log("Start Scan: " + (String.IsNullOrEmpty(e.ServiceUuids) ? "[No Filter]" : e.ServiceUuids));
            // btnScan_Click chooses start or stop from this text, so the text flips only once the
            // component confirms the scan began; the button stayed disabled until now.
            this.btnScan.Text = "&Stop Scanning";
            this.btnScan.Enabled = true;
        }

        private void bleclient1_OnStopScan(object sender, nsoftware.IPWorksBLE.BleclientStopScanEventArgs e)
        {
            // A non-zero ErrorCode means an error ended the scan.
            this.Log(e.ErrorCode != 0 ? ("StopScan: [" + e.ErrorCode + "] " + e.ErrorDescription) : "StopScan fired");
            this.btnScan.Text = "&Start Scanning";
            // The scan filter controls stay locked for the whole scan and are unlocked only here.
            this.SetScanCtrlsEnabled(true);
            this.btnScan.Enabled = true;
        }

        private void bleclient1_OnSubscribed(object sender, nsoftware.IPWorksBLE.BleclientSubscribedEventArgs e)
        {
            this.Log("Subscribed to characteristic " + e.Uuid + " (" + e.CharacteristicId + ")");
            // A row is created only after the subscription is confirmed; CreateSubCharaRow ignores
            // an id that already has one.
            this.CreateSubCharaRow(GetCharacteristic(e.ServiceId, e.CharacteristicId));
        }

        private void bleclient1_OnUnsubscribed(object sender, nsoftware.IPWorksBLE.BleclientUnsubscribedEventArgs e)
        {
            this.Log("Unsubscribed from characteristic " + e.Uuid + " (" + e.CharacteristicId + ")");
            // Does nothing when no row exists for that id.
            this.RemoveSubCharaRow(e.CharacteristicId);
        }

        private void bleclient1_OnValue(object sender, nsoftware.IPWorksBLE.BleclientValueEventArgs e)
        {
            // Values that carry a DescriptorId are ignored here; descriptor reads update their
            // display directly in btnDescReadValue_Click.
            if (string.IsNullOrEmpty(e.DescriptorId))
            {
                // The browse tab and any subscribed row are updated before the file write below.
                this.RefreshDisplayedValueForCharacteristic(e.CharacteristicId, e.Uuid, e.ValueB);

                // Every characteristic value overwrites this one file, so it holds only the latest
                // value received.
                string file = @"c:\WiiGraphData\DataChannel1";
                Byte[] data = e.ValueB;

                int dataLength = data.Length;


                bool wasWritten = false;
                Stopwatch stopWatch = new Stopwatch();
                stopWatch.Start();

                int count = 0;

                // Each failed attempt sleeps 7 ms. After the second failure the folder is created
                // if it is missing, and after the eleventh failure the loop stops, so at most 11
                // attempts are made and the value is then dropped silently.
                while (!wasWritten)
                {
                    try
                    {
                        // File.Create truncates an existing file, so no bytes from a longer
                        // earlier value remain.
                        using (FileStream fs = File.Create(file))
                        {
                            fs.Write(data, 0, dataLength);
                            fs.Close();
                            wasWritten = true;
                        }
                    }
                    catch (Exception) {
                        System.Threading.Thread.Sleep(7);
                        count += 1;
                        if (count > 10) {
                            // Sets wasWritten only to leave the loop; nothing was written.
                            wasWritten = true;
                        }
                        if (count == 2)
                        {
                            string dirPath = @"c:\WiiGraphData";
                            if (!Directory.Exists(dirPath))
                            {
                                Directory.CreateDirectory(dirPath);
                            }
                        }
                    }

                };

                stopWatch.Stop();
                // Prints the time spent writing, retry sleeps included, to the console.
                Console.WriteLine("Time elapsed RED: {0}", stopWatch.Elapsed);
            }
        }

        private void bleclient1_OnWriteResponse(object sender, nsoftware.IPWorksBLE.BleclientWriteResponseEventArgs e)
        {
            // An empty DescriptorId means the write went to a characteristic.
            if (String.IsNullOrEmpty(e.DescriptorId))
                this.Log("Characteristic Write Response: " + e.Uuid + " (" + e.CharacteristicId + ")");
            else
                this.Log("Descriptor Write Response: " + e.Uuid + " (" + e.DescriptorId + ")");
        }

        private void SetScanCtrlsEnabled(bool enabled) {
            // These controls set the scan filter and mode, which only take effect when a scan
            // starts.
            this.btnChooseScanUuids.Enabled = lbScanFilter.Enabled = cbActiveScanning.Enabled = enabled;
        }

        private void btnChooseScanUuids_Click(object sender, EventArgs e) {
            // TYPE_SERVICE limits the picker to service UUIDs, the kind the scan filter works on.
            this.OpenUuidPickerForListbox(TYPE_SERVICE, lbScanFilter);
        }

        private void btnScan_Click(object sender, EventArgs e)
        {
            // Stays disabled until OnStartScan or OnStopScan fires, or until the catch below
            // restores it.
            this.btnScan.Enabled = false;
            this.SetScanCtrlsEnabled(false);

            // Start runs only when the label reads start and the component is not scanning; stop
            // needs the opposite pair.
            if (this.btnScan.Text == "&Start Scanning" && !this.bleclient1.Scanning)
            {
                // Clearing the list makes every device seen in the new scan appear as a fresh row.
                this.lvwDevices.Items.Clear();
                try
                {
                    this.bleclient1.ActiveScanning = this.cbActiveScanning.Checked;
                    // An empty filter list is sent as an empty string.
                    this.bleclient1.StartScanning(GetUuidListStrFromListbox(lbScanFilter));
                }
                catch (nsoftware.IPWorksBLE.IPWorksBLEException ex)
                {
                    // A failed start never raises OnStartScan, so the controls disabled above must
                    // be restored here.
                    this.HandleEx(ex);
                    this.SetScanCtrlsEnabled(true);
                    this.btnScan.Enabled = true;
                }
            }
            else if (this.btnScan.Text == "&Stop Scanning" && bleclient1.Scanning)
            {
                this.bleclient1.StopScanning();
            }
        }

        private void HandleAdvertisement(nsoftware.IPWorksBLE.BleclientAdvertisementEventArgs e)
        {
            // Rows are keyed by ServerId through ListViewItem.Name, so the indexer returns null
            // for a device not yet listed.
            ListViewItem item = this.lvwDevices.Items[e.ServerId];
            if (item == null)
            {
                // Column order must match the designer's lvwDevices columns, because later code
                // addresses them by index: 1 name, 2 RSSI, 3 TxPower, 4 connectable, 5 services, 6
                // services with data, 7 and 8 manufacturer, 9 solicited services. A TxPower of
                // int.MinValue is shown as a blank cell.
                item = new ListViewItem(new string[] {
                    e.ServerId, 
                    e.Name,
                    e.RSSI.ToString(),
                    (e.TxPower != int.MinValue) ? e.TxPower.ToString() : "",
                    e.IsConnectable.ToString(), 
                    GattUuidUtils.GetNiceNames(e.ServiceUuids),
                    GattUuidUtils.GetNiceNames(e.ServicesWithData),
                    e.ManufacturerCompanyId.ToString(),
                    BitConverter.ToString(e.ManufacturerDataB),
                    GattUuidUtils.GetNiceNames(e.SolicitedServiceUuids) });
                item.Name = e.ServerId;
                // Compares the service column text, as GetNiceNames returned it, with one fixed
                // UUID, and on a match replaces the name column with fixed text.
                if (item.SubItems[5].Text.Equals("6E400001-B5A3-F393-E0A9-E50E24DCCA9E"))
                {
                    Console.WriteLine("they are equal");
                    item.SubItems[1].Text = " goal !! ";
                }
                this.lvwDevices.Items.Add(item);
            }
            else
            {
                // A later advertisement or scan response may leave fields out, so each column
                // keeps its old value unless the new packet adds something.
                string prevName = item.SubItems[1].Text;
                // The name changes when the column is empty or when a different non-empty name
                // arrives; an empty name never clears a known one.
                if (String.IsNullOrEmpty(prevName) || (!String.IsNullOrEmpty(e.Name) && !prevName.Equals(e.Name)))
                    item.SubItems[1].Text = e.Name;

                item.SubItems[2].Text = e.RSSI.ToString();
                item.SubItems[3].Text = (e.TxPower != int.MinValue) ? e.TxPower.ToString() : "";

                string prevConnectable = item.SubItems[4].Text;
                // Connectable is OR-merged: "False" followed by one connectable packet gives
                // "True", and it then stays "True".
                item.SubItems[4].Text = String.IsNullOrEmpty(prevConnectable) ? e.IsConnectable.ToString() : (Boolean.Parse(prevConnectable) || e.IsConnectable).ToString();

                string prevServices = item.SubItems[5].Text;
                // Service UUIDs are replaced only by a non-empty list; the services-with-data and
                // solicited columns below follow the same rule.
                if (String.IsNullOrEmpty(prevServices))
                    item.SubItems[5].Text = GattUuidUtils.GetNiceNames(e.ServiceUuids);
                else
                    item.SubItems[5].Text = !String.IsNullOrEmpty(e.ServiceUuids) ? GattUuidUtils.GetNiceNames(e.ServiceUuids) : prevServices;

                // IndexOf returns 1 only when the first occurrence of this text starts at the
                // second character of the name.
                int charLocation = item.SubItems[1].Text.IndexOf("luefruit52Oct12");
                if (charLocation == 1) {
                    charLocation = item.SubItems[1].Text.Length;
                    // The last character of the name picks the label: an odd digit gives one
                    // label, and anything else, a letter included, gives the other.
                    char lastChar = item.SubItems[1].Text[charLocation - 1];
                    Console.WriteLine("the letter is {0}", lastChar);
                    switch (lastChar)
                    {
                        case '1':
                        case '3':
                        case '5':
                        case '7':
                        case '9':
                            Console.WriteLine("It seems odd");
                            item.SubItems[6].Text = "BribeVan - Blue";
                            break;
                        default:
                            Console.WriteLine("It's not odd, it's even");
                            item.SubItems[6].Text = "BribeVan - Red";
                            break;
                    }
                }
                // Runs after the label above, so a labelled row keeps its label unless this
                // advertisement brings services with data.
                string prevServicesWithData = item.SubItems[6].Text;
                if (String.IsNullOrEmpty(prevServicesWithData))
                    item.SubItems[6].Text = GattUuidUtils.GetNiceNames(e.ServicesWithData);
                else
                    item.SubItems[6].Text = !String.IsNullOrEmpty(e.ServicesWithData) ? GattUuidUtils.GetNiceNames(e.ServicesWithData) : prevServicesWithData;


                string prevMfrCompId = item.SubItems[7].Text;
                // A ManufacturerCompanyId of -1 is treated as no manufacturer data, so once both
                // manufacturer columns have text such a packet leaves them alone.
                if (String.IsNullOrEmpty(prevMfrCompId) || e.ManufacturerCompanyId != -1)
                {
                    item.SubItems[7].Text = e.ManufacturerCompanyId.ToString();
                    item.SubItems[8].Text = BitConverter.ToString(e.ManufacturerDataB);
                }

                string prevSolicitedServices = item.SubItems[9].Text;
                if (String.IsNullOrEmpty(prevSolicitedServices))
                    item.SubItems[9].Text = GattUuidUtils.GetNiceNames(e.SolicitedServiceUuids);
                else
                    item.SubItems[9].Text = !String.IsNullOrEmpty(e.SolicitedServiceUuids) ? GattUuidUtils.GetNiceNames(e.SolicitedServiceUuids) : prevSolicitedServices;
            }
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            // Blank input, or the id already connected, returns early; the match trims spaces and
            // ignores case, and the textbox forces upper case as the user types.
            if (String.IsNullOrWhiteSpace(this.tbSelectedServerId.Text) || tbSelectedServerId.Text.Trim().Equals(this.bleclient1.ServerId, StringComparison.OrdinalIgnoreCase))
                return; // Don't try to connect again

            // These stay locked until OnConnected restores them, or until the catch below does if
            // Connect throws.
            this.btnConnect.Enabled = this.btnDisconnect.Enabled = this.lvwDevices.Enabled = this.tbSelectedServerId.Enabled = false;
            try
            {
                this.bleclient1.Connect(this.tbSelectedServerId.Text);
            }
            catch (nsoftware.IPWorksBLE.IPWorksBLEException ex)
            {
                this.HandleEx(ex);
                this.tbSelectedServerId.Enabled = this.lvwDevices.Enabled = true;
                // Disconnect is re-enabled only if the component still reports the ServerId of an
                // earlier connection.
                this.btnDisconnect.Enabled = !String.IsNullOrEmpty(bleclient1.ServerId);
                this.btnConnect.Enabled = true;
            }
        }

        private void btnDisconnect_Click(object sender, EventArgs e)
        {
            this.btnDisconnect.Enabled = false;

            // If we were already disconnected (ie, the device disconnected on its own), there's nothing to do.
            if (String.IsNullOrEmpty(this.bleclient1.ServerId))
            {
                this.tbConnectedServerId.Text = "[Not Connected]";
                return;
            }

            // These stay disabled until OnDisconnected re-enables them.
            this.btnConnect.Enabled = this.tbSelectedServerId.Enabled = false;
            this.bleclient1.Disconnect();
        }

        private void lvwDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndexChanged also fires when the selection is cleared, and then there is no
            // row to read.
            if (this.lvwDevices.SelectedItems.Count == 0)
                return;

            // Name holds the ServerId that HandleAdvertisement gave the row.
            this.tbSelectedServerId.Text = lvwDevices.SelectedItems[0].Name;
        }

        private void lvwDevices_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // HitTest finds the cell under the pointer; a click on empty space leaves Item or
                // SubItem null, and no menu opens.
                ListViewHitTestInfo info = lvwDevices.HitTest(e.Location);
                if (info.Item != null && info.SubItem != null)
                {
                    // Tag carries the clicked cell's text to the menu item's Click handler.
                    toolStripMenuItemCopyValue.Tag = info.SubItem.Text;
                    this.contextMenuStrip1.Show(this.lvwDevices, e.Location);
                }
            }
        }

        private void toolStripMenuItemCopyValue_Click(object sender, EventArgs e)
        {
            // Tag stays null until a right-click on a cell sets it.
            if (toolStripMenuItemCopyValue.Tag != null)
                Clipboard.SetText((String)toolStripMenuItemCopyValue.Tag);
        }

        private void SetUpBrowseTab()
        {
            // Names the root node after the device just connected.
            this.UpdateServerName();
            
            if (treeGattObjects.SelectedNode == GetServerNode())
            {   // The browse tab will only update the server information if the root node is selected
                this.UpdateServerDataTab();
                // The page is set by hand here because selecting the node that is already selected
                // raises no AfterSelect.
                this.tabCtrlGattData.SelectedIndex = TYPE_SERVER;
            }
            else
                treeGattObjects.SelectedNode = GetServerNode();

            // Shows the tree and data panel and hides the overlay label.
            this.splitBrowse.Panel1Collapsed = false;
            this.splitBrowse.Panel2Collapsed = true;
           
            // Starts a full discovery at once, so the tree fills through OnDiscovered without any
            // action by the user.
            this.btnSrvDiscoverEverything_Click(null, null);
        }

        private void ResetBrowseTab()
        {
            this.treeGattObjects.SelectedNode = this.GetServerNode(); // A selected child would be looked up again as it is removed
            // Clearing the root's children also drops every characteristic and descriptor node
            // under them.
            this.GetServerNode().Nodes.Clear();
            this.UpdateServerName();
            // Both number combos go back to SInt32 for the next connection.
            cboCharaNumberType.SelectedItem = "SInt32";
            cboDescNumberType.SelectedItem = "SInt32";
            // Collapsing the tree panel and showing the overlay blocks browsing until
            // SetUpBrowseTab runs again.
            this.splitBrowse.Panel1Collapsed = true;
            this.splitBrowse.Panel2Collapsed = false;
        }

        private void HandleGattObjDiscovered(nsoftware.IPWorksBLE.BleclientDiscoveredEventArgs e)
        {
            // Stays 0 unless the discovered node's text contains the fixed UUID below.
            int magicIndex = 0;
            // A non-null result means the object is already in the tree, so no new node is built;
            // an existing service node is only recoloured.
            TreeNode discoveredNode = this.GetNodeById(e.ServiceId, e.CharacteristicId, e.DescriptorId);
            TreeNode parentNode = null;
            if (discoveredNode == null && !String.IsNullOrEmpty(e.DescriptorId)) // It's a descriptor
            {
                nsoftware.IPWorksBLE.Descriptor desc = this.GetDescriptor(e.ServiceId, e.CharacteristicId, e.DescriptorId);

                if (discoveredNode == null)
                {
                    // The first time a UUID is seen it gets HexBytes and an empty CustomFormat, so
                    // the later lookups by UUID always find an entry.
                    if (!this.uuidDisplayTypes.ContainsKey(desc.Uuid))
                        this.uuidDisplayTypes[desc.Uuid] = DisplayType.HexBytes;
                    if (!this.uuidCustomFormats.ContainsKey(desc.Uuid))
                        this.uuidCustomFormats[desc.Uuid] = new CustomFormat();
                }
                // The node's Name is the component id, which GetNodeById searches for; its Text is
                // a readable name for the UUID.
                discoveredNode = new TreeNode() { Name = e.DescriptorId, Text = GattUuidUtils.GetNiceName(desc.Uuid) };
                // A descriptor hangs under its characteristic node; if that node is missing,
                // parentNode stays null and the descriptor is not added.
                parentNode = this.GetNodeById(e.ServiceId, e.CharacteristicId, null); // Get the node for the characteristic
            }
            else if (discoveredNode == null && !String.IsNullOrEmpty(e.CharacteristicId)) // It's a characteristic
            {
                nsoftware.IPWorksBLE.Characteristic chara = this.GetCharacteristic(e.ServiceId, e.CharacteristicId);

                if (discoveredNode == null)
                {
                    if (!this.uuidDisplayTypes.ContainsKey(chara.Uuid))
                        this.uuidDisplayTypes[chara.Uuid] = DisplayType.HexBytes;
                    if (!this.uuidCustomFormats.ContainsKey(chara.Uuid))
                        this.uuidCustomFormats[chara.Uuid] = new CustomFormat();
                }
                discoveredNode = new TreeNode() { Name = e.CharacteristicId, Text = GattUuidUtils.GetNiceName(chara.Uuid) };
                // A characteristic hangs under its service node.
                parentNode = this.GetNodeById(e.ServiceId, null, null); // Get the node for the service
            }
            else if (String.IsNullOrEmpty(e.CharacteristicId) && !String.IsNullOrEmpty(e.ServiceId)) // It's a service
            {
                // An existing service node is only recoloured; a new one gets the root node as its
                // parent.
                if (discoveredNode == null)
                {
                    nsoftware.IPWorksBLE.Service svc = this.GetService(e.ServiceId);
                    discoveredNode = new TreeNode() { Name = e.ServiceId, Text = GattUuidUtils.GetNiceName(svc.Uuid) };
                    parentNode = this.GetServerNode();
                }

                // The colour depends on which service is currently selected; see ColorServiceNode.
                this.ColorServiceNode(discoveredNode);
            }
            if(discoveredNode != null){
                Console.WriteLine("Node follows this");
                Console.WriteLine(discoveredNode);
                Console.WriteLine("trying to compare");
                string magic = "6E400003-B5A3-F393-E0A9-E50E24DCCA9E";
                Console.WriteLine("mAgic   = {0}", magic);
                // TreeNode.ToString returns "TreeNode: " followed by the node's Text, so any match
                // lies after that prefix and its index is greater than 1.
                string nodeText = String.Format("{0}", discoveredNode);
                Console.WriteLine(nodeText);
                // IndexOf returns -1 when the UUID is absent; ignoring case lets a lower-case UUID
                // in the text still match.
                magicIndex = nodeText.IndexOf(magic, StringComparison.OrdinalIgnoreCase);
                Console.WriteLine("Using the index function                                  {0}", magicIndex);
            }
            if (parentNode != null)
            {
                // Expanding the parent keeps the new child visible; collapsing is blocked in
                // treeGattObjects_BeforeCollapse.
                parentNode.Nodes.Add(discoveredNode);
                if (!parentNode.IsExpanded)
                    parentNode.Expand();
            }
            // This if governs the whole try statement, so the subscribe call and its finally run
            // only for a newly added node whose text contains the UUID.
            if(magicIndex > 1 && parentNode != null)    
            try
            {
                this.SetMainTabsEnabled(false);
                // Passes the parent node's name and the node's own name, which for a
                // characteristic node are its service id and characteristic id; OnSubscribed then
                // adds the row.
                this.bleclient1.Subscribe(discoveredNode.Parent.Name, discoveredNode.Name);
            }
            catch (nsoftware.IPWorksBLE.IPWorksBLEException ex)
            {
                this.HandleEx(ex);
            }
            finally
            {
                this.SetMainTabsEnabled(true);
            }
        }

        private void treeGattObjects_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The tree is disabled while the data page refills, so the selection cannot change
            // mid-update.
            treeGattObjects.Enabled = false;
            // The level tells what kind of object the node is, because the tree nests server,
            // service, characteristic and descriptor.
            switch (e.Node.Level)
            {
                case TYPE_SERVER:
                    this.UpdateServerDataTab();
                    break;
                case TYPE_SERVICE:
                    this.UpdateServiceDataTab(e.Node);
                    break;
                case TYPE_CHARACTERISTIC:
                    this.UpdateCharacteristicDataTab(e.Node);
                    break;
                case TYPE_DESCRIPTOR:
                    this.UpdateDescriptorDataTab(e.Node);
                    break;
            }
            // The page index equals the level, matching the TYPE_ constants and the page order in
            // tabCtrlGattData.
            this.tabCtrlGattData.SelectedIndex = e.Node.Level;
            this.treeGattObjects.Enabled = true;
        }

        private void treeGattObjects_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
              // Every collapse is cancelled so discovered children stay in view; the designer also
              // hides the plus and minus glyphs.
              e.Cancel = true;
        }

        private TreeNode GetServerNode()
        {
            // The root node always sits at index 0 of the tree's top-level nodes.
            return treeGattObjects.Nodes[TYPE_SERVER];
        }

        // Recursive would be more elegant, but no need
        private TreeNode GetNodeById(string serviceId, string characteristicId, string descriptorId)
        {
            TreeNode node = null;
            // Each level looks up a child by Name, which is the component id, and the first
            // missing id returns null; for example (service, characteristic, null) returns the
            // characteristic node, or null if either is absent.
            if (!GetServerNode().Nodes.ContainsKey(serviceId))
                return null;

            node = GetServerNode().Nodes[serviceId];
            if (String.IsNullOrEmpty(characteristicId))
                return node;

            if (!node.Nodes.ContainsKey(characteristicId))
                return null;

            node = node.Nodes[characteristicId];
            if (String.IsNullOrEmpty(descriptorId))
                return node;

            if (!node.Nodes.ContainsKey(descriptorId))
                return null;

            return node.Nodes[descriptorId];
        }

        private void UpdateServerName()
        {
            // The root text is "[Server]" when disconnected, "[id]" when connected to a device
            // without a name, and otherwise the name.
            GetServerNode().Text = String.IsNullOrEmpty(this.bleclient1.ServerId) ? "[Server]" :
                                   (String.IsNullOrEmpty(this.bleclient1.ServerName) ? "[" + this.bleclient1.ServerId + "]" : this.bleclient1.ServerName);
            this.tbServerName.Text = this.bleclient1.ServerName;
        }

        private void ColorServiceNode(TreeNode svcNodeToColor)
        {
            // Starts from the tree's own colour, which also clears colours left from an earlier
            // selection.
            Color color = treeGattObjects.ForeColor;
            // Only a selected service produces colours; a selection at any other level resets each
            // node to the default.
            if (treeGattObjects.SelectedNode.Level == TYPE_SERVICE)
            {
                nsoftware.IPWorksBLE.Service selSvc = GetService(treeGattObjects.SelectedNode.Name);
                // Included services are tested first, so a service listed both as included and as
                // parent gets the included colour.
                if (selSvc.IncludedSvcIds.Contains(svcNodeToColor.Name))
                    color = CHILD_SVC_COLOR;
                else if (selSvc.ParentSvcIds.Contains(svcNodeToColor.Name))
                    color = PARENT_SVC_COLOR;
            }
            svcNodeToColor.ForeColor = color;
        }

        private void ColorAllServiceNodes()
        {
            // Recolours every top-level service; each data-page update calls this, so the colours
            // follow the selection.
            foreach (TreeNode svcNode in GetServerNode().Nodes)
                this.ColorServiceNode(svcNode);
        }

        private void UpdateServerDataTab()
        {
            this.tbServerName.Text = bleclient1.ServerName;
            this.tbServerId.Text = bleclient1.ServerId;
            // With the root selected, every service node returns to the default colour.
            this.ColorAllServiceNodes();
        }

        private void btnSrvChooseServiceUuids_Click(object sender, EventArgs e)
        {
            this.OpenUuidPickerForListbox(TYPE_SERVICE, lbSrvServiceUuids);
        }

        private void btnSrvDiscoverServices_Click(object sender, EventArgs e)
        {
            try
            {
                // The main tabs are locked during the call and unlocked in finally, whether or not
                // it throws.
                this.SetMainTabsEnabled(false);
                // The empty second argument asks for root services; the included-services button
                // passes a service id there instead. Results come back through OnDiscovered.
                bleclient1.DiscoverServices(GetUuidListStrFromListbox(lbSrvServiceUuids), "");
            }
            catch (nsoftware.IPWorksBLE.IPWorksBLEException ex)
            {
                this.HandleEx(ex);
            }
            finally
            {
                this.SetMainTabsEnabled(true);
            }
        }

        private void btnSrvDiscoverEverything_Click(object sender, EventArgs e)
        {
            try
            {
                this.SetMainTabsEnabled(false);
                // The same call SetUpBrowseTab makes on connect; each discovered object comes back
                // through OnDiscovered.
                bleclient1.Discover("", "", true, "");
            }
            catch (nsoftware.IPWorksBLE.IPWorksBLEException ex)
            {
                this.HandleEx(ex);
            }
            finally
            {
                this.SetMainTabsEnabled(true);
            }
        }

        private void UpdateServiceDataTab(TreeNode node)
        {
            // The node's Name is the service id it was given when it was created.
            nsoftware.IPWorksBLE.Service svc = GetService(node.Name);
            this.tbServiceName.Text = GattUuidUtils.GetNiceName(svc.Uuid);
            this.tbServiceUuid.Text = svc.Uuid;
            this.tbServiceId.Text = svc.Id;

            // Recolours the other services relative to this one: those it includes and those that
            // include it.
            ColorAllServiceNodes();
        }

        private void btnSvcChooseCharacteristics_Click(object sender, EventArgs e)
        {
            this.OpenUuidPickerForListbox(TYPE_CHARACTERISTIC, lbSvcCharacteristicUuids);
        }

        private void btnSvcDiscoverCharacteristics_Click(object sender, EventArgs e)
        {
            try
            {
                this.SetMainTabsEnabled(false);
                // The service id comes from the service page's id box, which shows the selected
                // service.
                bleclient1.DiscoverCharacteristics(this.tbServiceId.Text, GetUuidListStrFromListbox(lbSvcCharacteristicUuids));
            }
            catch (nsoftware.IPWorksBLE.IPWorksBLEException ex)
            {
                this.HandleEx(ex);
            }
            finally
            {
                this.SetMainTabsEnabled(true);
            }
        }
        
        private void btnSvcChooseInclServices_Click(object sender, EventArgs e)
        {
            this.OpenUuidPickerForListbox(TYPE_SERVICE, lbSvcInclServiceUuids);
        }

        private void btnSvcDiscoverInclServices_Click(object sender, EventArgs e)
        {
            try
            {
                this.SetMainTabsEnabled(false);
                // Passing this service's id limits discovery to the services it includes.
                bleclient1.DiscoverServices(GetUuidListStrFromListbox(lbSvcInclServiceUuids), this.tbServiceId.Text);
            }
            catch (nsoftware.IPWorksBLE.IPWorksBLEException ex)
            {
                this.HandleEx(ex);
            }
            finally
            {
                this.SetMainTabsEnabled(true);
            }
        }

        private void UpdateCharacteristicDataTab(TreeNode node)
        {
            // The parent node's Name is the service id, and this node's Name is the characteristic
            // id.
            nsoftware.IPWorksBLE.Characteristic chara = GetCharacteristic(node.Parent.Name, node.Name);
            string charaUuid = chara.Uuid;
            int flags = chara.Flags;
            this.tbCharacteristicName.Text = GattUuidUtils.GetNiceName(charaUuid);
            this.tbCharacteristicUserDescription.Text = chara.UserDescription;
            // Only FLAG_WRITABLE_AUXILIARIES allows the user description to be edited; without it
            // the box is read-only.
            this.btnUpdateCharacteristicUserDescription.Enabled = this.HasFlag(FLAG_WRITABLE_AUXILIARIES, flags);
            this.tbCharacteristicUserDescription.ReadOnly = !this.btnUpdateCharacteristicUserDescription.Enabled;
            this.tbCharacteristicUuid.Text = chara.Uuid;
            this.tbCharacteristicId.Text = chara.Id;
            this.tbCharacteristicFlags.Text = this.TranslateFlags(flags);
            // Sets the range of the format index box: with 3 value formats it runs 0 to 2, and
            // with none it is pinned to -1, the designer's starting value.
            if (chara.ValueFormatCount > 0)
            {
                this.numCharacteristicValueFormatIdx.Minimum = 0;
                this.numCharacteristicValueFormatIdx.Maximum = chara.ValueFormatCount - 1;
            }
            else
            {
                this.numCharacteristicValueFormatIdx.Minimum = -1;
                this.numCharacteristicValueFormatIdx.Maximum = -1;
            }
            // Each button follows one flag: Read needs 0x02, Write 0x08 and Post 0x04. For
            // example, flags 0x12 enable only Read and Subscribe.
            this.btnCharaReadValue.Enabled = this.HasFlag(FLAG_READ, flags);
            this.btnCharaWriteValue.Enabled = this.HasFlag(FLAG_WRITE, flags);
            this.btnCharaPostValue.Enabled = this.HasFlag(FLAG_WRITE_NO_RESPONSE, flags);
            // The value box is editable only when the value can be written or posted.
            this.tbCharacteristicValue.ReadOnly = !this.btnCharaWriteValue.Enabled && !this.btnCharaPostValue.Enabled;
            // Subscribe needs Notify or Indicate; the button reads Unsubscribe only when it is
            // enabled and the characteristic is already subscribed.
            this.btnToggleSubscribe.Enabled = this.HasFlag(FLAG_NOTIFY, flags) || this.HasFlag(FLAG_INDICATE, flags);
            this.btnToggleSubscribe.Text = (this.btnToggleSubscribe.Enabled && chara.Subscribed) ? "Unsubscribe" : "Subscribe";
            // A characteristic that cannot be read shows an empty value instead of its cached
            // bytes.
            this.currValue = this.btnCharaReadValue.Enabled ? chara.CachedValueB : new byte[0];
            // The radios are synced before the value is formatted, so the page shows the type
            // actually used.
            this.RestoreSelectedCharacteristicDisplayType(chara.Uuid);
            this.tbCharacteristicValue.Text = ValueFormatter.BytesToFormattedValue(
                this.currValue,
                this.uuidDisplayTypes[charaUuid],
                this.uuidCustomFormats[charaUuid]);

            this.ColorAllServiceNodes();

            // Uses the label set above: for a characteristic that is already subscribed, this
            // makes sure a row exists, and CreateSubCharaRow skips it if one does.
            if (btnToggleSubscribe.Text.Equals("Unsubscribe"))    
            {
                this.CreateSubCharaRow(chara);
            }

        }

        private void RestoreSelectedCharacteristicDisplayType(string charaUuid)
        {
            // Set so that the Checked changes below do not run rbCharaDisplayType_CheckedChanged
            // and write back the very type being restored.
            suppressEvents = true;
            DisplayType charaDt = this.uuidDisplayTypes[charaUuid];
            string charaDtStr = ValueFormatter.DisplayTypeToString(charaDt);
            // Number types live in the combo, and only they check the Number radio; any other type
            // is matched to the radio whose text, without its '&' mnemonic, contains the type
            // string.
            if (this.cboCharaNumberType.Items.Contains(charaDtStr))
            {
                cboCharaNumberType.SelectedItem = charaDtStr;
                rbCharaNumber.Checked = true;
            }
            else
                this.gbCharaDisplayValueAs.Controls.OfType<RadioButton>().FirstOrDefault(r => r.Text.Replace("&", "").Contains(charaDtStr)).Checked = true;
            this.suppressEvents = false;
        }

        private void RefreshDisplayedValueForCharacteristic(string charaId, string charaUuid, byte[] newValue)
        {
            DisplayType charaDt = this.uuidDisplayTypes[charaUuid];
            // A custom format is passed only with the Custom type; every other type gets null.
            CustomFormat customFormat = charaDt == DisplayType.Custom ? this.uuidCustomFormats[charaUuid] : null;

            TreeNode selNode = this.treeGattObjects.SelectedNode;

            // Update the displayed value in the Browse tab if it's currently selected
            if (selNode.Level == TYPE_CHARACTERISTIC && selNode.Name.Equals(charaId))
            {
                // A null newValue means only the display type changed, so the stored bytes are
                // formatted again.
                if (newValue != null)
                    this.currValue = newValue;

                this.tbCharacteristicValue.Text = ValueFormatter.BytesToFormattedValue(this.currValue, charaDt, customFormat);
            }

            // Update the displayed value in the Subscribed Characteristics tab if it's currently shown
            SubscribedCharacteristic subChara = this.GetSubCharaForId(charaId);
            // Rows exist only for subscribed characteristics, and each keeps its own bytes.
            if (subChara != null)
                subChara.RefreshDisplayedValue(charaDt, customFormat, newValue);
        }

        private void UpdateDisplayTypeForCharacteristic(DisplayType newDt, string charaId, string charaUuid, bool fromSubChara)
        {
            // Update existing value(s) in the Browse tab and Subscribed Characteristics tab
            this.uuidDisplayTypes[charaUuid] = newDt;

            // The side that made the change already shows it, so only the other side's radios are
            // synced.
            if (fromSubChara)
                this.RestoreSelectedCharacteristicDisplayType(charaUuid);
            else
            {
                SubscribedCharacteristic subChara = this.GetSubCharaForId(charaId);
                if (subChara != null)
                    subChara.RestoreSelectedDisplayType();
            }
            
            // Passing null keeps the current bytes and only formats them again.
            this.RefreshDisplayedValueForCharacteristic(charaId, charaUuid, null);
        }

        private void numCharacteristicValueFormatIdx_ValueChanged(object sender, EventArgs e)
        {
            // Disabled while the format fields of the selected characteristic are refreshed.
            this.numCharacteristicValueFormatIdx.Enabled = false;

            nsoftware.IPWorksBLE.Characteristic chara = GetCharacteristic(treeGattObjects.SelectedNode.Parent.Name, treeGattObjects.SelectedNode.Name);
            // Sets the component's format index before ValueFormat, ValueUnit and ValueExponent
            // are read into the boxes.
            chara.ValueFormatIndex = (int) this.numCharacteristicValueFormatIdx.Value;
            // The enum name is shown with its "vf" text removed.
            this.tbCharacteristicValueFormatType.Text = chara.ValueFormat.ToString().Replace("vf", "");
            this.tbCharacteristicValueFormatUnit.Text = GattUuidUtils.GetNiceName(chara.ValueUnit);
            this.tbCharacteristicValueFormatExponent.Text = chara.ValueExponent.ToString();

            // Stays disabled when the characteristic has no value formats.
            this.numCharacteristicValueFormatIdx.Enabled = chara.ValueFormatCount > 0;
        }

        private void btnUpdateCharacteristicUserDescription_Click(object sender, EventArgs e)
        {
            TreeNode node = treeGattObjects.SelectedNode;
            nsoftware.IPWorksBLE.Characteristic chara = GetCharacteristic(node.Parent.Name, node.Name);

            try
            {
                this.SetMainTabsEnabled(false);

                // Assigning UserDescription performs the update; an IPWorksBLEException from it is
                // shown by HandleEx.
                chara.UserDescription = this.tbCharacteristicUserDescription.Text;
            }
            catch (nsoftware.IPWorksBLE.IPWorksBLEException ex)
            {
                this.HandleEx(ex);
            }
            finally 
            {
                // Read back in finally, so after success or failure the box shows the value the
                // component holds.
                this.tbCharacteristicUserDescription.Text = chara.UserDescription;
                this.SetMainTabsEnabled(true);
            }



        }

        private void rbCharaDisplayType_CheckedChanged(object sender, EventArgs e)
        {
            if (this.suppressEvents) return;

            // CheckedChanged also fires for the radio that loses its check; only the newly checked
            // radio acts.
            if (((RadioButton)sender).Checked)
            {
                RadioButton selRb = (RadioButton)sender;
                // The Number radio takes its type from the combo; the other radios use their own
                // text without the '&' mnemonic.
                string dtStr = ((RadioButton) sender == this.rbCharaNumber) ? ((String) this.cboCharaNumberType.SelectedItem) : selRb.Text.Replace("&", "");
                DisplayType charaDt = ValueFormatter.ParseDisplayType(dtStr);
                // The id and UUID boxes identify the characteristic the browse tab is showing.
                this.UpdateDisplayTypeForCharacteristic(charaDt, tbCharacteristicId.Text, tbCharacteristicUuid.Text, false);
            }
        }

        private void cboCharaNumberType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (this.suppressEvents) return;

            // A new combo choice matters only while Number is checked; otherwise it waits until
            // Number is chosen.
            if (this.rbCharaNumber.Checked)
            {
                DisplayType charaDt = ValueFormatter.ParseDisplayType((String)this.cboCharaNumberType.SelectedItem);
                this.UpdateDisplayTypeForCharacteristic(charaDt, tbCharacteristicId.Text, tbCharacteristicUuid.Text, false);
            }
        }

        private void btnCustomizeCharaFormat_Click(object sender, EventArgs e)
        {
            using (CustomFormatBuilder builder = new CustomFormatBuilder())
            {
                // Opens the builder on the format stored for this UUID.
                CustomFormat existingFormat = this.uuidCustomFormats[this.tbCharacteristicUuid.Text];
                if (builder.ShowForCustomFormat(existingFormat) == DialogResult.OK)
                {
                    CustomFormat newCustomFormat = builder.GetCustomFormat();
                    this.uuidCustomFormats[this.tbCharacteristicUuid.Text] = newCustomFormat;
                    // Saves the whole dictionary, not just the edited entry.
                    ValueFormatter.SaveCustomFormats(this.uuidCustomFormats);
                    // Refreshes only while Custom is shown, since the other types ignore the
                    // format.
                    if (this.rbCharaCustom.Checked)
                        this.RefreshDisplayedValueForCharacteristic(tbCharacteristicId.Text, tbCharacteristicUuid.Text, null);
                }
            }
        }

        private void btnCharaReadValue_Click(object sender, EventArgs e)
        {
            try
            {
                this.SetMainTabsEnabled(false);

                TreeNode node = treeGattObjects.SelectedNode;
                // The empty descriptor id reads the characteristic itself; the returned value is
                // not used here, and the OnValue handler updates the display.
                bleclient1.ReadValue(node.Parent.Name, node.Name, "");
            }
            catch (nsoftware.IPWorksBLE.IPWorksBLEException ex)
            {
                this.HandleEx(ex);
            }
            finally
            {
                this.SetMainTabsEnabled(true);
            }
        }

        private void btnCharaWriteValue_Click(object sender, EventArgs e)
        {
            try
            {
                this.SetMainTabsEnabled(false);

                CustomFormat customFormat = this.uuidCustomFormats[this.tbCharacteristicUuid.Text];
                // Converts the text back using the characteristic's current display type and
                // custom format, so the text must match that format; a parse failure lands in the
                // broad catch below.
                byte[] newBytes = ValueFormatter.FormattedValueToBytes(this.tbCharacteristicValue.Text,
                                                                       this.uuidDisplayTypes[this.tbCharacteristicUuid.Text],
                                                                       customFormat);

                TreeNode node = treeGattObjects.SelectedNode;
                bleclient1.WriteValue(node.Parent.Name, node.Name, "", newBytes);
                // currValue changes only after WriteValue returns without throwing.
                this.currValue = newBytes;
            }
            catch (Exception ex)
            {
                this.HandleEx(ex);
            }
            finally
            {
                this.SetMainTabsEnabled(true);
            }
        }

        private void btnCharaPostValue_Click(object sender, EventArgs e)
        {
            try
            {
                this.SetMainTabsEnabled(false);

                CustomFormat customFormat = this.uuidCustomFormats[this.tbCharacteristicUuid.Text];
                byte[] newBytes = ValueFormatter.FormattedValueToBytes(this.tbCharacteristicValue.Text,
                                                                       this.uuidDisplayTypes[this.tbCharacteristicUuid.Text],
                                                                       customFormat);

                TreeNode node = treeGattObjects.SelectedNode;
                // Post writes without a response, the operation FLAG_WRITE_NO_RESPONSE allows.
                bleclient1.PostValue(node.Parent.Name, node.Name, newBytes);
                this.currValue = newBytes;
            }
            catch (Exception ex)
            {
                this.HandleEx(ex);
            }
            finally
            {
                this.SetMainTabsEnabled(true);
            }
        }

        private void btnToggleSubscribe_Click(object sender, EventArgs e)
        {
            this.SetMainTabsEnabled(false);
            try
            {
                TreeNode node = treeGattObjects.SelectedNode;                
                // The label decides the action and flips only after the call succeeds; the
                // Subscribed tab row itself comes from OnSubscribed or OnUnsubscribed.
                if (this.btnToggleSubscribe.Text.Equals("Subscribe"))
                {
                    this.bleclient1.Subscribe(node.Parent.Name, node.Name);
                    btnToggleSubscribe.Text = "Unsubscribe";
                }
                else
                {
                    this.bleclient1.Unsubscribe(node.Parent.Name, node.Name);
                    btnToggleSubscribe.Text = "Subscribe";
                }
            }
            catch (nsoftware.IPWorksBLE.IPWorksBLEException ex)
            {
                this.HandleEx(ex);
            }
            finally
            {
                this.SetMainTabsEnabled(true);
            }
        }

        private void btnCharaDiscoverDescriptors_Click(object sender, EventArgs e)
        {
            // The tree and the button are locked while descriptors are discovered.
            this.treeGattObjects.Enabled = this.btnCharaDiscoverDescriptors.Enabled = false;
            // The parent of the selected node is the service; the characteristic id comes from the
            // id box.
            bleclient1.DiscoverDescriptors(this.treeGattObjects.SelectedNode.Parent.Name, this.tbCharacteristicId.Text);
            this.treeGattObjects.Enabled = this.btnCharaDiscoverDescriptors.Enabled = true;
        }

        private void UpdateDescriptorDataTab(TreeNode node)
        {
            // The grandparent, parent and node names are the service, characteristic and
            // descriptor ids.
            nsoftware.IPWorksBLE.Descriptor desc = GetDescriptor(node.Parent.Parent.Name, node.Parent.Name, node.Name);
            this.tbDescriptorName.Text = GattUuidUtils.GetNiceName(desc.Uuid);
            this.tbDescriptorUuid.Text = desc.Uuid;
            this.tbDescriptorId.Text = desc.Id;
            // Shows the cached bytes first; Read Value replaces them.
            this.currValue = desc.CachedValueB;
            this.RestoreSelectedDescriptorDisplayType(desc.Uuid);
            // Formats currValue with the radios just restored.
            this.RefreshDisplayedDescriptorValue();

            this.ColorAllServiceNodes();
        }

        private void RestoreSelectedDescriptorDisplayType(string descUuid)
        {
            // Same suppression as the characteristic version, for the descriptor radios.
            suppressEvents = true;
            DisplayType descDt = this.uuidDisplayTypes[descUuid];
            string descDtStr = ValueFormatter.DisplayTypeToString(descDt);
            if (this.cboDescNumberType.Items.Contains(descDtStr))
            {
                cboDescNumberType.SelectedItem = descDtStr;
                rbDescNumber.Checked = true;
            }
            else
                this.gbDescDisplayValueAs.Controls.OfType<RadioButton>().FirstOrDefault(r => r.Text.Replace("&", "").Contains(descDtStr)).Checked = true;
            this.suppressEvents = false;
        }

        private void RefreshDisplayedDescriptorValue()
        {
            // Takes the type from the checked radio rather than from the dictionary, then stores
            // it back under the descriptor's UUID.
            RadioButton selRb = this.gbDescDisplayValueAs.Controls.OfType<RadioButton>().FirstOrDefault(r => r.Checked);
            string dtStr = (selRb == this.rbDescNumber) ? ((String)this.cboDescNumberType.SelectedItem) : selRb.Text.Replace("&", "");

            DisplayType descDt = ValueFormatter.ParseDisplayType(dtStr);
            this.uuidDisplayTypes[this.tbDescriptorUuid.Text] = descDt;
            // A custom format is passed only with the Custom type.
            CustomFormat customFormat = descDt == DisplayType.Custom ? this.uuidCustomFormats[this.tbDescriptorUuid.Text] : null;

            this.tbDescriptorValue.Text = ValueFormatter.BytesToFormattedValue(this.currValue, descDt, customFormat);
        }

        private void rbDescDisplayType_CheckedChanged(object sender, EventArgs e)
        {
            if (this.suppressEvents) return;

            // Acts only for the newly checked radio, not for the one being cleared.
            if (((RadioButton)sender).Checked)
                this.RefreshDisplayedDescriptorValue();
        }

        private void cboDescNumberType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (this.suppressEvents) return;

            // Acts only while Number is checked.
            if (this.rbDescNumber.Checked)
                this.RefreshDisplayedDescriptorValue();
        }

        private void btnCustomizeDescFormat_Click(object sender, EventArgs e)
        {
            using (CustomFormatBuilder builder = new CustomFormatBuilder())
            {
                // Keyed by the UUID shown in the descriptor page's UUID box.
                CustomFormat existingFormat = this.uuidCustomFormats[this.tbDescriptorUuid.Text];
                if (builder.ShowForCustomFormat(existingFormat) == DialogResult.OK)
                {
                    CustomFormat newCustomFormat = builder.GetCustomFormat();
                    this.uuidCustomFormats[this.tbDescriptorUuid.Text] = newCustomFormat;
                    ValueFormatter.SaveCustomFormats(this.uuidCustomFormats);
                    if (this.rbDescCustom.Checked)
                        this.RefreshDisplayedDescriptorValue();
                }
            }
        }

        private void btnDescReadValue_Click(object sender, EventArgs e)
        {
            try
            {
                this.SetMainTabsEnabled(false);

                TreeNode node = treeGattObjects.SelectedNode;
                // Descriptor reads use the returned bytes directly, because bleclient1_OnValue
                // ignores values that carry a descriptor id.
                this.currValue = bleclient1.ReadValue(node.Parent.Parent.Name, node.Parent.Name, node.Name);
                this.RefreshDisplayedDescriptorValue();
            }
            catch (nsoftware.IPWorksBLE.IPWorksBLEException ex)
            {
                this.HandleEx(ex);
            }
            finally
            {
                this.SetMainTabsEnabled(true);
            }
        }

        private void btnDescWriteValue_Click(object sender, EventArgs e)
        {
            try
            {
                this.SetMainTabsEnabled(false);

                CustomFormat customFormat = this.uuidCustomFormats[this.tbDescriptorUuid.Text];
                byte[] newBytes = ValueFormatter.FormattedValueToBytes(this.tbDescriptorValue.Text,
                                                                       this.uuidDisplayTypes[this.tbDescriptorUuid.Text],
                                                                       customFormat);

                TreeNode node = treeGattObjects.SelectedNode;
                // The three ids address the descriptor; currValue changes only if the call does
                // not throw.
                bleclient1.WriteValue(node.Parent.Parent.Name, node.Parent.Name, node.Name, newBytes);
                this.currValue = newBytes;
            }
            catch (Exception ex)
            {
                this.HandleEx(ex);
            }
            finally
            {
                this.SetMainTabsEnabled(true);
            }
        }

        private void flowSubscribedCharacteristics_ControlsChanged(object sender, ControlEventArgs e)
        {
            // Panel2Collapsed is assigned inside the expression and Panel1Collapsed gets the
            // opposite: with one row the list shows, and with none the overlay label shows.
            this.splitSubscribed.Panel1Collapsed = !(this.splitSubscribed.Panel2Collapsed = this.flowSubscribedCharacteristics.Controls.Count > 0);
        }

        private void ResetSubscribedCharacteristicsTab()
        {
            // Go backwards so we can remove the elements from the list as we iterate
            for (int idx = this.subscribedCharacteristics.Count - 1; idx >= 0; idx--)
                this.subscribedCharacteristics[idx].RemoveAndDispose();
        }

        private void CreateSubCharaRow(nsoftware.IPWorksBLE.Characteristic chara)
        {
            // Duplicates are avoided by characteristic id, since both OnSubscribed and
            // UpdateCharacteristicDataTab may ask for a row.
            if (this.GetSubCharaForId(chara.Id) != null) return; // It's already in the list

            // The new row registers itself with the list and the flow panel, so no reference is
            // kept here.
            SubscribedCharacteristic.CreateAndAdd(this, chara);
        }

        private void RemoveSubCharaRow(string charaId)
        {
            SubscribedCharacteristic subChara = this.GetSubCharaForId(charaId);
            if (subChara != null)
                subChara.RemoveAndDispose();
        }

        private SubscribedCharacteristic GetSubCharaForId(string charaId)
        {
            // A linear search by characteristic id; returns null when no row matches.
            foreach (SubscribedCharacteristic subChara in this.subscribedCharacteristics)
                if (subChara.CharaId.Equals(charaId))
                    return subChara;

            return null;
        }

        private string TranslateLogLevel(int logLevel) {
            // The values mirror the cbbLogLevel indexes: 1 Info, 2 Verbose, 3 Debug; 0 or any
            // other value gives an empty string.
            switch (logLevel)
            {
                case 3: return "DEBUG";
                case 2: return "VERBOSE";
                case 1: return "INFO";
                default: return "";
            }
        }

        private void Log(String s)
        {
            // Events can still arrive while the form is closing, and appending to a disposed
            // textbox would throw.
            if (this.tbLog.Disposing || this.tbLog.IsDisposed) return;

            this.tbLog.AppendText(s + "\r\n");
        }

        private void LogAndShowMessage(string s)
        {
            this.Log(s);
            MessageBox.Show(s);
        }

        private void LogAdvertisement(nsoftware.IPWorksBLE.BleclientAdvertisementEventArgs e)
        {
            // The checkbox is read for each advertisement, so toggling it applies at once.
            if (this.cbLogAdvertisements.Checked)
                this.Log("Advertisement:\r\n" +
                    "\tServerId: " + e.ServerId + "\r\n" +
                    "\tName: " + e.Name + "\r\n" +
                    "\tRSSI: " + e.RSSI + "\r\n" +
                    "\tTxPower: " + e.TxPower + "\r\n" +
                    "\tServiceUuids: " + e.ServiceUuids + "\r\n" +
                    "\tServicesWithData: " + e.ServicesWithData + "\r\n" +
                    "\tSolicitedServiceUuids: " + e.SolicitedServiceUuids + "\r\n" +
                    "\tManufacturerCompanyId: " + e.ManufacturerCompanyId + "\r\n" +
                    "\tManufacturerCompanyData: " + BitConverter.ToString(e.ManufacturerDataB) + "\r\n" +
                    "\tIsConnectable: " + e.IsConnectable + "\r\n" +
                    "\tIsScanResponse: " + e.IsScanResponse + "\r\n");
        }

        private void HandleEx(Exception ex)
        {
            // BLE exceptions also show their error code; others show only their message, such as a
            // parse failure from ValueFormatter.
            if (ex is nsoftware.IPWorksBLE.IPWorksBLEException)
                this.LogAndShowMessage("Exception: [" + ((nsoftware.IPWorksBLE.IPWorksBLEException)ex).Code + "] " + ((nsoftware.IPWorksBLE.IPWorksBLEException)ex).Message);
            else
                this.LogAndShowMessage("Exception: " + ex.Message);
        }

        private void btnPrintGattObjTree_Click(object sender, EventArgs e)
        {
            // Logs the text that Config returns for GattObjTreeInfo.
            this.Log(this.bleclient1.Config("GattObjTreeInfo"));
        }

        private void btnClearLog_Click(object sender, EventArgs e)
        {
            this.tbLog.Clear();
        }

        private void tbLog_VisibleChanged(object sender, EventArgs e)
        {
            if (this.tbLog.Visible)
            {   // Scroll to the bottom of the log whenever the tab is selected. Otherwise the cursor will
                // just return to the beginning of the existing text, and any text the user presses Enter to
                // insert in the textbox while the tab is selected will show up above the existing text.
                this.tbLog.SelectionStart = this.tbLog.TextLength;
                this.tbLog.ScrollToCaret();
            }
        }

        private void cbbLogLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same mapping as in the constructor: the selected index becomes the level number.
            this.bleclient1.Config("LogLevel=" + this.cbbLogLevel.SelectedIndex);
        }

        private void SetMainTabsEnabled(bool enabled)
        {
            // Locks the three main tabs during blocking component calls; the Log tab stays usable.
            this.tabScanConnect.Enabled = this.tabBrowse.Enabled = this.tabSubscribed.Enabled = enabled;
        }

        private nsoftware.IPWorksBLE.Service GetService(string serviceId)
        {
            // A linear search over the component's Services; returns null when no id matches.
            foreach (nsoftware.IPWorksBLE.Service svc in this.bleclient1.Services)
                if (svc.Id.Equals(serviceId))
                    return svc;

            return null;
        }

        private nsoftware.IPWorksBLE.Characteristic GetCharacteristic(string serviceId, string characteristicId)
        {
            // Selects the service on the component, then scans Characteristics for the id; every
            // lookup therefore also changes the component's selection.
            this.bleclient1.Select(serviceId, "");
            foreach (nsoftware.IPWorksBLE.Characteristic chara in this.bleclient1.Characteristics)
                if (chara.Id.Equals(characteristicId))
                    return chara;

            return null;
        }

        private nsoftware.IPWorksBLE.Descriptor GetDescriptor(string serviceId, string characteristicId,  string descriptorId)
        {
            // Same pattern, selecting both the service and the characteristic before scanning
            // Descriptors.
            this.bleclient1.Select(serviceId, characteristicId);
            foreach (nsoftware.IPWorksBLE.Descriptor desc in this.bleclient1.Descriptors)
                if (desc.Id.Equals(descriptorId))
                    return desc;

            return null;
        }

        private string TranslateFlags(int flags)
        {
            // Names are added in bit order: 0x1A gives "Read, Write, Notify", and 0 gives an empty
            // string.
            List<string> translated = new List<string>();
            if (this.HasFlag(FLAG_BROADCAST, flags)) translated.Add("Broadcast");
            if (this.HasFlag(FLAG_READ, flags)) translated.Add("Read");
            if (this.HasFlag(FLAG_WRITE_NO_RESPONSE, flags)) translated.Add("Write_No_Response");
            if (this.HasFlag(FLAG_WRITE, flags)) translated.Add("Write");
            if (this.HasFlag(FLAG_NOTIFY, flags)) translated.Add("Notify");
            if (this.HasFlag(FLAG_INDICATE, flags)) translated.Add("Indicate");
            if (this.HasFlag(FLAG_AUTH_SIGNED_WRITE, flags)) translated.Add("Auth_Signed_Write");
            if (this.HasFlag(FLAG_RELIABLE_WRITE, flags)) translated.Add("Reliable_Write");
            if (this.HasFlag(FLAG_WRITABLE_AUXILIARIES, flags)) translated.Add("Writable_Auxiliaries");
            return string.Join(", ", translated);
        }

        private bool HasFlag(int flag, int flags)
        {
            // Every bit of flag must be set: flags 0x12 with FLAG_NOTIFY 0x10 gives 0x12 & 0x10 =
            // 0x10, so the result is true.
            return (flags & flag) == flag;
        }

        private void OpenUuidPickerForListbox(int uuidType, ListBox lb)
        {
            // The picker opens with the current items, which must be GattUuid objects; OK replaces
            // the list, and cancel leaves it unchanged.
            using(UuidPicker picker = new UuidPicker())
                if(picker.ShowForUuidType(uuidType, lb.Items.Cast<GattUuid>().ToList()) == DialogResult.OK)
                {
                    lb.Items.Clear();
                    lb.Items.AddRange(picker.GetSelectedUuids().ToArray());
                }
        }

        private string GetUuidListStrFromListbox(ListBox lb)
        {
            // Joins each item's Uuid with commas, so two entries give "uuidA,uuidB", and an empty
            // list gives "".
            return lb.Items.Count == 0 ? "" : String.Join(",", lb.Items.Cast<GattUuid>().Select(g => g.Uuid).ToArray());
        }

        // lb = sender
        private void lbUuids_KeyUp(object sender, KeyEventArgs e)
        {
            ListBox lb = (ListBox) sender;
            // Removes from the last selected index down, so removing a higher index never shifts a
            // lower one still waiting: with 1 and 3 selected, 3 goes first, then 1.
            if (e.KeyCode == Keys.Delete)
                for (int idx = lb.SelectedIndices.Count - 1; idx >= 0; idx--)
                    lb.Items.RemoveAt(lb.SelectedIndices[idx]);
        }

        /// <summary>
        /// One row on the Subscribed tab, built in code, with its own display-type radios that stay
        /// in step with the browse tab through the owner's shared dictionaries.
        /// </summary>
        private class SubscribedCharacteristic
        {
            /// <summary>
            /// The characteristic id this row belongs to; GetSubCharaForId matches on it.
            /// </summary>
            public string CharaId { get; private set; }
            private bleclientDemo owner;
            private string uuid;
            /// <summary>
            /// This row's own copy of the value bytes, separate from the owner's currValue.
            /// </summary>
            private byte[] currValue;
            /// <summary>
            /// Serves the same purpose as the owner's flag, for this row's radios.
            /// </summary>
            private bool suppressEvents = false;

            private Panel pnlSubChara;
            private TextBox tbSubCharaName;
            private Label lblSubCharaName;
            private TextBox tbSubCharaValue;
            private GroupBox gbSubCharaDisplayValueAs;
            private RadioButton rbSubCharaCustom;
            private RadioButton rbSubCharaUTF16;
            private RadioButton rbSubCharaUTF8;
            private ComboBox cboSubCharaNumberType;
            private RadioButton rbSubCharaNumber;
            private RadioButton rbSubCharaBoolean;
            private Button btnSubCharaCustomize;
            private RadioButton rbSubCharaHexBytes;
            private Button btnShowSubCharaInBrowseTab;
            private TextBox tbSubCharaUuid;
            private Label lblSubCharaUuid;     


            public static void CreateAndAdd(bleclientDemo owner, nsoftware.IPWorksBLE.Characteristic characteristic)
            {
                // The constructor adds the instance to the owner's list and flow panel, so the
                // reference is not needed here.
                new SubscribedCharacteristic(owner, characteristic);
            }

            private SubscribedCharacteristic(bleclientDemo owner, nsoftware.IPWorksBLE.Characteristic characteristic)
            {
                this.owner = owner;
                this.CharaId = characteristic.Id;
                // A characteristic that cannot be read starts with empty bytes, as in the browse
                // tab.
                this.currValue = owner.HasFlag(FLAG_READ, characteristic.Flags) ? characteristic.CachedValueB : new byte[0];
                this.uuid = characteristic.Uuid;
                // The row joins the owner's list before its controls exist.
                this.owner.subscribedCharacteristics.Add(this);

                this.pnlSubChara = new System.Windows.Forms.Panel();
                this.tbSubCharaValue = new System.Windows.Forms.TextBox();
                this.gbSubCharaDisplayValueAs = new System.Windows.Forms.GroupBox();
                this.rbSubCharaCustom = new System.Windows.Forms.RadioButton();
                this.rbSubCharaUTF16 = new System.Windows.Forms.RadioButton();
                this.rbSubCharaUTF8 = new System.Windows.Forms.RadioButton();
                this.cboSubCharaNumberType = new System.Windows.Forms.ComboBox();
                this.rbSubCharaNumber = new System.Windows.Forms.RadioButton();
                this.rbSubCharaBoolean = new System.Windows.Forms.RadioButton();
                this.btnSubCharaCustomize = new System.Windows.Forms.Button();
                this.rbSubCharaHexBytes = new System.Windows.Forms.RadioButton();
                this.lblSubCharaName = new System.Windows.Forms.Label();
                this.tbSubCharaName = new System.Windows.Forms.TextBox();
                this.lblSubCharaUuid = new System.Windows.Forms.Label();
                this.tbSubCharaUuid = new System.Windows.Forms.TextBox();
                this.btnShowSubCharaInBrowseTab = new System.Windows.Forms.Button();
                // Layout is suspended while the controls are built and resumed after the panel is
                // added.
                this.owner.flowSubscribedCharacteristics.SuspendLayout();
                this.pnlSubChara.SuspendLayout();
                this.gbSubCharaDisplayValueAs.SuspendLayout();
                
                // 
                // pnlSubChara
                // 
                this.pnlSubChara.AutoSize = true;
                this.pnlSubChara.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                this.pnlSubChara.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                this.pnlSubChara.Controls.Add(this.btnShowSubCharaInBrowseTab);
                this.pnlSubChara.Controls.Add(this.tbSubCharaUuid);
                this.pnlSubChara.Controls.Add(this.lblSubCharaUuid);
                this.pnlSubChara.Controls.Add(this.tbSubCharaName);
                this.pnlSubChara.Controls.Add(this.lblSubCharaName);
                this.pnlSubChara.Controls.Add(this.tbSubCharaValue);
                this.pnlSubChara.Controls.Add(this.gbSubCharaDisplayValueAs);
                this.pnlSubChara.Dock = System.Windows.Forms.DockStyle.Fill;
                this.pnlSubChara.Location = new System.Drawing.Point(3, 3);
                this.pnlSubChara.Padding = new System.Windows.Forms.Padding(3);
                this.pnlSubChara.Size = new System.Drawing.Size(996, 115);
                this.pnlSubChara.TabIndex = 0;
                // 
                // tbSubCharaValue
                // 
                this.tbSubCharaValue.AcceptsReturn = true;
                this.tbSubCharaValue.AcceptsTab = true;
                this.tbSubCharaValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.tbSubCharaValue.Location = new System.Drawing.Point(6, 35);
                this.tbSubCharaValue.Multiline = true;
                this.tbSubCharaValue.ReadOnly = true;
                this.tbSubCharaValue.Size = new System.Drawing.Size(656, 72);
                this.tbSubCharaValue.TabIndex = 5;
                // 
                // gbSubCharaDisplayValueAs
                // 
                this.gbSubCharaDisplayValueAs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
                this.gbSubCharaDisplayValueAs.Controls.Add(this.rbSubCharaCustom);
                this.gbSubCharaDisplayValueAs.Controls.Add(this.rbSubCharaUTF16);
                this.gbSubCharaDisplayValueAs.Controls.Add(this.rbSubCharaUTF8);
                this.gbSubCharaDisplayValueAs.Controls.Add(this.cboSubCharaNumberType);
                this.gbSubCharaDisplayValueAs.Controls.Add(this.rbSubCharaNumber);
                this.gbSubCharaDisplayValueAs.Controls.Add(this.rbSubCharaBoolean);
                this.gbSubCharaDisplayValueAs.Controls.Add(this.btnSubCharaCustomize);
                this.gbSubCharaDisplayValueAs.Controls.Add(this.rbSubCharaHexBytes);
                this.gbSubCharaDisplayValueAs.Location = new System.Drawing.Point(668, 35);
                this.gbSubCharaDisplayValueAs.Size = new System.Drawing.Size(320, 72);
                this.gbSubCharaDisplayValueAs.TabIndex = 6;
                this.gbSubCharaDisplayValueAs.TabStop = false;
                this.gbSubCharaDisplayValueAs.Text = "Display Value As...";
                // 
                // rbSubCharaCustom
                // 
                this.rbSubCharaCustom.AutoSize = true;
                this.rbSubCharaCustom.Location = new System.Drawing.Point(134, 47);
                this.rbSubCharaCustom.Size = new System.Drawing.Size(95, 17);
                this.rbSubCharaCustom.TabIndex = 6;
                this.rbSubCharaCustom.Text = "Custom Format";
                this.rbSubCharaCustom.UseVisualStyleBackColor = true;
                this.rbSubCharaCustom.CheckedChanged += new System.EventHandler(this.rbSubCharaDisplayType_CheckedChanged);
                // 
                // rbSubCharaUTF16
                // 
                this.rbSubCharaUTF16.AutoSize = true;
                this.rbSubCharaUTF16.Location = new System.Drawing.Point(67, 47);
                this.rbSubCharaUTF16.Size = new System.Drawing.Size(61, 17);
                this.rbSubCharaUTF16.TabIndex = 5;
                this.rbSubCharaUTF16.Text = "UTF-16";
                this.rbSubCharaUTF16.UseVisualStyleBackColor = true;
                this.rbSubCharaUTF16.CheckedChanged += new System.EventHandler(this.rbSubCharaDisplayType_CheckedChanged);
                // 
                // rbSubCharaUTF8
                // 
                this.rbSubCharaUTF8.AutoSize = true;
                this.rbSubCharaUTF8.Location = new System.Drawing.Point(6, 47);
                this.rbSubCharaUTF8.Size = new System.Drawing.Size(55, 17);
                this.rbSubCharaUTF8.TabIndex = 4;
                this.rbSubCharaUTF8.Text = "UTF-8";
                this.rbSubCharaUTF8.UseVisualStyleBackColor = true;
                this.rbSubCharaUTF8.CheckedChanged += new System.EventHandler(this.rbSubCharaDisplayType_CheckedChanged);
                // 
                // cboSubCharaNumberType
                // 
                this.cboSubCharaNumberType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.cboSubCharaNumberType.FormattingEnabled = true;
                this.cboSubCharaNumberType.Items.AddRange(new object[] {
            "UInt8",
            "UInt16",
            "UInt32",
            "UInt64",
            "SInt8",
            "SInt16",
            "SInt32",
            "SInt64",
            "Float32",
            "Float64"});
                // Defaults to SInt32, like the browse tab combos after a reset.
                this.cboSubCharaNumberType.SelectedItem = "SInt32";
                this.cboSubCharaNumberType.Location = new System.Drawing.Point(222, 17);
                this.cboSubCharaNumberType.Size = new System.Drawing.Size(92, 21);
                this.cboSubCharaNumberType.TabIndex = 3;
                this.cboSubCharaNumberType.SelectionChangeCommitted += new System.EventHandler(this.cboSubCharaNumberType_SelectionChangeCommitted);
                // 
                // rbSubCharaNumber
                // 
                this.rbSubCharaNumber.AutoSize = true;
                this.rbSubCharaNumber.Location = new System.Drawing.Point(155, 19);
                this.rbSubCharaNumber.Size = new System.Drawing.Size(65, 17);
                this.rbSubCharaNumber.TabIndex = 2;
                this.rbSubCharaNumber.Text = "Number:";
                this.rbSubCharaNumber.UseVisualStyleBackColor = true;
                this.rbSubCharaNumber.CheckedChanged += new System.EventHandler(this.rbSubCharaDisplayType_CheckedChanged);
                // 
                // rbSubCharaBoolean
                // 
                this.rbSubCharaBoolean.AutoSize = true;
                this.rbSubCharaBoolean.Location = new System.Drawing.Point(85, 19);
                this.rbSubCharaBoolean.Size = new System.Drawing.Size(64, 17);
                this.rbSubCharaBoolean.TabIndex = 1;
                this.rbSubCharaBoolean.Text = "Boolean";
                this.rbSubCharaBoolean.UseVisualStyleBackColor = true;
                this.rbSubCharaBoolean.CheckedChanged += new System.EventHandler(this.rbSubCharaDisplayType_CheckedChanged);
                // 
                // btnSubCharaCustomize
                // 
                this.btnSubCharaCustomize.Location = new System.Drawing.Point(235, 44);
                this.btnSubCharaCustomize.Size = new System.Drawing.Size(79, 23);
                this.btnSubCharaCustomize.TabIndex = 7;
                this.btnSubCharaCustomize.Text = "Customize...";
                this.btnSubCharaCustomize.UseVisualStyleBackColor = true;
                this.btnSubCharaCustomize.Click += new System.EventHandler(this.btnSubCharaCustomize_Click);
                // 
                // rbSubCharaHexBytes
                // 
                this.rbSubCharaHexBytes.AutoSize = true;
                // Hex Bytes starts checked; RestoreSelectedDisplayType then sets the stored type.
                this.rbSubCharaHexBytes.Checked = true;
                this.rbSubCharaHexBytes.Location = new System.Drawing.Point(6, 19);
                this.rbSubCharaHexBytes.Size = new System.Drawing.Size(73, 17);
                this.rbSubCharaHexBytes.TabIndex = 0;
                this.rbSubCharaHexBytes.TabStop = true;
                this.rbSubCharaHexBytes.Text = "Hex Bytes";
                this.rbSubCharaHexBytes.UseVisualStyleBackColor = true;
                this.rbSubCharaHexBytes.CheckedChanged += new System.EventHandler(this.rbSubCharaDisplayType_CheckedChanged);
                // 
                // lblSubCharaName
                // 
                this.lblSubCharaName.AutoSize = true;
                this.lblSubCharaName.Location = new System.Drawing.Point(6, 11);
                this.lblSubCharaName.Size = new System.Drawing.Size(38, 13);
                this.lblSubCharaName.TabIndex = 0;
                this.lblSubCharaName.Text = "Name:";
                // 
                // tbSubCharaName
                // 
                this.tbSubCharaName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.tbSubCharaName.Location = new System.Drawing.Point(50, 8);
                this.tbSubCharaName.ReadOnly = true;
                this.tbSubCharaName.Size = new System.Drawing.Size(421, 20);
                this.tbSubCharaName.TabIndex = 1;
                // 
                // lblSubCharaUuid
                // 
                this.lblSubCharaUuid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
                this.lblSubCharaUuid.AutoSize = true;
                this.lblSubCharaUuid.Location = new System.Drawing.Point(477, 11);
                this.lblSubCharaUuid.Size = new System.Drawing.Size(37, 13);
                this.lblSubCharaUuid.TabIndex = 2;
                this.lblSubCharaUuid.Text = "UUID:";
                // 
                // tbSubCharaUuid
                // 
                this.tbSubCharaUuid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
                this.tbSubCharaUuid.Location = new System.Drawing.Point(520, 8);
                this.tbSubCharaUuid.ReadOnly = true;
                this.tbSubCharaUuid.Size = new System.Drawing.Size(332, 20);
                this.tbSubCharaUuid.TabIndex = 3;
                // 
                // btnShowSubCharaInBrowseTab
                // 
                this.btnShowSubCharaInBrowseTab.Location = new System.Drawing.Point(858, 6);
                this.btnShowSubCharaInBrowseTab.Size = new System.Drawing.Size(130, 23);
                this.btnShowSubCharaInBrowseTab.TabIndex = 4;
                this.btnShowSubCharaInBrowseTab.Text = "Show In Browse Tab";
                this.btnShowSubCharaInBrowseTab.UseVisualStyleBackColor = true;
                this.btnShowSubCharaInBrowseTab.Click += new System.EventHandler(this.btnShowSubCharaInBrowseTab_Click);

                // Adding the panel raises ControlAdded on the flow panel, which swaps the overlay
                // label for the list.
                this.owner.flowSubscribedCharacteristics.Controls.Add(pnlSubChara);
                this.owner.flowSubscribedCharacteristics.ResumeLayout(false);
                this.owner.flowSubscribedCharacteristics.PerformLayout();
                this.pnlSubChara.ResumeLayout(false);
                this.pnlSubChara.PerformLayout();
                this.gbSubCharaDisplayValueAs.ResumeLayout(false);
                this.gbSubCharaDisplayValueAs.PerformLayout();

                this.tbSubCharaName.Text = GattUuidUtils.GetNiceName(uuid);
                this.tbSubCharaUuid.Text = uuid;

                // The radios are synced before the value is formatted.
                this.RestoreSelectedDisplayType();
                // Formats with the UUID's stored display type and custom format.
                this.tbSubCharaValue.Text = ValueFormatter.BytesToFormattedValue(this.currValue, owner.uuidDisplayTypes[uuid], owner.uuidCustomFormats[uuid]);
            }

            public void RestoreSelectedDisplayType()
            {
                suppressEvents = true;
                DisplayType dt = this.owner.uuidDisplayTypes[uuid];
                string charaDtStr = ValueFormatter.DisplayTypeToString(dt);
                // Same rule as the browse tab, but these radio texts have no '&', so they are
                // matched directly.
                if(this.cboSubCharaNumberType.Items.Contains(charaDtStr))
                {
                    this.cboSubCharaNumberType.SelectedItem = charaDtStr;
                    this.rbSubCharaNumber.Checked = true;
                }
                else
                    this.gbSubCharaDisplayValueAs.Controls.OfType<RadioButton>().FirstOrDefault(r => r.Text.Contains(charaDtStr)).Checked = true;
                this.suppressEvents = false;
            }

            public void RefreshDisplayedValue(DisplayType dt, CustomFormat customFormat, byte[] newValue)
            {
                // A null value means the existing bytes are only formatted again.
                if (newValue != null)
                    this.currValue = newValue;

                this.tbSubCharaValue.Text = ValueFormatter.BytesToFormattedValue(this.currValue, dt, customFormat);
            }

            public void RemoveAndDispose()
            {
                // Removing the panel raises ControlRemoved, so the tab can fall back to its
                // overlay; the list entry is removed last.
                this.owner.flowSubscribedCharacteristics.Controls.Remove(this.pnlSubChara);
                this.pnlSubChara.Dispose();
                this.owner.subscribedCharacteristics.Remove(this);
            }

            private void btnShowSubCharaInBrowseTab_Click(object sender, EventArgs e)
            {
                // Switches to the browse tab first, then selects the node, whose AfterSelect fills
                // the characteristic page.
                this.owner.tabCtrlMain.SelectedTab = this.owner.tabBrowse;
                string serviceId = this.CharaId.Substring(0, 4) + "00000000"; // No good way to get it from GATT Object Tree, so just guess
                this.owner.treeGattObjects.SelectedNode = this.owner.GetNodeById(serviceId, CharaId, null);
            }

            private void rbSubCharaDisplayType_CheckedChanged(object sender, EventArgs e)
            {
                if (this.suppressEvents) return;

                if (((RadioButton)sender).Checked)
                {
                    RadioButton selRb = (RadioButton)sender;
                    // The Number radio takes its type from the combo; the others use their own
                    // text.
                    string dtStr = ((RadioButton)sender == this.rbSubCharaNumber) ? ((String)this.cboSubCharaNumberType.SelectedItem) : selRb.Text;
                    DisplayType charaDt = ValueFormatter.ParseDisplayType(dtStr);
                    // true tells the owner to sync the browse tab's radios instead of this row's.
                    this.owner.UpdateDisplayTypeForCharacteristic(charaDt, this.CharaId, this.uuid, true);
                }
            }

            private void cboSubCharaNumberType_SelectionChangeCommitted(object sender, EventArgs e)
            {
                if (this.suppressEvents) return;

                if (this.rbSubCharaNumber.Checked)
                {
                    DisplayType charaDt = ValueFormatter.ParseDisplayType((String)this.cboSubCharaNumberType.SelectedItem);
                    this.owner.UpdateDisplayTypeForCharacteristic(charaDt, this.CharaId, this.uuid, true);
                }
            }

            private void btnSubCharaCustomize_Click(object sender, EventArgs e)
            {
                using (CustomFormatBuilder builder = new CustomFormatBuilder())
                {
                    CustomFormat existingFormat = this.owner.uuidCustomFormats[this.uuid];
                    if (builder.ShowForCustomFormat(existingFormat) == DialogResult.OK)
                    {
                        CustomFormat newCustomFormat = builder.GetCustomFormat();
                        // Keyed by the UUID box, which holds the same UUID as the uuid field.
                        this.owner.uuidCustomFormats[this.tbSubCharaUuid.Text] = newCustomFormat;
                        ValueFormatter.SaveCustomFormats(this.owner.uuidCustomFormats);
                        if (this.rbSubCharaCustom.Checked)
                            this.owner.RefreshDisplayedValueForCharacteristic(this.CharaId, this.uuid, null);
                    }
                }
            }
        }

        /// <summary>
        /// For tab controls with a header (these are normally hidden with Padding = {Right=0, Bottom=0} but Padding doesn't work sometimes)
        /// </summary>
        public class TabControlWithoutHeader : TabControl
        {
            /// <summary>
            /// The Win32 tab-control message that asks for the display rectangle to be adjusted.
            /// </summary>
            private const int TCM_ADJUSTRECT = 0x1328;

            public TabControlWithoutHeader()
            {
                // Multiline is set only outside the designer.
                if (!DesignMode)
                    Multiline = true;
            }

            protected override void OnKeyDown(KeyEventArgs ke)
            {
                // Ctrl+Tab, Ctrl+PageDown and Ctrl+PageUp are swallowed, so the keyboard cannot
                // switch pages and only tree selection changes them.
                if(!(ke.Control && (ke.KeyCode == Keys.Tab || ke.KeyCode == Keys.Next || ke.KeyCode == Keys.Prior)))
                    base.OnKeyDown(ke);
            }

            protected override void WndProc(ref Message m)
            {
                // At run time this message is answered with 1 and never reaches the native
                // control, which the class summary ties to hiding the header; in the designer it
                // gets default handling.
                if (m.Msg == TCM_ADJUSTRECT && !DesignMode)
                    m.Result = (IntPtr)1;
                else
                    base.WndProc(ref m);
            }
        }
    }
}
