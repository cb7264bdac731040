// Stand-in for an SMTP mail server (the one the Time Server sends its e-mail through).
// It listens on 127.0.0.1, on the port given by the setting PELMEVIA_SMTP_PORT (or --port N),
// takes every message offered (EHLO/HELO, AUTH LOGIN/PLAIN accepted as given, MAIL, RCPT, DATA,
// RSET, NOOP, QUIT; no TLS) and stores each one as a file <n>.eml in the folder given by
// PELMEVIA_SMTP_DIR (or --dir D; default ./smtp-mail): the envelope as X-Envelope-From and
// X-Envelope-To lines, then the message as received. With port 0 it takes a free port.
// It prints "Listening on 127.0.0.1:<port>" once ready.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PelSmtp
{
	public static class SmtpServer
	{
		static string s_sMailDir;
		static int s_nMessage = 0;
		static readonly object s_lock = new object();

		public static int Main(string[] args)
		{
			string sPort = Environment.GetEnvironmentVariable("PELMEVIA_SMTP_PORT") ?? "25";
			s_sMailDir = Environment.GetEnvironmentVariable("PELMEVIA_SMTP_DIR") ?? "smtp-mail";
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--port") sPort = args[i + 1];
				else if (args[i] == "--dir") s_sMailDir = args[i + 1];
			}
			Directory.CreateDirectory(s_sMailDir);

			TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(sPort));
			listener.Start();
			Console.WriteLine("Listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
			Console.Out.Flush();

			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				Thread t = new Thread(() => Serve(client));
				t.IsBackground = true;
				t.Start();
			}
		}

		static void Serve(TcpClient client)
		{
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
				StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false));
				writer.NewLine = "\r\n";
				writer.AutoFlush = true;

				string sFrom = null;
				List<string> to = new List<string>();
				writer.WriteLine("220 localhost SMTP stand-in ready");

				string sLine;
				while ((sLine = reader.ReadLine()) != null)
				{
					string sVerb = sLine.Length >= 4 ? sLine.Substring(0, 4).ToUpperInvariant() : sLine.ToUpperInvariant();
					if (sVerb == "EHLO")
					{
						writer.WriteLine("250-localhost");
						writer.WriteLine("250-AUTH LOGIN PLAIN");
						writer.WriteLine("250 8BITMIME");
					}
					else if (sVerb == "HELO")
						writer.WriteLine("250 localhost");
					else if (sVerb == "AUTH")
					{
						// LOGIN asks for the user name (unless given with the command) and the password;
						// PLAIN without its answer asks for it once. Whatever is given is accepted.
						string[] parts = sLine.Split(' ');
						if (parts.Length > 1 && parts[1].ToUpperInvariant() == "LOGIN")
						{
							for (int nAsked = parts.Length > 2 ? 1 : 0; nAsked < 2; nAsked++)
							{
								writer.WriteLine(nAsked == 0 ? "334 VXNlcm5hbWU6" : "334 UGFzc3dvcmQ6");
								reader.ReadLine();
							}
						}
						else if (parts.Length == 2)
						{
							writer.WriteLine("334 ");
							reader.ReadLine();
						}
						writer.WriteLine("235 Authentication successful");
					}
					else if (sVerb == "MAIL")
					{
						sFrom = Address(sLine);
						to.Clear();
						writer.WriteLine("250 OK");
					}
					else if (sVerb == "RCPT")
					{
						to.Add(Address(sLine));
						writer.WriteLine("250 OK");
					}
					else if (sVerb == "DATA")
					{
						writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
						StringBuilder message = new StringBuilder();
						string sData;
						while ((sData = reader.ReadLine()) != null && sData != ".")
							message.Append(sData.StartsWith("..") ? sData.Substring(1) : sData).Append("\r\n");
						string sFile = Store(sFrom, to, message.ToString());
						writer.WriteLine("250 OK stored " + Path.GetFileName(sFile));
						sFrom = null;
						to.Clear();
					}
					else if (sVerb == "RSET")
					{
						sFrom = null;
						to.Clear();
						writer.WriteLine("250 OK");
					}
					else if (sVerb == "NOOP")
						writer.WriteLine("250 OK");
					else if (sVerb == "QUIT")
					{
						writer.WriteLine("221 Bye");
						break;
					}
					else
						writer.WriteLine("502 Command not implemented");
				}
			}
		}

		static string Address(string sLine)
		{
			int nStart = sLine.IndexOf('<');
			int nEnd = sLine.IndexOf('>');
			if (nStart >= 0 && nEnd > nStart)
				return sLine.Substring(nStart + 1, nEnd - nStart - 1);
			int nColon = sLine.IndexOf(':');
			return nColon >= 0 ? sLine.Substring(nColon + 1).Trim() : "";
		}

		static string Store(string sFrom, List<string> to, string sMessage)
		{
			lock (s_lock)
			{
				s_nMessage++;
				string sFile = Path.Combine(s_sMailDir, DateTime.Now.ToString("yyyyMMdd-HHmmss") + "-" + s_nMessage.ToString("D4") + ".eml");
				StringBuilder sb = new StringBuilder();
				sb.Append("X-Envelope-From: ").Append(sFrom).Append("\r\n");
				sb.Append("X-Envelope-To: ").Append(string.Join(", ", to)).Append("\r\n");
				sb.Append(sMessage);
				File.WriteAllText(sFile + ".tmp", sb.ToString());
				File.Move(sFile + ".tmp", sFile);
				return sFile;
			}
		}
	}
}
