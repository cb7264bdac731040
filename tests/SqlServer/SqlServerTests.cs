using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using Pelmevia.Tests.Support;
using Xunit;

namespace Pelmevia.Tests.SqlServer
{
	/// <summary>The SQL Server stand-in as the program reaches it: Mono's System.Data.SqlClient on master, then ChangeDatabase.</summary>
	[Collection(SqlServerCollection.Name)]
	public class SqlServerTests
	{
		const string Db = "SqlServerTests";
		readonly SqlServerFixture m_sql;

		public SqlServerTests(SqlServerFixture sql)
		{
			m_sql = sql;
			m_sql.CreateDatabase(Db);
			m_sql.RunQuery(
				"IF OBJECT_ID('people') IS NULL CREATE TABLE people ([id] [int] IDENTITY(1,1) NOT NULL, [name] [varchar](50) NOT NULL, " +
				"[born] [datetime] NULL, [rate] [decimal](10, 2) NULL, CONSTRAINT [PK_people] PRIMARY KEY CLUSTERED ([id]))", Db);
		}

		SqlConnection Connect()
		{
			var c = new SqlConnection(m_sql.ConnectionString);
			c.Open();
			c.ChangeDatabase(Db);
			return c;
		}

		static int Insert(SqlConnection c, SqlTransaction t, string name, DateTime born, decimal rate)
		{
			var cmd = new SqlCommand("insert into people (name, born, rate) values (@name, @born, @rate); select SCOPE_IDENTITY() as [Identity]", c, t);
			cmd.Parameters.AddWithValue("@name", name);
			cmd.Parameters.AddWithValue("@born", born);
			cmd.Parameters.AddWithValue("@rate", rate);
			return Convert.ToInt32(cmd.ExecuteScalar());
		}

		static int Count(SqlConnection c, string name)
		{
			var cmd = new SqlCommand("select count(*) from people where name = @name", c);
			cmd.Parameters.AddWithValue("@name", name);
			return (int)cmd.ExecuteScalar();
		}

		[Fact]
		public void CommittedInsertIsReadBackWithItsTypes()
		{
			var c = Connect();
			var t = c.BeginTransaction();
			int id = Insert(c, t, "Committed", new DateTime(1980, 2, 29, 13, 45, 10), 12.75m);
			t.Commit();
			Assert.Null(t.Connection);

			var cmd = new SqlCommand("select top 1 id, name, born, rate from people where id = @id", c);
			cmd.Parameters.AddWithValue("@id", id);
			var r = cmd.ExecuteReader();
			Assert.True(r.Read());
			Assert.Equal(id, (int)r.GetValue(0));
			Assert.Equal("Committed", r.GetValue(1));
			Assert.Equal(new DateTime(1980, 2, 29, 13, 45, 10), (DateTime)r.GetValue(2));
			Assert.Equal(12.75m, (decimal)r.GetValue(3));
			r.Close();
			c.Close();
		}

		[Fact]
		public void RolledBackInsertIsGoneAndOtherConnectionsNeverSawIt()
		{
			var c = Connect();
			var t = c.BeginTransaction();
			Insert(c, t, "RolledBack", new DateTime(1990, 1, 1), 1m);
			var inTran = new SqlCommand("select count(*) from people where name = 'RolledBack'", c, t);
			Assert.Equal(1, (int)inTran.ExecuteScalar());
			var other = Connect();
			Assert.Equal(0, Count(other, "RolledBack"));
			t.Rollback();
			Assert.Equal(0, Count(c, "RolledBack"));
			other.Close();
			c.Close();
		}

		/// <summary>The employee save's case: a second connection's transaction writes another table while the first
		/// transaction's rows are still uncommitted (SQL Server locks only rows).</summary>
		[Fact]
		public void TransactionsOnOtherTablesCommitWhileOneIsOpenAndEachRollsBackAlone()
		{
			m_sql.RunQuery("IF OBJECT_ID('pets') IS NULL CREATE TABLE pets ([name] [varchar](50) NOT NULL)", Db);
			var c = Connect();
			var other = Connect();
			foreach (bool commit in new[] { true, false })
			{
				string name = commit ? "Lender" : "LenderUndone", pet = commit ? "Rex" + DateTime.Now.Ticks : "Kept" + DateTime.Now.Ticks;
				var t = c.BeginTransaction();
				Insert(c, t, name, DateTime.Today, 1m);
				var t2 = other.BeginTransaction();
				new SqlCommand("insert into pets (name) values ('" + pet + "')", other, t2).ExecuteNonQuery();
				t2.Commit();
				Assert.Equal(0, Count(other, name));
				Assert.Equal(1, (int)new SqlCommand("select count(*) from people where name = '" + name + "'", c, t).ExecuteScalar());
				if (commit) t.Commit(); else t.Rollback();
				Assert.Equal(commit ? 1 : 0, Count(other, name));
				Assert.Equal(1, (int)new SqlCommand("select count(*) from pets where name = '" + pet + "'", c).ExecuteScalar());
				new SqlCommand("delete from people where name = '" + name + "'", c).ExecuteNonQuery();
			}
			other.Close();
			c.Close();
		}

		[Fact]
		public void DuplicateKeyReachesTheClientAsSqlException2627()
		{
			var c = Connect();
			int id = Insert(c, null, "Duplicate", DateTime.Today, 0m);
			var cmd = new SqlCommand("insert into people (id, name) values (@id, 'again')", c);
			cmd.Parameters.AddWithValue("@id", id);
			var e = Assert.Throws<SqlException>(() => cmd.ExecuteNonQuery());
			Assert.Equal(2627, e.Number);
			Assert.Contains("Violation of PRIMARY KEY constraint", e.Message);
			// the connection stays usable
			Assert.Equal(1, Count(c, "Duplicate"));
			c.Close();
		}

		[Fact]
		public void StoredProcedureTakesParametersAndReturnsItsSelect()
		{
			m_sql.RunQuery("IF OBJECT_ID('SpRateTotal') IS NULL EXEC('CREATE PROCEDURE SpRateTotal @from datetime, @to datetime AS " +
				"SET NOCOUNT ON " +
				"DECLARE @total decimal(10, 2) " +
				"SELECT @total = ISNULL(SUM(rate), 0) FROM people WHERE born >= @from AND born < @to " +
				"SELECT @total AS total')", Db);
			var c = Connect();
			Insert(c, null, "Proc1", new DateTime(2001, 5, 1), 2.5m);
			Insert(c, null, "Proc2", new DateTime(2001, 5, 2, 23, 0, 0), 4m);
			Insert(c, null, "Proc3", new DateTime(2001, 5, 3), 100m);
			var cmd = new SqlCommand("SpRateTotal", c) { CommandType = CommandType.StoredProcedure };
			cmd.Parameters.AddWithValue("@from", new DateTime(2001, 5, 1));
			cmd.Parameters.AddWithValue("@to", new DateTime(2001, 5, 3));
			Assert.Equal(6.5m, Convert.ToDecimal(cmd.ExecuteScalar()));
			c.Close();
		}

		[Fact]
		public void BackupThenRestoreBringsTheDataBack()
		{
			const string db = "SqlServerTestsBackup";
			m_sql.CreateDatabase(db);
			m_sql.RunQuery("CREATE TABLE notes (note varchar(20))", db);
			m_sql.RunQuery("INSERT INTO notes VALUES ('kept')", db);
			string file = Path.Combine(m_sql.DataFolder, "notes.bkp");
			var master = new SqlConnection(m_sql.ConnectionString);
			master.Open();
			new SqlCommand("BACKUP DATABASE [" + db + "] TO  DISK = N'" + file + "' WITH  INIT ,  NOUNLOAD ,  NAME = N'Wasptime Backup',  NOSKIP ,  STATS = 10,  NOFORMAT", master).ExecuteNonQuery();
			m_sql.RunQuery("DELETE FROM notes", db);
			new SqlCommand("RESTORE DATABASE [" + db + "] FROM DISK = '" + file + "' WITH REPLACE", master).ExecuteNonQuery();
			master.ChangeDatabase(db);
			Assert.Equal("kept", new SqlCommand("select note from notes", master).ExecuteScalar());
			master.Close();
		}

		[Fact]
		public void SchemaScriptLoadsThroughSqlcmdAndPassesTheStartupVersionCheck()
		{
			m_sql.LoadSchema();
			var c = new SqlConnection(m_sql.ConnectionString);
			c.Open();
			c.ChangeDatabase("CyvaVik");
			string version = (string)new SqlCommand("select sys_db_version from globals where sys_id = 1", c).ExecuteScalar();
			Assert.Equal("7.0", version.Substring(0, 3));
			c.Close();
		}
	}
}
