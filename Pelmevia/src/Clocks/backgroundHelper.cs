using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;

using Pelmevia.DataAccess;

namespace Pelmevia.ClockUtility
{
	/// <summary>
	/// Runs a clock job (CurSqlWorker, with the arguments given to the constructor) on a background
	/// thread while a wait window is shown; prepWaitup returns when the job has ended. A cancelable
	/// wait window has a Cancel button, which asks the job to stop (WorkerThread.CancellationPending).
	/// </summary>
	public class backgroundHelper
	{
		public delegate void launchCurrentSqlWorker(SqlConnection sqlConn, SqlTransaction sqlTran, int nBadge, DateTime dtFrozen, WtSqlResults clocks, string sIpAddress);

		SqlConnection m_SqlConn;
		SqlTransaction m_SqlTran;
		int m_nBadge;
		DateTime m_dtFrozen;
		WtSqlResults m_Clocks;
		string m_sIpAddress;
		launchCurrentSqlWorker m_CurSqlWorker = null;
		BackgroundWorker m_Worker = new BackgroundWorker();

		public backgroundHelper(SqlConnection sqlConn, SqlTransaction sqlTran, int nBadge, DateTime dtFrozen, WtSqlResults clocks, string sIpAddress)
		{
			m_SqlConn = sqlConn;
			m_SqlTran = sqlTran;
			m_nBadge = nBadge;
			m_dtFrozen = dtFrozen;
			m_Clocks = clocks;
			m_sIpAddress = sIpAddress;
			m_Worker.WorkerSupportsCancellation = true;
			m_Worker.DoWork += new DoWorkEventHandler(Worker_DoWork);
		}

		public launchCurrentSqlWorker CurSqlWorker
		{
			get { return m_CurSqlWorker; }
			set { m_CurSqlWorker = value; }
		}

		public BackgroundWorker WorkerThread
		{
			get { return m_Worker; }
		}

		private void Worker_DoWork(object sender, DoWorkEventArgs e)
		{
			m_CurSqlWorker(m_SqlConn, m_SqlTran, m_nBadge, m_dtFrozen, m_Clocks, m_sIpAddress);
		}

		/// <summary>
		/// Shows a wait window (sMessage, titled sTitle) and runs the job; the window closes when the
		/// job ends. With bCancelable the window has a Cancel button: it asks the job to stop and
		/// shows sCancelMessage until it has.
		/// </summary>
		public void prepWaitup(string sMessage, string sTitle, string sCancelMessage, bool bCancelable)
		{
			Form dlg = new Form();
			Label lblMessage = new Label();
			Button btnCancel = new Button();

			lblMessage.Location = new System.Drawing.Point(12, 12);
			lblMessage.Size = new System.Drawing.Size(316, 48);
			lblMessage.Text = sMessage;
			btnCancel.Location = new System.Drawing.Point(253, 66);
			btnCancel.Size = new System.Drawing.Size(75, 23);
			btnCancel.Text = "Cancel";
			btnCancel.Visible = bCancelable;
			btnCancel.Click += delegate
			{
				m_Worker.CancelAsync();
				btnCancel.Enabled = false;
				lblMessage.Text = sCancelMessage;
			};
			dlg.ClientSize = new System.Drawing.Size(340, 101);
			dlg.Controls.AddRange(new Control[] { lblMessage, btnCancel });
			dlg.ControlBox = false;
			dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
			dlg.StartPosition = FormStartPosition.CenterScreen;
			dlg.Text = sTitle;

			RunWorkerCompletedEventHandler completed = delegate { dlg.Close(); };
			m_Worker.RunWorkerCompleted += completed;
			dlg.Shown += delegate { m_Worker.RunWorkerAsync(); };
			dlg.ShowDialog();
			m_Worker.RunWorkerCompleted -= completed;
			dlg.Dispose();
		}
	}
}
