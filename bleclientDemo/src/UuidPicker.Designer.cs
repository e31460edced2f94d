namespace nsoftware.Demos
{
	partial class UuidPicker
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UuidPicker));
			this.lblInstructions = new System.Windows.Forms.Label();
			this.gbUuidSelectors = new System.Windows.Forms.GroupBox();
			this.btnAdd128Uuid = new System.Windows.Forms.Button();
			this.tb128Uuid = new System.Windows.Forms.TextBox();
			this.lbl128Uuid = new System.Windows.Forms.Label();
			this.btnAdd32Uuid = new System.Windows.Forms.Button();
			this.tb32Uuid = new System.Windows.Forms.TextBox();
			this.lbl32Uuid = new System.Windows.Forms.Label();
			this.btnAdd16Uuid = new System.Windows.Forms.Button();
			this.tb16Uuid = new System.Windows.Forms.TextBox();
			this.lbl16Uuid = new System.Windows.Forms.Label();
			this.lblStandardUuids = new System.Windows.Forms.Label();
			this.btnAddStandardUuid = new System.Windows.Forms.Button();
			this.cboStandardUuids = new System.Windows.Forms.ComboBox();
			this.gbSelectedUuids = new System.Windows.Forms.GroupBox();
			this.lvwSelectedUuids = new System.Windows.Forms.ListView();
			this.colUuid = new System.Windows.Forms.ColumnHeader();
			this.colName = new System.Windows.Forms.ColumnHeader();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.gbUuidSelectors.SuspendLayout();
			this.gbSelectedUuids.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblInstructions
			// 
			this.lblInstructions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblInstructions.ForeColor = System.Drawing.SystemColors.Highlight;
			this.lblInstructions.Location = new System.Drawing.Point(12, 9);
			this.lblInstructions.Name = "lblInstructions";
			this.lblInstructions.Size = new System.Drawing.Size(476, 39);
			this.lblInstructions.TabIndex = 0;
			this.lblInstructions.Text = resources.GetString("lblInstructions.Text");
			// 
			// gbUuidSelectors
			// 
			this.gbUuidSelectors.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbUuidSelectors.Controls.Add(this.btnAdd128Uuid);
			this.gbUuidSelectors.Controls.Add(this.tb128Uuid);
			this.gbUuidSelectors.Controls.Add(this.lbl128Uuid);
			this.gbUuidSelectors.Controls.Add(this.btnAdd32Uuid);
			this.gbUuidSelectors.Controls.Add(this.tb32Uuid);
			this.gbUuidSelectors.Controls.Add(this.lbl32Uuid);
			this.gbUuidSelectors.Controls.Add(this.btnAdd16Uuid);
			this.gbUuidSelectors.Controls.Add(this.tb16Uuid);
			this.gbUuidSelectors.Controls.Add(this.lbl16Uuid);
			this.gbUuidSelectors.Controls.Add(this.lblStandardUuids);
			this.gbUuidSelectors.Controls.Add(this.btnAddStandardUuid);
			this.gbUuidSelectors.Controls.Add(this.cboStandardUuids);
			this.gbUuidSelectors.Location = new System.Drawing.Point(12, 51);
			this.gbUuidSelectors.Name = "gbUuidSelectors";
			this.gbUuidSelectors.Size = new System.Drawing.Size(557, 136);
			this.gbUuidSelectors.TabIndex = 1;
			this.gbUuidSelectors.TabStop = false;
			this.gbUuidSelectors.Text = "Select or Manually Enter UUIDs";
			// 
			// btnAdd128Uuid
			// 
			this.btnAdd128Uuid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAdd128Uuid.Location = new System.Drawing.Point(517, 103);
			this.btnAdd128Uuid.Name = "btnAdd128Uuid";
			this.btnAdd128Uuid.Size = new System.Drawing.Size(37, 23);
			this.btnAdd128Uuid.TabIndex = 11;
			this.btnAdd128Uuid.Text = "Add";
			this.btnAdd128Uuid.UseVisualStyleBackColor = true;
			this.btnAdd128Uuid.Click += new System.EventHandler(this.btnAddCustomUuid_Click);
			// 
			// tb128Uuid
			// 
			this.tb128Uuid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tb128Uuid.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.tb128Uuid.Location = new System.Drawing.Point(116, 105);
			this.tb128Uuid.Name = "tb128Uuid";
			this.tb128Uuid.Size = new System.Drawing.Size(392, 20);
			this.tb128Uuid.TabIndex = 10;
			this.toolTip1.SetToolTip(this.tb128Uuid, "A 128-bit UUID, entered as 32 hex digits");
			this.tb128Uuid.Enter += new System.EventHandler(this.tbCustomUuid_Enter);
			this.tb128Uuid.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbCustomUuid_KeyPress);
			this.tb128Uuid.Leave += new System.EventHandler(this.tbCustomUuid_Leave);
			// 
			// lbl128Uuid
			// 
			this.lbl128Uuid.AutoSize = true;
			this.lbl128Uuid.Location = new System.Drawing.Point(6, 108);
			this.lbl128Uuid.Name = "lbl128Uuid";
			this.lbl128Uuid.Size = new System.Drawing.Size(110, 13);
			this.lbl128Uuid.TabIndex = 9;
			this.lbl128Uuid.Text = "Custom 128-bit UUID:";
			// 
			// btnAdd32Uuid
			// 
			this.btnAdd32Uuid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAdd32Uuid.Location = new System.Drawing.Point(517, 69);
			this.btnAdd32Uuid.Name = "btnAdd32Uuid";
			this.btnAdd32Uuid.Size = new System.Drawing.Size(37, 23);
			this.btnAdd32Uuid.TabIndex = 8;
			this.btnAdd32Uuid.Text = "Add";
			this.btnAdd32Uuid.UseVisualStyleBackColor = true;
			this.btnAdd32Uuid.Click += new System.EventHandler(this.btnAddCustomUuid_Click);
			// 
			// tb32Uuid
			// 
			this.tb32Uuid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tb32Uuid.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.tb32Uuid.Location = new System.Drawing.Point(408, 71);
			this.tb32Uuid.Name = "tb32Uuid";
			this.tb32Uuid.Size = new System.Drawing.Size(100, 20);
			this.tb32Uuid.TabIndex = 7;
			this.toolTip1.SetToolTip(this.tb32Uuid, "A 32-bit UUID, entered as 8 hex digits");
			this.tb32Uuid.Enter += new System.EventHandler(this.tbCustomUuid_Enter);
			this.tb32Uuid.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbCustomUuid_KeyPress);
			this.tb32Uuid.Leave += new System.EventHandler(this.tbCustomUuid_Leave);
			// 
			// lbl32Uuid
			// 
			this.lbl32Uuid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lbl32Uuid.AutoSize = true;
			this.lbl32Uuid.Location = new System.Drawing.Point(298, 74);
			this.lbl32Uuid.Name = "lbl32Uuid";
			this.lbl32Uuid.Size = new System.Drawing.Size(104, 13);
			this.lbl32Uuid.TabIndex = 6;
			this.lbl32Uuid.Text = "Custom 32-bit UUID:";
			// 
			// btnAdd16Uuid
			// 
			this.btnAdd16Uuid.Location = new System.Drawing.Point(226, 69);
			this.btnAdd16Uuid.Name = "btnAdd16Uuid";
			this.btnAdd16Uuid.Size = new System.Drawing.Size(37, 23);
			this.btnAdd16Uuid.TabIndex = 5;
			this.btnAdd16Uuid.Text = "Add";
			this.btnAdd16Uuid.UseVisualStyleBackColor = true;
			this.btnAdd16Uuid.Click += new System.EventHandler(this.btnAddCustomUuid_Click);
			// 
			// tb16Uuid
			// 
			this.tb16Uuid.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.tb16Uuid.Location = new System.Drawing.Point(116, 71);
			this.tb16Uuid.Name = "tb16Uuid";
			this.tb16Uuid.Size = new System.Drawing.Size(100, 20);
			this.tb16Uuid.TabIndex = 4;
			this.toolTip1.SetToolTip(this.tb16Uuid, "A 16-bit UUID, entered as 4 hex digits");
			this.tb16Uuid.Enter += new System.EventHandler(this.tbCustomUuid_Enter);
			this.tb16Uuid.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbCustomUuid_KeyPress);
			this.tb16Uuid.Leave += new System.EventHandler(this.tbCustomUuid_Leave);
			// 
			// lbl16Uuid
			// 
			this.lbl16Uuid.AutoSize = true;
			this.lbl16Uuid.Location = new System.Drawing.Point(6, 74);
			this.lbl16Uuid.Name = "lbl16Uuid";
			this.lbl16Uuid.Size = new System.Drawing.Size(104, 13);
			this.lbl16Uuid.TabIndex = 3;
			this.lbl16Uuid.Text = "Custom 16-bit UUID:";
			// 
			// lblStandardUuids
			// 
			this.lblStandardUuids.AutoSize = true;
			this.lblStandardUuids.Location = new System.Drawing.Point(6, 18);
			this.lblStandardUuids.Name = "lblStandardUuids";
			this.lblStandardUuids.Size = new System.Drawing.Size(88, 13);
			this.lblStandardUuids.TabIndex = 2;
			this.lblStandardUuids.Text = "Standard UUIDs:";
			// 
			// btnAddStandardUuid
			// 
			this.btnAddStandardUuid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAddStandardUuid.Location = new System.Drawing.Point(517, 35);
			this.btnAddStandardUuid.Name = "btnAddStandardUuid";
			this.btnAddStandardUuid.Size = new System.Drawing.Size(37, 23);
			this.btnAddStandardUuid.TabIndex = 1;
			this.btnAddStandardUuid.Text = "Add";
			this.btnAddStandardUuid.UseVisualStyleBackColor = true;
			this.btnAddStandardUuid.Click += new System.EventHandler(this.btnAddStandardUuid_Click);
			// 
			// cboStandardUuids
			// 
			this.cboStandardUuids.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cboStandardUuids.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cboStandardUuids.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboStandardUuids.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboStandardUuids.Location = new System.Drawing.Point(6, 36);
			this.cboStandardUuids.Name = "cboStandardUuids";
			this.cboStandardUuids.Size = new System.Drawing.Size(506, 21);
			this.cboStandardUuids.Sorted = true;
			this.cboStandardUuids.TabIndex = 0;
			// 
			// gbSelectedUuids
			// 
			this.gbSelectedUuids.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbSelectedUuids.Controls.Add(this.lvwSelectedUuids);
			this.gbSelectedUuids.Location = new System.Drawing.Point(12, 193);
			this.gbSelectedUuids.Name = "gbSelectedUuids";
			this.gbSelectedUuids.Size = new System.Drawing.Size(557, 250);
			this.gbSelectedUuids.TabIndex = 2;
			this.gbSelectedUuids.TabStop = false;
			this.gbSelectedUuids.Text = "Selected UUIDs";
			// 
			// lvwSelectedUuids
			// 
			this.lvwSelectedUuids.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colUuid,
            this.colName});
			this.lvwSelectedUuids.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvwSelectedUuids.FullRowSelect = true;
			this.lvwSelectedUuids.GridLines = true;
			this.lvwSelectedUuids.Location = new System.Drawing.Point(3, 16);
			this.lvwSelectedUuids.Name = "lvwSelectedUuids";
			this.lvwSelectedUuids.Size = new System.Drawing.Size(551, 231);
			this.lvwSelectedUuids.TabIndex = 0;
			this.lvwSelectedUuids.UseCompatibleStateImageBehavior = false;
			this.lvwSelectedUuids.View = System.Windows.Forms.View.Details;
			this.lvwSelectedUuids.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lvwSelectedUuids_KeyUp);
			// 
			// colUuid
			// 
			this.colUuid.Text = "UUID";
			this.colUuid.Width = 270;
			// 
			// colName
			// 
			this.colName.Text = "Name";
			this.colName.Width = 270;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(494, 4);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(494, 33);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// UuidPicker
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(581, 455);
			this.ControlBox = false;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.gbSelectedUuids);
			this.Controls.Add(this.gbUuidSelectors);
			this.Controls.Add(this.lblInstructions);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UuidPicker";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "UUID Picker";
			this.gbUuidSelectors.ResumeLayout(false);
			this.gbUuidSelectors.PerformLayout();
			this.gbSelectedUuids.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Label lblInstructions;
		private System.Windows.Forms.GroupBox gbUuidSelectors;
		private System.Windows.Forms.GroupBox gbSelectedUuids;
		private System.Windows.Forms.ListView lvwSelectedUuids;
		private System.Windows.Forms.ColumnHeader colUuid;
		private System.Windows.Forms.ColumnHeader colName;
		private System.Windows.Forms.Label lblStandardUuids;
		private System.Windows.Forms.Button btnAddStandardUuid;
		private System.Windows.Forms.ComboBox cboStandardUuids;
		private System.Windows.Forms.Button btnAdd128Uuid;
		private System.Windows.Forms.TextBox tb128Uuid;
		private System.Windows.Forms.Label lbl128Uuid;
		private System.Windows.Forms.Button btnAdd32Uuid;
		private System.Windows.Forms.TextBox tb32Uuid;
		private System.Windows.Forms.Label lbl32Uuid;
		private System.Windows.Forms.Button btnAdd16Uuid;
		private System.Windows.Forms.TextBox tb16Uuid;
		private System.Windows.Forms.Label lbl16Uuid;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
	}
}
