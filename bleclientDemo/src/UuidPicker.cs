using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace nsoftware.Demos
{
	public partial class UuidPicker : Form
	{
		private const int UUIDTYPE_UNKNOWN = -1;
		private const int UUIDTYPE_SERVICE = 1;
		private const int UUIDTYPE_CHARACTERISTIC = 2;
		private const int UUIDTYPE_DESCRIPTOR = 3;

		private int currUuidType = UUIDTYPE_UNKNOWN; // Record type of currently selected UUIDs (SERVICE, CHARACTERISTIC or DESCRIPTOR)

		public UuidPicker()
		{
			InitializeComponent();
		}

		/// <summary>
		/// preSelectedUuids must not be null. A uuidType other than the three constants leaves the
		/// ComboBox empty.
		/// </summary>
		public DialogResult ShowForUuidType(int uuidType, List<GattUuid> preSelectedUuids)
		{
			// Clear inputs
			tb16Uuid.Text = tb32Uuid.Text = tb128Uuid.Text = "";
			cboStandardUuids.SelectedIndex = -1;
			cboStandardUuids.Items.Clear();

			// Clear out list of selected UUIDs
			lvwSelectedUuids.Items.Clear();

			// Populate list of selectable standard UUIDs (which omits those already selected)
			switch (uuidType)
			{
				case UUIDTYPE_SERVICE:
				{
					foreach (GattUuid uuid in GattUuidUtils.serviceUuids)
					{
						if (!preSelectedUuids.Contains(uuid))
							cboStandardUuids.Items.Add(uuid);
					}
					break;
				}

				case UUIDTYPE_CHARACTERISTIC:
				{
					foreach (GattUuid uuid in GattUuidUtils.characteristicUuids)
					{
						if (!preSelectedUuids.Contains(uuid))
							cboStandardUuids.Items.Add(uuid);
					}
					break;
				}

				case UUIDTYPE_DESCRIPTOR:
				{
					foreach (GattUuid uuid in GattUuidUtils.descriptorUuids)
					{
						if (!preSelectedUuids.Contains(uuid))
							cboStandardUuids.Items.Add(uuid);
					}
					break;
				}
			}

			// Add already selected Uuids to the list of selected Uuids
			foreach(GattUuid uuid in preSelectedUuids)
			{
				AddSelectedUuid(uuid);
			}

			// Save which uuidType these UUIDs represent
			currUuidType = uuidType;

			// Show modal dialog
			return ShowDialog();
		}

		// Public method to get selected UUIDs (if any)
		public List<GattUuid> GetSelectedUuids()
		{
			List<GattUuid> selectedUuids = new List<GattUuid>();
			foreach (ListViewItem item in lvwSelectedUuids.Items)
			{
				selectedUuids.Add((GattUuid)item.Tag);
			}

			return selectedUuids;
		}

		// Adds a newly selected UUID -- removing it from the ComboBox to prevent adding it twice
		private void AddSelectedUuid(GattUuid gattUuid)
		{
			if (gattUuid == null)
				return;

			// The UUID leaves the ComboBox before the duplicate check, so a standard UUID that is
			// already selected still cannot be offered again.
			cboStandardUuids.Items.Remove(gattUuid);

			if (GetSelectedUuids().Contains(gattUuid))
				return;

			ListViewItem lvi = new ListViewItem(new string[] { gattUuid.Uuid, gattUuid.Name });
			lvi.Tag = gattUuid;
			lvwSelectedUuids.Items.Add(lvi);
		}

		// Removes from list of selected UUIDs -- putting back in ComboBox if the UUID is a standard UUID (had been removed before being added)
		private void RemoveSelectedUuid(GattUuid gattUuid)
		{
			if (GattUuidUtils.IsStandardUuid(gattUuid, currUuidType))
				cboStandardUuids.Items.Add(gattUuid);
		}

		#region Event Handlers
		private void btnAddStandardUuid_Click(object sender, EventArgs e)
		{
			GattUuid uuid = (GattUuid)cboStandardUuids.SelectedItem;
			// Nothing selected gives a null uuid, which AddSelectedUuid ignores.
			cboStandardUuids.SelectedIndex = -1;

			AddSelectedUuid(uuid);
		}

		private void btnAddCustomUuid_Click(object sender, EventArgs e)
		{
			// Any sender other than the 16- or 32-bit buttons maps to the 128-bit box.
			TextBox tb = ((sender == btnAdd16Uuid) ? tb16Uuid : ((sender == btnAdd32Uuid) ? tb32Uuid : tb128Uuid));
			string newUuid = GattUuidUtils.NormalizeUuidStr(tb.Text);
			if (newUuid != null)
			{
				string newUuidNiceName = GattUuidUtils.GetNiceName(newUuid);
				// A nice name equal to the UUID string is blanked so that ToString shows the bare
				// UUID.
				if (newUuidNiceName.Equals(newUuid))
					newUuidNiceName = ""; // No nice name
				AddSelectedUuid(new GattUuid(newUuid, newUuidNiceName));

				tb.Text = "";
			}
		}

		private void lvwSelectedUuids_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				foreach (ListViewItem lvi in lvwSelectedUuids.SelectedItems)
				{
					RemoveSelectedUuid((GattUuid)lvi.Tag);
					lvi.Remove();
				}

				e.Handled = true;
			}
		}

		private void tbCustomUuid_Enter(object sender, EventArgs e)
		{
			// While a custom UUID box has focus, Enter must add that UUID rather than close the
			// dialog through OK, so the AcceptButton is detached until Leave.
			AcceptButton = null;
		}

		private void tbCustomUuid_Leave(object sender, EventArgs e)
		{
			AcceptButton = btnOk;
		}

		private void tbCustomUuid_KeyPress(object sender, KeyPressEventArgs ev)
		{
			if (ev.KeyChar == '\r')
			{
				if (sender == tb16Uuid)
					btnAdd16Uuid.PerformClick();
				else if (sender == tb32Uuid)
					btnAdd32Uuid.PerformClick();
				else
					btnAdd128Uuid.PerformClick();

				ev.Handled = true;
			}

			// Only backspace (8), '.' and hex digits get through; every other key, including the
			// Enter handled above, is swallowed.
			if ((ev.KeyChar != 8) && (ev.KeyChar != '.') && (!IsHexDigit(ev.KeyChar)))
			{
				ev.Handled = true;
			}
		}

		private static bool IsHexDigit(Char chr)
		{
			return (('0' <= chr) && (chr <= '9')) ||
				(('a' <= chr) && (chr <= 'f')) ||
				(('A' <= chr) && (chr <= 'F'));
		}
		#endregion
	}

	public class GattUuid
	{
		private string uuid;
		private string name;

		public GattUuid(string uuid, string name)
		{
			this.uuid = uuid;
			this.name = name;
		}

		public string Uuid
		{
			get { return uuid; }
			set { uuid = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Because equality compares ToString output, the same Uuid with different Names gives
		/// unequal objects.
		/// </summary>
		public override bool Equals(object obj)
		{
			// Use string representation to determine equality - since the server can have multiple Uuids with the same Name
			if (obj is GattUuid)
				return this.ToString().Equals(obj.ToString());
			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			// Use same logic as equality method to determine hashcode
			return this.ToString().GetHashCode();
		}

		public override string ToString()
		{
			// e.g. Name "Battery" and Uuid "180F" give "Battery  [180F]"; an empty name gives
			// "180F".
			return String.IsNullOrEmpty(name) ? Uuid : (Name + "  [" + Uuid + "]");
		}
	}

	public class GattUuidCollection : KeyedCollection<string , GattUuid>
	{
		// We use Uuid as the key because GattUuid.Equals() is overridden to use both Uuid and Name
		// -- so we cannot use that as basis for determining uniqueness within the collection potentially resulting in duplicate keys
		protected override string GetKeyForItem(GattUuid item)
		{
			return item.Uuid;
		}
	}
}
