/*
 * Lists the clock rows, shows the selected one in the edit fields and saves, deletes or tests it.
 * Load fills the clock type and time zone lists first, because LoadClocks and the field setters
 * look up positions in m_TypeIds and m_ZoneKeys. The clock of type 0 is kept apart in m_AllClocks
 * and is not listed. m_Current holds the clock whose fields are shown, and null means a new clock,
 * so Save inserts instead of updating. Each save or delete reloads the list and clears the fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CyvaVik;
using Pelmevia.Clocks;
using Pelmevia.DataAccess;
using Pelmevia.Generated;

namespace ClockSetup
{
	/// <summary>
	/// Lists and edits the time clocks (rows of clock): name, network address, type (clock_types),
	/// time zone, active and automatic download. The port is the one of the clock type
	/// (ClockUtils.GetDefaultClockPort); it is not stored. Test connects to the clock.
	/// Opens the download and time sync schedules (FormAutomatic) of the selected clock, or of every clock (the
	/// Time Server's "&lt;All Clocks&gt;" row, clock_type 0, not listed) when none is selected, and turns the
	/// Time Server's clock polling, which runs those schedules, on and off.
	/// </summary>
	public class FormClockSetup : System.Windows.Forms.Form
	{
		/// <summary>The ESI edition: its name is in the window title.</summary>
		public bool SupportsESI = false;

		/// <summary>
		/// Listed clocks in list view order, since LoadClocks adds one item per clock in sequence;
		/// the selection handler indexes this list by the list view's selected index.
		/// </summary>
		private List<WtClock> m_Clocks = new List<WtClock>();
		/// <summary>
		/// Kept in parallel with m_TypeNames and the cbType items: position i in each is the same
		/// clock type.
		/// </summary>
		private List<int> m_TypeIds = new List<int>();
		private List<string> m_TypeNames = new List<string>();
		/// <summary>
		/// Position i is the key of cbTimeZone item i; Save stores the key, not the display name.
		/// </summary>
		private List<string> m_ZoneKeys = new List<string>();
		/// <summary>
		/// Null while a new clock is being entered; set by selecting a row in the list.
		/// </summary>
		private WtClock m_Current = null;
		private WtClock m_AllClocks = null;

		private System.Windows.Forms.ListView lvClocks;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.TextBox tbDescription;
		private System.Windows.Forms.Label lblIpAddress;
		private System.Windows.Forms.TextBox tbIpAddress;
		private System.Windows.Forms.Label lblType;
		private System.Windows.Forms.ComboBox cbType;
		private System.Windows.Forms.Label lblPort;
		private System.Windows.Forms.Label lblPortValue;
		private System.Windows.Forms.Label lblTimeZone;
		private System.Windows.Forms.ComboBox cbTimeZone;
		private System.Windows.Forms.CheckBox ckActive;
		private System.Windows.Forms.CheckBox ckAutoPoll;
		private System.Windows.Forms.Button btnTest;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnDownloadSchedules;
		private System.Windows.Forms.Button btnSyncSchedules;
		private System.Windows.Forms.CheckBox ckPolling;

		public FormClockSetup()
		{
			InitializeComponent();
		}

		private void FormClockSetup_Load(object sender, System.EventArgs e)
		{
			// SupportsESI is read at load and not in the constructor, so a caller can set it after
			// constructing the form and before showing it.
			Text = (SupportsESI ? "ESI TimeLine" : "WaspTime") + " Clock Setup";

			// Must run before LoadClocks, which turns type ids into names through m_TypeIds.
			LoadClockTypes();
			foreach (string sKey in Pelmevia.Utility.TimeZoneInfo.GetStaticTimeZones().Keys)
			{
				m_ZoneKeys.Add(sKey);
				cbTimeZone.Items.Add(Pelmevia.Utility.TimeZoneInfo.GetTimeZoneDisplayName(sKey));
			}
			LoadClocks();
			NewClock();
			// The handler is attached only after the initial value is set, so showing the current
			// state does not send EnableClockPolling to the server.
			ckPolling.Checked = Members.m_RemoteObject.GetServerProperties().bPollingClocks;
			ckPolling.CheckedChanged += new System.EventHandler(this.ckPolling_CheckedChanged);
		}

		private void LoadClockTypes()
		{
			WtSqlSelect wss = new WtSqlSelect();
			wss.AddSelectColumn("clock_type_id");
			wss.AddSelectColumn("clock_type_description");
			wss.AddFromTable("clock_types");
			WtSqlResults wsr = wss.ExecuteSql();
			for (int i = 0; i < wsr.RowCount; i++)
			{
				m_TypeIds.Add(wsr.GetValueAsInt("clock_type_id", i));
				m_TypeNames.Add(wsr.GetValueAsString("clock_type_description", i));
				cbType.Items.Add(wsr.GetValueAsString("clock_type_description", i));
			}
		}

		private void LoadClocks()
		{
			m_Clocks = new WtClock().RetrieveArray();
			m_AllClocks = m_Clocks.Find(c => c.ClockType == 0);
			// Removing the type 0 row keeps m_Clocks in step with the list view items.
			m_Clocks.Remove(m_AllClocks);
			lvClocks.Items.Clear();
			foreach (WtClock clock in m_Clocks)
			{
				int nType = m_TypeIds.IndexOf(clock.ClockType);
				ListViewItem item = new ListViewItem(clock.ClockDescription);
				item.SubItems.Add(clock.ClockIpAddress);
				// A type id with no clock_types row is shown as its number, e.g. "7".
				item.SubItems.Add(nType >= 0 ? m_TypeNames[nType] : clock.ClockType.ToString());
				item.SubItems.Add(clock.ClockTimeZone);
				item.SubItems.Add(clock.ClockActiveInd == 1 ? "Yes" : "No");
				lvClocks.Items.Add(item);
			}
		}

		private void NewClock()
		{
			m_Current = null;
			tbDescription.Text = "";
			tbIpAddress.Text = "";
			// Setting the index raises cbType_SelectedIndexChanged, which fills in the port label.
			cbType.SelectedIndex = cbType.Items.Count > 0 ? 0 : -1;
			// IndexOf gives -1 when the local zone key is not among the loaded keys; the combo is
			// then left empty and Save asks for a time zone.
			cbTimeZone.SelectedIndex = m_ZoneKeys.IndexOf(Pelmevia.Utility.TimeZoneInfo.LocalTimeZoneKey);
			ckActive.Checked = true;
			ckAutoPoll.Checked = true;
			btnDelete.Enabled = false;
		}

		private void lvClocks_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Clearing the selection (for example from btnNew_Click) raises this event with
			// nothing selected; the fields are then left as they are.
			if (lvClocks.SelectedIndices.Count == 0)
				return;
			m_Current = m_Clocks[lvClocks.SelectedIndices[0]];
			tbDescription.Text = m_Current.ClockDescription;
			tbIpAddress.Text = m_Current.ClockIpAddress;
			// A type not in m_TypeIds gives -1, an empty combo, so the clock cannot be saved until
			// a type is picked.
			cbType.SelectedIndex = m_TypeIds.IndexOf(m_Current.ClockType);
			// A null zone becomes "", which is matched like any other key.
			cbTimeZone.SelectedIndex = m_ZoneKeys.IndexOf(m_Current.ClockTimeZone ?? "");
			ckActive.Checked = m_Current.ClockActiveInd == 1;
			ckAutoPoll.Checked = m_Current.ClockAutoPoll == 1;
			btnDelete.Enabled = true;
		}

		private void cbType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// With no type selected, the port shown is the default port for type 0.
			int nType = cbType.SelectedIndex >= 0 ? m_TypeIds[cbType.SelectedIndex] : 0;
			lblPortValue.Text = ClockUtils.GetDefaultClockPort(nType).ToString();
		}

		private void btnNew_Click(object sender, System.EventArgs e)
		{
			lvClocks.SelectedItems.Clear();
			NewClock();
		}

		private void btnTest_Click(object sender, System.EventArgs e)
		{
			// The test uses the type now chosen in the combo and the address as typed, not the
			// values stored for the clock.
			int nType = cbType.SelectedIndex >= 0 ? m_TypeIds[cbType.SelectedIndex] : 0;
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// Success means only that DetermineClockType returned without throwing; any
				// exception is reported with its message.
				new WtClockMgr().DetermineClockType(tbIpAddress.Text.Trim(), ClockUtils.GetDefaultClockPort(nType));
				this.Cursor = Cursors.Default;
				MessageBox.Show("Connected to the clock at " + tbIpAddress.Text.Trim() + ".", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				this.Cursor = Cursors.Default;
				MessageBox.Show("Could not connect to the clock: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// All four fields are required for both new and existing clocks.
			if (tbDescription.Text.Trim().Length == 0 || tbIpAddress.Text.Trim().Length == 0 || cbType.SelectedIndex < 0 || cbTimeZone.SelectedIndex < 0)
			{
				MessageBox.Show("Enter the clock's name, address, type and time zone.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// An existing clock is edited in place, so this is the same object that is held in
			// m_Clocks.
			WtClock clock = m_Current;
			if (clock == null)
			{
				// A new clock gets fixed values for the columns this form does not show.
				clock = new WtClock();
				clock.ClockAddress = "";
				clock.ClockLastDownload = DateTime.MinValue;
				clock.ClockLastDownloadStatus = false;
				clock.ClockMasterInd = 0;
				clock.ClockTimeFormat = 0;
			}
			clock.ClockDescription = tbDescription.Text.Trim();
			clock.ClockIpAddress = tbIpAddress.Text.Trim();
			clock.ClockType = m_TypeIds[cbType.SelectedIndex];
			clock.ClockTimeZone = m_ZoneKeys[cbTimeZone.SelectedIndex];
			clock.ClockActiveInd = ckActive.Checked ? 1 : 0;
			clock.ClockAutoPoll = ckAutoPoll.Checked ? 1 : 0;

			try
			{
				if (m_Current == null)
				{
					clock.Insert();
				}
				else
				{
					clock.AddKeyField("clock_id");
					clock.Update();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("The clock could not be saved: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// The reload replaces m_Clocks, and NewClock sets m_Current back to null.
			LoadClocks();
			NewClock();
		}

		private void btnDownloadSchedules_Click(object sender, System.EventArgs e)
		{
			OpenSchedules(FormAutomatic.AutomaticScheduleTypes.Download);
		}

		private void btnSyncSchedules_Click(object sender, System.EventArgs e)
		{
			OpenSchedules(FormAutomatic.AutomaticScheduleTypes.Sync);
		}

		private void OpenSchedules(FormAutomatic.AutomaticScheduleTypes type)
		{
			// With no clock selected, the schedules opened are those of the type 0 row, which hold
			// for every clock.
			WtClock clock = m_Current ?? m_AllClocks;
			FormAutomatic dlg = new FormAutomatic();
			dlg.AutomaticScheduleType = type;
			dlg.ClockId = clock.ClockId;
			dlg.ClockDescription = clock.ClockDescription;
			dlg.ShowDialog();
		}

		private void ckPolling_CheckedChanged(object sender, System.EventArgs e)
		{
			// Each check or uncheck is sent to the Time Server straight away; there is no Save
			// step for polling.
			Members.m_RemoteObject.EnableClockPolling(ckPolling.Checked);
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if (m_Current == null)
				return;
			// Nothing is deleted unless the user answers Yes.
			if (MessageBox.Show("Delete the clock " + m_Current.ClockDescription + "?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			m_Current.AddKeyField("clock_id");
			m_Current.Delete();
			LoadClocks();
			NewClock();
		}

		/// <summary>
		/// Builds the controls and wires their events; btnClose is the CancelButton, so Esc closes
		/// the form.
		/// </summary>
		private void InitializeComponent()
		{
			this.lvClocks = new System.Windows.Forms.ListView();
			this.lblDescription = new System.Windows.Forms.Label();
			this.tbDescription = new System.Windows.Forms.TextBox();
			this.lblIpAddress = new System.Windows.Forms.Label();
			this.tbIpAddress = new System.Windows.Forms.TextBox();
			this.lblType = new System.Windows.Forms.Label();
			this.cbType = new System.Windows.Forms.ComboBox();
			this.lblPort = new System.Windows.Forms.Label();
			this.lblPortValue = new System.Windows.Forms.Label();
			this.lblTimeZone = new System.Windows.Forms.Label();
			this.cbTimeZone = new System.Windows.Forms.ComboBox();
			this.ckActive = new System.Windows.Forms.CheckBox();
			this.ckAutoPoll = new System.Windows.Forms.CheckBox();
			this.btnTest = new System.Windows.Forms.Button();
			this.btnNew = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnDownloadSchedules = new System.Windows.Forms.Button();
			this.btnSyncSchedules = new System.Windows.Forms.Button();
			this.ckPolling = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			this.lvClocks.Columns.Add("Name", 140);
			this.lvClocks.Columns.Add("Address", 110);
			this.lvClocks.Columns.Add("Type", 120);
			this.lvClocks.Columns.Add("Time zone", 100);
			this.lvClocks.Columns.Add("Active", 50);
			this.lvClocks.FullRowSelect = true;
			this.lvClocks.HideSelection = false;
			this.lvClocks.MultiSelect = false;
			this.lvClocks.View = System.Windows.Forms.View.Details;
			this.lvClocks.Location = new System.Drawing.Point(12, 12);
			this.lvClocks.Size = new System.Drawing.Size(540, 150);
			this.lvClocks.SelectedIndexChanged += new System.EventHandler(this.lvClocks_SelectedIndexChanged);
			this.lblDescription.Location = new System.Drawing.Point(12, 175);
			this.lblDescription.Size = new System.Drawing.Size(100, 16);
			this.lblDescription.Text = "Name:";
			this.tbDescription.Location = new System.Drawing.Point(118, 172);
			this.tbDescription.Size = new System.Drawing.Size(250, 20);
			this.lblIpAddress.Location = new System.Drawing.Point(12, 203);
			this.lblIpAddress.Size = new System.Drawing.Size(100, 16);
			this.lblIpAddress.Text = "IP address:";
			this.tbIpAddress.Location = new System.Drawing.Point(118, 200);
			this.tbIpAddress.Size = new System.Drawing.Size(150, 20);
			this.lblType.Location = new System.Drawing.Point(12, 231);
			this.lblType.Size = new System.Drawing.Size(100, 16);
			this.lblType.Text = "Type:";
			this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbType.Location = new System.Drawing.Point(118, 228);
			this.cbType.Size = new System.Drawing.Size(250, 21);
			this.cbType.SelectedIndexChanged += new System.EventHandler(this.cbType_SelectedIndexChanged);
			this.lblPort.Location = new System.Drawing.Point(380, 231);
			this.lblPort.Size = new System.Drawing.Size(40, 16);
			this.lblPort.Text = "Port:";
			this.lblPortValue.Location = new System.Drawing.Point(420, 231);
			this.lblPortValue.Size = new System.Drawing.Size(60, 16);
			this.lblTimeZone.Location = new System.Drawing.Point(12, 259);
			this.lblTimeZone.Size = new System.Drawing.Size(100, 16);
			this.lblTimeZone.Text = "Time zone:";
			this.cbTimeZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTimeZone.Location = new System.Drawing.Point(118, 256);
			this.cbTimeZone.Size = new System.Drawing.Size(360, 21);
			this.ckActive.Location = new System.Drawing.Point(118, 284);
			this.ckActive.Size = new System.Drawing.Size(100, 20);
			this.ckActive.Text = "Active";
			this.ckAutoPoll.Location = new System.Drawing.Point(224, 284);
			this.ckAutoPoll.Size = new System.Drawing.Size(180, 20);
			this.ckAutoPoll.Text = "Download automatically";
			this.btnTest.Location = new System.Drawing.Point(12, 318);
			this.btnTest.Size = new System.Drawing.Size(75, 23);
			this.btnTest.Text = "Test";
			this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
			this.btnNew.Location = new System.Drawing.Point(315, 318);
			this.btnNew.Size = new System.Drawing.Size(75, 23);
			this.btnNew.Text = "New";
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			this.btnSave.Location = new System.Drawing.Point(396, 318);
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.btnDelete.Location = new System.Drawing.Point(477, 318);
			this.btnDelete.Size = new System.Drawing.Size(75, 23);
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(477, 352);
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.Text = "Close";
			this.btnDownloadSchedules.Location = new System.Drawing.Point(12, 352);
			this.btnDownloadSchedules.Size = new System.Drawing.Size(140, 23);
			this.btnDownloadSchedules.Text = "Download Schedules...";
			this.btnDownloadSchedules.Click += new System.EventHandler(this.btnDownloadSchedules_Click);
			this.btnSyncSchedules.Location = new System.Drawing.Point(158, 352);
			this.btnSyncSchedules.Size = new System.Drawing.Size(140, 23);
			this.btnSyncSchedules.Text = "Time Sync Schedules...";
			this.btnSyncSchedules.Click += new System.EventHandler(this.btnSyncSchedules_Click);
			this.ckPolling.Location = new System.Drawing.Point(12, 386);
			this.ckPolling.Size = new System.Drawing.Size(540, 20);
			this.ckPolling.Text = "The Time Server runs the clock schedules, e-mail alerts and notifications (polling)";
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(564, 418);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lvClocks, this.lblDescription, this.tbDescription, this.lblIpAddress, this.tbIpAddress,
				this.lblType, this.cbType, this.lblPort, this.lblPortValue, this.lblTimeZone, this.cbTimeZone,
				this.ckActive, this.ckAutoPoll, this.btnTest, this.btnNew, this.btnSave, this.btnDelete, this.btnClose,
				this.btnDownloadSchedules, this.btnSyncSchedules, this.ckPolling });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Clock Setup";
			this.Load += new System.EventHandler(this.FormClockSetup_Load);
			this.ResumeLayout(false);
		}
	}
}
