// Stand-in for Microsoft SQL Server: runs T-SQL statements of a batch or procedure against the session's SQLite files
// (queries, DML, DDL, variables, IF/WHILE/BEGIN..END, EXEC, USE, transactions, CREATE PROCEDURE, BACKUP/RESTORE).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;

namespace PelSqlServer
{
	class Node
	{
		public List<Tok> S;
		public List<Node> Block;
		public Node Then, Else;
		public bool IsIf, IsWhile;
	}

	partial class Session
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
		static readonly bool Trace = Environment.GetEnvironmentVariable("PELSQL_TRACE") == "1";

		void RunText(string sql, Ctx ctx)
		{
			var toks = Translator.Tokenize(sql);
			var stmts = Translator.Split(toks);
			// a batch may start with a bare procedure name
			if (stmts.Count > 0 && stmts[0][0].K == TK.Word && !IsStatementWord(stmts[0][0].T)
				&& !(stmts[0].Count > 1 && stmts[0][1].K == TK.Op && stmts[0][1].T == ":"))
				stmts[0].Insert(0, new Tok(TK.Word, "EXEC"));
			string saved = ctx.Text;
			ctx.Text = sql;
			int i = 0;
			var nodes = new List<Node>();
			while (i < stmts.Count) nodes.Add(ParseNode(stmts, ref i));
			try
			{
				foreach (var n in nodes)
				{
					RunNode(n, ctx);
					if (ctx.Returned || ctx.Break || ctx.Continue) break;
				}
			}
			finally { ctx.Text = saved; }
		}

		static bool IsStatementWord(string w)
		{
			switch (w.ToUpperInvariant())
			{
				case "SELECT": case "INSERT": case "UPDATE": case "DELETE": case "CREATE": case "DROP": case "ALTER": case "DECLARE":
				case "SET": case "IF": case "ELSE": case "BEGIN": case "END": case "EXEC": case "EXECUTE": case "USE": case "PRINT":
				case "RETURN": case "BACKUP": case "RESTORE": case "TRUNCATE": case "WHILE": case "GRANT": case "REVOKE": case "DENY":
				case "COMMIT": case "ROLLBACK": case "RAISERROR": case "WITH": case "BREAK": case "CONTINUE": case "SAVE":
					return true;
			}
			return false;
		}

		Node ParseNode(List<List<Tok>> s, ref int i)
		{
			var st = s[i++];
			var n = new Node { S = st };
			if (st.Count == 1 && st[0].Is("BEGIN"))
			{
				n.Block = new List<Node>();
				while (i < s.Count && !(s[i].Count == 1 && s[i][0].Is("END"))) n.Block.Add(ParseNode(s, ref i));
				i++;
				return n;
			}
			if (st[0].Is("IF") || st[0].Is("WHILE"))
			{
				n.IsIf = st[0].Is("IF"); n.IsWhile = !n.IsIf;
				if (i < s.Count) n.Then = ParseNode(s, ref i);
				if (n.IsIf && i < s.Count && s[i].Count == 1 && s[i][0].Is("ELSE")) { i++; if (i < s.Count) n.Else = ParseNode(s, ref i); }
			}
			return n;
		}

		void RunNode(Node n, Ctx ctx)
		{
			CheckAttention();
			if (n.Block != null)
			{
				foreach (var b in n.Block) { RunNode(b, ctx); if (ctx.Returned || ctx.Break || ctx.Continue) return; }
				return;
			}
			CurrentCtx = ctx;
			if (n.IsIf)
			{
				ctx.Line = n.S[0].Line;
				bool c = EvalCond(n.S.GetRange(1, n.S.Count - 1), ctx);
				if (c) { if (n.Then != null) RunNode(n.Then, ctx); }
				else if (n.Else != null) RunNode(n.Else, ctx);
				return;
			}
			if (n.IsWhile)
			{
				int guard = 0;
				while (EvalCond(n.S.GetRange(1, n.S.Count - 1), ctx))
				{
					// The guard throws error 50000 after a million iterations; SQL Server sets no
					// such cap and lets a WHILE loop run until its condition fails.
					if (++guard > 1000000) throw new TsqlException(50000, "WHILE loop ran too long.");
					if (n.Then != null) RunNode(n.Then, ctx);
					ctx.Continue = false;
					if (ctx.Returned) return;
					if (ctx.Break) { ctx.Break = false; break; }
				}
				return;
			}
			ctx.Line = n.S[0].Line;
			CurrentCtx = ctx;
			try { RunStatement(n.S, ctx); }
			catch (SqliteException e) { StatementError(MapError(e), ctx); }
			catch (TsqlException e) { StatementError(e, ctx); }
		}

		/// <summary>Constraint violations end only their statement, as in SQL Server; other errors end the batch.</summary>
		void StatementError(TsqlException e, Ctx ctx)
		{
			switch (e.Number)
			{
				case 2627: case 2601: case 515: case 547: case 8152:
					EmitError(e, ctx);
					return;
			}
			throw e;
		}

		// ---------------- statements ----------------

		void RunStatement(List<Tok> st, Ctx ctx)
		{
			string w = st[0].T.ToUpperInvariant();
			switch (w)
			{
				case "SELECT":
				case "WITH":
					Select(st, ctx); return;
				case "INSERT": Dml(st, ctx, 0xC3); return;
				case "UPDATE": Dml(st, ctx, 0xC5); return;
				case "DELETE": Dml(st, ctx, 0xC4); return;
				case "TRUNCATE": Dml(st, ctx, 0xC4); return;
				case "DECLARE": Declare(st, ctx); return;
				case "SET": Set(st, ctx); return;
				case "EXEC":
				case "EXECUTE": Exec(st, ctx); return;
				case "USE": Use(NameAt(st, 1)); EmitDone(ctx, 0, null); return;
				case "PRINT": EmitInfo(Funcs.ToStr(EvalExpr(st.GetRange(1, st.Count - 1), ctx)) ?? ""); return;
				case "RETURN":
					if (st.Count > 1) ctx.ReturnValue = Convert.ToInt32(EvalExpr(st.GetRange(1, st.Count - 1), ctx));
					ctx.Returned = true; return;
				case "BREAK": ctx.Break = true; return;
				case "CONTINUE": ctx.Continue = true; return;
				// GRANT, REVOKE and DENY only report completion and change no permissions, unlike
				// SQL Server, which records them.
				case "GRANT": case "REVOKE": case "DENY": EmitDone(ctx, 0, null); return;
				case "BEGIN":
					if (st.Count > 1 && (st[1].Is("TRAN") || st[1].Is("TRANSACTION") || st[1].Is("DISTRIBUTED"))) { BeginTran(); EmitDone(ctx, 0, null); return; }
					break;
				case "COMMIT": CommitTran(); EmitDone(ctx, 0, null); return;
				case "ROLLBACK": RollbackTran(); EmitDone(ctx, 0, null); return;
				// SAVE TRANSACTION records no savepoint here, so a later rollback cannot return to
				// it, whereas SQL Server lets ROLLBACK TRANSACTION with that name undo work back
				// to the savepoint.
				case "SAVE": EmitDone(ctx, 0, null); return;
				case "RAISERROR": RaisError(st, ctx); return;
				case "CREATE": Create(st, ctx); return;
				case "ALTER": Alter(st, ctx); return;
				case "DROP": Drop(st, ctx); return;
				case "BACKUP": Backup(st, ctx); return;
				case "RESTORE": Restore(st, ctx); return;
			}
			throw new TsqlException(102, "Incorrect syntax near '" + st[0].T + "'.");
		}

		static string NameAt(List<Tok> st, int i)
		{
			// last part of a dotted name starting at i
			string name = st[i].T;
			while (i + 2 < st.Count && st[i + 1].K == TK.Op && st[i + 1].T == ".")
			{
				if (st[i + 2].K == TK.Op && st[i + 2].T == ".") { i++; continue; }
				name = st[i + 2].T; i += 2;
			}
			return name;
		}

		static int NameEnd(List<Tok> st, int i)
		{
			while (i + 1 < st.Count && st[i + 1].K == TK.Op && st[i + 1].T == ".") i += (i + 2 < st.Count && st[i + 2].K == TK.Op && st[i + 2].T == ".") ? 1 : 2;
			return i;
		}

		void Use(string db)
		{
			if (!Server.DbExists(db)) throw new TsqlException(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
			db = Server.CanonicalDbName(db);
			string old = Database;
			Database = db;
			EmitEnvDatabase(db, old);
		}

		SqliteCommand Command(string sql, List<Tok> toks, Ctx ctx)
		{
			CurrentCtx = ctx;
			if (Trace) Console.Error.WriteLine("[" + Spid + "] " + sql);
			if (m_lent != null) TakeLock(m_txDb, new string[0], true);
			var c = Conn(Database);
			var cmd = c.CreateCommand();
			cmd.CommandText = sql;
			cmd.CommandTimeout = LockWaitSeconds;
			var seen = new HashSet<string>();
			foreach (var t in toks)
			{
				if (t.K != TK.Var || t.T.StartsWith("@@") || !seen.Add(t.T)) continue;
				if (!ctx.Vars.TryGetValue(t.T, out object v)) throw new TsqlException(137, "Must declare the scalar variable \"" + t.T + "\".");
				object dv = ToDb(v);
				// a date written as text compares with datetime columns once in the stored form (SQL Server converts it)
				if (dv is string sv && sv.Length >= 8 && sv.Length <= 27 && char.IsDigit(sv[0])) dv = Translator.NormalizeDateLiteral(sv) ?? sv;
				cmd.Parameters.AddWithValue(t.T, dv);
			}
			if (toks.Any(t => t.K == TK.Word && t.T.Equals("sysprocesses", StringComparison.OrdinalIgnoreCase))) RefreshSysProcesses(c);
			if (toks.Any(t => t.K == TK.Word && (t.T.Equals("sysobjects", StringComparison.OrdinalIgnoreCase) || t.T.Equals("objects", StringComparison.OrdinalIgnoreCase)))) RefreshSysObjects(c);
			return cmd;
		}

		public static object ToDb(object v)
		{
			switch (v)
			{
				case null: return DBNull.Value;
				case DateTime d: return Funcs.Fmt(d);
				case bool b: return b ? 1L : 0L;
				case decimal m: return m == Math.Truncate(m) && Math.Abs(m) < 1e15m ? (object)(long)m : (double)m;
				case int i: return (long)i;
				case short s: return (long)s;
				case byte by: return (long)by;
				case float f: return (double)f;
				case Guid g: return g.ToString().ToUpperInvariant();
				default: return v;
			}
		}

		string Tr(List<Tok> st, out List<int> decimalCols)
		{
			return Translator.Translate(st, this, out decimalCols);
		}

		void Select(List<Tok> st, Ctx ctx)
		{
			// SELECT @v = expr, ... assigns variables
			int first = 1;
			if (first < st.Count && (st[first].Is("DISTINCT") || st[first].Is("ALL"))) first++;
			if (first + 1 < st.Count && st[first].Is("TOP"))
				first = st[first + 1].T == "(" ? Translator.FindClose(st, first + 1) + 1 : first + 2;
			if (st.Count > first + 1 && st[first].K == TK.Var && st[first + 1].K == TK.Op && st[first + 1].T == "=")
			{
				SelectAssign(st, ctx);
				return;
			}
			// SELECT ... INTO table
			string sql = Tr(st, out var decCols);
			using (var cmd = Command(sql, st, ctx))
			using (var rd = cmd.ExecuteReader())
			{
				var rs = ReadResult(rd, decCols);
				EmitResult(rs);
				EmitDone(ctx, 0xC1, rs.Rows.Count);
			}
		}

		void SelectAssign(List<Tok> st, Ctx ctx)
		{
			var vars = new List<string>();
			var t = new List<Tok> { st[0] };
			int depth = 0;
			bool expectVar = true;
			for (int i = 1; i < st.Count; i++)
			{
				var k = st[i];
				if (k.K == TK.Op && k.T == "(") depth++;
				if (k.K == TK.Op && k.T == ")") depth--;
				if (depth == 0 && expectVar && k.K == TK.Var && i + 1 < st.Count && st[i + 1].T == "=")
				{
					vars.Add(k.T); i++; expectVar = false;
					if (i + 1 < st.Count) st[i + 1].Sp = true;
					continue;
				}
				if (depth == 0 && k.K == TK.Op && k.T == ",") expectVar = true;
				if (depth == 0 && k.Is("FROM")) expectVar = false;
				t.Add(k);
			}
			string sql = Tr(t, out _);
			int rows = 0;
			using (var cmd = Command(sql, t, ctx))
			using (var rd = cmd.ExecuteReader())
				while (rd.Read())
				{
					rows++;
					for (int i = 0; i < vars.Count && i < rd.FieldCount; i++) Assign(ctx, vars[i], rd.GetValue(i));
				}
			EmitDone(ctx, 0xC1, rows);
		}

		void Assign(Ctx ctx, string name, object v)
		{
			if (!ctx.Vars.ContainsKey(name)) throw new TsqlException(137, "Must declare the scalar variable \"" + name + "\".");
			if (ctx.Types.TryGetValue(name, out string type) && type != null && !(v is DBNull))
			{
				try { v = Funcs.Cast(v, type); } catch (SqliteException) { throw; }
			}
			ctx.Vars[name] = v;
		}

		void Dml(List<Tok> st, Ctx ctx, ushort curCmd)
		{
			WriteTran(StatementTables(st));
			string sql = Tr(st, out _);
			using (var cmd = Command(sql, st, ctx))
			{
				int n = cmd.ExecuteNonQuery();
				if (curCmd == 0xC3 && n > 0)
				{
					// SCOPE_IDENTITY / @@IDENTITY: the last identity value inserted (a table without one leaves them as they were)
					int at = st.Count > 1 && st[1].Is("INTO") ? 2 : 1;
					var cols = st.Count > at ? TableColumns(NameAt(st, at)) : null;
					if (cols != null && cols.Any(c => c.Identity))
					{
						long id = SQLitePCL.raw.sqlite3_last_insert_rowid(cmd.Connection.Handle);
						ctx.ScopeIdentity = id;
						SessionIdentity = id;
					}
				}
				EmitDone(ctx, curCmd, n);
			}
		}

		object EvalExpr(List<Tok> expr, Ctx ctx)
		{
			var t = new List<Tok> { new Tok(TK.Word, "SELECT") };
			t.AddRange(expr);
			string sql = Tr(t, out _);
			using (var cmd = Command(sql, t, ctx))
			{
				object v = cmd.ExecuteScalar();
				return v ?? DBNull.Value;
			}
		}

		bool EvalCond(List<Tok> cond, Ctx ctx)
		{
			var t = new List<Tok> { new Tok(TK.Word, "CASE"), new Tok(TK.Word, "WHEN") };
			t.AddRange(cond);
			t.Add(new Tok(TK.Word, "THEN")); t.Add(new Tok(TK.Num, "1")); t.Add(new Tok(TK.Word, "ELSE")); t.Add(new Tok(TK.Num, "0")); t.Add(new Tok(TK.Word, "END"));
			object v = EvalExpr(t, ctx);
			return v is long l && l == 1;
		}

		static List<List<Tok>> SplitCommas(List<Tok> t, int from, int to)
		{
			var res = new List<List<Tok>>();
			var cur = new List<Tok>();
			int depth = 0;
			for (int i = from; i < to; i++)
			{
				if (t[i].K == TK.Op && t[i].T == "(") depth++;
				if (t[i].K == TK.Op && t[i].T == ")") depth--;
				if (depth == 0 && t[i].K == TK.Op && t[i].T == ",") { res.Add(cur); cur = new List<Tok>(); continue; }
				cur.Add(t[i]);
			}
			if (cur.Count > 0) res.Add(cur);
			return res;
		}

		void Declare(List<Tok> st, Ctx ctx)
		{
			foreach (var item in SplitCommas(st, 1, st.Count))
			{
				if (item.Count == 0 || item[0].K != TK.Var) throw new TsqlException(102, "Incorrect syntax near 'DECLARE'.");
				string name = item[0].T;
				int eq = item.FindIndex(x => x.K == TK.Op && x.T == "=");
				var typeToks = item.GetRange(1, (eq < 0 ? item.Count : eq) - 1).Where(x => !x.Is("AS")).ToList();
				string type = Translator.Raw(typeToks);
				ctx.Vars[name] = DBNull.Value;
				ctx.Types[name] = type.Length == 0 || type.StartsWith("table", StringComparison.OrdinalIgnoreCase) || type.StartsWith("cursor", StringComparison.OrdinalIgnoreCase) ? null : type;
				if (eq >= 0) Assign(ctx, name, EvalExpr(item.GetRange(eq + 1, item.Count - eq - 1), ctx));
			}
		}

		void Set(List<Tok> st, Ctx ctx)
		{
			if (st.Count > 2 && st[1].K == TK.Var)
			{
				string name = st[1].T;
				if (st[2].K == TK.Op && (st[2].T == "=" || st[2].T == "+=" || st[2].T == "-="))
				{
					var expr = st.GetRange(3, st.Count - 3);
					if (st[2].T != "=")
					{
						var e2 = new List<Tok> { new Tok(TK.Var, name), new Tok(TK.Op, st[2].T.Substring(0, 1)), new Tok(TK.Op, "(") };
						e2.AddRange(expr); e2.Add(new Tok(TK.Op, ")"));
						expr = e2;
					}
					Assign(ctx, name, EvalExpr(expr, ctx));
					return;
				}
			}
			if (st.Count > 2 && st[1].Is("NOCOUNT")) NoCount = st[2].Is("ON");
			// SET ANSI_*, QUOTED_IDENTIFIER, XACT_ABORT, IDENTITY_INSERT, DATEFORMAT, TRANSACTION ISOLATION LEVEL...: accepted
			EmitDone(ctx, 0, null);
		}

		void RaisError(List<Tok> st, Ctx ctx)
		{
			int open = st.FindIndex(x => x.K == TK.Op && x.T == "(");
			if (open < 0) throw new TsqlException(102, "Incorrect syntax near 'RAISERROR'.");
			int close = Translator.FindClose(st, open);
			var args = SplitCommas(st, open + 1, close);
			object msgv = EvalExpr(args[0], ctx);
			string msg = Funcs.ToStr(msgv);
			int number = 50000;
			// A numeric message id gets the fixed text "Error N." here, whereas SQL Server looks
			// the text up in sys.messages.
			if (msgv is long l) { number = (int)l; msg = "Error " + l + "."; }
			int sev = args.Count > 1 ? Convert.ToInt32(EvalExpr(args[1], ctx)) : 16;
			if (args.Count > 3)
			{
				var vals = args.Skip(3).Select(a => EvalExpr(a, ctx)).ToList();
				int k = 0;
				var sb = new StringBuilder();
				for (int i = 0; i < msg.Length; i++)
				{
					// Each % specifier, up to and including its first letter, is replaced by the
					// next argument's plain text, so width, precision and flags are ignored,
					// unlike SQL Server's printf-style formatting.
					if (msg[i] == '%' && i + 1 < msg.Length && k < vals.Count)
					{
						int j = i + 1;
						while (j < msg.Length && !char.IsLetter(msg[j])) j++;
						sb.Append(Funcs.ToStr(vals[k++])); i = j; continue;
					}
					sb.Append(msg[i]);
				}
				msg = sb.ToString();
			}
			if (sev <= 10) { EmitInfo(msg, number, (byte)sev); return; }
			// Severity is capped at 18, so levels 19 to 25 never end the connection as they can in
			// SQL Server, and WITH LOG is not required for them.
			throw new TsqlException(number, msg, (byte)Math.Min(sev, 18));
		}

		// ---------------- results ----------------

		ResultSet ReadResult(SqliteDataReader rd, List<int> decimalCols)
		{
			var rs = new ResultSet();
			int n = rd.FieldCount;
			var decl = new string[n];
			for (int i = 0; i < n; i++)
			{
				string d = null;
				try { d = rd.GetDataTypeName(i); } catch (Exception) { }
				// the storage class of the first row comes back when there is no declared type
				if (d == "BLOB" || d == "TEXT" || d == "REAL" || d == "INTEGER") d = null;
				decl[i] = d?.ToLowerInvariant();
			}
			while (rd.Read())
			{
				var row = new object[n];
				for (int i = 0; i < n; i++) row[i] = rd.GetValue(i);
				rs.Rows.Add(row);
			}
			for (int i = 0; i < n; i++)
			{
				string cname = decimalCols.Contains(-(i + 1)) ? "" : rd.GetName(i);
				var col = new Column { Name = cname };
				if (decimalCols.Contains(i)) decl[i] = "numeric";
				TypeColumn(col, decl[i], rs.Rows, i);
				rs.Columns.Add(col);
			}
			return rs;
		}

		static void TypeColumn(Column col, string decl, List<object[]> rows, int i)
		{
			ColKind? kind = null;
			int size = 4;
			switch (decl)
			{
				case "int": case "integer": kind = ColKind.Int; break;
				case "bigint": kind = ColKind.Int; size = 8; break;
				case "smallint": kind = ColKind.Int; size = 2; break;
				case "tinyint": kind = ColKind.Int; size = 1; break;
				case "bit": kind = ColKind.Bit; break;
				case "decimal": case "numeric": case "dec": kind = ColKind.Decimal; break;
				case "money": case "smallmoney": kind = ColKind.Money; break;
				case "float": case "real": case "double": kind = ColKind.Float; break;
				case "datetime": case "smalldatetime": case "date": case "datetime2": case "time": kind = ColKind.DateTime; break;
				case "char": case "varchar": case "nchar": case "nvarchar": case "text": case "ntext": case "sysname": case "xml": kind = ColKind.String; break;
				case "binary": case "varbinary": case "image": case "rowversion": case "timestamp": kind = ColKind.Binary; break;
				case "uniqueidentifier": kind = ColKind.Guid; break;
			}
			if (kind == null)
			{
				bool anyReal = false, anyText = false, anyBlob = false, anyInt = false, allDate = true, big = false;
				foreach (var r in rows)
				{
					var v = r[i];
					if (v is DBNull) continue;
					if (v is long l) { anyInt = true; if (l > int.MaxValue || l < int.MinValue) big = true; }
					else if (v is double) anyReal = true;
					else if (v is byte[]) anyBlob = true;
					else { anyText = true; if (!(v is string s && s.Length == 23 && Translator.NormalizeDateLiteral(s) == s)) allDate = false; }
				}
				if (anyBlob && !anyText && !anyInt && !anyReal) kind = ColKind.Binary;
				else if (anyText) kind = allDate && !anyInt && !anyReal ? ColKind.DateTime : ColKind.String;
				else if (anyReal) kind = ColKind.Float;
				else { kind = ColKind.Int; if (big) size = 8; }
				if (!anyInt && !anyReal && !anyText && !anyBlob) kind = ColKind.Int;
			}
			if (kind == ColKind.Int && size == 4)
				foreach (var r in rows) if (r[i] is long l && (l > int.MaxValue || l < int.MinValue)) size = 8;
			// convert the values; a value that does not fit the declared type makes the column a string
			col.Kind = kind.Value; col.Size = size;
			if (!ConvertColumn(col, rows, i))
			{
				col.Kind = ColKind.String; col.Size = 4;
				ConvertColumn(col, rows, i);
			}
		}

		static bool ConvertColumn(Column col, List<object[]> rows, int i)
		{
			int scale = 0;
			var conv = new object[rows.Count];
			for (int r = 0; r < rows.Count; r++)
			{
				object v = rows[r][i];
				if (v is DBNull) { conv[r] = v; continue; }
				try
				{
					switch (col.Kind)
					{
						case ColKind.Int:
						case ColKind.Bit:
							if (v is string s)
							{
								if (!long.TryParse(s.Trim(), NumberStyles.Integer, Inv, out long l)) return false;
								conv[r] = l;
							}
							else if (v is double d) { if (d != Math.Floor(d)) return false; conv[r] = (long)d; }
							else if (v is long) conv[r] = v;
							else return false;
							break;
						case ColKind.Float:
							if (v is string fs) { if (!double.TryParse(fs, NumberStyles.Float, Inv, out double fd)) return false; conv[r] = fd; }
							else if (v is byte[]) return false;
							else conv[r] = Convert.ToDouble(v, Inv);
							break;
						case ColKind.Decimal:
						case ColKind.Money:
						{
							decimal m;
							if (v is string ds) { if (!decimal.TryParse(ds, NumberStyles.Float, Inv, out m)) return false; }
							else if (v is byte[]) return false;
							else if (v is double dd) m = (decimal)Math.Round(dd, 10);
							else m = Convert.ToDecimal(v, Inv);
							conv[r] = m;
							int sc = (decimal.GetBits(m)[3] >> 16) & 0xFF;
							if (v is double) { m = m / 1.0000000000000000000000000000m; sc = (decimal.GetBits(m)[3] >> 16) & 0xFF; conv[r] = m; }
							scale = Math.Max(scale, Math.Min(sc, 10));
							break;
						}
						case ColKind.DateTime:
							if (!Funcs.TryDate(v, out DateTime dt)) return false;
							if (v is long || v is double) return false;
							conv[r] = dt;
							break;
						case ColKind.Guid:
							if (!Guid.TryParse(Convert.ToString(v, Inv), out Guid g)) return false;
							conv[r] = g;
							break;
						case ColKind.String:
							conv[r] = Funcs.ToStr(v);
							if (((string)conv[r]).Length > 4000) col.Max = true;
							break;
						case ColKind.Binary:
							conv[r] = v is byte[] ? v : v is string bs ? Encoding.Latin1.GetBytes(bs) : v is long bl ? BitConverter.GetBytes(bl).Reverse().ToArray() : null;
							if (conv[r] == null) return false;
							if (((byte[])conv[r]).Length > 8000) col.Max = true;
							break;
					}
				}
				catch (Exception) { return false; }
			}
			col.Scale = scale;
			for (int r = 0; r < rows.Count; r++) rows[r][i] = conv[r];
			return true;
		}

		// ---------------- system tables ----------------

		void RefreshSysProcesses(SqliteConnection c)
		{
			using (var cmd = c.CreateCommand())
			{
				cmd.CommandText = "CREATE TEMP TABLE IF NOT EXISTS sysprocesses(spid smallint, kpid smallint, blocked smallint, waittype binary, dbid smallint, uid smallint, cpu int, physical_io bigint, memusage int, login_time datetime, last_batch datetime, ecid smallint, open_tran smallint, status nchar, hostname nchar, program_name nchar, hostprocess nchar, cmd nchar, nt_domain nchar, nt_username nchar, net_address nchar, net_library nchar, loginame nchar); DELETE FROM temp.sysprocesses;";
				cmd.ExecuteNonQuery();
				foreach (var s in Server.Sessions)
				{
					// Only some columns are filled; kpid and blocked are always 0, and cpu,
					// physical_io, memusage and the login and batch times stay null, unlike SQL
					// Server, where blocked shows the blocking spid and the counters hold real
					// figures.
					cmd.CommandText = "INSERT INTO temp.sysprocesses(spid, kpid, blocked, dbid, uid, ecid, open_tran, status, hostname, program_name, cmd, loginame) VALUES ($spid, 0, 0, $dbid, 1, 0, $tran, $status, $host, $app, $cmd, $login)";
					cmd.Parameters.Clear();
					cmd.Parameters.AddWithValue("$spid", (long)s.Spid);
					cmd.Parameters.AddWithValue("$dbid", (long)Server.DbId(s.Database));
					cmd.Parameters.AddWithValue("$tran", (long)s.TranCount);
					cmd.Parameters.AddWithValue("$status", s.Status);
					cmd.Parameters.AddWithValue("$host", s.HostName ?? "");
					cmd.Parameters.AddWithValue("$app", s.AppName ?? "");
					cmd.Parameters.AddWithValue("$cmd", s.CurrentCommand);
					cmd.Parameters.AddWithValue("$login", s.Login ?? "");
					cmd.ExecuteNonQuery();
				}
			}
		}

		void RefreshSysObjects(SqliteConnection c)
		{
			using (var cmd = c.CreateCommand())
			{
				// These views expose only name, type, id and uid, plus object_id, type_desc and
				// schema_id, far fewer columns than SQL Server's catalog views; ids come from
				// SQLite rowids (procedures offset by a million), and objects that are not tables,
				// views, triggers or procedures never appear.
				cmd.CommandText =
					"CREATE TEMP VIEW IF NOT EXISTS sysobjects AS SELECT name, CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' WHEN 'trigger' THEN 'TR' ELSE 'K' END AS xtype, " +
					"CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' WHEN 'trigger' THEN 'TR' ELSE 'K' END AS type, rowid AS id, 1 AS uid FROM main.sqlite_master WHERE type IN ('table','view','trigger') AND name NOT LIKE 'sqlite%' AND name <> '__procs' " +
					"UNION ALL SELECT name, 'P', 'P', 1000000 + rowid, 1 FROM main.__procs;" +
					"CREATE TEMP VIEW IF NOT EXISTS objects AS SELECT name, id AS object_id, type, CASE type WHEN 'U' THEN 'USER_TABLE' WHEN 'V' THEN 'VIEW' WHEN 'P' THEN 'SQL_STORED_PROCEDURE' ELSE 'OTHER' END AS type_desc, 1 AS schema_id FROM temp.sysobjects;";
				cmd.ExecuteNonQuery();
			}
		}
	}
}
