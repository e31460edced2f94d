/*
 * A modal WinForms dialog edits a CustomFormat as an ordered list of parts, each shown as one row
 * of controls in a five-column TableLayoutPanel inside a scrolling panel. ShowForCustomFormat
 * stores the caller's format, takes a working copy, builds one row per part and then shows the
 * dialog; afterwards GetCustomFormat hands back the copy when the dialog closed with OK, or the
 * original otherwise. Every PartRow shares the form's partRows list and table, writes edits
 * straight into its own CustomFormatPart, and then calls back ValidateCustomFormat, which rebuilds
 * the copy's Parts from the rows in list order and shows the Validate result. Reordering and
 * deleting swap values between rows instead of moving controls, and WM_SETREDRAW hides the
 * intermediate states while a batch of changes is made.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace nsoftware.Demos
{
    public class CustomFormatBuilder : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblInstructions;
        private ToolTip toolTip1;
        private Button btnOk;
        private Button btnCancel;
        private Button btnReset;
        private Panel pnlTableParent;
        private TableLayoutPanel tableCustomFormatParts;
        private Label lblError;
        private Button btnAddPart;

        /// <summary>
        /// Format passed to ShowForCustomFormat; it is the source for every Reset and is what
        /// GetCustomFormat returns when the dialog is not accepted.
        /// </summary>
        private CustomFormat originalCustomFormat;
        /// <summary>
        /// Working copy made by CustomFormat.CopyFrom; its Parts list is cleared and refilled from
        /// the row order on every validation.
        /// </summary>
        private CustomFormat currCustomFormat;

        /// <summary>
        /// Win32 SendMessage, used only by SuspendDrawing and ResumeDrawing to send WM_SETREDRAW
        /// with a true or false redraw flag.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(System.IntPtr hWnd, int wMsg, bool wParam, int lParam);

        /// <summary>
        /// Message id for WM_SETREDRAW; wParam false stops a window from painting, true lets it
        /// paint again.
        /// </summary>
        private const int WM_SETREDRAW = 0x000B;

        /// <summary>
        /// Rows in display order: list index i is table row i. The same list object is handed to
        /// every PartRow so a row can find its neighbours and take part in swaps and deletes.
        /// </summary>
        private List<PartRow> partRows = new List<PartRow>();

        public CustomFormatBuilder()
        {
            InitializeComponent();
            // The designer leaves one empty placeholder row; clearing it means the first PartRow
            // lands in table row 0, matching its index in partRows.
            tableCustomFormatParts.RowCount = 0;
            tableCustomFormatParts.RowStyles.Clear();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomFormatBuilder));
            this.components = new System.ComponentModel.Container();
            this.lblInstructions = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnReset = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblError = new System.Windows.Forms.Label();
            this.tableCustomFormatParts = new System.Windows.Forms.TableLayoutPanel();
            this.btnAddPart = new System.Windows.Forms.Button();
            this.pnlTableParent = new System.Windows.Forms.Panel();
            this.pnlTableParent.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInstructions
            // 
            this.lblInstructions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInstructions.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblInstructions.Location = new System.Drawing.Point(12, 9);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(476, 81);
            this.lblInstructions.TabIndex = 0;
            this.lblInstructions.Text = resources.GetString("lblInstructions.Text");
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReset.Location = new System.Drawing.Point(494, 70);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 23);
            this.btnReset.TabIndex = 5;
            this.btnReset.Text = "Reset";
            this.toolTip1.SetToolTip(this.btnReset, "Resets the custom format builder to the state it was in when it was opened.");
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(494, 12);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(494, 41);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblError
            // 
            this.lblError.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblError.ForeColor = System.Drawing.Color.Red;
            this.lblError.Location = new System.Drawing.Point(12, 417);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(476, 29);
            this.lblError.TabIndex = 7;
            this.lblError.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableCustomFormatParts
            // 
            this.tableCustomFormatParts.AutoSize = true;
            this.tableCustomFormatParts.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableCustomFormatParts.ColumnCount = 5;
            this.tableCustomFormatParts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableCustomFormatParts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableCustomFormatParts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableCustomFormatParts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableCustomFormatParts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableCustomFormatParts.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableCustomFormatParts.Location = new System.Drawing.Point(0, 0);
            this.tableCustomFormatParts.Name = "tableCustomFormatParts";
            this.tableCustomFormatParts.RowCount = 1;
            this.tableCustomFormatParts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableCustomFormatParts.Size = new System.Drawing.Size(554, 0);
            this.tableCustomFormatParts.TabIndex = 8;
            // 
            // btnAddPart
            // 
            this.btnAddPart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddPart.Location = new System.Drawing.Point(494, 420);
            this.btnAddPart.Name = "btnAddPart";
            this.btnAddPart.Size = new System.Drawing.Size(75, 23);
            this.btnAddPart.TabIndex = 9;
            this.btnAddPart.Text = "Add Part";
            this.btnAddPart.UseVisualStyleBackColor = true;
            this.btnAddPart.Click += new System.EventHandler(this.btnAddPart_Click);
            // 
            // pnlTableParent
            // 
            this.pnlTableParent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlTableParent.AutoScroll = true;
            this.pnlTableParent.Controls.Add(this.tableCustomFormatParts);
            this.pnlTableParent.Location = new System.Drawing.Point(15, 99);
            this.pnlTableParent.Name = "pnlTableParent";
            this.pnlTableParent.Size = new System.Drawing.Size(554, 315);
            this.pnlTableParent.TabIndex = 10;
            // 
            // CustomFormatBuilder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(581, 455);
            this.ControlBox = false;
            this.Controls.Add(this.pnlTableParent);
            this.Controls.Add(this.btnAddPart);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblInstructions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomFormatBuilder";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Custom Format Builder";
            this.pnlTableParent.ResumeLayout(false);
            this.pnlTableParent.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Sets both format fields and builds the rows before entering the modal loop, so callers
        /// use this instead of calling ShowDialog directly.
        /// </summary>
        public DialogResult ShowForCustomFormat(CustomFormat customFormat)
        {
            this.originalCustomFormat = customFormat;
            this.currCustomFormat = CustomFormat.CopyFrom(originalCustomFormat);

            PopulateForCurrentCustomFormat();

            return ShowDialog();
        }

        public CustomFormat GetCustomFormat()
        {
            // Any result other than OK, including Cancel, yields the untouched original.
            if (DialogResult != DialogResult.OK)
            {
                return originalCustomFormat;
            }
            return currCustomFormat;
        }

        /// <summary>
        /// Rows are deleted from last to first: Delete on the final row skips its shifting loop and
        /// simply removes itself, so no values are swapped while clearing. One row is then added
        /// for each part, in order, and validation syncs Parts and the error label.
        /// </summary>
        private void PopulateForCurrentCustomFormat()
        {
            SuspendDrawing(pnlTableParent);
            for (int i = partRows.Count - 1; i >= 0; i--)
            {
                partRows[i].Delete();
            }
            foreach (CustomFormatPart part in currCustomFormat.Parts)
            {
                partRows.Add(new PartRow(part, partRows, tableCustomFormatParts, ValidateCustomFormat));
            }
            ResumeDrawing(pnlTableParent);

            ValidateCustomFormat();
        }

        /// <summary>
        /// One table row of five controls (Up, Down, length, display type, Delete) bound to a
        /// single CustomFormatPart. The row does not store its index; it looks itself up in
        /// parentList each time.
        /// </summary>
        private class PartRow
        {
            /// <summary>
            /// The setter is private because SwapValuesWith exchanges Part references between two
            /// rows.
            /// </summary>
            public CustomFormatPart Part { get; private set; }

            private List<PartRow> parentList;
            private TableLayoutPanel parentTable;
            /// <summary>
            /// The form's ValidateCustomFormat, called after every user change so Parts and the
            /// error text stay current.
            /// </summary>
            private Action revalidateAction;

            private Button btnUp;
            private Button btnDown;
            private Panel pnlLength;
            private Label lblLength;
            private NumericUpDown numLength;
            private Panel pnlDisplayType;
            private Label lblDisplayType;
            private ComboBox cboDisplayType;
            private Button btnDelete;

            /// <summary>
            /// Starts true so that filling in the initial values in the constructor does not write
            /// back into Part or revalidate; SwapValuesWith also raises it while it swaps.
            /// </summary>
            private bool suppressEvents = true;

            public PartRow(CustomFormatPart part, List<PartRow> parentList, TableLayoutPanel parentTable, Action revalidateAction)
            {
                this.Part = part;
                this.parentList = parentList;
                this.parentTable = parentTable;
                this.revalidateAction = revalidateAction;

                btnUp = new Button();
                btnDown = new Button();
                pnlLength = new Panel();
                lblLength = new Label();
                numLength = new NumericUpDown();
                pnlDisplayType = new Panel();
                lblDisplayType = new Label();
                cboDisplayType = new ComboBox();
                btnDelete = new Button();

                // Layout is held off on the table and panels while the controls are configured and
                // added, then resumed once the row is in place.
                parentTable.SuspendLayout();
                pnlLength.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(numLength)).BeginInit();
                pnlDisplayType.SuspendLayout();

                // 
                // btnUp
                // 
                btnUp.AutoSize = true;
                btnUp.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                btnUp.Dock = System.Windows.Forms.DockStyle.Fill;
                btnUp.Location = new System.Drawing.Point(3, 3);
                btnUp.Size = new System.Drawing.Size(31, 27);
                btnUp.TabIndex = 0;
                btnUp.Text = "Up";
                btnUp.UseVisualStyleBackColor = true;
                btnUp.Click += new EventHandler(BtnUp_Click);
                // 
                // btnDown
                // 
                btnDown.AutoSize = true;
                btnDown.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                btnDown.Dock = System.Windows.Forms.DockStyle.Fill;
                btnDown.Location = new System.Drawing.Point(40, 3);
                btnDown.Size = new System.Drawing.Size(45, 27);
                btnDown.TabIndex = 1;
                btnDown.Text = "Down";
                btnDown.UseVisualStyleBackColor = true;
                btnDown.Click += new EventHandler(BtnDown_Click);
                // 
                // pnlLength
                // 
                pnlLength.AutoSize = true;
                pnlLength.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                pnlLength.Controls.Add(lblLength);
                pnlLength.Controls.Add(numLength);
                pnlLength.Dock = DockStyle.Fill;
                pnlLength.Location = new System.Drawing.Point(91, 3);
                pnlLength.Size = new System.Drawing.Size(149, 27);
                pnlLength.MaximumSize = new System.Drawing.Size(149, 27);
                pnlLength.TabIndex = 2;
                // 
                // lblLength
                // 
                lblLength.Anchor = AnchorStyles.Left;
                lblLength.AutoSize = true;
                lblLength.Location = new System.Drawing.Point(3, 6);
                lblLength.Size = new System.Drawing.Size(65, 13);
                lblLength.TabIndex = 0;
                lblLength.Text = "Part Length:";
                // 
                // numLength
                // 
                numLength.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
                numLength.Location = new System.Drawing.Point(74, 3);
                numLength.Size = new System.Drawing.Size(72, 20);
                numLength.TabIndex = 1;
                numLength.ValueChanged += new EventHandler(NumLength_ValueChanged);
                numLength.MouseWheel += new MouseEventHandler(Scrollable_MouseWheel);
                // 
                // pnlDisplayType
                // 
                pnlDisplayType.AutoSize = true;
                pnlDisplayType.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                pnlDisplayType.Controls.Add(lblDisplayType);
                pnlDisplayType.Controls.Add(cboDisplayType);
                pnlDisplayType.Dock = DockStyle.Fill;
                pnlDisplayType.Location = new System.Drawing.Point(246, 3);
                pnlDisplayType.Size = new System.Drawing.Size(232, 27);
                pnlDisplayType.MaximumSize = new System.Drawing.Size(232, 27);
                pnlDisplayType.TabIndex = 3;
                // 
                // lblDisplayType
                // 
                lblDisplayType.Anchor = AnchorStyles.Left;
                lblDisplayType.AutoSize = true;
                lblDisplayType.Location = new System.Drawing.Point(3, 6);
                lblDisplayType.Size = new System.Drawing.Size(71, 13);
                lblDisplayType.TabIndex = 0;
                lblDisplayType.Text = "Display Type:";
                // 
                // cboDisplayType
                // 
                cboDisplayType.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
                cboDisplayType.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                cboDisplayType.AutoCompleteSource = AutoCompleteSource.ListItems;
                cboDisplayType.DropDownStyle = ComboBoxStyle.DropDownList;
                cboDisplayType.FormattingEnabled = true;
                // The selection at construction and the parsing in the change handler both go
                // through ValueFormatter using these exact strings.
                cboDisplayType.Items.AddRange(new object[] {
                "Hex Bytes",
                "Boolean",
                "UInt8",
                "UInt16",
                "UInt32",
                "UInt64",
                "SInt8",
                "SInt16",
                "SInt32",
                "SInt64",
                "Float32",
                "Float64",
                "UTF-8",
                "UTF-16"});
                cboDisplayType.Location = new System.Drawing.Point(77, 3);
                cboDisplayType.Size = new System.Drawing.Size(152, 21);
                cboDisplayType.TabIndex = 1;
                cboDisplayType.SelectionChangeCommitted += new EventHandler(CboDisplayType_SelectionChangeCommitted);
                cboDisplayType.MouseWheel += new MouseEventHandler(Scrollable_MouseWheel);
                // 
                // btnDelete
                // 
                btnDelete.AutoSize = true;
                btnDelete.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                btnDelete.Dock = System.Windows.Forms.DockStyle.Fill;
                btnDelete.Location = new System.Drawing.Point(506, 3);
                btnDelete.Size = new System.Drawing.Size(48, 27);
                btnDelete.TabIndex = 4;
                btnDelete.Text = "Delete";
                btnDelete.UseVisualStyleBackColor = true;
                btnDelete.Click += new EventHandler(BtnDelete_Click);

                // 
                // PartRow
                // 
                parentTable.RowCount += 1;
                int index = parentTable.RowCount - 1;
                parentTable.Controls.Add(btnUp, 0, index);
                parentTable.Controls.Add(btnDown, 1, index);
                parentTable.Controls.Add(pnlLength, 2, index);
                parentTable.Controls.Add(pnlDisplayType, 3, index);
                parentTable.Controls.Add(btnDelete, 4, index);
                parentTable.RowStyles.Add(new RowStyle());

                parentTable.ResumeLayout(false);
                parentTable.PerformLayout();
                pnlLength.ResumeLayout(false);
                pnlLength.PerformLayout();
                ((System.ComponentModel.ISupportInitialize)(this.numLength)).EndInit();
                pnlDisplayType.ResumeLayout(false);
                pnlDisplayType.PerformLayout();


                // Part.Length has to lie within the NumericUpDown's default 0 to 100 range, since
                // no bounds are set and an out-of-range Value throws ArgumentOutOfRangeException.
                numLength.Value = Part.Length;
                cboDisplayType.SelectedItem = ValueFormatter.DisplayTypeToString(Part.DisplayType);
                // From here on, user changes reach the handlers.
                suppressEvents = false;
            }

            /// <summary>
            /// Rather than tearing out this row's own controls, shifts this row's values to the end
            /// by swapping with each following row, then removes the last table row. Example with
            /// rows A, B, C and a Delete on A: a swap with B gives B, A, C; a swap with C gives B,
            /// C, A; the last row, now holding A's part, is removed. The row object that leaves the
            /// list is the last one, not necessarily this one.
            /// </summary>
            public void Delete()
            {
                //Move all other rows up one index.
                for (int i = parentList.IndexOf(this); i < parentList.Count - 1; i++)
                {
                    parentList[i].MoveDown();
                }

                //Remove the last object in the list and control references to it.
                PartRow last = parentList[parentList.Count - 1];
                parentTable.Controls.Remove(last.btnUp);
                parentTable.Controls.Remove(last.btnDown);
                parentTable.Controls.Remove(last.pnlLength);
                parentTable.Controls.Remove(last.pnlDisplayType);
                parentTable.Controls.Remove(last.btnDelete);
                // The RowStyles count is kept equal to RowCount, matching the one style added per
                // row in the constructor.
                parentTable.RowStyles.RemoveAt(parentTable.RowCount - 1);
                parentTable.RowCount -= 1;

                // Disposing each panel also disposes its child label and its NumericUpDown or
                // ComboBox.
                last.btnUp.Dispose();
                last.btnDown.Dispose();
                last.pnlLength.Dispose();
                last.pnlDisplayType.Dispose();
                last.btnDelete.Dispose();

                parentList.Remove(last);
            }

            /// <summary>
            /// A no-op on the first row; otherwise trades values with the row above, while the
            /// controls stay in their table cells.
            /// </summary>
            private void MoveUp()
            {
                int index = parentList.IndexOf(this);
                if (index == 0)
                {
                    return;
                }
                this.SwapValuesWith(parentList[index - 1]);
            }

            /// <summary>
            /// A no-op on the last row; otherwise trades values with the row below.
            /// </summary>
            private void MoveDown()
            {
                int index = parentList.IndexOf(this);
                if (index == parentList.Count - 1)
                {
                    return;
                }
                this.SwapValuesWith(parentList[index + 1]);
            }

            /// <summary>
            /// Swaps both the displayed values and the Part references, so each row's controls keep
            /// describing that row's own Part. Both rows suppress events because assigning
            /// numLength.Value raises ValueChanged, which would otherwise write a half-swapped
            /// length into the wrong Part.
            /// </summary>
            private void SwapValuesWith(PartRow other)
            {
                suppressEvents = other.suppressEvents = true;
                // The length is held as an int, so the decimal Value is converted for the
                // temporary.
                int tmpNum = (int)other.numLength.Value;
                other.numLength.Value = numLength.Value;
                numLength.Value = tmpNum;
                String tmpStr = (string)other.cboDisplayType.SelectedItem;
                other.cboDisplayType.SelectedItem = cboDisplayType.SelectedItem;
                cboDisplayType.SelectedItem = tmpStr;
                CustomFormatPart tmpPart = other.Part;
                other.Part = Part;
                Part = tmpPart;
                suppressEvents = other.suppressEvents = false;
            }

            /// <summary>
            /// Redraw is suspended on the scrolling panel while the values move; revalidateAction
            /// then rebuilds Parts in the new order.
            /// </summary>
            private void BtnUp_Click(object sender, EventArgs e)
            {
                if (suppressEvents)
                {
                    return;
                }
                SuspendDrawing(parentTable.Parent);
                parentTable.Enabled = false;
                MoveUp();
                parentTable.Enabled = true;
                ResumeDrawing(parentTable.Parent);
                revalidateAction();
            }

            /// <summary>
            /// Mirrors BtnUp_Click but moves the values one row down.
            /// </summary>
            private void BtnDown_Click(object sender, EventArgs e)
            {
                if (suppressEvents)
                {
                    return;
                }
                SuspendDrawing(parentTable.Parent);
                parentTable.Enabled = false;
                MoveDown();
                parentTable.Enabled = true;
                ResumeDrawing(parentTable.Parent);
                revalidateAction();
            }

            /// <summary>
            /// After Delete this row object may still be in the list, now holding the next part's
            /// values; validation reads whatever parts the remaining rows hold.
            /// </summary>
            private void BtnDelete_Click(object sender, EventArgs e)
            {
                if (suppressEvents)
                {
                    return;
                }
                SuspendDrawing(parentTable.Parent);
                parentTable.Enabled = false;
                Delete();
                parentTable.Enabled = true;
                ResumeDrawing(parentTable.Parent);
                revalidateAction();
            }

            /// <summary>
            /// Writes directly into the shared Part object, then revalidation re-reads every row.
            /// </summary>
            private void NumLength_ValueChanged(object sender, EventArgs e)
            {
                if (suppressEvents)
                {
                    return;
                }
                Part.Length = (int)numLength.Value;
                revalidateAction();
            }

            private void CboDisplayType_SelectionChangeCommitted(object sender, EventArgs e)
            {
                if (suppressEvents)
                {
                    return;
                }
                // Converts the selected display string back into a display type through
                // ValueFormatter.
                Part.DisplayType = ValueFormatter.ParseDisplayType((string)cboDisplayType.SelectedItem);
                revalidateAction();
            }

            /// <summary>
            /// A wheel event over the length box or a closed combo box is marked handled, so the
            /// wheel does not change the value. An open drop-down list still gets it.
            /// </summary>
            private void Scrollable_MouseWheel(object sender, MouseEventArgs e)
            {
                ComboBox combo = sender as ComboBox;
                if (combo == null || !combo.DroppedDown)
                {
                    // If the combobox is not dropped down, it doesn't need the event -- handle the event ourselves.
                    ((HandledMouseEventArgs)e).Handled = true;
                }
            }
        }

        /// <summary>
        /// Must be paired with ResumeDrawing on the same control, or the control stays unpainted;
        /// reading Handle creates the window handle if it does not exist yet.
        /// </summary>
        private static void SuspendDrawing(Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW, false, 0);
        }

        private static void ResumeDrawing(Control parent)
        {
            // Nothing was painted while redraw was off, so Refresh forces a full repaint.
            SendMessage(parent.Handle, WM_SETREDRAW, true, 0);
            parent.Refresh();
        }

        #region Event Handlers

        /// <summary>
        /// Validates again and keeps the dialog open while the error label has text; Validate
        /// returning an empty string counts as valid. Setting DialogResult closes the modal form.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            ValidateCustomFormat();
            if (lblError.Text.Length > 0)
            {
                return;
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// With the control box hidden, OK and Cancel are the dialog's visible ways to close.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Discards all edits by taking a fresh copy of the original and rebuilding every row from
        /// it.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            this.currCustomFormat = CustomFormat.CopyFrom(originalCustomFormat);
            PopulateForCurrentCustomFormat();
        }

        /// <summary>
        /// Appends a default part as the last row; the constructor places it in the next table row
        /// before it is added to the list.
        /// </summary>
        private void btnAddPart_Click(object sender, EventArgs e)
        {
            partRows.Add(new PartRow(new CustomFormatPart(), partRows, tableCustomFormatParts, ValidateCustomFormat));
            ValidateCustomFormat();
        }

        /// <summary>
        /// Parts is rebuilt from the row order each time, so adds, deletes and swaps show up
        /// without separate bookkeeping. The returned error text, empty when valid, drives the OK
        /// button.
        /// </summary>
        private void ValidateCustomFormat()
        {
            currCustomFormat.Parts.Clear();
            foreach (PartRow partRow in partRows)
            {
                currCustomFormat.Parts.Add(partRow.Part);
            }
            lblError.Text = currCustomFormat.Validate();
        }

        #endregion
    }
}
