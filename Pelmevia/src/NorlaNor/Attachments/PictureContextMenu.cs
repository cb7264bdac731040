/*
 * Builds a context menu for managing an employee's picture attachments: adding an image file from
 * disk, choosing the default image and marking images deleted. CreateImageMenu stores the
 * attachment collections and fills the Select and Delete submenus with items named after the
 * active picture entries. The click handlers then find entries by the clicked item's text, so file
 * names act as keys. Changes are mirrored into the static lists and default file name on
 * Employees, and selecting or deleting raises AttachmentsChanged so listeners can refresh.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Pelmevia.Resources;
using Pelmevia.NorlaNor;
using Pelmevia.DataAccess;

namespace NorlaNor.Attachments
{
    /// <summary>
    /// Summary description for PictureContextMenu.
    /// </summary>
    public class PictureContextMenu : ContextMenu
    {
        /// <summary>
        /// Created in InitializeComponent and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public PictureContextMenu()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// CreateContextMenu ends by calling enableDisableMenuitems, which reads
			// Employees.curEmployeesAttachments, so that static list must be set before this menu
			// is constructed.
			CreateContextMenu();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		private void CreateContextMenu()
		{
			// miNone is not added to the top level; CreateImageMenu uses it as the only child when
			// there is no picture to list.
			this.miAddImage = new MenuItem();
			this.miSelectImage = new MenuItem();
			this.miDeleteImage = new MenuItem();
			this.miNone = new MenuItem();
			this.MenuItems.Add(this.miAddImage);
			this.MenuItems.Add(this.miSelectImage);
			this.MenuItems.Add(this.miDeleteImage);

			// Index fixes the order Add, Select, Delete. Only Add gets a handler; Select and
			// Delete act through child items built in CreateImageMenu and miAddImage_Click.
			this.miAddImage.Index = 0;
			this.miAddImage.Text = WtLanguageStrings.ATTACH_MENU_ADD_IMAGE;
			this.miAddImage.Click += new System.EventHandler(this.miAddImage_Click);

			this.miSelectImage.Index = 1;
			this.miSelectImage.Text = WtLanguageStrings.ATTACH_MENU_SELECT_IMAGE;				
			
			this.miDeleteImage.Index = 2;
			this.miDeleteImage.Text = WtLanguageStrings.ATTACH_MENU_DELETE_IMAGE;
			this.miNone.Index = 0;
			this.miNone.Text = WtLanguageStrings.ATTACH_MENU_NONE;

			this.enableDisableMenuitems();
		}

		public void CreateImageMenu(WtAttachmentRulesCollection[] arAttachmentCollections)
		{
			
			// Only the array reference is stored, so later add, delete and select calls change the
			// same entry objects the caller holds.
			this.m_arAttachmentCollections = arAttachmentCollections; // copy the passed collections to our member	

			// Both submenus are rebuilt from scratch, so calling this again does not duplicate
			// items.
			this.miSelectImage.MenuItems.Clear();
			this.miDeleteImage.MenuItems.Clear();

			foreach (WtAttachmentRulesCollection wAttachment in this.m_arAttachmentCollections)
			{
				int recCount = wAttachment.Count;
				for (int i=0; i<recCount; i++)
				{
					// Each entry that passes both tests gets two items with the same file name,
					// one under Select and one under Delete.
					if (((WtAttachmentRules)wAttachment[i]).FileDataType==2)
						if ((((WtAttachmentRules)wAttachment[i]).RecordStatus==1)) // no deleted employee images
						{
							MenuItem miSelImage = new MenuItem();
							miSelImage.Text = wAttachment[i].FileName;
							miSelImage.Click += new EventHandler(miImage_Click);
							this.miSelectImage.MenuItems.Add(miSelImage);

							MenuItem miDelImage = new MenuItem();
							miDelImage.Text = wAttachment[i].FileName;
							miDelImage.Click += new EventHandler(delImage_Click);
							this.miDeleteImage.MenuItems.Add(miDelImage);
						}
				}
			}

			// Select and Delete always receive the same items, so testing Select's count alone is
			// enough.
			if (this.miSelectImage.MenuItems.Count==0)
			{
				this.miSelectImage.MenuItems.Add(miNone);
				this.miDeleteImage.MenuItems.Add(miNone);
			}

			this.enableDisableMenuitems();
		}

        public void miAddImage_Click(object sender, System.EventArgs e)
        {		
			//Open Picturerulesfilename and determine filetype
			OpenFileDialog file = new OpenFileDialog();
            file.Filter = "Image Files(*.bmp;*.gif;*.jpg;*.png)|*.bmp;*.gif;*.jpg;*.png|All files (*.*)|*.*";
            file.FilterIndex = 1;
            file.Multiselect = false;
            if (file.ShowDialog() == DialogResult.OK)
            {
                if (file.FileName != "")
                {
					// create the new WtAttachmentRules object
                    WtAttachmentRules picRules = new WtAttachmentRules();
                    int fileDataSize = 0;
                    // The new entry is stored in the first collection, so CreateImageMenu must
                    // already have supplied a non-empty array.
                    picRules.LoadFromFile(file.FileName, ref fileDataSize);
					int at = file.FileName.LastIndexOf('.');
					if (at != -1)
					{
						String fileType = file.FileName.Substring(at + 1);
					}
					String strOnlyFileName = "";
					// Only the part after the last separator is kept. A path with no separator
					// leaves the name empty.
					at = file.FileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
					if (at != -1)
					{
						strOnlyFileName = file.FileName.Substring(at + 1);
					}
					
					// make sure the required fields are set
					picRules.FileDataType = 2;
					// Only the bare file name is stored; the menu items and every later lookup
					// match on this name.
					picRules.FileName = strOnlyFileName;
					picRules.IsDefault = false;
					picRules.RecordStatus = 1;
					picRules.CompanyId = 1;

					this.m_arAttachmentCollections[0].Add(picRules);


					// Counts entries with RecordStatus 1 in the live list. If exactly one is
					// found, its name becomes the default file name.
					int cnt=0;
					for (int i=0;i<Employees.curEmployeesAttachments.Count;i++)
					{
						if (Employees.curEmployeesAttachments[i].RecordStatus == 1)
							++cnt;
					}

					if (cnt==1)
						Employees.curEmpDefaultFilename = picRules.FileName;


					MenuItem miSelImage = new MenuItem();
					miSelImage.Text = strOnlyFileName;
					miSelImage.Click +=new EventHandler(miImage_Click);
					this.miSelectImage.MenuItems.Add(miSelImage);
					MenuItem miDelImage = new MenuItem();
					miDelImage.Text = strOnlyFileName;
					miDelImage.Click +=new EventHandler(delImage_Click);
					this.miDeleteImage.MenuItems.Add(miDelImage);
					EventArgs ea = new EventArgs();
					// Running the select handler on the new item makes it the default, sets
					// IsDefault only on matching entries, adds it to the live list if missing and
					// raises AttachmentsChanged. The enable check runs afterwards so the count
					// includes it.
					this.miImage_Click(miSelImage, ea);
					this.enableDisableMenuitems();
				}
			}
        }

        /// <summary>
        /// Only records the default file name; unlike selection it neither changes IsDefault flags
        /// nor raises AttachmentsChanged.
        /// </summary>
        public void defImage_Click(object sender, System.EventArgs e)
        {		
			MenuItem m = (MenuItem)sender;
			String s = m.Text;
			this.setDBdefault(s);
        }

		public void enableDisableMenuitems()
		{
			// With no live attachments the Delete children are cleared and both submenus are
			// disabled.
			bool bStatus = Employees.curEmployeesAttachments.Count > 0;
			if(bStatus == false)
			{
				this.miDeleteImage.MenuItems.Clear();
			}
			this.miDeleteImage.Enabled = bStatus;
			this.miSelectImage.Enabled = bStatus;
		}

        public void delImage_Click(object sender, System.EventArgs e)
        {		
			MenuItem m = (MenuItem)sender;
			String s = m.Text;

			this.deleteImage(s);
        }

		public void deleteImage(string delImageFileText)
		{
			// The live list is rebuilt below from the collections.
			Employees.curEmployeesAttachments = new WtAttachmentRulesCollection();
			foreach (WtAttachmentRulesCollection wAttachment in this.m_arAttachmentCollections)
			{
				int recCount = wAttachment.Count;
				for (int i=0; i<recCount; i++)
				{
					// Every entry whose name matches is marked deleted.
					if (wAttachment[i].FileName==delImageFileText) 
					{
						wAttachment[i].RecordStatus = (int)RecordStatus.Deleted;
						
						if (wAttachment[i].IsDefault==true)
						{
							wAttachment[i].IsDefault = false;
							// find an alternate default
							for (int cnt=0;cnt<wAttachment.Count;cnt++)
							{
								if (cnt!=i)
								{
									if (wAttachment[cnt].RecordStatus!=(int)RecordStatus.Deleted)
									{
										wAttachment[cnt].IsDefault = true;
										this.setDBdefault(wAttachment[cnt].FileName);
										break;
									}
								}
							}
						}
					}
				}

				// Splits the collection into the live list (not deleted) and
				// Employees.curEmpDeleteAttachList (deleted).
				foreach (WtAttachmentRules wAtRules in wAttachment)
				{
					if (wAtRules.RecordStatus!=(int)RecordStatus.Deleted)
						Employees.curEmployeesAttachments.Add(wAtRules);
					else
					{
						Employees.curEmpDeleteAttachList.Add(wAtRules);
					}
				}
			}

			EventArgs e = new EventArgs();
			// Raised after the live list is rebuilt, so listeners see the final state.
			this.AttachmentsChanged(this, e);

			this.enableDisableMenuitems();
		
		}


		// add the event-source
		public event AttachmentsChangedEventHandler AttachmentsChanged;

		private void miImage_Click(object sender, System.EventArgs e)
		{		
			MenuItem m = (MenuItem)sender; 
			String s = m.Text;
			this.selectCurrentShownImage(s);

		} //miImage_Click

		
		// call to set the default file name in Employees.curEmpDefaultFilename
		public void setDBdefault(string selectedImageFileName)
		{
			// Stores the name only; the IsDefault flags are set in selectCurrentShownImage.
			Employees.curEmpDefaultFilename = selectedImageFileName;
		}

		// call to select the current name (from a miItem source)
		public void selectCurrentShownImage(string selectedImageFileName)
		{
			this.setDBdefault(selectedImageFileName);

			// Re-adds any entries missing from the live list, skipping ones marked deleted
			// (RecordStatus 3).
			foreach (WtAttachmentRulesCollection wAttachment in this.m_arAttachmentCollections)
			{
				foreach (WtAttachmentRules attrule in wAttachment)
					if (attrule.RecordStatus != (int)RecordStatus.Deleted && !Employees.curEmployeesAttachments.Contains(attrule))
					{
						Employees.curEmployeesAttachments.Add(attrule);
					}

				int recCount = wAttachment.Count;
				for (int i=0; i<recCount; i++)
				{
					// Clears IsDefault on every entry in all collections, then sets it on name
					// matches. Example: a.png default, b.png selected, so a.png becomes false and
					// b.png true.
					wAttachment[i].IsDefault = false;

					if (wAttachment[i].FileName==selectedImageFileName)
					{
						WtAttachmentRules cur_attachment_rules = wAttachment[i];

                        cur_attachment_rules.IsDefault = true;
					}
				}
			}
		
			// add the 'event-firing' call to AttachmentsChange
			EventArgs e = new EventArgs();
			this.AttachmentsChanged(this, e);

		} //selectCurrentShownImage

		// add the event-source for pictureDirty
	public event pictureDirtyEventHandler pictureDirty;

	/// <summary>
	/// Created in CreateContextMenu; the Select and Delete children are rebuilt by CreateImageMenu.
	/// </summary>
	private MenuItem miSelectImage;
	private MenuItem miAddImage;
	private MenuItem miDeleteImage;
	private MenuItem miNone;

	// the collection of attachments
	public WtAttachmentRulesCollection[] m_arAttachmentCollections;
    }
}
