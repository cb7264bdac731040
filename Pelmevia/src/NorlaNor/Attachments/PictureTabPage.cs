using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace NorlaNor.Attachments
{
    /// <summary>
    ///Holds the information for the "Picture" tab on the Employee Drill Down / 
    ///Edit Information form. Displays picture and all associated image operations. 
    /// </summary>
    public class PictureTabPage : System.Windows.Forms.TabPage
    {   // Attachment Changed Event Handler
        /// <summary>
        /// Explicit backing fields let this class call Invoke directly. Invoke throws when no
        /// handler is subscribed, so the drill-down form must subscribe to both events.
        /// </summary>
        private AttachmentsChangedEventHandler m_AttachmentsChanged;
        /// <summary>
        /// Event that notifies the Drill Down form that an attachment has changed for this employee
        /// </summary>
        public event AttachmentsChangedEventHandler AttachmentsChanged
        {
            add { m_AttachmentsChanged += value; }
            remove { m_AttachmentsChanged -= value; }
        }

        // Picture Event Handler
        private pictureDirtyEventHandler m_pictureDirty;
        /// <summary>
        /// Event that notifies the Drill Down form that the picture changed for this employee
        /// </summary>
        public event pictureDirtyEventHandler pictureDirty
        {
            add { m_pictureDirty += value; }
            remove { m_pictureDirty -= value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PictureTabPage()
        {
            InitializeComponent();

            loadPelmeviaText();
            // The picture box is added to Controls before the buttons, which puts it above them,
            // and its bounds cover the button row. Without this the buttons would be hidden.
            forceShowButtons();
        }

        /// <summary>
        /// Language is translating here
        /// </summary>
        private void loadPelmeviaText()
        {
            // Button text only has to be translated this way because there are two instances on the drilldown screen.
            // The regular attachment page layout that works for all text
            // just changes it's text when it is changed to a given page
            this.btnImageAdd.Text = Pelmevia.Resources.WtLanguageStrings.ATTACH_BTN_ADD;
            this.btnImageRemove.Text = Pelmevia.Resources.WtLanguageStrings.ATTACH_BTN_REMOVE;
            this.btnImageView.Text = Pelmevia.Resources.WtLanguageStrings.ATTACH_BTN_VIEW;
        }

        /// <summary>
        /// forces the buttons to the front of the view
        /// when clicking off of the picture the buttons get pushed back
        /// </summary>
        private void forceShowButtons()
        {
            this.btnImageAdd.BringToFront();
            this.btnImageRemove.BringToFront();
            this.btnImageView.BringToFront();
        }

        /// <summary>
        /// Sets the employee record to dirty
        /// </summary>
        public void setEmployeeDirty()
        {
            // Needs a pictureDirty subscriber. Sender and args are always null.
            m_pictureDirty.Invoke(null, null);
        }

        #region Pictures
        #region Local Vars

        /// <summary>
        /// Control Container
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Picture to hold the user's default image
        /// </summary>
        private System.Windows.Forms.PictureBox pbDefaultImage;

        /// <summary>
        /// "** Click here to select image"
        /// </summary>
        private System.Windows.Forms.Label lblSetDefaultImage;
        
        /// <summary>
        /// Picture Context Menu for displaying options when clicked on
        /// </summary>
        private PictureContextMenu cmPicture;

        /// <summary>
        /// **Add
        /// </summary>
        private System.Windows.Forms.Button btnImageAdd;

        /// <summary>
        /// **Delete
        /// </summary>
        private System.Windows.Forms.Button btnImageRemove;

        /// <summary>
        /// **View
        /// </summary>
        private System.Windows.Forms.Button btnImageView;

        /// <summary>
        /// Local Attachment Collections Array
        /// </summary>
        protected WtAttachmentRulesCollection[] m_arAttachmentCollections;

        //--------------------------------------------------------------------------
        /// <summary>
        /// Selected filename for the picture shown on this tab only
        /// </summary>
        private string m_strCurrentFileName = String.Empty;
        #endregion

        #region Methods

        /// <summary>
        /// Release the memory associated with the tab
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls of the tab
        /// </summary>
        private void InitializeComponent()
        {
            this.pbDefaultImage = new System.Windows.Forms.PictureBox();
            this.lblSetDefaultImage = new System.Windows.Forms.Label();
            this.btnImageAdd = new System.Windows.Forms.Button();
            this.btnImageRemove = new System.Windows.Forms.Button();
            this.btnImageView = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbDefaultImage)).BeginInit();
            this.SuspendLayout();
            // 
            // pbDefaultImage
            // 
            this.pbDefaultImage.Location = new System.Drawing.Point(17, 17);
            this.pbDefaultImage.MaximumSize = new System.Drawing.Size(0, 0);
            this.pbDefaultImage.Name = "pbDefaultImage";
            this.pbDefaultImage.Size = new System.Drawing.Size(353, 349);
            this.pbDefaultImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbDefaultImage.TabIndex = 0;
            this.pbDefaultImage.TabStop = false;
            this.pbDefaultImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbDefaultImage_MouseDown);
            // 
            // lblSetDefaultImage
            // 
            this.lblSetDefaultImage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblSetDefaultImage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSetDefaultImage.Location = new System.Drawing.Point(75, 176);
            this.lblSetDefaultImage.Name = "lblSetDefaultImage";
            this.lblSetDefaultImage.Size = new System.Drawing.Size(320, 40);
            this.lblSetDefaultImage.TabIndex = 0;
            this.lblSetDefaultImage.Text = "** Click here to select default picture.";
            this.lblSetDefaultImage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSetDefaultImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblSetDefaultImage_MouseDown);
            // 
            // btnImageAdd
            // 
            this.btnImageAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnImageAdd.Location = new System.Drawing.Point(8, 361);
            this.btnImageAdd.Name = "btnImageAdd";
            this.btnImageAdd.Size = new System.Drawing.Size(75, 23);
            this.btnImageAdd.TabIndex = 1;
            this.btnImageAdd.Text = "**Add";
            this.btnImageAdd.UseVisualStyleBackColor = true;
            this.btnImageAdd.Click += new System.EventHandler(this.btnImageAdd_Click);
            // 
            // btnImageRemove
            // 
            this.btnImageRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnImageRemove.Enabled = false;
            this.btnImageRemove.Location = new System.Drawing.Point(91, 361);
            this.btnImageRemove.Name = "btnImageRemove";
            this.btnImageRemove.Size = new System.Drawing.Size(75, 23);
            this.btnImageRemove.TabIndex = 2;
            this.btnImageRemove.Text = "**Delete";
            this.btnImageRemove.UseVisualStyleBackColor = true;
            this.btnImageRemove.Click += new System.EventHandler(this.btnImageRemove_Click);
            // 
            // btnImageView
            // 
            this.btnImageView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnImageView.Enabled = false;
            this.btnImageView.Location = new System.Drawing.Point(174, 361);
            this.btnImageView.Name = "btnImageView";
            this.btnImageView.Size = new System.Drawing.Size(75, 23);
            this.btnImageView.TabIndex = 4;
            this.btnImageView.Text = "**View";
            this.btnImageView.UseVisualStyleBackColor = true;
            this.btnImageView.Click += new System.EventHandler(this.btnImageView_Click);
            // 
            // PictureTabPage
            // 
            this.Controls.Add(this.lblSetDefaultImage);
            this.Controls.Add(this.pbDefaultImage);
            this.Controls.Add(this.btnImageAdd);
            this.Controls.Add(this.btnImageRemove);
            this.Controls.Add(this.btnImageView);
            this.Location = new System.Drawing.Point(4, 22);
            this.Size = new System.Drawing.Size(465, 392);
            this.TabIndex = 5;
            this.Text = "** Picture";
            this.Visible = false;
            ((System.ComponentModel.ISupportInitialize)(this.pbDefaultImage)).EndInit();
            this.ResumeLayout(false);
        }
        
        /// <summary>
        /// Paint the display
        /// </summary>
        /// <param name="pe"></param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        /// <summary>
        /// Overridden to handle resizing of the panel
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Skipped until the tab has a parent, so layout runs only once it is hosted.
            if (this.Parent != null)
            {
                // Uses an 8-pixel margin on every side. At the designer size of 465×392 the box
                // becomes 449×376, and the label is centred on the tab.
                this.pbDefaultImage.Bounds = new Rectangle(8, 8, Width - 16, Height - 16);

                this.lblSetDefaultImage.Location = new Point((Width - this.lblSetDefaultImage.Width) / 2, (Height - this.lblSetDefaultImage.Height) / 2);
            }
        }

        /// <summary>
        /// Initializes the picture tab with the proper attachments
        /// </summary>
        /// <param name="arAttachmentCollections"></param>
        public void SetUpPage(WtAttachmentRulesCollection[] arAttachmentCollections)
        {
            this.m_arAttachmentCollections = arAttachmentCollections;

            this.Text               = Pelmevia.Resources.WtLanguageStrings.TAB_PICTURE_TITLE;
            this.lblSetDefaultImage.Text      = Pelmevia.Resources.WtLanguageStrings.ATTACH_MENU_SETDEFAULT;
        }

        /// <summary>
        /// Causes an event informing other NorlaNor pages of change of attachments
        /// </summary>
        public void OnAttachmentsChanged(Object sender, EventArgs e)
        {
            // Other pages are notified first, then the employee is marked dirty, and finally the
            // buttons are refreshed from the current attachment count.
            m_AttachmentsChanged.Invoke(this, new EventArgs());

            // set employee dirty so the record saves
            m_pictureDirty.Invoke(null, null);

            EnableDisableButtons();
        }

        /// <summary>
        /// Sets the image for the drilldown screen
        /// will revert to no picture(blank space) if the last image is deleted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnImageChanged(Object sender, ImageChangedEventArgs e)
        {
            // Button state follows curEmployeesAttachments, not the event args.
            EnableDisableButtons();
            if (e == null || e.m_rulAttachment == null)
            {
                // remove the old image
                pbDefaultImage.Bounds = new Rectangle(8, 8, Width - 16, Height - 16);
                pbDefaultImage.Image = null;
                lblSetDefaultImage.Visible = true;
                return;
            }
            else
            {   // check to see if we need to make new objects
                // Ensures a menu exists so Add and Remove have one to call.
                setPicIfNull();
                // Recorded before the data is loaded, so Remove and View target this attachment
                // even if it is never drawn.
                m_strCurrentFileName = e.m_rulAttachment.FileName;
                WtAttachmentRules rulTmp = null;

                rulTmp = new WtAttachmentRules(e.m_rulAttachment);
                // File data is fetched only when the copy holds none. A negative result code is
                // reported through the rules messages.
                if (rulTmp.FileData.Length == 0)
                {
                    int nResultCode = 0;
                    rulTmp.RetrieveFileData(ref nResultCode);
                    if (nResultCode < 0)
                    {
                        WtRulesMessages.Show(nResultCode);
                    }
                }
                // Only photo-type attachments with data are drawn. Otherwise the previous picture
                // and label stay as they were.
                if ((rulTmp.FileData.Length > 0) && rulTmp.FileDataType == 2 /*EATTACHMENT_FILE_TYPE_PHOTO*/ )
                {
                    MemoryStream ms = new MemoryStream(rulTmp.FileData);
                    Image img = Image.FromStream(ms);

                    // set the newly selected image as the image to be displayed
                    pbDefaultImage.Image = ResizeImage(img, pbDefaultImage);
                    lblSetDefaultImage.Visible = false;
                }
            }
        }

        /// <summary>
        /// Resizing function for the image when you make changes to the picture.
        /// </summary>
        /// <param name="img"></param>
        /// <param name="pb"></param>
        /// <returns></returns>
        private Image ResizeImage(Image img, PictureBox pb)
        {
            // Does not resample. It fits the box's bounds to the image's aspect ratio, and
            // StretchImage does the scaling. For a 449×376 area (ratio 1.194), an 800×600 image
            // (ratio 1.333) gets width 449, scale 0.56125 and height 336.
            float newHeight = 0;
            float newWidth = 0;
            float scaleFactor = 0;

            // get pictureBox parent size for reference 
            // scaling by X-axis
            Size parentSize = new Size(pb.Parent.Width - 16, pb.Parent.Height - 16);

            // get picture aspect ratio
            float imgRatio = (float)img.Width / (float)img.Height;
            // get parent-size ratio
            float pbRatio = (float)parentSize.Width / (float)parentSize.Height;
            // if ratio is larger, image is wider than high
            if (imgRatio > pbRatio)
            {
                newWidth = parentSize.Width;
                scaleFactor = newWidth / img.Width;
                newHeight = img.Height * scaleFactor;
            }
            // if ratio is smaller, image is higher than wide
            else
            {
                newHeight = parentSize.Height;
                scaleFactor = newHeight / img.Height;
                newWidth = img.Width * scaleFactor;
            }

            // convert updated fields to ints so we can force resize on the image
            int newWidthInt = (int)newWidth;
            int newHeightInt = (int)newHeight;
            
            // Adding back the 16-pixel margin centres the box in the whole parent. For 449×336 in
            // 449×376 this gives x 8 and y 28.
            pb.Bounds = new Rectangle((parentSize.Width - newWidthInt + 16) / 2, (parentSize.Height - newHeightInt + 16) / 2, newWidthInt, newHeightInt);

            return img;
        }
        #endregion
        #region MenuEvents

        /// <summary>
        /// Create and render a context menu under
        /// the text when "Click here to select image"
        /// is selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblSetDefaultImage_MouseDown(object sender, MouseEventArgs e)
        {
            // A new menu is built on every click and subscribed once, so older menus keep their
            // own subscription.
            cmPicture = new PictureContextMenu();

            pbDefaultImage.ContextMenu = cmPicture;
            
            cmPicture.CreateImageMenu(m_arAttachmentCollections);
            cmPicture.AttachmentsChanged += OnAttachmentsChanged;
            
            Control source = (Control)sender;
            Point pt = source.PointToScreen(new Point(e.X, e.Y));

            // e.X and e.Y are relative to the sender, but Show takes coordinates relative to this
            // tab, so the point is converted through screen coordinates.
            cmPicture.Show(this, this.PointToClient(pt));
        }

        /// <summary>
        /// Creates and Renders the Picture Context Menu on Image Click
        /// </summary>
        private void pbDefaultImage_MouseDown(object sender, MouseEventArgs e)
        {
            cmPicture = new PictureContextMenu();

            // added for across-the-board image picking
            pbDefaultImage.ContextMenu = cmPicture;

            cmPicture.CreateImageMenu(m_arAttachmentCollections);
            cmPicture.AttachmentsChanged += OnAttachmentsChanged;

            // The menu is attached for every button. A right click opens it through the
            // ContextMenu property, and a left click opens it here.
            if (e.Button == MouseButtons.Left)
            {
                Control source = (Control)sender;
                Point pt = source.PointToScreen(new Point(e.X, e.Y));

                cmPicture.Show(this, this.PointToClient(pt));
            }
        }

        /// <summary>
        /// This function gets called from the drilldown screen after it attaches the
        /// attachment cursor and rebuilds the picture menu for the given attachments
        /// </summary>
        /// <param name="arAttachmentCollections"></param>
        public void RebuildPictureMenu(WtAttachmentRulesCollection[] arAttachmentCollections)
        {
            cmPicture = new PictureContextMenu();

            // added for across-the-board image picking
            pbDefaultImage.ContextMenu = cmPicture;

            cmPicture.CreateImageMenu(arAttachmentCollections);
            cmPicture.AttachmentsChanged += OnAttachmentsChanged;

            int cnt = 0;
            // Counts attachments across all collections. Only when the total is zero is the
            // placeholder label shown again.
            for (int i = 0; i < arAttachmentCollections.Length; i++)
            {
                cnt += arAttachmentCollections[i].Count;
            }

            // if no image exists go ahead and renew the random clicky thing
            // ** Click here to select an image.
            if (cnt == 0)
            {
                pbDefaultImage.Image = null;
                lblSetDefaultImage.Visible = true;
            }
        }

        /// <summary>
        /// function created as a convenient method if picture object needs to be created.
        /// </summary>
        private void setPicIfNull()
        {
            // Builds the menu from the current employee's attachments only when no menu exists
            // yet.
            if (cmPicture == null) RebuildPictureMenu(new WtAttachmentRulesCollection[] { Pelmevia.NorlaNor.Employees.curEmployeesAttachments });
        }

        /// <summary>
        /// if any attachments exist then the remove and view buttons get enabled
        /// if not then they get disabled
        /// </summary>
        private void EnableDisableButtons()
        {
            // Checks only curEmployeesAttachments, not the collections passed to SetUpPage.
            if (Pelmevia.NorlaNor.Employees.curEmployeesAttachments.Count > 0)
            {
                btnImageRemove.Enabled = true;
                btnImageView.Enabled = true;
            }
            else
            {
                btnImageRemove.Enabled = false;
                btnImageView.Enabled = false;
            }
        }
        #endregion
        #region Button Events

        /// <summary>
        /// Adds an image through the picture context menu (miAddImage_Click)
        /// so that no duplicate menu has to be created.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnImageAdd_Click(object sender, EventArgs e)
        {
            setPicIfNull();
            cmPicture.miAddImage_Click(null, null);
        }

        /// <summary>
        /// Deletes the selected image for the user
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnImageRemove_Click(object sender, EventArgs e)
        {
            setPicIfNull();
            // Deletes by the last displayed file name, which is empty if no picture has been shown
            // since construction.
            cmPicture.deleteImage(m_strCurrentFileName);
        }

        /// <summary>
        /// Opens a temp file of the picture and displays it externally in windows
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnImageView_Click(object sender, EventArgs e)
        {
            setPicIfNull();
            foreach (WtAttachmentRules r in Pelmevia.NorlaNor.Employees.curEmployeesAttachments)
            {   // checks so we don't open the wrong picture
                // Matches by file name, so every attachment with that name is opened.
                if (r.FileName == m_strCurrentFileName)
                {
                    r.viewFileExternal();
                }
            }
        }
        #endregion
        #endregion
    }
}
