// Stand-in for the report engine (a report renderer can't be had here). A report file is taken as a text
// file holding the report's SQL query; rendering writes the report's name, its parameters and the rows its
// query returns, as plain text. Compiled into Pelmevia.exe (Pelmevia/Pelmevia.csproj).
using System;
using System.Collections;
using System.Data.SqlClient;
using System.IO;
using System.Text;

namespace WaspReportViewer
{
	public static class ReportRenderer
	{
		/// <summary>
		/// The text of the report: name, parameters (in the order given), then a line of column names and a
		/// line per row of the query in the report file, run with the parameters (names get an @ when they
		/// lack one).
		/// </summary>
		public static string Render(string sConnectionString, string sReportFile, IDictionary parameters)
		{
			StringBuilder text = new StringBuilder();
			text.AppendLine("Report: " + sReportFile);
			text.AppendLine("Parameters:");
			foreach (DictionaryEntry param in parameters)
				text.AppendLine("  " + param.Key + " = " + param.Value);
			if (!File.Exists(sReportFile))
			{
				text.AppendLine("(the report file does not exist)");
				return text.ToString();
			}
			using (SqlConnection conn = new SqlConnection(sConnectionString))
			using (SqlCommand cmd = new SqlCommand(File.ReadAllText(sReportFile), conn))
			{
				foreach (DictionaryEntry param in parameters)
				{
					string sName = param.Key.ToString();
					cmd.Parameters.AddWithValue(sName.StartsWith("@") ? sName : "@" + sName, param.Value ?? DBNull.Value);
				}
				conn.Open();
				using (SqlDataReader reader = cmd.ExecuteReader())
				{
					string[] fields = new string[reader.FieldCount];
					for (int i = 0; i < reader.FieldCount; i++)
						fields[i] = reader.GetName(i);
					text.AppendLine("Rows:");
					text.AppendLine(string.Join("\t", fields));
					while (reader.Read())
					{
						for (int i = 0; i < reader.FieldCount; i++)
							fields[i] = Convert.ToString(reader.GetValue(i));
						text.AppendLine(string.Join("\t", fields));
					}
				}
			}
			return text.ToString();
		}
	}
}
