// Stand-in for Microsoft SQL Server: the T-SQL built-in functions (CAST/CONVERT, DATENAME, DATEADD, ...) as SQLite functions,
// and the value conversions between T-SQL types and SQLite storage (dates are stored as 'yyyy-MM-dd HH:mm:ss.fff').
using System;
using System.Globalization;
using System.Text;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace PelSqlServer
{
	static class Funcs
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
		static long s_rowVersion = DateTime.UtcNow.Ticks;

		public static string Fmt(DateTime d) { return d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv); }

		static readonly string[] DateFormats =
		{
			"yyyy-MM-dd HH:mm:ss.fff", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd H:m:s.fff", "yyyy-MM-dd H:m:s", "yyyy-MM-dd H:m", "yyyy-MM-dd",
			"yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyyMMdd H:m:s", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.fff", "MM/dd/yyyy", "M/d/yyyy",
			"M/d/yyyy H:m:s", "M/d/yyyy h:m:s tt", "MM/dd/yyyy HH:mm:ss", "HH:mm:ss", "H:m:s", "H:m", "yyyy-MM-dd HH:mm:ss.fffffff"
		};

		public static bool TryDate(object v, out DateTime d)
		{
			d = default(DateTime);
			if (v == null || v is DBNull) return false;
			if (v is DateTime dt) { d = dt; return true; }
			if (v is long l) { d = new DateTime(1900, 1, 1).AddDays(l); return true; }
			if (v is double db) { d = new DateTime(1900, 1, 1).AddDays(db); return true; }
			string s = v.ToString().Trim();
			if (DateTime.TryParseExact(s, DateFormats, Inv, DateTimeStyles.None, out d))
			{
				if (s.Length <= 8 && s.Contains(":")) d = new DateTime(1900, 1, 1) + d.TimeOfDay;
				return true;
			}
			return DateTime.TryParse(s, Inv, DateTimeStyles.None, out d);
		}

		public static DateTime ToDate(object v)
		{
			if (TryDate(v, out DateTime d)) return d;
			throw new TsqlException(241, "Conversion failed when converting date and/or time from character string.");
		}

		static object Fail(int number, string msg) { throw new SqliteException("TSQL" + number + ":" + msg, 1); }

		public static object ToInt(object v, string type)
		{
			if (v == null || v is DBNull) return DBNull.Value;
			if (v is long) return v;
			if (v is double d) return (long)Math.Truncate(d);
			if (v is byte[] b) { long r = 0; foreach (byte x in b) r = (r << 8) | x; return r; }
			string s = v.ToString().Trim();
			if (s.Length == 0) return 0L;
			if (long.TryParse(s, NumberStyles.Integer, Inv, out long l)) return l;
			// For the other integer type names a decimal string such as '1.5' is truncated to 1
			// here, while SQL Server refuses to convert a decimal string to any integer type.
			if (double.TryParse(s, NumberStyles.Float, Inv, out double dd) && type != "int") return (long)Math.Truncate(dd);
			return Fail(245, "Conversion failed when converting the varchar value '" + s + "' to data type " + type + ".");
		}

		public static object ToNum(object v, string type)
		{
			if (v == null || v is DBNull) return DBNull.Value;
			if (v is long || v is double) return v;
			string s = v.ToString().Trim();
			if (double.TryParse(s, NumberStyles.Float, Inv, out double d)) return d;
			return Fail(8114, "Error converting data type varchar to " + type + ".");
		}

		public static string ToStr(object v)
		{
			if (v == null || v is DBNull) return null;
			if (v is double d) return d.ToString("0.############", Inv);
			if (v is byte[] b) return Encoding.Latin1.GetString(b);
			return Convert.ToString(v, Inv);
		}

		static string BaseType(string type, out int len)
		{
			len = -1;
			string t = type.Trim().ToLowerInvariant();
			int p = t.IndexOf('(');
			if (p >= 0)
			{
				string inner = t.Substring(p + 1).TrimEnd(')', ' ');
				int comma = inner.IndexOf(',');
				if (comma >= 0) inner = inner.Substring(0, comma);
				int.TryParse(inner.Trim(), out len);
				t = t.Substring(0, p).Trim();
			}
			return t;
		}

		public static object Cast(object v, string type, long style = -1)
		{
			string t = BaseType(type, out int len);
			int scale = 0;
			int p = type.IndexOf(',');
			if (p >= 0) int.TryParse(type.Substring(p + 1).TrimEnd(')', ' '), out scale);
			switch (t)
			{
				case "int":
				case "integer":
				case "bigint":
				case "smallint":
				case "tinyint":
					return ToInt(v, t);
				case "bit":
				{
					object r = ToInt(v is string s && (s.Equals("true", StringComparison.OrdinalIgnoreCase) || s.Equals("false", StringComparison.OrdinalIgnoreCase)) ? (s.Length == 4 ? 1L : 0L) : v, t);
					return r is long l ? (l != 0 ? 1L : 0L) : r;
				}
				case "decimal":
				case "numeric":
				case "money":
				case "smallmoney":
				{
					object r = ToNum(v, t);
					if (r is double d) { d = Math.Round(d, t.Contains("money") ? 4 : scale, MidpointRounding.AwayFromZero); return d == Math.Floor(d) && Math.Abs(d) < 9e15 ? (object)(long)d : d; }
					if (r is long && false) return r;
					return r;
				}
				case "float":
				case "real":
				{
					object r = ToNum(v, t);
					return r is long l ? (double)l : r;
				}
				case "datetime":
				case "smalldatetime":
				case "datetime2":
				case "date":
				case "time":
				{
					if (v == null || v is DBNull) return DBNull.Value;
					if (!TryDate(v, out DateTime d)) return Fail(241, "Conversion failed when converting date and/or time from character string.");
					if (t == "date") d = d.Date;
					if (t == "time") d = new DateTime(1900, 1, 1) + d.TimeOfDay;
					if (t == "smalldatetime") d = new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, 0).AddMinutes(d.Second >= 30 ? 1 : 0);
					return Fmt(d);
				}
				case "char":
				case "varchar":
				case "nchar":
				case "nvarchar":
				case "text":
				case "ntext":
				case "sysname":
				{
					if (v == null || v is DBNull) return DBNull.Value;
					string s;
					if (style >= 0 && TryDateText(v, out DateTime d)) s = DateStyle(d, style);
					else s = ToStr(v);
					if (len < 0 && (t == "varchar" || t == "nvarchar" || t == "char" || t == "nchar")) len = 30;
					if (len > 0 && s.Length > len) s = s.Substring(0, len);
					if ((t == "char" || t == "nchar") && len > 0) s = s.PadRight(len);
					return s;
				}
				case "varbinary":
				case "binary":
				case "image":
					if (v == null || v is DBNull) return DBNull.Value;
					if (v is byte[]) return v;
					if (v is string str) return Encoding.Latin1.GetBytes(str);
					if (v is long lv) { var bytes = BitConverter.GetBytes((int)lv); Array.Reverse(bytes); return bytes; }
					return v;
				case "uniqueidentifier":
					// Any non-null value passes after being upper-cased, with no format check; SQL
					// Server rejects a string that is not a valid uniqueidentifier with a
					// conversion error.
					return v == null || v is DBNull ? DBNull.Value : (object)v.ToString().ToUpperInvariant();
			}
			return Fail(243, "Type " + type + " is not a defined system type.");
		}

		static bool TryDateText(object v, out DateTime d)
		{
			d = default(DateTime);
			if (!(v is string s)) return false;
			if (Translator.NormalizeDateLiteral(s) == null) return false;
			return TryDate(v, out d);
		}

		static string DateStyle(DateTime d, long style)
		{
			switch (style)
			{
				case 1: return d.ToString("MM/dd/yy", Inv);
				case 101: return d.ToString("MM/dd/yyyy", Inv);
				case 3: return d.ToString("dd/MM/yy", Inv);
				case 103: return d.ToString("dd/MM/yyyy", Inv);
				case 102: return d.ToString("yyyy.MM.dd", Inv);
				case 104: return d.ToString("dd.MM.yyyy", Inv);
				case 110: return d.ToString("MM-dd-yyyy", Inv);
				case 111: return d.ToString("yyyy/MM/dd", Inv);
				case 112: return d.ToString("yyyyMMdd", Inv);
				case 8:
				case 108: return d.ToString("HH:mm:ss", Inv);
				case 114: return d.ToString("HH:mm:ss:fff", Inv);
				case 20:
				case 120: return d.ToString("yyyy-MM-dd HH:mm:ss", Inv);
				case 21:
				case 121: return d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);
				case 126: return d.ToString("yyyy-MM-ddTHH:mm:ss.fff", Inv);
				// Any style not listed gets this format here, including defined styles such as 105
				// or 106. The day and hour are also not space-padded as in SQL Server's default
				// style (Jan  1 2020 12:00AM). SQL Server gives each of its styles its own format
				// and rejects style numbers it does not define.
				default: return d.ToString("MMM d yyyy h:mmtt", Inv);
			}
		}

		static string Part(string p)
		{
			switch (p.ToLowerInvariant())
			{
				case "yy": case "yyyy": case "year": return "year";
				case "qq": case "q": case "quarter": return "quarter";
				case "mm": case "m": case "month": return "month";
				case "dy": case "y": case "dayofyear": return "dayofyear";
				case "dd": case "d": case "day": return "day";
				case "wk": case "ww": case "week": return "week";
				case "dw": case "w": case "weekday": return "weekday";
				case "hh": case "hour": return "hour";
				case "mi": case "n": case "minute": return "minute";
				case "ss": case "s": case "second": return "second";
				case "ms": case "millisecond": return "millisecond";
			}
			return Fail(155, "'" + p + "' is not a recognized datepart option.") as string;
		}

		public static object DatePart(string part, object v)
		{
			if (v == null || v is DBNull) return DBNull.Value;
			DateTime d = ToDateF(v);
			switch (Part(part))
			{
				case "year": return (long)d.Year;
				case "quarter": return (long)((d.Month - 1) / 3 + 1);
				case "month": return (long)d.Month;
				case "dayofyear": return (long)d.DayOfYear;
				case "day": return (long)d.Day;
				// Weeks always start on Sunday here, and weekday counts Sunday as 1. In SQL Server
				// both follow SET DATEFIRST, which only defaults to Sunday under us_english.
				case "week": return (long)(CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(d, CalendarWeekRule.FirstDay, DayOfWeek.Sunday));
				case "weekday": return (long)((int)d.DayOfWeek + 1);
				case "hour": return (long)d.Hour;
				case "minute": return (long)d.Minute;
				case "second": return (long)d.Second;
				default: return (long)d.Millisecond;
			}
		}

		static DateTime ToDateF(object v)
		{
			if (TryDate(v, out DateTime d)) return d;
			Fail(241, "Conversion failed when converting date and/or time from character string.");
			return d;
		}

		public static object DateName(string part, object v)
		{
			if (v == null || v is DBNull) return DBNull.Value;
			DateTime d = ToDateF(v);
			switch (Part(part))
			{
				case "month": return d.ToString("MMMM", Inv);
				case "weekday": return d.DayOfWeek.ToString();
				default: return Convert.ToString(DatePart(part, v), Inv);
			}
		}

		public static object DateAdd(string part, object n, object v)
		{
			if (v == null || v is DBNull || n == null || n is DBNull) return DBNull.Value;
			DateTime d = ToDateF(v);
			double k = Convert.ToDouble(n is string ? ToNum(n, "int") : n, Inv);
			int ki = (int)Math.Truncate(k);
			switch (Part(part))
			{
				case "year": d = d.AddYears(ki); break;
				case "quarter": d = d.AddMonths(3 * ki); break;
				case "month": d = d.AddMonths(ki); break;
				case "dayofyear": case "day": case "weekday": d = d.AddDays(ki); break;
				case "week": d = d.AddDays(7 * ki); break;
				case "hour": d = d.AddHours(ki); break;
				case "minute": d = d.AddMinutes(ki); break;
				case "second": d = d.AddSeconds(ki); break;
				default: d = d.AddMilliseconds(ki); break;
			}
			return Fmt(d);
		}

		public static object DateDiff(string part, object a, object b)
		{
			if (a == null || a is DBNull || b == null || b is DBNull) return DBNull.Value;
			DateTime x = ToDateF(a), y = ToDateF(b);
			switch (Part(part))
			{
				case "year": return (long)(y.Year - x.Year);
				case "quarter": return (long)((y.Year * 4 + (y.Month - 1) / 3) - (x.Year * 4 + (x.Month - 1) / 3));
				case "month": return (long)((y.Year * 12 + y.Month) - (x.Year * 12 + x.Month));
				case "dayofyear": case "day": case "weekday": return (long)(y.Date - x.Date).TotalDays;
				case "week": return (long)Math.Floor(((y.Date.AddDays(-(int)y.DayOfWeek)) - (x.Date.AddDays(-(int)x.DayOfWeek))).TotalDays / 7);
				case "hour": return (long)((y.Date - x.Date).TotalHours + y.Hour - x.Hour);
				case "minute": return (long)(new DateTime(y.Year, y.Month, y.Day, y.Hour, y.Minute, 0) - new DateTime(x.Year, x.Month, x.Day, x.Hour, x.Minute, 0)).TotalMinutes;
				case "second": return (long)(new DateTime(y.Year, y.Month, y.Day, y.Hour, y.Minute, y.Second) - new DateTime(x.Year, x.Month, x.Day, x.Hour, x.Minute, x.Second)).TotalSeconds;
				default: return (long)(y - x).TotalMilliseconds;
			}
		}

		public static void Register(SqliteConnection c, Session s)
		{
			c.CreateFunction("tsql_cast", (object v, string type) => Cast(v, type), true);
			c.CreateFunction<object>("tsql_convert", (object[] a) => Cast(a[1], Convert.ToString(a[0]), a.Length > 2 && !(a[2] is DBNull) ? Convert.ToInt64(a[2]) : -1), true);
			c.CreateFunction("tsql_datepart", (string p, object v) => DatePart(p, v), true);
			c.CreateFunction("tsql_datename", (string p, object v) => DateName(p, v), true);
			c.CreateFunction("tsql_dateadd", (string p, object n, object v) => DateAdd(p, n, v), true);
			c.CreateFunction("tsql_datediff", (string p, object a, object b) => DateDiff(p, a, b), true);
			c.CreateFunction("tsql_getdate", () => Fmt(DateTime.Now), false);
			c.CreateFunction("tsql_getutcdate", () => Fmt(DateTime.UtcNow), false);
			c.CreateFunction("tsql_len", (object v) => v == null || v is DBNull ? (object)DBNull.Value : (long)ToStr(v).TrimEnd(' ').Length, true);
			// For a string this counts characters. SQL Server counts bytes, so an nvarchar value
			// gives twice its length there.
			c.CreateFunction("tsql_datalength", (object v) => v == null || v is DBNull ? (object)DBNull.Value : v is byte[] b ? b.Length : (long)ToStr(v).Length, true);
			c.CreateFunction<object>("tsql_charindex", (object[] a) =>
			{
				if (a[0] is DBNull || a[1] is DBNull) return DBNull.Value;
				int start = a.Length > 2 && !(a[2] is DBNull) ? Math.Max(1, Convert.ToInt32(a[2])) : 1;
				string hay = ToStr(a[1]);
				if (start > hay.Length) return 0L;
				return (long)(hay.IndexOf(ToStr(a[0]), start - 1, StringComparison.OrdinalIgnoreCase) + 1);
			}, true);
			c.CreateFunction("tsql_left", (object v, long n) => v == null || v is DBNull ? (object)DBNull.Value : ToStr(v).Substring(0, (int)Math.Min(n, ToStr(v).Length)), true);
			c.CreateFunction("tsql_right", (object v, long n) => { if (v == null || v is DBNull) return (object)DBNull.Value; string s = ToStr(v); return s.Substring(s.Length - (int)Math.Min(n, s.Length)); }, true);
			c.CreateFunction("tsql_ceiling", (object v) => v == null || v is DBNull ? (object)DBNull.Value : v is long ? v : (object)Math.Ceiling(Convert.ToDouble(v, Inv)), true);
			c.CreateFunction("tsql_floor", (object v) => v == null || v is DBNull ? (object)DBNull.Value : v is long ? v : (object)Math.Floor(Convert.ToDouble(v, Inv)), true);
			c.CreateFunction("tsql_power", (object v, object e) => v == null || v is DBNull ? (object)DBNull.Value : Math.Pow(Convert.ToDouble(v, Inv), Convert.ToDouble(e, Inv)), true);
			c.CreateFunction("tsql_space", (long n) => new string(' ', (int)n), true);
			c.CreateFunction("tsql_replicate", (object v, long n) => { var sb = new StringBuilder(); for (int i = 0; i < n; i++) sb.Append(ToStr(v)); return sb.ToString(); }, true);
			// The number is only padded on the left to the length. SQL Server's STR fills the
			// result with asterisks when the number does not fit, for example STR(123456, 3) gives
			// '***'.
			c.CreateFunction<object>("tsql_str", (object[] a) => a[0] is DBNull ? DBNull.Value : (object)Convert.ToDouble(a[0], Inv).ToString("F" + (a.Length > 2 ? Convert.ToInt32(a[2]) : 0), Inv).PadLeft(a.Length > 1 ? Convert.ToInt32(a[1]) : 10), true);
			c.CreateFunction("tsql_newid", () => Guid.NewGuid().ToString().ToUpperInvariant(), false);
			// One counter is shared by the whole process and starts at the current UTC ticks. SQL
			// Server keeps one rowversion counter per database.
			c.CreateFunction("tsql_rv", () => { long v = Interlocked.Increment(ref s_rowVersion); var b = BitConverter.GetBytes(v); Array.Reverse(b); return b; }, false);
			// Always returns dbo, whatever the login. SQL Server returns the database user name of
			// the current session.
			c.CreateFunction<object>("tsql_user", (object[] a) => "dbo", true);
			c.CreateFunction<object>("tsql_host_name", (object[] a) => s.HostName ?? "", false);
			c.CreateFunction<object>("tsql_db_name", (object[] a) => a.Length == 0 || a[0] is DBNull ? s.Database : (object)s.Server.DbName(Convert.ToInt32(a[0])) ?? DBNull.Value, false);
			c.CreateFunction<object>("tsql_db_id", (object[] a) => { string n = a.Length == 0 ? s.Database : ToStr(a[0]); return n != null && s.Server.DbExists(n) ? (object)(long)s.Server.DbId(n) : DBNull.Value; }, false);
			c.CreateFunction<object>("tsql_object_id", (object[] a) => s.ObjectId(ToStr(a[0])), false);
			c.CreateFunction<object>("tsql_objectproperty", (object[] a) => s.ObjectProperty(a[0], ToStr(a[1])), false);
		}
	}
}
