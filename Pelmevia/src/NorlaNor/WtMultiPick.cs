/*
 * A two-list picker. Load puts the keys of ListSelected in the right list and the other keys of
 * ListAvailable in the left list. Add and Remove move key strings between the two list boxes, and
 * OK rebuilds ListSelected from whatever the right list holds. Only keys are shown; the values are
 * carried in the dictionaries. With OptionsExclusive set, the left list allows one pick and Add
 * first empties the right list. Cancel leaves ListSelected unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Pick-list dialog: ListAvailable holds every item (text and value), ListSelected the items picked.
	/// The user moves items between the two lists; OK keeps the new selection. OptionsExclusive allows one item only.
	/// </summary>
	public class WtMultiPick : System.Windows.Forms.Form
	{
		public Dictionary<string, object> ListAvailable = new Dictionary<string, object>();
		public Dictionary<string, object> ListSelected = new Dictionary<string, object>();
		public bool OptionsExclusive;

		public System.Windows.Forms.Label labelInstructions;
		private System.Windows.Forms.ListBox lbAvailable;
		private System.Windows.Forms.ListBox lbSelected;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public WtMultiPick()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Replaces the dialog with a new one holding the same lists and options, ready to be shown again.
		/// </summary>
		public static void CloneMultiPick(ref WtMultiPick pick)
		{
			WtMultiPick clone = new WtMultiPick();
			// The dictionaries are handed over by reference, so the clone shares their entries
			// with whoever else holds them.
			clone.ListAvailable = pick.ListAvailable;
			clone.ListSelected = pick.ListSelected;
			clone.OptionsExclusive = pick.OptionsExclusive;
			clone.labelInstructions.Text = pick.labelInstructions.Text;
			// The old form is disposed before the reference is replaced, so other references to it
			// must not be used afterwards.
			pick.Dispose();
			pick = clone;
		}

		private void WtMultiPick_Load(object sender, System.EventArgs e)
		{
			lbSelected.Items.Clear();
			lbAvailable.Items.Clear();
			foreach (string sKey in ListSelected.Keys)
				lbSelected.Items.Add(sKey);
			foreach (string sKey in ListAvailable.Keys)
			{
				// A key found in both dictionaries is listed only on the right, so no key appears
				// twice.
				if (!ListSelected.ContainsKey(sKey))
					lbAvailable.Items.Add(sKey);
			}
			// This is set on every Load, so a changed OptionsExclusive takes effect the next time
			// the dialog is shown.
			lbAvailable.SelectionMode = OptionsExclusive ? SelectionMode.One : SelectionMode.MultiExtended;
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// In exclusive mode the current pick goes back to the left before the new one moves
			// across, so the right list ends with one item. If nothing is selected on the left,
			// the right list is left as it is.
			if (OptionsExclusive && lbAvailable.SelectedItems.Count > 0)
				MoveItems(lbSelected, lbAvailable, new List<object>(lbSelected.Items.Cast<object>()));
			MoveItems(lbAvailable, lbSelected, new List<object>(lbAvailable.SelectedItems.Cast<object>()));
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			MoveItems(lbSelected, lbAvailable, new List<object>(lbSelected.SelectedItems.Cast<object>()));
		}

		private static void MoveItems(ListBox from, ListBox to, List<object> items)
		{
			foreach (object item in items)
			{
				from.Items.Remove(item);
				to.Items.Add(item);
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			Dictionary<string, object> selected = new Dictionary<string, object>();
			foreach (string sKey in lbSelected.Items)
				selected[sKey] = ListAvailable.ContainsKey(sKey) ? ListAvailable[sKey] : ListSelected[sKey];
			// A new dictionary replaces the old one, so anyone holding the earlier ListSelected
			// keeps the old selection.
			ListSelected = selected;
		}

		private void InitializeComponent()
		{
			this.labelInstructions = new System.Windows.Forms.Label();
			this.lbAvailable = new System.Windows.Forms.ListBox();
			this.lbSelected = new System.Windows.Forms.ListBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.labelInstructions.Location = new System.Drawing.Point(12, 9);
			this.labelInstructions.Size = new System.Drawing.Size(440, 16);
			this.labelInstructions.Text = "Select the items from the list on the left and add them to the list on the right.";
			this.lbAvailable.Location = new System.Drawing.Point(12, 30);
			this.lbAvailable.Size = new System.Drawing.Size(180, 212);
			this.lbAvailable.Sorted = true;
			this.lbSelected.Location = new System.Drawing.Point(272, 30);
			this.lbSelected.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbSelected.Size = new System.Drawing.Size(180, 212);
			this.lbSelected.Sorted = true;
			this.btnAdd.Location = new System.Drawing.Point(198, 100);
			this.btnAdd.Size = new System.Drawing.Size(68, 23);
			this.btnAdd.Text = "Add >";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnRemove.Location = new System.Drawing.Point(198, 130);
			this.btnRemove.Size = new System.Drawing.Size(68, 23);
			this.btnRemove.Text = "< Remove";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(296, 252);
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(377, 252);
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(464, 287);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.labelInstructions, this.lbAvailable, this.lbSelected, this.btnAdd, this.btnRemove, this.btnOK, this.btnCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select";
			this.Load += new System.EventHandler(this.WtMultiPick_Load);
			this.ResumeLayout(false);
		}
	}
}
