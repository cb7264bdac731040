using System;
using System.Data.SqlClient;
using Pelmevia.Utility;

namespace Pelmevia.DataAccess
{
	/// <summary>
	/// A database error raised by the data-access classes. GetErrorNumber() gives the numbers the
	/// callers test: 1007 unable to lock, 1008 record changed since it was read, 1010 timeout; any
	/// other server error is 1000 and its message is the server's. GetOriginalException() is the
	/// SqlException the server raised (also the InnerException).
	/// </summary>
	public class WtDbException : WtException
	{
		public const int DB_ERR_GENERAL = 1000;
		public const int DB_ERR_UNABLE_TO_LOCK = 1007;
		public const int DB_ERR_RECORD_UPDATED = 1008;
		public const int DB_ERR_SQL_TIMEOUT = 1010;

		// SqlException.Number for a client-side command timeout, a lock request time-out and a deadlock.
		const int SQL_TIMEOUT = -2;
		const int SQL_LOCK_TIMEOUT = 1222;
		const int SQL_DEADLOCK = 1205;

		public WtDbException(string message, int errorNumber)
			: this(message, errorNumber, null)
		{
		}

		public WtDbException(string message, int errorNumber, Exception originalException)
			: base(message, originalException)
		{
			SetErrorNumber(errorNumber);
		}

		/// <summary>Wraps an error from the server, mapping its number to the ones callers test.</summary>
		public WtDbException(SqlException sqlException)
			: this(sqlException.Message, MapErrorNumber(sqlException), sqlException)
		{
		}

		public Exception GetOriginalException()
		{
			return InnerException;
		}

		static int MapErrorNumber(SqlException sqlException)
		{
			switch (sqlException.Number)
			{
				case SQL_TIMEOUT:
					return DB_ERR_SQL_TIMEOUT;
				case SQL_LOCK_TIMEOUT:
				case SQL_DEADLOCK:
					return DB_ERR_UNABLE_TO_LOCK;
				default:
					return DB_ERR_GENERAL;
			}
		}
	}
}
