// Stand-in for Microsoft SQL Server: DDL (CREATE/ALTER/DROP of databases, tables, views, indexes, procedures),
// EXEC of stored and system procedures (sp_who, xp_availablemedia, xp_cmdshell dir, sp_change_users_login, ...),
// and BACKUP DATABASE / RESTORE DATABASE on the file named (SQLite backup).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace PelSqlServer
{
	partial class Session
	{
		// ---------------- CREATE / ALTER / DROP ----------------

		void Create(List<Tok> st, Ctx ctx)
		{
			int k = 1;
			if (st[k].Is("OR") && st[k + 1].Is("ALTER")) k += 2;
			bool unique = false;
			while (st[k].Is("UNIQUE") || st[k].Is("CLUSTERED") || st[k].Is("NONCLUSTERED")) { if (st[k].Is("UNIQUE")) unique = true; k++; }
			string what = st[k].T.ToUpperInvariant();
			switch (what)
			{
				case "DATABASE":
				{
					string db = st[k + 1].T;
					if (Server.DbExists(db)) throw new TsqlException(1801, "Database '" + db + "' already exists. Choose a different database name.");
					// A new database here is the single file the session opens for it, with no
					// separate data and log files, and no size, filegroup or collation options are
					// read, unlike SQL Server.
					using (var c = OpenFile(Server.DbFile(db), null)) { }
					Server.CanonicalDbName(db);
					EmitDone(ctx, 0, null);
					return;
				}
				case "TABLE": CreateTable(st, k + 1, ctx); return;
				case "VIEW":
				{
					int asAt = st.FindIndex(k, x => x.Is("AS"));
					string name = NameAt(st, k + 1);
					var sel = st.GetRange(asAt + 1, st.Count - asAt - 1);
					string sql = "CREATE VIEW " + Translator.Emit(new Tok(TK.QId, name)) + " AS " + Tr(sel, out _);
					if (st[1].Is("OR")) ExecSql("DROP VIEW IF EXISTS " + Translator.Emit(new Tok(TK.QId, name)), ctx);
					ExecSql(sql, ctx);
					EmitDone(ctx, 0, null);
					return;
				}
				case "INDEX":
				{
					string idx = st[k + 1].T;
					int on = k + 2;
					string table = NameAt(st, on + 1);
					int open = st.FindIndex(on, x => x.K == TK.Op && x.T == "(");
					int close = Translator.FindClose(st, open);
					var cols = st.GetRange(open, close - open + 1);
					ExecSql("CREATE " + (unique ? "UNIQUE " : "") + "INDEX IF NOT EXISTS " + Translator.Emit(new Tok(TK.QId, table + "_" + idx)) + " ON " + Translator.Emit(new Tok(TK.QId, table)) + " " + Translator.Join(cols), ctx);
					EmitDone(ctx, 0, null);
					return;
				}
				case "PROCEDURE":
				case "PROC":
					CreateProc(st, k + 1, ctx, st[0].Is("ALTER") || st[1].Is("OR")); return;
				// CREATE LOGIN, USER, ROLE, SCHEMA and STATISTICS only report completion and
				// create nothing in this stub, while SQL Server creates the object.
				case "LOGIN":
				case "USER":
				case "ROLE":
				case "SCHEMA":
				case "STATISTICS":
					EmitDone(ctx, 0, null); return;
			}
			throw new TsqlException(50000, "CREATE " + what + " is not supported by this SQL Server stand-in.");
		}

		void ExecSql(string sql, Ctx ctx)
		{
			WriteTran(null);
			using (var cmd = Conn(Database).CreateCommand()) { cmd.CommandText = sql; cmd.ExecuteNonQuery(); }
		}

		static readonly HashSet<string> StringTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "char", "varchar", "nchar", "nvarchar", "text", "ntext", "sysname", "xml" };

		void CreateTable(List<Tok> st, int nameAt, Ctx ctx)
		{
			string table = NameAt(st, nameAt);
			int open = st.FindIndex(nameAt, x => x.K == TK.Op && x.T == "(");
			int close = Translator.FindClose(st, open);
			var items = SplitCommas(st, open + 1, close);
			bool hasIdentity = items.Any(it => it.Any(x => x.Is("IDENTITY")));
			var outItems = new List<string>();
			var rowVersions = new List<string>();
			foreach (var it in items)
			{
				if (it.Count == 0) continue;
				var s = ColumnOrConstraint(it, hasIdentity, rowVersions);
				if (s != null) outItems.Add(s);
			}
			string qt = Translator.Emit(new Tok(TK.QId, table));
			ExecSql("CREATE " + (table.StartsWith("#") ? "TEMP " : "") + "TABLE " + qt + " (" + string.Join(", ", outItems) + ")", ctx);
			foreach (var rv in rowVersions) RowVersionTriggers(table, rv, ctx);
			EmitDone(ctx, 0, null);
		}

		void RowVersionTriggers(string table, string col, Ctx ctx)
		{
			string qt = Translator.Emit(new Tok(TK.QId, table)), qc = Translator.Emit(new Tok(TK.QId, col));
			ExecSql("CREATE TRIGGER " + Translator.Emit(new Tok(TK.QId, table + "__rv_ins")) + " AFTER INSERT ON " + qt + " BEGIN UPDATE " + qt + " SET " + qc + " = tsql_rv() WHERE rowid = NEW.rowid; END", ctx);
			ExecSql("CREATE TRIGGER " + Translator.Emit(new Tok(TK.QId, table + "__rv_upd")) + " AFTER UPDATE ON " + qt + " BEGIN UPDATE " + qt + " SET " + qc + " = tsql_rv() WHERE rowid = NEW.rowid; END", ctx);
		}

		/// <summary>One item of a CREATE TABLE / ALTER TABLE ADD list in SQLite form (null = dropped).</summary>
		string ColumnOrConstraint(List<Tok> it, bool hasIdentity, List<string> rowVersions)
		{
			int i = 0;
			if (it[0].Is("CONSTRAINT")) i = 2;
			Tok first = it[i];
			if (first.Is("PRIMARY") || first.Is("UNIQUE") || first.Is("FOREIGN") || first.Is("CHECK") || first.Is("INDEX"))
			{
				// An INDEX clause inside a table definition is dropped here, while SQL Server
				// creates that index.
				if (first.Is("INDEX")) return null;
				var rest = CleanConstraint(it.GetRange(i, it.Count - i));
				if (first.Is("PRIMARY") && hasIdentity) { rest.RemoveAt(0); rest[0] = new Tok(TK.Word, "UNIQUE"); }
				// Foreign keys declared in CREATE TABLE are never kept in this stub, so no
				// reference is enforced, unlike SQL Server.
				if (first.Is("FOREIGN")) return null; // not enforced by SQL Server scripts' load order here
				if (first.Is("CHECK")) return Translator.Translate(rest, this, out _);
				return Translator.Join(rest);
			}
			// column definition
			string name = it[0].T;
			// A computed column is left out of the table entirely here, whereas SQL Server keeps
			// it as a column.
			if (it.Count > 1 && it[1].Is("AS")) return null; // computed column
			int j = 1;
			var typeToks = new List<Tok>();
			if (j < it.Count && (it[j].K == TK.Word || it[j].K == TK.QId) && !it[j].Is("NOT") && !it[j].Is("NULL") && !it[j].Is("IDENTITY") && !it[j].Is("DEFAULT") && !it[j].Is("CONSTRAINT") && !it[j].Is("PRIMARY"))
			{
				typeToks.Add(it[j++]);
				if (j < it.Count && it[j].K == TK.Op && it[j].T == "(")
				{
					int c = Translator.FindClose(it, j);
					typeToks.AddRange(it.GetRange(j, c - j + 1));
					j = c + 1;
				}
			}
			string baseType = typeToks.Count > 0 ? typeToks[0].T.ToLowerInvariant() : "";
			string type = Translator.Raw(typeToks).Replace(" ", "");
			type = Regex.Replace(type, @"\(max\)", "", RegexOptions.IgnoreCase).ToLowerInvariant();
			if (baseType == "timestamp" || baseType == "rowversion") { type = "rowversion"; rowVersions.Add(name); }
			bool identity = false, pk = false, notNull = false, isNull = false, uniq = false;
			string deflt = null, refs = null, check = null;
			for (; j < it.Count; j++)
			{
				var t = it[j];
				// The seed and increment of IDENTITY are skipped, so numbering follows SQLite's
				// autoincrement, unlike SQL Server, which starts at the seed and steps by the
				// increment.
				if (t.Is("IDENTITY")) { identity = true; if (j + 1 < it.Count && it[j + 1].T == "(") j = Translator.FindClose(it, j + 1); }
				else if (t.Is("NOT") && j + 1 < it.Count && it[j + 1].Is("NULL")) { notNull = true; j++; }
				else if (t.Is("NOT") && j + 2 < it.Count && it[j + 1].Is("FOR")) { j += 2; }
				else if (t.Is("NULL")) isNull = true;
				else if (t.Is("PRIMARY")) { pk = true; j++; while (j + 1 < it.Count && (it[j + 1].Is("CLUSTERED") || it[j + 1].Is("NONCLUSTERED") || it[j + 1].Is("ASC") || it[j + 1].Is("DESC"))) j++; }
				else if (t.Is("UNIQUE")) { uniq = true; while (j + 1 < it.Count && (it[j + 1].Is("CLUSTERED") || it[j + 1].Is("NONCLUSTERED"))) j++; }
				else if (t.Is("CONSTRAINT")) j++;
				else if (t.Is("COLLATE")) j++;
				else if (t.Is("ROWGUIDCOL") || t.Is("SPARSE") || t.Is("CLUSTERED") || t.Is("NONCLUSTERED")) { }
				else if (t.Is("DEFAULT"))
				{
					int e = j + 1;
					if (it[e].K == TK.Op && it[e].T == "(") e = Translator.FindClose(it, e);
					else if (it[e].K == TK.Op && (it[e].T == "-" || it[e].T == "+")) e++;
					else if (it[e].K == TK.Word && e + 1 < it.Count && it[e + 1].T == "(") e = Translator.FindClose(it, e + 1);
					deflt = DefaultExpr(it.GetRange(j + 1, e - j));
					j = e;
				}
				else if (t.Is("REFERENCES"))
				{
					int e = j + 1;
					while (e < it.Count && !it[e].Is("DEFAULT") && !it[e].Is("NOT") && !it[e].Is("CONSTRAINT") && !it[e].Is("CHECK")) e++;
					j = e - 1;
				}
				else if (t.Is("CHECK"))
				{
					int c = Translator.FindClose(it, j + 1);
					check = "CHECK " + Translator.Translate(it.GetRange(j + 1, c - j), this, out _);
					j = c;
				}
			}
			var sb = new StringBuilder();
			sb.Append(Translator.Emit(new Tok(TK.QId, name))).Append(' ');
			if (identity) sb.Append("INTEGER PRIMARY KEY AUTOINCREMENT");
			else
			{
				sb.Append(type);
				if (pk) sb.Append(hasIdentity ? " UNIQUE" : " PRIMARY KEY");
			}
			if (notNull && type != "rowversion") sb.Append(" NOT NULL");
			if (uniq && !identity) sb.Append(" UNIQUE");
			if (deflt != null) sb.Append(" DEFAULT ").Append(deflt);
			if (StringTypes.Contains(baseType)) sb.Append(" COLLATE NOCASE");
			if (check != null) sb.Append(' ').Append(check);
			return sb.ToString();
		}

		string DefaultExpr(List<Tok> e)
		{
			// strip redundant parentheses
			while (e.Count >= 2 && e[0].T == "(" && Translator.FindClose(e, 0) == e.Count - 1) e = e.GetRange(1, e.Count - 2);
			if (e.Count == 0) return "NULL";
			string low = Translator.Raw(e).Replace(" ", "").ToLowerInvariant();
			if (low == "getdate()" || low == "current_timestamp" || low == "sysdatetime()") return "(strftime('%Y-%m-%d %H:%M:%f','now','localtime'))";
			if (low == "getutcdate()") return "(strftime('%Y-%m-%d %H:%M:%f','now'))";
			if (low == "newid()") return "(upper(hex(randomblob(16))))";
			return "(" + Translator.Translate(e, this, out _) + ")";
		}

		static List<Tok> CleanConstraint(List<Tok> t)
		{
			var r = new List<Tok>();
			for (int i = 0; i < t.Count; i++)
			{
				if (t[i].Is("CLUSTERED") || t[i].Is("NONCLUSTERED")) continue;
				if (t[i].Is("WITH") && i + 1 < t.Count)
				{
					if (t[i + 1].T == "(") { i = Translator.FindClose(t, i + 1); continue; }
					if (t[i + 1].Is("FILLFACTOR")) { i += 3; continue; }
				}
				if (t[i].Is("ON") && i + 1 < t.Count && !t[i + 1].Is("DELETE") && !t[i + 1].Is("UPDATE")) { i++; continue; }
				if (t[i].Is("NOT") && i + 1 < t.Count && t[i + 1].Is("FOR")) { i += 2; continue; }
				r.Add(t[i]);
			}
			return r;
		}

		void Alter(List<Tok> st, Ctx ctx)
		{
			if (st[1].Is("PROCEDURE") || st[1].Is("PROC")) { CreateProc(st, 2, ctx, true); return; }
			// These ALTER forms change nothing in this stub and only report completion, unlike SQL
			// Server.
			if (st[1].Is("DATABASE") || st[1].Is("LOGIN") || st[1].Is("USER") || st[1].Is("ROLE") || st[1].Is("AUTHORIZATION")) { EmitDone(ctx, 0, null); return; }
			if (st[1].Is("VIEW"))
			{
				string name = NameAt(st, 2);
				ExecSql("DROP VIEW IF EXISTS " + Translator.Emit(new Tok(TK.QId, name)), ctx);
				st[0] = new Tok(TK.Word, "CREATE", false);
				Create(st, ctx);
				return;
			}
			if (!st[1].Is("TABLE")) throw new TsqlException(50000, "ALTER " + st[1].T + " is not supported by this SQL Server stand-in.");
			string table = NameAt(st, 2);
			int k = NameEnd(st, 2) + 1;
			if (k < st.Count && st[k].Is("WITH")) k += 2; // WITH CHECK / NOCHECK
			// Enabling or disabling constraint checking is ignored here, whereas SQL Server turns
			// the named constraints on or off.
			if (k < st.Count && (st[k].Is("CHECK") || st[k].Is("NOCHECK"))) { EmitDone(ctx, 0, null); return; }
			if (k < st.Count && st[k].Is("ADD"))
			{
				var items = SplitCommas(st, k + 1, st.Count);
				foreach (var it in items)
				{
					int i = it[0].Is("CONSTRAINT") ? 2 : 0;
					if (it[i].Is("PRIMARY") || it[i].Is("UNIQUE"))
					{
						int open = it.FindIndex(x => x.T == "(");
						int close = Translator.FindClose(it, open);
						var cols = CleanConstraint(it.GetRange(open, close - open + 1));
						string iname = table + "_" + (i == 2 ? it[1].T : "pk");
						ExecSql("CREATE UNIQUE INDEX IF NOT EXISTS " + Translator.Emit(new Tok(TK.QId, iname)) + " ON " + Translator.Emit(new Tok(TK.QId, table)) + " " + Translator.Join(cols), ctx);
					}
					else if (it[i].Is("DEFAULT"))
					{
						int forAt = it.FindIndex(x => x.Is("FOR"));
						string col = it[forAt + 1].T;
						string def = DefaultExpr(it.GetRange(i + 1, forAt - i - 1));
						SetColumnDefault(table, col, def, ctx);
					}
					else if (it[i].Is("FOREIGN") || it[i].Is("CHECK")) { }
					else
					{
						var rv = new List<string>();
						string coldef = ColumnOrConstraint(it, false, rv);
						if (coldef != null) ExecSql("ALTER TABLE " + Translator.Emit(new Tok(TK.QId, table)) + " ADD COLUMN " + coldef, ctx);
						foreach (var r in rv) RowVersionTriggers(table, r, ctx);
					}
				}
				EmitDone(ctx, 0, null);
				return;
			}
			if (k < st.Count && st[k].Is("DROP"))
			{
				// Only DROP COLUMN takes effect; DROP CONSTRAINT and other forms just report
				// completion here, whereas SQL Server drops the object.
				if (st[k + 1].Is("COLUMN")) ExecSql("ALTER TABLE " + Translator.Emit(new Tok(TK.QId, table)) + " DROP COLUMN " + Translator.Emit(new Tok(TK.QId, st[k + 2].T)), ctx);
				EmitDone(ctx, 0, null);
				return;
			}
			// ALTER COLUMN etc.: SQLite columns are typeless enough
			EmitDone(ctx, 0, null);
		}

		/// <summary>ALTER TABLE .. ADD DEFAULT: SQLite can not alter a column default, so the table's stored definition is edited.</summary>
		void SetColumnDefault(string table, string col, string def, Ctx ctx)
		{
			WriteTran(null);
			var c = Conn(Database);
			string sql;
			using (var cmd = c.CreateCommand())
			{
				cmd.CommandText = "SELECT sql FROM sqlite_master WHERE type='table' AND name=$n COLLATE NOCASE";
				cmd.Parameters.AddWithValue("$n", table);
				sql = cmd.ExecuteScalar() as string;
			}
			if (sql == null) throw new TsqlException(4902, "Cannot find the object \"" + table + "\" because it does not exist or you do not have permissions.");
			string qc = "\"" + col + "\"";
			int at = sql.IndexOf(qc + " ", StringComparison.OrdinalIgnoreCase);
			if (at < 0) throw new TsqlException(1752, "Column '" + col + "' in table '" + table + "' is invalid for creating a default constraint.");
			int end = at;
			int depth = 0;
			for (; end < sql.Length; end++)
			{
				char ch = sql[end];
				if (ch == '(') depth++;
				else if (ch == ')') { if (depth == 0) break; depth--; }
				else if (ch == ',' && depth == 0) break;
			}
			string coldef = sql.Substring(at, end - at);
			if (coldef.IndexOf(" DEFAULT ", StringComparison.OrdinalIgnoreCase) >= 0) return;
			int collate = coldef.IndexOf(" COLLATE NOCASE", StringComparison.Ordinal);
			string newdef = collate >= 0 ? coldef.Substring(0, collate) + " DEFAULT " + def + coldef.Substring(collate) : coldef + " DEFAULT " + def;
			string newSql = sql.Substring(0, at) + newdef + sql.Substring(end);
			using (var cmd = c.CreateCommand())
			{
				cmd.CommandText = "PRAGMA writable_schema=ON; UPDATE sqlite_master SET sql=$s WHERE type='table' AND name=$n COLLATE NOCASE; PRAGMA writable_schema=OFF;";
				cmd.Parameters.AddWithValue("$s", newSql);
				cmd.Parameters.AddWithValue("$n", table);
				cmd.ExecuteNonQuery();
			}
			// the schema change is seen by connections that reopen
			ForgetConn(Database);
		}

		void Drop(List<Tok> st, Ctx ctx)
		{
			string what = st[1].T.ToUpperInvariant();
			int k = 2;
			bool ifExists = false;
			if (st[k].Is("IF") && st[k + 1].Is("EXISTS")) { ifExists = true; k += 2; }
			foreach (var item in SplitCommas(st, k, st.Count))
			{
				string name = NameAt(item, 0);
				switch (what)
				{
					case "TABLE":
					case "VIEW":
						ExecSql("DROP " + what + (ifExists ? " IF EXISTS " : " ") + Translator.Emit(new Tok(TK.QId, name)), ctx);
						break;
					case "INDEX":
					{
						string table, idx;
						int on = item.FindIndex(x => x.Is("ON"));
						if (on >= 0) { idx = item[0].T; table = NameAt(item, on + 1); }
						else { table = item[0].T; idx = name; }
						ExecSql("DROP INDEX IF EXISTS " + Translator.Emit(new Tok(TK.QId, table + "_" + idx)), ctx);
						break;
					}
					case "PROCEDURE":
					case "PROC":
					{
						WriteTran(null);
						using (var cmd = Conn(Database).CreateCommand())
						{
							cmd.CommandText = "DELETE FROM __procs WHERE name = $n";
							cmd.Parameters.AddWithValue("$n", name);
							if (cmd.ExecuteNonQuery() == 0 && !ifExists) throw new TsqlException(3701, "Cannot drop the procedure '" + name + "', because it does not exist or you do not have permission.");
						}
						break;
					}
					case "DATABASE":
					{
						if (!Server.DbExists(name)) { if (ifExists) break; throw new TsqlException(3701, "Cannot drop the database '" + name + "', because it does not exist or you do not have permission."); }
						if (Database.Equals(name, StringComparison.OrdinalIgnoreCase)) throw new TsqlException(3702, "Cannot drop database \"" + name + "\" because it is currently in use.");
						ForgetConn(name);
						SqliteConnection.ClearAllPools();
						foreach (var f in new[] { "", "-wal", "-shm" }) File.Delete(Server.DbFile(name) + f);
						break;
					}
					default:
						// Any other object kind, such as LOGIN, USER or ROLE, is accepted and
						// nothing is dropped, unlike SQL Server.
						break; // LOGIN, USER, ROLE...: accepted
				}
			}
			EmitDone(ctx, 0, null);
		}

		// ---------------- procedures ----------------

		class ProcParam { public string Name, Type, Default; public bool HasDefault; }

		void CreateProc(List<Tok> st, int nameAt, Ctx ctx, bool replace)
		{
			string name = NameAt(st, nameAt);
			int k = NameEnd(st, nameAt) + 1;
			int asAt = -1, depth = 0;
			for (int i = k; i < st.Count; i++)
			{
				if (st[i].T == "(" && st[i].K == TK.Op) depth++;
				else if (st[i].T == ")" && st[i].K == TK.Op) depth--;
				else if (depth == 0 && st[i].Is("AS")) { asAt = i; break; }
			}
			if (asAt < 0) throw new TsqlException(156, "Incorrect syntax near the keyword 'PROCEDURE'.");
			int pEnd = asAt;
			int wAt = st.FindIndex(k, x => x.Is("WITH"));
			if (wAt >= 0 && wAt < asAt) pEnd = wAt;
			int pStart = k;
			if (pStart < pEnd && st[pStart].T == "(" && Translator.FindClose(st, pStart) == pEnd - 1) { pStart++; pEnd--; }
			var lines = new List<string>();
			foreach (var p in SplitCommas(st, pStart, pEnd))
			{
				if (p.Count == 0) continue;
				int eq = p.FindIndex(x => x.K == TK.Op && x.T == "=");
				var typeToks = p.GetRange(1, (eq < 0 ? p.Count : eq) - 1).Where(x => !x.Is("OUTPUT") && !x.Is("OUT") && !x.Is("READONLY") && !x.Is("VARYING") && !x.Is("AS")).ToList();
				string def = "\u0001";
				if (eq >= 0) def = Translator.Join(p.GetRange(eq + 1, p.Count - eq - 1).Where(x => !x.Is("OUTPUT") && !x.Is("OUT")));
				lines.Add(p[0].T + "\t" + Translator.Raw(typeToks) + "\t" + def);
			}
			string body = ctx.Text.Substring(st[asAt].Pos + 2);
			WriteTran(null);
			using (var cmd = Conn(Database).CreateCommand())
			{
				// The body is stored as text without being parsed, so syntax errors show only when
				// the procedure runs, whereas SQL Server rejects them at CREATE time.
				cmd.CommandText = (replace ? "INSERT OR REPLACE" : "INSERT") + " INTO __procs(name, params, body) VALUES ($n, $p, $b)";
				cmd.Parameters.AddWithValue("$n", name);
				cmd.Parameters.AddWithValue("$p", string.Join("\n", lines));
				cmd.Parameters.AddWithValue("$b", body);
				try { cmd.ExecuteNonQuery(); }
				catch (SqliteException) { throw new TsqlException(2714, "There is already an object named '" + name + "' in the database."); }
			}
			EmitDone(ctx, 0, null);
		}

		void Exec(List<Tok> st, Ctx ctx)
		{
			int k = 1;
			string retVar = null;
			if (k + 1 < st.Count && st[k].K == TK.Var && st[k + 1].T == "=") { retVar = st[k].T; k += 2; }
			if (st[k].K == TK.Op && st[k].T == "(")
			{
				// EXEC ('dynamic sql')
				int c = Translator.FindClose(st, k);
				string sql = Funcs.ToStr(EvalExpr(st.GetRange(k + 1, c - k - 1), ctx));
				var inner = new Ctx { InProc = ctx.InProc, Depth = ctx.Depth + 1 };
				RunText(sql, inner);
				return;
			}
			if (st[k].K == TK.Var)
			{
				// EXEC @procname
				st[k] = new Tok(TK.Word, Funcs.ToStr(ctx.Vars.TryGetValue(st[k].T, out var pv) ? pv : null) ?? "");
			}
			string name = NameAt(st, k);
			int argStart = NameEnd(st, k) + 1;
			var args = new List<KeyValuePair<string, object>>();
			foreach (var a in SplitCommas(st, argStart, st.Count))
			{
				var val = a.Where(x => !x.Is("OUTPUT") && !x.Is("OUT")).ToList();
				string pname = null;
				if (val.Count > 2 && val[0].K == TK.Var && val[1].T == "=") { pname = val[0].T; val = val.GetRange(2, val.Count - 2); }
				object v;
				if (val.Count == 1 && val[0].K == TK.Word && val[0].Is("DEFAULT")) continue;
				if (val.Count == 1 && val[0].K == TK.Str) v = val[0].T;
				else if (val.Count == 1 && val[0].K == TK.Var) { if (!ctx.Vars.TryGetValue(val[0].T, out v)) throw new TsqlException(137, "Must declare the scalar variable \"" + val[0].T + "\"."); }
				else if (val.Count == 1 && (val[0].K == TK.Word || val[0].K == TK.QId) && !val[0].Is("NULL")) v = val[0].T;
				else v = EvalExpr(val, ctx);
				args.Add(new KeyValuePair<string, object>(pname, v));
			}
			int ret = ExecProcedure(name, args, ctx, false);
			EmitDoneProc(ret, false);
			if (retVar != null) Assign(ctx, retVar, (long)ret);
		}

		/// <summary>Runs a stored or system procedure; statements inside answer with DONEINPROC.</summary>
		int ExecProcedure(string fullName, List<KeyValuePair<string, object>> args, Ctx caller, bool rpc)
		{
			string name = fullName;
			var nt = Translator.Tokenize(fullName);
			if (nt.Count > 0 && rpc) name = nt[nt.Count - 1].T;
			string low = name.ToLowerInvariant();
			var ctx = new Ctx { InProc = true, ProcName = name, Depth = caller.Depth + 1 };
			if (ctx.Depth > 32) throw new TsqlException(217, "Maximum stored procedure, function, trigger, or view nesting level exceeded (limit 32).");
			object Arg(int i) { return i < args.Count ? args[i].Value : DBNull.Value; }
			switch (low)
			{
				case "sp_executesql":
				{
					string sql = Funcs.ToStr(Arg(0));
					for (int i = 2; i < args.Count; i++)
					{
						string pn = args[i].Key ?? "";
						if (!pn.StartsWith("@")) pn = "@" + pn;
						ctx.Vars[pn.ToLowerInvariant()] = args[i].Value;
					}
					ctx.ProcName = null;
					RunText(sql ?? "", ctx);
					return 0;
				}
				case "sp_who":
				case "sp_who2":
					// sp_who2 returns the same columns as sp_who here, while SQL Server's sp_who2
					// has its own set (such as BlkBy, CPUTime, DiskIO, LastBatch, ProgramName).
					SpWho(ctx); return 0;
				case "xp_availablemedia":
				{
					var rs = new ResultSet();
					rs.Columns.Add(new Column { Name = "name", Kind = ColKind.String });
					rs.Columns.Add(new Column { Name = "low free", Kind = ColKind.Int });
					rs.Columns.Add(new Column { Name = "high free", Kind = ColKind.Int });
					rs.Columns.Add(new Column { Name = "media type", Kind = ColKind.Int });
					// The stub always lists the single drive C:\ with fixed free-space figures,
					// while SQL Server lists the machine's real drives and their free space.
					Directory.CreateDirectory(Server.MapPath("C:\\"));
					rs.Rows.Add(new object[] { "C:\\", 0L, 1L, 2L });
					EmitResult(rs);
					EmitDone(ctx, 0xC1, rs.Rows.Count);
					return 0;
				}
				case "xp_cmdshell":
					XpCmdShell(Funcs.ToStr(Arg(0)) ?? "", ctx); return 0;
				case "sp_change_users_login":
				case "sp_addlogin":
				case "sp_droplogin":
				case "sp_adduser":
				case "sp_dropuser":
				case "sp_grantdbaccess":
				case "sp_revokedbaccess":
				case "sp_addrolemember":
				case "sp_droprolemember":
				case "sp_addsrvrolemember":
				case "sp_defaultdb":
				case "sp_password":
				case "sp_dboption":
				case "sp_configure":
				case "sp_grantlogin":
				case "sp_reset_connection":
					// These security and configuration procedures do nothing in this stub; SQL
					// Server changes logins, users, roles or settings, and sp_configure without
					// arguments lists options.
					EmitDone(ctx, 0, null);
					return 0;
			}
			// user procedure of the current database
			WriteTran(new string[0]);
			string plist, body;
			using (var cmd = Conn(Database).CreateCommand())
			{
				cmd.CommandText = "SELECT params, body FROM __procs WHERE name = $n";
				cmd.Parameters.AddWithValue("$n", name);
				using (var rd = cmd.ExecuteReader())
				{
					if (!rd.Read()) throw new TsqlException(2812, "Could not find stored procedure '" + name + "'.");
					plist = rd.GetString(0); body = rd.GetString(1);
				}
			}
			var decl = plist.Length == 0 ? new List<ProcParam>() : plist.Split('\n').Select(l => { var p = l.Split('\t'); return new ProcParam { Name = p[0], Type = p[1], Default = p[2], HasDefault = p[2] != "\u0001" }; }).ToList();
			var given = new Dictionary<string, object>();
			int pos = 0;
			foreach (var a in args)
			{
				if (a.Key == null || a.Key.Length == 0)
				{
					if (pos >= decl.Count) throw new TsqlException(8144, "Procedure or function " + name + " has too many arguments specified.");
					given[decl[pos++].Name] = a.Value;
				}
				else
				{
					string pn = a.Key.StartsWith("@") ? a.Key : "@" + a.Key;
					if (!decl.Any(d => d.Name == pn.ToLowerInvariant())) throw new TsqlException(8145, pn + " is not a parameter for procedure " + name + ".");
					given[pn.ToLowerInvariant()] = a.Value;
				}
			}
			foreach (var d in decl)
			{
				ctx.Types[d.Name] = d.Type;
				ctx.Vars[d.Name] = DBNull.Value;
				object v;
				if (given.TryGetValue(d.Name, out v)) { }
				else if (d.HasDefault) v = EvalExpr(Translator.Tokenize(d.Default), ctx);
				else throw new TsqlException(201, "Procedure or function '" + name + "' expects parameter '" + d.Name + "', which was not supplied.");
				Assign(ctx, d.Name, ToDb(v));
			}
			bool noCount = NoCount;
			try { RunText(body, ctx); }
			finally { NoCount = noCount; }
			return ctx.ReturnValue;
		}

		void SpWho(Ctx ctx)
		{
			var rs = new ResultSet();
			foreach (var n in new[] { "spid", "ecid" }) rs.Columns.Add(new Column { Name = n, Kind = ColKind.Int, Size = 2 });
			foreach (var n in new[] { "status", "loginame", "hostname", "blk", "dbname", "cmd" }) rs.Columns.Add(new Column { Name = n, Kind = ColKind.String });
			rs.Columns.Add(new Column { Name = "request_id", Kind = ColKind.Int });
			foreach (var s in Server.Sessions.OrderBy(x => x.Spid))
				rs.Rows.Add(new object[] { (long)s.Spid, 0L, s.Status, s.Login ?? "", s.HostName ?? "", "  0", s.Database, s.CurrentCommand, 0L });
			EmitResult(rs);
			EmitDone(ctx, 0xC1, rs.Rows.Count);
		}

		/// <summary>xp_cmdshell: only the 'dir' listings the backup dialogs ask for (dir "path" /AD|/A-D /B /O).</summary>
		void XpCmdShell(string cmdline, Ctx ctx)
		{
			var rs = new ResultSet();
			rs.Columns.Add(new Column { Name = "output", Kind = ColKind.String });
			// Only dir listings are produced; any other command yields the not-recognized text
			// rather than running, unlike SQL Server, which runs the command in a shell.
			var m = Regex.Match(cmdline, "^\\s*dir\\s+(\"([^\"]*)\"|(\\S+))(.*)$", RegexOptions.IgnoreCase);
			if (!m.Success)
			{
				rs.Rows.Add(new object[] { "'" + cmdline.Trim().Split(' ')[0] + "' is not recognized as an internal or external command," });
				rs.Rows.Add(new object[] { "operable program or batch file." });
			}
			else
			{
				string path = m.Groups[2].Success && m.Groups[2].Length > 0 ? m.Groups[2].Value : m.Groups[3].Value;
				string opts = m.Groups[4].Value.ToUpperInvariant();
				bool dirsOnly = opts.Contains("/AD"), filesOnly = opts.Contains("/A-D");
				string local = Server.MapPath(path);
				string dir = local, pattern = "*";
				if (!Directory.Exists(local)) { dir = Path.GetDirectoryName(local); pattern = Path.GetFileName(local); if (pattern.Length == 0) pattern = "*"; }
				var names = new List<string>();
				if (dir != null && Directory.Exists(dir))
				{
					if (!filesOnly) names.AddRange(Directory.GetDirectories(dir, pattern).Select(Path.GetFileName));
					if (!dirsOnly) names.AddRange(Directory.GetFiles(dir, pattern).Select(Path.GetFileName));
				}
				names.Sort(StringComparer.OrdinalIgnoreCase);
				if (names.Count == 0) rs.Rows.Add(new object[] { dir != null && Directory.Exists(dir) ? "File Not Found" : "The system cannot find the path specified." });
				foreach (var n in names) rs.Rows.Add(new object[] { n });
			}
			rs.Rows.Add(new object[] { DBNull.Value });
			EmitResult(rs);
			EmitDone(ctx, 0xC1, rs.Rows.Count);
		}

		// ---------------- BACKUP / RESTORE ----------------

		static string DiskPath(List<Tok> st, Ctx ctx)
		{
			int d = st.FindIndex(x => x.Is("DISK"));
			// Only DISK devices are accepted; other backup device kinds that SQL Server supports
			// raise error 155 here.
			if (d < 0 || d + 2 >= st.Count) throw new TsqlException(155, "Only DISK backup devices are supported by this SQL Server stand-in.");
			return st[d + 2].T;
		}

		void Backup(List<Tok> st, Ctx ctx)
		{
			if (!st[1].Is("DATABASE")) throw new TsqlException(50000, "BACKUP " + st[1].T + " is not supported by this SQL Server stand-in.");
			string db = st[2].K == TK.Var ? Funcs.ToStr(ctx.Vars[st[2].T]) : st[2].T;
			string path = DiskPath(st, ctx);
			string file = Server.MapPath(path);
			if (!Server.DbExists(db)) throw new TsqlException(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
			string dir = Path.GetDirectoryName(Path.GetFullPath(file));
			if (!Directory.Exists(dir))
				throw new TsqlException(3201, "Cannot open backup device '" + path + "'. Operating system error 3(The system cannot find the path specified.).");
			if (File.Exists(file)) File.Delete(file);
			using (var src = OpenFile(Server.DbFile(db), null))
			using (var dst = new SqliteConnection("Data Source=" + file + ";Pooling=False"))
			{
				dst.Open();
				CopyDatabase(src, dst);
			}
			// The page count is estimated from the backup file's size rather than counted, e.g. a
			// file of 81920 bytes is reported as 81920 / 8192 + 1 = 11 pages.
			long pages = new FileInfo(file).Length / 8192 + 1;
			EmitInfo("Processed " + pages + " pages for database '" + db + "', file '" + db + "' on file 1.", 4035, 0);
			EmitInfo("BACKUP DATABASE successfully processed " + pages + " pages.", 3014, 0);
			EmitDone(ctx, 0, null);
		}

		/// <summary>SQLite online backup; waits (as for a lock) while the database is busy.</summary>
		static void CopyDatabase(SqliteConnection src, SqliteConnection dst)
		{
			var until = DateTime.UtcNow.AddSeconds(LockWaitSeconds);
			while (true)
			{
				try { src.BackupDatabase(dst); return; }
				catch (SqliteException e) when ((e.SqliteErrorCode == 5 || e.SqliteErrorCode == 6) && DateTime.UtcNow < until) { System.Threading.Thread.Sleep(100); }
			}
		}

		void Restore(List<Tok> st, Ctx ctx)
		{
			if (!st[1].Is("DATABASE")) throw new TsqlException(50000, "RESTORE " + st[1].T + " is not supported by this SQL Server stand-in.");
			string db = st[2].K == TK.Var ? Funcs.ToStr(ctx.Vars[st[2].T]) : st[2].T;
			string path = DiskPath(st, ctx);
			string file = Server.MapPath(path);
			if (!File.Exists(file))
				throw new TsqlException(3201, "Cannot open backup device '" + path + "'. Operating system error 2(The system cannot find the file specified.).");
			if (Database.Equals(db, StringComparison.OrdinalIgnoreCase))
				throw new TsqlException(3102, "RESTORE cannot process database '" + db + "' because it is in use by this session. It is recommended that the master database be used when performing this operation.");
			// Only another session with an open transaction in the database blocks the restore
			// here; SQL Server refuses whenever any other connection is using the database.
			if (Server.Sessions.Any(s => s != this && s.TranCount > 0 && s.Database.Equals(db, StringComparison.OrdinalIgnoreCase)))
				throw new TsqlException(3101, "Exclusive access could not be obtained because the database is in use.");
			ForgetConn(db);
			// WITH options such as MOVE, REPLACE or NORECOVERY are not read, and the database file
			// is overwritten by the SQLite copy, unlike SQL Server's handling of those options.
			using (var src = new SqliteConnection("Data Source=" + file + ";Mode=ReadOnly;Pooling=False"))
			{
				src.Open();
				using (var chk = src.CreateCommand())
				{
					chk.CommandText = "SELECT count(*) FROM sqlite_master";
					try { chk.ExecuteScalar(); }
					catch (SqliteException) { throw new TsqlException(3241, "The media family on device '" + path + "' is incorrectly formed. SQL Server cannot process this media family."); }
				}
				using (var dst = new SqliteConnection("Data Source=" + Server.DbFile(db) + ";Pooling=False;Default Timeout=" + LockWaitSeconds + ""))
				{
					dst.Open();
					CopyDatabase(src, dst);
				}
			}
			Server.CanonicalDbName(db);
			EmitInfo("RESTORE DATABASE successfully processed.", 3014, 0);
			EmitDone(ctx, 0, null);
		}
	}
}
