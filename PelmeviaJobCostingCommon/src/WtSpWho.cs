/*
 * Counts rows in master.dbo.sysprocesses that have ecid 0, a non-empty host name and the
 * configured database name. If any step throws, it returns its starting value of 10 instead.
 */
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Utility;

namespace Pelmevia.JobCostingCommon
{
	/// <summary>
	/// A selection of records from the master.dbo.sysprocesses table.
	/// </summary>
	public class WtSpWho
	{
		public static int GetConnectionCount()
		{
			int count = 10;
			System.Data.SqlClient.SqlConnection sqlConn = null;
			System.Data.SqlClient.SqlTransaction sqlTran = null;

			try
			{
				sqlConn = WtDbConnectionMgr.GetSqlConnection();
				sqlTran = sqlConn.BeginTransaction();

				WtSqlSelect selectObj = new WtSqlSelect();
				selectObj.AddFromTable("master.dbo.sysprocesses");
				selectObj.AddSelectColumn("ecid");
				selectObj.AddSelectColumn("hostname");
				selectObj.AddSelectColumn("dbid");
				selectObj.AddWhereCriteria("ecid = 0");
				selectObj.AddWhereCriteria("hostname <> ''");
				// A null database name compares against an empty string, and single quotes in the
				// name are doubled.
				selectObj.AddWhereCriteria("DB_NAME(dbid) = '" + (Pelmevia.Utility.PelmeviaMembers.DatabaseName ?? string.Empty).Replace("'", "''") + "'");
				
				WtSqlResults results = selectObj.ExecuteSql(sqlConn, sqlTran);
				count = results.GetRowCount();
			}
			catch (System.Exception)
			{
				// Exceptions are not logged or rethrown; the count keeps its initial value.
				if (sqlTran != null) sqlTran.Rollback();
			}
			finally
			{
				if (sqlConn != null) sqlConn.Close();
			}
			return count;
		}
	}
}
