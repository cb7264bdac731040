/*
 * Shows attachments in a two-level tree: each root node is a section for one attachment type, and
 * its Tag holds the section's rules collection and id. Each child node's Tag wraps a single
 * WtAttachmentRules record. SetUpPage localizes captions and seeds the icon list, and PopulateData
 * (through AddNode) rebuilds a section's children from a collection. The buttons view, add,
 * remove, save or mark records as the default image, and the AfterSelect handler enables only
 * those that fit the selected node. Default-image changes reach the host through the ImageChanged
 * event, and file icons come from the Windows shell once per extension. ReadOnlyForm must be set
 * before SetUpPage, and CheckRequired fills missing attach ids and offers to reload files changed
 * on disk.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using Pelmevia.NorlaNor;
using Pelmevia.DataAccess;
using Pelmevia.Utility;
using Pelmevia.Resources;

namespace NorlaNor.Attachments
{
    /// <summary>
    /// Handlers cast every node Tag to AttachmentInfo and tell the two node kinds apart by it:
    /// sections carry a non-null m_arAttachments, attachment nodes carry m_rulAttachment instead,
    /// so any node added to the tree needs such a Tag.
    /// </summary>
    public class AttachmentTabPage : System.Windows.Forms.TabPage
    {
        /// <summary>
        /// Raised with the rule now shown as the default image, with ImageChangedEventArgs wrapping
        /// null when the default is removed, and with a null args object when PopulateData loads an
        /// empty section.
        /// </summary>
        public event ImageChangedEventHandler ImageChanged;

        /// <summary>
        /// Image i here is described by entry i of alExtensions; indices 0 and 1 are the empty and
        /// filled folder icons used by section nodes, and later entries hold one shell icon per
        /// file extension.
        /// </summary>
        private ImageList ilAttachments;
        private System.Windows.Forms.GroupBox gbAttachments;
        private System.Windows.Forms.TreeView tvAttachments;
        private System.Windows.Forms.Button btnViewAttach;
        private System.Windows.Forms.Button btnAddAttach;
        private System.Windows.Forms.Button btnRemoveAttach;
        private System.Windows.Forms.Button btnSetDefaultImage;
        private System.Windows.Forms.Button btnRemoveDefaultImage;
        private System.Windows.Forms.Button btnSaveToFile;

        /// <summary>
        /// Parallel to ilAttachments: holds "Empty", "Folder", then extensions with their leading
        /// dot such as ".pdf"; because real entries start with a dot they never match the two
        /// placeholder labels.
        /// </summary>
        private ArrayList alExtensions;
        /// <summary>
        /// Read by SetUpPage and again on every selection, so it must be set before SetUpPage for
        /// the editing buttons to start disabled.
        /// </summary>
        private bool m_bReadOnlyForm = false;

        private IContainer components;
        private ToolTip TheToolTip;

        private string sAttachments = ' ' + Pelmevia.Resources.WtLanguageStrings.ATTACH_TITLE; 

        public bool ReadOnlyForm
        {
            set { m_bReadOnlyForm = value; }
        }

        public AttachmentTabPage()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Starts empty; the placeholder labels are added together with their icons by
            // SetUpPage or GetAttachmentImage, whichever runs first.
            alExtensions = new ArrayList();
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ilAttachments = new System.Windows.Forms.ImageList(this.components);
            this.gbAttachments = new System.Windows.Forms.GroupBox();
            this.tvAttachments = new System.Windows.Forms.TreeView();
            this.btnViewAttach = new System.Windows.Forms.Button();
            this.btnAddAttach = new System.Windows.Forms.Button();
            this.btnRemoveAttach = new System.Windows.Forms.Button();
            this.btnSetDefaultImage = new System.Windows.Forms.Button();
            this.btnRemoveDefaultImage = new System.Windows.Forms.Button();
            this.btnSaveToFile = new System.Windows.Forms.Button();
            this.gbAttachments.SuspendLayout();
            this.SuspendLayout();

            this.ilAttachments.ImageSize = new System.Drawing.Size(16, 16);
            ilAttachments.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            ilAttachments.TransparentColor = System.Drawing.Color.Transparent;

            // 
            // gbAttachments
            // 
            this.gbAttachments.Controls.Add(this.tvAttachments);
            this.gbAttachments.Controls.Add(this.btnViewAttach);
            this.gbAttachments.Controls.Add(this.btnAddAttach);
            this.gbAttachments.Controls.Add(this.btnRemoveAttach);
            this.gbAttachments.Controls.Add(this.btnSetDefaultImage);
            this.gbAttachments.Controls.Add(this.btnRemoveDefaultImage);
            this.gbAttachments.Controls.Add(this.btnSaveToFile);
            this.gbAttachments.Location = new System.Drawing.Point(17, 17);
            this.gbAttachments.Name = "gbAttachments";
            this.gbAttachments.Size = new System.Drawing.Size(512, 352);
            this.gbAttachments.TabIndex = 1;
            this.gbAttachments.TabStop = false;
            this.gbAttachments.Text = "** Attachments";
            // 
            // tvAttachments
            // 
            this.tvAttachments.AllowDrop = true;
            this.tvAttachments.FullRowSelect = true;
            this.tvAttachments.HideSelection = false;
            this.tvAttachments.ImageIndex = 0;
            this.tvAttachments.ImageList = this.ilAttachments;
            this.tvAttachments.LineColor = System.Drawing.Color.Empty;
            this.tvAttachments.Location = new System.Drawing.Point(16, 32);
            this.tvAttachments.Name = "tvAttachments";
            this.tvAttachments.SelectedImageIndex = 0;
            this.tvAttachments.Size = new System.Drawing.Size(352, 304);
            this.tvAttachments.TabIndex = 0;
            this.tvAttachments.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvAttachments_AfterSelect);
            // 
            // btnViewAttach
            // 
            this.btnViewAttach.Enabled = false;
            this.btnViewAttach.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnViewAttach.Location = new System.Drawing.Point(384, 32);
            this.btnViewAttach.Name = "btnViewAttach";
            this.btnViewAttach.Size = new System.Drawing.Size(112, 32);
            this.btnViewAttach.TabIndex = 1;
            this.btnViewAttach.Text = "** View";
            this.btnViewAttach.Click += new System.EventHandler(this.btnViewAttach_Click);
            // 
            // btnAddAttach
            // 
            this.btnAddAttach.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnAddAttach.Location = new System.Drawing.Point(384, 74);
            this.btnAddAttach.Name = "btnAddAttach";
            this.btnAddAttach.Size = new System.Drawing.Size(112, 32);
            this.btnAddAttach.TabIndex = 2;
            this.btnAddAttach.Text = "** Add";
            this.btnAddAttach.Click += new System.EventHandler(this.btnAddAttach_Click);
            // 
            // btnRemoveAttach
            // 
            this.btnRemoveAttach.Enabled = false;
            this.btnRemoveAttach.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnRemoveAttach.Location = new System.Drawing.Point(384, 116);
            this.btnRemoveAttach.Name = "btnRemoveAttach";
            this.btnRemoveAttach.Size = new System.Drawing.Size(112, 32);
            this.btnRemoveAttach.TabIndex = 3;
            this.btnRemoveAttach.Text = "** Remove";
            this.btnRemoveAttach.Click += new System.EventHandler(this.btnRemoveAttach_Click);
            // 
            // btnSetDefaultImage
            // 
            this.btnSetDefaultImage.Enabled = false;
            this.btnSetDefaultImage.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSetDefaultImage.Location = new System.Drawing.Point(384, 158);
            this.btnSetDefaultImage.Name = "btnSetDefaultImage";
            this.btnSetDefaultImage.Size = new System.Drawing.Size(112, 32);
            this.btnSetDefaultImage.TabIndex = 4;
            this.btnSetDefaultImage.Text = "** Set Default Image";
            this.btnSetDefaultImage.Click += new System.EventHandler(this.btnSetDefaultImage_Click);

            this.btnRemoveDefaultImage.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnRemoveDefaultImage.Location = new System.Drawing.Point(384, 200);
            this.btnRemoveDefaultImage.Name = "btnRemoveDefaultImage";
            this.btnRemoveDefaultImage.Size = new System.Drawing.Size(112, 32);
            this.btnRemoveDefaultImage.TabIndex = 104;
            this.btnRemoveDefaultImage.Text = "Remove Default Image";
            this.btnRemoveDefaultImage.Enabled = false;
            this.btnRemoveDefaultImage.Click += new System.EventHandler(this.btnRemoveDefaultImage_Click);

            this.btnSaveToFile.Enabled = false;
            this.btnSaveToFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSaveToFile.Location = new System.Drawing.Point(384, 242);
            this.btnSaveToFile.Name = "btnSaveToFile";
            this.btnSaveToFile.Size = new System.Drawing.Size(112, 32);
            this.btnSaveToFile.TabIndex = 4;
            this.btnSaveToFile.Text = "** Save to File";
            this.btnSaveToFile.Click += new System.EventHandler(this.btnSaveToFile_Click);
            // 
            // AttachmentTabPage
            // 
            this.Controls.Add(this.gbAttachments);
            this.Size = new System.Drawing.Size(696, 368);
            this.gbAttachments.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Keeps a reference to the host's ToolTip in TheToolTip; nothing else is set up here.
        /// </summary>
        public void Initialize(ToolTip theToolTip)
        {
            TheToolTip = theToolTip;
        }

        /// <summary>
        /// Finds the section whose stored type equals sType by a linear scan of the root nodes, or
        /// appends a new one with icon 0, the empty folder. An existing section keeps its previous
        /// collection; PopulateData overwrites it afterwards. The match uses the type in
        /// AttachmentInfo, not the node text, though both start out equal.
        /// </summary>
        public TreeNode AddNode(string sType, WtAttachmentRulesCollection arAttachments)
        {
            AttachmentInfo ai;
            TreeNode tnRoot = null;

            int nFind = tvAttachments.Nodes.Count;
            for (int i = 0; i < nFind && tnRoot == null; i++)
            {
                ai = (AttachmentInfo)tvAttachments.Nodes[i].Tag;
                if (ai.m_sAttachmentType == sType)
                {
                    tnRoot = tvAttachments.Nodes[i];
                }
            }
            if (tnRoot == null)
            {
                tnRoot = new TreeNode(sType, 0, 0);
                ai = new AttachmentInfo();
                ai.m_arAttachments = arAttachments;
                ai.m_sAttachmentType = sType;
                tnRoot.Tag = ai;
                tvAttachments.Nodes.Add(tnRoot);
            }

            return tnRoot;
        }

        /// <summary>
        /// Applies localized captions, then in read-only mode disables every editing button.
        /// Seeding the image list is guarded by its count, so repeated calls add no duplicate
        /// placeholders.
        /// </summary>
        public void SetUpPage(string[] sAttachmentTypes, WtAttachmentRulesCollection[] arAttachmentCollections)
        {
            this.Text = Pelmevia.Resources.WtLanguageStrings.ATTACH_TITLE;
            gbAttachments.Text = Pelmevia.Resources.WtLanguageStrings.ATTACH_TITLE;
            btnViewAttach.Text = Pelmevia.Resources.WtLanguageStrings.ATTACH_BTN_VIEW;
            btnAddAttach.Text = Pelmevia.Resources.WtLanguageStrings.ATTACH_BTN_ADD;
            btnRemoveAttach.Text = Pelmevia.Resources.WtLanguageStrings.ATTACH_BTN_REMOVE;
            btnSetDefaultImage.Text = Pelmevia.Resources.WtLanguageStrings.ATTACH_BTN_SETDEFAULT;
            btnSaveToFile.Text = Pelmevia.Resources.WtLanguageStrings.ATTACH_BTN_SAVETOFILE;

            if (m_bReadOnlyForm)
            {
                btnAddAttach.Enabled = false;
                btnRemoveAttach.Enabled = false;
                btnSetDefaultImage.Enabled = false;
                btnRemoveDefaultImage.Enabled = false;

                // Kept enabled so selection still drives the View and Save to File buttons in
                // read-only mode.
                tvAttachments.Enabled = true;
            }

            // The two folder icons must come before any extension icon so the indices section
            // nodes use, 0 for empty and 1 for filled, point at folders.
            if (ilAttachments.Images.Count == 0)
            {
                this.ilAttachments.Images.Add(Pelmevia.Resources.WtIcons.EmptyFolder);
                alExtensions.Add("Empty");
                this.ilAttachments.Images.Add(Pelmevia.Resources.WtIcons.Folder);
                alExtensions.Add("Folder");
            }

            tvAttachments.ExpandAll();
        }

        /// <summary>
        /// Scans sections in order and raises ImageChanged for the first attachment node whose text
        /// contains the default marker, then stops; if no node carries the marker, nothing is
        /// raised.
        /// </summary>
        public void SetDefaultImage()
        {
            foreach (TreeNode tnSection in tvAttachments.Nodes)
            {
                foreach (TreeNode tnChild in tnSection.Nodes)
                {
                    if (tnChild.Text.IndexOf(Pelmevia.Resources.WtLanguageStrings.ATTACH_DEFAULT) > -1)
                    {
                        WtAttachmentRules ar = ((AttachmentInfo)tnChild.Tag).m_rulAttachment;
                        ImageChangedEventArgs iae = new ImageChangedEventArgs(ar);
                        ImageChanged(this, iae);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Empties every section but keeps the section nodes and their AttachmentInfo, so AddNode
        /// finds them again when PopulateData refills them.
        /// </summary>
        public void ClearDataEntryFields()
        {
            foreach (TreeNode tnSection in tvAttachments.Nodes)
            {
                tnSection.Nodes.Clear();
            }
        }

        /// <summary>
        /// Matches on the visible node text, which AddNode sets to the section type, so only a
        /// section whose caption equals sMatching is cleared.
        /// </summary>
        public void ClearMatchingDataStringEntryFields(string sMatching)
        {
            foreach (TreeNode tnSection in tvAttachments.Nodes)
            {
                if (tnSection.Text.Equals(sMatching))
                {
                    tnSection.Nodes.Clear();
                }
            }
        }

        /// <summary>
        /// Rebuilds one section from arAttachments: AddNode finds or makes the section, its id and
        /// collection are replaced, and its children are recreated. Example: records at indices 0,
        /// 1 and 2 with statuses 1, 1 and some other value give two child nodes, the one for index
        /// 1 added first and then index 0.
        /// </summary>
        public void PopulateData(string sType, int nId, WtAttachmentRulesCollection arAttachments)
        {
            TreeNode tnRoot = AddNode(sType, arAttachments);
            AttachmentInfo ai = (AttachmentInfo)tnRoot.Tag;
            ai.m_nId = nId;
            ai.m_arAttachments = arAttachments;

            tnRoot.Nodes.Clear();

            int nIcon = -1;
            TreeNode tnChild;
            int nAttachments = arAttachments.Count;
            if (nAttachments > 0)
            {
                // Switches the section to the filled-folder icon seeded by SetUpPage.
                tnRoot.ImageIndex = 1;
                tnRoot.SelectedImageIndex = 1;
            }
            else
            {
                // Subscribers receive null as the args object itself here, not an
                // ImageChangedEventArgs wrapping null, so handlers have to allow for both.
                ImageChangedEventArgs iae = null;
                ImageChanged(this, iae);
            }

            // Walking backward lets RemoveAt(i) drop a bad record without shifting the indices
            // still to be visited.
            for (int i = nAttachments - 1; i >= 0; i--)
            {
                // Only records with status 1 get nodes; records with any other status stay in the
                // collection but are not shown.
                if (arAttachments[i].RecordStatus == 1)
                {
                    try
                    {
                        nIcon = GetAttachmentImage(arAttachments[i].FileName);

                        string sNodeText = arAttachments[i].FileName;
                        // Each default record raises ImageChanged as it is met, so with several
                        // defaults the one at the lowest index is raised last.
                        if (arAttachments[i].IsDefault)
                        {
                            sNodeText += Pelmevia.Resources.WtLanguageStrings.ATTACH_DEFAULT;
                            ImageChangedEventArgs iae = new ImageChangedEventArgs(arAttachments[i]);
                            ImageChanged(this, iae);
                        }
                        tnChild = new TreeNode(sNodeText, nIcon, nIcon);
                        ai = new AttachmentInfo();
                        ai.m_rulAttachment = arAttachments[i];
                        tnChild.Tag = ai;
                        tnRoot.Nodes.Add(tnChild);
                    }
                    catch (Exception e)
                    {
                        // Only exceptions whose message starts with this text, compared in lower
                        // case, show the wrong-type error and drop the record from the collection;
                        // any other exception leaves the record in place and adds no node for it.
                        if (e.Message.ToLower().StartsWith("parameter is not valid"))
                        {
                            MessageBox.Show(Pelmevia.Resources.WtLanguageStrings.ERROR_WRONG_TYPE_ATTACHMENT, Pelmevia.Resources.WtLanguageStrings.ERROR_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            arAttachments.RemoveAt(i);
                        }
                    }
                }
            }

            tvAttachments.ExpandAll();
        }

        /// <summary>
        /// Climbs Parent links to the top-level section; a section node returns itself.
        /// </summary>
        private TreeNode GetRootNode(TreeNode tn)
        {
            TreeNode tnRoot = tn;
            while (tnRoot.Parent != null)
            {
                tnRoot = tnRoot.Parent;
            }

            return tnRoot;
        }

        /// <summary>
        /// Returns the image index for a file's extension, or -1 when the name has no dot or the
        /// shell gives no icon. Extensions are compared case-sensitively, so ".PDF" and ".pdf" get
        /// separate entries. Example: "report.pdf" gives ".pdf"; if absent, the shell is asked
        /// about "test.pdf", its small icon is appended and, with only the two folders present, the
        /// result is 2.
        /// </summary>
        private int GetAttachmentImage(string sFileName)
        {
            int index = sFileName.LastIndexOf('.');
            if (index == -1)
            {
                return index;
            }

            string sExtension = sFileName.Substring(index);
            // The dummy name only carries the extension; with SHGFI_USEFILEATTRIBUTES the shell
            // does not need the file to exist.
            string sTest = "test" + sExtension;

            // A hit reuses the cached icon, so a given extension is fetched from the shell only
            // until it succeeds once.
            int nSize = alExtensions.Count;
            for (int i = 0; i < nSize; i++)
            {
                if ((string)alExtensions[i] == sExtension)
                {
                    return i;
                }
            }

            IntPtr hImg;
            SHFILEINFO shinfo = new SHFILEINFO();

            try
            {
                hImg = Win32.SHGetFileInfo(sTest, Win32.FILE_ATTRIBUTE_NORMAL, ref shinfo, (uint)Marshal.SizeOf(shinfo), Win32.SHGFI_ICON | Win32.SHGFI_SMALLICON | Win32.SHGFI_USEFILEATTRIBUTES);
            }
            catch (DllNotFoundException)
            {
                // no shell32 (Mono on Linux): no icon, as when the shell has none
                return -1;
            }
            if (hImg == System.IntPtr.Zero)
            {
                return -1;
            }

            // Same seeding as SetUpPage, so the placeholders keep indices 0 and 1 even when an
            // icon is needed before SetUpPage runs.
            if (ilAttachments.Images.Count == 0)
            {
                this.ilAttachments.Images.Add(Pelmevia.Resources.WtIcons.EmptyFolder);
                alExtensions.Add("Empty");
                this.ilAttachments.Images.Add(Pelmevia.Resources.WtIcons.Folder);
                alExtensions.Add("Folder");
            }

            Icon icon = Icon.FromHandle(shinfo.hIcon);
            this.ilAttachments.Images.Add(icon);
            // The extension is appended right after its icon so both lists keep the same length
            // and matching indices.
            alExtensions.Add(sExtension);

            return ilAttachments.Images.Count - 1;
        }

        /// <summary>
        /// Stores an extension's icon in the image table unless a row with that label exists. The
        /// new id is one past the current maximum but never below 1000: a maximum of 1200 gives
        /// 1201, a maximum of 5 gives 1000, and an empty result leaves 1000. Any exception is
        /// logged and the icon is not stored.
        /// </summary>
        private void SaveIconToDB(Icon icon, string sExtension)
        {
            try
            {
                WtSqlCmd rulIcon = new WtSqlCmd();
                rulIcon.AddTable("image");
                rulIcon.AddSelectColumn("image_id");
                rulIcon.AddWhereCriteria("image_label", "=", '"' + sExtension + '"');

                WtSqlResults results = rulIcon.ExecuteSql();

                if (results.RowCount == 0)
                {
                    MemoryStream ms = new MemoryStream();
                    icon.Save(ms);

                    byte[] ar = ms.ToArray();
                    int id = 1000;

                    rulIcon = new WtSqlCmd();
                    rulIcon.AddTable("image");
                    rulIcon.AddSelectColumn("max(image_id) as id");
                    results = rulIcon.ExecuteSql();
                    if (results.RowCount > 0)
                    {
                        id = results.GetValueAsInt(0, 0);
                        id = id < 1000 ? 1000 : id + 1;
                    }
                    rulIcon = new WtSqlCmd();
                    rulIcon.AddTable("image");
                    rulIcon.AddColumnValue("image_id", id);
                    rulIcon.AddColumnValue("image_label", sExtension);
                    rulIcon.AddColumnValue("image", ar);
                    rulIcon.ExecuteInsert();
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Error, e.Message);
            }
        }

        /// <summary>
        /// Resets every selection-dependent button, then re-enables them only for attachment nodes,
        /// which have no collection in their Tag, so selecting a section leaves them all disabled.
        /// Removal is allowed only in the first section, and the default-image buttons only for
        /// image records, type 2, which Add gives to bmp, gif and jpg, in both cases outside
        /// read-only mode.
        /// </summary>
        private void tvAttachments_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            btnViewAttach.Enabled = false;
            btnRemoveAttach.Enabled = false;
            btnSetDefaultImage.Enabled = false;
            btnRemoveDefaultImage.Enabled = false;
            btnSaveToFile.Enabled = false;

            AttachmentInfo ai = (AttachmentInfo)tvAttachments.SelectedNode.Tag;
            if (ai.m_arAttachments == null)
            {
                btnViewAttach.Enabled = true;
                if (tvAttachments.Nodes[0] == GetRootNode(tvAttachments.SelectedNode) && (!m_bReadOnlyForm))
                {
                    btnRemoveAttach.Enabled = true;
                }
                btnSaveToFile.Enabled = true;
                if (ai.m_rulAttachment.FileDataType == 2 && (!m_bReadOnlyForm))
                {
                    btnSetDefaultImage.Enabled = true;
                    btnRemoveDefaultImage.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Opens the selected record through its own viewFileExternal; section nodes have no rule
        /// and return early.
        /// </summary>
        private void btnViewAttach_Click(object sender, System.EventArgs e)
        {
            WtAttachmentRules ar = ((AttachmentInfo)tvAttachments.SelectedNode.Tag).m_rulAttachment;
            if (ar == null)
            {
                return;
            }

            ar.viewFileExternal(ar);
        }

        /// <summary>
        /// Picks the target section: the root of the selected node, the only section when nothing
        /// is selected, or the one chosen in AttachmentTypeDlg when there are several; with no
        /// sections it does nothing. The chosen file is then loaded into a new rule, appended to
        /// the section's collection and shown as a selected child node.
        /// </summary>
        private void btnAddAttach_Click(object sender, System.EventArgs e)
        {
            int nIndex = 0;
            TreeNode tnChild = tvAttachments.SelectedNode;

            if (tnChild == null)
            {
                int nRoot = tvAttachments.Nodes.Count;
                if (nRoot <= 0)
                {
                    return;
                }
                if (nRoot == 1)
                {
                    tnChild = tvAttachments.Nodes[0];
                }
                else
                {
                    string[] sAttachmentTypes = new string[nRoot];
                    for (int i = 0; i < nRoot; i++)
                    {
                        sAttachmentTypes[i] = (string)tvAttachments.Nodes[i].Text;
                    }
                    AttachmentTypeDlg dlg = new AttachmentTypeDlg();
                    dlg.SetTypes(sAttachmentTypes);
                    if (dlg.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }
                    // The dialog's result is used directly as a root index, so it has to follow
                    // the order of the names passed to SetTypes.
                    tnChild = tvAttachments.Nodes[dlg.GetAttachmentType()];
                }
            }
            else
            {
                tnChild = GetRootNode(tnChild);
            }

            AttachmentInfo ai = (AttachmentInfo)tnChild.Tag;
            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.Filter = 
                "Documents (*.doc;*.htm;*.pdf;*.rtf;*.txt)" +
                "|*.doc;*.htm;*.pdf;*.rtf;*.txt" +
                "|Image Files(*.bmp;*.gif;*.jpg)" +
                "|*.bmp;*.gif;*.jpg" +
                "|All files (*.*)" +
                "|*.*";
            // FilterIndex is 1-based, so 3 preselects All files.
            dlgOpen.FilterIndex = 3;
            dlgOpen.Multiselect = false;
            if (dlgOpen.ShowDialog() != DialogResult.OK || dlgOpen.FileName == "")
            {
                return;
            }
            // Processes pending window messages so the form repaints after the dialog closes and
            // before the file is read.
            Application.DoEvents();
            
            WtAttachmentRules rulAttachment = new WtAttachmentRules();
            // AttachType is replaced by the section type below; AttachId stays the current
            // employee key, so CheckRequired fills it only when that key is 0.
            rulAttachment.AttachId = Pelmevia.NorlaNor.Employees.curEmpKey;
            rulAttachment.AttachType = "Employee";
            rulAttachment.CompanyId = 1;
            try
            {
                int nError = 0;
                rulAttachment.LoadFromFile(dlgOpen.FileName, ref nError);
                // A negative code is shown to the user, and the record is still added afterwards.
                if (nError < 0)
                {
                    WtRulesMessages.Show(nError);
                }
                // Example: C:\docs\scan.JPG gives extension JPG and name scan.JPG, and the
                // case-insensitive compares below then set FileDataType 2. A path with no
                // backslash would leave the name empty.
                string sFileExtension = "";
                int index = dlgOpen.FileName.LastIndexOf('.');
                if (index != -1)
                {
                    sFileExtension = dlgOpen.FileName.Substring(index + 1);
                }
                string sFileName = "";
                index = dlgOpen.FileName.LastIndexOf('\\');
                if (index != -1)
                {
                    sFileName = dlgOpen.FileName.Substring(index + 1);
                }
                rulAttachment.AttachType = ai.m_sAttachmentType;
                // Extensions outside both lists keep whatever FileDataType LoadFromFile or the
                // constructor left.
                if (String.Compare(sFileExtension, "doc", true) == 0 ||
                    String.Compare(sFileExtension, "pdf", true) == 0 ||
                    String.Compare(sFileExtension, "rtf", true) == 0 ||
                    String.Compare(sFileExtension, "txt", true) == 0)
                {
                    rulAttachment.FileDataType = 1;
                }
                else if (String.Compare(sFileExtension, "bmp", true) == 0 ||
                    String.Compare(sFileExtension, "gif", true) == 0 ||
                    String.Compare(sFileExtension, "jpg", true) == 0)
                {
                    rulAttachment.FileDataType = 2;
                }
                rulAttachment.FileName = sFileName;
                rulAttachment.IsDefault = false;
                rulAttachment.RecordStatus = 1;
                rulAttachment.CompanyId = 1;
                // The index returned by Add is used to fetch the stored record back for the node's
                // Tag.
                nIndex = ai.m_arAttachments.Add(rulAttachment);


                int nIcon = GetAttachmentImage(rulAttachment.FileName);

                string sNodeText = rulAttachment.FileName;
                if (rulAttachment.IsDefault)
                {
                    sNodeText += Pelmevia.Resources.WtLanguageStrings.ATTACH_DEFAULT;
                }
                TreeNode tn = new TreeNode(sNodeText, nIcon, nIcon);
                AttachmentInfo ai2 = new AttachmentInfo();
                ai2.m_rulAttachment = ai.m_arAttachments[nIndex];
                tn.Tag = ai2;
                tnChild.Nodes.Add(tn);
                tnChild.ExpandAll();
                // Selecting the new node fires AfterSelect, which enables the buttons that fit it.
                tvAttachments.SelectedNode = tn;
            }
            catch (Exception exc)
            {
                WaspLogger.Log(WtLogLevel.Error, exc.Message);
            }
        }

        /// <summary>
        /// Marks the record deleted instead of taking it out of the collection, so it stays there
        /// with that status while its node is removed at once. If it was the default, ImageChanged
        /// first reports no image, then SetDefaultImage raises it again for any other node still
        /// carrying the marker.
        /// </summary>
        private void btnRemoveAttach_Click(object sender, System.EventArgs e)
        {
            WtAttachmentRules ar = ((AttachmentInfo)tvAttachments.SelectedNode.Tag).m_rulAttachment;
            if (ar == null)
            {
                return;
            }

            ar.RecordStatus = (int)RecordStatus.Deleted;
            tvAttachments.SelectedNode.Remove();
            if (ar.IsDefault)
            {
                ImageChangedEventArgs iae = new ImageChangedEventArgs(null); 
                ImageChanged(this, iae);
                SetDefaultImage();
            }
        }

        /// <summary>
        /// Makes the selected image record the section's default. Other children lose IsDefault
        /// unless their file name equals the selected one, and marker text is cut from children and
        /// grandchildren at its last occurrence. The selected node then gets the marker, and
        /// ImageChanged carries its rule. Example: a node titled photo.jpg plus the marker becomes
        /// photo.jpg. Non-image records return unchanged.
        /// </summary>
        private void btnSetDefaultImage_Click(object sender, System.EventArgs e)
        {
            int index;

            WtAttachmentRules ar = ((AttachmentInfo)tvAttachments.SelectedNode.Tag).m_rulAttachment;
            if (ar.FileDataType != 2)
            {
                return;
            }

            string sFileName = ar.FileName;

            TreeNode tnSection = GetRootNode(tvAttachments.SelectedNode);
            AttachmentInfo ai;
            foreach (TreeNode tnChild in tnSection.Nodes)
            {
                ai = (AttachmentInfo)tnChild.Tag;
                if (ai.m_rulAttachment != null)
                {
                    if (!ai.m_rulAttachment.FileName.Equals(sFileName))
                    {
                        ai.m_rulAttachment.IsDefault = false;
                    }
                }
                // Child Tags built by PopulateData and Add carry no collection, so for them the
                // else branch strips the marker; a Tag with a collection has every record in it
                // cleared instead.
                if (ai.m_arAttachments != null)
                {
                    int nSize = ai.m_arAttachments.Count;
                    for (int j = 0; j < nSize; j++)
                    {
                        ai.m_arAttachments[j].IsDefault = false;
                    }
                }
                else
                {
                    index = tnChild.Text.LastIndexOf(Pelmevia.Resources.WtLanguageStrings.ATTACH_DEFAULT);
                    if (index > -1)
                    {
                        tnChild.Text = tnChild.Text.Substring(0, index);
                    }
                }
                foreach (TreeNode tnChild2 in tnChild.Nodes)
                {
                    index = tnChild2.Text.LastIndexOf(Pelmevia.Resources.WtLanguageStrings.ATTACH_DEFAULT);
                    if (index > -1)
                    {
                        tnChild2.Text = tnChild2.Text.Substring(0, index);
                    }
                }
            }

            ar.IsDefault = true;
            tvAttachments.SelectedNode.Text = ar.FileName + Pelmevia.Resources.WtLanguageStrings.ATTACH_DEFAULT;

            ImageChangedEventArgs iae = new ImageChangedEventArgs(ar);
            ImageChanged(this, iae);
        }

        /// <summary>
        /// Clears the flag and the marker text on the selected image record only; no ImageChanged
        /// is raised here, unlike the removal path.
        /// </summary>
        private void btnRemoveDefaultImage_Click(object sender, System.EventArgs e)
        {
            WtAttachmentRules ar = ((AttachmentInfo)tvAttachments.SelectedNode.Tag).m_rulAttachment;
            if (ar.FileDataType != 2)
            {
                return;
            }

            // Same Tag as read above, so ai.m_rulAttachment is ar.
            AttachmentInfo ai = tvAttachments.SelectedNode.Tag as AttachmentInfo;
            if (ai != null)
            {
                ai.m_rulAttachment.IsDefault = false;
            }
            tvAttachments.SelectedNode.Text = ar.FileName;
        }

        /// <summary>
        /// Writes the selected record's data to a file chosen in a save dialog prefilled with its
        /// name; a negative code from SaveToFile is shown to the user.
        /// </summary>
        private void btnSaveToFile_Click(object sender, System.EventArgs e)
        {
            WtAttachmentRules ar = ((AttachmentInfo)tvAttachments.SelectedNode.Tag).m_rulAttachment;
            if (ar == null)
            {
                return;
            }

            SaveFileDialog dlgSave = new SaveFileDialog();
            dlgSave.FileName = ar.FileName;
            dlgSave.Filter =
                "Documents (*.doc;*.htm;*.pdf;*.rtf;*.txt)" +
                "|*.doc;*.htm;*.pdf;*.rtf;*.txt" +
                "|Image Files(*.bmp;*.gif;*.jpg)" +
                "|*.bmp;*.gif;*.jpg" +
                "|All files (*.*)" +
                "|*.*";
            dlgSave.FilterIndex = 3;
            if (dlgSave.ShowDialog() != DialogResult.OK || dlgSave.FileName == "")
            {
                return;
            }
            Application.DoEvents();

            int nError = 0;
            ar.SaveToFile(dlgSave.FileName, ref nError);
            if (nError < 0)
            {
                WtRulesMessages.Show(nError);
            }
        }

        /// <summary>
        /// Walks every attachment node. Records with AttachId 0 take their section's id, which
        /// stays -1 when the section was only made by AddNode. For other records with a save path,
        /// the file's last write time and length are compared with the values kept in
        /// AttachmentInfo, and if either differs the user is asked whether to reload. Yes reloads
        /// FileData from that file, while No or no change sets FileData to null. Always returns
        /// null.
        /// </summary>
        public Control CheckRequired()
        {
            AttachmentInfo ai;
            FileInfo fi;
            DialogResult rc;
            TreeNode tnSection;
            AttachmentInfo ai1;
            int nError;

            foreach (TreeNode tnChild in tvAttachments.Nodes)
            {
                tnSection = tnChild;
                ai1 = (AttachmentInfo)tnSection.Tag;
                foreach (TreeNode tn in tnSection.Nodes)
                {
                    ai = (AttachmentInfo)tn.Tag;

                    if (ai.m_rulAttachment.AttachId == 0)
                    {
                        ai.m_rulAttachment.AttachId = ai1.m_nId;
                    }
                    else if (ai.m_sSaveFileName != "")
                    {
                        fi = new FileInfo(ai.m_sSaveFileName);
                        if (fi != null)
                        {
                            rc = DialogResult.No;
                            if (ai.m_dtFileSaved != fi.LastWriteTime || 
                                ai.m_nSaveFileSize != fi.Length)
                            {
                                rc = MessageBox.Show(
                                    "** Attachment file, " + ai.m_sSaveFileName + 
                                    ", has changed since it was saved" + 
                                    ".\n\n** Do you want to save the new version" + 
                                    " in the database?", "File Changed",
                                    MessageBoxButtons.YesNo);
                            }
                            Application.DoEvents();
                            if (rc == DialogResult.Yes)
                            {
                                nError = 0;
                                ai.m_rulAttachment.LoadFromFile(ai.m_sSaveFileName, ref nError);
                                if (nError < 0)
                                {
                                    WtRulesMessages.Show(nError);
                                }
                            }
                            else
                            {
                                ai.m_rulAttachment.FileData = null;
                            }
                        }
                    }
                }
            }

            return null;
        }
    }

    internal class Win32
    {
        /// <summary>
        /// Standard shell flag values: SHGFI_ICON asks for an icon handle in hIcon, SHGFI_SMALLICON
        /// for the small size, and SHGFI_USEFILEATTRIBUTES makes the shell use the given attribute
        /// instead of reading the file.
        /// </summary>
        public const uint SHGFI_ICON = 0x100;
        public const uint SHGFI_LARGEICON = 0x0;
        public const uint SHGFI_SMALLICON = 0x1;
        public const uint SHGFI_USEFILEATTRIBUTES = 0x10;
        public const uint FILE_ATTRIBUTE_NORMAL = (uint)0x80;

        [DllImport("shell32.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr SHGetFileInfo(
            string pszPath,
            uint dwFileAttributes,
            ref SHFILEINFO psfi,
            uint cbSizeFileInfo,
            uint uFlags);
    }

    /// <summary>
    /// Carries the rule of the new default image, or null when no default is shown.
    /// </summary>
    public class ImageChangedEventArgs : EventArgs
    {
        public WtAttachmentRules m_rulAttachment = null;

        public ImageChangedEventArgs(WtAttachmentRules rulAttachment)
        {
            m_rulAttachment = rulAttachment;
        }
    }

    /// <summary>
    /// Tag object for both node kinds: sections use the type, id and collection, while attachment
    /// nodes use the single rule and the save-file fields that CheckRequired compares with the file
    /// on disk.
    /// </summary>
    public class AttachmentInfo
    {
        public string m_sAttachmentType;
        /// <summary>
        /// Stays -1 until PopulateData sets the section's id.
        /// </summary>
        public int m_nId = -1;
        public WtAttachmentRules m_rulAttachment;
        public WtAttachmentRulesCollection m_arAttachments;
        /// <summary>
        /// An empty path makes CheckRequired skip the changed-file check for this record.
        /// </summary>
        public string m_sSaveFileName = "";
        /// <summary>
        /// Compared with the file's last write time; starts as the null date from WaspDateTime.
        /// </summary>
        public DateTime m_dtFileSaved = WaspDateTime.GetNullDate();
        public long m_nSaveFileSize = 0;

        public AttachmentInfo()
        {
        }
    }
}
