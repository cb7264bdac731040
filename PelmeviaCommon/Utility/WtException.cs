using System;
using System.Runtime.Serialization;

namespace Pelmevia.Utility
{
	/// <summary>
	/// Base of the program's exceptions: an Exception that carries an error number
	/// (0 when none was given). GetErrorMessage() is the text to show; derived classes turn their
	/// numbers into fixed texts.
	/// </summary>
	[Serializable]
	public class WtException : Exception
	{
		int m_nErrorNumber = 0;

		public WtException(int errorNumber)
			: base("Error " + errorNumber.ToString())
		{
			m_nErrorNumber = errorNumber;
		}

		public WtException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected WtException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_nErrorNumber = info.GetInt32("WtErrorNumber");
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("WtErrorNumber", m_nErrorNumber);
		}

		public int GetErrorNumber()
		{
			return m_nErrorNumber;
		}

		public void SetErrorNumber(int errorNumber)
		{
			m_nErrorNumber = errorNumber;
		}

		public virtual string GetErrorMessage()
		{
			return Message;
		}
	}

	/// <summary>Database error numbers of WtDbException.GetErrorNumber(), as constants for case labels.</summary>
	public static class ErrorNumbers
	{
		public const int DB_ERR_RECORD_UPDATED = 1008;
		public const int DB_ERR_SQL_TIMEOUT = 1010;
	}

	/// <summary>Error numbers compared with WtException.GetErrorNumber().</summary>
	public enum WtExceptionNo
	{
		ERR_DATABASE_TIMEOUT_ERROR = 1010
	}
}
