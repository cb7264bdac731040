// Stand-in for Microsoft SQL Server and its sqlcmd tool.
//   dotnet SqlServer.dll [--port N] [--data DIR]        serve TDS on 127.0.0.1 (settings: PELSQL_PORT, default 1433; PELSQL_DATA, default ./sqldata)
//   dotnet SqlServer.dll sqlcmd -S host,port -d db -i file | -Q query [-U u -P p -E -b -o file]
// Each database is one SQLite file DIR/<name>.db; master always exists.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace PelSqlServer
{
	class Program
	{
		static int Main(string[] args)
		{
			if (args.Length > 0 && args[0].Equals("sqlcmd", StringComparison.OrdinalIgnoreCase))
				return SqlCmd.Run(args.Skip(1).ToArray());
			string port = Environment.GetEnvironmentVariable("PELSQL_PORT");
			string data = Environment.GetEnvironmentVariable("PELSQL_DATA");
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--port") port = args[++i];
				else if (args[i] == "--data") data = args[++i];
			}
			if (string.IsNullOrEmpty(port)) port = "1433";
			if (string.IsNullOrEmpty(data)) data = Path.Combine(Directory.GetCurrentDirectory(), "sqldata");
			var server = new Server(Path.GetFullPath(data));
			return server.Listen(int.Parse(port));
		}
	}

	/// <summary>Server-wide state: the data folder, database ids and the live sessions.</summary>
	class Server
	{
		public readonly string DataDir;
		readonly List<Session> m_sessions = new List<Session>();
		/// <summary>Held while a session checks or takes a database's write lock, lends it, or starts a request.</summary>
		public readonly object Locks = new object();
		readonly List<string> m_dbIds = new List<string> { null, "master", "tempdb", "model", "msdb" };
		int m_nextSpid = 51;

		public Server(string dataDir)
		{
			DataDir = dataDir;
			Directory.CreateDirectory(DataDir);
			using (var c = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + DbFile("master") + ";Pooling=False")) { c.Open(); }
		}

		public int Listen(int port)
		{
			var l = new TcpListener(IPAddress.Loopback, port);
			l.Start();
			Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + ", data in " + DataDir);
			Console.Out.Flush();
			while (true)
			{
				TcpClient client = l.AcceptTcpClient();
				client.NoDelay = true;
				int spid;
				lock (m_sessions) spid = m_nextSpid++;
				var s = new Session(this, client, (ushort)spid);
				lock (m_sessions) m_sessions.Add(s);
				var th = new Thread(() =>
				{
					try { s.Run(); }
					catch (Exception ex) { if (!(ex is IOException || ex is EndOfStreamException || ex is SocketException)) Console.Error.WriteLine("session " + spid + ": " + ex); }
					finally
					{
						s.Close();
						lock (m_sessions) m_sessions.Remove(s);
						client.Close();
					}
				});
				th.IsBackground = true;
				th.Start();
			}
		}

		/// <summary>The sessions; one whose client has closed its connection is left out at once, while its
		/// thread may still be ending (sp_who, sysprocesses and RESTORE see no session of a client gone).</summary>
		public List<Session> Sessions { get { lock (m_sessions) return m_sessions.Where(s => !s.ClientGone).ToList(); } }

		public string DbFile(string name) { return Path.Combine(DataDir, name.ToLowerInvariant() + ".db"); }

		public bool DbExists(string name) { return File.Exists(DbFile(name)); }

		public string CanonicalDbName(string name)
		{
			lock (m_dbIds)
			{
				foreach (var n in m_dbIds) if (n != null && n.Equals(name, StringComparison.OrdinalIgnoreCase)) return n;
				m_dbIds.Add(name);
				return name;
			}
		}

		public int DbId(string name)
		{
			if (name == null) return 0;
			lock (m_dbIds)
			{
				for (int i = 1; i < m_dbIds.Count; i++) if (m_dbIds[i].Equals(name, StringComparison.OrdinalIgnoreCase)) return i;
				m_dbIds.Add(name);
				return m_dbIds.Count - 1;
			}
		}

		public string DbName(int id) { lock (m_dbIds) return id > 0 && id < m_dbIds.Count ? m_dbIds[id] : null; }

		/// <summary>A server-side path (Windows form X:\dir\file or a local path) as a path on this machine: X:\ is DATA/drives/X/.</summary>
		public string MapPath(string p)
		{
			p = p.Trim();
			if (p.Length >= 2 && char.IsLetter(p[0]) && p[1] == ':')
			{
				string rest = p.Substring(2).Replace('\\', '/').TrimStart('/');
				return Path.Combine(DataDir, "drives", char.ToUpperInvariant(p[0]).ToString(), rest);
			}
			return p.Replace('\\', '/');
		}
	}
}
