/*
 * Declares the calls the desktop program makes on the Time Server over remoting, grouped by server
 * state, clock polling, licence, logged-in users, passwords, e-mail, timecard processing and
 * approvals. Arguments and results cross the remoting boundary, so their class types must be
 * serializable or marshalled by reference.
 */
using System;
using Pelmevia.Utility;
using Pelmevia.Utility.Email;

namespace CyvaVik
{
	/// <summary>
	/// The Time Server as the desktop program reaches it over remoting (Members.m_RemoteObject):
	/// the public PelriNex methods its clients call, declared exactly as PelriNex declares them.
	/// </summary>
	public interface CyvaVikRemoteInterface
	{
		// Server
		bool IsServiceUp();
		/// <summary>
		/// Typed as object, so reading StartupPacket fields from the result needs a cast.
		/// </summary>
		object GetStartupPacket();
		DateTime GetServerTime();
		string GetServerTimeZone();
		void UpdateServerGlobals();
		bool Restore(string strFileName);

		// Clock polling (the clock setup screen)
		ServerProperties GetServerProperties();
		void EnableClockPolling(bool bPoll);

		// Licence
		bool ValidLicense(string sLicense);
		void WriteLicense(string sLicense);
		bool ProcessActivationRequest(string sKey);

		// Logged-in users
		int UserLoggedIn(int nEmpKey, string sMachineName);
		void UserLoggingOut(int nEmpKey, string sMachineName);
		void UserTouch(int nEmpKey, string sMachineName);

		// Passwords and encryption
		string EnCrypt(string sPassword);
		string DeCrypt(string sEncrypted);
		WaspPasswordPolicy GetPasswordPolicy();
		int UpdatePasswordPolicy(WaspPasswordPolicy policy);
		int VerifyPassword(WaspPasswordPolicy policy, string strUser, string strPassword);

		// E-mail
		void GetSMTPConfiguration(ref string SmtpMailServer,
									ref string SmtpPassword,
									ref int SmtpPort,
									ref string SmtpUser,
									ref bool UseCredentials,
									ref bool UseSSL);
		/// <summary>
		/// Takes the same six settings, in the same order, that GetSMTPConfiguration writes back
		/// through its ref arguments.
		/// </summary>
		void SetSMTPConfiguration(string SmtpMailServer,
									string SmtpPassword,
									int SmtpPort,
									string SmtpUser,
									bool UseCredentials,
									bool UseSSL);
		bool IsEmailServerConfigured();
		bool MailSend(WtEmailMessage emailMessage);

		// Punches, timecards and totals
		void ProcessPunches();
		bool UpdateTimecards(int nEmpKey, DateTime dtFrom, DateTime dtTo, int nTempID);
		bool SetWeeklyTotals(int nEmpKey);
		/// <summary>
		/// This overload is bounded by the timecard dates dtTCFirst to dtTCLast; the one above
		/// takes only the employee.
		/// </summary>
		bool SetWeeklyTotals(int nEmpKey, DateTime dtTCFirst, DateTime dtTCLast);
		EmployeeHours[] GetEmployeePayPeriodTotals(int empkey, DateTime dtFromDate, DateTime dtToDate);
		int[] GetWorkForKeyList(int empKey);

		// Approvals
		DateTime[] GetWeekEndsInPayPeriodList(int nPPOffset);
		/// <summary>
		/// Works from an explicit start and end instead of a pay-period offset.
		/// </summary>
		DateTime[] GetWeekEndsInPayPeriodListFromPPInterval(DateTime dtStart, DateTime dtEnd);
		bool DoesEmpNeedToApproveOrReject(int nTargetEmpKey, int nExecEmpKey, int nPPOffset);
		bool DoEmailNotificationOnTimecardApprovalReset(int nEmpKeyOrig, int nEmpKey, DateTime dtWeekStart, DateTime dtDateChangeEffect);
		bool CheckTimecardWeekError(int nEmpKey, DateTime dtWeekStart);
		/// <summary>
		/// Approval and rejection share this call and are told apart by bApproved.
		/// </summary>
		int ApproveTimecard(int nEmpKey, DateTime dtApproveStart, DateTime dtApproveEnd, bool bApproved, string sReason, int nApprover);
	}
}
