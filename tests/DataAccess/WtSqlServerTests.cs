/*
 * Runs the WtSqlSelect and WtSqlCmd builders against a SQL Server database that holds the product
 * schema. Rows are made with a random tag in their names and badges, so the queries match only
 * this run's rows. The first test builds a join that uses every operator form and reads the
 * results by column name and by index. It then embeds one select's text inside another. The second
 * test repeats an insert inside a transaction to get a server error. It reads that error back
 * through WtDbException and rolls the transaction back.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using Pelmevia.DataAccess;
using Pelmevia.Tests.Support;
using Xunit;

namespace Pelmevia.Tests.DataAccess
{
	/// <summary>The builders run against the SQL Server stand-in with the product schema loaded.</summary>
	[Collection(SqlServerCollection.Name)]
	public class WtSqlServerTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so the schema load and the static connection
		/// settings run again before every test.
		/// </summary>
		public WtSqlServerTests(SqlServerFixture server)
		{
			server.LoadSchema();
			WtDbConnectionMgr.ConnectionString = server.ConnectionString;
			WtDbConnectionMgr.DatabaseName = "CyvaVik";
		}

		/// <summary>
		/// Reads the new id back as the largest dept_id in the table.
		/// </summary>
		static int InsertDepartment(string name)
		{
			WtSqlCmd cmd = new WtSqlCmd();
			cmd.AddTable("department");
			cmd.AddColumnValue("dept_name", name);
			cmd.AddColumnValue("record_status", (int)RecordStatus.Active);
			cmd.ExecuteInsert();
			WtSqlSelect sel = new WtSqlSelect();
			sel.AddFromTable("department");
			sel.AddSelectColumn("max(dept_id) as id");
			return sel.ExecuteSql().GetValueAsInt("id", 0);
		}

		/// <summary>
		/// Finds the new key by its badge number. Badges carry the run's tag, so the lookup finds
		/// this row only.
		/// </summary>
		static int InsertEmployee(string lname, int deptId, string badge, int securityLevel, DateTime start)
		{
			WtSqlCmd cmd = new WtSqlCmd();
			cmd.AddTable("employee");
			cmd.AddColumnValue("emp_lname", lname);
			cmd.AddColumnValue("dept_id", deptId);
			cmd.AddColumnValue("badge_no", badge);
			cmd.AddColumnValue("emp_securitylevel", securityLevel);
			cmd.AddColumnValue("start_date", start);
			cmd.AddColumnValue("status", 'A');
			cmd.AddColumnValue("record_status", 1);
			cmd.ExecuteInsert();
			WtSqlSelect sel = new WtSqlSelect();
			sel.AddFromTable("employee");
			sel.AddSelectColumn("emp_key");
			sel.AddWhereCriteria("badge_no", "=", badge);
			return sel.ExecuteSql().GetValueAsInt("emp_key", 0);
		}

		[Fact]
		public void SelectWithJoinsAndEachOperatorForm()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			int dept = InsertDepartment("Dept " + tag);
			int otherDept = InsertDepartment("Other " + tag);
			// The apostrophe in the name checks that quotes are doubled, both in built literals
			// and in the raw criteria text below.
			int k1 = InsertEmployee("O'Neil" + tag, dept, "1" + tag.Substring(0, 6), 1, new DateTime(2020, 1, 15));
			int k2 = InsertEmployee("Smith" + tag, dept, "2" + tag.Substring(0, 6), 3, new DateTime(2021, 6, 1));
			int k3 = InsertEmployee("Jones" + tag, otherDept, "3" + tag.Substring(0, 6), 2, new DateTime(2022, 3, 9));

			WtSqlSelect sel = new WtSqlSelect();
			sel.AddFromTable("employee");
			sel.AddFromTable("department");
			sel.AddSelectColumn("employee.emp_key");
			sel.AddSelectColumn("department.dept_name as 'Dept'");
			// Passing false writes the right side as written, here a column, instead of as a
			// quoted literal.
			sel.AddWhereCriteria("employee.dept_id", "=", "department.dept_id", false);
			sel.AddWhereCriteria("employee.emp_key", " in ", new int[] { k1, k2, k3 });
			sel.AddWhereCriteria("employee.emp_key", " not in ", new ArrayList { k3 }, false);
			sel.AddWhereCriteria("emp_securitylevel=3 or emp_lname='O''Neil" + tag + "'");
			// k1 starts exactly on 15 Jan 2020, so ">=" must include the boundary day.
			sel.AddWhereCriteria("start_date", ">=", new DateTime(2020, 1, 15));
			sel.AddWhereCriteria("start_date", "<", new DateTime(2022, 1, 1));
			sel.AddWhereCriteria("emp_securitylevel", "<>", 2);
			sel.AddWhereCriteria("emp_securitylevel", "!=", 4);
			sel.AddWhereCriteria("status", "=", 'A');
			sel.AddWhereCriteria("termination_date", "is", "null", false);
			sel.AddWhereCriteria("employee.record_status", WtSqlOp.Ops.Equal, (int)RecordStatus.Active);
			sel.SetOrderBy("employee.emp_key desc");
			WtSqlResults results = sel.ExecuteSql();

			// k3 is left out by both "not in" and its security level of 2. k1 passes the raw
			// criteria through its last name, and k2 passes through level 3. Sorting emp_key
			// descending puts k2 in row 0 and k1 in row 1.
			Assert.Equal(2, results.RowCount);
			Assert.Equal(k2, results.GetValueAsInt("emp_key", 0));
			// Column index 0 is employee.emp_key, the first column selected.
			Assert.Equal(k1, results.GetValueAsInt(0, 1));
			Assert.Equal("Dept " + tag, results.GetValueAsString("Dept", 1));

			// The same criteria as literal text inside SQL of the caller's own.
			WtSqlResults viaWhere = null;
			// The caller owns this connection and closes it in finally, whether the query succeeds
			// or throws.
			SqlConnection conn = WtDbConnectionMgr.GetSqlConnection();
			try
			{
				WtSqlSelect sub = new WtSqlSelect();
				sub.AddFromTable("employee");
				sub.AddSelectColumn("emp_key");
				sub.AddWhereCriteria("emp_lname", "=", "O'Neil" + tag);
				WtSqlSelect outer = new WtSqlSelect();
				outer.AddFromTable("employee");
				outer.AddSelectColumn("badge_no");
				outer.AddWhereCriteria("emp_key in (" + sub.ToSqlString() + ")");
				// The outer select runs on the caller's connection with no transaction. It finds
				// the key of the O'Neil row through the inner select's SQL text.
				viaWhere = outer.ExecuteSql(conn, null);
			}
			finally
			{
				WtDbConnectionMgr.CloseConnection(conn);
			}
			Assert.Equal(1, viaWhere.RowCount);
			Assert.Equal("1" + tag.Substring(0, 6), viaWhere.GetValueAsString("badge_no", 0));
		}

		[Fact]
		public void ServerErrorInATransactionSurfacesAsWtDbExceptionWithTheServerMessage()
		{
			// Random.Next(99999) gives 0 to 99998, so the key is between 800000 and 899998.
			int empKey = 800000 + new Random().Next(99999);
			DateTime day = new DateTime(2024, 5, 7);
			SqlConnection conn = WtDbConnectionMgr.GetSqlConnection();
			// The transaction is rolled back in finally, so even the first insert that succeeds is
			// never kept.
			SqlTransaction tran = conn.BeginTransaction();
			try
			{
				WtSqlCmd cmd = new WtSqlCmd();
				cmd.AddTable("job_punches");
				cmd.AddColumnValue("emp_key", empKey);
				cmd.AddColumnValue("job_number", 1m);
				cmd.AddColumnValue("punch_date", day);
				cmd.AddColumnValue("job_start", day.AddHours(8));
				cmd.AddColumnValue("punch_type", 1);
				cmd.ExecuteInsert(conn, tran);
				// The second insert repeats the same row and must hit the primary key.
				WtDbException ex = Assert.Throws<WtDbException>(() => cmd.ExecuteInsert(conn, tran));

				// 1000 is the number the mapping gives to errors it does not single out, as for
				// error 2627 in the text tests.
				Assert.Equal(1000, ex.GetErrorNumber());
				Assert.IsType<SqlException>(ex.GetOriginalException());
				Assert.Contains("Violation of PRIMARY KEY constraint", ex.GetOriginalException().Message);
			}
			finally
			{
				tran.Rollback();
				WtDbConnectionMgr.CloseConnection(conn);
			}
		}
	}
}
