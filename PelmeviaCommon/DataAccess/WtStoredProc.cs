using System.Data;
using System.Data.SqlClient;

namespace Pelmevia.DataAccess
{
	/// <summary>Calls a stored procedure by name with named parameters and returns its first result set.</summary>
	public class WtStoredProc
	{
		readonly WtSqlParameters m_Parms = new WtSqlParameters();

		public WtStoredProc()
		{
		}

		public string ProcName { get; set; }

		/// <summary>Adds a parameter; "@" is put in front of a name without one.</summary>
		public void AddParm(string name, object value)
		{
			m_Parms.Add(name, value);
		}

		public WtSqlResults ExecuteSql()
		{
			SqlConnection sqlConn = WtDbConnectionMgr.GetSqlConnection();
			try
			{
				return ExecuteSql(sqlConn, null);
			}
			finally
			{
				WtDbConnectionMgr.CloseConnection(sqlConn);
			}
		}

		public WtSqlResults ExecuteSql(SqlConnection sqlConn, SqlTransaction sqlTran)
		{
			SqlCommand cmd = WtDbConnectionMgr.CreateCommand(ProcName, sqlConn, sqlTran);
			cmd.CommandType = CommandType.StoredProcedure;
			m_Parms.CopyTo(cmd);
			return WtDbConnectionMgr.ExecuteReader(cmd);
		}
	}
}
