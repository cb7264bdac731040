/*
 * Builds and queues scheduled email notifications for a Windows service. A schedule's ClockId
 * selects one of five checks: odd punch counts on the previous day, tardy arrivals today, or
 * birthdays, hire anniversaries and next reviews falling today. Each check loads its email
 * settings and starts one summary message, then appends a line for each matching active employee.
 * As the settings allow, it also queues a personal message to that employee and files the employee
 * under their manager in a dictionary keyed by manager key. Only when at least one employee
 * matched is the summary closed and queued, followed by one message per manager. A separate path
 * inserts a one-off alert schedule when a run's result flag is false, and a helper writes
 * timestamped lines to a file beside the main log.
 */
using System;
using System.IO;
using System.Text;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Configuration.Install;
using CyvaVik;
using Pelmevia.Generated;
using Pelmevia.DataAccess;
using Pelmevia.Utility;
using Pelmevia.Utility.Email;

namespace PelriNex
{
	public partial class PelriNex : System.ServiceProcess.ServiceBase, CyvaVikRemoteInterface, CyvaVikDataInterface
  {
    /// <summary>
    /// Appends one formatted entry to sFileName in the directory of the main log file. With
    /// bCreateNew the existing file is deleted first, so the entry starts a fresh file. Errors are
    /// logged through WaspLogger instead of thrown, so a failed write never reaches the caller.
    /// </summary>
    private void LogToFile(string sFileName, WtLogLevel level, string strMsg, bool bCreateNew)
    {
      StreamWriter sw = null;
      try
      {
        // Only the directory of the main log is kept. A trailing backslash is added when missing
        // so that the file name joins into a usable path.
        string strFile = Path.GetDirectoryName(WaspLogger.LogFileName);
        if (!strFile.EndsWith("\\")) strFile += "\\";
        strFile += sFileName;
        FileInfo fI = new FileInfo(strFile);
        if (bCreateNew && fI.Exists)
        {
          try
          {
            // A failed delete is only logged, and the code then appends to the old file, so
            // bCreateNew can still yield a file that holds earlier entries.
            fI.Delete();
          }
          catch (Exception exD)
          {
            WaspLogger.Log(WtLogLevel.error, "Exception deleting the file: " + strFile + " - " + exD.Message);
          }
        }
        // Append mode creates the file when it does not exist, so the same call covers both a new
        // and an existing file.
        FileStream fs = new FileStream(strFile, System.IO.FileMode.Append);
        sw = new StreamWriter(fs);
        DateTime dtNow = DateTime.Now;

        // The prefix is local time with zero padding to 4, 2, 2, 2, 2, 2 and 3 digits for year,
        // month, day, hour, minute, second and millisecond. The level name follows, padded to 11
        // characters, which puts the separator bar at a fixed column.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append(dtNow.Year.ToString().PadLeft(4, '0'));
        sb.Append("-");
        sb.Append(dtNow.Month.ToString().PadLeft(2, '0'));
        sb.Append("-");
        sb.Append(dtNow.Day.ToString().PadLeft(2, '0'));
        sb.Append(" ");
        sb.Append(dtNow.Hour.ToString().PadLeft(2, '0'));
        sb.Append(":");
        sb.Append(dtNow.Minute.ToString().PadLeft(2, '0'));
        sb.Append(":");
        sb.Append(dtNow.Second.ToString().PadLeft(2, '0'));
        sb.Append(".");
        sb.Append(dtNow.Millisecond.ToString().PadLeft(3, '0'));
        sb.Append(" ");
        sb.Append(level.ToString().PadRight(11));
        sb.Append(" | ");
        // Each CRLF in the message becomes a newline plus 36 spaces and a bar. The 23 timestamp
        // characters, a space and the 11-character level make 35, and the separator's leading
        // space makes 36, so continuation lines put their bar under the first line's bar.
        sb.Append(strMsg.Replace("\r\n", "\n                                    | "));
        // With this newline and the one WriteLine adds, every entry is followed by a blank line.
        sb.Append("\n");
        sw.WriteLine(sb.ToString());
      }
      catch (Exception exG)
      {
        WaspLogger.Log(WtLogLevel.error, "Exception in LogToFile " + exG.Message);
      }
      finally
      {
        // Closing the writer also closes the FileStream under it. The null check covers a failure
        // that happens before the writer was made.
        if (sw != null)
        {
          sw.Flush();
          sw.Close();
        }
      }
    }

    /// <summary>
    /// Makes the message for one affected employee. The schedule's defaults are loaded, then every
    /// recipient list is emptied and only emp.Email is set.
    /// </summary>
    private WtEmailMessage CreatePersonalNotificationEmail(WtSchedules sch, WtSchedulesEmailSettings objEmailSettings, WtEmployee emp, DateTime dtAppliesTo)
    {
      WtEmailMessage msgEmpMgr = new WtEmailMessage();
      PopulateEmailMessage(sch, ref msgEmpMgr);
      msgEmpMgr.BCC.Clear();
      msgEmpMgr.CC.Clear();
      msgEmpMgr.To.Clear();
      msgEmpMgr.To.Add(emp.Email);
      msgEmpMgr.Subject = objEmailSettings.Subject;
      // The inner body is the date tag, the fixed text, the name as Last,First Middle and the
      // custom text, with the blocks split by blank lines.
      msgEmpMgr.Body = string.Format("{0}\r\n\r\n{1} \r\n{2}\r\n\r\n{3}", "[" + dtAppliesTo.Date.ToShortDateString() + "] ", objEmailSettings.Fixedtext, emp.EmpLname + "," + emp.EmpFname + " " + emp.EmpMname, objEmailSettings.Customtext);
      // This Format wraps the body built on the line above, so the explanation line and the
      // 'Employee:' line come first.
      msgEmpMgr.Body = string.Format("{0}\r\nEmployee:{1}\r\n\r\n{2}", "You received this email because this alert is configured to notify the employee when the alert is triggered.", emp.EmpLname + "," + emp.EmpFname + " " + emp.EmpMname, msgEmpMgr.Body);
      return msgEmpMgr;
    }
    /// <summary>
    /// Starts a summary message that keeps the recipients PopulateEmailMessage sets from the
    /// schedule. Callers add lines with the two Append methods and close with EndNotificationEmail
    /// before queueing. Calling End earlier would put the custom text above the employee names.
    /// </summary>
    private WtEmailMessage BeginNotificationEmail(WtSchedules sch, WtSchedulesEmailSettings objEmailSettings, DateTime dtAppliesTo)
    {
      WtEmailMessage msgEmpMgr = new WtEmailMessage();
      PopulateEmailMessage(sch, ref msgEmpMgr);
      msgEmpMgr.Subject = objEmailSettings.Subject;
      // The date tag uses only the date part, in the current culture's short date format, followed
      // by a blank line and the fixed text.
      msgEmpMgr.Body = string.Format("{0}\r\n\r\n{1} ", "[" + dtAppliesTo.Date.ToShortDateString() + "] ", objEmailSettings.Fixedtext);
      return msgEmpMgr;
    }
    private void AppendEmployeeToNotificationEmail(WtEmployee emp, ref WtEmailMessage msgEmpMgr)
    {
      // Each employee goes on its own line as last name, comma, first name, space, middle name,
      // with no space after the comma.
      msgEmpMgr.Body += string.Format("\r\n{0}", emp.EmpLname + "," + emp.EmpFname + " " + emp.EmpMname);
    }
    private void AppendTextToNotificationEmail(string sLine, ref WtEmailMessage msgEmpMgr)
    {
      msgEmpMgr.Body += string.Format("\r\n{0}", sLine);
    }
    private void EndNotificationEmail(WtSchedulesEmailSettings objEmailSettings, ref WtEmailMessage msgEmpMgr)
    {
      // A blank line separates the employee list from the custom text.
      msgEmpMgr.Body += string.Format("\r\n\r\n{0}", objEmailSettings.Customtext);
    }

    /// <summary>
    /// The collection maps a manager's employee key to the employees reported to that manager, so
    /// each manager gets one message that lists all of them.
    /// </summary>
    private Dictionary<int, List<WtEmployee>> BeginManagerEmployeeCollection()
    {
      Dictionary<int, List<WtEmployee>> hashManagerEmails = new Dictionary<int, List<WtEmployee>>();
      return hashManagerEmails;
    }
    /// <summary>
    /// The first employee for a key creates the list, and later ones are appended in the order the
    /// caller finds them. An employee added twice for the same manager appears twice.
    /// </summary>
    private void AddEmployeeToManagerCollection(int nManagerKey, WtEmployee emp, ref Dictionary<int, List<WtEmployee>> hashManagerEmails)
    {
      if (!hashManagerEmails.ContainsKey(nManagerKey))
      {
        List<WtEmployee> list = new List<WtEmployee>();
        list.Add(emp);
        hashManagerEmails.Add(nManagerKey, list);
      }
      else hashManagerEmails[nManagerKey].Add(emp);
    }
    /// <summary>
    /// Sends one message per manager key in the collection. Each manager is looked up again with
    /// status A and record status 1, and a key that does not resolve to such a record is skipped
    /// without a message.
    /// </summary>
    private void EmailManagerCollection(WtSchedules sch, WtSchedulesEmailSettings objEmailSettings, DateTime dtAppliesTo, Dictionary<int, List<WtEmployee>> hashManagerEmails)
    {
      Dictionary<int, List<WtEmployee>>.Enumerator hashEnum = hashManagerEmails.GetEnumerator();
      while (hashEnum.MoveNext())
      {
        WtEmployee empQ = new WtEmployee();
        empQ.AddKeyField(WtEmployee.FN.emp_key);
        empQ.EmpKey = hashEnum.Current.Key;
        empQ.AddKeyField(WtEmployee.FN.status);
        empQ.Status = "A";
        empQ.AddKeyField(WtEmployee.FN.record_status);
        empQ.RecordStatus = 1;
        if (empQ.Retrieve())
        {
          // The message starts from the summary layout, then its recipients are cleared so that
          // only the manager receives it.
          WtEmailMessage msgEmpMgr = BeginNotificationEmail(sch, objEmailSettings, dtAppliesTo);
          msgEmpMgr.BCC.Clear();
          msgEmpMgr.CC.Clear();
          msgEmpMgr.To.Clear();
          msgEmpMgr.To.Add(empQ.Email);
          // The explanation and the 'Manager:' line go in front of the date tag and fixed text,
          // while the employees and the custom text are appended after them.
          msgEmpMgr.Body = string.Format("{0}\r\nManager:{1}\r\n\r\n{2}", "You received this email because this alert is configured to notify the employees manager when the alert is triggered.", empQ.EmpLname + "," + empQ.EmpFname + " " + empQ.EmpMname, msgEmpMgr.Body);
          KeyValuePair<int, List<WtEmployee>> keyValuePair = hashEnum.Current;
          foreach (WtEmployee emp in keyValuePair.Value)
          {
            AppendEmployeeToNotificationEmail(emp, ref msgEmpMgr);
          }
          EndNotificationEmail(objEmailSettings, ref msgEmpMgr);
          EnqueueEmail(msgEmpMgr, sch);
        }
      }
    }

    /// <summary>
    /// Routes a schedule to its check by ClockId: 1001 odd punches, 1002 tardiness, 1003 birthdays,
    /// 1004 anniversaries, 1005 reviews. Any other ClockId runs nothing and returns false. An
    /// exception is logged here and also returns false.
    /// </summary>
    private bool OnEmailNotificationMSG(WtSchedules sch)
    {
      bool bret = false;
      try
      {
        switch (sch.ClockId)
        {
          case 1001:
            bret = OnProcessEmailNotification_OddPunchesPerDay(sch);
            break;
          case 1002:
            bret = OnProcessEmailNotification_TardyEmployees(sch);
            break;
          case 1003:
            bret = OnProcessEmailNotification_Birthdays(sch);
            break;
          case 1004:
            bret = OnProcessEmailNotification_Anniversaries(sch);
            break;
          case 1005:
            bret = OnProcessEmailNotification_Reviews(sch);
            break;
        }
      }
      catch (Exception exOEM)
      {
        WaspLogger.Log(WtLogLevel.error, "Exception in OnEmailNotificationMSG " + exOEM.Message);
      }
      return bret;
    }

    /// <summary>
    /// Looks up emp's manager into empQ, which is replaced by a new object only when emp is not
    /// null and ManagerKey is above zero. Returns true only when a manager record with status A and
    /// record status 1 is found. For a key of zero or less, empQ stays as the caller passed it and
    /// false is returned.
    /// </summary>
    private bool GetEmployeeManager(WtEmployee emp, ref WtEmployee empQ)
    {
      bool bRet = false;
      try
      {
        if (emp != null && emp.ManagerKey > 0)
        {
          empQ = new WtEmployee();
          empQ.AddKeyField(WtEmployee.FN.emp_key);
          empQ.EmpKey = emp.ManagerKey;
          empQ.AddKeyField(WtEmployee.FN.status);
          empQ.Status = "A";
          empQ.AddKeyField(WtEmployee.FN.record_status);
          empQ.RecordStatus = 1;
          bRet = empQ.Retrieve();
        }
      }
      catch (Exception ex)
      {
        WaspLogger.Log(WtLogLevel.error, "Exception in GetEmployeeManager " + ex.Message);
      }
      return bRet;
    }
    /// <summary>
    /// Loads email settings keyed by schedule type. For type 5 the schedule code is added as a
    /// second key, so other types match on the type alone. Returns false when no row is retrieved
    /// or on an exception.
    /// </summary>
    private bool RetrieveEmailSettingsObject(int nType, int nCode, ref WtSchedulesEmailSettings objSchedEmailSettings)
    {
      bool bRetrieved = false;
      try
      {
        objSchedEmailSettings.AddKeyField(WtSchedulesEmailSettings.FN.schedule_type);
        objSchedEmailSettings.ScheduleType = nType;
        if ( nType == 5 )
        {
          objSchedEmailSettings.AddKeyField(WtSchedulesEmailSettings.FN.schedule_code);
          objSchedEmailSettings.ScheduleCode = nCode;
        }
        bRetrieved = objSchedEmailSettings.Retrieve();
      }
      catch (Exception exAlert2UI)
      {
        WaspLogger.Log(WtLogLevel.error, "Exception in Alert2UI " + exAlert2UI.Message);
      }
      return bRetrieved;
    }
    /// <summary>
    /// Finds active employees whose punch count for yesterday is odd. Both ends of the date range
    /// are yesterday's date, so only that one day is counted.
    /// </summary>
    private bool OnProcessEmailNotification_OddPunchesPerDay(WtSchedules sch)
    {
      bool bret = false;
      try
      {
        DateTime dtStart = DateTime.Now.AddDays(-1).Date;
        DateTime dtEnd = DateTime.Now.AddDays(-1).Date;
        WtSchedulesEmailSettings objSchedEmailSettings = new WtSchedulesEmailSettings();
        RetrieveEmailSettingsObject(5, WASP_CLOCK_TCP_PORT, ref objSchedEmailSettings);
        WtEmailMessage msgEmpMgr = BeginNotificationEmail(sch, objSchedEmailSettings, dtStart.Date);
        Dictionary<int, List<WtEmployee>> hashManagerEmails = BeginManagerEmployeeCollection();


        // The query returns one emp_key row per punch. The inner joins also require the employee
        // to have matching department and group rows, so employees without them never appear.
        WtSqlSelect sqlSel = new WtSqlSelect();
        sqlSel.AddSelectColumn("employee.emp_key");

        StringBuilder sb = new StringBuilder();
        sb.AppendLine(" employee ");
        sb.AppendLine(" INNER JOIN department ON employee.dept_id=department.dept_id ");
        sb.AppendLine(" INNER JOIN groups ON employee.group_id = groups.grp_id ");
        sb.AppendLine(" INNER JOIN attendance_punches ON employee.emp_key = attendance_punches.tc_emp ");
        sb.AppendLine(" LEFT OUTER JOIN employee super ON employee.manager_key=super.emp_key ");
        sb.AppendLine(" LEFT OUTER JOIN employee employee_1 ON employee.manager_key=employee_1.emp_key ");
        sqlSel.AddFromTable(sb.ToString());
        sb = new StringBuilder();
        sqlSel.AddWhereCriteria("tc_date", ">=", dtStart.Date);
        sqlSel.AddWhereCriteria("tc_date", "<=", dtEnd.Date);
        sqlSel.AddWhereCriteria("employee.status", "=", "A", true);
        sqlSel.AddWhereCriteria("employee.record_status", "=", 1);
        WtSqlResults qRes = sqlSel.ExecuteSql();

        // Counts punches per employee. For example, in, out and in again gives 3 and is flagged,
        // while in and out gives 2 and is not.
        Dictionary<int, int> hash = new Dictionary<int, int>();
        for (int x = 0; x < qRes.GetRowCount(); x++)
        {
          int nEmpKey = qRes.GetValueAsInt("emp_key", x);
          if (hash.ContainsKey(nEmpKey))
            hash[nEmpKey]++;
          else
            hash.Add(nEmpKey, 1);
        }
        int nCount = 0;
        Dictionary<int, int>.Enumerator hashEnum = hash.GetEnumerator();
        while (hashEnum.MoveNext())
        {
          int nEmpKey = hashEnum.Current.Key;
          int nVal = hashEnum.Current.Value;
          if ((nVal % 2) == 1)//1,3,5
          {
            WtEmployee emp = new WtEmployee();
            emp.AddKeyField(WtEmployee.FN.emp_key);
            emp.EmpKey = nEmpKey;
            emp.AddKeyField(WtEmployee.FN.status);
            emp.Status = "A";
            emp.AddKeyField(WtEmployee.FN.record_status);
            emp.RecordStatus = 1;
            // The employee is fetched again with status A and record status 1. A key that does not
            // retrieve is neither counted nor mailed.
            if (emp.Retrieve())
            {
              nCount++;
              AppendEmployeeToNotificationEmail(emp, ref msgEmpMgr);
              if (emp.Email != null && emp.Email != "" && objSchedEmailSettings.NotifyEffectedEmployee)
              {
                WtEmailMessage msgEmp = CreatePersonalNotificationEmail(sch, objSchedEmailSettings, emp, dtStart.Date);
                EnqueueEmail(msgEmp, sch);
              }
              if (objSchedEmailSettings.NotifyEmployeeManager)
              {
                WtEmployee empQ = new WtEmployee();
                // A manager is collected only when their email is non-empty and is not already a
                // recipient of the summary, since that person already sees the full list there.
                if (GetEmployeeManager(emp, ref empQ) && empQ.Email != null && empQ.Email != "" && !msgEmpMgr.To.Contains(empQ.Email))
                {
                  AddEmployeeToManagerCollection(empQ.EmpKey, emp, ref hashManagerEmails);
                }
              }
            }
          }
        }

        // Personal messages go out inside the loop, but the summary and the manager messages are
        // queued only when at least one employee matched. With no match nothing else is sent.
        if (nCount != 0)
        {
          EndNotificationEmail(objSchedEmailSettings, ref msgEmpMgr);
          EnqueueEmail(msgEmpMgr, sch);
          EmailManagerCollection(sch, objSchedEmailSettings, dtStart.Date, hashManagerEmails);
        }
        bret = true;
      }
      catch (Exception exOr)
      {
        WaspLogger.Log(WtLogLevel.error, "Exception in OnProcessEmailNotification_OddPunchesPerDay " + exOr.Message);
      }
      return bret;
    }

    /// <summary>
    /// Flags employees whose in time today is later than their schedule by more than their group's
    /// grace minutes, reading rows for today's date from the vTardy view.
    /// </summary>
    private bool OnProcessEmailNotification_TardyEmployees(WtSchedules sch)
    {
      bool bret = false;
      try
      {
        int nCount = 0;
        DateTime dtTimecardDate = DateTime.Now.Date;
        DateTime dtStart = DateTime.Now.Date;
        WtSchedulesEmailSettings objSchedEmailSettings = new WtSchedulesEmailSettings();
        RetrieveEmailSettingsObject(5, 1002, ref objSchedEmailSettings);
        WtEmailMessage msgEmpMgr = BeginNotificationEmail(sch, objSchedEmailSettings, dtStart.Date);
        Dictionary<int, List<WtEmployee>> hashManagerEmails = BeginManagerEmployeeCollection();

        WtSqlCmd sqlSel = new WtSqlCmd();
        sqlSel.AddTable("vTardy");
        sqlSel.AddSelectColumn("InTime");
        sqlSel.AddSelectColumn("emp_key");
        sqlSel.AddSelectColumn("grp_in_grace");
        sqlSel.AddSelectColumn("ScheduleTime");
        sqlSel.AddSelectColumn("tc_date");
        sqlSel.AddWhereCriteria("tc_date", "=", dtTimecardDate.Date);
        WtSqlResults qRes = sqlSel.ExecuteSql();
        for (int idx = 0; idx < qRes.RowCount; idx++)
        {
          DateTime dtInTime = qRes.GetValueAsDateTime("InTime", idx);
          DateTime dtTcDate = qRes.GetValueAsDateTime("tc_date", idx);
          DateTime dtSchedIn = qRes.GetValueAsDateTime("ScheduleTime", idx);
          int nGraceMins = qRes.GetValueAsInt("grp_in_grace", idx);
          int nEmpKey = qRes.GetValueAsInt("emp_key", idx);

          // Both times are moved to one fixed date so that the difference uses only the time of
          // day, whatever dates the columns hold.
          DateTime dtInTimeT = new DateTime(2000, 01, 01, dtInTime.Hour, dtInTime.Minute, dtInTime.Second);
          DateTime dtSchedInT = new DateTime(2000, 01, 01, dtSchedIn.Hour, dtSchedIn.Minute, dtSchedIn.Second);
          TimeSpan ts = dtInTimeT - dtSchedInT;
          // A timecard may exist for this employee and date with a scheduled in time later than
          // the minimum SQL date. In that case its time replaces the view's ScheduleTime as the
          // reference.
          WtTimecards tcSched = new WtTimecards();
          tcSched.AddKeyField(WtTimecards.FN.tc_emp);
          tcSched.TcEmp = nEmpKey;
          tcSched.AddKeyField(WtTimecards.FN.tc_date);
          tcSched.TcDate = Members.DateTimeToTcDate(dtTcDate);
          if (tcSched.Retrieve())
          {
            DateTime dtTimecardSchedIn = new DateTime(2000, 01, 01, tcSched.TcSchedIn.Hour, tcSched.TcSchedIn.Minute, tcSched.TcSchedIn.Second);
            if (tcSched.TcSchedIn > Members.MinSqlDateTime)
            {
              ts = dtInTimeT - dtTimecardSchedIn;
            }
          }
          // The test is strict. With a schedule of 08:00, an in time of 08:07 and 5 grace minutes,
          // 7 > 5 flags the employee, while an arrival at 08:05 gives 5 and does not.
          if (ts.TotalMinutes > nGraceMins)
          {
            WtEmployee emp = new WtEmployee();
            emp.AddKeyField(WtEmployee.FN.emp_key);
            emp.EmpKey = nEmpKey;
            emp.AddKeyField(WtEmployee.FN.status);
            emp.Status = "A";
            emp.AddKeyField(WtEmployee.FN.record_status);
            emp.RecordStatus = 1;
            if (emp.Retrieve())
            {
              WtGroups objGrp = new WtGroups();
              objGrp.AddKeyField(WtGroups.FN.grp_id);
              objGrp.GrpId = emp.GroupId;
              // A late employee is reported only when their group has tardy notification set to 1.
              // A group that does not retrieve also leaves the employee out.
              if (objGrp.Retrieve() && objGrp.GrpTardyNotification == 1)
              {
                nCount++;
                AppendEmployeeToNotificationEmail(emp, ref msgEmpMgr);
                if (emp.Email != null && emp.Email != "" && objSchedEmailSettings.NotifyEffectedEmployee)
                {
                  WtEmailMessage msgEmp = CreatePersonalNotificationEmail(sch, objSchedEmailSettings, emp, dtStart.Date);
                  EnqueueEmail(msgEmp, sch);
                }
                if (objSchedEmailSettings.NotifyEmployeeManager)
                {
                  WtEmployee empQ = new WtEmployee();
                  if (GetEmployeeManager(emp, ref empQ) && empQ.Email != null && empQ.Email != "" && !msgEmpMgr.To.Contains(empQ.Email))
                  {
                    AddEmployeeToManagerCollection(empQ.EmpKey, emp, ref hashManagerEmails);
                  }
                }
              }
            }
          }
        }

        if (nCount != 0)
        {
          EndNotificationEmail(objSchedEmailSettings, ref msgEmpMgr);
          EnqueueEmail(msgEmpMgr, sch);
          EmailManagerCollection(sch, objSchedEmailSettings, dtStart.Date, hashManagerEmails);
        }
        bret = false;
      }
      catch (Exception exOr)
      {
        WaspLogger.Log(WtLogLevel.error, "Exception in OnProcessEmailNotification_TardyEmployees " + exOr.Message);
      }
      return bret;
    }

    /// <summary>
    /// Reports active employees whose birthday falls today; only the month and day of BirthDate
    /// count.
    /// </summary>
    private bool OnProcessEmailNotification_Birthdays(WtSchedules sch)
    {
      bool bret = false;
      try
      {
        int nCount = 0;
        DateTime dtTimecardDate = DateTime.Now.Date;
        WtSchedulesEmailSettings objSchedEmailSettings = new WtSchedulesEmailSettings();
        RetrieveEmailSettingsObject(5, 1003, ref objSchedEmailSettings);
        WtEmailMessage msgEmpMgr = BeginNotificationEmail(sch, objSchedEmailSettings, dtTimecardDate);
        Dictionary<int, List<WtEmployee>> hashManagerEmails = BeginManagerEmployeeCollection();

        WtEmployee empQ = new WtEmployee();
        empQ.AddKeyField(WtEmployee.FN.record_status);
        empQ.RecordStatus = 1;
        empQ.AddKeyField(WtEmployee.FN.status);
        empQ.Status = "A";
        // With record status 1 and status A set as key fields, the list holds the active
        // employees.
        List<WtEmployee> list = empQ.RetrieveArray();
        foreach (WtEmployee emp in list)
        {
          // The day is clamped to the length of that month in the current year, so a birthday on
          // day 29 of February is matched on day 28 in a year that lacks it.
          int nBirthDay = Math.Min(emp.BirthDate.Date.Day, DateTime.DaysInMonth(DateTime.Now.Year, emp.BirthDate.Date.Month));
          DateTime empBirthday = new DateTime(DateTime.Now.Year, emp.BirthDate.Date.Month, nBirthDay);
          if (DateTime.Now.Date == empBirthday)
          {
            nCount++;
            AppendEmployeeToNotificationEmail(emp, ref msgEmpMgr);
            if (emp.Email != null && emp.Email != "" && objSchedEmailSettings.NotifyEffectedEmployee)
            {
              WtEmailMessage msgEmp = CreatePersonalNotificationEmail(sch, objSchedEmailSettings, emp, dtTimecardDate);
              EnqueueEmail(msgEmp, sch);
            }
            if (objSchedEmailSettings.NotifyEmployeeManager)
            {
              WtEmployee empQ1 = new WtEmployee();
              if (GetEmployeeManager(emp, ref empQ1) && empQ1.Email != null && empQ1.Email != "" && !msgEmpMgr.To.Contains(empQ1.Email))
              {
                AddEmployeeToManagerCollection(empQ1.EmpKey, emp, ref hashManagerEmails);
              }
            }
          }
        }
        if (nCount != 0)
        {
          EndNotificationEmail(objSchedEmailSettings, ref msgEmpMgr);
          EnqueueEmail(msgEmpMgr, sch);
          EmailManagerCollection(sch, objSchedEmailSettings, dtTimecardDate, hashManagerEmails);
        }
        bret = true;
      }
      catch (Exception exOr)
      {
        WaspLogger.Log(WtLogLevel.error, "Exception in OnProcessEmailNotification_Birthdays " + exOr.Message);
      }
      return bret;
    }

    /// <summary>
    /// Reports active employees whose StartDate month and day match today, with the same day
    /// clamping as for birthdays. An employee whose start date is today also matches.
    /// </summary>
    private bool OnProcessEmailNotification_Anniversaries(WtSchedules sch)
    {
      bool bret = false;
      try
      {
        int nCount = 0;
        DateTime dtTimecardDate = DateTime.Now.Date;
        WtSchedulesEmailSettings objSchedEmailSettings = new WtSchedulesEmailSettings();
        RetrieveEmailSettingsObject(5, 1004, ref objSchedEmailSettings);
        WtEmailMessage msgEmpMgr = BeginNotificationEmail(sch, objSchedEmailSettings, dtTimecardDate);
        Dictionary<int, List<WtEmployee>> hashManagerEmails = BeginManagerEmployeeCollection();

        WtEmployee empQ = new WtEmployee();
        empQ.AddKeyField(WtEmployee.FN.record_status);
        empQ.RecordStatus = 1;
        empQ.AddKeyField(WtEmployee.FN.status);
        empQ.Status = "A";
        List<WtEmployee> list = empQ.RetrieveArray();
        foreach (WtEmployee emp in list)
        {
          int nAnnDay = Math.Min(emp.StartDate.Date.Day, DateTime.DaysInMonth(DateTime.Now.Year, emp.StartDate.Date.Month));
          DateTime empAnnDay = new DateTime(DateTime.Now.Year, emp.StartDate.Date.Month, nAnnDay);
          if (DateTime.Now.Date == empAnnDay.Date)
          {
            nCount++;
            AppendEmployeeToNotificationEmail(emp, ref msgEmpMgr);
            if (emp.Email != null && emp.Email != "" && objSchedEmailSettings.NotifyEffectedEmployee)
            {
              WtEmailMessage msgEmp = CreatePersonalNotificationEmail(sch, objSchedEmailSettings, emp, dtTimecardDate);
              EnqueueEmail(msgEmp, sch);
            }
            if (objSchedEmailSettings.NotifyEmployeeManager)
            {
              WtEmployee empQ1 = new WtEmployee();
              if (GetEmployeeManager(emp, ref empQ1) && empQ1.Email != null && empQ1.Email != "" && !msgEmpMgr.To.Contains(empQ1.Email))
              {
                AddEmployeeToManagerCollection(empQ1.EmpKey, emp, ref hashManagerEmails);
              }
            }
          }
        }
        if (nCount != 0)
        {
          EndNotificationEmail(objSchedEmailSettings, ref msgEmpMgr);
          EnqueueEmail(msgEmpMgr, sch);
          EmailManagerCollection(sch, objSchedEmailSettings, dtTimecardDate, hashManagerEmails);
        }
        bret = true;
      }
      catch (Exception exOr)
      {
        WaspLogger.Log(WtLogLevel.error, "Exception in OnProcessEmailNotification_Anniversaries " + exOr.Message);
      }
      return bret;
    }
    /// <summary>
    /// Reports active employees whose NextReview month and day match today. The year of NextReview
    /// is replaced by the current one, so a review date from an earlier year still matches on that
    /// day each year.
    /// </summary>
    private bool OnProcessEmailNotification_Reviews(WtSchedules sch)
    {
      bool bret = false;
      try
      {
        int nCount = 0;
        DateTime dtTimecardDate = DateTime.Now.Date;
        WtSchedulesEmailSettings objSchedEmailSettings = new WtSchedulesEmailSettings();
        RetrieveEmailSettingsObject(5, 1005, ref objSchedEmailSettings);
        WtEmailMessage msgEmpMgr = BeginNotificationEmail(sch, objSchedEmailSettings, dtTimecardDate.Date);
        Dictionary<int, List<WtEmployee>> hashManagerEmails = BeginManagerEmployeeCollection();

        WtEmployee empQ = new WtEmployee();
        empQ.AddKeyField(WtEmployee.FN.record_status);
        empQ.RecordStatus = 1;
        empQ.AddKeyField(WtEmployee.FN.status);
        empQ.Status = "A";
        List<WtEmployee> list = empQ.RetrieveArray();
        foreach (WtEmployee emp in list)
        {
          int nReviewDay = Math.Min(emp.NextReview.Date.Day, DateTime.DaysInMonth(DateTime.Now.Year, emp.NextReview.Date.Month));
          DateTime empNextReviewDay = new DateTime(DateTime.Now.Year, emp.NextReview.Date.Month, nReviewDay);
          if (DateTime.Now.Date == empNextReviewDay)
          {
            nCount++;
            AppendEmployeeToNotificationEmail(emp, ref msgEmpMgr);
            if (emp.Email != null && emp.Email != "" && objSchedEmailSettings.NotifyEffectedEmployee)
            {
              WtEmailMessage msgEmp = CreatePersonalNotificationEmail(sch, objSchedEmailSettings, emp, dtTimecardDate.Date);
              EnqueueEmail(msgEmp, sch);
            }
            if (objSchedEmailSettings.NotifyEmployeeManager)
            {
              WtEmployee empQ1 = new WtEmployee();
              if (GetEmployeeManager(emp, ref empQ1) && empQ1.Email != null && empQ1.Email != "" && !msgEmpMgr.To.Contains(empQ1.Email))
              {
                AddEmployeeToManagerCollection(empQ1.EmpKey, emp, ref hashManagerEmails);
              }
            }
          }
        }
        if (nCount != 0)
        {
          EndNotificationEmail(objSchedEmailSettings, ref msgEmpMgr);
          EnqueueEmail(msgEmpMgr, sch);
          EmailManagerCollection(sch, objSchedEmailSettings, dtTimecardDate, hashManagerEmails);
        }
        bret = true;
      }
      catch (Exception exOr)
      {
        WaspLogger.Log(WtLogLevel.error, "Exception in OnProcessEmailNotification_Reviews " + exOr.Message);
      }
      return bret;
    }

    /// <summary>
    /// After a schedule run, creates a one-off Alert schedule when the run's result flag is false.
    /// Notification, Alert and LightsOutPolicyReport schedules, and any run where bret is true,
    /// return true at once without touching the database.
    /// </summary>
    private bool OnResultProcessNotification(WtSchedules sch, bool bret)
    {
      if (sch.Type == (int)ScheduleType.Notification || sch.Type == (int)ScheduleType.Alert || sch.Type == (int)ScheduleType.LightsOutPolicyReport || bret) return true;

      SqlConnection Conn = null;
      SqlTransaction Trans = null;
      bool bResult = false;
      try
      {
        // The settings read, the alert count and the insert all run on this one connection and
        // transaction.
        Conn = WtDbConnectionMgr.GetSqlConnection();
        Trans = Conn.BeginTransaction();
        WtSchedulesEmailSettings objSchedEmailSettings = new WtSchedulesEmailSettings();
        objSchedEmailSettings.AddKeyField(WtSchedulesEmailSettings.FN.schedule_type);
        objSchedEmailSettings.ScheduleType = sch.Type;
        // As in RetrieveEmailSettingsObject, the ClockId is used as the schedule code only for
        // type 5.
        if (sch.Type == 5)
        {
          objSchedEmailSettings.AddKeyField(WtSchedulesEmailSettings.FN.schedule_code);
          objSchedEmailSettings.ScheduleCode = sch.ClockId;
        }
        if (objSchedEmailSettings.Retrieve(Conn,Trans))
        {
          // Settings that are disabled, or not at record status 1, roll back and still return
          // true. Settings that do not retrieve return false.
          if (objSchedEmailSettings.Enabled && 1 == objSchedEmailSettings.RecordStatus)
          {
            WtSqlCmd sqlAlerts = new WtSqlCmd();
            sqlAlerts.AddTable("schedules");
            sqlAlerts.AddSelectColumn("count(*) as alerts");
            sqlAlerts.AddWhereCriteria(WtSchedules.FN.type, "=", (int)ScheduleType.Alert);
            sqlAlerts.AddWhereCriteria(WtSchedules.FN.clock_id, "=", sch.ScheduleId);
            sqlAlerts.AddWhereCriteria("active", "=", (int)WTSCHEDULESTATUS.ACTIVE);
            WtSqlResults qAlerts = sqlAlerts.ExecuteSql(Conn, Trans);
            // At most one alert schedule waits to run for each source schedule. If an active Alert
            // row with clock_id equal to this ScheduleId exists, nothing is added; a run alert is
            // made inactive, so a later failure gets an alert of its own.
            if (qAlerts.GetValueAsInt("alerts", 0) == 0)
            {
              WtSchedules objAlert = new WtSchedules();
              objAlert.Active = 1;
              // The new alert's ClockId holds the source schedule's ScheduleId, the same column
              // the count above filters on.
              objAlert.ClockId = sch.ScheduleId;
              objAlert.Description = "SYSTEM EMAIL ALERT";
              objAlert.Frequency = (int)ScheduleFreq.NonRecurring;
              objAlert.LastRun = DateTime.MinValue;
              // The alert is set about one minute after the server time with the seconds field
              // cleared, so 10:15:42 becomes 10:16:42 and then 10:16:00.
              DateTime dtNow = Members.GetServerTime();
              dtNow = dtNow.AddMinutes(1);
              objAlert.ScheduleTime = dtNow.AddSeconds(-dtNow.Second);
              objAlert.Type = (int)ScheduleType.Alert;
              objAlert.FileName = "";
              objAlert.Insert(Conn, Trans);
              Trans.Commit();
            }
          }
          else
          {
            Trans.Rollback();
          }
          bResult = true;
        }
      }
      catch (Exception exProc)
      {
        bResult = false;
        WaspLogger.Log(WtLogLevel.error, "Exception in ProcessNotification " + exProc.Message);
        // On an exception the transaction is rolled back if one was begun, and false is returned.
        if (Trans != null) Trans.Rollback();
      }
      finally
      {
        if ( Conn != null ) Conn.Close();
      }
      return bResult;
    }
    /// <summary>
    /// Returns the email of the employee with this key. The match is on emp_key alone, so inactive
    /// records are found too. An empty string means no match or an exception.
    /// </summary>
    private string GetUserEmail(int nEmpKey)
    {
      string sRet = "";
      try
      {
        WtEmployee emp = new WtEmployee();
        emp.AddKeyField(WtEmployee.FN.emp_key);
        emp.EmpKey = nEmpKey;
        if (emp.Retrieve())
        {
          sRet = emp.Email;
        }
      }
      catch (Exception exDevEvent)
      {
        WaspLogger.Log(WtLogLevel.error, "Exception in GetUserEmail " + exDevEvent.Message);
      }
      return sRet;
    }
  }
}
