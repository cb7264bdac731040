using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;

using CyvaVik;
using Pelmevia.Tests.Support;
using Pelmevia.Utility;

namespace Pelmevia.Tests.Service
{
	/// <summary>
	/// The Time Server for the tests, started once per test run through the host (PelriNexHost.exe,
	/// beside the test assembly) with the SQL Server stand-in (schema loaded) and the SMTP stand-in
	/// (bin/Smtp/Smtp.dll, built with `dotnet build stubs/Smtp`) running. The service reads its
	/// settings from the registry (HKLM Software\Wasp Technologies\WaspTime5\Options), which this
	/// writes first. Remote is what the desktop program gets: tcp://127.0.0.1:port/CyvaVikRemote.
	/// Tests share one (Get); as a class fixture (EnsureStarted) it is stopped when the class is done.
	/// </summary>
	public sealed class TimeServer : IDisposable
	{
		public const string PRODUCT_KEY = "Software\\Wasp Technologies\\WaspTime5\\";
		public const string OPTIONS_KEY = "Software\\Wasp Technologies\\WaspTime5\\Options\\";

		static TimeServer s_shared;
		static readonly object s_lock = new object();

		readonly object m_lock = new object();
		bool m_bStarted;
		Process m_host;
		Process m_smtp;
		string m_sWorkFolder;
		readonly AutoResetEvent m_keyLevelSet = new AutoResetEvent(false);
		int m_nReplacedKeyLevel;

		public int ServicePort { get; private set; }
		public int SmtpPort { get; private set; }
		public string MailFolder { get; private set; }
		public string ClocksFolder { get; private set; }
		public CyvaVikRemoteInterface Remote { get; private set; }
		public string Url { get { return "tcp://127.0.0.1:" + ServicePort + "/CyvaVikRemote"; } }

		/// <summary>
		/// The one Time Server of the test run, started on first use and stopped when the test run's
		/// application domain goes away.
		/// </summary>
		public static TimeServer Get(SqlServerFixture sql)
		{
			lock (s_lock)
			{
				if (s_shared == null)
				{
					TimeServer server = new TimeServer();
					server.EnsureStarted(sql);
					AppDomain.CurrentDomain.DomainUnload += (s, e) => server.Stop();
					AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Stop();
					s_shared = server;
				}
				return s_shared;
			}
		}

		/// <summary>
		/// Starts it on first use; later calls return at once.
		/// </summary>
		public void EnsureStarted(SqlServerFixture sql)
		{
			lock (m_lock)
			{
				if (m_bStarted)
					return;
				try
				{
					Start(sql);
				}
				catch (Exception)
				{
					Stop();
					throw;
				}
				m_bStarted = true;
			}
		}

		public void Dispose()
		{
			Stop();
		}

		void Start(SqlServerFixture sql)
		{
			sql.LoadSchema();

			m_sWorkFolder = Path.Combine(Path.GetTempPath(), "peltimeserver-" + Guid.NewGuid().ToString("N"));
			MailFolder = Path.Combine(m_sWorkFolder, "mail");
			ClocksFolder = Path.Combine(m_sWorkFolder, "clocks");
			Directory.CreateDirectory(MailFolder);
			Directory.CreateDirectory(ClocksFolder);

			SmtpPort = FreePort();
			ProcessStartInfo smtp = new ProcessStartInfo("dotnet", "\"" + FindFile(Path.Combine("Smtp", "Smtp.dll")) + "\"");
			smtp.UseShellExecute = false;
			smtp.RedirectStandardOutput = true;
			smtp.RedirectStandardError = true;
			smtp.EnvironmentVariables["PELMEVIA_SMTP_PORT"] = SmtpPort.ToString();
			smtp.EnvironmentVariables["PELMEVIA_SMTP_DIR"] = MailFolder;
			m_smtp = Process.Start(smtp);
			WaitForLine(m_smtp, "Listening on", "the SMTP stand-in");

			ServicePort = FreePort();
			WaspRegistry.SetRegistryValue(OPTIONS_KEY, "Wait", 0);
			WaspRegistry.SetRegistryValue(OPTIONS_KEY, "Service Port", ServicePort);
			WaspRegistry.SetRegistryValue(OPTIONS_KEY, "Server", sql.Server);
			WaspRegistry.SetRegistryValue(OPTIONS_KEY, "Database", "CyvaVik");
			WaspRegistry.SetRegistryValue(OPTIONS_KEY, "Integrated Security", "NO");
			WaspRegistry.SetRegistryValue(OPTIONS_KEY, "DatabaseLogin", "sa");
			WaspRegistry.SetRegistryValue(OPTIONS_KEY, "DatabasePassword", WaspCrypt.Encrypt("sa"));
			WaspRegistry.SetRegistryValue(OPTIONS_KEY, "SMTPServer", "127.0.0.1");
			WaspRegistry.SetRegistryValue(OPTIONS_KEY, "SMTPPort", SmtpPort);
			WaspRegistry.SetRegistryValue(OPTIONS_KEY, "SMTPUser", "");
			WaspRegistry.SetRegistryValue(OPTIONS_KEY, "SMTPPassword", WaspCrypt.Encrypt(""));
			WaspRegistry.SetRegistryValue(OPTIONS_KEY, "SMTPUseCredentials", "False");
			WaspRegistry.SetRegistryValue(OPTIONS_KEY, "SMTPUseSSL", "False");
			// the serial number the trial is counted for (an installation writes it; no key)
			WaspRegistry.SetRegistryValue(OPTIONS_KEY, "License7", "SERIAL-NOT-ACTIVATED");

			ProcessStartInfo host = new ProcessStartInfo("mono", "\"" + FindFile("PelriNexHost.exe") + "\"");
			host.UseShellExecute = false;
			host.RedirectStandardInput = true;
			host.RedirectStandardOutput = true;
			host.EnvironmentVariables["MONO_IOMAP"] = "all";
			host.EnvironmentVariables["PELMEVIA_CLOCKS_ROOT"] = ClocksFolder;
			m_host = Process.Start(host);
			WaitForLine(m_host, "PelriNexHost started", "the Time Server host");
			Process hostProcess = m_host;
			Thread drain = new Thread(() =>
			{
				string sLine;
				while ((sLine = hostProcess.StandardOutput.ReadLine()) != null)
				{
					if (sLine.StartsWith("keylevel was "))
					{
						m_nReplacedKeyLevel = int.Parse(sLine.Substring("keylevel was ".Length));
						m_keyLevelSet.Set();
					}
				}
			});
			drain.IsBackground = true;
			drain.Start();

			lock (typeof(ChannelServices))
			{
				if (ChannelServices.GetChannel("tcp") == null)
					ChannelServices.RegisterChannel(new TcpClientChannel(), false);
			}
			Remote = (CyvaVikRemoteInterface)Activator.GetObject(typeof(CyvaVikRemoteInterface), Url);

			// OnStart has returned; the remoting channel is opened by the service's Run thread.
			DateTime dtUntil = DateTime.Now.AddSeconds(60);
			while (true)
			{
				try
				{
					if (Remote.IsServiceUp())
						break;
				}
				catch (Exception)
				{
					if (DateTime.Now > dtUntil || m_host.HasExited)
						throw new InvalidOperationException("The Time Server did not open port " + ServicePort + ".");
				}
				Thread.Sleep(500);
			}
		}

		/// <summary>
		/// Sets the key level of the Time Server's process (the host's "keylevel" line), as a licence of that
		/// level would; returns the level it replaced, to be put back.
		/// </summary>
		public int SetKeyLevel(int nKeyLevel)
		{
			lock (m_lock)
			{
				m_keyLevelSet.Reset();
				m_host.StandardInput.WriteLine("keylevel " + nKeyLevel);
				m_host.StandardInput.Flush();
				if (!m_keyLevelSet.WaitOne(10000))
					throw new InvalidOperationException("The Time Server host did not set the key level.");
				return m_nReplacedKeyLevel;
			}
		}

		void Stop()
		{
			try
			{
				if (m_smtp != null && !m_smtp.HasExited)
					m_smtp.Kill();
			}
			catch (Exception) { }
			try
			{
				// the host ends (OnStop) when its standard input closes
				if (m_host != null && !m_host.HasExited)
				{
					m_host.StandardInput.Close();
					if (!m_host.WaitForExit(5000))
						m_host.Kill();
				}
			}
			catch (Exception) { }
			try
			{
				if (m_sWorkFolder != null && Directory.Exists(m_sWorkFolder))
					Directory.Delete(m_sWorkFolder, true);
			}
			catch (Exception) { }
		}

		static void WaitForLine(Process p, string sText, string sWhat)
		{
			string sLine;
			while ((sLine = p.StandardOutput.ReadLine()) != null)
			{
				if (sLine.Contains(sText))
					return;
			}
			throw new InvalidOperationException(sWhat + " did not start.");
		}

		/// <summary>
		/// A file beside the test assembly, one folder up (a PELBUILD output), or under the
		/// repository's bin folder.
		/// </summary>
		static string FindFile(string sRelative)
		{
			DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			while (d != null)
			{
				foreach (string sCandidate in new string[] { Path.Combine(d.FullName, sRelative), Path.Combine(d.FullName, "bin", sRelative) })
					if (File.Exists(sCandidate))
						return sCandidate;
				d = d.Parent;
			}
			throw new FileNotFoundException(sRelative + " not found: build it (dotnet build stubs/Smtp, the test project builds the host).");
		}

		static int FreePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int nPort = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return nPort;
		}
	}
}
