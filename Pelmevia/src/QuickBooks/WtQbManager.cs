using System;
using System.IO;


using Pelmevia.NorlaNor;
using Pelmevia.DataAccess;
using Pelmevia.Utility;
using Pelmevia.Generated;
using Pelmevia.QBConnect;



namespace Pelmevia.QuickBooks
{
    public class WtQbManager
    {
        //constants that specify the levels of messages

        public const int ERROR = 0;
        public const int WARNING = 1;
        public const int INFO = 2;

        /// <summary>
        /// Stays null until SetProgressCallback is called; DoCallback does nothing while it is
        /// null.
        /// </summary>
        private ProgressCallback m_Callback = null;

        /// <summary>
        /// Set and read by callers through Cancel; nothing in this class reads it.
        /// </summary>
        private bool m_bCancel = false;

        private int m_nRecordsProcessed = 0;

        public bool Cancel
        {
            get { return m_bCancel; }
            set { m_bCancel = value; }
        }

        public int RecordsProcessed
        {
            get { return m_nRecordsProcessed; }
            set { m_nRecordsProcessed = value; }
        }

        public void SetProgressCallback(ProgressCallback func)
        {
            m_Callback = func;
        }

        protected void DoCallback(WtQbEnumProgress enumType, string strValue, decimal dValue)
        {
            if (m_Callback != null)
                m_Callback((int)enumType, strValue, dValue);
        }

        protected void QbCallBack(decimal dValue)
        {
            // Reports connection progress under the CONNECT stage, with no text.
            DoCallback(WtQbEnumProgress.CONNECT, null, dValue);
        }



        // registry values

        private const string QB_REG_KEY = "QuickBooks";
        private const string QB_REG_COMPANY_FILE_NAME = "Company File Name";
        private const string QB_REG_LOGIN = "Login";
        private const string QB_REG_AUTO_LOGIN = "Auto Login";
		private const string QB_REG_DATE_MODIFIED = "Date Modified";
        private const string QB_REG_USE_DATE_MODIFIED = "Use Date Modified";


        /// <summary>
        /// These static caches are shared by every instance, and each setter writes the registry as
        /// well.
        /// </summary>
        private static string m_sQbFileName = null;
		private static DateTime m_dtDateModified = WaspDateTime.GetNullDate();
        private static string m_sQbLogin = null;

        public static string CompanyFileName
        {
            get
            {
                // The empty-string default is cached as well, so the registry is read at most once
                // until the setter runs.
                if (m_sQbFileName == null)
                    m_sQbFileName = WaspRegistry.GetRegistryValueAsString(QB_REG_KEY, QB_REG_COMPANY_FILE_NAME, "");
                return m_sQbFileName;
            }
            set
            {
                m_sQbFileName = value;
                WaspRegistry.SetRegistryValue(QB_REG_KEY, QB_REG_COMPANY_FILE_NAME, value);
            }
        }

		public static DateTime DateModified
		{
			get
			{
				// The null date means "not loaded yet". A missing registry value falls back to
				// 01/01/2000, which is parsed using the current culture.
				if (!WaspDateTime.IsNullDate(m_dtDateModified))
					return m_dtDateModified;
				m_dtDateModified = DateTime.Parse(WaspRegistry.GetRegistryValueAsString(QB_REG_KEY, QB_REG_DATE_MODIFIED, "01/01/2000"));
				return m_dtDateModified;
			}
			set
			{
				m_dtDateModified = value;
				// Only the short date is stored, so any time of day is lost. Reading it back
				// depends on the same culture parsing that string.
				WaspRegistry.SetRegistryValue(QB_REG_KEY, QB_REG_DATE_MODIFIED, value.ToShortDateString());
			}
		}

		public static string Login
		{
			get
			{
				// Unlike CompanyFileName, the registry value is not cached, so it is read again on
				// each access until the setter runs.
				if (m_sQbLogin == null)
					return WaspRegistry.GetRegistryValueAsString(QB_REG_KEY, QB_REG_LOGIN, "");
				return m_sQbLogin;
			}

			set
			{
				m_sQbLogin = value;
				WaspRegistry.SetRegistryValue(QB_REG_KEY, QB_REG_LOGIN, value);
			}
		}

		public static bool AutoLogin
		{
			get
			{
				// Any nonzero stored value counts as true; the setter writes only 0 or 1.
				if (WaspRegistry.GetRegistryValueAsInt(QB_REG_KEY, QB_REG_AUTO_LOGIN, 0) == 0)
					return false;
				return true;
			}
			set
			{
				if (!value)
					WaspRegistry.SetRegistryValue(QB_REG_KEY, QB_REG_AUTO_LOGIN, 0);
				else
					WaspRegistry.SetRegistryValue(QB_REG_KEY, QB_REG_AUTO_LOGIN, 1);
			}
		}

        public static bool UseDateModified
        {
            get
            {
                if (WaspRegistry.GetRegistryValueAsInt(QB_REG_KEY, QB_REG_USE_DATE_MODIFIED, 0) == 0)
                    return false;
                return true;
            }
            set
            {
                if (!value)
                    WaspRegistry.SetRegistryValue(QB_REG_KEY, QB_REG_USE_DATE_MODIFIED, 0);
                else
                    WaspRegistry.SetRegistryValue(QB_REG_KEY, QB_REG_USE_DATE_MODIFIED, 1);
            }
        }


        public static bool OpenQuickBooksConnection()
        {
            // The file name and auto-login must be set on WtQbConnection before Open uses them.
            WtQbConnection.FileName = CompanyFileName;
		    WtQbConnection.AutoLogin = AutoLogin;
            WtQbConnection.Open("YOUR_QB_APP_ID", "Sample Vendor - TimeTracker");
            // Returns true whenever Open returns without throwing.
            return true;
        }

        public static string GetWtQbExceptionVerboseErrorMessage(WtQbException excp)
        {
            // For example, it produces "Error Number: 5\nError Message: text\n; ".
            string sErrMsg = "Error Number: " + excp.GetErrorNumber().ToString() + "\nError Message: " +
               excp.Message + "\n; ";

            // The inner message is appended only when an inner exception with a message exists.
            if (excp.InnerException != null && excp.InnerException.Message != null)
            {
                sErrMsg += "Inner Exception Message: " + excp.InnerException.Message;
            }

            return sErrMsg;
        }

        public static void CloseQuickBooksConnection()
        {
           WtQbConnection.Close();
        }

    }
}
