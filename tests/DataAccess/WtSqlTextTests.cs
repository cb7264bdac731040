/*
 * Checks, with no server, the SQL text that WtSqlSelect writes, how WtSqlResults reads typed
 * values from a data reader, and how WtDbException maps SqlException numbers. The select tests
 * compare whole strings, so any change to spacing, clause order or literal format breaks them.
 * Because SqlException cannot be built directly, MakeSqlException builds one through the library's
 * internal members.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using Pelmevia.DataAccess;
using Xunit;

namespace Pelmevia.Tests.DataAccess
{
	/// <summary>SQL text the builders write, result reading and error numbers; no server needed.</summary>
	public class WtSqlTextTests
	{
		[Fact]
		public void SelectWithJoinsAndEachOperatorFormWritesLiterals()
		{
			WtSqlSelect sel = new WtSqlSelect();
			sel.AddFromTable("employee");
			sel.AddFromTable("department");
			sel.AddSelectColumn("employee.emp_key");
			sel.AddSelectColumn("dept_name");
			// With false, the value is written as it stands, so the join compares two columns.
			sel.AddWhereCriteria("employee.dept_id", "=", "department.dept_id", false);
			// Raw criteria are wrapped in parentheses, so their "or" stays apart from the "and"
			// joins.
			sel.AddWhereCriteria("emp_securitylevel=3 or emp_securitylevel is null");
			sel.AddWhereCriteria("emp_lname", "=", "O'Neil");
			sel.AddWhereCriteria("emp_key", ">=", 5);
			// A DateTime is written as a quoted literal with milliseconds, for example '2024-03-09
			// 14:05:07.000'.
			sel.AddWhereCriteria("start_date", "<", new DateTime(2024, 3, 9, 14, 5, 7));
			// true is written as 1, while a char is quoted like a string.
			sel.AddWhereCriteria("never_export_payroll", "<>", true);
			sel.AddWhereCriteria("approval_required", "!=", 'T');
			// The padded " in " comes out with single spaces. Numbers in an array or ArrayList are
			// joined by commas with no spaces.
			sel.AddWhereCriteria("employee.emp_key", " in ", new int[] { 1, 2, 3 });
			sel.AddWhereCriteria("group_id", " not in ", new ArrayList { 7, 8 }, false);
			// With true, each string item is quoted and its apostrophe doubled: 2'0 becomes
			// '2''0'.
			sel.AddWhereCriteria("badge_no", "in", new ArrayList { "10", "2'0" }, true);
			sel.AddWhereCriteria("time_zone", "is", "null", false);
			sel.AddWhereCriteria("record_status", WtSqlOp.Ops.Equal, (int)RecordStatus.Active);
			sel.AddWhereCriteria("tc_date", WtSqlOp.Ops.LessThanEqualTo, "20240309", true);
			sel.SetOrderBy("emp_lname");
			// A second SetOrderBy adds to the first, joined by a comma.
			sel.SetOrderBy("emp_fname desc");

			Assert.Equal(
				"select employee.emp_key, dept_name from employee, department"
				+ " where employee.dept_id = department.dept_id"
				+ " and (emp_securitylevel=3 or emp_securitylevel is null)"
				+ " and emp_lname = 'O''Neil'"
				+ " and emp_key >= 5"
				+ " and start_date < '2024-03-09 14:05:07.000'"
				+ " and never_export_payroll <> 1"
				+ " and approval_required != 'T'"
				+ " and employee.emp_key in (1,2,3)"
				+ " and group_id not in (7,8)"
				+ " and badge_no in ('10','2''0')"
				+ " and time_zone is null"
				+ " and record_status = 1"
				+ " and tc_date <= '20240309'"
				+ " order by emp_lname, emp_fname desc",
				sel.ToSqlString());
		}

		[Fact]
		public void DistinctTopGroupByAndUpdlock()
		{
			WtSqlSelect sel = new WtSqlSelect();
			sel.AddFromTable("timecards");
			sel.AddSelectColumn("tc_emp");
			sel.AddSelectColumn("count(*)");
			sel.Distinct = true;
			sel.MaxRows = 1;
			sel.Lock_UPDLOCK = true;
			sel.SetGroupBy("tc_emp");

			// The expected order is distinct, then top, then the columns. The UPDLOCK hint comes
			// after the table list and group by comes last.
			Assert.Equal("select distinct top 1 tc_emp, count(*) from timecards WITH (UPDLOCK) group by tc_emp", sel.ToSqlString());
		}

		[Fact]
		public void GetWhereStringIsEmptyWithoutCriteriaAndStartsWithWhere()
		{
			// Callers append it to "insert into x_archive select * from x " on selects without tables.
			WtSqlSelect sel = new WtSqlSelect();
			// With no criteria the result is empty, not a bare " where". So it can be appended to
			// SQL text as it is.
			Assert.Equal(string.Empty, sel.GetWhereString());

			sel.AddWhereCriteria("attendance_punches.tc_date", ">=", new DateTime(2024, 1, 31));
			// A string is quoted and its apostrophe doubled even when it looks like a date.
			sel.AddWhereCriteria("timecards.tc_date", "<=", "2024'02");
			Assert.Equal(" where attendance_punches.tc_date >= '2024-01-31 00:00:00.000' and timecards.tc_date <= '2024''02'",
				sel.GetWhereString());

			sel.ClearWhereCriteria();
			Assert.Equal(string.Empty, sel.GetWhereString());
		}

		[Fact]
		public void CaseSelectsQuoteLabelsAndStringKeys()
		{
			// Each table holds a single entry because Hashtable order is not fixed, so two WHEN
			// branches could come out in either order.
			Hashtable ints = new Hashtable();
			ints.Add(1, "Admin");
			Assert.Equal("CASE employee.emp_securitylevel WHEN 1 THEN 'Admin' END AS emp_securitylevel",
				WtSqlSelect.BuildIntCaseSelect("employee.emp_securitylevel", ints, "emp_securitylevel"));

			Hashtable strings = new Hashtable();
			strings.Add("A", "Active's");
			Assert.Equal("CASE status WHEN 'A' THEN 'Active''s' END AS status",
				WtSqlSelect.BuildStringCaseSelect("status", strings, "status"));
		}

		[Fact]
		public void ResultsReadNullsIdentitiesAndColumnsByNameOrIndex()
		{
			// One row covers a decimal identity, a null int, a year-month-day string and a null
			// DateTime.
			DataTable table = new DataTable();
			table.Columns.Add("Identity", typeof(decimal));
			table.Columns.Add("total", typeof(int));
			table.Columns.Add("tc_date", typeof(string));
			table.Columns.Add("approved", typeof(DateTime));
			table.Rows.Add(123m, DBNull.Value, "20240309", DBNull.Value);

			WtSqlResults results = new WtSqlResults(table.CreateDataReader());

			Assert.Equal(1, results.RowCount);
			Assert.Equal(1, results.GetRowCount());
			// The decimal 123 reads as "123" by index, as a decimal by name and as an int.
			Assert.Equal("123", results.GetValueAsString(0, 0));
			Assert.Equal(123m, results.GetValueAsDecimal("Identity", 0));
			Assert.Equal(123, results.GetValueAsInt(0, 0));
			// A null reads as 0, as an empty string, or as null, depending on the getter used.
			Assert.Equal(0, results.GetValueAsInt("total", 0));
			Assert.Equal(string.Empty, results.GetValueAsString("total", 0));
			Assert.Null(results.GetValueAsObject("total", 0));
			// A year-month-day string column is parsed into a date. A null date reads as
			// DateTime.MinValue.
			Assert.Equal(new DateTime(2024, 3, 9), results.GetValueAsDateTime("tc_date", 0));
			Assert.Equal(DateTime.MinValue, results.GetValueAsDateTime("approved", 0));
		}

		[Theory]
		[InlineData(-2, 1010)]		// command timeout
		[InlineData(1222, 1007)]	// lock request time-out
		[InlineData(1205, 1007)]	// deadlock victim
		[InlineData(2627, 1000)]	// PRIMARY KEY violation: any other error
		public void ServerErrorNumbersMapToTheNumbersCallersTest(int sqlNumber, int expected)
		{
			SqlException sqlEx = MakeSqlException(sqlNumber, "server message " + sqlNumber);

			WtDbException dbEx = new WtDbException(sqlEx);

			Assert.Equal(expected, dbEx.GetErrorNumber());
			// The exception keeps the server's message and holds the same SqlException as both the
			// original and the inner exception.
			Assert.Equal(sqlEx.Message, dbEx.Message);
			Assert.Same(sqlEx, dbEx.GetOriginalException());
			Assert.Same(sqlEx, dbEx.InnerException);
		}

		// SqlException has no public constructor; build one the way SqlClient does.
		static SqlException MakeSqlException(int number, string message)
		{
			// Keeps the last constructor that takes eight parameters.
			ConstructorInfo errorCtor = null;
			foreach (ConstructorInfo c in typeof(SqlError).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance))
			{
				if (c.GetParameters().Length == 8)
				{
					errorCtor = c;
				}
			}
			// The arguments follow that constructor's parameter order. Only the number and the
			// message are read by the assertions.
			SqlError error = (SqlError)errorCtor.Invoke(new object[] { number, (byte)0, (byte)16, "server", message, "proc", 1, null });
			// The constructor is not public, so Activator is told to allow non-public ones.
			SqlErrorCollection errors = (SqlErrorCollection)Activator.CreateInstance(typeof(SqlErrorCollection), true);
			typeof(SqlErrorCollection).GetMethod("Add", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(errors, new object[] { error });
			// CreateException is an internal static factory, found by its exact parameter types.
			MethodInfo create = typeof(SqlException).GetMethod("CreateException", BindingFlags.NonPublic | BindingFlags.Static, null,
				new Type[] { typeof(SqlErrorCollection), typeof(string) }, null);
			return (SqlException)create.Invoke(null, new object[] { errors, "7.0" });
		}
	}
}
