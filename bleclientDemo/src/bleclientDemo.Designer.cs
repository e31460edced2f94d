namespace nsoftware.Demos
{
    partial class bleclientDemo
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(bleclientDemo));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("[Server]");
            this.lblInstructions = new System.Windows.Forms.Label();
            this.tabCtrlMain = new System.Windows.Forms.TabControl();
            this.tabScanConnect = new System.Windows.Forms.TabPage();
            this.gbConnectCtrls = new System.Windows.Forms.GroupBox();
            this.btnDisconnect = new System.Windows.Forms.Button();
            this.lblCurrentlyConnectedTo = new System.Windows.Forms.Label();
            this.tbConnectedServerId = new System.Windows.Forms.TextBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.tbSelectedServerId = new System.Windows.Forms.TextBox();
            this.lblSelectedServerId = new System.Windows.Forms.Label();
            this.gbScanCtrls = new System.Windows.Forms.GroupBox();
            this.lbScanFilter = new System.Windows.Forms.ListBox();
            this.btnChooseScanUuids = new System.Windows.Forms.Button();
            this.lblScanFilter = new System.Windows.Forms.Label();
            this.cbActiveScanning = new System.Windows.Forms.CheckBox();
            this.btnScan = new System.Windows.Forms.Button();
            this.lvwDevices = new System.Windows.Forms.ListView();
            this.colServerId = new System.Windows.Forms.ColumnHeader();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colRssi = new System.Windows.Forms.ColumnHeader();
            this.colTxPower = new System.Windows.Forms.ColumnHeader();
            this.colConnectable = new System.Windows.Forms.ColumnHeader();
            this.colServiceUuids = new System.Windows.Forms.ColumnHeader();
            this.colServicesWithData = new System.Windows.Forms.ColumnHeader();
            this.colManufacturerCompanyId = new System.Windows.Forms.ColumnHeader();
            this.colManufacturerData = new System.Windows.Forms.ColumnHeader();
            this.colSolicitedServiceUuids = new System.Windows.Forms.ColumnHeader();
            this.tabBrowse = new System.Windows.Forms.TabPage();
            this.splitBrowse = new System.Windows.Forms.SplitContainer();
            this.splitData = new System.Windows.Forms.SplitContainer();
            this.lblGattObjectsTree = new System.Windows.Forms.Label();
            this.treeGattObjects = new System.Windows.Forms.TreeView();
            this.tabCtrlGattData = new bleclientDemo.TabControlWithoutHeader();
            this.tabGattServer = new System.Windows.Forms.TabPage();
            this.gbSrvDiscoverEverything = new System.Windows.Forms.GroupBox();
            this.lblSrvDiscoverAll = new System.Windows.Forms.Label();
            this.btnSrvDiscoverEverything = new System.Windows.Forms.Button();
            this.gbSrvDiscovery = new System.Windows.Forms.GroupBox();
            this.btnSrvChooseServiceUuids = new System.Windows.Forms.Button();
            this.btnSrvDiscoverServices = new System.Windows.Forms.Button();
            this.lbSrvServiceUuids = new System.Windows.Forms.ListBox();
            this.lblSrvServiceUuids = new System.Windows.Forms.Label();
            this.lblSrvDiscovery = new System.Windows.Forms.Label();
            this.lblServerId = new System.Windows.Forms.Label();
            this.tbServerId = new System.Windows.Forms.TextBox();
            this.tbServerName = new System.Windows.Forms.TextBox();
            this.lblServerName = new System.Windows.Forms.Label();
            this.tabGattService = new System.Windows.Forms.TabPage();
            this.tabCtrlSvcDiscovery = new System.Windows.Forms.TabControl();
            this.tabSvcDiscoverCharacteristics = new System.Windows.Forms.TabPage();
            this.btnSvcChooseCharacteristics = new System.Windows.Forms.Button();
            this.btnSvcDiscoverCharacteristics = new System.Windows.Forms.Button();
            this.lbSvcCharacteristicUuids = new System.Windows.Forms.ListBox();
            this.lblSvcCharacteristicUuids = new System.Windows.Forms.Label();
            this.lblSrvDiscoverCharacteristics = new System.Windows.Forms.Label();
            this.tabSvcDiscoverInclServices = new System.Windows.Forms.TabPage();
            this.btnSvcChooseInclServices = new System.Windows.Forms.Button();
            this.btnSvcDiscoverInclServices = new System.Windows.Forms.Button();
            this.lbSvcInclServiceUuids = new System.Windows.Forms.ListBox();
            this.lblSvcInclServiceUuids = new System.Windows.Forms.Label();
            this.lblSvcDiscoverInclServices = new System.Windows.Forms.Label();
            this.lblServiceColorsNote = new System.Windows.Forms.Label();
            this.tbServiceId = new System.Windows.Forms.TextBox();
            this.lblServiceId = new System.Windows.Forms.Label();
            this.lblServiceUuid = new System.Windows.Forms.Label();
            this.tbServiceUuid = new System.Windows.Forms.TextBox();
            this.tbServiceName = new System.Windows.Forms.TextBox();
            this.lblServiceName = new System.Windows.Forms.Label();
            this.tabGattCharacteristic = new System.Windows.Forms.TabPage();
            this.tbCharacteristicUserDescription = new System.Windows.Forms.TextBox();
            this.btnUpdateCharacteristicUserDescription = new System.Windows.Forms.Button();
            this.gbCharacteristicValue = new System.Windows.Forms.GroupBox();
            this.btnCharaPostValue = new System.Windows.Forms.Button();
            this.btnToggleSubscribe = new System.Windows.Forms.Button();
            this.btnCharaWriteValue = new System.Windows.Forms.Button();
            this.btnCharaReadValue = new System.Windows.Forms.Button();
            this.tbCharacteristicValue = new System.Windows.Forms.TextBox();
            this.gbCharaDisplayValueAs = new System.Windows.Forms.GroupBox();
            this.rbCharaCustom = new System.Windows.Forms.RadioButton();
            this.rbCharaUTF16 = new System.Windows.Forms.RadioButton();
            this.rbCharaUTF8 = new System.Windows.Forms.RadioButton();
            this.cboCharaNumberType = new System.Windows.Forms.ComboBox();
            this.rbCharaNumber = new System.Windows.Forms.RadioButton();
            this.rbCharaBoolean = new System.Windows.Forms.RadioButton();
            this.btnCustomizeCharaFormat = new System.Windows.Forms.Button();
            this.rbCharaHexBytes = new System.Windows.Forms.RadioButton();
            this.lblCharacteristicValue = new System.Windows.Forms.Label();
            this.lblCharacteristicValueFormatExponent = new System.Windows.Forms.Label();
            this.lblCharacteristicValueFormatUnit = new System.Windows.Forms.Label();
            this.tbCharacteristicValueFormatExponent = new System.Windows.Forms.TextBox();
            this.tbCharacteristicValueFormatUnit = new System.Windows.Forms.TextBox();
            this.tbCharacteristicValueFormatType = new System.Windows.Forms.TextBox();
            this.lblCharacteristicValueFormats = new System.Windows.Forms.Label();
            this.numCharacteristicValueFormatIdx = new System.Windows.Forms.NumericUpDown();
            this.tbCharacteristicFlags = new System.Windows.Forms.TextBox();
            this.lblCharacteristicFlags = new System.Windows.Forms.Label();
            this.gbCharaDiscoverDescriptors = new System.Windows.Forms.GroupBox();
            this.lblCharaDiscoverDescriptors = new System.Windows.Forms.Label();
            this.btnCharaDiscoverDescriptors = new System.Windows.Forms.Button();
            this.lblCharacteristicUserDescription = new System.Windows.Forms.Label();
            this.tbCharacteristicId = new System.Windows.Forms.TextBox();
            this.lblCharacteristicId = new System.Windows.Forms.Label();
            this.lblCharacteristicUuid = new System.Windows.Forms.Label();
            this.tbCharacteristicUuid = new System.Windows.Forms.TextBox();
            this.tbCharacteristicName = new System.Windows.Forms.TextBox();
            this.lblCharacteristicName = new System.Windows.Forms.Label();
            this.tabGattDescriptor = new System.Windows.Forms.TabPage();
            this.gbDescriptorValue = new System.Windows.Forms.GroupBox();
            this.btnDescWriteValue = new System.Windows.Forms.Button();
            this.btnDescReadValue = new System.Windows.Forms.Button();
            this.tbDescriptorValue = new System.Windows.Forms.TextBox();
            this.gbDescDisplayValueAs = new System.Windows.Forms.GroupBox();
            this.rbDescCustom = new System.Windows.Forms.RadioButton();
            this.btnCustomizeDescFormat = new System.Windows.Forms.Button();
            this.rbDescUTF16 = new System.Windows.Forms.RadioButton();
            this.rbDescUTF8 = new System.Windows.Forms.RadioButton();
            this.cboDescNumberType = new System.Windows.Forms.ComboBox();
            this.rbDescNumber = new System.Windows.Forms.RadioButton();
            this.rbDescBoolean = new System.Windows.Forms.RadioButton();
            this.rbDescHexBytes = new System.Windows.Forms.RadioButton();
            this.lblDescriptorValue = new System.Windows.Forms.Label();
            this.tbDescriptorId = new System.Windows.Forms.TextBox();
            this.lblDescriptorId = new System.Windows.Forms.Label();
            this.lblDescriptorUuid = new System.Windows.Forms.Label();
            this.tbDescriptorUuid = new System.Windows.Forms.TextBox();
            this.tbDescriptorName = new System.Windows.Forms.TextBox();
            this.lblDescriptorName = new System.Windows.Forms.Label();
            this.lblBrowseOverlay = new System.Windows.Forms.Label();
            this.tabSubscribed = new System.Windows.Forms.TabPage();
            this.splitSubscribed = new System.Windows.Forms.SplitContainer();
            this.flowSubscribedCharacteristics = new System.Windows.Forms.FlowLayoutPanel();
            this.lblSubscribedOverlay = new System.Windows.Forms.Label();
            this.tabLog = new System.Windows.Forms.TabPage();
            this.btnPrintGattObjTree = new System.Windows.Forms.Button();
            this.tbLog = new System.Windows.Forms.TextBox();
            this.btnClearLog = new System.Windows.Forms.Button();
            this.cbLogAdvertisements = new System.Windows.Forms.CheckBox();
            this.cbbLogLevel = new System.Windows.Forms.ComboBox();
            this.lblLogLevel = new System.Windows.Forms.Label();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.bleclient1 = new nsoftware.IPWorksBLE.Bleclient(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemCopyValue = new System.Windows.Forms.ToolStripMenuItem();
            this.tabCtrlMain.SuspendLayout();
            this.tabScanConnect.SuspendLayout();
            this.gbConnectCtrls.SuspendLayout();
            this.gbScanCtrls.SuspendLayout();
            this.tabBrowse.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitBrowse)).BeginInit();
            this.splitBrowse.Panel1.SuspendLayout();
            this.splitBrowse.Panel2.SuspendLayout();
            this.splitBrowse.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitData)).BeginInit();
            this.splitData.Panel1.SuspendLayout();
            this.splitData.Panel2.SuspendLayout();
            this.splitData.SuspendLayout();
            this.tabCtrlGattData.SuspendLayout();
            this.tabGattServer.SuspendLayout();
            this.gbSrvDiscoverEverything.SuspendLayout();
            this.gbSrvDiscovery.SuspendLayout();
            this.tabGattService.SuspendLayout();
            this.tabCtrlSvcDiscovery.SuspendLayout();
            this.tabSvcDiscoverCharacteristics.SuspendLayout();
            this.tabSvcDiscoverInclServices.SuspendLayout();
            this.tabGattCharacteristic.SuspendLayout();
            this.gbCharacteristicValue.SuspendLayout();
            this.gbCharaDisplayValueAs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCharacteristicValueFormatIdx)).BeginInit();
            this.gbCharaDiscoverDescriptors.SuspendLayout();
            this.tabGattDescriptor.SuspendLayout();
            this.gbDescriptorValue.SuspendLayout();
            this.gbDescDisplayValueAs.SuspendLayout();
            this.tabSubscribed.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitSubscribed)).BeginInit();
            this.splitSubscribed.Panel1.SuspendLayout();
            this.splitSubscribed.Panel2.SuspendLayout();
            this.splitSubscribed.SuspendLayout();
            this.tabLog.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInstructions
            // 
            this.lblInstructions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInstructions.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblInstructions.Location = new System.Drawing.Point(12, 9);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(1010, 32);
            this.lblInstructions.TabIndex = 0;
            this.lblInstructions.Text = resources.GetString("lblInstructions.Text");
            // 
            // tabCtrlMain
            // 
            this.tabCtrlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabCtrlMain.Controls.Add(this.tabScanConnect);
            this.tabCtrlMain.Controls.Add(this.tabBrowse);
            this.tabCtrlMain.Controls.Add(this.tabSubscribed);
            this.tabCtrlMain.Controls.Add(this.tabLog);
            this.tabCtrlMain.Location = new System.Drawing.Point(12, 44);
            this.tabCtrlMain.Name = "tabCtrlMain";
            this.tabCtrlMain.SelectedIndex = 0;
            this.tabCtrlMain.ShowToolTips = true;
            this.tabCtrlMain.Size = new System.Drawing.Size(1010, 480);
            this.tabCtrlMain.TabIndex = 1;
            // 
            // tabScanConnect
            // 
            this.tabScanConnect.Controls.Add(this.gbConnectCtrls);
            this.tabScanConnect.Controls.Add(this.gbScanCtrls);
            this.tabScanConnect.Controls.Add(this.lvwDevices);
            this.tabScanConnect.Location = new System.Drawing.Point(4, 22);
            this.tabScanConnect.Name = "tabScanConnect";
            this.tabScanConnect.Padding = new System.Windows.Forms.Padding(3);
            this.tabScanConnect.Size = new System.Drawing.Size(1002, 454);
            this.tabScanConnect.TabIndex = 0;
            this.tabScanConnect.Text = "Scan and Connect";
            this.tabScanConnect.ToolTipText = "The \"Scan and Connect\" tab allows you to scan for devices, view advertisement data, and manage what device you're connected to.";
            this.tabScanConnect.UseVisualStyleBackColor = true;
            // 
            // gbConnectCtrls
            // 
            this.gbConnectCtrls.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.gbConnectCtrls.Controls.Add(this.btnDisconnect);
            this.gbConnectCtrls.Controls.Add(this.lblCurrentlyConnectedTo);
            this.gbConnectCtrls.Controls.Add(this.tbConnectedServerId);
            this.gbConnectCtrls.Controls.Add(this.btnConnect);
            this.gbConnectCtrls.Controls.Add(this.tbSelectedServerId);
            this.gbConnectCtrls.Controls.Add(this.lblSelectedServerId);
            this.gbConnectCtrls.Location = new System.Drawing.Point(685, 6);
            this.gbConnectCtrls.Name = "gbConnectCtrls";
            this.gbConnectCtrls.Size = new System.Drawing.Size(311, 91);
            this.gbConnectCtrls.TabIndex = 1;
            this.gbConnectCtrls.TabStop = false;
            this.gbConnectCtrls.Text = "Connection";
            // 
            // btnDisconnect
            // 
            this.btnDisconnect.Enabled = false;
            this.btnDisconnect.Location = new System.Drawing.Point(231, 41);
            this.btnDisconnect.Name = "btnDisconnect";
            this.btnDisconnect.Size = new System.Drawing.Size(74, 23);
            this.btnDisconnect.TabIndex = 5;
            this.btnDisconnect.Text = "&Disconnect";
            this.btnDisconnect.UseVisualStyleBackColor = true;
            this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);
            // 
            // lblCurrentlyConnectedTo
            // 
            this.lblCurrentlyConnectedTo.AutoSize = true;
            this.lblCurrentlyConnectedTo.Location = new System.Drawing.Point(6, 46);
            this.lblCurrentlyConnectedTo.Name = "lblCurrentlyConnectedTo";
            this.lblCurrentlyConnectedTo.Size = new System.Drawing.Size(122, 13);
            this.lblCurrentlyConnectedTo.TabIndex = 3;
            this.lblCurrentlyConnectedTo.Text = "Currently Connected To:";
            // 
            // tbConnectedServerId
            // 
            this.tbConnectedServerId.Location = new System.Drawing.Point(6, 65);
            this.tbConnectedServerId.Name = "tbConnectedServerId";
            this.tbConnectedServerId.ReadOnly = true;
            this.tbConnectedServerId.Size = new System.Drawing.Size(299, 20);
            this.tbConnectedServerId.TabIndex = 4;
            this.tbConnectedServerId.Text = "[Not Connected]";
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(231, 11);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(74, 23);
            this.btnConnect.TabIndex = 2;
            this.btnConnect.Text = "&Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // tbSelectedServerId
            // 
            this.tbSelectedServerId.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tbSelectedServerId.Location = new System.Drawing.Point(67, 13);
            this.tbSelectedServerId.Name = "tbSelectedServerId";
            this.tbSelectedServerId.Size = new System.Drawing.Size(158, 20);
            this.tbSelectedServerId.TabIndex = 1;
            // 
            // lblSelectedServerId
            // 
            this.lblSelectedServerId.AutoSize = true;
            this.lblSelectedServerId.Location = new System.Drawing.Point(6, 16);
            this.lblSelectedServerId.Name = "lblSelectedServerId";
            this.lblSelectedServerId.Size = new System.Drawing.Size(55, 13);
            this.lblSelectedServerId.TabIndex = 0;
            this.lblSelectedServerId.Text = "Server &ID:";
            // 
            // gbScanCtrls
            // 
            this.gbScanCtrls.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbScanCtrls.Controls.Add(this.lbScanFilter);
            this.gbScanCtrls.Controls.Add(this.btnChooseScanUuids);
            this.gbScanCtrls.Controls.Add(this.lblScanFilter);
            this.gbScanCtrls.Controls.Add(this.cbActiveScanning);
            this.gbScanCtrls.Controls.Add(this.btnScan);
            this.gbScanCtrls.Location = new System.Drawing.Point(6, 6);
            this.gbScanCtrls.Name = "gbScanCtrls";
            this.gbScanCtrls.Size = new System.Drawing.Size(673, 91);
            this.gbScanCtrls.TabIndex = 0;
            this.gbScanCtrls.TabStop = false;
            this.gbScanCtrls.Text = "Scanning";
            // 
            // lbScanFilter
            // 
            this.lbScanFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbScanFilter.FormattingEnabled = true;
            this.lbScanFilter.Location = new System.Drawing.Point(99, 32);
            this.lbScanFilter.Name = "lbScanFilter";
            this.lbScanFilter.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbScanFilter.Size = new System.Drawing.Size(568, 56);
            this.lbScanFilter.TabIndex = 3;
            this.ToolTip1.SetToolTip(this.lbScanFilter, "If not empty when scanning begins, BLEClient will filter out any devices which are not advertising one or more of these services.");
            this.lbScanFilter.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lbUuids_KeyUp);
            // 
            // btnChooseScanUuids
            // 
            this.btnChooseScanUuids.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChooseScanUuids.Location = new System.Drawing.Point(570, 8);
            this.btnChooseScanUuids.Name = "btnChooseScanUuids";
            this.btnChooseScanUuids.Size = new System.Drawing.Size(97, 23);
            this.btnChooseScanUuids.TabIndex = 4;
            this.btnChooseScanUuids.Text = "C&hoose UUIDs";
            this.btnChooseScanUuids.UseVisualStyleBackColor = true;
            this.btnChooseScanUuids.Click += new System.EventHandler(this.btnChooseScanUuids_Click);
            // 
            // lblScanFilter
            // 
            this.lblScanFilter.AutoSize = true;
            this.lblScanFilter.Location = new System.Drawing.Point(99, 15);
            this.lblScanFilter.Name = "lblScanFilter";
            this.lblScanFilter.Size = new System.Drawing.Size(203, 13);
            this.lblScanFilter.TabIndex = 2;
            this.lblScanFilter.Text = "Service UUIDs to &filter advertisements by:\r\n";
            // 
            // cbActiveScanning
            // 
            this.cbActiveScanning.Checked = true;
            this.cbActiveScanning.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbActiveScanning.Location = new System.Drawing.Point(7, 49);
            this.cbActiveScanning.Name = "cbActiveScanning";
            this.cbActiveScanning.Size = new System.Drawing.Size(86, 38);
            this.cbActiveScanning.TabIndex = 1;
            this.cbActiveScanning.Text = "Use &Active Scanning";
            this.ToolTip1.SetToolTip(this.cbActiveScanning, "Active scanning will cause BLEClient to request a\r\nscan response for every advertisement received.\r\nThis uses more battery life.");
            this.cbActiveScanning.UseVisualStyleBackColor = true;
            // 
            // btnScan
            // 
            this.btnScan.Location = new System.Drawing.Point(6, 19);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new System.Drawing.Size(87, 23);
            this.btnScan.TabIndex = 0;
            this.btnScan.Text = "&Start Scanning";
            this.btnScan.UseVisualStyleBackColor = true;
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // lvwDevices
            // 
            this.lvwDevices.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwDevices.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colServerId,
            this.colName,
            this.colRssi,
            this.colTxPower,
            this.colConnectable,
            this.colServiceUuids,
            this.colServicesWithData,
            this.colManufacturerCompanyId,
            this.colManufacturerData,
            this.colSolicitedServiceUuids});
            this.lvwDevices.FullRowSelect = true;
            this.lvwDevices.GridLines = true;
            this.lvwDevices.Location = new System.Drawing.Point(3, 103);
            this.lvwDevices.MultiSelect = false;
            this.lvwDevices.Name = "lvwDevices";
            this.lvwDevices.ShowItemToolTips = true;
            this.lvwDevices.Size = new System.Drawing.Size(996, 348);
            this.lvwDevices.TabIndex = 2;
            this.lvwDevices.UseCompatibleStateImageBehavior = false;
            this.lvwDevices.View = System.Windows.Forms.View.Details;
            this.lvwDevices.SelectedIndexChanged += new System.EventHandler(this.lvwDevices_SelectedIndexChanged);
            this.lvwDevices.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvwDevices_MouseUp);
            // 
            // colServerId
            // 
            this.colServerId.Text = "Server ID";
            this.colServerId.Width = 90;
            // 
            // colName
            // 
            this.colName.Text = "Local Name";
            this.colName.Width = 120;
            // 
            // colRssi
            // 
            this.colRssi.Text = "RSSI";
            this.colRssi.Width = 40;
            // 
            // colTxPower
            // 
            this.colTxPower.Text = "TxPwr";
            this.colTxPower.Width = 45;
            // 
            // colConnectable
            // 
            this.colConnectable.Text = "Connectable";
            this.colConnectable.Width = 72;
            // 
            // colServiceUuids
            // 
            this.colServiceUuids.Text = "Service UUIDs";
            this.colServiceUuids.Width = 300;
            // 
            // colServicesWithData
            // 
            this.colServicesWithData.Text = "Services With Data";
            this.colServicesWithData.Width = 105;
            // 
            // colManufacturerCompanyId
            // 
            this.colManufacturerCompanyId.Text = "Mfr ID";
            // 
            // colManufacturerData
            // 
            this.colManufacturerData.Text = "Manufacturer Data";
            this.colManufacturerData.Width = 300;
            // 
            // colSolicitedServiceUuids
            // 
            this.colSolicitedServiceUuids.Text = "Solicited Service UUIDs";
            this.colSolicitedServiceUuids.Width = 130;
            // 
            // tabBrowse
            // 
            this.tabBrowse.Controls.Add(this.splitBrowse);
            this.tabBrowse.Location = new System.Drawing.Point(4, 22);
            this.tabBrowse.Name = "tabBrowse";
            this.tabBrowse.Padding = new System.Windows.Forms.Padding(3);
            this.tabBrowse.Size = new System.Drawing.Size(1002, 454);
            this.tabBrowse.TabIndex = 1;
            this.tabBrowse.Text = "Browse Data";
            this.tabBrowse.ToolTipText = "The \"Browse Data\" tab allows you to discover and browse the currently connected device's services, characteristics, and descriptors.";
            this.tabBrowse.UseVisualStyleBackColor = true;
            // 
            // splitBrowse
            // 
            this.splitBrowse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitBrowse.IsSplitterFixed = true;
            this.splitBrowse.Location = new System.Drawing.Point(3, 3);
            this.splitBrowse.Name = "splitBrowse";
            this.splitBrowse.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitBrowse.Panel1
            // 
            this.splitBrowse.Panel1.Controls.Add(this.splitData);
            // 
            // splitBrowse.Panel2
            // 
            this.splitBrowse.Panel2.Controls.Add(this.lblBrowseOverlay);
            this.splitBrowse.Panel2Collapsed = true;
            this.splitBrowse.Size = new System.Drawing.Size(996, 448);
            this.splitBrowse.SplitterDistance = 419;
            this.splitBrowse.TabIndex = 0;
            this.splitBrowse.TabStop = false;
            // 
            // splitData
            // 
            this.splitData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitData.Location = new System.Drawing.Point(0, 0);
            this.splitData.Name = "splitData";
            // 
            // splitData.Panel1
            // 
            this.splitData.Panel1.Controls.Add(this.lblGattObjectsTree);
            this.splitData.Panel1.Controls.Add(this.treeGattObjects);
            // 
            // splitData.Panel2
            // 
            this.splitData.Panel2.Controls.Add(this.tabCtrlGattData);
            this.splitData.Panel2MinSize = 650;
            this.splitData.Size = new System.Drawing.Size(996, 448);
            this.splitData.SplitterDistance = 332;
            this.splitData.TabIndex = 0;
            // 
            // lblGattObjectsTree
            // 
            this.lblGattObjectsTree.AutoSize = true;
            this.lblGattObjectsTree.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblGattObjectsTree.Location = new System.Drawing.Point(0, 0);
            this.lblGattObjectsTree.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.lblGattObjectsTree.Name = "lblGattObjectsTree";
            this.lblGattObjectsTree.Size = new System.Drawing.Size(160, 13);
            this.lblGattObjectsTree.TabIndex = 0;
            this.lblGattObjectsTree.Text = "Discovered &GATT Objects Tree:";
            // 
            // treeGattObjects
            // 
            this.treeGattObjects.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.treeGattObjects.HideSelection = false;
            this.treeGattObjects.Location = new System.Drawing.Point(0, 19);
            this.treeGattObjects.Name = "treeGattObjects";
            treeNode1.Name = "nodeServer";
            treeNode1.Text = "[Server]";
            this.treeGattObjects.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.treeGattObjects.ShowPlusMinus = false;
            this.treeGattObjects.Size = new System.Drawing.Size(332, 429);
            this.treeGattObjects.TabIndex = 1;
            this.treeGattObjects.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeGattObjects_BeforeCollapse);
            this.treeGattObjects.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeGattObjects_AfterSelect);
            // 
            // tabCtrlGattData
            // 
            this.tabCtrlGattData.Controls.Add(this.tabGattServer);
            this.tabCtrlGattData.Controls.Add(this.tabGattService);
            this.tabCtrlGattData.Controls.Add(this.tabGattCharacteristic);
            this.tabCtrlGattData.Controls.Add(this.tabGattDescriptor);
            this.tabCtrlGattData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCtrlGattData.Location = new System.Drawing.Point(0, 0);
            this.tabCtrlGattData.Multiline = true;
            this.tabCtrlGattData.Name = "tabCtrlGattData";
            this.tabCtrlGattData.SelectedIndex = 0;
            this.tabCtrlGattData.Size = new System.Drawing.Size(660, 448);
            this.tabCtrlGattData.TabIndex = 0;
            this.tabCtrlGattData.TabStop = false;
            // 
            // tabGattServer
            // 
            this.tabGattServer.Controls.Add(this.gbSrvDiscoverEverything);
            this.tabGattServer.Controls.Add(this.gbSrvDiscovery);
            this.tabGattServer.Controls.Add(this.lblServerId);
            this.tabGattServer.Controls.Add(this.tbServerId);
            this.tabGattServer.Controls.Add(this.tbServerName);
            this.tabGattServer.Controls.Add(this.lblServerName);
            this.tabGattServer.Location = new System.Drawing.Point(4, 22);
            this.tabGattServer.Name = "tabGattServer";
            this.tabGattServer.Padding = new System.Windows.Forms.Padding(3);
            this.tabGattServer.Size = new System.Drawing.Size(652, 422);
            this.tabGattServer.TabIndex = 0;
            this.tabGattServer.Text = "[Server Controls]";
            this.tabGattServer.UseVisualStyleBackColor = true;
            // 
            // gbSrvDiscoverEverything
            // 
            this.gbSrvDiscoverEverything.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSrvDiscoverEverything.Controls.Add(this.lblSrvDiscoverAll);
            this.gbSrvDiscoverEverything.Controls.Add(this.btnSrvDiscoverEverything);
            this.gbSrvDiscoverEverything.Location = new System.Drawing.Point(6, 376);
            this.gbSrvDiscoverEverything.Name = "gbSrvDiscoverEverything";
            this.gbSrvDiscoverEverything.Size = new System.Drawing.Size(640, 40);
            this.gbSrvDiscoverEverything.TabIndex = 5;
            this.gbSrvDiscoverEverything.TabStop = false;
            this.gbSrvDiscoverEverything.Text = "Discover Everything";
            // 
            // lblSrvDiscoverAll
            // 
            this.lblSrvDiscoverAll.AutoSize = true;
            this.lblSrvDiscoverAll.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblSrvDiscoverAll.Location = new System.Drawing.Point(6, 16);
            this.lblSrvDiscoverAll.Name = "lblSrvDiscoverAll";
            this.lblSrvDiscoverAll.Size = new System.Drawing.Size(421, 13);
            this.lblSrvDiscoverAll.TabIndex = 0;
            this.lblSrvDiscoverAll.Text = "If you wish to discover everything on the server at once, you can. (It might take a while.)";
            // 
            // btnSrvDiscoverEverything
            // 
            this.btnSrvDiscoverEverything.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSrvDiscoverEverything.Location = new System.Drawing.Point(511, 11);
            this.btnSrvDiscoverEverything.Name = "btnSrvDiscoverEverything";
            this.btnSrvDiscoverEverything.Size = new System.Drawing.Size(123, 23);
            this.btnSrvDiscoverEverything.TabIndex = 1;
            this.btnSrvDiscoverEverything.Text = "Discover &Everything";
            this.btnSrvDiscoverEverything.UseVisualStyleBackColor = true;
            this.btnSrvDiscoverEverything.Click += new System.EventHandler(this.btnSrvDiscoverEverything_Click);
            // 
            // gbSrvDiscovery
            // 
            this.gbSrvDiscovery.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSrvDiscovery.Controls.Add(this.btnSrvChooseServiceUuids);
            this.gbSrvDiscovery.Controls.Add(this.btnSrvDiscoverServices);
            this.gbSrvDiscovery.Controls.Add(this.lbSrvServiceUuids);
            this.gbSrvDiscovery.Controls.Add(this.lblSrvServiceUuids);
            this.gbSrvDiscovery.Controls.Add(this.lblSrvDiscovery);
            this.gbSrvDiscovery.Location = new System.Drawing.Point(6, 59);
            this.gbSrvDiscovery.Name = "gbSrvDiscovery";
            this.gbSrvDiscovery.Size = new System.Drawing.Size(640, 311);
            this.gbSrvDiscovery.TabIndex = 4;
            this.gbSrvDiscovery.TabStop = false;
            this.gbSrvDiscovery.Text = "Root Service Discovery";
            // 
            // btnSrvChooseServiceUuids
            // 
            this.btnSrvChooseServiceUuids.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSrvChooseServiceUuids.Location = new System.Drawing.Point(6, 282);
            this.btnSrvChooseServiceUuids.Name = "btnSrvChooseServiceUuids";
            this.btnSrvChooseServiceUuids.Size = new System.Drawing.Size(113, 23);
            this.btnSrvChooseServiceUuids.TabIndex = 3;
            this.btnSrvChooseServiceUuids.Text = "&Choose Services";
            this.btnSrvChooseServiceUuids.UseVisualStyleBackColor = true;
            this.btnSrvChooseServiceUuids.Click += new System.EventHandler(this.btnSrvChooseServiceUuids_Click);
            // 
            // btnSrvDiscoverServices
            // 
            this.btnSrvDiscoverServices.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSrvDiscoverServices.Location = new System.Drawing.Point(498, 282);
            this.btnSrvDiscoverServices.Name = "btnSrvDiscoverServices";
            this.btnSrvDiscoverServices.Size = new System.Drawing.Size(136, 23);
            this.btnSrvDiscoverServices.TabIndex = 4;
            this.btnSrvDiscoverServices.Text = "&Discover Root Services";
            this.btnSrvDiscoverServices.UseVisualStyleBackColor = true;
            this.btnSrvDiscoverServices.Click += new System.EventHandler(this.btnSrvDiscoverServices_Click);
            // 
            // lbSrvServiceUuids
            // 
            this.lbSrvServiceUuids.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbSrvServiceUuids.FormattingEnabled = true;
            this.lbSrvServiceUuids.Location = new System.Drawing.Point(6, 71);
            this.lbSrvServiceUuids.Name = "lbSrvServiceUuids";
            this.lbSrvServiceUuids.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbSrvServiceUuids.Size = new System.Drawing.Size(628, 199);
            this.lbSrvServiceUuids.TabIndex = 2;
            this.lbSrvServiceUuids.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lbUuids_KeyUp);
            // 
            // lblSrvServiceUuids
            // 
            this.lblSrvServiceUuids.AutoSize = true;
            this.lblSrvServiceUuids.Location = new System.Drawing.Point(6, 55);
            this.lblSrvServiceUuids.Name = "lblSrvServiceUuids";
            this.lblSrvServiceUuids.Size = new System.Drawing.Size(147, 13);
            this.lblSrvServiceUuids.TabIndex = 1;
            this.lblSrvServiceUuids.Text = "Root Service Discovery &Filter:";
            // 
            // lblSrvDiscovery
            // 
            this.lblSrvDiscovery.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSrvDiscovery.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblSrvDiscovery.Location = new System.Drawing.Point(6, 16);
            this.lblSrvDiscovery.Name = "lblSrvDiscovery";
            this.lblSrvDiscovery.Size = new System.Drawing.Size(628, 31);
            this.lblSrvDiscovery.TabIndex = 0;
            this.lblSrvDiscovery.Text = resources.GetString("lblSrvDiscovery.Text");
            // 
            // lblServerId
            // 
            this.lblServerId.AutoSize = true;
            this.lblServerId.Location = new System.Drawing.Point(6, 36);
            this.lblServerId.Name = "lblServerId";
            this.lblServerId.Size = new System.Drawing.Size(55, 13);
            this.lblServerId.TabIndex = 2;
            this.lblServerId.Text = "Server ID:";
            // 
            // tbServerId
            // 
            this.tbServerId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbServerId.Location = new System.Drawing.Point(67, 33);
            this.tbServerId.Name = "tbServerId";
            this.tbServerId.ReadOnly = true;
            this.tbServerId.Size = new System.Drawing.Size(579, 20);
            this.tbServerId.TabIndex = 3;
            // 
            // tbServerName
            // 
            this.tbServerName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbServerName.Location = new System.Drawing.Point(87, 6);
            this.tbServerName.Name = "tbServerName";
            this.tbServerName.ReadOnly = true;
            this.tbServerName.Size = new System.Drawing.Size(559, 20);
            this.tbServerName.TabIndex = 1;
            // 
            // lblServerName
            // 
            this.lblServerName.AutoSize = true;
            this.lblServerName.Location = new System.Drawing.Point(6, 9);
            this.lblServerName.Name = "lblServerName";
            this.lblServerName.Size = new System.Drawing.Size(75, 13);
            this.lblServerName.TabIndex = 0;
            this.lblServerName.Text = "Server Name: ";
            // 
            // tabGattService
            // 
            this.tabGattService.Controls.Add(this.tabCtrlSvcDiscovery);
            this.tabGattService.Controls.Add(this.lblServiceColorsNote);
            this.tabGattService.Controls.Add(this.tbServiceId);
            this.tabGattService.Controls.Add(this.lblServiceId);
            this.tabGattService.Controls.Add(this.lblServiceUuid);
            this.tabGattService.Controls.Add(this.tbServiceUuid);
            this.tabGattService.Controls.Add(this.tbServiceName);
            this.tabGattService.Controls.Add(this.lblServiceName);
            this.tabGattService.Location = new System.Drawing.Point(4, 22);
            this.tabGattService.Name = "tabGattService";
            this.tabGattService.Padding = new System.Windows.Forms.Padding(3);
            this.tabGattService.Size = new System.Drawing.Size(652, 422);
            this.tabGattService.TabIndex = 1;
            this.tabGattService.Text = "[Service Controls]";
            this.tabGattService.UseVisualStyleBackColor = true;
            // 
            // tabCtrlSvcDiscovery
            // 
            this.tabCtrlSvcDiscovery.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabCtrlSvcDiscovery.Controls.Add(this.tabSvcDiscoverCharacteristics);
            this.tabCtrlSvcDiscovery.Controls.Add(this.tabSvcDiscoverInclServices);
            this.tabCtrlSvcDiscovery.Location = new System.Drawing.Point(6, 97);
            this.tabCtrlSvcDiscovery.Name = "tabCtrlSvcDiscovery";
            this.tabCtrlSvcDiscovery.SelectedIndex = 0;
            this.tabCtrlSvcDiscovery.Size = new System.Drawing.Size(640, 319);
            this.tabCtrlSvcDiscovery.TabIndex = 7;
            // 
            // tabSvcDiscoverCharacteristics
            // 
            this.tabSvcDiscoverCharacteristics.Controls.Add(this.btnSvcChooseCharacteristics);
            this.tabSvcDiscoverCharacteristics.Controls.Add(this.btnSvcDiscoverCharacteristics);
            this.tabSvcDiscoverCharacteristics.Controls.Add(this.lbSvcCharacteristicUuids);
            this.tabSvcDiscoverCharacteristics.Controls.Add(this.lblSvcCharacteristicUuids);
            this.tabSvcDiscoverCharacteristics.Controls.Add(this.lblSrvDiscoverCharacteristics);
            this.tabSvcDiscoverCharacteristics.Location = new System.Drawing.Point(4, 22);
            this.tabSvcDiscoverCharacteristics.Name = "tabSvcDiscoverCharacteristics";
            this.tabSvcDiscoverCharacteristics.Padding = new System.Windows.Forms.Padding(3);
            this.tabSvcDiscoverCharacteristics.Size = new System.Drawing.Size(632, 293);
            this.tabSvcDiscoverCharacteristics.TabIndex = 0;
            this.tabSvcDiscoverCharacteristics.Text = "Discover Characteristics";
            this.tabSvcDiscoverCharacteristics.UseVisualStyleBackColor = true;
            // 
            // btnSvcChooseCharacteristics
            // 
            this.btnSvcChooseCharacteristics.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSvcChooseCharacteristics.Location = new System.Drawing.Point(6, 264);
            this.btnSvcChooseCharacteristics.Name = "btnSvcChooseCharacteristics";
            this.btnSvcChooseCharacteristics.Size = new System.Drawing.Size(132, 23);
            this.btnSvcChooseCharacteristics.TabIndex = 3;
            this.btnSvcChooseCharacteristics.Text = "&Choose Characteristics";
            this.btnSvcChooseCharacteristics.UseVisualStyleBackColor = true;
            this.btnSvcChooseCharacteristics.Click += new System.EventHandler(this.btnSvcChooseCharacteristics_Click);
            // 
            // btnSvcDiscoverCharacteristics
            // 
            this.btnSvcDiscoverCharacteristics.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSvcDiscoverCharacteristics.Location = new System.Drawing.Point(490, 264);
            this.btnSvcDiscoverCharacteristics.Name = "btnSvcDiscoverCharacteristics";
            this.btnSvcDiscoverCharacteristics.Size = new System.Drawing.Size(136, 23);
            this.btnSvcDiscoverCharacteristics.TabIndex = 4;
            this.btnSvcDiscoverCharacteristics.Text = "&Discover Characteristics";
            this.btnSvcDiscoverCharacteristics.UseVisualStyleBackColor = true;
            this.btnSvcDiscoverCharacteristics.Click += new System.EventHandler(this.btnSvcDiscoverCharacteristics_Click);
            // 
            // lbSvcCharacteristicUuids
            // 
            this.lbSvcCharacteristicUuids.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbSvcCharacteristicUuids.FormattingEnabled = true;
            this.lbSvcCharacteristicUuids.Location = new System.Drawing.Point(6, 50);
            this.lbSvcCharacteristicUuids.Name = "lbSvcCharacteristicUuids";
            this.lbSvcCharacteristicUuids.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbSvcCharacteristicUuids.Size = new System.Drawing.Size(620, 212);
            this.lbSvcCharacteristicUuids.TabIndex = 2;
            this.lbSvcCharacteristicUuids.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lbUuids_KeyUp);
            // 
            // lblSvcCharacteristicUuids
            // 
            this.lblSvcCharacteristicUuids.AutoSize = true;
            this.lblSvcCharacteristicUuids.Location = new System.Drawing.Point(6, 34);
            this.lblSvcCharacteristicUuids.Name = "lblSvcCharacteristicUuids";
            this.lblSvcCharacteristicUuids.Size = new System.Drawing.Size(149, 13);
            this.lblSvcCharacteristicUuids.TabIndex = 1;
            this.lblSvcCharacteristicUuids.Text = "Characteristic Discovery &Filter:";
            // 
            // lblSrvDiscoverCharacteristics
            // 
            this.lblSrvDiscoverCharacteristics.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSrvDiscoverCharacteristics.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblSrvDiscoverCharacteristics.Location = new System.Drawing.Point(6, 3);
            this.lblSrvDiscoverCharacteristics.Name = "lblSrvDiscoverCharacteristics";
            this.lblSrvDiscoverCharacteristics.Size = new System.Drawing.Size(620, 31);
            this.lblSrvDiscoverCharacteristics.TabIndex = 0;
            this.lblSrvDiscoverCharacteristics.Text = resources.GetString("lblSrvDiscoverCharacteristics.Text");
            // 
            // tabSvcDiscoverInclServices
            // 
            this.tabSvcDiscoverInclServices.Controls.Add(this.btnSvcChooseInclServices);
            this.tabSvcDiscoverInclServices.Controls.Add(this.btnSvcDiscoverInclServices);
            this.tabSvcDiscoverInclServices.Controls.Add(this.lbSvcInclServiceUuids);
            this.tabSvcDiscoverInclServices.Controls.Add(this.lblSvcInclServiceUuids);
            this.tabSvcDiscoverInclServices.Controls.Add(this.lblSvcDiscoverInclServices);
            this.tabSvcDiscoverInclServices.Location = new System.Drawing.Point(4, 22);
            this.tabSvcDiscoverInclServices.Name = "tabSvcDiscoverInclServices";
            this.tabSvcDiscoverInclServices.Padding = new System.Windows.Forms.Padding(3);
            this.tabSvcDiscoverInclServices.Size = new System.Drawing.Size(632, 293);
            this.tabSvcDiscoverInclServices.TabIndex = 1;
            this.tabSvcDiscoverInclServices.Text = "Discover Included Services";
            this.tabSvcDiscoverInclServices.UseVisualStyleBackColor = true;
            // 
            // btnSvcChooseInclServices
            // 
            this.btnSvcChooseInclServices.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSvcChooseInclServices.Location = new System.Drawing.Point(6, 264);
            this.btnSvcChooseInclServices.Name = "btnSvcChooseInclServices";
            this.btnSvcChooseInclServices.Size = new System.Drawing.Size(113, 23);
            this.btnSvcChooseInclServices.TabIndex = 3;
            this.btnSvcChooseInclServices.Text = "&Choose Services";
            this.btnSvcChooseInclServices.UseVisualStyleBackColor = true;
            this.btnSvcChooseInclServices.Click += new System.EventHandler(this.btnSvcChooseInclServices_Click);
            // 
            // btnSvcDiscoverInclServices
            // 
            this.btnSvcDiscoverInclServices.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSvcDiscoverInclServices.Location = new System.Drawing.Point(468, 264);
            this.btnSvcDiscoverInclServices.Name = "btnSvcDiscoverInclServices";
            this.btnSvcDiscoverInclServices.Size = new System.Drawing.Size(158, 23);
            this.btnSvcDiscoverInclServices.TabIndex = 4;
            this.btnSvcDiscoverInclServices.Text = "&Discover Included Services";
            this.btnSvcDiscoverInclServices.UseVisualStyleBackColor = true;
            this.btnSvcDiscoverInclServices.Click += new System.EventHandler(this.btnSvcDiscoverInclServices_Click);
            // 
            // lbSvcInclServiceUuids
            // 
            this.lbSvcInclServiceUuids.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbSvcInclServiceUuids.FormattingEnabled = true;
            this.lbSvcInclServiceUuids.Location = new System.Drawing.Point(6, 50);
            this.lbSvcInclServiceUuids.Name = "lbSvcInclServiceUuids";
            this.lbSvcInclServiceUuids.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbSvcInclServiceUuids.Size = new System.Drawing.Size(620, 212);
            this.lbSvcInclServiceUuids.TabIndex = 2;
            this.lbSvcInclServiceUuids.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lbUuids_KeyUp);
            // 
            // lblSvcInclServiceUuids
            // 
            this.lblSvcInclServiceUuids.AutoSize = true;
            this.lblSvcInclServiceUuids.Location = new System.Drawing.Point(6, 34);
            this.lblSvcInclServiceUuids.Name = "lblSvcInclServiceUuids";
            this.lblSvcInclServiceUuids.Size = new System.Drawing.Size(165, 13);
            this.lblSvcInclServiceUuids.TabIndex = 1;
            this.lblSvcInclServiceUuids.Text = "Included Service Discovery &Filter:";
            // 
            // lblSvcDiscoverInclServices
            // 
            this.lblSvcDiscoverInclServices.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSvcDiscoverInclServices.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblSvcDiscoverInclServices.Location = new System.Drawing.Point(6, 3);
            this.lblSvcDiscoverInclServices.Name = "lblSvcDiscoverInclServices";
            this.lblSvcDiscoverInclServices.Size = new System.Drawing.Size(620, 31);
            this.lblSvcDiscoverInclServices.TabIndex = 0;
            this.lblSvcDiscoverInclServices.Text = resources.GetString("lblSvcDiscoverInclServices.Text");
            // 
            // lblServiceColorsNote
            // 
            this.lblServiceColorsNote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblServiceColorsNote.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblServiceColorsNote.Location = new System.Drawing.Point(6, 55);
            this.lblServiceColorsNote.Name = "lblServiceColorsNote";
            this.lblServiceColorsNote.Size = new System.Drawing.Size(640, 28);
            this.lblServiceColorsNote.TabIndex = 6;
            this.lblServiceColorsNote.Text = resources.GetString("lblServiceColorsNote.Text");
            // 
            // tbServiceId
            // 
            this.tbServiceId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbServiceId.Location = new System.Drawing.Point(511, 32);
            this.tbServiceId.Name = "tbServiceId";
            this.tbServiceId.ReadOnly = true;
            this.tbServiceId.Size = new System.Drawing.Size(135, 20);
            this.tbServiceId.TabIndex = 5;
            // 
            // lblServiceId
            // 
            this.lblServiceId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblServiceId.AutoSize = true;
            this.lblServiceId.Location = new System.Drawing.Point(445, 35);
            this.lblServiceId.Name = "lblServiceId";
            this.lblServiceId.Size = new System.Drawing.Size(60, 13);
            this.lblServiceId.TabIndex = 4;
            this.lblServiceId.Text = "Service ID:";
            // 
            // lblServiceUuid
            // 
            this.lblServiceUuid.AutoSize = true;
            this.lblServiceUuid.Location = new System.Drawing.Point(6, 35);
            this.lblServiceUuid.Name = "lblServiceUuid";
            this.lblServiceUuid.Size = new System.Drawing.Size(76, 13);
            this.lblServiceUuid.TabIndex = 2;
            this.lblServiceUuid.Text = "Service UUID:";
            // 
            // tbServiceUuid
            // 
            this.tbServiceUuid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbServiceUuid.Location = new System.Drawing.Point(88, 32);
            this.tbServiceUuid.Name = "tbServiceUuid";
            this.tbServiceUuid.ReadOnly = true;
            this.tbServiceUuid.Size = new System.Drawing.Size(351, 20);
            this.tbServiceUuid.TabIndex = 3;
            // 
            // tbServiceName
            // 
            this.tbServiceName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbServiceName.Location = new System.Drawing.Point(89, 6);
            this.tbServiceName.Name = "tbServiceName";
            this.tbServiceName.ReadOnly = true;
            this.tbServiceName.Size = new System.Drawing.Size(557, 20);
            this.tbServiceName.TabIndex = 1;
            // 
            // lblServiceName
            // 
            this.lblServiceName.AutoSize = true;
            this.lblServiceName.Location = new System.Drawing.Point(6, 9);
            this.lblServiceName.Name = "lblServiceName";
            this.lblServiceName.Size = new System.Drawing.Size(77, 13);
            this.lblServiceName.TabIndex = 0;
            this.lblServiceName.Text = "Service Name:";
            // 
            // tabGattCharacteristic
            // 
            this.tabGattCharacteristic.Controls.Add(this.tbCharacteristicUserDescription);
            this.tabGattCharacteristic.Controls.Add(this.btnUpdateCharacteristicUserDescription);
            this.tabGattCharacteristic.Controls.Add(this.gbCharacteristicValue);
            this.tabGattCharacteristic.Controls.Add(this.lblCharacteristicValueFormatExponent);
            this.tabGattCharacteristic.Controls.Add(this.lblCharacteristicValueFormatUnit);
            this.tabGattCharacteristic.Controls.Add(this.tbCharacteristicValueFormatExponent);
            this.tabGattCharacteristic.Controls.Add(this.tbCharacteristicValueFormatUnit);
            this.tabGattCharacteristic.Controls.Add(this.tbCharacteristicValueFormatType);
            this.tabGattCharacteristic.Controls.Add(this.lblCharacteristicValueFormats);
            this.tabGattCharacteristic.Controls.Add(this.numCharacteristicValueFormatIdx);
            this.tabGattCharacteristic.Controls.Add(this.tbCharacteristicFlags);
            this.tabGattCharacteristic.Controls.Add(this.lblCharacteristicFlags);
            this.tabGattCharacteristic.Controls.Add(this.gbCharaDiscoverDescriptors);
            this.tabGattCharacteristic.Controls.Add(this.lblCharacteristicUserDescription);
            this.tabGattCharacteristic.Controls.Add(this.tbCharacteristicId);
            this.tabGattCharacteristic.Controls.Add(this.lblCharacteristicId);
            this.tabGattCharacteristic.Controls.Add(this.lblCharacteristicUuid);
            this.tabGattCharacteristic.Controls.Add(this.tbCharacteristicUuid);
            this.tabGattCharacteristic.Controls.Add(this.tbCharacteristicName);
            this.tabGattCharacteristic.Controls.Add(this.lblCharacteristicName);
            this.tabGattCharacteristic.Location = new System.Drawing.Point(4, 22);
            this.tabGattCharacteristic.Name = "tabGattCharacteristic";
            this.tabGattCharacteristic.Padding = new System.Windows.Forms.Padding(3);
            this.tabGattCharacteristic.Size = new System.Drawing.Size(652, 422);
            this.tabGattCharacteristic.TabIndex = 2;
            this.tabGattCharacteristic.Text = "[Characteristic Controls]";
            this.tabGattCharacteristic.UseVisualStyleBackColor = true;
            // 
            // tbCharacteristicUserDescription
            // 
            this.tbCharacteristicUserDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCharacteristicUserDescription.Location = new System.Drawing.Point(100, 58);
            this.tbCharacteristicUserDescription.Name = "tbCharacteristicUserDescription";
            this.tbCharacteristicUserDescription.ReadOnly = true;
            this.tbCharacteristicUserDescription.Size = new System.Drawing.Size(462, 20);
            this.tbCharacteristicUserDescription.TabIndex = 7;
            // 
            // btnUpdateCharacteristicUserDescription
            // 
            this.btnUpdateCharacteristicUserDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdateCharacteristicUserDescription.Enabled = false;
            this.btnUpdateCharacteristicUserDescription.Location = new System.Drawing.Point(571, 56);
            this.btnUpdateCharacteristicUserDescription.Name = "btnUpdateCharacteristicUserDescription";
            this.btnUpdateCharacteristicUserDescription.Size = new System.Drawing.Size(75, 23);
            this.btnUpdateCharacteristicUserDescription.TabIndex = 8;
            this.btnUpdateCharacteristicUserDescription.Text = "&Update";
            this.btnUpdateCharacteristicUserDescription.UseVisualStyleBackColor = true;
            this.btnUpdateCharacteristicUserDescription.Click += new System.EventHandler(this.btnUpdateCharacteristicUserDescription_Click);
            // 
            // gbCharacteristicValue
            // 
            this.gbCharacteristicValue.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbCharacteristicValue.Controls.Add(this.btnCharaPostValue);
            this.gbCharacteristicValue.Controls.Add(this.btnToggleSubscribe);
            this.gbCharacteristicValue.Controls.Add(this.btnCharaWriteValue);
            this.gbCharacteristicValue.Controls.Add(this.btnCharaReadValue);
            this.gbCharacteristicValue.Controls.Add(this.tbCharacteristicValue);
            this.gbCharacteristicValue.Controls.Add(this.gbCharaDisplayValueAs);
            this.gbCharacteristicValue.Controls.Add(this.lblCharacteristicValue);
            this.gbCharacteristicValue.Location = new System.Drawing.Point(6, 136);
            this.gbCharacteristicValue.Name = "gbCharacteristicValue";
            this.gbCharacteristicValue.Size = new System.Drawing.Size(640, 234);
            this.gbCharacteristicValue.TabIndex = 18;
            this.gbCharacteristicValue.TabStop = false;
            this.gbCharacteristicValue.Text = "Characteristic Value";
            // 
            // btnCharaPostValue
            // 
            this.btnCharaPostValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCharaPostValue.Enabled = false;
            this.btnCharaPostValue.Location = new System.Drawing.Point(238, 205);
            this.btnCharaPostValue.Name = "btnCharaPostValue";
            this.btnCharaPostValue.Size = new System.Drawing.Size(110, 23);
            this.btnCharaPostValue.TabIndex = 5;
            this.btnCharaPostValue.Text = "&Post Value";
            this.btnCharaPostValue.UseVisualStyleBackColor = true;
            this.btnCharaPostValue.Click += new System.EventHandler(this.btnCharaPostValue_Click);
            // 
            // btnToggleSubscribe
            // 
            this.btnToggleSubscribe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnToggleSubscribe.Enabled = false;
            this.btnToggleSubscribe.Location = new System.Drawing.Point(524, 205);
            this.btnToggleSubscribe.Name = "btnToggleSubscribe";
            this.btnToggleSubscribe.Size = new System.Drawing.Size(110, 23);
            this.btnToggleSubscribe.TabIndex = 6;
            this.btnToggleSubscribe.Text = "&Subscribe";
            this.btnToggleSubscribe.UseVisualStyleBackColor = true;
            this.btnToggleSubscribe.Click += new System.EventHandler(this.btnToggleSubscribe_Click);
            // 
            // btnCharaWriteValue
            // 
            this.btnCharaWriteValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCharaWriteValue.Enabled = false;
            this.btnCharaWriteValue.Location = new System.Drawing.Point(122, 205);
            this.btnCharaWriteValue.Name = "btnCharaWriteValue";
            this.btnCharaWriteValue.Size = new System.Drawing.Size(110, 23);
            this.btnCharaWriteValue.TabIndex = 4;
            this.btnCharaWriteValue.Text = "&Write Value";
            this.btnCharaWriteValue.UseVisualStyleBackColor = true;
            this.btnCharaWriteValue.Click += new System.EventHandler(this.btnCharaWriteValue_Click);
            // 
            // btnCharaReadValue
            // 
            this.btnCharaReadValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCharaReadValue.Enabled = false;
            this.btnCharaReadValue.Location = new System.Drawing.Point(6, 205);
            this.btnCharaReadValue.Name = "btnCharaReadValue";
            this.btnCharaReadValue.Size = new System.Drawing.Size(110, 23);
            this.btnCharaReadValue.TabIndex = 3;
            this.btnCharaReadValue.Text = "&Read Value";
            this.btnCharaReadValue.UseVisualStyleBackColor = true;
            this.btnCharaReadValue.Click += new System.EventHandler(this.btnCharaReadValue_Click);
            // 
            // tbCharacteristicValue
            // 
            this.tbCharacteristicValue.AcceptsReturn = true;
            this.tbCharacteristicValue.AcceptsTab = true;
            this.tbCharacteristicValue.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCharacteristicValue.Location = new System.Drawing.Point(6, 100);
            this.tbCharacteristicValue.Multiline = true;
            this.tbCharacteristicValue.Name = "tbCharacteristicValue";
            this.tbCharacteristicValue.ReadOnly = true;
            this.tbCharacteristicValue.Size = new System.Drawing.Size(628, 99);
            this.tbCharacteristicValue.TabIndex = 2;
            // 
            // gbCharaDisplayValueAs
            // 
            this.gbCharaDisplayValueAs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbCharaDisplayValueAs.Controls.Add(this.rbCharaCustom);
            this.gbCharaDisplayValueAs.Controls.Add(this.rbCharaUTF16);
            this.gbCharaDisplayValueAs.Controls.Add(this.rbCharaUTF8);
            this.gbCharaDisplayValueAs.Controls.Add(this.cboCharaNumberType);
            this.gbCharaDisplayValueAs.Controls.Add(this.rbCharaNumber);
            this.gbCharaDisplayValueAs.Controls.Add(this.rbCharaBoolean);
            this.gbCharaDisplayValueAs.Controls.Add(this.btnCustomizeCharaFormat);
            this.gbCharaDisplayValueAs.Controls.Add(this.rbCharaHexBytes);
            this.gbCharaDisplayValueAs.Location = new System.Drawing.Point(6, 46);
            this.gbCharaDisplayValueAs.Name = "gbCharaDisplayValueAs";
            this.gbCharaDisplayValueAs.Size = new System.Drawing.Size(628, 48);
            this.gbCharaDisplayValueAs.TabIndex = 1;
            this.gbCharaDisplayValueAs.TabStop = false;
            this.gbCharaDisplayValueAs.Text = "Display Value As...";
            // 
            // rbCharaCustom
            // 
            this.rbCharaCustom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbCharaCustom.AutoSize = true;
            this.rbCharaCustom.Location = new System.Drawing.Point(446, 19);
            this.rbCharaCustom.Name = "rbCharaCustom";
            this.rbCharaCustom.Size = new System.Drawing.Size(95, 17);
            this.rbCharaCustom.TabIndex = 6;
            this.rbCharaCustom.Text = "Custom &Format";
            this.rbCharaCustom.UseVisualStyleBackColor = true;
            this.rbCharaCustom.CheckedChanged += new System.EventHandler(this.rbCharaDisplayType_CheckedChanged);
            // 
            // rbCharaUTF16
            // 
            this.rbCharaUTF16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbCharaUTF16.AutoSize = true;
            this.rbCharaUTF16.Location = new System.Drawing.Point(379, 19);
            this.rbCharaUTF16.Name = "rbCharaUTF16";
            this.rbCharaUTF16.Size = new System.Drawing.Size(61, 17);
            this.rbCharaUTF16.TabIndex = 5;
            this.rbCharaUTF16.Text = "UTF-1&6";
            this.rbCharaUTF16.UseVisualStyleBackColor = true;
            this.rbCharaUTF16.CheckedChanged += new System.EventHandler(this.rbCharaDisplayType_CheckedChanged);
            // 
            // rbCharaUTF8
            // 
            this.rbCharaUTF8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbCharaUTF8.AutoSize = true;
            this.rbCharaUTF8.Location = new System.Drawing.Point(318, 19);
            this.rbCharaUTF8.Name = "rbCharaUTF8";
            this.rbCharaUTF8.Size = new System.Drawing.Size(55, 17);
            this.rbCharaUTF8.TabIndex = 4;
            this.rbCharaUTF8.Text = "UTF-&8";
            this.rbCharaUTF8.UseVisualStyleBackColor = true;
            this.rbCharaUTF8.CheckedChanged += new System.EventHandler(this.rbCharaDisplayType_CheckedChanged);
            // 
            // cboCharaNumberType
            // 
            this.cboCharaNumberType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cboCharaNumberType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCharaNumberType.FormattingEnabled = true;
            this.cboCharaNumberType.Items.AddRange(new object[] {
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
            this.cboCharaNumberType.Location = new System.Drawing.Point(222, 17);
            this.cboCharaNumberType.Name = "cboCharaNumberType";
            this.cboCharaNumberType.Size = new System.Drawing.Size(90, 21);
            this.cboCharaNumberType.TabIndex = 3;
            this.cboCharaNumberType.SelectionChangeCommitted += new System.EventHandler(this.cboCharaNumberType_SelectionChangeCommitted);
            // 
            // rbCharaNumber
            // 
            this.rbCharaNumber.AutoSize = true;
            this.rbCharaNumber.Location = new System.Drawing.Point(155, 19);
            this.rbCharaNumber.Name = "rbCharaNumber";
            this.rbCharaNumber.Size = new System.Drawing.Size(65, 17);
            this.rbCharaNumber.TabIndex = 2;
            this.rbCharaNumber.Text = "&Number:";
            this.rbCharaNumber.UseVisualStyleBackColor = true;
            this.rbCharaNumber.CheckedChanged += new System.EventHandler(this.rbCharaDisplayType_CheckedChanged);
            // 
            // rbCharaBoolean
            // 
            this.rbCharaBoolean.AutoSize = true;
            this.rbCharaBoolean.Location = new System.Drawing.Point(85, 19);
            this.rbCharaBoolean.Name = "rbCharaBoolean";
            this.rbCharaBoolean.Size = new System.Drawing.Size(64, 17);
            this.rbCharaBoolean.TabIndex = 1;
            this.rbCharaBoolean.Text = "&Boolean";
            this.rbCharaBoolean.UseVisualStyleBackColor = true;
            this.rbCharaBoolean.CheckedChanged += new System.EventHandler(this.rbCharaDisplayType_CheckedChanged);
            // 
            // btnCustomizeCharaFormat
            // 
            this.btnCustomizeCharaFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCustomizeCharaFormat.Location = new System.Drawing.Point(547, 16);
            this.btnCustomizeCharaFormat.Name = "btnCustomizeCharaFormat";
            this.btnCustomizeCharaFormat.Size = new System.Drawing.Size(75, 23);
            this.btnCustomizeCharaFormat.TabIndex = 7;
            this.btnCustomizeCharaFormat.Text = "&Customize...";
            this.btnCustomizeCharaFormat.UseVisualStyleBackColor = true;
            this.btnCustomizeCharaFormat.Click += new System.EventHandler(this.btnCustomizeCharaFormat_Click);
            // 
            // rbCharaHexBytes
            // 
            this.rbCharaHexBytes.AutoSize = true;
            this.rbCharaHexBytes.Checked = true;
            this.rbCharaHexBytes.Location = new System.Drawing.Point(6, 19);
            this.rbCharaHexBytes.Name = "rbCharaHexBytes";
            this.rbCharaHexBytes.Size = new System.Drawing.Size(73, 17);
            this.rbCharaHexBytes.TabIndex = 0;
            this.rbCharaHexBytes.TabStop = true;
            this.rbCharaHexBytes.Text = "&Hex Bytes";
            this.rbCharaHexBytes.UseVisualStyleBackColor = true;
            this.rbCharaHexBytes.CheckedChanged += new System.EventHandler(this.rbCharaDisplayType_CheckedChanged);
            // 
            // lblCharacteristicValue
            // 
            this.lblCharacteristicValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCharacteristicValue.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblCharacteristicValue.Location = new System.Drawing.Point(6, 16);
            this.lblCharacteristicValue.Name = "lblCharacteristicValue";
            this.lblCharacteristicValue.Size = new System.Drawing.Size(628, 27);
            this.lblCharacteristicValue.TabIndex = 0;
            this.lblCharacteristicValue.Text = resources.GetString("lblCharacteristicValue.Text");
            // 
            // lblCharacteristicValueFormatExponent
            // 
            this.lblCharacteristicValueFormatExponent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCharacteristicValueFormatExponent.AutoSize = true;
            this.lblCharacteristicValueFormatExponent.Location = new System.Drawing.Point(524, 113);
            this.lblCharacteristicValueFormatExponent.Name = "lblCharacteristicValueFormatExponent";
            this.lblCharacteristicValueFormatExponent.Size = new System.Drawing.Size(55, 13);
            this.lblCharacteristicValueFormatExponent.TabIndex = 16;
            this.lblCharacteristicValueFormatExponent.Text = "Exponent:";
            // 
            // lblCharacteristicValueFormatUnit
            // 
            this.lblCharacteristicValueFormatUnit.AutoSize = true;
            this.lblCharacteristicValueFormatUnit.Location = new System.Drawing.Point(199, 113);
            this.lblCharacteristicValueFormatUnit.Name = "lblCharacteristicValueFormatUnit";
            this.lblCharacteristicValueFormatUnit.Size = new System.Drawing.Size(29, 13);
            this.lblCharacteristicValueFormatUnit.TabIndex = 14;
            this.lblCharacteristicValueFormatUnit.Text = "Unit:";
            // 
            // tbCharacteristicValueFormatExponent
            // 
            this.tbCharacteristicValueFormatExponent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCharacteristicValueFormatExponent.Location = new System.Drawing.Point(585, 110);
            this.tbCharacteristicValueFormatExponent.Name = "tbCharacteristicValueFormatExponent";
            this.tbCharacteristicValueFormatExponent.ReadOnly = true;
            this.tbCharacteristicValueFormatExponent.Size = new System.Drawing.Size(61, 20);
            this.tbCharacteristicValueFormatExponent.TabIndex = 17;
            this.ToolTip1.SetToolTip(this.tbCharacteristicValueFormatExponent, resources.GetString("tbCharacteristicValueFormatExponent.ToolTip"));
            // 
            // tbCharacteristicValueFormatUnit
            // 
            this.tbCharacteristicValueFormatUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCharacteristicValueFormatUnit.Location = new System.Drawing.Point(234, 110);
            this.tbCharacteristicValueFormatUnit.Name = "tbCharacteristicValueFormatUnit";
            this.tbCharacteristicValueFormatUnit.ReadOnly = true;
            this.tbCharacteristicValueFormatUnit.Size = new System.Drawing.Size(284, 20);
            this.tbCharacteristicValueFormatUnit.TabIndex = 15;
            this.ToolTip1.SetToolTip(this.tbCharacteristicValueFormatUnit, resources.GetString("tbCharacteristicValueFormatUnit.ToolTip"));
            // 
            // tbCharacteristicValueFormatType
            // 
            this.tbCharacteristicValueFormatType.Location = new System.Drawing.Point(128, 110);
            this.tbCharacteristicValueFormatType.Name = "tbCharacteristicValueFormatType";
            this.tbCharacteristicValueFormatType.ReadOnly = true;
            this.tbCharacteristicValueFormatType.Size = new System.Drawing.Size(65, 20);
            this.tbCharacteristicValueFormatType.TabIndex = 13;
            this.ToolTip1.SetToolTip(this.tbCharacteristicValueFormatType, resources.GetString("tbCharacteristicValueFormatType.ToolTip"));
            // 
            // lblCharacteristicValueFormats
            // 
            this.lblCharacteristicValueFormats.AutoSize = true;
            this.lblCharacteristicValueFormats.Location = new System.Drawing.Point(6, 113);
            this.lblCharacteristicValueFormats.Name = "lblCharacteristicValueFormats";
            this.lblCharacteristicValueFormats.Size = new System.Drawing.Size(77, 13);
            this.lblCharacteristicValueFormats.TabIndex = 11;
            this.lblCharacteristicValueFormats.Text = "&Value Formats:";
            this.ToolTip1.SetToolTip(this.lblCharacteristicValueFormats, resources.GetString("lblCharacteristicValueFormats.ToolTip"));
            // 
            // numCharacteristicValueFormatIdx
            // 
            this.numCharacteristicValueFormatIdx.Location = new System.Drawing.Point(89, 110);
            this.numCharacteristicValueFormatIdx.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.numCharacteristicValueFormatIdx.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.numCharacteristicValueFormatIdx.Name = "numCharacteristicValueFormatIdx";
            this.numCharacteristicValueFormatIdx.ReadOnly = true;
            this.numCharacteristicValueFormatIdx.Size = new System.Drawing.Size(33, 20);
            this.numCharacteristicValueFormatIdx.TabIndex = 12;
            this.ToolTip1.SetToolTip(this.numCharacteristicValueFormatIdx, resources.GetString("numCharacteristicValueFormatIdx.ToolTip"));
            this.numCharacteristicValueFormatIdx.Value = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.numCharacteristicValueFormatIdx.ValueChanged += new System.EventHandler(this.numCharacteristicValueFormatIdx_ValueChanged);
            // 
            // tbCharacteristicFlags
            // 
            this.tbCharacteristicFlags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCharacteristicFlags.Location = new System.Drawing.Point(47, 84);
            this.tbCharacteristicFlags.Name = "tbCharacteristicFlags";
            this.tbCharacteristicFlags.ReadOnly = true;
            this.tbCharacteristicFlags.Size = new System.Drawing.Size(599, 20);
            this.tbCharacteristicFlags.TabIndex = 10;
            // 
            // lblCharacteristicFlags
            // 
            this.lblCharacteristicFlags.AutoSize = true;
            this.lblCharacteristicFlags.Location = new System.Drawing.Point(6, 87);
            this.lblCharacteristicFlags.Name = "lblCharacteristicFlags";
            this.lblCharacteristicFlags.Size = new System.Drawing.Size(35, 13);
            this.lblCharacteristicFlags.TabIndex = 9;
            this.lblCharacteristicFlags.Text = "Flags:";
            // 
            // gbCharaDiscoverDescriptors
            // 
            this.gbCharaDiscoverDescriptors.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbCharaDiscoverDescriptors.Controls.Add(this.lblCharaDiscoverDescriptors);
            this.gbCharaDiscoverDescriptors.Controls.Add(this.btnCharaDiscoverDescriptors);
            this.gbCharaDiscoverDescriptors.Location = new System.Drawing.Point(6, 376);
            this.gbCharaDiscoverDescriptors.Name = "gbCharaDiscoverDescriptors";
            this.gbCharaDiscoverDescriptors.Size = new System.Drawing.Size(640, 40);
            this.gbCharaDiscoverDescriptors.TabIndex = 19;
            this.gbCharaDiscoverDescriptors.TabStop = false;
            this.gbCharaDiscoverDescriptors.Text = "Discover Descriptors";
            // 
            // lblCharaDiscoverDescriptors
            // 
            this.lblCharaDiscoverDescriptors.AutoSize = true;
            this.lblCharaDiscoverDescriptors.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblCharaDiscoverDescriptors.Location = new System.Drawing.Point(6, 16);
            this.lblCharaDiscoverDescriptors.Name = "lblCharaDiscoverDescriptors";
            this.lblCharaDiscoverDescriptors.Size = new System.Drawing.Size(454, 13);
            this.lblCharaDiscoverDescriptors.TabIndex = 0;
            this.lblCharaDiscoverDescriptors.Text = "BLEClient allows you to discover all of a characteristic's descriptors. Press the button the do so.";
            // 
            // btnCharaDiscoverDescriptors
            // 
            this.btnCharaDiscoverDescriptors.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCharaDiscoverDescriptors.Location = new System.Drawing.Point(511, 11);
            this.btnCharaDiscoverDescriptors.Name = "btnCharaDiscoverDescriptors";
            this.btnCharaDiscoverDescriptors.Size = new System.Drawing.Size(123, 23);
            this.btnCharaDiscoverDescriptors.TabIndex = 1;
            this.btnCharaDiscoverDescriptors.Text = "&Discover Descriptors";
            this.btnCharaDiscoverDescriptors.UseVisualStyleBackColor = true;
            this.btnCharaDiscoverDescriptors.Click += new System.EventHandler(this.btnCharaDiscoverDescriptors_Click);
            // 
            // lblCharacteristicUserDescription
            // 
            this.lblCharacteristicUserDescription.AutoSize = true;
            this.lblCharacteristicUserDescription.Location = new System.Drawing.Point(6, 61);
            this.lblCharacteristicUserDescription.Name = "lblCharacteristicUserDescription";
            this.lblCharacteristicUserDescription.Size = new System.Drawing.Size(88, 13);
            this.lblCharacteristicUserDescription.TabIndex = 6;
            this.lblCharacteristicUserDescription.Text = "User D&escription:";
            // 
            // tbCharacteristicId
            // 
            this.tbCharacteristicId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCharacteristicId.Location = new System.Drawing.Point(518, 32);
            this.tbCharacteristicId.Name = "tbCharacteristicId";
            this.tbCharacteristicId.ReadOnly = true;
            this.tbCharacteristicId.Size = new System.Drawing.Size(128, 20);
            this.tbCharacteristicId.TabIndex = 5;
            // 
            // lblCharacteristicId
            // 
            this.lblCharacteristicId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCharacteristicId.AutoSize = true;
            this.lblCharacteristicId.Location = new System.Drawing.Point(424, 35);
            this.lblCharacteristicId.Name = "lblCharacteristicId";
            this.lblCharacteristicId.Size = new System.Drawing.Size(88, 13);
            this.lblCharacteristicId.TabIndex = 4;
            this.lblCharacteristicId.Text = "Characteristic ID:";
            // 
            // lblCharacteristicUuid
            // 
            this.lblCharacteristicUuid.AutoSize = true;
            this.lblCharacteristicUuid.Location = new System.Drawing.Point(6, 35);
            this.lblCharacteristicUuid.Name = "lblCharacteristicUuid";
            this.lblCharacteristicUuid.Size = new System.Drawing.Size(104, 13);
            this.lblCharacteristicUuid.TabIndex = 2;
            this.lblCharacteristicUuid.Text = "Characteristic UUID:";
            // 
            // tbCharacteristicUuid
            // 
            this.tbCharacteristicUuid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCharacteristicUuid.Location = new System.Drawing.Point(116, 32);
            this.tbCharacteristicUuid.Name = "tbCharacteristicUuid";
            this.tbCharacteristicUuid.ReadOnly = true;
            this.tbCharacteristicUuid.Size = new System.Drawing.Size(302, 20);
            this.tbCharacteristicUuid.TabIndex = 3;
            // 
            // tbCharacteristicName
            // 
            this.tbCharacteristicName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCharacteristicName.Location = new System.Drawing.Point(117, 6);
            this.tbCharacteristicName.Name = "tbCharacteristicName";
            this.tbCharacteristicName.ReadOnly = true;
            this.tbCharacteristicName.Size = new System.Drawing.Size(529, 20);
            this.tbCharacteristicName.TabIndex = 1;
            // 
            // lblCharacteristicName
            // 
            this.lblCharacteristicName.AutoSize = true;
            this.lblCharacteristicName.Location = new System.Drawing.Point(6, 9);
            this.lblCharacteristicName.Name = "lblCharacteristicName";
            this.lblCharacteristicName.Size = new System.Drawing.Size(105, 13);
            this.lblCharacteristicName.TabIndex = 0;
            this.lblCharacteristicName.Text = "Characteristic Name:";
            // 
            // tabGattDescriptor
            // 
            this.tabGattDescriptor.Controls.Add(this.gbDescriptorValue);
            this.tabGattDescriptor.Controls.Add(this.tbDescriptorId);
            this.tabGattDescriptor.Controls.Add(this.lblDescriptorId);
            this.tabGattDescriptor.Controls.Add(this.lblDescriptorUuid);
            this.tabGattDescriptor.Controls.Add(this.tbDescriptorUuid);
            this.tabGattDescriptor.Controls.Add(this.tbDescriptorName);
            this.tabGattDescriptor.Controls.Add(this.lblDescriptorName);
            this.tabGattDescriptor.Location = new System.Drawing.Point(4, 22);
            this.tabGattDescriptor.Name = "tabGattDescriptor";
            this.tabGattDescriptor.Padding = new System.Windows.Forms.Padding(3);
            this.tabGattDescriptor.Size = new System.Drawing.Size(652, 422);
            this.tabGattDescriptor.TabIndex = 3;
            this.tabGattDescriptor.Text = "[Descriptor Controls]";
            this.tabGattDescriptor.UseVisualStyleBackColor = true;
            // 
            // gbDescriptorValue
            // 
            this.gbDescriptorValue.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbDescriptorValue.Controls.Add(this.btnDescWriteValue);
            this.gbDescriptorValue.Controls.Add(this.btnDescReadValue);
            this.gbDescriptorValue.Controls.Add(this.tbDescriptorValue);
            this.gbDescriptorValue.Controls.Add(this.gbDescDisplayValueAs);
            this.gbDescriptorValue.Controls.Add(this.lblDescriptorValue);
            this.gbDescriptorValue.Location = new System.Drawing.Point(6, 58);
            this.gbDescriptorValue.Name = "gbDescriptorValue";
            this.gbDescriptorValue.Size = new System.Drawing.Size(640, 358);
            this.gbDescriptorValue.TabIndex = 6;
            this.gbDescriptorValue.TabStop = false;
            this.gbDescriptorValue.Text = "Descriptor Value";
            // 
            // btnDescWriteValue
            // 
            this.btnDescWriteValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDescWriteValue.Location = new System.Drawing.Point(122, 329);
            this.btnDescWriteValue.Name = "btnDescWriteValue";
            this.btnDescWriteValue.Size = new System.Drawing.Size(110, 23);
            this.btnDescWriteValue.TabIndex = 4;
            this.btnDescWriteValue.Text = "&Write Value";
            this.btnDescWriteValue.UseVisualStyleBackColor = true;
            this.btnDescWriteValue.Click += new System.EventHandler(this.btnDescWriteValue_Click);
            // 
            // btnDescReadValue
            // 
            this.btnDescReadValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDescReadValue.Location = new System.Drawing.Point(6, 329);
            this.btnDescReadValue.Name = "btnDescReadValue";
            this.btnDescReadValue.Size = new System.Drawing.Size(110, 23);
            this.btnDescReadValue.TabIndex = 3;
            this.btnDescReadValue.Text = "&Read Value";
            this.btnDescReadValue.UseVisualStyleBackColor = true;
            this.btnDescReadValue.Click += new System.EventHandler(this.btnDescReadValue_Click);
            // 
            // tbDescriptorValue
            // 
            this.tbDescriptorValue.AcceptsReturn = true;
            this.tbDescriptorValue.AcceptsTab = true;
            this.tbDescriptorValue.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDescriptorValue.Location = new System.Drawing.Point(6, 87);
            this.tbDescriptorValue.Multiline = true;
            this.tbDescriptorValue.Name = "tbDescriptorValue";
            this.tbDescriptorValue.Size = new System.Drawing.Size(628, 236);
            this.tbDescriptorValue.TabIndex = 2;
            // 
            // gbDescDisplayValueAs
            // 
            this.gbDescDisplayValueAs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbDescDisplayValueAs.Controls.Add(this.rbDescCustom);
            this.gbDescDisplayValueAs.Controls.Add(this.btnCustomizeDescFormat);
            this.gbDescDisplayValueAs.Controls.Add(this.rbDescUTF16);
            this.gbDescDisplayValueAs.Controls.Add(this.rbDescUTF8);
            this.gbDescDisplayValueAs.Controls.Add(this.cboDescNumberType);
            this.gbDescDisplayValueAs.Controls.Add(this.rbDescNumber);
            this.gbDescDisplayValueAs.Controls.Add(this.rbDescBoolean);
            this.gbDescDisplayValueAs.Controls.Add(this.rbDescHexBytes);
            this.gbDescDisplayValueAs.Location = new System.Drawing.Point(6, 33);
            this.gbDescDisplayValueAs.Name = "gbDescDisplayValueAs";
            this.gbDescDisplayValueAs.Size = new System.Drawing.Size(628, 48);
            this.gbDescDisplayValueAs.TabIndex = 1;
            this.gbDescDisplayValueAs.TabStop = false;
            this.gbDescDisplayValueAs.Text = "Display Value As...";
            // 
            // rbDescCustom
            // 
            this.rbDescCustom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbDescCustom.AutoSize = true;
            this.rbDescCustom.Location = new System.Drawing.Point(446, 19);
            this.rbDescCustom.Name = "rbDescCustom";
            this.rbDescCustom.Size = new System.Drawing.Size(95, 17);
            this.rbDescCustom.TabIndex = 6;
            this.rbDescCustom.Text = "Custom &Format";
            this.rbDescCustom.UseVisualStyleBackColor = true;
            this.rbDescCustom.CheckedChanged += new System.EventHandler(this.rbDescDisplayType_CheckedChanged);
            // 
            // btnCustomizeDescFormat
            // 
            this.btnCustomizeDescFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCustomizeDescFormat.Location = new System.Drawing.Point(547, 16);
            this.btnCustomizeDescFormat.Name = "btnCustomizeDescFormat";
            this.btnCustomizeDescFormat.Size = new System.Drawing.Size(75, 23);
            this.btnCustomizeDescFormat.TabIndex = 7;
            this.btnCustomizeDescFormat.Text = "&Customize...";
            this.btnCustomizeDescFormat.UseVisualStyleBackColor = true;
            this.btnCustomizeDescFormat.Click += new System.EventHandler(this.btnCustomizeDescFormat_Click);
            // 
            // rbDescUTF16
            // 
            this.rbDescUTF16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbDescUTF16.AutoSize = true;
            this.rbDescUTF16.Location = new System.Drawing.Point(379, 19);
            this.rbDescUTF16.Name = "rbDescUTF16";
            this.rbDescUTF16.Size = new System.Drawing.Size(61, 17);
            this.rbDescUTF16.TabIndex = 5;
            this.rbDescUTF16.Text = "UTF-1&6";
            this.rbDescUTF16.UseVisualStyleBackColor = true;
            this.rbDescUTF16.CheckedChanged += new System.EventHandler(this.rbDescDisplayType_CheckedChanged);
            // 
            // rbDescUTF8
            // 
            this.rbDescUTF8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbDescUTF8.AutoSize = true;
            this.rbDescUTF8.Location = new System.Drawing.Point(318, 19);
            this.rbDescUTF8.Name = "rbDescUTF8";
            this.rbDescUTF8.Size = new System.Drawing.Size(55, 17);
            this.rbDescUTF8.TabIndex = 4;
            this.rbDescUTF8.Text = "UTF-&8";
            this.rbDescUTF8.UseVisualStyleBackColor = true;
            this.rbDescUTF8.CheckedChanged += new System.EventHandler(this.rbDescDisplayType_CheckedChanged);
            // 
            // cboDescNumberType
            // 
            this.cboDescNumberType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cboDescNumberType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDescNumberType.FormattingEnabled = true;
            this.cboDescNumberType.Items.AddRange(new object[] {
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
            this.cboDescNumberType.Location = new System.Drawing.Point(222, 17);
            this.cboDescNumberType.Name = "cboDescNumberType";
            this.cboDescNumberType.Size = new System.Drawing.Size(90, 21);
            this.cboDescNumberType.TabIndex = 3;
            this.cboDescNumberType.SelectionChangeCommitted += new System.EventHandler(this.cboDescNumberType_SelectionChangeCommitted);
            // 
            // rbDescNumber
            // 
            this.rbDescNumber.AutoSize = true;
            this.rbDescNumber.Location = new System.Drawing.Point(155, 19);
            this.rbDescNumber.Name = "rbDescNumber";
            this.rbDescNumber.Size = new System.Drawing.Size(65, 17);
            this.rbDescNumber.TabIndex = 2;
            this.rbDescNumber.Text = "&Number:";
            this.rbDescNumber.UseVisualStyleBackColor = true;
            this.rbDescNumber.CheckedChanged += new System.EventHandler(this.rbDescDisplayType_CheckedChanged);
            // 
            // rbDescBoolean
            // 
            this.rbDescBoolean.AutoSize = true;
            this.rbDescBoolean.Location = new System.Drawing.Point(85, 19);
            this.rbDescBoolean.Name = "rbDescBoolean";
            this.rbDescBoolean.Size = new System.Drawing.Size(64, 17);
            this.rbDescBoolean.TabIndex = 1;
            this.rbDescBoolean.Text = "&Boolean";
            this.rbDescBoolean.UseVisualStyleBackColor = true;
            this.rbDescBoolean.CheckedChanged += new System.EventHandler(this.rbDescDisplayType_CheckedChanged);
            // 
            // rbDescHexBytes
            // 
            this.rbDescHexBytes.AutoSize = true;
            this.rbDescHexBytes.Checked = true;
            this.rbDescHexBytes.Location = new System.Drawing.Point(6, 19);
            this.rbDescHexBytes.Name = "rbDescHexBytes";
            this.rbDescHexBytes.Size = new System.Drawing.Size(73, 17);
            this.rbDescHexBytes.TabIndex = 0;
            this.rbDescHexBytes.TabStop = true;
            this.rbDescHexBytes.Tag = "";
            this.rbDescHexBytes.Text = "&Hex Bytes";
            this.rbDescHexBytes.UseVisualStyleBackColor = true;
            this.rbDescHexBytes.CheckedChanged += new System.EventHandler(this.rbDescDisplayType_CheckedChanged);
            // 
            // lblDescriptorValue
            // 
            this.lblDescriptorValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDescriptorValue.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblDescriptorValue.Location = new System.Drawing.Point(6, 16);
            this.lblDescriptorValue.Name = "lblDescriptorValue";
            this.lblDescriptorValue.Size = new System.Drawing.Size(628, 14);
            this.lblDescriptorValue.TabIndex = 0;
            this.lblDescriptorValue.Text = "These controls allow you to read and display a descriptor's value in a variety of ways. You can also write the value.";
            // 
            // tbDescriptorId
            // 
            this.tbDescriptorId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDescriptorId.Location = new System.Drawing.Point(523, 32);
            this.tbDescriptorId.Name = "tbDescriptorId";
            this.tbDescriptorId.ReadOnly = true;
            this.tbDescriptorId.Size = new System.Drawing.Size(123, 20);
            this.tbDescriptorId.TabIndex = 5;
            // 
            // lblDescriptorId
            // 
            this.lblDescriptorId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDescriptorId.AutoSize = true;
            this.lblDescriptorId.Location = new System.Drawing.Point(445, 35);
            this.lblDescriptorId.Name = "lblDescriptorId";
            this.lblDescriptorId.Size = new System.Drawing.Size(72, 13);
            this.lblDescriptorId.TabIndex = 4;
            this.lblDescriptorId.Text = "Descriptor ID:";
            // 
            // lblDescriptorUuid
            // 
            this.lblDescriptorUuid.AutoSize = true;
            this.lblDescriptorUuid.Location = new System.Drawing.Point(6, 35);
            this.lblDescriptorUuid.Name = "lblDescriptorUuid";
            this.lblDescriptorUuid.Size = new System.Drawing.Size(88, 13);
            this.lblDescriptorUuid.TabIndex = 2;
            this.lblDescriptorUuid.Text = "Descriptor UUID:";
            // 
            // tbDescriptorUuid
            // 
            this.tbDescriptorUuid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDescriptorUuid.Location = new System.Drawing.Point(100, 32);
            this.tbDescriptorUuid.Name = "tbDescriptorUuid";
            this.tbDescriptorUuid.ReadOnly = true;
            this.tbDescriptorUuid.Size = new System.Drawing.Size(339, 20);
            this.tbDescriptorUuid.TabIndex = 3;
            // 
            // tbDescriptorName
            // 
            this.tbDescriptorName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDescriptorName.Location = new System.Drawing.Point(101, 6);
            this.tbDescriptorName.Name = "tbDescriptorName";
            this.tbDescriptorName.ReadOnly = true;
            this.tbDescriptorName.Size = new System.Drawing.Size(545, 20);
            this.tbDescriptorName.TabIndex = 1;
            // 
            // lblDescriptorName
            // 
            this.lblDescriptorName.AutoSize = true;
            this.lblDescriptorName.Location = new System.Drawing.Point(6, 9);
            this.lblDescriptorName.Name = "lblDescriptorName";
            this.lblDescriptorName.Size = new System.Drawing.Size(89, 13);
            this.lblDescriptorName.TabIndex = 0;
            this.lblDescriptorName.Text = "Descriptor Name:";
            // 
            // lblBrowseOverlay
            // 
            this.lblBrowseOverlay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblBrowseOverlay.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBrowseOverlay.Location = new System.Drawing.Point(0, 0);
            this.lblBrowseOverlay.Name = "lblBrowseOverlay";
            this.lblBrowseOverlay.Size = new System.Drawing.Size(150, 46);
            this.lblBrowseOverlay.TabIndex = 0;
            this.lblBrowseOverlay.Text = "You must connect to a device before you can browse its data";
            this.lblBrowseOverlay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tabSubscribed
            // 
            this.tabSubscribed.Controls.Add(this.splitSubscribed);
            this.tabSubscribed.Location = new System.Drawing.Point(4, 22);
            this.tabSubscribed.Name = "tabSubscribed";
            this.tabSubscribed.Size = new System.Drawing.Size(1002, 454);
            this.tabSubscribed.TabIndex = 3;
            this.tabSubscribed.Text = "Subscribed Characteristics";
            this.tabSubscribed.ToolTipText = "The \"Subscribed Characteristics\" tab shows real-time updates of the values of all characteristics subscribed to in the \"Browse Data\" tab.";
            this.tabSubscribed.UseVisualStyleBackColor = true;
            // 
            // splitSubscribed
            // 
            this.splitSubscribed.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitSubscribed.IsSplitterFixed = true;
            this.splitSubscribed.Location = new System.Drawing.Point(0, 0);
            this.splitSubscribed.Name = "splitSubscribed";
            this.splitSubscribed.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitSubscribed.Panel1
            // 
            this.splitSubscribed.Panel1.AutoScroll = true;
            this.splitSubscribed.Panel1.Controls.Add(this.flowSubscribedCharacteristics);
            this.splitSubscribed.Panel1Collapsed = true;
            // 
            // splitSubscribed.Panel2
            // 
            this.splitSubscribed.Panel2.Controls.Add(this.lblSubscribedOverlay);
            this.splitSubscribed.Size = new System.Drawing.Size(1002, 454);
            this.splitSubscribed.SplitterDistance = 334;
            this.splitSubscribed.TabIndex = 0;
            this.splitSubscribed.TabStop = false;
            // 
            // flowSubscribedCharacteristics
            // 
            this.flowSubscribedCharacteristics.AutoSize = true;
            this.flowSubscribedCharacteristics.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowSubscribedCharacteristics.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowSubscribedCharacteristics.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowSubscribedCharacteristics.Location = new System.Drawing.Point(0, 0);
            this.flowSubscribedCharacteristics.Name = "flowSubscribedCharacteristics";
            this.flowSubscribedCharacteristics.Size = new System.Drawing.Size(150, 0);
            this.flowSubscribedCharacteristics.TabIndex = 0;
            this.flowSubscribedCharacteristics.WrapContents = false;
            this.flowSubscribedCharacteristics.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.flowSubscribedCharacteristics_ControlsChanged);
            this.flowSubscribedCharacteristics.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.flowSubscribedCharacteristics_ControlsChanged);
            // 
            // lblSubscribedOverlay
            // 
            this.lblSubscribedOverlay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSubscribedOverlay.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubscribedOverlay.Location = new System.Drawing.Point(0, 0);
            this.lblSubscribedOverlay.Name = "lblSubscribedOverlay";
            this.lblSubscribedOverlay.Size = new System.Drawing.Size(1002, 454);
            this.lblSubscribedOverlay.TabIndex = 0;
            this.lblSubscribedOverlay.Text = "Any characteristics you subscribe to in the \"Browse Data\" tab\r\nwill show up here, and their values will update in real time\r\n";
            this.lblSubscribedOverlay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tabLog
            // 
            this.tabLog.Controls.Add(this.btnPrintGattObjTree);
            this.tabLog.Controls.Add(this.tbLog);
            this.tabLog.Controls.Add(this.btnClearLog);
            this.tabLog.Controls.Add(this.cbLogAdvertisements);
            this.tabLog.Controls.Add(this.cbbLogLevel);
            this.tabLog.Controls.Add(this.lblLogLevel);
            this.tabLog.Location = new System.Drawing.Point(4, 22);
            this.tabLog.Name = "tabLog";
            this.tabLog.Size = new System.Drawing.Size(1002, 454);
            this.tabLog.TabIndex = 2;
            this.tabLog.Text = "Log";
            this.tabLog.ToolTipText = "The \"Log\" tab keeps a running log of all component operations.";
            this.tabLog.UseVisualStyleBackColor = true;
            // 
            // btnPrintGattObjTree
            // 
            this.btnPrintGattObjTree.Location = new System.Drawing.Point(756, 3);
            this.btnPrintGattObjTree.Name = "btnPrintGattObjTree";
            this.btnPrintGattObjTree.Size = new System.Drawing.Size(162, 23);
            this.btnPrintGattObjTree.TabIndex = 3;
            this.btnPrintGattObjTree.Text = "&Print GATT Object Tree Info";
            this.btnPrintGattObjTree.UseVisualStyleBackColor = true;
            this.btnPrintGattObjTree.Click += new System.EventHandler(this.btnPrintGattObjTree_Click);
            // 
            // tbLog
            // 
            this.tbLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLog.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbLog.Location = new System.Drawing.Point(0, 32);
            this.tbLog.MaxLength = 0;
            this.tbLog.Multiline = true;
            this.tbLog.Name = "tbLog";
            this.tbLog.ReadOnly = true;
            this.tbLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbLog.Size = new System.Drawing.Size(1002, 422);
            this.tbLog.TabIndex = 4;
            this.tbLog.VisibleChanged += new System.EventHandler(this.tbLog_VisibleChanged);
            // 
            // btnClearLog
            // 
            this.btnClearLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearLog.AutoSize = true;
            this.btnClearLog.Location = new System.Drawing.Point(924, 3);
            this.btnClearLog.Name = "btnClearLog";
            this.btnClearLog.Size = new System.Drawing.Size(75, 23);
            this.btnClearLog.TabIndex = 5;
            this.btnClearLog.Text = "&Clear Log";
            this.btnClearLog.UseVisualStyleBackColor = true;
            this.btnClearLog.Click += new System.EventHandler(this.btnClearLog_Click);
            // 
            // cbLogAdvertisements
            // 
            this.cbLogAdvertisements.AutoSize = true;
            this.cbLogAdvertisements.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbLogAdvertisements.Location = new System.Drawing.Point(192, 5);
            this.cbLogAdvertisements.Name = "cbLogAdvertisements";
            this.cbLogAdvertisements.Size = new System.Drawing.Size(122, 17);
            this.cbLogAdvertisements.TabIndex = 2;
            this.cbLogAdvertisements.Text = "Log &Advertisements:";
            this.cbLogAdvertisements.UseVisualStyleBackColor = true;
            // 
            // cbbLogLevel
            // 
            this.cbbLogLevel.FormattingEnabled = true;
            this.cbbLogLevel.Items.AddRange(new object[] {
            "None",
            "Info",
            "Verbose",
            "Debug"});
            this.cbbLogLevel.Location = new System.Drawing.Point(65, 3);
            this.cbbLogLevel.Name = "cbbLogLevel";
            this.cbbLogLevel.Size = new System.Drawing.Size(121, 21);
            this.cbbLogLevel.TabIndex = 1;
            this.cbbLogLevel.Text = "Debug";
            this.cbbLogLevel.SelectedIndexChanged += new System.EventHandler(this.cbbLogLevel_SelectedIndexChanged);
            // 
            // lblLogLevel
            // 
            this.lblLogLevel.AutoSize = true;
            this.lblLogLevel.Location = new System.Drawing.Point(2, 6);
            this.lblLogLevel.Name = "lblLogLevel";
            this.lblLogLevel.Size = new System.Drawing.Size(57, 13);
            this.lblLogLevel.TabIndex = 0;
            this.lblLogLevel.Text = "Log &Level:";
            // 
            // bleclient1
            // 
            this.bleclient1.About = "IP*Works! BLE 2016 [Build 6800]";
            this.bleclient1.InvokeThrough = this;
            this.bleclient1.OnAdvertisement += new nsoftware.IPWorksBLE.Bleclient.OnAdvertisementHandler(this.bleclient1_OnAdvertisement);
            this.bleclient1.OnConnected += new nsoftware.IPWorksBLE.Bleclient.OnConnectedHandler(this.bleclient1_OnConnected);
            this.bleclient1.OnDisconnected += new nsoftware.IPWorksBLE.Bleclient.OnDisconnectedHandler(this.bleclient1_OnDisconnected);
            this.bleclient1.OnDiscovered += new nsoftware.IPWorksBLE.Bleclient.OnDiscoveredHandler(this.bleclient1_OnDiscovered);
            this.bleclient1.OnError += new nsoftware.IPWorksBLE.Bleclient.OnErrorHandler(this.bleclient1_OnError);
            this.bleclient1.OnLog += new nsoftware.IPWorksBLE.Bleclient.OnLogHandler(this.bleclient1_OnLog);
            this.bleclient1.OnServerUpdate += new nsoftware.IPWorksBLE.Bleclient.OnServerUpdateHandler(this.bleclient1_OnServerUpdate);
            this.bleclient1.OnStartScan += new nsoftware.IPWorksBLE.Bleclient.OnStartScanHandler(this.bleclient1_OnStartScan);
            this.bleclient1.OnStopScan += new nsoftware.IPWorksBLE.Bleclient.OnStopScanHandler(this.bleclient1_OnStopScan);
            this.bleclient1.OnSubscribed += new nsoftware.IPWorksBLE.Bleclient.OnSubscribedHandler(this.bleclient1_OnSubscribed);
            this.bleclient1.OnUnsubscribed += new nsoftware.IPWorksBLE.Bleclient.OnUnsubscribedHandler(this.bleclient1_OnUnsubscribed);
            this.bleclient1.OnValue += new nsoftware.IPWorksBLE.Bleclient.OnValueHandler(this.bleclient1_OnValue);
            this.bleclient1.OnWriteResponse += new nsoftware.IPWorksBLE.Bleclient.OnWriteResponseHandler(this.bleclient1_OnWriteResponse);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCopyValue});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size(109, 26);
            // 
            // toolStripMenuItemCopyValue
            // 
            this.toolStripMenuItemCopyValue.Name = "toolStripMenuItemCopyValue";
            this.toolStripMenuItemCopyValue.Size = new System.Drawing.Size(108, 22);
            this.toolStripMenuItemCopyValue.Text = "&Copy Value";
            this.toolStripMenuItemCopyValue.Click += new System.EventHandler(this.toolStripMenuItemCopyValue_Click);
            // 
            // bleclientDemo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1034, 536);
            this.Controls.Add(this.tabCtrlMain);
            this.Controls.Add(this.lblInstructions);
            this.MinimumSize = new System.Drawing.Size(1050, 575);
            this.Name = "bleclientDemo";
            this.Text = "BLEClient Demo";
            this.tabCtrlMain.ResumeLayout(false);
            this.tabScanConnect.ResumeLayout(false);
            this.gbConnectCtrls.ResumeLayout(false);
            this.gbConnectCtrls.PerformLayout();
            this.gbScanCtrls.ResumeLayout(false);
            this.gbScanCtrls.PerformLayout();
            this.tabBrowse.ResumeLayout(false);
            this.splitBrowse.Panel1.ResumeLayout(false);
            this.splitBrowse.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitBrowse)).EndInit();
            this.splitBrowse.ResumeLayout(false);
            this.splitData.Panel1.ResumeLayout(false);
            this.splitData.Panel1.PerformLayout();
            this.splitData.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitData)).EndInit();
            this.splitData.ResumeLayout(false);
            this.tabCtrlGattData.ResumeLayout(false);
            this.tabGattServer.ResumeLayout(false);
            this.tabGattServer.PerformLayout();
            this.gbSrvDiscoverEverything.ResumeLayout(false);
            this.gbSrvDiscoverEverything.PerformLayout();
            this.gbSrvDiscovery.ResumeLayout(false);
            this.gbSrvDiscovery.PerformLayout();
            this.tabGattService.ResumeLayout(false);
            this.tabGattService.PerformLayout();
            this.tabCtrlSvcDiscovery.ResumeLayout(false);
            this.tabSvcDiscoverCharacteristics.ResumeLayout(false);
            this.tabSvcDiscoverCharacteristics.PerformLayout();
            this.tabSvcDiscoverInclServices.ResumeLayout(false);
            this.tabSvcDiscoverInclServices.PerformLayout();
            this.tabGattCharacteristic.ResumeLayout(false);
            this.tabGattCharacteristic.PerformLayout();
            this.gbCharacteristicValue.ResumeLayout(false);
            this.gbCharacteristicValue.PerformLayout();
            this.gbCharaDisplayValueAs.ResumeLayout(false);
            this.gbCharaDisplayValueAs.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCharacteristicValueFormatIdx)).EndInit();
            this.gbCharaDiscoverDescriptors.ResumeLayout(false);
            this.gbCharaDiscoverDescriptors.PerformLayout();
            this.tabGattDescriptor.ResumeLayout(false);
            this.tabGattDescriptor.PerformLayout();
            this.gbDescriptorValue.ResumeLayout(false);
            this.gbDescriptorValue.PerformLayout();
            this.gbDescDisplayValueAs.ResumeLayout(false);
            this.gbDescDisplayValueAs.PerformLayout();
            this.tabSubscribed.ResumeLayout(false);
            this.splitSubscribed.Panel1.ResumeLayout(false);
            this.splitSubscribed.Panel1.PerformLayout();
            this.splitSubscribed.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitSubscribed)).EndInit();
            this.splitSubscribed.ResumeLayout(false);
            this.tabLog.ResumeLayout(false);
            this.tabLog.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblInstructions;
        private System.Windows.Forms.TabControl tabCtrlMain;
        private System.Windows.Forms.TabPage tabScanConnect;
        private nsoftware.IPWorksBLE.Bleclient bleclient1;
        private System.Windows.Forms.TabPage tabLog;
        private System.Windows.Forms.CheckBox cbLogAdvertisements;
        private System.Windows.Forms.ComboBox cbbLogLevel;
        private System.Windows.Forms.Label lblLogLevel;
        private System.Windows.Forms.Button btnClearLog;
        private System.Windows.Forms.TextBox tbLog;
        private System.Windows.Forms.ListView lvwDevices;
        private System.Windows.Forms.ColumnHeader colServerId;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colRssi;
        private System.Windows.Forms.ColumnHeader colTxPower;
        private System.Windows.Forms.ColumnHeader colServiceUuids;
        private System.Windows.Forms.ColumnHeader colServicesWithData;
        private System.Windows.Forms.ColumnHeader colSolicitedServiceUuids;
        private System.Windows.Forms.ColumnHeader colManufacturerCompanyId;
        private System.Windows.Forms.ColumnHeader colManufacturerData;
        private System.Windows.Forms.ColumnHeader colConnectable;
        private System.Windows.Forms.GroupBox gbScanCtrls;
        private System.Windows.Forms.Button btnScan;
        private System.Windows.Forms.Label lblScanFilter;
        private System.Windows.Forms.CheckBox cbActiveScanning;
        private System.Windows.Forms.GroupBox gbConnectCtrls;
        private System.Windows.Forms.ToolTip ToolTip1;
        private System.Windows.Forms.Label lblBrowseOverlay;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.TextBox tbSelectedServerId;
        private System.Windows.Forms.Label lblSelectedServerId;
        private System.Windows.Forms.Button btnDisconnect;
        private System.Windows.Forms.Label lblCurrentlyConnectedTo;
        private System.Windows.Forms.TextBox tbConnectedServerId;
        private System.Windows.Forms.SplitContainer splitBrowse;
        private System.Windows.Forms.SplitContainer splitData;
        private System.Windows.Forms.TreeView treeGattObjects;
        private bleclientDemo.TabControlWithoutHeader tabCtrlGattData;
        private System.Windows.Forms.TabPage tabGattServer;
        private System.Windows.Forms.TabPage tabGattService;
        private System.Windows.Forms.TabPage tabGattCharacteristic;
        private System.Windows.Forms.TabPage tabGattDescriptor;
        private System.Windows.Forms.TextBox tbServerName;
        private System.Windows.Forms.Label lblServerName;
        private System.Windows.Forms.Label lblServerId;
        private System.Windows.Forms.TextBox tbServerId;
        private System.Windows.Forms.TabPage tabBrowse;
        private System.Windows.Forms.Button btnChooseScanUuids;
        private System.Windows.Forms.ListBox lbScanFilter;
        private System.Windows.Forms.GroupBox gbSrvDiscovery;
        private System.Windows.Forms.Label lblSrvDiscovery;
        private System.Windows.Forms.Button btnSrvChooseServiceUuids;
        private System.Windows.Forms.Button btnSrvDiscoverServices;
        private System.Windows.Forms.ListBox lbSrvServiceUuids;
        private System.Windows.Forms.Label lblSrvServiceUuids;
        private System.Windows.Forms.TabPage tabSubscribed;
        private System.Windows.Forms.TextBox tbServiceName;
        private System.Windows.Forms.Label lblServiceName;
        private System.Windows.Forms.TextBox tbServiceId;
        private System.Windows.Forms.Label lblServiceId;
        private System.Windows.Forms.Label lblServiceUuid;
        private System.Windows.Forms.TextBox tbServiceUuid;
        private System.Windows.Forms.Label lblServiceColorsNote;
        private System.Windows.Forms.TabControl tabCtrlSvcDiscovery;
        private System.Windows.Forms.TabPage tabSvcDiscoverCharacteristics;
        private System.Windows.Forms.Button btnSvcChooseCharacteristics;
        private System.Windows.Forms.Button btnSvcDiscoverCharacteristics;
        private System.Windows.Forms.ListBox lbSvcCharacteristicUuids;
        private System.Windows.Forms.Label lblSvcCharacteristicUuids;
        private System.Windows.Forms.Label lblSrvDiscoverCharacteristics;
        private System.Windows.Forms.TabPage tabSvcDiscoverInclServices;
        private System.Windows.Forms.Button btnSvcChooseInclServices;
        private System.Windows.Forms.Button btnSvcDiscoverInclServices;
        private System.Windows.Forms.ListBox lbSvcInclServiceUuids;
        private System.Windows.Forms.Label lblSvcInclServiceUuids;
        private System.Windows.Forms.Label lblSvcDiscoverInclServices;
        private System.Windows.Forms.GroupBox gbCharaDiscoverDescriptors;
        private System.Windows.Forms.Label lblCharaDiscoverDescriptors;
        private System.Windows.Forms.Button btnCharaDiscoverDescriptors;
        private System.Windows.Forms.TextBox tbCharacteristicUserDescription;
        private System.Windows.Forms.Label lblCharacteristicUserDescription;
        private System.Windows.Forms.TextBox tbCharacteristicId;
        private System.Windows.Forms.Label lblCharacteristicId;
        private System.Windows.Forms.Label lblCharacteristicUuid;
        private System.Windows.Forms.TextBox tbCharacteristicUuid;
        private System.Windows.Forms.TextBox tbCharacteristicName;
        private System.Windows.Forms.Label lblCharacteristicName;
        private System.Windows.Forms.TextBox tbCharacteristicFlags;
        private System.Windows.Forms.Label lblCharacteristicFlags;
        private System.Windows.Forms.Label lblCharacteristicValueFormatExponent;
        private System.Windows.Forms.Label lblCharacteristicValueFormatUnit;
        private System.Windows.Forms.TextBox tbCharacteristicValueFormatExponent;
        private System.Windows.Forms.TextBox tbCharacteristicValueFormatUnit;
        private System.Windows.Forms.TextBox tbCharacteristicValueFormatType;
        private System.Windows.Forms.Label lblCharacteristicValueFormats;
        private System.Windows.Forms.NumericUpDown numCharacteristicValueFormatIdx;
        private System.Windows.Forms.GroupBox gbCharacteristicValue;
        private System.Windows.Forms.Label lblCharacteristicValue;
        private System.Windows.Forms.GroupBox gbCharaDisplayValueAs;
        private System.Windows.Forms.RadioButton rbCharaNumber;
        private System.Windows.Forms.RadioButton rbCharaBoolean;
        private System.Windows.Forms.Button btnCustomizeCharaFormat;
        private System.Windows.Forms.RadioButton rbCharaHexBytes;
        private System.Windows.Forms.RadioButton rbCharaUTF16;
        private System.Windows.Forms.RadioButton rbCharaUTF8;
        private System.Windows.Forms.ComboBox cboCharaNumberType;
        private System.Windows.Forms.RadioButton rbCharaCustom;
        private System.Windows.Forms.Button btnCharaReadValue;
        private System.Windows.Forms.TextBox tbCharacteristicValue;
        private System.Windows.Forms.Button btnCharaWriteValue;
        private System.Windows.Forms.Button btnToggleSubscribe;
        private System.Windows.Forms.GroupBox gbDescriptorValue;
        private System.Windows.Forms.Button btnDescWriteValue;
        private System.Windows.Forms.Button btnDescReadValue;
        private System.Windows.Forms.TextBox tbDescriptorValue;
        private System.Windows.Forms.GroupBox gbDescDisplayValueAs;
        private System.Windows.Forms.RadioButton rbDescUTF16;
        private System.Windows.Forms.RadioButton rbDescUTF8;
        private System.Windows.Forms.ComboBox cboDescNumberType;
        private System.Windows.Forms.RadioButton rbDescNumber;
        private System.Windows.Forms.RadioButton rbDescBoolean;
        private System.Windows.Forms.RadioButton rbDescHexBytes;
        private System.Windows.Forms.Label lblDescriptorValue;
        private System.Windows.Forms.TextBox tbDescriptorId;
        private System.Windows.Forms.Label lblDescriptorId;
        private System.Windows.Forms.Label lblDescriptorUuid;
        private System.Windows.Forms.TextBox tbDescriptorUuid;
        private System.Windows.Forms.TextBox tbDescriptorName;
        private System.Windows.Forms.Label lblDescriptorName;
        private System.Windows.Forms.Button btnUpdateCharacteristicUserDescription;
        private System.Windows.Forms.Button btnCharaPostValue;
        private System.Windows.Forms.SplitContainer splitSubscribed;
        private System.Windows.Forms.Label lblSubscribedOverlay;
        private System.Windows.Forms.FlowLayoutPanel flowSubscribedCharacteristics;
        private System.Windows.Forms.RadioButton rbDescCustom;
        private System.Windows.Forms.Button btnCustomizeDescFormat;
        private System.Windows.Forms.Button btnPrintGattObjTree;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopyValue;
        private System.Windows.Forms.Label lblGattObjectsTree;
        private System.Windows.Forms.GroupBox gbSrvDiscoverEverything;
        private System.Windows.Forms.Label lblSrvDiscoverAll;
        private System.Windows.Forms.Button btnSrvDiscoverEverything;
    }
}
