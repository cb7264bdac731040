// Stand-in for the report viewer (see ReportRenderer.cs): renders the report as text, writes it to a file
// beside the other temporary files and shows it in a window.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;

namespace WaspReportViewer
{
	public class ShowReport
	{
		public string Server = "";
		public string Database = "";
		public string User = "";
		public string Password = "";
		public bool ShowFilterCheckBox = true;
		public OrderedDictionary ReportParameters = new OrderedDictionary();

		/// <summary>
		/// The file the last report was written to.
		/// </summary>
		public string OutputFile;

		public void ShowReportViewer(string sReportFile)
		{
			string sText;
			try
			{
				string sConnection = "Data Source=" + Server + ";Initial Catalog=" + Database + ";User ID=" + User + ";Password=" + Password;
				sText = ReportRenderer.Render(sConnection, sReportFile, ReportParameters);
			}
			catch (Exception ex)
			{
				sText = "Report: " + sReportFile + "\r\nThe report could not be run: " + ex.Message;
			}
			OutputFile = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(sReportFile) + ".txt");
			File.WriteAllText(OutputFile, sText);

			Form viewer = new Form();
			TextBox box = new TextBox();
			box.Multiline = true;
			box.ReadOnly = true;
			box.ScrollBars = ScrollBars.Both;
			box.WordWrap = false;
			box.Dock = DockStyle.Fill;
			box.Text = sText;
			viewer.Controls.Add(box);
			viewer.Text = Path.GetFileName(sReportFile);
			viewer.Size = new System.Drawing.Size(700, 500);
			viewer.StartPosition = FormStartPosition.CenterScreen;
			viewer.Show();
		}
	}
}
