using System.Data.SqlClient;
using Pelmevia.Tests.Support;
using Xunit;

namespace Pelmevia.Tests.Service
{
	/// <summary>The database script shipped with the Time Server (003_PelriNex/Database), as an installation runs it through sqlcmd.</summary>
	[Collection(SqlServerCollection.Name)]
	public class DatabaseScriptTests
	{
		readonly SqlServerFixture m_sql;

		public DatabaseScriptTests(SqlServerFixture sql)
		{
			m_sql = sql;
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
