// Stand-in for Microsoft SQL Server: the TDS (Tabular Data Stream) wire format, packets and tokens,
// as spoken by Mono's System.Data.SqlClient (TDS 7.4, no encryption).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace PelSqlServer
{
	static class TdsConst
	{
		public const byte PktSqlBatch = 0x01, PktRpc = 0x03, PktReply = 0x04, PktAttention = 0x06,
			PktTransMgr = 0x0E, PktLogin7 = 0x10, PktPrelogin = 0x12;
		public const byte TokColMetadata = 0x81, TokRow = 0xD1, TokDone = 0xFD, TokDoneProc = 0xFE, TokDoneInProc = 0xFF,
			TokError = 0xAA, TokInfo = 0xAB, TokLoginAck = 0xAD, TokEnvChange = 0xE3, TokReturnStatus = 0x79;
		public const ushort DoneFinal = 0, DoneMore = 1, DoneError = 2, DoneCount = 0x10, DoneAttn = 0x20;
		public const byte TIntN = 0x26, TBitN = 0x68, TFltN = 0x6D, TMoneyN = 0x6E, TDateTimN = 0x6F, TDecimalN = 0x6A,
			TNumericN = 0x6C, TGuid = 0x24, TNVarChar = 0xE7, TVarChar = 0xA7, TNChar = 0xEF, TChar = 0xAF,
			TVarBinary = 0xA5, TBinary = 0xAD, TText = 0x23, TNText = 0x63, TImage = 0x22,
			TInt1 = 0x30, TBit = 0x32, TInt2 = 0x34, TInt4 = 0x38, TDateTim4 = 0x3A, TFlt4 = 0x3B, TMoney = 0x3C,
			TDateTime = 0x3D, TFlt8 = 0x3E, TMoney4 = 0x7A, TInt8 = 0x7F, TDateN = 0x28, TTimeN = 0x29,
			TDateTime2N = 0x2A, TDateTimeOffsetN = 0x2B, TNull = 0x1F;
		// SQL_Latin1_General_CP1_CI_AS
		public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
	}

	/// <summary>Reads whole TDS messages (one or more packets) and writes replies split into packets.</summary>
	class TdsStream
	{
		readonly NetworkStream m_stream;
		public int PacketSize = 4096;
		public ushort Spid;

		public TdsStream(NetworkStream s) { m_stream = s; }

		void ReadExact(byte[] buf, int off, int len)
		{
			while (len > 0)
			{
				int n = m_stream.Read(buf, off, len);
				if (n <= 0) throw new EndOfStreamException();
				off += n; len -= n;
			}
		}

		/// <summary>Returns null at end of stream. type and status of the first packet.</summary>
		public byte[] ReadMessage(out byte type, out byte status)
		{
			var ms = new MemoryStream();
			byte[] hdr = new byte[8];
			type = 0; status = 0;
			bool first = true;
			while (true)
			{
				try { ReadExact(hdr, 0, 8); }
				catch (Exception) { if (first) return null; throw; }
				int len = (hdr[2] << 8) | hdr[3];
				if (first) { type = hdr[0]; status = hdr[1]; first = false; }
				byte[] body = new byte[len - 8];
				ReadExact(body, 0, body.Length);
				ms.Write(body, 0, body.Length);
				if ((hdr[1] & 0x01) != 0) break;
			}
			return ms.ToArray();
		}

		public void WriteMessage(byte type, byte[] data)
		{
			int max = PacketSize - 8;
			int off = 0;
			byte id = 1;
			do
			{
				int n = Math.Min(max, data.Length - off);
				bool last = off + n >= data.Length;
				byte[] pkt = new byte[n + 8];
				pkt[0] = type; pkt[1] = (byte)(last ? 1 : 0);
				pkt[2] = (byte)((n + 8) >> 8); pkt[3] = (byte)((n + 8) & 0xFF);
				pkt[4] = (byte)(Spid >> 8); pkt[5] = (byte)(Spid & 0xFF);
				pkt[6] = id++; pkt[7] = 0;
				Buffer.BlockCopy(data, off, pkt, 8, n);
				m_stream.Write(pkt, 0, pkt.Length);
				off += n;
			} while (off < data.Length);
			m_stream.Flush();
		}
	}

	/// <summary>Little-endian reader over a request payload.</summary>
	class TdsReader
	{
		public readonly byte[] Buf;
		public int Pos;
		public TdsReader(byte[] b, int pos = 0) { Buf = b; Pos = pos; }
		public bool Eof { get { return Pos >= Buf.Length; } }
		public byte U8() { return Buf[Pos++]; }
		public ushort U16() { ushort v = BitConverter.ToUInt16(Buf, Pos); Pos += 2; return v; }
		public int I32() { int v = BitConverter.ToInt32(Buf, Pos); Pos += 4; return v; }
		public uint U32() { uint v = BitConverter.ToUInt32(Buf, Pos); Pos += 4; return v; }
		public long I64() { long v = BitConverter.ToInt64(Buf, Pos); Pos += 8; return v; }
		public ulong U64() { ulong v = BitConverter.ToUInt64(Buf, Pos); Pos += 8; return v; }
		public byte[] Bytes(int n) { byte[] b = new byte[n]; Buffer.BlockCopy(Buf, Pos, b, 0, n); Pos += n; return b; }
		public string UStr(int chars) { string s = Encoding.Unicode.GetString(Buf, Pos, chars * 2); Pos += chars * 2; return s; }
		public string BVarChar() { return UStr(U8()); }
		public string USVarChar() { return UStr(U16()); }

		/// <summary>Skips ALL_HEADERS; returns the transaction descriptor if one is there.</summary>
		public long SkipAllHeaders()
		{
			long desc = 0;
			if (Buf.Length - Pos < 4) return 0;
			int total = BitConverter.ToInt32(Buf, Pos);
			if (total < 4 || total > Buf.Length - Pos) return 0;
			int end = Pos + total;
			int p = Pos + 4;
			while (p + 6 <= end)
			{
				int hl = BitConverter.ToInt32(Buf, p);
				ushort ht = BitConverter.ToUInt16(Buf, p + 4);
				if (ht == 2 && hl >= 14) desc = BitConverter.ToInt64(Buf, p + 6);
				if (hl <= 0) break;
				p += hl;
			}
			Pos = end;
			return desc;
		}

		static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

		/// <summary>Reads a TYPE_INFO then the value (RPC parameters).</summary>
		public object TypedValue(out string typeName)
		{
			byte t = U8();
			switch (t)
			{
				case TdsConst.TIntN:
				{
					U8(); int len = U8();
					typeName = "int";
					switch (len)
					{
						case 0: return DBNull.Value;
						case 1: return (long)U8();
						case 2: return (long)(short)U16();
						case 4: return (long)I32();
						default: typeName = "bigint"; return I64();
					}
				}
				case TdsConst.TInt1: typeName = "int"; return (long)U8();
				case TdsConst.TInt2: typeName = "int"; return (long)(short)U16();
				case TdsConst.TInt4: typeName = "int"; return (long)I32();
				case TdsConst.TInt8: typeName = "bigint"; return I64();
				case TdsConst.TBit: typeName = "bit"; return (long)U8();
				case TdsConst.TBitN:
				{
					U8(); int len = U8(); typeName = "bit";
					return len == 0 ? (object)DBNull.Value : (long)U8();
				}
				case TdsConst.TFlt4: typeName = "float"; return (double)BitConverter.ToSingle(Bytes(4), 0);
				case TdsConst.TFlt8: typeName = "float"; return BitConverter.ToDouble(Bytes(8), 0);
				case TdsConst.TFltN:
				{
					U8(); int len = U8(); typeName = "float";
					if (len == 0) return DBNull.Value;
					return len == 4 ? (double)BitConverter.ToSingle(Bytes(4), 0) : BitConverter.ToDouble(Bytes(8), 0);
				}
				case TdsConst.TMoney: typeName = "money"; return ReadMoney8();
				case TdsConst.TMoney4: typeName = "money"; return (decimal)I32() / 10000m;
				case TdsConst.TMoneyN:
				{
					U8(); int len = U8(); typeName = "money";
					if (len == 0) return DBNull.Value;
					return len == 4 ? (decimal)I32() / 10000m : ReadMoney8();
				}
				case TdsConst.TDecimalN:
				case TdsConst.TNumericN:
				{
					U8(); byte prec = U8(); byte scale = U8(); int len = U8();
					typeName = "decimal(" + prec + "," + scale + ")";
					if (len == 0) return DBNull.Value;
					byte sign = U8();
					byte[] mag = Bytes(len - 1);
					byte[] m2 = new byte[mag.Length + 1];
					Buffer.BlockCopy(mag, 0, m2, 0, mag.Length);
					var bi = new BigInteger(m2);
					decimal d = (decimal)bi;
					for (int i = 0; i < scale; i++) d /= 10m;
					return sign == 0 ? -d : d;
				}
				case TdsConst.TDateTime: typeName = "datetime"; return ReadDateTime8();
				case TdsConst.TDateTim4: typeName = "datetime"; { ushort days = U16(); ushort mins = U16(); return Base1900.AddDays(days).AddMinutes(mins); }
				case TdsConst.TDateTimN:
				{
					U8(); int len = U8(); typeName = "datetime";
					if (len == 0) return DBNull.Value;
					if (len == 4) { ushort days = U16(); ushort mins = U16(); return Base1900.AddDays(days).AddMinutes(mins); }
					return ReadDateTime8();
				}
				case TdsConst.TDateN:
				{
					typeName = "datetime";
					int len = U8(); if (len == 0) return DBNull.Value;
					int days = Buf[Pos] | (Buf[Pos + 1] << 8) | (Buf[Pos + 2] << 16); Pos += 3;
					return new DateTime(1, 1, 1).AddDays(days);
				}
				case TdsConst.TTimeN:
				case TdsConst.TDateTime2N:
				case TdsConst.TDateTimeOffsetN:
				{
					byte scale = U8(); int len = U8(); typeName = "datetime";
					if (len == 0) return DBNull.Value;
					int tlen = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
					ulong ticks = 0;
					for (int i = 0; i < tlen; i++) ticks |= (ulong)Buf[Pos + i] << (8 * i);
					Pos += tlen;
					for (int i = scale; i < 7; i++) ticks *= 10;
					if (t == TdsConst.TTimeN) return new DateTime(1900, 1, 1).AddTicks((long)ticks);
					int days = Buf[Pos] | (Buf[Pos + 1] << 8) | (Buf[Pos + 2] << 16); Pos += 3;
					DateTime dt = new DateTime(1, 1, 1).AddDays(days).AddTicks((long)ticks);
					// The offset is added to the stored UTC time and then dropped, giving a
					// DateTime with no offset, while SQL Server keeps a datetimeoffset value
					// together with its offset.
					if (t == TdsConst.TDateTimeOffsetN) { short off = (short)U16(); dt = dt.AddMinutes(off); }
					return dt;
				}
				case TdsConst.TGuid:
				{
					U8(); int len = U8(); typeName = "uniqueidentifier";
					if (len == 0) return DBNull.Value;
					return new Guid(Bytes(16)).ToString().ToUpperInvariant();
				}
				case TdsConst.TNVarChar:
				case TdsConst.TNChar:
				case TdsConst.TVarChar:
				case TdsConst.TChar:
				{
					ushort max = U16(); Bytes(5);
					bool uni = t == TdsConst.TNVarChar || t == TdsConst.TNChar;
					typeName = "nvarchar";
					byte[] raw = max == 0xFFFF ? ReadPlp() : ReadShortLen();
					if (raw == null) return DBNull.Value;
					// Non-Unicode text is decoded as Latin-1 whatever collation the parameter
					// carries, whereas SQL Server uses the code page of that collation.
					return uni ? Encoding.Unicode.GetString(raw) : Encoding.Latin1.GetString(raw);
				}
				case TdsConst.TVarBinary:
				case TdsConst.TBinary:
				{
					ushort max = U16(); typeName = "varbinary";
					byte[] raw = max == 0xFFFF ? ReadPlp() : ReadShortLen();
					return raw == null ? (object)DBNull.Value : raw;
				}
				case TdsConst.TText:
				case TdsConst.TNText:
				case TdsConst.TImage:
				{
					I32();
					if (t != TdsConst.TImage) Bytes(5);
					int len = I32();
					typeName = t == TdsConst.TImage ? "varbinary" : "nvarchar";
					if (len < 0) return DBNull.Value;
					byte[] raw = Bytes(len);
					if (t == TdsConst.TImage) return raw;
					return t == TdsConst.TNText ? Encoding.Unicode.GetString(raw) : Encoding.Latin1.GetString(raw);
				}
				case TdsConst.TNull: typeName = "int"; return DBNull.Value;
			}
			// Parameter types not handled above, such as xml, sql_variant or table-valued
			// parameters, end here with error 8016, although SQL Server accepts them.
			throw new TsqlException(8016, "The incoming tabular data stream (TDS) remote procedure call (RPC) protocol stream is incorrect. Parameter type 0x" + t.ToString("X2") + " is not supported by this server.");
		}

		decimal ReadMoney8()
		{
			long hi = I32(); uint lo = U32();
			return (decimal)((hi << 32) | lo) / 10000m;
		}

		DateTime ReadDateTime8()
		{
			int days = I32(); uint ticks = U32();
			return Base1900.AddDays(days).AddMilliseconds(Math.Round(ticks * 10.0 / 3.0));
		}

		byte[] ReadShortLen()
		{
			ushort len = U16();
			if (len == 0xFFFF) return null;
			return Bytes(len);
		}

		byte[] ReadPlp()
		{
			ulong total = U64();
			if (total == 0xFFFFFFFFFFFFFFFF) return null;
			var ms = new MemoryStream();
			while (true)
			{
				int chunk = I32();
				if (chunk == 0) break;
				ms.Write(Buf, Pos, chunk); Pos += chunk;
			}
			return ms.ToArray();
		}
	}

	/// <summary>Builds a reply message out of tokens.</summary>
	class TdsWriter
	{
		public readonly MemoryStream Ms = new MemoryStream();
		public void U8(byte b) { Ms.WriteByte(b); }
		public void U16(int v) { U8((byte)v); U8((byte)(v >> 8)); }
		public void I32(int v) { Ms.Write(BitConverter.GetBytes(v), 0, 4); }
		public void U32(uint v) { Ms.Write(BitConverter.GetBytes(v), 0, 4); }
		public void I64(long v) { Ms.Write(BitConverter.GetBytes(v), 0, 8); }
		public void Bytes(byte[] b) { Ms.Write(b, 0, b.Length); }
		public void UStr(string s) { Bytes(Encoding.Unicode.GetBytes(s)); }
		public void BVarChar(string s) { s = s ?? ""; U8((byte)s.Length); UStr(s); }
		public void USVarChar(string s) { s = s ?? ""; U16(s.Length); UStr(s); }
		public byte[] ToArray() { return Ms.ToArray(); }
		public long Length { get { return Ms.Length; } }

		public void Done(byte token, ushort status, ushort curCmd, long count)
		{
			U8(token); U16(status); U16(curCmd); I64(count);
		}

		public void Message(bool error, int number, byte state, byte severity, string text, string server, string proc, int line)
		{
			var w = new TdsWriter();
			w.I32(number); w.U8(state); w.U8(severity); w.USVarChar(text); w.BVarChar(server); w.BVarChar(proc ?? ""); w.I32(line);
			byte[] b = w.ToArray();
			U8(error ? TdsConst.TokError : TdsConst.TokInfo); U16(b.Length); Bytes(b);
		}

		public void EnvChangeString(byte type, string newValue, string oldValue)
		{
			var w = new TdsWriter();
			w.U8(type); w.BVarChar(newValue); w.BVarChar(oldValue);
			byte[] b = w.ToArray();
			U8(TdsConst.TokEnvChange); U16(b.Length); Bytes(b);
		}

		public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue)
		{
			var w = new TdsWriter();
			w.U8(type);
			w.U8((byte)newValue.Length); w.Bytes(newValue);
			w.U8((byte)oldValue.Length); w.Bytes(oldValue);
			byte[] b = w.ToArray();
			U8(TdsConst.TokEnvChange); U16(b.Length); Bytes(b);
		}

		public void ResultSet(ResultSet rs)
		{
			U8(TdsConst.TokColMetadata);
			U16(rs.Columns.Count);
			foreach (var c in rs.Columns)
			{
				U32(0); U16(0x0001); // user type, flags: nullable
				switch (c.Kind)
				{
					case ColKind.Int: U8(TdsConst.TIntN); U8((byte)c.Size); break;
					case ColKind.Bit: U8(TdsConst.TBitN); U8(1); break;
					// Floats always go out as 8 bytes, and money and datetime below likewise, so
					// real, smallmoney and smalldatetime columns are never described as SQL Server
					// would describe them.
					case ColKind.Float: U8(TdsConst.TFltN); U8(8); break;
					case ColKind.Money: U8(TdsConst.TMoneyN); U8(8); break;
					case ColKind.DateTime: U8(TdsConst.TDateTimN); U8(8); break;
					// Decimals always report precision 38 and a 17-byte length, while SQL Server
					// sends each column's declared precision.
					case ColKind.Decimal: U8(TdsConst.TDecimalN); U8(17); U8(38); U8((byte)c.Scale); break;
					case ColKind.Guid: U8(TdsConst.TGuid); U8(16); break;
					// Strings are always sent as nvarchar with the one fixed collation, whereas
					// SQL Server describes varchar, char and nchar columns with their own type and
					// collation.
					case ColKind.String: U8(TdsConst.TNVarChar); U16(c.Max ? 0xFFFF : 8000); Bytes(TdsConst.Collation); break;
					case ColKind.Binary: U8(TdsConst.TVarBinary); U16(c.Max ? 0xFFFF : 8000); break;
				}
				BVarChar(c.Name);
			}
			foreach (var row in rs.Rows)
			{
				U8(TdsConst.TokRow);
				for (int i = 0; i < rs.Columns.Count; i++) Value(rs.Columns[i], row[i]);
			}
		}

		static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

		void Value(Column c, object v)
		{
			bool isNull = v == null || v is DBNull;
			switch (c.Kind)
			{
				case ColKind.Int:
					if (isNull) { U8(0); break; }
					long l = Convert.ToInt64(v);
					U8((byte)c.Size);
					if (c.Size == 1) U8((byte)l);
					else if (c.Size == 2) U16((int)l);
					else if (c.Size == 4) I32((int)l);
					else I64(l);
					break;
				case ColKind.Bit:
					if (isNull) { U8(0); break; }
					U8(1); U8((byte)(Convert.ToInt64(v) != 0 ? 1 : 0));
					break;
				case ColKind.Float:
					if (isNull) { U8(0); break; }
					U8(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(v)));
					break;
				case ColKind.Money:
				{
					if (isNull) { U8(0); break; }
					long m = (long)Math.Round(Convert.ToDecimal(v) * 10000m);
					U8(8); I32((int)(m >> 32)); U32((uint)(m & 0xFFFFFFFF));
					break;
				}
				case ColKind.DateTime:
				{
					if (isNull) { U8(0); break; }
					DateTime d = (DateTime)v;
					if (d < Base1900) { } // still encoded: negative days are valid
					int days = (int)Math.Floor((d - Base1900).TotalDays);
					double ms = (d - Base1900.AddDays(days)).TotalMilliseconds;
					uint ticks = (uint)Math.Round(ms * 3.0 / 10.0);
					if (ticks >= 25920000) { days++; ticks = 0; }
					U8(8); I32(days); U32(ticks);
					break;
				}
				case ColKind.Decimal:
				{
					if (isNull) { U8(0); break; }
					decimal d = Math.Round((decimal)v, c.Scale, MidpointRounding.AwayFromZero);
					U8(17); U8((byte)(d < 0 ? 0 : 1));
					BigInteger bi = new BigInteger(Math.Abs(d));
					decimal frac = Math.Abs(d) - Math.Truncate(Math.Abs(d));
					for (int i = 0; i < c.Scale; i++) { frac *= 10; bi = bi * 10 + (int)Math.Truncate(frac); frac -= Math.Truncate(frac); }
					byte[] mag = bi.ToByteArray();
					byte[] outb = new byte[16];
					Buffer.BlockCopy(mag, 0, outb, 0, Math.Min(16, mag.Length));
					Bytes(outb);
					break;
				}
				case ColKind.Guid:
					if (isNull) { U8(0); break; }
					U8(16); Bytes(((Guid)v).ToByteArray());
					break;
				case ColKind.String:
				case ColKind.Binary:
				{
					byte[] b = isNull ? null : (c.Kind == ColKind.String ? Encoding.Unicode.GetBytes((string)v) : (byte[])v);
					if (!c.Max)
					{
						if (b == null) U16(0xFFFF);
						else { U16(b.Length); Bytes(b); }
					}
					else
					{
						if (b == null) { I64(-1); break; }
						I64(b.Length);
						if (b.Length > 0) { I32(b.Length); Bytes(b); }
						I32(0);
					}
					break;
				}
			}
		}
	}

	enum ColKind { Int, Bit, Float, Money, DateTime, Decimal, Guid, String, Binary }

	class Column
	{
		public string Name;
		public ColKind Kind;
		public int Size = 4;
		public int Scale;
		public bool Max;
	}

	class ResultSet
	{
		public List<Column> Columns = new List<Column>();
		public List<object[]> Rows = new List<object[]>();
	}

	class TsqlException : Exception
	{
		public int Number;
		public byte Severity;
		public TsqlException(int number, string message, byte severity = 16) : base(message) { Number = number; Severity = severity; }
	}
}
