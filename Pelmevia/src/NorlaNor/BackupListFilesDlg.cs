/*
 * Shows a modal picker for folders and .bkp files on the database server's machine, and returns
 * the chosen folder and file name. On load it opens a SQL connection and fills the root node with
 * drives from xp_availablemedia. If BackupPath was preset, it then walks the tree to that path
 * through OpenPath. Expanding a node runs PopulateTree, which lists subfolders and .bkp files by
 * running dir through xp_cmdshell on that shared connection. Selecting a node rewrites BackupPath,
 * and Open builds BackupFile and BackupFilePath for the caller to read after a DialogResult of OK.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using System.Data;
using System.Data.SqlClient;
using System.IO;

using Pelmevia.Utility;
using Pelmevia.DataAccess;
using Pelmevia.Resources;
using CyvaVik;

namespace Pelmevia.NorlaNor {
	public class BackupListFilesDlg : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// One connection, opened in Load and shared by every listing query; OnClosing and Dispose
		/// both pass it to CloseConnection.
		/// </summary>
		private System.Data.SqlClient.SqlConnection m_sqlConn;
		private System.Windows.Forms.TreeView treeView;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.Label lblPath;
		private System.Windows.Forms.TextBox tbPath;
		private System.Windows.Forms.Label lblFileName;
		private System.Windows.Forms.TextBox tbFileName;
		private System.Windows.Forms.Button btnOpen;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblFileType;
		private System.Windows.Forms.ComboBox cbFileType;


		private int m_nDialogType;
		public int DialogType
		{
			get { return m_nDialogType; }
			set { m_nDialogType = value; }
		}

		/// <summary>
		/// True while Load or tbPath_Validating drives the tree, so the node expansions they
		/// trigger do not repopulate through treeView_BeforeExpand.
		/// </summary>
		private bool m_bLoading = true;
		private string m_sServerName = "Waspserver";
		public string ServerName
		{
			get { return m_sServerName; }
			set { m_sServerName = value; }
		}

		private string m_sDatabaseName = "Master";
		public string DataBaseName
		{
			get { return m_sDatabaseName; }
			set { m_sDatabaseName = value; }
		}

		/// <summary>
		/// Server-relative folder path such as C:\Backups, with no trailing backslash. The caller
		/// may preset it to open the tree there, and every tree selection rewrites it.
		/// </summary>
		private string m_sBackupPath = "";
		public string BackupPath
		{	
			get { return m_sBackupPath; }
			set { m_sBackupPath = value; }
		}

		private string m_sBackupFile = "";
		public string BackupFile
		{	
			get { return m_sBackupFile; }
			set { m_sBackupFile = value; }
		}

		/// <summary>
		/// Set only by btnOpen_Click, as BackupPath, a backslash and BackupFile.
		/// </summary>
		private string m_sBackupFilePath = "";
		public string BackupFilePath
		{	
			get { return m_sBackupFilePath; }
			set { m_sBackupFilePath = value; }
		}


		public BackupListFilesDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}

				// make sure the sql connection is closed
				WtDbConnectionMgr.CloseConnection(m_sqlConn);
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
			this.components = new System.ComponentModel.Container();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.treeView = new System.Windows.Forms.TreeView();
			this.lblFileName = new System.Windows.Forms.Label();
			this.tbFileName = new System.Windows.Forms.TextBox();
			this.btnOpen = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblFileType = new System.Windows.Forms.Label();
			this.cbFileType = new System.Windows.Forms.ComboBox();
			this.lblPath = new System.Windows.Forms.Label();
			this.tbPath = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// imageList
			// 
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// treeView
			// 
			this.treeView.ImageList = this.imageList;
			this.treeView.Location = new System.Drawing.Point(8, 40);
			this.treeView.Name = "treeView";
			this.treeView.Size = new System.Drawing.Size(384, 256);
			this.treeView.TabIndex = 0;
			this.treeView.Click += new System.EventHandler(this.treeView_Click);
			this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
			this.treeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_BeforeExpand);
			// 
			// lblFileName
			// 
			this.lblFileName.Location = new System.Drawing.Point(8, 304);
			this.lblFileName.Name = "lblFileName";
			this.lblFileName.TabIndex = 1;
			this.lblFileName.Text = "** File Name:";
			// 
			// tbFileName
			// 
			this.tbFileName.Location = new System.Drawing.Point(112, 304);
			this.tbFileName.Name = "tbFileName";
			this.tbFileName.Size = new System.Drawing.Size(200, 20);
			this.tbFileName.TabIndex = 2;
			this.tbFileName.Text = "";
			// 
			// btnOpen
			// 
			this.btnOpen.Location = new System.Drawing.Point(320, 304);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.TabIndex = 5;
			this.btnOpen.Text = "Open";
			this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(320, 328);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lblFileType
			// 
			this.lblFileType.Location = new System.Drawing.Point(8, 328);
			this.lblFileType.Name = "lblFileType";
			this.lblFileType.TabIndex = 3;
			this.lblFileType.Text = "** Files of type:";
			// 
			// cbFileType
			// 
			this.cbFileType.Location = new System.Drawing.Point(112, 328);
			this.cbFileType.Name = "cbFileType";
			this.cbFileType.Size = new System.Drawing.Size(200, 21);
			this.cbFileType.TabIndex = 4;
			this.cbFileType.Text = "Backup Files (*.bkp)";
			// 
			// lblPath
			// 
			this.lblPath.Location = new System.Drawing.Point(8, 8);
			this.lblPath.Name = "lblPath";
			this.lblPath.TabIndex = 7;
			this.lblPath.Text = "** Look in:";
			// 
			// tbPath
			// 
			this.tbPath.Location = new System.Drawing.Point(112, 8);
			this.tbPath.Name = "tbPath";
			this.tbPath.Size = new System.Drawing.Size(280, 20);
			this.tbPath.TabIndex = 8;
			this.tbPath.Text = "";
			this.tbPath.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbPath_KeyDown);
			this.tbPath.Validating += new System.ComponentModel.CancelEventHandler(this.tbPath_Validating);
			// 
			// BackupListFilesDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(400, 359);
			this.Controls.Add(this.tbPath);
			this.Controls.Add(this.tbFileName);
			this.Controls.Add(this.lblPath);
			this.Controls.Add(this.cbFileType);
			this.Controls.Add(this.lblFileType);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOpen);
			this.Controls.Add(this.lblFileName);
			this.Controls.Add(this.treeView);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BackupListFilesDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "** Select Backup File";
			this.Load += new System.EventHandler(this.BackupListFilesDlg_Load);
			this.ResumeLayout(false);

		}
		#endregion


		#region BackupListFilesDlg Events
		private void BackupListFilesDlg_Load(object sender, System.EventArgs e)
		{
			UIHelpers.SetFlatStyleToSystem(this.Controls);

			// These override any ServerName or DataBaseName the caller set before showing the
			// dialog.
			m_sServerName = CyvaVik.Members.m_StartupPacket.sDatabaseServer;
			m_sDatabaseName = CyvaVik.Members.m_StartupPacket.sDatabaseName;

			// Load Language Strings for this Window
			this.Text = WtLanguageStrings.BACKUP_FILE_TITLE; 

			tbPath.Text = m_sBackupPath;
			tbFileName.Text = m_sBackupFile;
			lblFileName.Text = WtLanguageStrings.BACKUP_FILE_NAME; 
			lblFileType.Text = WtLanguageStrings.BACKUP_FILE_TYPE; 
			cbFileType.Text = WtLanguageStrings.BACKUP_FILE_TYPE_VALUE; 
			lblPath.Text = WtLanguageStrings.BACKUP_FILE_PATH; 
			btnCancel.Text = WtLanguageStrings.DIALOG_CANCEL; 
			btnOpen.Text = WtLanguageStrings.BACKUP_OPEN; 

			// Five copies of one icon so that indices 0 to 4 exist. The root uses 0, drives 1,
			// folders 3 (2 when selected) and .bkp files 4, which treeView_AfterSelect checks to
			// recognise a file.
			imageList.Images.Add(WtIcons.Folder);
			imageList.Images.Add(WtIcons.Folder);
			imageList.Images.Add(WtIcons.Folder);
			imageList.Images.Add(WtIcons.Folder);
			imageList.Images.Add(WtIcons.Folder);

			// Add root node
			TreeNode root = new TreeNode(this.ServerName, 0, 0);
			// The connection stays open for the dialog's lifetime and is reused by every later
			// listing.
			m_sqlConn = WtDbConnectionMgr.GetSqlConnection();
			GetDevices(m_sqlConn, root);
			root.Expand();

			// Add the root to the tree
			this.treeView.Nodes.Add(root);

			// Open the backup path if there is one
			string sBackupPath = m_sBackupPath;
			if (sBackupPath.Length > 0)
			{
				// OpenPath searches the children of the selected node, so the root must be
				// selected first.
				this.treeView.SelectedNode = root;
				OpenPath(sBackupPath);
			}
		
			// From here on, a node expanded by the user is repopulated.
			m_bLoading = false;
		}

		/// <summary>
		/// Walks one path segment per call. It takes the text before the first backslash, selects
		/// the child of the selected node with that name (ignoring case), and recurses with the
		/// rest. For C:\Backups\Daily it selects C:, then recurses with Backups\Daily. If no child
		/// matches, the walk stops quietly at the deepest match.
		/// </summary>
		private void OpenPath(string sPath)
		{

			string sNodeName;

			// Get the current tree node
			TreeNode tnCurrent = this.treeView.SelectedNode;
 
			// Get the first drive letter from the path
			int nLoc = sPath.IndexOf(@"\");
			if (nLoc > -1)
			{
				sNodeName = sPath.Substring(0, nLoc);
			}
			else
			{
				sNodeName = sPath;
			}
 
			// Find this node in the children of the current node
			int nCount = tnCurrent.Nodes.Count;

			for (int i = 0; i < nCount; ++i)
			{
				string s = tnCurrent.Nodes[i].Text;
				RemoveDriverNotation(ref s);
				if ( sNodeName.ToLower().Equals(s.ToLower()) )
				{
					// Setting SelectedNode raises treeView_AfterSelect, which rewrites BackupPath
					// to this node's path, so the PopulateTree call below lists the node just
					// selected.
					this.treeView.SelectedNode = this.treeView.SelectedNode.Nodes[i];

					// Strip the first folder off the path, and move deeper
					sPath = sPath.Substring(nLoc + 1);
					// Trimming, e.g. Backups\ to Backups, lets the final segment reach the
					// expand-and-focus branch on the next call.
					if (sPath.EndsWith("\\"))
					{
						sPath = sPath.Substring(0, sPath.Length - 1);
					}

					// When no backslash remains, nLoc is -1 and the remainder equals the segment
					// just matched, so the node is expanded and focused instead of recursing.
					if (sPath.Length > 0)
					{
						PopulateTree(this.treeView.SelectedNode, BackupPath);

						// If we are at the end of the path, expand the nodes and return
						if (sPath.ToLower().Equals(sNodeName.ToLower()))
						{
							this.treeView.SelectedNode.Expand();
							this.treeView.Focus();
							return;
						}

						// Go deeper into the path
						OpenPath(sPath);
					}
					return;
				}
			}
		}


		/// <summary>
		/// Converts a node's FullPath to a server-relative path by cutting the root text and its
		/// separator. For a server named S, S\C:\Backups becomes C:\Backups, and the root itself
		/// gives an empty string.
		/// </summary>
		private string GetSelectedPath(TreeNode tnSelected)
		{
			string sPath = tnSelected.FullPath;

			// Only the root's FullPath is as long as the server name, since each child adds a
			// separator and its own text.
			if (sPath.Length == this.ServerName.Length)
			{
				sPath = "";
			}
			else
			{
				int nLoc = sPath.IndexOf(this.ServerName);
				if (nLoc > -1)
				{
					sPath = sPath.Substring(nLoc + ServerName.Length + 1);
					RemoveDriverNotation(ref sPath);
				}
			}
			return sPath;
		}


		private void RemoveDriverNotation(ref string sPath)
		{
		}


		/// <summary>
		/// Replaces the root's children with one node per drive the server reports, trimming a
		/// trailing backslash so C:\ shows as C:. Each drive gets an empty placeholder child so the
		/// tree shows an expand marker before its contents are loaded. A SQL error is logged and
		/// leaves whatever drives were already added.
		/// </summary>
		private void GetDevices(SqlConnection sqlConn, TreeNode tnRoot)
		{
			try
			{
				tnRoot.Nodes.Clear();
				TreeNode tnNew;
				object o;
				string s;

				string sSql = "exec master..xp_availablemedia";

				SqlCommand sqlComm = new SqlCommand(sSql, sqlConn);
				// The shared connection is switched to the startup database before each command,
				// and the procedure is qualified with master.. so it still resolves.
				sqlConn.ChangeDatabase(Members.m_StartupPacket.sDatabaseName);
				SqlDataReader sqlDR = sqlComm.ExecuteReader();
				while (sqlDR.Read())
				{
					o = sqlDR.GetValue(0);
					if (o is string)
					{
						s = (string)o;
						if (s[s.Length - 1] == '\\')
						{
							s = s.Substring(0, s.Length - 1);
						}
						tnNew = new TreeNode(s, 1, 1);
						tnNew.Tag = true;
						tnNew.Nodes.Add(new TreeNode(""));
						tnRoot.Nodes.Add(tnNew);
					}
				}
				sqlDR.Close();
			}
			catch (System.Data.SqlClient.SqlException exc)
			{
				WaspLogger.Log(WtLogLevel.error, exc.Message);
			}
		}

		/// <summary>
		/// Replaces a node's children with its subfolders, listed by dir on the server. /AD keeps
		/// only directories, /B prints bare names one per row, and /O sorts the listing. Quotes are
		/// stripped from the path because it is wrapped in quotes for the shell. Rows that are not
		/// strings, such as NULLs, are skipped, and each folder gets a placeholder child so it can
		/// be expanded later.
		/// </summary>
		private void GetDirectories(SqlConnection sqlConn, TreeNode tnRoot, string sPath)
		{
			SqlDataReader sqlDR = null;
			try
			{
				tnRoot.Nodes.Clear();
				TreeNode tnNew;
				object o;
				string s;

				string sSql = "exec master..xp_cmdshell @cmd";

				SqlCommand sqlComm = new SqlCommand(sSql, sqlConn);
				sqlComm.Parameters.AddWithValue("@cmd", "dir \"" + sPath.Replace("\"", "") + "\" /AD /B /O");
				sqlConn.ChangeDatabase(Members.m_StartupPacket.sDatabaseName);
				sqlDR = sqlComm.ExecuteReader();
				while (sqlDR.Read())
				{
					o = sqlDR.GetValue(0);
					if (o is string)
					{
						s = (string)o;
						tnNew = new TreeNode(s, 3, 2);
						tnNew.Nodes.Add(new TreeNode(""));
						tnRoot.Nodes.Add(tnNew);
					}
				}
			}
			catch (System.Data.SqlClient.SqlException exc)
			{
				WaspLogger.Log(WtLogLevel.error, exc.Message);
			}
			finally
			{
				if (sqlDR != null)
				{
					sqlDR.Close();
				}
			}
		}

		/// <summary>
		/// Appends the .bkp files after the folders GetDirectories just added; it does not clear
		/// the node, so GetDirectories must run first. sPath must end in a backslash because the
		/// pattern is appended directly: C:\Backups\ gives "C:\Backups\*.bkp". /A-D excludes
		/// directories.
		/// </summary>
		private void GetFiles(SqlConnection sqlConn, TreeNode tnRoot, string sPath)
		{
			SqlDataReader sqlDR = null;
			try
			{
				object o;
				string s;

				string sSql = "exec master..xp_cmdshell @cmd";

				SqlCommand sqlComm = new SqlCommand(sSql, sqlConn);
				sqlComm.Parameters.AddWithValue("@cmd", "dir \"" + sPath.Replace("\"", "") + "*.bkp\" /A-D /B /O");
				sqlConn.ChangeDatabase(Members.m_StartupPacket.sDatabaseName);
				sqlDR = sqlComm.ExecuteReader();
				while (sqlDR.Read())
				{
					o = sqlDR.GetValue(0);
					if (o is string)
					{
						s = (string)sqlDR.GetValue(0);
						// dir prints this line when nothing matches, and it must not become a file
						// node.
						if (s != "File Not Found")
						{
							tnRoot.Nodes.Add(new TreeNode(s, 4, 4));
						}
					}
				}
			}
			catch (System.Data.SqlClient.SqlException exc)
			{
				WaspLogger.Log(WtLogLevel.error, exc.Message);
			}
			finally
			{
				if (sqlDR != null)
				{
					sqlDR.Close();
				}
			}
		}

		/// <summary>
		/// Rebuilds a node's children under a wait cursor, and reports any exception other than the
		/// SQL errors the helpers log.
		/// </summary>
		private void PopulateTree(TreeNode tnRoot, string sPath)
		{
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

			// GetFiles appends *.bkp directly, so C:\Backups becomes C:\Backups\ and an empty path
			// becomes a single backslash.
			if ((sPath.Length == 0) || (sPath[sPath.Length - 1] != '\\'))
			{
				sPath = sPath + "\\";
			}

			try
			{
				GetDirectories(m_sqlConn, tnRoot, sPath);
				GetFiles(m_sqlConn, tnRoot, sPath);
			}
			catch(System.Exception exc)
			{
				this.Cursor = Cursors.Default;
				MessageBox.Show(exc.Message, "Error");
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		#endregion


		#region TreeView Events
		/// <summary>
		/// Loads a node's contents each time the user expands it; the root is skipped because
		/// GetDevices filled it in Load. Selecting the node first raises treeView_AfterSelect, so
		/// BackupPath already holds this node's path when PopulateTree reads it.
		/// </summary>
		private void treeView_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			TreeNode tnNode = e.Node;
			if (tnNode.Parent == null)
			{
				// do not allow the root to collapse
				return;
			}

			if (!m_bLoading)
			{
				this.treeView.SelectedNode = tnNode;
				PopulateTree(this.treeView.SelectedNode, this.BackupPath);
			}
		}


		private void treeView_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// A file node (image 4) fills the file-name box, and BackupPath is set to its folder by
		/// cutting a backslash and the name off the end: C:\Backups\db.bkp gives C:\Backups. For
		/// any other node, its own path becomes BackupPath, so selecting the root clears it.
		/// </summary>
		private void treeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (this.treeView.SelectedNode.ImageIndex == 4)
			{
				this.tbFileName.Text = this.treeView.SelectedNode.Text;
				string sPath = GetSelectedPath(this.treeView.SelectedNode);
				int nLoc = sPath.LastIndexOf(@"\" + this.tbFileName.Text);
				if (nLoc > -1)
				{
					this.BackupPath = sPath.Substring(0, nLoc);
				}
			}
			else
			{
				this.BackupPath = GetSelectedPath(this.treeView.SelectedNode);
			}
			this.tbPath.Text = this.BackupPath;
		}
		#endregion


		#region TextBox Events
		/// <summary>
		/// Reselects the root and walks the typed path with m_bLoading set, so expansions raised by
		/// OpenPath do not repopulate nodes. An empty box leaves the tree unchanged.
		/// </summary>
		private void tbPath_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string sPath = this.tbPath.Text;
			if (sPath.Length > 0)
			{
				m_bLoading = true;
				this.treeView.SelectedNode = this.treeView.Nodes[0];
				OpenPath(sPath);
				m_bLoading = false;
			}
		}
		#endregion


		#region Form Overrides
		/// <summary>
		/// Closes the shared connection when the dialog closes; Dispose passes it to
		/// CloseConnection as well.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			WtDbConnectionMgr.CloseConnection(m_sqlConn);
			base.OnClosing (e);
		}
		#endregion

		#region Button Events
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Requires a file name, replaces its last extension with .bkp (db.bak becomes db.bkp,
		/// a.b.c becomes a.b.bkp, db becomes db.bkp), and joins it to BackupPath before closing
		/// with OK.
		/// </summary>
		private void btnOpen_Click(object sender, System.EventArgs e)
		{
			string sBackupFile = this.tbFileName.Text;
			if (sBackupFile == "")
			{
				MessageBox.Show("Please enter a file name.", this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
			}

			// Remove any extensions to the end of the file
			int nLoc = sBackupFile.LastIndexOf('.');
			if (nLoc != -1)
			{
				sBackupFile = sBackupFile.Substring(0, nLoc);
			}
			sBackupFile = sBackupFile + ".bkp" ;
			m_sBackupFile = sBackupFile;
			m_sBackupFilePath = m_sBackupPath + "\\" + m_sBackupFile;

			base.DialogResult = DialogResult.OK;
			this.Close();
		}
		#endregion

		/// <summary>
		/// Enter applies the typed path through the Validating handler, which does not read the
		/// null arguments passed here.
		/// </summary>
		private void tbPath_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				tbPath_Validating(null, null);
			}
		}
	}
}
