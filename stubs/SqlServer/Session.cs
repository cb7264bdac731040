// Stand-in for Microsoft SQL Server: one client connection (a SQL Server session): pre-login, login, SQL batches,
// RPC (sp_executesql and procedures), transaction manager requests and attention, answered in TDS tokens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace PelSqlServer
{
	partial class Session
	{
		/// <summary>How long a statement waits for another session's write transaction before error 1222
		/// (SQLite locks a whole database for writing; below the client's 30 s command timeout).</summary>
		public const int LockWaitSeconds = 25;

		public readonly Server Server;
		readonly TcpClient m_client;
		readonly TdsStream m_io;
		public readonly ushort Spid;
		public string HostName = "", AppName = "", Login = "", Database = "master", LoginDb = "master";
		public string Status = "sleeping", CurrentCommand = "AWAITING COMMAND";
		readonly Dictionary<string, SqliteConnection> m_conns = new Dictionary<string, SqliteConnection>(StringComparer.OrdinalIgnoreCase);
		public int TranCount;
		SqliteConnection m_txConn;
		string m_txDb;
		long m_txDesc;
		HashSet<string> m_owned;
		List<(string Table, List<object[]> Rows)> m_lent;
		static long s_nextDesc = 0x100;
		public bool NoCount;
		public long LastRowCount;
		public object SessionIdentity = DBNull.Value;
		public Ctx CurrentCtx;

		TdsWriter W;
		bool m_hasPending;
		byte m_pendTok;
		ushort m_pendStatus, m_pendCmd;
		long m_pendCount;

		public Session(Server server, TcpClient client, ushort spid)
		{
			Server = server; m_client = client; Spid = spid;
			m_io = new TdsStream(client.GetStream()) { Spid = spid };
		}

		/// <summary>The client has closed its connection (its thread may not have read that yet).</summary>
		public bool ClientGone
		{
			get
			{
				try { return m_client.Client.Poll(0, SelectMode.SelectRead) && m_client.Client.Available == 0; }
				catch (ObjectDisposedException) { return true; }
			}
		}

		public void Close()
		{
			lock (Server.Locks) TranCount = 0;
			foreach (var c in m_conns.Values) { try { c.Close(); c.Dispose(); } catch (Exception) { } }
			m_conns.Clear();
		}

		public void Run()
		{
			while (true)
			{
				byte[] msg = m_io.ReadMessage(out byte type, out byte status);
				if (msg == null) return;
				W = new TdsWriter();
				m_hasPending = false;
				lock (Server.Locks) Status = "runnable";
				if ((status & 0x18) != 0) ResetConnection((status & 0x10) == 0);
				bool attention = false;
				try
				{
					switch (type)
					{
						case TdsConst.PktPrelogin: Prelogin(); break;
						case TdsConst.PktLogin7:
							if (!Login7(msg)) { m_io.WriteMessage(TdsConst.PktReply, W.ToArray()); return; }
							continue;
						case TdsConst.PktSqlBatch:
						{
							var r = new TdsReader(msg);
							r.SkipAllHeaders();
							string sql = Encoding.Unicode.GetString(msg, r.Pos, msg.Length - r.Pos);
							RunBatch(sql, new Ctx());
							break;
						}
						case TdsConst.PktRpc: Rpc(msg); break;
						case TdsConst.PktTransMgr: TransMgr(msg); break;
						case TdsConst.PktAttention: W.Done(TdsConst.TokDone, TdsConst.DoneAttn, 0, 0); break;
						default: throw new TsqlException(4002, "The incoming tabular data stream (TDS) protocol stream is incorrect.", 20);
					}
				}
				catch (AttentionException) { attention = true; }
				finally { Status = "sleeping"; }
				if (attention)
				{
					// the client gave up (cancel or timeout): consume its attention packet and acknowledge it
					m_io.ReadMessage(out _, out _);
					W = new TdsWriter();
					m_hasPending = false;
					W.Done(TdsConst.TokDone, TdsConst.DoneAttn, 0, 0);
					m_io.WriteMessage(TdsConst.PktReply, W.ToArray());
					continue;
				}
				if (m_hasPending) W.Done(m_pendTok, m_pendStatus, m_pendCmd, m_pendCount);
				else if (type != TdsConst.PktPrelogin && type != TdsConst.PktAttention && W.Length == 0) W.Done(TdsConst.TokDone, 0, 0, 0);
				m_hasPending = false;
				m_io.WriteMessage(TdsConst.PktReply, W.ToArray());
			}
		}

		/// <summary>An attention packet waiting on the socket ends the running request (checked between statements).</summary>
		public void CheckAttention()
		{
			if (m_client.Available > 0) throw new AttentionException();
		}

		class AttentionException : Exception { }

		void ResetConnection(bool resetTran)
		{
			if (resetTran && TranCount > 0) { try { RollbackRaw(); } catch (Exception) { } }
			// Only the database and NOCOUNT go back to their login values here. SQL Server's
			// connection reset also drops the session's temporary tables and restores its other
			// SET options.
			Database = LoginDb;
			NoCount = false;
			W.EnvChangeBytes(18, new byte[0], new byte[0]);
		}

		// ---------------- pre-login and login ----------------

		void Prelogin()
		{
			// options: VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS, terminator
			var opts = new List<(byte, byte[])>
			{
				(0, new byte[] { 13, 0, 0x0F, 0xA0, 0, 0 }),
				(1, new byte[] { 2 }),
				(2, new byte[] { 0 }),
				(3, new byte[0]),
				(4, new byte[] { 0 }),
			};
			// Option 1 with value 2 announces that encryption is not supported, so a client that
			// requires encryption cannot connect. SQL Server supports encrypted connections.
			int off = opts.Count * 5 + 1;
			var w = new TdsWriter();
			var data = new TdsWriter();
			foreach (var (tok, val) in opts)
			{
				w.U8(tok); w.U8((byte)((off + (int)data.Length) >> 8)); w.U8((byte)((off + (int)data.Length) & 0xFF));
				w.U8((byte)(val.Length >> 8)); w.U8((byte)(val.Length & 0xFF));
				data.Bytes(val);
			}
			w.U8(0xFF);
			w.Bytes(data.ToArray());
			W = w;
		}

		bool Login7(byte[] m)
		{
			var r = new TdsReader(m);
			int packetSize = BitConverter.ToInt32(m, 8);
			string Str(int at) { int ib = BitConverter.ToUInt16(m, at), cch = BitConverter.ToUInt16(m, at + 2); return cch == 0 ? "" : Encoding.Unicode.GetString(m, ib, cch * 2); }
			// No password is read or checked, so any login name is accepted. SQL Server
			// authenticates the login and refuses a wrong password with error 18456.
			HostName = Str(36);
			Login = Str(40);
			AppName = Str(48);
			string db = Str(68);
			if (string.IsNullOrEmpty(db)) db = "master";
			if (!Server.DbExists(db))
			{
				W.Message(true, 4060, 1, 11, "Cannot open database \"" + db + "\" requested by the login. The login failed.", Environment.MachineName, "", 1);
				W.Message(true, 18456, 1, 14, "Login failed for user '" + Login + "'.", Environment.MachineName, "", 1);
				W.Done(TdsConst.TokDone, TdsConst.DoneError, 0, 0);
				return false;
			}
			db = Server.CanonicalDbName(db);
			Database = LoginDb = db;
			W.EnvChangeString(1, db, "master");
			W.Message(false, 5701, 2, 0, "Changed database context to '" + db + "'.", Environment.MachineName, "", 1);
			W.EnvChangeString(2, "us_english", "");
			W.EnvChangeBytes(7, TdsConst.Collation, new byte[0]);
			// LOGINACK
			var la = new TdsWriter();
			la.U8(1);
			la.U8(0x74); la.U8(0x00); la.U8(0x00); la.U8(0x04);
			la.BVarChar("Microsoft SQL Server");
			la.U8(13); la.U8(0); la.U8(0x0F); la.U8(0xA0);
			byte[] lab = la.ToArray();
			W.U8(TdsConst.TokLoginAck); W.U16(lab.Length); W.Bytes(lab);
			if (packetSize < 512 || packetSize > 32767) packetSize = 4096;
			W.EnvChangeString(4, packetSize.ToString(), "4096");
			W.Done(TdsConst.TokDone, 0, 0, 0);
			m_io.WriteMessage(TdsConst.PktReply, W.ToArray());
			m_io.PacketSize = packetSize;
			W = new TdsWriter();
			m_hasPending = false;
			return true;
		}

		// ---------------- token output helpers ----------------

		void FlushPending()
		{
			if (!m_hasPending) return;
			W.Done(m_pendTok, (ushort)(m_pendStatus | TdsConst.DoneMore), m_pendCmd, m_pendCount);
			m_hasPending = false;
		}

		public void EmitDone(Ctx ctx, ushort curCmd, long? count)
		{
			FlushPending();
			m_hasPending = true;
			m_pendTok = ctx.InProc ? TdsConst.TokDoneInProc : TdsConst.TokDone;
			m_pendStatus = count.HasValue && !NoCount ? TdsConst.DoneCount : (ushort)0;
			m_pendCmd = curCmd;
			m_pendCount = count ?? 0;
			if (count.HasValue) LastRowCount = count.Value;
		}

		void EmitDoneProc(int ret, bool error)
		{
			FlushPending();
			W.U8(TdsConst.TokReturnStatus); W.I32(ret);
			m_hasPending = true;
			m_pendTok = TdsConst.TokDoneProc;
			m_pendStatus = error ? TdsConst.DoneError : (ushort)0;
			m_pendCmd = 0xE0;
			m_pendCount = 0;
		}

		public void EmitResult(ResultSet rs) { FlushPending(); W.ResultSet(rs); }

		public void EmitInfo(string msg, int number = 0, byte severity = 0)
		{
			FlushPending();
			W.Message(false, number, 1, severity, msg, Environment.MachineName, "", 1);
		}

		void EmitError(TsqlException e, Ctx ctx)
		{
			FlushPending();
			W.Message(true, e.Number, 1, e.Severity, e.Message, Environment.MachineName, ctx.ProcName ?? "", ctx.Line);
			m_hasPending = true;
			m_pendTok = ctx.InProc ? TdsConst.TokDoneInProc : TdsConst.TokDone;
			m_pendStatus = TdsConst.DoneError;
			m_pendCmd = 0;
			m_pendCount = 0;
		}

		public void EmitEnvDatabase(string newDb, string oldDb)
		{
			FlushPending();
			W.EnvChangeString(1, newDb, oldDb);
			W.Message(false, 5701, 2, 0, "Changed database context to '" + newDb + "'.", Environment.MachineName, "", 1);
		}

		// ---------------- requests ----------------

		/// <summary>Runs a batch; an error ends the batch and reaches the client as an ERROR token.</summary>
		void RunBatch(string sql, Ctx ctx)
		{
			CurrentCommand = "SELECT";
			try { RunText(sql, ctx); }
			catch (TsqlException e) { EmitError(e, ctx); }
			catch (SqliteException e) { EmitError(MapError(e), ctx); }
			finally { CurrentCommand = "AWAITING COMMAND"; }
		}

		void Rpc(byte[] m)
		{
			var r = new TdsReader(m);
			r.SkipAllHeaders();
			while (!r.Eof)
			{
				ushort nl = r.U16();
				string name;
				if (nl == 0xFFFF)
				{
					ushort id = r.U16();
					name = id == 10 ? "sp_executesql" : id == 13 ? "sp_prepexec" : id == 12 ? "sp_execute" : id == 11 ? "sp_prepare" : id == 15 ? "sp_unprepare" : "sp_procid" + id;
				}
				else name = r.UStr(nl);
				r.U16();
				var args = new List<KeyValuePair<string, object>>();
				var ctx = new Ctx();
				bool failed = false;
				try
				{
					while (!r.Eof && r.Buf[r.Pos] != 0xFF && r.Buf[r.Pos] != 0x80 && r.Buf[r.Pos] != 0xFE)
					{
						string pn = r.BVarChar().ToLowerInvariant();
						r.U8();
						object v = r.TypedValue(out string tn);
						args.Add(new KeyValuePair<string, object>(pn, v));
					}
					if (!r.Eof) r.U8();
					int ret = ExecProcedure(name, args, ctx, true);
					EmitDoneProc(ret, false);
				}
				catch (TsqlException e) { failed = true; EmitError(e, ctx); }
				catch (SqliteException e) { failed = true; EmitError(MapError(e), ctx); }
				if (failed) { EmitDoneProc(0, true); break; }
			}
		}

		void TransMgr(byte[] m)
		{
			var r = new TdsReader(m);
			r.SkipAllHeaders();
			ushort req = r.U16();
			var ctx = new Ctx();
			try
			{
				switch (req)
				{
					case 5: BeginTran(); break;
					case 7: CommitTran(); break;
					case 8: RollbackTran(); break;
				}
				EmitDone(ctx, 0, null);
			}
			catch (TsqlException e) { EmitError(e, ctx); }
			catch (SqliteException e) { EmitError(MapError(e), ctx); }
		}

		// ---------------- transactions ----------------

		/// <summary>A transaction takes SQLite's write lock at its first write (see WriteTran): until then its reads see
		/// committed data only, like SQL Server's READ COMMITTED, and a transaction that only reads blocks nobody.</summary>
		public void BeginTran()
		{
			if (TranCount == 0)
			{
				Conn(Database);
				m_txDb = Database;
				m_txConn = null;
				m_owned = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
				m_txDesc = Interlocked.Increment(ref s_nextDesc);
				FlushPending();
				W.EnvChangeBytes(8, BitConverter.GetBytes(m_txDesc), new byte[0]);
			}
			TranCount++;
		}

		public void CommitTran()
		{
			if (TranCount == 0) throw new TsqlException(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
			TranCount--;
			if (TranCount > 0) return;
			if (m_lent != null) TakeLock(m_txDb, new string[0], true);
			var c = m_txConn;
			m_txConn = null;
			if (c != null) using (var cmd = c.CreateCommand()) { cmd.CommandText = "COMMIT"; cmd.ExecuteNonQuery(); }
			FlushPending();
			W.EnvChangeBytes(9, new byte[0], BitConverter.GetBytes(m_txDesc));
		}

		public void RollbackTran()
		{
			if (TranCount == 0) throw new TsqlException(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
			RollbackRaw();
			FlushPending();
			W.EnvChangeBytes(10, new byte[0], BitConverter.GetBytes(m_txDesc));
		}

		void RollbackRaw()
		{
			TranCount = 0;
			m_lent = null;
			var c = m_txConn;
			m_txConn = null;
			if (c != null) using (var cmd = c.CreateCommand()) { cmd.CommandText = "ROLLBACK"; cmd.ExecuteNonQuery(); }
		}

		/// <summary>Before a statement that writes <paramref name="tables"/> (null: the schema) in the current database.</summary>
		public void WriteTran(ICollection<string> tables)
		{
			bool tran = TranCount > 0 && Database.Equals(m_txDb, StringComparison.OrdinalIgnoreCase);
			if (tran || tables?.Count != 0) TakeLock(Database, tables, tran);
		}

		/// <summary>SQL Server locks rows, SQLite a whole database: a statement waits (error 1222 after 25 s) while another
		/// open transaction of the database has written one of its tables (or the schema), or while the transaction holding
		/// SQLite's write lock runs a request. A holder whose client is between requests lends the lock (Lend). An open
		/// transaction (<paramref name="tran"/>) then takes SQLite's write lock, and holds these tables until it ends.</summary>
		void TakeLock(string db, ICollection<string> tables, bool tran)
		{
			var giveUp = DateTime.UtcNow.AddSeconds(LockWaitSeconds);
			while (true)
			{
				lock (Server.Locks)
				{
					var others = Server.Sessions.Where(s => s != this && s.TranCount > 0 && db.Equals(s.m_txDb, StringComparison.OrdinalIgnoreCase)).ToList();
					if (!others.Any(s => s.m_owned == null || (tables == null ? s.m_owned.Count > 0 : s.m_owned.Overlaps(tables))))
					{
						var holder = others.FirstOrDefault(s => s.m_txConn != null);
						if (holder != null && holder.Status == "sleeping") holder.Lend();
						if (holder == null || holder.m_txConn == null)
						{
							if (tran && m_txConn == null)
							{
								var c = Conn(db);
								using (var cmd = c.CreateCommand()) { cmd.CommandText = "BEGIN IMMEDIATE"; cmd.CommandTimeout = LockWaitSeconds; cmd.ExecuteNonQuery(); }
								m_txConn = c;
								if (m_lent != null) WriteBack();
							}
							if (tran) { if (tables == null) m_owned = null; else m_owned?.UnionWith(tables); }
							return;
						}
					}
				}
				if (DateTime.UtcNow > giveUp) throw new TsqlException(1222, "Lock request time out period exceeded.");
				Thread.Sleep(10);
			}
		}

		/// <summary>Lends SQLite's write lock while this transaction's client is between requests: keeps the rows of the
		/// tables it has written as it sees them and rolls its SQLite transaction back; WriteBack writes them back (TakeLock,
		/// before its next statement: no other session can write those tables meanwhile, and none has seen these rows).</summary>
		void Lend()
		{
			m_lent = new List<(string, List<object[]>)>();
			using (var cmd = m_txConn.CreateCommand())
			{
				cmd.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table'";
				var tables = new List<string>();
				using (var rd = cmd.ExecuteReader()) while (rd.Read()) if (m_owned.Contains(rd.GetString(0))) tables.Add(rd.GetString(0));
				foreach (string t in tables)
				{
					cmd.CommandText = "SELECT * FROM " + Translator.Emit(new Tok(TK.QId, t));
					var rows = new List<object[]>();
					using (var rd = cmd.ExecuteReader()) while (rd.Read()) { var r = new object[rd.FieldCount]; rd.GetValues(r); rows.Add(r); }
					m_lent.Add((t, rows));
				}
				cmd.CommandText = "ROLLBACK";
				cmd.ExecuteNonQuery();
			}
			m_txConn = null;
		}

		void WriteBack()
		{
			foreach (var (t, rows) in m_lent)
				using (var cmd = m_txConn.CreateCommand())
				{
					cmd.CommandText = "DELETE FROM " + Translator.Emit(new Tok(TK.QId, t));
					cmd.ExecuteNonQuery();
					foreach (var r in rows)
					{
						cmd.CommandText = "INSERT INTO " + Translator.Emit(new Tok(TK.QId, t)) + " VALUES (" + string.Join(",", r.Select((v, i) => "$" + i)) + ")";
						cmd.Parameters.Clear();
						for (int i = 0; i < r.Length; i++) cmd.Parameters.AddWithValue("$" + i, r[i]);
						cmd.ExecuteNonQuery();
					}
				}
			m_lent = null;
		}

		// ---------------- SQLite connections ----------------

		public SqliteConnection Conn(string db)
		{
			if (m_conns.TryGetValue(db, out var c)) return c;
			if (!Server.DbExists(db)) throw new TsqlException(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
			c = OpenFile(Server.DbFile(db), this);
			m_conns[db] = c;
			return c;
		}

		public static SqliteConnection OpenFile(string file, Session s)
		{
			var c = new SqliteConnection("Data Source=" + file + ";Pooling=False;Default Timeout=" + LockWaitSeconds + "");
			c.Open();
			using (var cmd = c.CreateCommand())
			{
				cmd.CommandText = "PRAGMA journal_mode=WAL; CREATE TABLE IF NOT EXISTS __procs(name TEXT PRIMARY KEY COLLATE NOCASE, params TEXT, body TEXT)";
				cmd.ExecuteNonQuery();
			}
			if (s != null) Funcs.Register(c, s);
			return c;
		}

		/// <summary>Drops the cached SQLite connection of a database (before a restore or drop).</summary>
		public void ForgetConn(string db)
		{
			if (m_conns.TryGetValue(db, out var c))
			{
				if (c == m_txConn) return;
				c.Close(); c.Dispose();
				m_conns.Remove(db);
			}
		}

		public List<TableColumn> TableColumns(string table)
		{
			var c = Conn(Database);
			var res = new List<TableColumn>();
			using (var cmd = c.CreateCommand())
			{
				cmd.CommandText = "PRAGMA table_info(\"" + table.Replace("\"", "\"\"") + "\")";
				using (var rd = cmd.ExecuteReader())
					while (rd.Read())
					{
						string type = rd.IsDBNull(2) ? "" : rd.GetString(2);
						res.Add(new TableColumn
						{
							Name = rd.GetString(1), Type = type,
							Identity = type.Equals("INTEGER", StringComparison.OrdinalIgnoreCase) && rd.GetInt64(5) == 1,
							RowVersion = type.Equals("rowversion", StringComparison.OrdinalIgnoreCase)
						});
					}
			}
			return res.Count == 0 ? null : res;
		}

		/// <summary>Names in a statement that are tables or views of the current database.</summary>
		public List<string> StatementTables(List<Tok> toks)
		{
			var all = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			using (var cmd = Conn(Database).CreateCommand())
			{
				cmd.CommandText = "SELECT name FROM sqlite_master WHERE type IN ('table','view')";
				using (var rd = cmd.ExecuteReader()) while (rd.Read()) all.Add(rd.GetString(0));
			}
			return toks.Where(t => t.IsName && all.Contains(t.T)).Select(t => t.T).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
		}

		public object ObjectId(string name)
		{
			if (name == null) return DBNull.Value;
			var toks = Translator.Tokenize(name);
			// Only the last part of a multi-part name is used, and it is always looked up in the
			// current database. SQL Server also resolves the database and schema parts of the
			// name.
			string obj = toks.Count > 0 ? toks[toks.Count - 1].T : name;
			using (var c = OpenFile(Server.DbFile(Database), null))
			using (var cmd = c.CreateCommand())
			{
				// Ids are SQLite rowids, and 1000000 plus the rowid for procedures in __procs, not
				// SQL Server's object ids. ObjectProperty relies on that split.
				cmd.CommandText = "SELECT rowid FROM sqlite_master WHERE name = $n COLLATE NOCASE AND type IN ('table','view','trigger') UNION ALL SELECT 1000000 + rowid FROM __procs WHERE name = $n";
				cmd.Parameters.AddWithValue("$n", obj);
				object v = cmd.ExecuteScalar();
				return v ?? DBNull.Value;
			}
		}

		public object ObjectProperty(object id, string prop)
		{
			if (id == null || id is DBNull) return DBNull.Value;
			long n = Convert.ToInt64(id);
			// An id of 1000000 or more counts as a procedure without checking that one exists, and
			// an unknown lower id gives 0 rather than null. SQL Server's OBJECTPROPERTY returns
			// NULL for an id that names no object.
			string type = "procedure";
			if (n < 1000000)
				using (var c = OpenFile(Server.DbFile(Database), null))
				using (var cmd = c.CreateCommand())
				{
					cmd.CommandText = "SELECT type FROM sqlite_master WHERE rowid = $n";
					cmd.Parameters.AddWithValue("$n", n);
					type = cmd.ExecuteScalar() as string ?? "";
				}
			switch (prop.ToLowerInvariant())
			{
				case "isusertable": case "istable": return type == "table" ? 1L : 0L;
				case "isview": return type == "view" ? 1L : 0L;
				case "isprocedure": return type == "procedure" ? 1L : 0L;
				case "istrigger": return type == "trigger" ? 1L : 0L;
			}
			return DBNull.Value;
		}

		// ---------------- errors ----------------

		public static TsqlException MapError(SqliteException e)
		{
			string msg = e.Message;
			int q = msg.IndexOf(": '");
			string inner = q >= 0 ? msg.Substring(q + 3).TrimEnd('.').TrimEnd('\'') : msg;
			int t = inner.IndexOf("TSQL");
			if (t >= 0)
			{
				string rest = inner.Substring(t + 4);
				int colon = rest.IndexOf(':');
				if (colon > 0 && int.TryParse(rest.Substring(0, colon), out int num)) return new TsqlException(num, rest.Substring(colon + 1));
			}
			if (inner.StartsWith("no such table: ")) return new TsqlException(208, "Invalid object name '" + inner.Substring(15) + "'.");
			if (inner.StartsWith("no such column: ")) return new TsqlException(207, "Invalid column name '" + inner.Substring(16) + "'.");
			if (inner.StartsWith("no such function: ")) return new TsqlException(195, "'" + inner.Substring(18) + "' is not a recognized built-in function name.");
			// Every unique violation is reported as error 2627 on a primary key named PK_ followed
			// by the table name. SQL Server names the actual constraint, says UNIQUE KEY for a
			// unique constraint, and raises 2601 for a unique index.
			if (inner.StartsWith("UNIQUE constraint failed: ") || inner.StartsWith("PRIMARY KEY"))
			{
				string cols = inner.Substring(inner.IndexOf(':') + 2);
				string table = cols.Split('.')[0];
				return new TsqlException(2627, "Violation of PRIMARY KEY constraint 'PK_" + table + "'. Cannot insert duplicate key in object 'dbo." + table + "'.");
			}
			if (inner.StartsWith("NOT NULL constraint failed: "))
			{
				string[] p = inner.Substring(28).Split('.');
				return new TsqlException(515, "Cannot insert the value NULL into column '" + p[p.Length - 1] + "', table '" + p[0] + "'; column does not allow nulls. INSERT fails.");
			}
			if (inner.Contains("already exists")) return new TsqlException(2714, "There is already an object named '" + ExtractName(inner) + "' in the database.");
			if (inner.Contains("syntax error") || inner.StartsWith("incomplete input")) return new TsqlException(102, "Incorrect syntax near '" + ExtractName(inner) + "'.");
			if (inner.Contains("database is locked") || inner.Contains("database table is locked")) return new TsqlException(1222, "Lock request time out period exceeded.");
			if (inner.Contains("has no column named")) return new TsqlException(207, "Invalid column name '" + inner.Substring(inner.LastIndexOf(' ') + 1) + "'.");
			if (inner.Contains("values were supplied") || inner.Contains("values for") && inner.Contains("columns")) return new TsqlException(213, "Column name or number of supplied values does not match table definition.");
			return new TsqlException(50000, inner);
		}

		static string ExtractName(string s)
		{
			int a = s.IndexOf('"');
			if (a >= 0) { int b = s.IndexOf('"', a + 1); if (b > a) return s.Substring(a + 1, b - a - 1); }
			string[] w = s.Split(' ');
			return w.Length > 1 ? w[1] : s;
		}
	}

	/// <summary>Execution scope: variables of a batch or a procedure call.</summary>
	class Ctx
	{
		public Dictionary<string, object> Vars = new Dictionary<string, object>();
		public Dictionary<string, string> Types = new Dictionary<string, string>();
		public bool InProc;
		public bool Returned;
		public bool Break;
		public bool Continue;
		public int ReturnValue;
		public string ProcName;
		public int Line = 1;
		public string Text;
		public int Depth;
		public object ScopeIdentity = DBNull.Value;
	}
}
