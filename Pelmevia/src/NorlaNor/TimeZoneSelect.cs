/*
 * Asks which time zone a batch of punches came from, offering only the zones of active clocks.
 * Load groups active clock rows by clock_time_zone, so each zone appears once, and adds each
 * zone's display name to the drop-down list in row order. Choosing an item copies that row's raw
 * zone value into m_sSelectedTimeZone, which the caller reads after OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Pelmevia.DataAccess;
using Pelmevia.Utility;

namespace Pelmevia.NorlaNor
{
	public class TimeZoneSelect : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.ComboBox cbTimeZone;
		private System.Windows.Forms.Button btnCancel;
		
		public string m_sSelectedTimeZone = "";
		/// <summary>
		/// Kept after Load so a list index can be mapped back to a result row.
		/// </summary>
		private WtSqlResults m_rsClocks;

		public TimeZoneSelect()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void TimeZoneSelect_Load(object sender, System.EventArgs e)
		{

			//Find out what timezones our punches are in. First find out where we are to figure out 
			//what timezones come before and after us
			Pelmevia.Utility.TimeZoneInfo.GetStaticTimeZones();

			CyvaVik.Members.m_RemoteObject.GetServerTimeZone();

			WtSqlSelect sqlSelect = new WtSqlSelect();
			sqlSelect.AddFromTable("clock");
			sqlSelect.AddSelectColumn("clock_time_zone");
 			sqlSelect.AddWhereCriteria("clock_active_ind", "=", 1);
			sqlSelect.SetGroupBy("clock_time_zone");

			m_rsClocks = sqlSelect.ExecuteSql();

			for (int i = 0; i<m_rsClocks.RowCount; i++)
			{
				string timezone = m_rsClocks.GetValueAsString("clock_time_zone", i);
				string timezonename = Pelmevia.Utility.TimeZoneInfo.GetTimeZoneDisplayName(timezone);

				cbTimeZone.Items.Add(timezonename);
			}

		}

		/// <summary>
		/// Only sets the result; m_sSelectedTimeZone stays empty if nothing was chosen.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}
		#region Combo Box Control

		private void cbTimeZone_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBox cb = (ComboBox)sender;

			if (cb.SelectedIndex > -1)
			{
				// Works because Load added one item per row in row order and the list is
				// DropDownList, so the selected index equals the row index.
				m_sSelectedTimeZone = m_rsClocks.GetValueAsString("clock_time_zone", cb.SelectedIndex);
			}
		}

		#endregion

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeZoneSelect));
			this.label1 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.cbTimeZone = new System.Windows.Forms.ComboBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(468, 35);
			this.label1.TabIndex = 0;
			this.label1.Text = "Select the time zone that these punches came from. Only time zones that are curre" +
				"ntly set up in clock will be available. ";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(314, 84);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// cbTimeZone
			// 
			this.cbTimeZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTimeZone.FormattingEnabled = true;
			this.cbTimeZone.Location = new System.Drawing.Point(15, 47);
			this.cbTimeZone.Name = "cbTimeZone";
			this.cbTimeZone.Size = new System.Drawing.Size(465, 21);
			this.cbTimeZone.TabIndex = 2;
			this.cbTimeZone.SelectedIndexChanged += new System.EventHandler(this.cbTimeZone_SelectedIndexChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(405, 84);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// TimeZoneSelect
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(495, 116);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.cbTimeZone);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TimeZoneSelect";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Time Zone";
			this.Load += new System.EventHandler(this.TimeZoneSelect_Load);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
