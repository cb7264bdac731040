// Stand-in for Microsoft's sqlcmd tool: a small TDS client that runs a script file split on GO lines, or one query.
// Options: -S host[,port] (port also from PELSQL_PORT), -d db, -i file, -Q/-q query, -o file, -b (stop on error, exit 1);
// -U, -P, -E, -h, -W, -s, -I, -l, -t, -V, -m are accepted.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;

namespace PelSqlServer
{
	static class SqlCmd
	{
		public static int Run(string[] args)
		{
			// Without -U the login is sa with an empty password, and -E is ignored, so this stub
			// always sends a SQL login, unlike sqlcmd, which uses Windows authentication when no
			// -U is given.
			string server = "127.0.0.1", db = null, query = null, outFile = null, user = "sa", pwd = "";
			var inputs = new List<string>();
			bool stopOnError = false;
			for (int i = 0; i < args.Length; i++)
			{
				string a = args[i];
				string Next() { return i + 1 < args.Length ? args[++i] : ""; }
				switch (a)
				{
					case "-S": server = Next(); break;
					case "-d": db = Next(); break;
					// -i takes a single name here, so a comma-separated list, which sqlcmd runs
					// file by file, is opened as one file name.
					case "-i": inputs.Add(Next().Trim()); break;
					case "-Q": case "-q": query = Next(); break;
					case "-o": outFile = Next().Trim(); break;
					case "-U": user = Next(); break;
					case "-P": pwd = Next(); break;
					case "-b": stopOnError = true; break;
					case "-E": case "-I": case "-W": case "-X": case "-r": break;
					// -h, -s, -v and the timeouts consume their value and are then ignored, so
					// output always has headers and a space separator and $(name) variables are
					// never substituted, unlike sqlcmd.
					case "-h": case "-s": case "-l": case "-t": case "-V": case "-m": case "-w": case "-v": Next(); break;
					default:
						if (a.StartsWith("-S") && a.Length > 2) server = a.Substring(2);
						else if (a.StartsWith("-d") && a.Length > 2) db = a.Substring(2);
						else if (a.StartsWith("-i") && a.Length > 2) inputs.Add(a.Substring(2));
						break;
				}
			}
			// Windows paths from the program (BackupDlg: "<app>\Database\CyvaVik7.sql.log ") become local ones
			if (outFile != null && outFile.Contains('\\') && Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(outFile.Replace('\\', '/'))) ?? "")) outFile = outFile.Replace('\\', '/');
			TextWriter output = outFile != null ? new StreamWriter(outFile, false, new UTF8Encoding(false)) : Console.Out;
			try
			{
				string host = server;
				if (host.StartsWith("tcp:", StringComparison.OrdinalIgnoreCase)) host = host.Substring(4);
				int port = 0;
				int comma = host.IndexOf(',');
				if (comma >= 0) { port = int.Parse(host.Substring(comma + 1)); host = host.Substring(0, comma); }
				// An instance name after a backslash is simply cut off, and the port comes from
				// the comma, PELSQL_PORT or 1433; sqlcmd instead resolves a named instance through
				// SQL Server Browser and has no PELSQL_PORT.
				int bs = host.IndexOfAny(new[] { '\\', '/' });
				if (bs >= 0) host = host.Substring(0, bs);
				if (host == "." || host == "(local)" || host.Equals("localhost", StringComparison.OrdinalIgnoreCase) || host.Length == 0) host = "127.0.0.1";
				if (port == 0) port = int.TryParse(Environment.GetEnvironmentVariable("PELSQL_PORT"), out int p) ? p : 1433;
				var client = new Client(output);
				try { client.Connect(host, port, db, user, pwd); }
				catch (Exception ex) { output.WriteLine("Sqlcmd: Error: " + ex.Message); return 1; }
				if (client.HadError) return 1;
				string Local(string f) { return File.Exists(f) || !f.Contains('\\') ? f : f.Replace('\\', '/'); }
				var batches = new List<string>();
				if (query != null) batches.Add(query);
				foreach (var f in inputs)
				{
					string text;
					try { text = File.ReadAllText(Local(f)); }
					catch (Exception) { output.WriteLine("Sqlcmd: '" + f + "': Invalid filename."); return 1; }
					batches.AddRange(SplitGo(text));
				}
				bool anyError = false;
				foreach (var b in batches)
				{
					if (b.Trim().Length == 0) continue;
					client.HadError = false;
					client.Batch(b);
					if (client.HadError) { anyError = true; if (stopOnError) return 1; }
				}
				return stopOnError && anyError ? 1 : 0;
			}
			finally { output.Flush(); if (outFile != null) output.Dispose(); }
		}

		public static List<string> SplitGo(string text)
		{
			var res = new List<string>();
			var sb = new StringBuilder();
			foreach (var line in text.Replace("\r\n", "\n").Split('\n'))
			{
				// Only GO lines split batches: a count after GO is matched but the batch still
				// runs once, and :r, :setvar and other sqlcmd commands go to the server as plain
				// text, whereas sqlcmd repeats the batch and runs those commands itself.
				if (Regex.IsMatch(line, @"^\s*GO(\s+\d+)?\s*(--.*)?$", RegexOptions.IgnoreCase)) { res.Add(sb.ToString()); sb.Clear(); continue; }
				sb.Append(line).Append('\n');
			}
			if (sb.ToString().Trim().Length > 0) res.Add(sb.ToString());
			return res;
		}

		class Client
		{
			readonly TextWriter m_out;
			TdsStream m_io;
			public bool HadError;
			public Client(TextWriter o) { m_out = o; }

			public void Connect(string host, int port, string db, string user, string pwd)
			{
				var tcp = new TcpClient();
				tcp.Connect(host, port);
				m_io = new TdsStream(tcp.GetStream());
				// pre-login: version, encryption not supported
				var w = new TdsWriter();
				w.U8(0); w.U8(0); w.U8(11); w.U8(0); w.U8(6);
				w.U8(1); w.U8(0); w.U8(17); w.U8(0); w.U8(1);
				w.U8(0xFF);
				w.Bytes(new byte[] { 13, 0, 0, 0, 0, 0 }); w.U8(2);
				m_io.WriteMessage(TdsConst.PktPrelogin, w.ToArray());
				m_io.ReadMessage(out _, out _);
				// login7
				var strings = new[] { Environment.MachineName, user ?? "", pwd ?? "", "sqlcmd", host, "", "sqlcmd", "", db ?? "" };
				var fixedPart = new TdsWriter();
				var data = new TdsWriter();
				int headerLen = 94;
				fixedPart.I32(0); fixedPart.U32(0x74000004); fixedPart.I32(4096); fixedPart.I32(7); fixedPart.I32(Environment.ProcessId); fixedPart.I32(0);
				fixedPart.U8(0xE0); fixedPart.U8(0x03); fixedPart.U8(0); fixedPart.U8(0); fixedPart.I32(0); fixedPart.I32(0x0409);
				for (int i = 0; i < strings.Length; i++)
				{
					string s = strings[i];
					byte[] b = Encoding.Unicode.GetBytes(s);
					if (i == 2) for (int k = 0; k < b.Length; k++) { byte x = b[k]; x = (byte)(((x & 0x0F) << 4) | (x >> 4)); b[k] = (byte)(x ^ 0xA5); }
					fixedPart.U16(headerLen + (int)data.Length); fixedPart.U16(s.Length);
					data.Bytes(b);
				}
				fixedPart.Bytes(new byte[6]);
				for (int i = 0; i < 3; i++) { fixedPart.U16(headerLen + (int)data.Length); fixedPart.U16(0); }
				fixedPart.I32(0);
				byte[] body = fixedPart.ToArray().Concat(data.ToArray()).ToArray();
				BitConverter.GetBytes(body.Length).CopyTo(body, 0);
				m_io.WriteMessage(TdsConst.PktLogin7, body);
				ReadReply(true);
			}

			public void Batch(string sql)
			{
				var w = new TdsWriter();
				w.I32(22); w.I32(18); w.U16(2); w.I64(0); w.I32(1);
				w.UStr(sql);
				m_io.WriteMessage(TdsConst.PktSqlBatch, w.ToArray());
				ReadReply(false);
			}

			class Col { public string Name; public byte Type; public int Len; public byte Scale; }

			void ReadReply(bool login)
			{
				byte[] m = m_io.ReadMessage(out _, out _);
				if (m == null) throw new IOException("The connection was closed by the server.");
				var r = new TdsReader(m);
				List<Col> cols = null;
				var rows = new List<string[]>();
				while (!r.Eof)
				{
					byte tok = r.U8();
					switch (tok)
					{
						case TdsConst.TokLoginAck:
						case TdsConst.TokEnvChange:
							{ int skip = r.U16(); r.Pos += skip; } break;
						case TdsConst.TokInfo:
						case TdsConst.TokError:
						{
							int len = r.U16(); int end = r.Pos + len;
							int num = r.I32(); byte state = r.U8(); byte cls = r.U8(); string msg = r.USVarChar(); string srv = r.BVarChar(); string proc = r.BVarChar(); int line = r.I32();
							r.Pos = end;
							if (tok == TdsConst.TokError || cls > 10)
							{
								HadError = true;
								m_out.WriteLine("Msg " + num + ", Level " + cls + ", State " + state + ", Server " + srv + (proc.Length > 0 ? ", Procedure " + proc : "") + ", Line " + line);
							}
							if (!login || tok == TdsConst.TokError) m_out.WriteLine(msg);
							break;
						}
						case TdsConst.TokColMetadata:
						{
							int n = r.U16();
							cols = new List<Col>();
							rows.Clear();
							for (int i = 0; i < n; i++)
							{
								r.U32(); r.U16();
								var c = new Col { Type = r.U8() };
								switch (c.Type)
								{
									case TdsConst.TNVarChar: c.Len = r.U16(); r.Bytes(5); break;
									case TdsConst.TVarBinary: c.Len = r.U16(); break;
									case TdsConst.TDecimalN: case TdsConst.TNumericN: c.Len = r.U8(); r.U8(); c.Scale = r.U8(); break;
									default: c.Len = r.U8(); break;
								}
								c.Name = r.BVarChar();
								cols.Add(c);
							}
							break;
						}
						case TdsConst.TokRow:
						{
							var row = new string[cols.Count];
							for (int i = 0; i < cols.Count; i++) row[i] = ReadValue(r, cols[i]);
							rows.Add(row);
							break;
						}
						case TdsConst.TokReturnStatus: r.I32(); break;
						case TdsConst.TokDone:
						case TdsConst.TokDoneProc:
						case TdsConst.TokDoneInProc:
						{
							ushort status = r.U16(); r.U16(); long count = r.I64();
							if (cols != null) { PrintRows(cols, rows); cols = null; rows.Clear(); }
							if ((status & TdsConst.DoneCount) != 0 && !login) { m_out.WriteLine(); m_out.WriteLine("(" + count + " row" + (count == 1 ? "" : "s") + " affected)"); }
							break;
						}
						default:
							throw new IOException("Unexpected TDS token 0x" + tok.ToString("X2") + " at " + (r.Pos - 1) + " of " + m.Length + ": " + BitConverter.ToString(m, Math.Max(0, r.Pos - 40), Math.Min(60, m.Length - Math.Max(0, r.Pos - 40))));
					}
				}
			}

			static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

			static string ReadValue(TdsReader r, Col c)
			{
				switch (c.Type)
				{
					case TdsConst.TNVarChar:
					case TdsConst.TVarBinary:
					{
						byte[] b;
						if (c.Len == 0xFFFF)
						{
							ulong total = r.U64();
							if (total == 0xFFFFFFFFFFFFFFFF) return "NULL";
							var ms = new MemoryStream();
							while (true) { int ch = r.I32(); if (ch == 0) break; ms.Write(r.Bytes(ch)); }
							b = ms.ToArray();
						}
						else
						{
							ushort len = r.U16();
							if (len == 0xFFFF) return "NULL";
							b = r.Bytes(len);
						}
						return c.Type == TdsConst.TNVarChar ? Encoding.Unicode.GetString(b) : "0x" + Convert.ToHexString(b);
					}
				}
				int l = r.U8();
				if (l == 0) return "NULL";
				switch (c.Type)
				{
					case TdsConst.TIntN: return l == 1 ? r.U8().ToString() : l == 2 ? ((short)r.U16()).ToString() : l == 4 ? r.I32().ToString() : r.I64().ToString();
					case TdsConst.TBitN: return r.U8().ToString();
					case TdsConst.TFltN: return l == 4 ? BitConverter.ToSingle(r.Bytes(4)).ToString(CultureInfo.InvariantCulture) : BitConverter.ToDouble(r.Bytes(8)).ToString(CultureInfo.InvariantCulture);
					case TdsConst.TMoneyN: { long hi = r.I32(); uint lo = r.U32(); return ((decimal)((hi << 32) | lo) / 10000m).ToString("0.0000", CultureInfo.InvariantCulture); }
					case TdsConst.TDateTimN: { int days = r.I32(); uint t = r.U32(); return Base1900.AddDays(days).AddMilliseconds(Math.Round(t * 10.0 / 3.0)).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture); }
					case TdsConst.TGuid: return new Guid(r.Bytes(16)).ToString().ToUpperInvariant();
					case TdsConst.TDecimalN:
					case TdsConst.TNumericN:
					{
						byte sign = r.U8();
						byte[] mag = r.Bytes(l - 1).Concat(new byte[] { 0 }).ToArray();
						string digits = new BigInteger(mag).ToString().PadLeft(c.Scale + 1, '0');
						string s = c.Scale > 0 ? digits.Substring(0, digits.Length - c.Scale) + "." + digits.Substring(digits.Length - c.Scale) : digits;
						return (sign == 0 ? "-" : "") + s;
					}
				}
				// Any column type not handled above prints as ?, where sqlcmd would show the
				// value.
				r.Bytes(l);
				return "?";
			}

			void PrintRows(List<Col> cols, List<string[]> rows)
			{
				var width = cols.Select((c, i) => Math.Min(256, Math.Max(c.Name.Length, rows.Count == 0 ? 0 : rows.Max(x => x[i].Length)))).ToArray();
				m_out.WriteLine(string.Join(" ", cols.Select((c, i) => c.Name.PadRight(width[i]))));
				m_out.WriteLine(string.Join(" ", cols.Select((c, i) => new string('-', width[i]))));
				foreach (var row in rows) m_out.WriteLine(string.Join(" ", row.Select((v, i) => v.PadRight(width[i]))));
			}
		}
	}
}
