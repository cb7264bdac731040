// Starts the SQL Server stand-in (stubs/SqlServer) for tests.
//
// How to use it:
//   [Collection(SqlServerCollection.Name)]
//   public class MyTests
//   {
//       readonly SqlServerFixture m_sql;
//       public MyTests(SqlServerFixture sql) { m_sql = sql; }
//       ...  m_sql.CreateDatabase("MyDb");   m_sql.ConnectionString   m_sql.Server   m_sql.RunScript(file, "MyDb")
//   }
//
// - One stand-in process serves the whole test run: it listens on a free port of 127.0.0.1 and keeps its databases in a
//   fresh temporary folder that is deleted at the end. Tests that need their own data create their own database.
// - The stand-in must be built first: `dotnet build stubs/SqlServer` writes bin/SqlServer/SqlServer.dll at the repository
//   root. The fixture looks for it upwards from the test assembly and the current folder, or takes PELSQL_DLL.
// - Server          "127.0.0.1,<port>", what a data source / the "Server" registry value holds.
// - ConnectionString  the program's own form (MainApp/PelriNex: initial catalog=master, SQL login); the program then
//                   switches database itself (WtDbConnectionMgr.DatabaseName / ChangeDatabase).
// - ConnectionStringFor(db)  the same with initial catalog=db;  Open(db)  an open SqlConnection on db.
// - RunSqlCmd(out output, args...)  runs the stand-in's sqlcmd (-S is added), returns its exit code; RunScript(file, db)
//   and RunQuery(sql, db) return the output and throw when sqlcmd reports an error (-b).
// - Exec(sql, values...)  runs sql on CyvaVik with the values as parameters @p0, @p1, ...
// - ServerLog       the stand-in's output; run the tests with PELSQL_TRACE=1 to see every statement it ran, as SQLite SQL.
// - LoadSchema(db = "CyvaVik")  creates database db from PelriNex/Database/*.sql once (later calls for the same
//                   name do nothing); a test class that needs data of its own can load a database under its own name.
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Pelmevia.Tests.Support
{
	[CollectionDefinition(SqlServerCollection.Name)]
	public class SqlServerCollection : ICollectionFixture<SqlServerFixture>
	{
		public const string Name = "SqlServer";
	}

	public class SqlServerFixture : IDisposable
	{
		Process m_process;
		readonly System.Collections.Generic.HashSet<string> m_schemas = new System.Collections.Generic.HashSet<string>(StringComparer.OrdinalIgnoreCase);
		readonly object m_lock = new object();

		public int Port { get; private set; }
		public string DataFolder { get; private set; }
		public string DllPath { get; private set; }
		public string RepositoryRoot { get; private set; }
		public string Server { get { return "127.0.0.1," + Port; } }
		public string ConnectionString { get { return ConnectionStringFor("master"); } }
		/// <summary>What the stand-in printed (with PELSQL_TRACE=1 in the environment: every translated statement).</summary>
		public string ServerLog { get { lock (m_log) return m_log.ToString(); } }
		readonly System.Text.StringBuilder m_log = new System.Text.StringBuilder();

		public SqlServerFixture()
		{
			DllPath = FindDll();
			DataFolder = Path.Combine(Path.GetTempPath(), "pelsql-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(DataFolder);
			Port = FreePort();
			var psi = new ProcessStartInfo("dotnet", "\"" + DllPath + "\" --port " + Port + " --data \"" + DataFolder + "\"")
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				CreateNoWindow = true
			};
			m_process = Process.Start(psi);
			m_process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (m_log) m_log.AppendLine(e.Data); };
			m_process.BeginErrorReadLine();
			var ready = new ManualResetEvent(false);
			m_process.OutputDataReceived += (s, e) => { if (e.Data != null) { lock (m_log) m_log.AppendLine(e.Data); if (e.Data.Contains("listening")) ready.Set(); } };
			m_process.BeginOutputReadLine();
			if (!ready.WaitOne(60000))
			{
				Dispose();
				throw new InvalidOperationException("The SQL Server stand-in did not start (" + DllPath + ").");
			}
		}

		public string ConnectionStringFor(string database)
		{
			return "data source=" + Server + ";initial catalog=" + database + ";persist security info=False;workstation id=" + Environment.MachineName +
				";packet size=4096;user id=sa;pwd=sa;";
		}

		/// <summary>An open connection on the given database.</summary>
		public SqlConnection Open(string database = "master")
		{
			var c = new SqlConnection(ConnectionStringFor(database));
			c.Open();
			return c;
		}

		public void CreateDatabase(string name)
		{
			RunQuery("IF DB_ID('" + name + "') IS NULL CREATE DATABASE [" + name + "]", "master");
		}

		/// <summary>Runs the stand-in's sqlcmd with the given arguments (after -S server); returns its exit code and output.</summary>
		public int RunSqlCmd(out string output, params string[] args)
		{
			var psi = new ProcessStartInfo("dotnet", "\"" + DllPath + "\" sqlcmd -S " + Server + " " + string.Join(" ", args.Select(Quote)))
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				CreateNoWindow = true
			};
			using (var p = Process.Start(psi))
			{
				var err = p.StandardError.ReadToEndAsync();
				output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				output += err.Result;
				return p.ExitCode;
			}
		}

		public string RunScript(string file, string database = "master")
		{
			if (RunSqlCmd(out string output, "-b", "-d", database, "-i", file) != 0)
				throw new InvalidOperationException("sqlcmd failed on " + file + ":\n" + output);
			return output;
		}

		public string RunQuery(string sql, string database = "master")
		{
			if (RunSqlCmd(out string output, "-b", "-d", database, "-Q", sql) != 0)
				throw new InvalidOperationException("sqlcmd failed on " + sql + ":\n" + output);
			return output;
		}

		/// <summary>Runs sql on the CyvaVik database with the values as parameters @p0, @p1, ...</summary>
		public void Exec(string sql, params object[] args)
		{
			using (SqlConnection c = Open("CyvaVik"))
			using (SqlCommand cmd = new SqlCommand(sql, c))
			{
				for (int i = 0; i < args.Length; i++)
					cmd.Parameters.AddWithValue("@p" + i, args[i]);
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>Creates the database from the product's schema script(s) in PelriNex/Database, once per name.</summary>
		public void LoadSchema(string database = "CyvaVik")
		{
			lock (m_lock)
			{
				if (m_schemas.Contains(database)) return;
				string dir = Path.Combine(RepositoryRoot, "PelriNex", "Database");
				var files = Directory.GetFiles(dir, "*.sql").OrderBy(f => f, StringComparer.Ordinal).ToArray();
				if (files.Length == 0) throw new FileNotFoundException("No schema script in " + dir);
				CreateDatabase(database);
				foreach (var f in files) RunScript(f, database);
				m_schemas.Add(database);
			}
		}

		public void Dispose()
		{
			try { if (m_process != null && !m_process.HasExited) { m_process.Kill(); m_process.WaitForExit(10000); } }
			catch (Exception) { }
			try { if (DataFolder != null && Directory.Exists(DataFolder)) Directory.Delete(DataFolder, true); }
			catch (Exception) { }
		}

		static string Quote(string a)
		{
			return a.Length > 0 && a.IndexOfAny(new[] { ' ', '"', '\'', '\t' }) < 0 ? a : "\"" + a.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
		}

		// where this file was compiled from: finds the repository when the tests were built elsewhere (PELBUILD)
		static string SourceFolder([System.Runtime.CompilerServices.CallerFilePath] string file = "")
		{
			return string.IsNullOrEmpty(file) ? "/" : Path.GetDirectoryName(file);
		}

		static int FreePort()
		{
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		string FindDll()
		{
			string env = Environment.GetEnvironmentVariable("PELSQL_DLL");
			foreach (var start in new[] { AppDomain.CurrentDomain.BaseDirectory, Directory.GetCurrentDirectory(), SourceFolder() })
			{
				if (!Directory.Exists(start)) continue;
				var d = new DirectoryInfo(start);
				while (d != null)
				{
					if (File.Exists(Path.Combine(d.FullName, "Pelmevia.sln")) || Directory.Exists(Path.Combine(d.FullName, "PelriNex")))
					{
						RepositoryRoot = d.FullName;
						string dll = Path.Combine(d.FullName, "bin", "SqlServer", "SqlServer.dll");
						if (!string.IsNullOrEmpty(env)) return env;
						if (File.Exists(dll)) return dll;
					}
					d = d.Parent;
				}
			}
			if (!string.IsNullOrEmpty(env)) return env;
			throw new FileNotFoundException("bin/SqlServer/SqlServer.dll not found: build it with `dotnet build stubs/SqlServer` (or set PELSQL_DLL).");
		}
	}
}
