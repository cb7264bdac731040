using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Globalization;
using System.Text;
using Pelmevia.DataAccess;

namespace Pelmevia.Generated
{
	/// <summary>
	/// Behaviour shared by every generated table class: one object is one row of its table (or view).
	/// Column values live in a store keyed by column name; the properties of each class read and
	/// write it. Key fields (AddKeyField) make the WHERE clause of Retrieve, RetrieveArray, Update and
	/// Delete. Setting a column marks it dirty: Update writes only the dirty columns, Insert writes
	/// every column holding a value. The identity column is never written; Insert returns it.
	/// </summary>
	public abstract class WtTable
	{
		readonly string m_sTableName;
		string m_sIdentityColumn;
		Dictionary<string, object> m_Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		List<string> m_Dirty = new List<string>();
		List<string> m_Keys = new List<string>();
		bool m_bShouldThrowRetrieveError = true;

		protected WtTable(string sTableName, string sIdentityColumn)
		{
			m_sTableName = sTableName;
			m_sIdentityColumn = sIdentityColumn;
		}

		/// <summary>Database holding the table; empty means the connection manager's database.</summary>
		public string DatabaseName { get; set; }

		/// <summary>When false, Retrieve returns false on a database error instead of throwing.</summary>
		public bool ShouldThrowRetrieveError
		{
			get { return m_bShouldThrowRetrieveError; }
			set { m_bShouldThrowRetrieveError = value; }
		}

		/// <summary>The column the database fills in (never written by Insert or Update).</summary>
		public string IdentityColumn
		{
			get { return m_sIdentityColumn; }
			set { m_sIdentityColumn = value; }
		}

		public void SetIdentity(bool bIdentity)
		{
			if (!bIdentity)
			{
				m_sIdentityColumn = null;
			}
		}

		public void SetIdentityColumn(string sColumn)
		{
			m_sIdentityColumn = sColumn;
		}

		public void AddKeyField(string sColumn)
		{
			if (!m_Keys.Exists(k => string.Equals(k, sColumn, StringComparison.OrdinalIgnoreCase)))
			{
				m_Keys.Add(sColumn);
			}
		}

		public void ClearKeys()
		{
			m_Keys.Clear();
		}

		public void ClearDirty()
		{
			m_Dirty.Clear();
		}

		public void ClearDirty(string sColumn)
		{
			m_Dirty.RemoveAll(c => string.Equals(c, sColumn, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>Sets the column to NULL (Insert then leaves it to the database).</summary>
		public void NullColumn(string sColumn)
		{
			SetValue(sColumn, null);
		}

		public void SetFieldValue(string sColumn, object value)
		{
			SetValue(sColumn, value);
		}

		/// <summary>Loads the first row matching the key fields; false when there is none.</summary>
		public bool Retrieve()
		{
			return Retrieve(null, null);
		}

		public bool Retrieve(SqlConnection sqlConn, SqlTransaction sqlTran)
		{
			try
			{
				WtSqlResults results = Select(sqlConn, sqlTran);
				if (results.RowCount == 0)
				{
					return false;
				}
				Populate(results, 0);
				m_Dirty.Clear();
				return true;
			}
			catch (WtDbException)
			{
				if (m_bShouldThrowRetrieveError)
				{
					throw;
				}
				return false;
			}
		}

		/// <summary>
		/// Inserts the row and returns one cell, column "Identity": the new identity value (NULL for a
		/// table without one).
		/// </summary>
		public WtSqlResults Insert()
		{
			return Insert(null, null);
		}

		public WtSqlResults Insert(SqlConnection sqlConn, SqlTransaction sqlTran)
		{
			SqlCommand cmd = new SqlCommand();
			StringBuilder columns = new StringBuilder();
			StringBuilder values = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in m_Values)
			{
				if (pair.Value == null || IsIdentity(pair.Key))
				{
					continue;
				}
				string sParm = AddParameter(cmd, pair.Value);
				columns.Append(columns.Length == 0 ? "" : ", ").Append('[').Append(pair.Key).Append(']');
				values.Append(values.Length == 0 ? "" : ", ").Append(sParm);
			}
			cmd.CommandText = "INSERT INTO [" + m_sTableName + "]"
				+ (columns.Length == 0 ? " DEFAULT VALUES" : " (" + columns + ") VALUES (" + values + ")")
				+ "; SELECT SCOPE_IDENTITY() AS [Identity]";
			return Run(cmd, sqlConn, sqlTran, true);
		}

		/// <summary>Writes the columns set since the last ClearDirty to the rows matching the key fields.</summary>
		public void Update()
		{
			Update(null, null);
		}

		public void Update(SqlConnection sqlConn, SqlTransaction sqlTran)
		{
			SqlCommand cmd = new SqlCommand();
			StringBuilder set = new StringBuilder();
			foreach (string sColumn in m_Dirty)
			{
				if (IsIdentity(sColumn))
				{
					continue;
				}
				set.Append(set.Length == 0 ? "" : ", ").Append('[').Append(sColumn).Append("] = ")
					.Append(AddParameter(cmd, GetValue(sColumn)));
			}
			if (set.Length == 0)
			{
				return;
			}
			cmd.CommandText = "UPDATE [" + m_sTableName + "] SET " + set + Where(cmd);
			Run(cmd, sqlConn, sqlTran, false);
		}

		/// <summary>Deletes the rows matching the key fields.</summary>
		public void Delete()
		{
			Delete(null, null);
		}

		public void Delete(SqlConnection sqlConn, SqlTransaction sqlTran)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandText = "DELETE FROM [" + m_sTableName + "]" + Where(cmd);
			Run(cmd, sqlConn, sqlTran, false);
		}

		/// <summary>Loads the values of one result row (every column the result holds).</summary>
		public void Populate(WtSqlResults results, int nRow)
		{
			for (int i = 0; i < results.ColumnCount; i++)
			{
				string sColumn = results.GetColumnName(i);
				m_Values[sColumn] = results.GetValueAsObject(sColumn, nRow);
			}
		}

		/// <summary>Loads the columns the select asked for (they are the columns of its result).</summary>
		public void Populate(WtSqlResults results, int nRow, WtSqlSelect sqlSelect)
		{
			Populate(results, nRow);
		}

		// SELECT * FROM table WHERE key fields
		protected WtSqlResults Select(SqlConnection sqlConn, SqlTransaction sqlTran)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandText = "SELECT * FROM [" + m_sTableName + "]" + Where(cmd);
			return Run(cmd, sqlConn, sqlTran, true);
		}

		protected void CopyTo(WtTable target)
		{
			target.m_Values = new Dictionary<string, object>(m_Values, StringComparer.OrdinalIgnoreCase);
			target.m_Dirty = new List<string>(m_Dirty);
			target.m_Keys = new List<string>(m_Keys);
			target.m_sIdentityColumn = m_sIdentityColumn;
			target.m_bShouldThrowRetrieveError = m_bShouldThrowRetrieveError;
			target.DatabaseName = DatabaseName;
		}

		bool IsIdentity(string sColumn)
		{
			return string.Equals(sColumn, m_sIdentityColumn, StringComparison.OrdinalIgnoreCase);
		}

		string Where(SqlCommand cmd)
		{
			StringBuilder where = new StringBuilder();
			foreach (string sKey in m_Keys)
			{
				where.Append(where.Length == 0 ? " WHERE " : " AND ").Append('[').Append(sKey).Append(']');
				object value = GetValue(sKey);
				if (ToDbValue(value) == DBNull.Value)
				{
					where.Append(" IS NULL");
				}
				else
				{
					where.Append(" = ").Append(AddParameter(cmd, value));
				}
			}
			return where.ToString();
		}

		static string AddParameter(SqlCommand cmd, object value)
		{
			string sName = "@p" + cmd.Parameters.Count.ToString(CultureInfo.InvariantCulture);
			object dbValue = ToDbValue(value);
			SqlParameter parm = new SqlParameter(sName, dbValue);
			if (dbValue == DBNull.Value)
			{
				parm.SqlDbType = SqlDbType.NVarChar;
			}
			else if (dbValue is byte[])
			{
				parm.SqlDbType = SqlDbType.VarBinary;
				parm.Size = -1;
			}
			cmd.Parameters.Add(parm);
			return sName;
		}

		// A date before SQL Server's first datetime (e.g. DateTime.MinValue for "no date") is stored as NULL.
		static object ToDbValue(object value)
		{
			if (value == null)
			{
				return DBNull.Value;
			}
			if (value is DateTime && (DateTime)value < SqlDateTime.MinValue.Value)
			{
				return DBNull.Value;
			}
			return value;
		}

		// Runs the command on the caller's connection/transaction, or on a connection of its own.
		// A failure to connect surfaces as the SqlException itself; a statement error as WtDbException.
		WtSqlResults Run(SqlCommand cmd, SqlConnection sqlConn, SqlTransaction sqlTran, bool bQuery)
		{
			bool bOwn = sqlConn == null;
			try
			{
				if (bOwn)
				{
					sqlConn = WtDbConnectionMgr.GetSqlConnection();
					if (!string.IsNullOrEmpty(DatabaseName))
					{
						sqlConn.ChangeDatabase(DatabaseName);
					}
				}
				cmd.Connection = sqlConn;
				cmd.Transaction = sqlTran;
				cmd.CommandTimeout = WtDbConnectionMgr.CommandTimeout;
				if (bQuery)
				{
					return WtDbConnectionMgr.ExecuteReader(cmd);
				}
				WtDbConnectionMgr.ExecuteNonQuery(cmd);
				return null;
			}
			finally
			{
				if (bOwn)
				{
					WtDbConnectionMgr.CloseConnection(sqlConn);
				}
			}
		}

		// ---- the field store behind the generated properties ----

		protected object GetValue(string sColumn)
		{
			object value;
			m_Values.TryGetValue(sColumn, out value);
			return value;
		}

		protected void SetValue(string sColumn, object value)
		{
			m_Values[sColumn] = value;
			if (!m_Dirty.Exists(c => string.Equals(c, sColumn, StringComparison.OrdinalIgnoreCase)))
			{
				m_Dirty.Add(sColumn);
			}
		}

		protected int GetInt(string sColumn)
		{
			object value = GetValue(sColumn);
			return value == null ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}

		protected decimal GetDecimal(string sColumn)
		{
			object value = GetValue(sColumn);
			return value == null ? 0m : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
		}

		protected string GetString(string sColumn)
		{
			object value = GetValue(sColumn);
			return value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		/// <summary>NULL reads as SQL Server's first datetime, 1753-01-01 (the "no date" value).</summary>
		protected DateTime GetDateTime(string sColumn)
		{
			object value = GetValue(sColumn);
			return value == null ? SqlDateTime.MinValue.Value : Convert.ToDateTime(value, CultureInfo.InvariantCulture);
		}

		protected bool GetBool(string sColumn)
		{
			object value = GetValue(sColumn);
			return value != null && Convert.ToBoolean(value, CultureInfo.InvariantCulture);
		}

		/// <summary>A flag stored as char(1) 'T' / 'F'.</summary>
		protected bool GetTF(string sColumn)
		{
			return GetString(sColumn).Trim() == "T";
		}

		protected void SetTF(string sColumn, bool value)
		{
			SetValue(sColumn, value ? "T" : "F");
		}

		protected byte[] GetBytes(string sColumn)
		{
			return GetValue(sColumn) as byte[];
		}
	}

	/// <summary>The typed part of the shared behaviour: arrays of rows and copies.</summary>
	public abstract class WtTable<T> : WtTable where T : WtTable<T>, new()
	{
		protected WtTable(string sTableName, string sIdentityColumn)
			: base(sTableName, sIdentityColumn)
		{
		}

		/// <summary>Every row matching the key fields (every row when no key is set).</summary>
		public WtRows<T> RetrieveArray()
		{
			return RetrieveArray(null, null);
		}

		public WtRows<T> RetrieveArray(SqlConnection sqlConn, SqlTransaction sqlTran)
		{
			return new WtRows<T>(PopulateArray(Select(sqlConn, sqlTran)));
		}

		/// <summary>One object per result row.</summary>
		public static T[] PopulateArray(WtSqlResults results)
		{
			T[] rows = new T[results.RowCount];
			for (int i = 0; i < rows.Length; i++)
			{
				rows[i] = new T();
				rows[i].Populate(results, i);
			}
			return rows;
		}

		public T Clone()
		{
			T copy = new T();
			CopyTo(copy);
			return copy;
		}
	}

	/// <summary>
	/// The rows RetrieveArray returns; callers take them as an array (T[]) or as a List&lt;T&gt;.
	/// </summary>
	public class WtRows<T> : IEnumerable<T>
	{
		readonly T[] m_Rows;

		public WtRows(T[] rows)
		{
			m_Rows = rows;
		}

		public static implicit operator T[](WtRows<T> rows)
		{
			return rows.m_Rows;
		}

		public static implicit operator List<T>(WtRows<T> rows)
		{
			return new List<T>(rows.m_Rows);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return ((IEnumerable<T>)m_Rows).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_Rows.GetEnumerator();
		}
	}
}
