using System;
using System.Collections.Generic;

namespace Pelmevia.Utility.Email
{
	/// <summary>
	/// A message to send: recipients, sender, subject, body and files to attach (paths on the
	/// machine that sends it). Queued by the service and passed to it over remoting.
	/// ScheduleID is the schedule that produced the message (0 for none).
	/// </summary>
	[Serializable]
	public class WtEmailMessage
	{
		List<string> m_To = new List<string>();
		List<string> m_CC = new List<string>();
		List<string> m_BCC = new List<string>();
		List<string> m_Attachments = new List<string>();
		string m_sFrom = string.Empty;
		string m_sSubject = string.Empty;
		string m_sBody = string.Empty;
		int m_nScheduleID = 0;

		public List<string> To
		{
			get { return m_To; }
		}

		public List<string> CC
		{
			get { return m_CC; }
		}

		public List<string> BCC
		{
			get { return m_BCC; }
		}

		/// <summary>Paths of the files to attach.</summary>
		public List<string> Attachments
		{
			get { return m_Attachments; }
		}

		public string From
		{
			get { return m_sFrom; }
			set { m_sFrom = value; }
		}

		public string Subject
		{
			get { return m_sSubject; }
			set { m_sSubject = value; }
		}

		public string Body
		{
			get { return m_sBody; }
			set { m_sBody = value; }
		}

		public int ScheduleID
		{
			get { return m_nScheduleID; }
			set { m_nScheduleID = value; }
		}

		/// <summary>
		/// Puts the address in the message by its role (a WEmailAddress.AddressType): FROM
		/// becomes the sender, TO/CC/BCC are added to their list unless already there. Empty
		/// addresses and unknown roles are left out.
		/// </summary>
		public static void PushEmailParam(int addressType, string email, ref WtEmailMessage msg)
		{
			if (msg == null || string.IsNullOrEmpty(email) || email.Trim().Length == 0)
			{
				return;
			}

			string sAddress = email.Trim();
			switch (addressType)
			{
				case (int)WEmailAddress.AddressType.FROM:
					msg.From = sAddress;
					break;
				case (int)WEmailAddress.AddressType.TO:
					AddOnce(msg.To, sAddress);
					break;
				case (int)WEmailAddress.AddressType.CC:
					AddOnce(msg.CC, sAddress);
					break;
				case (int)WEmailAddress.AddressType.BCC:
					AddOnce(msg.BCC, sAddress);
					break;
			}
		}

		static void AddOnce(List<string> list, string address)
		{
			if (!list.Contains(address))
			{
				list.Add(address);
			}
		}
	}
}
