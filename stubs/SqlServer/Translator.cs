// Stand-in for Microsoft SQL Server: a tokenizer-based rewrite of the T-SQL the program sends into SQLite's dialect.
// Not a T-SQL parser: it splits batches into statements and rewrites tokens (names, functions, TOP, +, literals).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace PelSqlServer
{
	enum TK { Word, QId, Str, Num, Var, Op, Bin }

	class Tok
	{
		public TK K;
		public string T;
		public bool Sp;
		public int Pos;
		public int Line;
		public Tok(TK k, string t, bool sp = true) { K = k; T = t; Sp = sp; }
		public bool Is(string w) { return (K == TK.Word || K == TK.Op) && string.Equals(T, w, StringComparison.OrdinalIgnoreCase); }
		public bool IsName { get { return K == TK.Word || K == TK.QId; } }
		public override string ToString() { return T; }
	}

	static class Translator
	{
		public static List<Tok> Tokenize(string s)
		{
			var list = new List<Tok>();
			int i = 0, n = s.Length, line = 1;
			bool sp = false;
			while (i < n)
			{
				char c = s[i];
				if (c == '\n') { line++; sp = true; i++; continue; }
				if (char.IsWhiteSpace(c)) { sp = true; i++; continue; }
				if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; sp = true; continue; }
				if (c == '/' && i + 1 < n && s[i + 1] == '*')
				{
					int depth = 0;
					while (i < n)
					{
						if (s[i] == '/' && i + 1 < n && s[i + 1] == '*') { depth++; i += 2; continue; }
						if (s[i] == '*' && i + 1 < n && s[i + 1] == '/') { depth--; i += 2; if (depth == 0) break; continue; }
						if (s[i] == '\n') line++;
						i++;
					}
					sp = true; continue;
				}
				int start = i;
				Tok t;
				if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\''))
				{
					if (c != '\'') i++;
					i++;
					var sb = new StringBuilder();
					while (i < n)
					{
						if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
						if (s[i] == '\n') line++;
						sb.Append(s[i++]);
					}
					t = new Tok(TK.Str, sb.ToString());
				}
				else if (c == '[')
				{
					i++;
					var sb = new StringBuilder();
					while (i < n) { if (s[i] == ']') { if (i + 1 < n && s[i + 1] == ']') { sb.Append(']'); i += 2; continue; } i++; break; } sb.Append(s[i++]); }
					t = new Tok(TK.QId, sb.ToString());
				}
				else if (c == '"')
				{
					i++;
					var sb = new StringBuilder();
					while (i < n) { if (s[i] == '"') { if (i + 1 < n && s[i + 1] == '"') { sb.Append('"'); i += 2; continue; } i++; break; } sb.Append(s[i++]); }
					t = new Tok(TK.QId, sb.ToString());
				}
				else if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X'))
				{
					i += 2;
					while (i < n && Uri.IsHexDigit(s[i])) i++;
					t = new Tok(TK.Bin, s.Substring(start + 2, i - start - 2));
				}
				else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
				{
					while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
					if (i < n && (s[i] == 'e' || s[i] == 'E') && i + 1 < n && (char.IsDigit(s[i + 1]) || ((s[i + 1] == '-' || s[i + 1] == '+') && i + 2 < n && char.IsDigit(s[i + 2]))))
					{
						i += 2;
						while (i < n && char.IsDigit(s[i])) i++;
					}
					t = new Tok(TK.Num, s.Substring(start, i - start));
				}
				else if (c == '@')
				{
					i++;
					if (i < n && s[i] == '@') i++;
					while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$' || s[i] == '@')) i++;
					t = new Tok(TK.Var, s.Substring(start, i - start).ToLowerInvariant());
				}
				else if (char.IsLetter(c) || c == '_' || c == '#')
				{
					while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$' || s[i] == '@')) i++;
					t = new Tok(TK.Word, s.Substring(start, i - start));
				}
				else
				{
					string two = i + 1 < n ? s.Substring(i, 2) : "";
					if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "!<" || two == "!>" || two == "+=" || two == "-=" || two == "::") { i += 2; t = new Tok(TK.Op, two); }
					else { i++; t = new Tok(TK.Op, c.ToString()); }
				}
				t.Sp = sp; t.Pos = start; t.Line = line;
				list.Add(t);
				sp = false;
			}
			return list;
		}

		static readonly HashSet<string> Starters = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			"SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER", "DECLARE", "SET", "IF", "ELSE", "BEGIN", "END",
			"EXEC", "EXECUTE", "USE", "PRINT", "RETURN", "BACKUP", "RESTORE", "TRUNCATE", "WHILE", "GRANT", "REVOKE", "DENY",
			"COMMIT", "ROLLBACK", "RAISERROR", "BREAK", "CONTINUE"
		};

		/// <summary>Splits a batch into statements (BEGIN/END/ELSE of blocks come out as statements of their own).</summary>
		public static List<List<Tok>> Split(List<Tok> toks)
		{
			var res = new List<List<Tok>>();
			var cur = new List<Tok>();
			int depth = 0, caseDepth = 0;
			bool wholeRest = false;
			for (int i = 0; i < toks.Count; i++)
			{
				Tok t = toks[i];
				if (wholeRest) { cur.Add(t); continue; }
				if (t.K == TK.Op && t.T == "(") depth++;
				if (t.K == TK.Op && t.T == ")") depth--;
				if (t.Is("CASE")) caseDepth++;
				if (t.K == TK.Op && t.T == ";" && depth == 0)
				{
					if (cur.Count > 0) res.Add(cur);
					cur = new List<Tok>();
					continue;
				}
				bool start = false;
				if (depth == 0 && t.K == TK.Word && Starters.Contains(t.T) && !(caseDepth > 0 && t.Is("ELSE")))
				{
					if (t.Is("END") && caseDepth > 0) { caseDepth--; start = false; }
					else start = cur.Count > 0 && !Continues(cur, t, i > 0 ? toks[i - 1] : null);
					if (t.Is("END") && caseDepth == 0 && cur.Count == 0) start = false;
				}
				else if (t.Is("END") && caseDepth > 0) caseDepth--;
				if (start)
				{
					res.Add(cur);
					cur = new List<Tok>();
				}
				cur.Add(t);
				// IF/WHILE conditions and ELSE, BEGIN, END stand alone
				if (cur.Count == 1 && (t.Is("ELSE") || t.Is("END") || (t.Is("BEGIN") && !(i + 1 < toks.Count && (toks[i + 1].Is("TRAN") || toks[i + 1].Is("TRANSACTION") || toks[i + 1].Is("DISTRIBUTED"))))))
				{
					if (t.Is("BEGIN") && i + 1 < toks.Count && (toks[i + 1].Is("TRY") || toks[i + 1].Is("CATCH"))) { }
					res.Add(cur);
					cur = new List<Tok>();
					continue;
				}
				if (cur.Count == 2 && cur[0].Is("CREATE") && (t.Is("PROCEDURE") || t.Is("PROC") || t.Is("TRIGGER") || t.Is("FUNCTION"))) wholeRest = true;
				if (cur.Count == 2 && cur[0].Is("ALTER") && (t.Is("PROCEDURE") || t.Is("PROC"))) wholeRest = true;
				if (cur.Count == 4 && cur[0].Is("CREATE") && cur[1].Is("OR") && cur[2].Is("ALTER") && (t.Is("PROCEDURE") || t.Is("PROC"))) wholeRest = true;
			}
			if (cur.Count > 0) res.Add(cur);
			return res;
		}

		static bool Continues(List<Tok> cur, Tok t, Tok prev)
		{
			string first = cur[0].T.ToUpperInvariant();
			if (prev != null && prev.Is("ON") && (t.Is("DELETE") || t.Is("UPDATE"))) return true;
			if (t.Is("SELECT"))
			{
				if (prev != null && (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT"))) return true;
				if (first == "INSERT" && !HasTopLevel(cur, "SELECT", "VALUES", "EXEC", "EXECUTE")) return true;
				if (first == "CREATE" && prev != null && prev.Is("AS")) return true;
				if (first == "ALTER" && prev != null && prev.Is("AS")) return true;
				if (first == "DECLARE" && prev != null && prev.Is("FOR")) return true;
			}
			if (first == "WITH" && (t.Is("SELECT") || t.Is("INSERT") || t.Is("UPDATE") || t.Is("DELETE")) && !HasTopLevel(cur, "SELECT", "INSERT", "UPDATE", "DELETE")) return true;
			if ((t.Is("EXEC") || t.Is("EXECUTE")) && first == "INSERT" && !HasTopLevel(cur, "SELECT", "VALUES")) return true;
			if (t.Is("SET") && first == "UPDATE" && !HasTopLevel(cur, "SET")) return true;
			if ((t.Is("SET") || t.Is("UPDATE") || t.Is("DELETE")) && prev != null && (prev.Is("UPDATE") || prev.Is("DELETE")) && cur.Count > 1) return true;
			if (first == "GRANT" || first == "REVOKE" || first == "DENY")
			{
				if (t.Is("SELECT") || t.Is("INSERT") || t.Is("UPDATE") || t.Is("DELETE") || t.Is("EXEC") || t.Is("EXECUTE") || t.Is("ALTER") || t.Is("CREATE")) return true;
			}
			if ((first == "BEGIN" || first == "COMMIT" || first == "ROLLBACK") && cur.Count == 1 && false) return true;
			return false;
		}

		static bool HasTopLevel(List<Tok> cur, params string[] words)
		{
			int depth = 0;
			for (int i = 1; i < cur.Count; i++)
			{
				Tok t = cur[i];
				if (t.K == TK.Op && t.T == "(") depth++;
				else if (t.K == TK.Op && t.T == ")") depth--;
				else if (depth == 0) foreach (var w in words) if (t.Is(w)) return true;
			}
			return false;
		}

		public static int FindClose(List<Tok> t, int open)
		{
			int depth = 0;
			for (int i = open; i < t.Count; i++)
			{
				if (t[i].K == TK.Op && t[i].T == "(") depth++;
				else if (t[i].K == TK.Op && t[i].T == ")") { depth--; if (depth == 0) return i; }
			}
			return t.Count - 1;
		}

		public static string Join(IEnumerable<Tok> toks)
		{
			var sb = new StringBuilder();
			foreach (var t in toks)
			{
				if (sb.Length > 0 && t.Sp) sb.Append(' ');
				sb.Append(Emit(t));
			}
			return sb.ToString();
		}

		/// <summary>The original-ish text of tokens (T-SQL form), e.g. for type names.</summary>
		public static string Raw(IEnumerable<Tok> toks)
		{
			var sb = new StringBuilder();
			foreach (var t in toks)
			{
				if (sb.Length > 0 && t.Sp) sb.Append(' ');
				sb.Append(t.K == TK.QId ? t.T : Emit(t));
			}
			return sb.ToString();
		}

		public static string Emit(Tok t)
		{
			switch (t.K)
			{
				case TK.QId: return "\"" + t.T.Replace("\"", "\"\"") + "\"";
				case TK.Str: return "'" + t.T.Replace("'", "''") + "'";
				case TK.Bin: return "X'" + (t.T.Length % 2 == 1 ? "0" : "") + t.T + "'";
				case TK.Word: return t.T.StartsWith("#") ? "\"" + t.T + "\"" : t.T;
				default: return t.T;
			}
		}

		static readonly HashSet<string> Hints = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{ "NOLOCK", "UPDLOCK", "ROWLOCK", "HOLDLOCK", "TABLOCK", "TABLOCKX", "READPAST", "XLOCK", "PAGLOCK", "READCOMMITTED", "SERIALIZABLE", "READUNCOMMITTED", "REPEATABLEREAD" };

		public static readonly HashSet<string> Reserved = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			"SELECT", "FROM", "WHERE", "AND", "OR", "NOT", "AS", "ON", "JOIN", "INNER", "LEFT", "RIGHT", "OUTER", "FULL", "CROSS",
			"GROUP", "ORDER", "BY", "HAVING", "UNION", "ALL", "DISTINCT", "TOP", "INSERT", "INTO", "VALUES", "UPDATE", "SET",
			"DELETE", "CASE", "WHEN", "THEN", "ELSE", "END", "IS", "NULL", "IN", "LIKE", "BETWEEN", "EXISTS", "ASC", "DESC",
			"LIMIT", "WITH", "CREATE", "TABLE", "VIEW", "DROP", "ALTER", "INDEX", "DEFAULT", "PRIMARY", "KEY", "ESCAPE", "COLLATE"
		};

		static readonly Regex DateLit = new Regex(@"^\s*(\d{4})-(\d{1,2})-(\d{1,2})(?:[ T](\d{1,2}):(\d{1,2})(?::(\d{1,2})(?:\.(\d{1,7}))?)?)?\s*$");

		/// <summary>Normalises a date/time string literal to the stored form 'yyyy-MM-dd HH:mm:ss.fff'.</summary>
		public static string NormalizeDateLiteral(string s)
		{
			var m = DateLit.Match(s);
			if (!m.Success) return null;
			try
			{
				int y = int.Parse(m.Groups[1].Value), mo = int.Parse(m.Groups[2].Value), d = int.Parse(m.Groups[3].Value);
				int h = m.Groups[4].Success ? int.Parse(m.Groups[4].Value) : 0, mi = m.Groups[5].Success ? int.Parse(m.Groups[5].Value) : 0;
				int se = m.Groups[6].Success ? int.Parse(m.Groups[6].Value) : 0;
				double frac = m.Groups[7].Success ? double.Parse("0." + m.Groups[7].Value, CultureInfo.InvariantCulture) : 0;
				// The fraction is rounded to whole milliseconds, so '2020-01-01 10:00:00.002'
				// keeps .002. SQL Server's datetime rounds to .000, .003 or .007 increments and
				// would store .003.
				var dt = new DateTime(y, mo, d, h, mi, se).AddMilliseconds(Math.Round(frac * 1000));
				return Funcs.Fmt(dt);
			}
			catch (Exception) { return null; }
		}

		/// <summary>Rewrites one DML/query statement's tokens to SQLite SQL.</summary>
		public static string Translate(List<Tok> input, Session s, out List<int> decimalCols)
		{
			var t = new List<Tok>(input);
			decimalCols = new List<int>();
			// DELETE t WHERE -> DELETE FROM t; INSERT t -> INSERT INTO t; TRUNCATE TABLE -> DELETE FROM
			if (t.Count > 1 && t[0].Is("DELETE") && !t[1].Is("FROM")) t.Insert(1, new Tok(TK.Word, "FROM"));
			if (t.Count > 1 && t[0].Is("INSERT") && !t[1].Is("INTO")) t.Insert(1, new Tok(TK.Word, "INTO"));
			if (t.Count > 2 && t[0].Is("TRUNCATE") && t[1].Is("TABLE")) { t[0] = new Tok(TK.Word, "DELETE", false); t[1] = new Tok(TK.Word, "FROM"); }

			StripQualifiers(t);

			for (int i = 0; i < t.Count; i++)
			{
				Tok k = t[i];
				// table hints
				if (k.K == TK.Op && k.T == "(" && i + 2 < t.Count && t[i + 1].K == TK.Word && Hints.Contains(t[i + 1].T))
				{
					int c = FindClose(t, i);
					bool withKw = i > 0 && t[i - 1].Is("WITH");
					int from = withKw ? i - 1 : i;
					t.RemoveRange(from, c - from + 1);
					i = from - 1;
					continue;
				}
				if (k.K == TK.Var && k.T.StartsWith("@@"))
				{
					string v = k.T.Substring(2);
					string rep;
					switch (v)
					{
						case "identity": rep = Lit(s.SessionIdentity); break;
						case "rowcount": rep = s.LastRowCount.ToString(); break;
						case "trancount": rep = s.TranCount.ToString(); break;
						// @@ERROR always gives 0 here, while SQL Server gives the error number
						// raised by the previous statement and 0 only when that statement
						// succeeded.
						case "error": rep = "0"; break;
						case "spid": rep = s.Spid.ToString(); break;
						case "version": rep = "'Microsoft SQL Server (stand-in over SQLite)'"; break;
						case "servername": rep = "'" + Environment.MachineName + "'"; break;
						// @@FETCH_STATUS always gives 0 here, while SQL Server gives -1 once a
						// FETCH moves past the last row of the cursor.
						case "fetch_status": rep = "0"; break;
						// SQL Server defines further @@ functions, such as @@NESTLEVEL,
						// @@DATEFIRST and @@LANGUAGE. Any @@ name outside this list raises error
						// 195 in this stub.
						default: throw new TsqlException(195, "'" + k.T + "' is not a recognized built-in function name.");
					}
					t[i] = new Tok(TK.Word, rep, k.Sp);
					continue;
				}
				if (k.K == TK.Word && (k.Is("CURRENT_TIMESTAMP")))
				{
					t[i] = new Tok(TK.Word, "tsql_getdate()", k.Sp);
					continue;
				}
				if (k.K == TK.Str && !(i > 0 && t[i - 1].Is("LIKE")))
				{
					string d = NormalizeDateLiteral(k.T);
					if (d != null) { t[i] = new Tok(TK.Str, d, k.Sp); continue; }
				}
				if (k.K == TK.Str && i > 0 && t[i - 1].Is("AS")) { t[i] = new Tok(TK.QId, k.T, k.Sp); continue; }
				if (k.K == TK.Word && i + 1 < t.Count && t[i + 1].K == TK.Op && t[i + 1].T == "(" && !(i > 0 && t[i - 1].K == TK.Op && t[i - 1].T == "."))
				{
					RewriteFunction(t, i, s);
					continue;
				}
			}
			RewriteTop(t);
			RewriteConcat(t);
			if (t.Count > 0 && t[0].Is("SELECT")) decimalCols = IdentityColumns(input);
			if (t.Count > 2 && t[0].Is("INSERT") && t[1].Is("INTO") && t.Count > 3) AddInsertColumns(t, s);
			NumericParameterComparisons(t, s);
			return Join(t);
		}

		/// <summary>Select-list items that are just SCOPE_IDENTITY()/@@IDENTITY come back as numeric, as in SQL Server
		/// (their ordinals); an expression without an alias has no column name (its ordinal as -(i+1)).</summary>
		static List<int> IdentityColumns(List<Tok> t)
		{
			var res = new List<int>();
			var unnamed = new List<int>();
			bool star = false;
			int depth = 0, item = 0, start = 1;
			if (start < t.Count && (t[start].Is("DISTINCT") || t[start].Is("ALL"))) start++;
			if (start + 1 < t.Count && t[start].Is("TOP")) start = t[start + 1].T == "(" ? FindClose(t, start + 1) + 1 : start + 2;
			for (int i = start; i <= t.Count; i++)
			{
				bool end = i == t.Count || (depth == 0 && (t[i].Is("FROM") || t[i].Is("UNION") || t[i].Is("WHERE") || t[i].Is("ORDER") || t[i].Is("GROUP") || t[i].Is("INTO") || (t[i].K == TK.Op && t[i].T == ",")));
				if (i < t.Count && t[i].K == TK.Op && t[i].T == "(") depth++;
				if (i < t.Count && t[i].K == TK.Op && t[i].T == ")") depth--;
				if (end)
				{
					if (i > start)
					{
						if (t[start].Is("SCOPE_IDENTITY") || (t[start].K == TK.Var && t[start].T == "@@identity")) res.Add(item);
						Tok last = t[i - 1];
						if (last.T == "*") star = true;
						bool plainName = true;
						for (int k = start; k < i; k++) if (!(((k - start) % 2 == 0) ? t[k].IsName : t[k].T == ".")) plainName = false;
						bool alias = i - start >= 2 && (last.IsName || last.K == TK.Str) && (t[i - 2].Is("AS") || t[i - 2].IsName || t[i - 2].T == ")" || t[i - 2].K == TK.Num || t[i - 2].K == TK.Str || t[i - 2].K == TK.Var);
						if (i - start >= 2 && last.IsName && t[i - 2].T == ".") alias = false;
						if (!plainName && !alias) unnamed.Add(-(item + 1));
					}
					item++; start = i + 1;
					if (i < t.Count && !(t[i].K == TK.Op && t[i].T == ",")) break;
				}
			}
			if (!star) res.AddRange(unnamed);
			return res;
		}

		static string Lit(object v) { return v is long l ? l.ToString(CultureInfo.InvariantCulture) : "NULL"; }

		static void StripQualifiers(List<Tok> t)
		{
			for (int i = 0; i + 2 < t.Count; i++)
			{
				// a . b . c  /  a . . c  -> c (database and schema are implied)
				if (t[i].IsName && t[i + 1].T == "." && t[i + 1].K == TK.Op)
				{
					if (t[i + 2].K == TK.Op && t[i + 2].T == "." && i + 3 < t.Count && t[i + 3].IsName)
					{
						bool sp = t[i].Sp;
						t.RemoveRange(i, 3); t[i].Sp = sp; i--; continue;
					}
					// In this stub a three-part name drops its database only when the middle part
					// is dbo or sys. Schema dbo and schema sys both collapse to the bare name, so
					// dbo.T and sys.T resolve alike, unlike SQL Server, where schemas keep objects
					// apart.
					if (t[i + 2].IsName && i + 4 < t.Count && t[i + 3].K == TK.Op && t[i + 3].T == "." && t[i + 4].IsName &&
						(t[i + 2].T.Equals("dbo", StringComparison.OrdinalIgnoreCase) || t[i + 2].T.Equals("sys", StringComparison.OrdinalIgnoreCase)))
					{
						bool sp = t[i].Sp;
						t.RemoveRange(i, 4); t[i].Sp = sp; i--; continue;
					}
					if (t[i + 2].IsName && (t[i].T.Equals("dbo", StringComparison.OrdinalIgnoreCase) || t[i].T.Equals("sys", StringComparison.OrdinalIgnoreCase)))
					{
						bool sp = t[i].Sp;
						t.RemoveRange(i, 2); t[i].Sp = sp; i--; continue;
					}
				}
			}
		}

		static void RewriteFunction(List<Tok> t, int i, Session s)
		{
			string name = t[i].T.ToLowerInvariant();
			int open = i + 1;
			int close = FindClose(t, open);
			bool sp = t[i].Sp;
			switch (name)
			{
				// SQLite's ifnull does not take on the first argument's type. SQL Server's ISNULL
				// returns the type of its first argument, which can truncate the replacement, so
				// ISNULL on a varchar(2) column with 'abc' gives 'ab' there but 'abc' here.
				case "isnull": t[i] = new Tok(TK.Word, "ifnull", sp); break;
				case "len": t[i] = new Tok(TK.Word, "tsql_len", sp); break;
				case "datalength": t[i] = new Tok(TK.Word, "tsql_datalength", sp); break;
				case "charindex": t[i] = new Tok(TK.Word, "tsql_charindex", sp); break;
				case "substring": t[i] = new Tok(TK.Word, "substr", sp); break;
				case "left": t[i] = new Tok(TK.Word, "tsql_left", sp); break;
				case "right": t[i] = new Tok(TK.Word, "tsql_right", sp); break;
				case "ceiling": t[i] = new Tok(TK.Word, "tsql_ceiling", sp); break;
				case "floor": t[i] = new Tok(TK.Word, "tsql_floor", sp); break;
				case "power": t[i] = new Tok(TK.Word, "tsql_power", sp); break;
				case "str": t[i] = new Tok(TK.Word, "tsql_str", sp); break;
				case "space": t[i] = new Tok(TK.Word, "tsql_space", sp); break;
				case "replicate": t[i] = new Tok(TK.Word, "tsql_replicate", sp); break;
				// COUNT_BIG becomes count, which in SQLite already yields a 64-bit integer, so the
				// counts agree. The column type reported back is SQLite's rather than SQL Server's
				// bigint.
				case "count_big": t[i] = new Tok(TK.Word, "count", sp); break;
				case "newid": t[i] = new Tok(TK.Word, "tsql_newid", sp); break;
				case "db_name": t[i] = new Tok(TK.Word, "tsql_db_name", sp); break;
				case "db_id": t[i] = new Tok(TK.Word, "tsql_db_id", sp); break;
				case "object_id": t[i] = new Tok(TK.Word, "tsql_object_id", sp); break;
				case "objectproperty": t[i] = new Tok(TK.Word, "tsql_objectproperty", sp); break;
				case "getdate":
				case "getutcdate":
				case "sysdatetime":
					// SYSDATETIME maps to the same function as GETDATE, so here it gives the same
					// value and form. In SQL Server it returns datetime2 with finer precision than
					// GETDATE's datetime.
					t[i] = new Tok(TK.Word, name == "getutcdate" ? "tsql_getutcdate" : "tsql_getdate", sp); break;
				case "scope_identity":
					t[i] = new Tok(TK.Word, Lit(s.CurrentCtx != null ? s.CurrentCtx.ScopeIdentity : DBNull.Value), sp);
					t.RemoveRange(open, close - open + 1);
					break;
				case "user_name":
				case "suser_sname":
				case "suser_name":
				case "current_user":
					t[i] = new Tok(TK.Word, "tsql_user", sp); break;
				case "host_name": t[i] = new Tok(TK.Word, "tsql_host_name", sp); break;
				case "year":
				case "month":
				case "day":
					t[i] = new Tok(TK.Word, "tsql_datepart", sp);
					t.Insert(open + 1, new Tok(TK.Str, name, false));
					t.Insert(open + 2, new Tok(TK.Op, ",", false));
					break;
				case "datename":
				case "datepart":
				case "dateadd":
				case "datediff":
					t[i] = new Tok(TK.Word, "tsql_" + name, sp);
					if (t[open + 1].K == TK.Word || t[open + 1].K == TK.QId) t[open + 1] = new Tok(TK.Str, t[open + 1].T.ToLowerInvariant(), false);
					break;
				case "cast":
				{
					int depth = 0, asAt = -1;
					for (int j = open; j < close; j++)
					{
						if (t[j].T == "(" && t[j].K == TK.Op) depth++;
						else if (t[j].T == ")" && t[j].K == TK.Op) depth--;
						else if (depth == 1 && t[j].Is("AS")) asAt = j;
					}
					if (asAt < 0) break;
					string type = Raw(t.GetRange(asAt + 1, close - asAt - 1));
					t.RemoveRange(asAt, close - asAt);
					t.Insert(asAt, new Tok(TK.Op, ",", false));
					t.Insert(asAt + 1, new Tok(TK.Str, type));
					t[i] = new Tok(TK.Word, "tsql_cast", sp);
					WrapAffinity(t, i, type);
					break;
				}
				case "convert":
				{
					int depth = 0, comma = -1;
					for (int j = open; j < close; j++)
					{
						if (t[j].T == "(" && t[j].K == TK.Op) depth++;
						else if (t[j].T == ")" && t[j].K == TK.Op) depth--;
						else if (depth == 1 && t[j].K == TK.Op && t[j].T == ",") { comma = j; break; }
					}
					if (comma < 0) break;
					string type = Raw(t.GetRange(open + 1, comma - open - 1));
					t.RemoveRange(open + 1, comma - open - 1);
					t.Insert(open + 1, new Tok(TK.Str, type, false));
					t[i] = new Tok(TK.Word, "tsql_convert", sp);
					WrapAffinity(t, i, type);
					break;
				}
			}
		}

		/// <summary>CAST(tsql_cast(..) AS INTEGER|NUMERIC|REAL|TEXT): the result gets the type's affinity, so comparing it
		/// with a literal converts the literal as SQL Server's implicit conversion does.</summary>
		static void WrapAffinity(List<Tok> t, int i, string type)
		{
			string l = type.Trim().ToLowerInvariant();
			int p = l.IndexOf('(');
			if (p >= 0) l = l.Substring(0, p).Trim();
			string aff;
			switch (l)
			{
				case "int": case "integer": case "bigint": case "smallint": case "tinyint": case "bit": aff = "INTEGER"; break;
				case "decimal": case "numeric": case "money": case "smallmoney": aff = "NUMERIC"; break;
				case "float": case "real": aff = "REAL"; break;
				case "char": case "varchar": case "nchar": case "nvarchar": case "text": case "ntext": case "sysname":
				case "datetime": case "smalldatetime": case "date": case "datetime2": case "time": case "uniqueidentifier": aff = "TEXT"; break;
				default: return;
			}
			int close = FindClose(t, i + 1);
			t.Insert(close + 1, new Tok(TK.Op, ")", false));
			t.Insert(close + 1, new Tok(TK.Word, aff));
			t.Insert(close + 1, new Tok(TK.Word, "AS"));
			bool sp = t[i].Sp;
			t[i].Sp = false;
			t.Insert(i, new Tok(TK.Op, "(", false));
			t.Insert(i, new Tok(TK.Word, "CAST", sp));
		}

		/// <summary>SELECT [DISTINCT] TOP n / TOP (n) ... -> ... LIMIT n at the end of that select.</summary>
		static void RewriteTop(List<Tok> t)
		{
			for (int i = 0; i < t.Count; i++)
			{
				if (!t[i].Is("TOP") || i == 0) continue;
				if (!(t[i - 1].Is("SELECT") || t[i - 1].Is("DISTINCT") || t[i - 1].Is("ALL"))) continue;
				List<Tok> n;
				int end;
				if (t[i + 1].K == TK.Op && t[i + 1].T == "(")
				{
					int c = FindClose(t, i + 1);
					n = t.GetRange(i + 2, c - i - 2);
					end = c;
				}
				else { n = new List<Tok> { t[i + 1] }; end = i + 1; }
				// TOP n PERCENT loses PERCENT and becomes LIMIT n. TOP 10 PERCENT therefore
				// returns 10 rows here, while SQL Server returns a tenth of the rows.
				bool percent = end + 1 < t.Count && t[end + 1].Is("PERCENT");
				if (percent) end++;
				t.RemoveRange(i, end - i + 1);
				// find the end of this select's scope
				int depth = 0, j = i;
				for (; j < t.Count; j++)
				{
					if (t[j].K == TK.Op && t[j].T == "(") depth++;
					else if (t[j].K == TK.Op && t[j].T == ")") { if (depth == 0) break; depth--; }
					else if (depth == 0 && (t[j].Is("UNION") || t[j].Is("EXCEPT") || t[j].Is("INTERSECT"))) break;
				}
				var ins = new List<Tok> { new Tok(TK.Word, "LIMIT") };
				foreach (var x in n) ins.Add(new Tok(x.K, x.T));
				t.InsertRange(j, ins);
			}
		}

		static readonly HashSet<string> StringFuncs = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{ "upper", "lower", "ltrim", "rtrim", "substr", "replace", "tsql_left", "tsql_right", "tsql_datename", "tsql_str", "tsql_space", "tsql_replicate", "tsql_user", "tsql_db_name", "tsql_host_name", "trim" };

		/// <summary>'+' between strings is concatenation: a chain of '+' operands any of which is a string becomes '||'.</summary>
		static void RewriteConcat(List<Tok> t)
		{
			for (int i = 0; i < t.Count; i++)
			{
				if (i > 0 && ((t[i - 1].K == TK.Op && (t[i - 1].T == "+" || t[i - 1].T == "." || t[i - 1].T == "-")))) continue;
				if (!IsPrimaryStart(t[i])) continue;
				var plusAt = new List<int>();
				bool stringy = false, minus = false;
				int j = i;
				while (true)
				{
					int e = PrimaryEnd(t, j, out bool str);
					if (e < 0) break;
					stringy |= str;
					if (e + 1 < t.Count && t[e + 1].K == TK.Op && (t[e + 1].T == "+" || t[e + 1].T == "-") && e + 2 < t.Count && IsPrimaryStart(t[e + 2]))
					{
						if (t[e + 1].T == "-") minus = true; else plusAt.Add(e + 1);
						j = e + 2;
						continue;
					}
					// '*', '/' bind tighter: the chain is not a plain string chain
					if (e + 1 < t.Count && t[e + 1].K == TK.Op && (t[e + 1].T == "*" || t[e + 1].T == "/" || t[e + 1].T == "%")) minus = true;
					break;
				}
				if (stringy && !minus && plusAt.Count > 0)
					foreach (int p in plusAt) t[p] = new Tok(TK.Op, "||", t[p].Sp);
			}
		}

		static bool IsPrimaryStart(Tok k)
		{
			if (k.K == TK.Str || k.K == TK.Num || k.K == TK.Var || k.K == TK.QId) return true;
			if (k.K == TK.Word) return !Reserved.Contains(k.T) || k.Is("NULL") || k.Is("CASE");
			return k.K == TK.Op && k.T == "(";
		}

		/// <summary>End index of the primary starting at i (name chains, calls, parentheses, CASE..END); str tells if it is a string.</summary>
		static int PrimaryEnd(List<Tok> t, int i, out bool str)
		{
			str = false;
			if (i >= t.Count) return -1;
			Tok k = t[i];
			if (k.K == TK.Str) { str = true; return i; }
			if (k.K == TK.Num || k.K == TK.Var) return i;
			if (k.K == TK.Op && k.T == "(")
			{
				int c = FindClose(t, i);
				// a parenthesised string chain
				for (int x = i + 1; x < c; x++) if (t[x].K == TK.Op && t[x].T == "||") str = true;
				return c;
			}
			if (k.Is("CASE"))
			{
				int depth = 0;
				for (int x = i; x < t.Count; x++)
				{
					if (t[x].Is("CASE")) depth++;
					else if (t[x].Is("END")) { depth--; if (depth == 0) return x; }
					else if (t[x].K == TK.Str && (x > 0 && (t[x - 1].Is("THEN") || t[x - 1].Is("ELSE")))) str = true;
				}
				return -1;
			}
			if (k.K == TK.Word || k.K == TK.QId)
			{
				int e = i;
				while (e + 2 < t.Count && t[e + 1].K == TK.Op && t[e + 1].T == "." && t[e + 2].IsName) e += 2;
				if (k.K == TK.Word && e == i && e + 1 < t.Count && t[e + 1].K == TK.Op && t[e + 1].T == "(")
				{
					int c = FindClose(t, e + 1);
					string fn = k.T.ToLowerInvariant();
					if (StringFuncs.Contains(fn)) str = true;
					if (fn == "ifnull" || fn == "coalesce")
						for (int x = e + 2; x < c; x++) if (t[x].K == TK.Str || (t[x].K == TK.Op && t[x].T == "||")) str = true;
					if (fn == "tsql_cast" && c - 1 > e && t[c - 1].K == TK.Str && IsStringType(t[c - 1].T)) str = true;
					if (fn == "cast" && c - 1 > e && t[c - 1].Is("TEXT")) str = true;
					if (fn == "tsql_convert" && t[e + 2].K == TK.Str && IsStringType(t[e + 2].T)) str = true;
					return c;
				}
				return e;
			}
			return -1;
		}

		static bool IsStringType(string type)
		{
			string l = type.ToLowerInvariant();
			return l.Contains("char") || l.Contains("text");
		}

		static readonly HashSet<string> Comparisons = new HashSet<string> { "=", "<>", "!=", "<", ">", "<=", ">=" };

		/// <summary>A character column compared with a numeric variable is compared as a number, as SQL Server converts
		/// the column to the variable's type ("0042" matches 42); a datetime column compared with a variable holding an
		/// unseparated date ('yyyyMMdd') is compared with that date in the stored form, as SQL Server converts the text.</summary>
		static void NumericParameterComparisons(List<Tok> t, Session s)
		{
			var ctx = s.CurrentCtx;
			if (ctx == null) return;
			List<string> tables = null;
			// UPDATE ... SET a = @x, ...: assignments, not comparisons
			int setFrom = -1, setTo = -1;
			if (t.Count > 0 && t[0].Is("UPDATE"))
			{
				int depth = 0;
				for (int k = 1; k < t.Count; k++)
				{
					if (t[k].T == "(" && t[k].K == TK.Op) depth++;
					else if (t[k].T == ")" && t[k].K == TK.Op) depth--;
					else if (depth == 0 && setFrom < 0 && t[k].Is("SET")) setFrom = k;
					else if (depth == 0 && setFrom >= 0 && (t[k].Is("WHERE") || t[k].Is("FROM"))) { setTo = k; break; }
				}
				if (setFrom >= 0 && setTo < 0) setTo = t.Count;
			}
			for (int i = 0; i < t.Count; i++)
			{
				if (t[i].K != TK.Var || t[i].T.StartsWith("@@")) continue;
				if (i > setFrom && i < setTo) continue;
				if (!ctx.Vars.TryGetValue(t[i].T, out object v)) continue;
				bool tcDate = v is string sv && sv.Length == 8 && sv.All(char.IsDigit);
				if (!tcDate && !(v is long || v is double || v is int || v is decimal)) continue;
				int nameEnd, nameStart;
				if (i >= 2 && t[i - 1].K == TK.Op && Comparisons.Contains(t[i - 1].T) && t[i - 2].IsName)
				{
					nameEnd = i - 2; nameStart = nameEnd;
					while (nameStart >= 2 && t[nameStart - 1].T == "." && t[nameStart - 2].IsName) nameStart -= 2;
				}
				else if (i + 2 < t.Count && t[i + 1].K == TK.Op && Comparisons.Contains(t[i + 1].T) && t[i + 2].IsName)
				{
					nameStart = i + 2; nameEnd = nameStart;
					while (nameEnd + 2 < t.Count && t[nameEnd + 1].T == "." && t[nameEnd + 2].IsName) nameEnd += 2;
					if (nameEnd + 1 < t.Count && t[nameEnd + 1].T == "(") continue;
				}
				else continue;
				if (t[nameEnd].K == TK.Word && Reserved.Contains(t[nameEnd].T)) continue;
				if (tables == null) tables = s.StatementTables(t);
				string col = t[nameEnd].T;
				bool isText = false, isDate = false;
				foreach (var tb in tables)
				{
					var cols = s.TableColumns(tb);
					var c = cols?.FirstOrDefault(x => x.Name.Equals(col, StringComparison.OrdinalIgnoreCase));
					if (c != null) { string ty = c.Type.ToLowerInvariant(); isText = ty.Contains("char") || ty.Contains("text"); isDate = ty.Contains("date"); break; }
				}
				if (tcDate)
				{
					if (!isDate) continue;
					// @v -> tsql_cast(@v, 'datetime')
					t.InsertRange(i + 1, new[] { new Tok(TK.Op, ",", false), new Tok(TK.Str, "datetime"), new Tok(TK.Op, ")", false) });
					bool vsp = t[i].Sp;
					t[i].Sp = false;
					t.InsertRange(i, new[] { new Tok(TK.Word, "tsql_cast", vsp), new Tok(TK.Op, "(", false) });
					if (setTo > i) { setTo += 5; if (setFrom > i) setFrom += 5; }
					i += 5;
					continue;
				}
				if (!isText) continue;
				t.Insert(nameEnd + 1, new Tok(TK.Op, ")", false));
				t.Insert(nameEnd + 1, new Tok(TK.Word, "NUMERIC"));
				t.Insert(nameEnd + 1, new Tok(TK.Word, "AS"));
				bool sp = t[nameStart].Sp;
				t[nameStart].Sp = false;
				t.Insert(nameStart, new Tok(TK.Op, "(", false));
				t.Insert(nameStart, new Tok(TK.Word, "CAST", sp));
				if (nameStart < i) i += 5;
				if (setTo > nameStart) { setTo += 5; if (setFrom > nameStart) setFrom += 5; }
			}
		}

		/// <summary>INSERT INTO t SELECT/VALUES without a column list skips identity and rowversion columns, as SQL Server does.</summary>
		static void AddInsertColumns(List<Tok> t, Session s)
		{
			int nameAt = 2;
			if (!t[nameAt].IsName) return;
			int after = nameAt + 1;
			if (after >= t.Count || !(t[after].Is("SELECT") || t[after].Is("VALUES") || t[after].Is("EXEC"))) return;
			var cols = s.TableColumns(t[nameAt].T);
			if (cols == null) return;
			if (!cols.Any(c => c.Identity || c.RowVersion)) return;
			var ins = new List<Tok> { new Tok(TK.Op, "(") };
			bool first = true;
			foreach (var c in cols)
			{
				if (c.Identity || c.RowVersion) continue;
				if (!first) ins.Add(new Tok(TK.Op, ",", false));
				ins.Add(new Tok(TK.QId, c.Name, !first));
				first = false;
			}
			ins.Add(new Tok(TK.Op, ")", false));
			t.InsertRange(after, ins);
		}
	}

	class TableColumn
	{
		public string Name;
		public string Type;
		public bool Identity;
		public bool RowVersion;
	}
}
