// Stand-in for QuickBooks and its SDK (QBSDKILib, the request processor the connector talks to):
// QuickBooks is a host program not to be had here. Plain: a company file is an XML file holding the
// company's lists (employees, wage payroll items) and the time-tracking entries added to it.
// Compiled into Pelmevia.exe (Pelmevia/Pelmevia.csproj); the product's connector is
// Pelmevia.QBConnect (Pelmevia/src/QBConnect).
//
// Setting: the file opened is the one the connector names (registry QuickBooks\Company File Name);
// when it names none, the company file "open in QuickBooks" is the one named by the environment
// variable PELMEVIA_QB_COMPANY_FILE. With neither, or when that file does not exist, QuickBooks is
// not available: BeginSession fails with status 1008.
//
// Company file:
//   <QBCompany>
//     <Employee ListID="80000001-1" FirstName="Ann" MiddleName="B" LastName="Carter" IsActive="true"
//               UseTimeDataToCreatePaychecks="UseTimeData" />
//     <PayrollItemWage ListID="90000001-1" Name="Regular Pay" IsActive="true" />
//     <TimeTracking TxnID="1" TxnDate="2026-12-07" EntityRefListID="80000001-1"
//                   PayrollItemWageRefListID="90000001-1" Duration="PT8H" IsBillable="false" Notes="..." />
//   </QBCompany>
// An element is a record and its attributes are the record's fields (qbXML field names).
// An employee without UseTimeDataToCreatePaychecks is one whose payroll data the application may not see.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace QBSDKILib
{
	/// <summary>
	/// A request that QuickBooks refused, with its status code and message.
	/// </summary>
	public class QBException : Exception
	{
		private int m_nStatusCode;

		public QBException(int nStatusCode, string sMessage)
			: base(sMessage)
		{
			m_nStatusCode = nStatusCode;
		}

		public int StatusCode
		{
			get { return m_nStatusCode; }
		}
	}

	/// <summary>
	/// One application's connection to QuickBooks and its session on a company file.
	/// </summary>
	public class QBSessionManager
	{
		public const string COMPANY_FILE_SETTING = "PELMEVIA_QB_COMPANY_FILE";

		/// <summary>No company file is open (or the one named does not exist).</summary>
		public const int STATUS_NO_COMPANY_FILE = 1008;
		/// <summary>A request names a list id that is not in the company file.</summary>
		public const int STATUS_NOT_FOUND = 3120;
		/// <summary>A request was sent with no session begun.</summary>
		public const int STATUS_NO_SESSION = 3180;

		// qbXML versions this QuickBooks answers
		private static readonly string[] m_sVersions = { "1.0", "1.1", "2.0", "2.1", "3.0", "4.0", "5.0", "6.0", "7.0", "8.0", "13.0" };

		private string m_sCompanyFile = null;

		/// <summary>
		/// QuickBooks asks the user to allow an application the first time it connects; the plain
		/// stand-in allows every application.
		/// </summary>
		public void OpenConnection(string sAppId, string sAppName)
		{
		}

		/// <summary>
		/// Opens sFileName, or with "" the company file open in QuickBooks (the setting).
		/// </summary>
		public void BeginSession(string sFileName)
		{
			string sFile = sFileName;
			if (sFile == null || sFile.Length == 0)
				sFile = Environment.GetEnvironmentVariable(COMPANY_FILE_SETTING);

			if (sFile == null || sFile.Length == 0 || !File.Exists(sFile))
				throw new QBException(STATUS_NO_COMPANY_FILE, "QuickBooks is not available: no QuickBooks company file is open.");

			m_sCompanyFile = sFile;
		}

		public string[] QBXMLVersionsForSession
		{
			get { return m_sVersions; }
		}

		public void EndSession()
		{
			m_sCompanyFile = null;
		}

		public void CloseConnection()
		{
		}

		/// <summary>
		/// Every record of the list sType, each as its fields by name.
		/// </summary>
		public List<Dictionary<string, string>> Query(string sType)
		{
			List<Dictionary<string, string>> records = new List<Dictionary<string, string>>();

			foreach (XmlElement element in Load().DocumentElement.GetElementsByTagName(sType))
			{
				Dictionary<string, string> record = new Dictionary<string, string>();
				foreach (XmlAttribute attribute in element.Attributes)
					record[attribute.Name] = attribute.Value;
				records.Add(record);
			}
			return records;
		}

		/// <summary>
		/// Appends a record to the company file. Fields ending in "RefListID" must name an existing
		/// record's ListID. A TimeTracking record gets the next TxnID, which is returned.
		/// </summary>
		public string Add(string sType, Dictionary<string, string> fields)
		{
			XmlDocument doc = Load();

			foreach (KeyValuePair<string, string> field in fields)
			{
				if (field.Key.EndsWith("RefListID") && FindByListId(doc, field.Value) == null)
					throw new QBException(STATUS_NOT_FOUND, "There is an invalid reference to QuickBooks list id \"" + field.Value + "\" in the " + sType + ".");
			}

			XmlElement element = doc.CreateElement(sType);
			string sTxnId = (doc.DocumentElement.GetElementsByTagName(sType).Count + 1).ToString();
			element.SetAttribute("TxnID", sTxnId);
			foreach (KeyValuePair<string, string> field in fields)
				element.SetAttribute(field.Key, field.Value);
			doc.DocumentElement.AppendChild(element);
			doc.Save(m_sCompanyFile);
			return sTxnId;
		}

		/// <summary>
		/// Sets one field of the list record sListId.
		/// </summary>
		public void Mod(string sType, string sListId, string sField, string sValue)
		{
			XmlDocument doc = Load();
			XmlElement element = FindByListId(doc, sListId);

			if (element == null || element.Name != sType)
				throw new QBException(STATUS_NOT_FOUND, "There is no " + sType + " with list id \"" + sListId + "\" in QuickBooks.");

			element.SetAttribute(sField, sValue);
			doc.Save(m_sCompanyFile);
		}

		private XmlDocument Load()
		{
			if (m_sCompanyFile == null)
				throw new QBException(STATUS_NO_SESSION, "No QuickBooks session has begun.");

			XmlDocument doc = new XmlDocument();
			doc.Load(m_sCompanyFile);
			return doc;
		}

		private static XmlElement FindByListId(XmlDocument doc, string sListId)
		{
			foreach (XmlNode node in doc.DocumentElement.ChildNodes)
			{
				XmlElement element = node as XmlElement;
				if (element != null && element.HasAttribute("ListID") && element.GetAttribute("ListID") == sListId)
					return element;
			}
			return null;
		}
	}
}
