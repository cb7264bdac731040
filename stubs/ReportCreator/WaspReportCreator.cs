// Stand-in for WaspReportCreator.exe, the program the Time Server (PelriNex.ClockCommAndReports.cs, Worker_ScheduledReport) starts,
// beside itself, to run a scheduled report. It takes the settings file the service writes
// (<WaspReport><ReportInfo>, <ConnectionInfo> with the password encrypted, <Parameters>) and renders the report
// with the plain report stand-in (stubs/Reports/ReportRenderer.cs: the report's name, its parameters and the rows of
// its query, as text). When the report is to be exported it writes that text to ExportName; printing is not done
// (the text goes to WaspReportCreator.log instead). Exit code 0 when done, 1 on any error (written to the log).
using System;
using System.Collections.Specialized;
using System.IO;
using System.Xml;

using Pelmevia.Utility;

namespace WaspReportCreator
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string sLog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WaspReportCreator.log");
			try
			{
				XmlDocument settings = new XmlDocument();
				settings.Load(args[0]);

				string sReportFile = Text(settings, "/WaspReport/ReportInfo/ReportFileName");
				string sConnection = "Data Source=" + Text(settings, "/WaspReport/ConnectionInfo/Server") +
					";Initial Catalog=" + Text(settings, "/WaspReport/ConnectionInfo/Database") +
					";User ID=" + Text(settings, "/WaspReport/ConnectionInfo/User") +
					";Password=" + WaspCrypt.Decrypt(Text(settings, "/WaspReport/ConnectionInfo/Password"));

				OrderedDictionary parameters = new OrderedDictionary();
				foreach (XmlElement param in settings.SelectNodes("/WaspReport/Parameters/Parameter"))
					parameters[param.GetAttribute("ParamName")] = param.GetAttribute("ParamValue");

				string sText = WaspReportViewer.ReportRenderer.Render(sConnection, sReportFile, parameters);

				if (Text(settings, "/WaspReport/ReportInfo/ShouldExportReport").ToLower() == "true")
					File.WriteAllText(Text(settings, "/WaspReport/ReportInfo/ExportName"), sText);
				if (Text(settings, "/WaspReport/ReportInfo/ShouldPrintReport").ToLower() == "true")
					File.AppendAllText(sLog, DateTime.Now + " printed on " + Text(settings, "/WaspReport/ReportInfo/PrinterName") +
						" (" + Text(settings, "/WaspReport/ReportInfo/PrintCopies") + " copies):" + Environment.NewLine + sText);
				return 0;
			}
			catch (Exception ex)
			{
				File.AppendAllText(sLog, DateTime.Now + " " + ex + Environment.NewLine);
				return 1;
			}
		}

		static string Text(XmlDocument doc, string sPath)
		{
			XmlNode node = doc.SelectSingleNode(sPath);
			return node == null ? "" : node.InnerText;
		}
	}
}
