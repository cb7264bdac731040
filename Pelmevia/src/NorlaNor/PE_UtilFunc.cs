/*
 * Static helpers for a payroll export read timecards, absences, totals rows, groups, employees and
 * payroll codes through the data-access classes, and turn them into minutes per bucket, per day or
 * per pay period. Those minutes are then formatted as fixed-width text or built into time-tracking
 * entries. Scheduled minutes come from the seven start/end pairs on a group row, each mapped to a
 * weekday by its offset from the system's first day of the week; they feed the salary-override and
 * scheduled-export paths. The shared static m_sPayollCode must be set before PE_PayrollCode and
 * PE_PostFormatDouble run, because it changes how codes are resolved and how numbers print. Field
 * text goes through PE_PreformatField (minutes to hours), a cut-and-pad pass, PE_PostFormatField,
 * and a second cut-and-pad pass. Most methods catch every exception, log it and return their
 * defaults, so a failure shows up as zeros or empty strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Pelmevia.NorlaNor.Rules;
using Pelmevia.DataAccess;
using Pelmevia.QBConnect;
using Pelmevia.Generated;
using Pelmevia.Utility;
using Pelmevia.DataAccess;


namespace Pelmevia.NorlaNor
{
    /// <summary>
    /// Holds no instance state. Every member is static, and the only shared field is m_sPayollCode,
    /// which formatting and payroll code resolution read on each call. The methods build on each
    /// other in three layers: lookups of codes, names and schedules; collectors that turn
    /// timecards, absences and totals into minutes per bucket or per code; and formatters that turn
    /// those minutes into export text or time-tracking entries.
    /// </summary>
    public sealed class PE_UtilFunc
    {
        /// <summary>
        /// The selected payroll export format code. It is read by PE_PostFormatDouble and
        /// PE_PayrollCode to switch number formatting and how payroll codes are resolved; "B" uses
        /// group payroll code IDs directly.
        /// </summary>
        public static string m_sPayollCode = "";

        /// <summary>
        /// Fills dtFrom and dtTo with the bounds of the pay period chosen by nPayPeriodSpec;
        /// CyvaVik.Members.GetPayPeriod does the calculation. Failures are logged at Fatal level
        /// and not rethrown, so a caller should check the dates against DateTime.MinValue before
        /// using them as a range.
        /// </summary>
        public static void PE_PayrollPP(int nPayPeriodSpec, ref DateTime dtFrom, ref DateTime dtTo)
        {
            try
            {
                // Clears both dates first so a failing lookup leaves MinValue and not the caller's
                // values.
                dtFrom = DateTime.MinValue;
                dtTo = DateTime.MinValue;

                CyvaVik.Members.GetPayPeriod(nPayPeriodSpec, ref dtFrom, ref dtTo);
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }
        }


        /// <summary>
        /// Decides whether a computed field value carries anything worth exporting. Only
        /// minute-count fields, parsed as integers, and payroll-code fields contribute; every other
        /// field gives false. A decimal string such as "7.50" makes Convert.ToInt32 throw, so this
        /// method expects raw minute counts and not text that has already been through
        /// PE_FormatTime.
        /// </summary>
        public static bool PE_ValueHasHours(PE_Field fld, string sVal)
        {
            bool bRetVal = false;
            int nVal = 0;
            string sPC = "";

            try
            {
                // The field is identified by the text of its FieldName property, converted by
                // PEFieldFromString; the enumeration member it returns selects the branch below.
                PE_FieldList.PEFields ff =
                    PE_FieldList.PEFieldFromString(fld.Properties[PE_PropList.PEProperties.FieldName]);

                switch (ff)
                {
                    // Minute-count fields must hold a whole number in string form. For example,
                    // "480" gives nVal 480 and true; "0" and "-30" give false; "7.50" throws in
                    // Convert.ToInt32 and ends as false through the catch.
                    case PE_FieldList.PEFields.Sch_Hrs_PP:
                        nVal = Convert.ToInt32(sVal);
                        break;
                    case PE_FieldList.PEFields.Sch_Hrs_Day:
                        nVal = Convert.ToInt32(sVal);
                        break;
                    // Payroll-code fields are judged only by whether their text is non-empty, so a
                    // code such as "0" still counts as having hours.
                    case PE_FieldList.PEFields.PayrollCode_Reg:
                        sPC = sVal;
                        break;
                    case PE_FieldList.PEFields.PayrollCode_OT:
                        sPC = sVal;
                        break;
                    case PE_FieldList.PEFields.PayrollCode_OT2:
                        sPC = sVal;
                        break;
                    case PE_FieldList.PEFields.Reg_Hrs_PP:
                        nVal = Convert.ToInt32(sVal);
                        break;
                    case PE_FieldList.PEFields.OT_Hrs_PP:
                        nVal = Convert.ToInt32(sVal);
                        break;
                    case PE_FieldList.PEFields.OT2_Hrs_PP:
                        nVal = Convert.ToInt32(sVal);
                        break;
                    case PE_FieldList.PEFields.Reg_Hrs_Day:
                        nVal = Convert.ToInt32(sVal);
                        break;
                    case PE_FieldList.PEFields.OT_Hrs_Day:
                        nVal = Convert.ToInt32(sVal);
                        break;
                    case PE_FieldList.PEFields.OT2_Hrs_Day:
                        nVal = Convert.ToInt32(sVal);
                        break;
                    case PE_FieldList.PEFields.Abs_Hrs_PP:
                        nVal = Convert.ToInt32(sVal);
                        break;
                    case PE_FieldList.PEFields.Abs_Hrs_Day:
                        nVal = Convert.ToInt32(sVal);
                        break;
                    case PE_FieldList.PEFields.Abs_PayrollCode:
                        sPC = sVal;
                        break;
                    // These fields and any field not listed, such as EmployeeID or EmployeeName,
                    // leave nVal at 0 and sPC empty. The method returns false for them whatever
                    // sVal holds.
                    case PE_FieldList.PEFields.Unknown:
                        break;
                    case PE_FieldList.PEFields.CompanyID:
                        break;
                    case PE_FieldList.PEFields.BatchId:
                        break;
                    case PE_FieldList.PEFields.AbsencesPerPayPeriod:
                        break;
                    case PE_FieldList.PEFields.EZPayAbsencesPerPayPeriod:
                        break;
                    case PE_FieldList.PEFields.DepartmentCode:
                        break;
                    case PE_FieldList.PEFields.GroupName:
                        break;
                    case PE_FieldList.PEFields.TipAmount:
                        break;
                    case PE_FieldList.PEFields.PaidAbsencesPerPayPeriod:
                        break;
                    case PE_FieldList.PEFields.GenericAbsencePerPayPeriod:
                        break;
                    case PE_FieldList.PEFields.PayPeriodStartDate:
                        break;
                    case PE_FieldList.PEFields.PayPeriodEndDate:
                        break;
                    default:
                        break;
                }

                // A field counts as having hours when its numeric value is above zero or its
                // payroll code text is not empty. A value that fails to parse is logged and
                // reported as false.
                if (nVal > 0 || sPC != "")
                {
                    bRetVal = true;
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Debug,
                    e.Message);
            }

            return bRetVal;
        }

        /// <summary>
        /// Applies one fixed-width pass to sVal in place: it cuts the text to nLen characters, then
        /// left-pads it to nLen with the first character of the filler. A string already nLen long
        /// passes through unchanged. With nLen 0, PadLeft receives 0 and cannot shorten anything. A
        /// negative nLen with a filler makes PadLeft throw. This overload has no catch, so that
        /// exception, or one from a null sVal or null filler, reaches the calling overload's catch
        /// block.
        /// </summary>
        public static void PE_FormatField(ref string sVal, string sFiller, int nLen)
        {
            int nLenToUse = nLen;
            // Truncates to the fixed width first. Padding happens only when a filler is given, and
            // a zero width leaves the length unchanged.
            if (nLenToUse > 0 && sVal.Length > nLenToUse)
            {
                sVal = sVal.Substring(0, nLenToUse);
            }

            //fill
            if (sFiller != "")
            {
                string sTmp = sVal;
                // Left-pads with the first filler character only, so numbers align right. For
                // example, "7.50" with width 6 and "0" gives "007.50".
                sTmp = sTmp.PadLeft(nLenToUse, sFiller[0]);
                sVal = sTmp;
            }
        }

        /// <summary>
        /// Formats one exported field using its FixedWidth and FixedWidthFill properties. The order
        /// of steps is fixed. PE_PreformatField turns minutes into hours text, the text is cut and
        /// padded, PE_PostFormatField may rewrite it (for example to an empty string for zero, or
        /// to "8." for a whole number), and a second cut-and-pad brings the rewritten text back to
        /// width.
        /// </summary>
        public static void PE_FormatField(ref string sVal, PE_Field fld)
        {
            try
            {
                string sFiller = fld.Properties[PE_PropList.PEProperties.FixedWidthFill];
                // A filler written in quotes has its quotes stripped, which allows a space as the
                // filler.
                if (sFiller.IndexOf("\"") == 0 && sFiller.LastIndexOf("\"") == sFiller.Length - 1)
                {
                    // For example, a FixedWidthFill made of a quote, a space and a quote becomes a
                    // single space. A value that is one quote character alone passes both tests;
                    // Substring(1, -1) then throws, the catch logs it, and sVal is left as passed
                    // in.
                    sFiller = sFiller.Substring(1, sFiller.Length - 2);
                }

                string sLen = fld.Properties[PE_PropList.PEProperties.FixedWidth];
                // An empty FixedWidth means no width limit. A non-numeric width throws in
                // Convert.ToInt32, and the catch leaves sVal unformatted.
                int nLen = (sLen != "") ? Convert.ToInt32(sLen) : 0;


                //prepare any time field
                PE_PreformatField(ref sVal, fld);


                // The first pass gives the hours text the column width before PE_PostFormatField
                // sees it. The EmployeeName realignment depends on this, because it keeps whatever
                // length it receives.
                PE_FormatField(ref sVal, sFiller, nLen);

                //prepare any data type field
                PE_PostFormatField(ref sVal, fld);

                // The second pass restores the width after the post step may have shortened or
                // emptied the value. For example, with width 6 and filler "0", a zero value goes
                // "0.00", then "000.00", then "" after PE_PostFormatDouble, and finally "000000".
                PE_FormatField(ref sVal, sFiller, nLen);
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }
        }

        /// <summary>
        /// Formats a two-part field. s1 uses FixedWidth1 and FixedWidthFill1; s2 uses FixedWidth2
        /// and FixedWidthFill2. Only s2 goes through the minutes-to-hours and post-format steps, so
        /// s1 is only cut and padded. Unlike the single-field overload, the filler text is used
        /// without quote stripping. s2 is padded once before PE_PostFormatField and not again
        /// after, so a value blanked by the post step stays empty.
        /// </summary>
        public static void PE_FormatPairField(ref string s1, ref string s2, PE_Field fld)
        {
            try
            {
                string sFiller = fld.Properties[PE_PropList.PEProperties.FixedWidthFill1];
                int nLen1 = (fld.Properties[PE_PropList.PEProperties.FixedWidth1] != "") ?
                    Convert.ToInt32(fld.Properties[PE_PropList.PEProperties.FixedWidth1]) : 0;

                string sFiller2 = fld.Properties[PE_PropList.PEProperties.FixedWidthFill2];
                int nLen2 = (fld.Properties[PE_PropList.PEProperties.FixedWidth2] != "") ?
                    Convert.ToInt32(fld.Properties[PE_PropList.PEProperties.FixedWidth2]) : 0;


                //prepare any time field
                PE_PreformatField(ref s2, fld);

                // s1 and s2 are cut and padded independently with their own widths. An empty
                // FixedWidth1 or FixedWidth2 means no limit for that part.
                PE_FormatField(ref s1, sFiller, nLen1);
                PE_FormatField(ref s2, sFiller2, nLen2);

                //prepare any data type field
                PE_PostFormatField(ref s2, fld);
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }
        }

        public static string PE_DepartmentCode(int nKey)
        {
            string sRet = "";

            try
            {
                // The employee record is retrieved with three key fields: the key, an active
                // record status and an active status. An inactive employee with the same key is
                // therefore not found.
                WtEmployee emp = new WtEmployee();
                emp.AddKeyField(WtEmployee.CD_EMP_KEY);
                emp.EmpKey = nKey;
                emp.AddKeyField(WtEmployee.CD_RECORD_STATUS);
                emp.RecordStatus = (int)RecordStatus.Active;
                emp.AddKeyField(WtEmployee.CD_STATUS);
                emp.Status = WtEmployee.ST_ACTIVE;
                // Only active employees in an active department get a code; otherwise the result
                // is an empty string.
                if (emp.Retrieve())
                {
                    WtDepartment dept = new WtDepartment();
                    dept.AddKeyField(WtDepartment.CD_DEPT_ID);
                    // The department is looked up by the DeptId read from the retrieved employee,
                    // with its own active record status key. An inactive department also gives an
                    // empty code.
                    dept.DeptId = emp.DeptId;
                    dept.AddKeyField(WtDepartment.CD_RECORD_STATUS);
                    dept.RecordStatus = (int)RecordStatus.Active;
                    if (dept.Retrieve())
                    {
                        sRet = dept.DeptExtCode;
                    }
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }

            return sRet;
        }

        /// <summary>
        /// Reads the ID column of one employee key from the first result row and returns it as a
        /// decimal. A non-numeric ID makes Convert.ToDecimal throw; the throw is logged and 0 is
        /// returned, so callers cannot tell a missing employee from an ID that is 0.
        /// </summary>
        public static decimal PE_EmployeeId(int nKey)
        {
            decimal nRet = 0;
            try
            {
                WtSqlSelect sel = new WtSqlSelect();
                sel.AddFromTable(WtEmployee.TABLE_NAME);

                sel.AddSelectColumn(WtEmployee.CD_EMP_KEY);
                sel.AddSelectColumn(WtEmployee.CD_EMP_ID);

                // Only the key criterion is applied. Unlike PE_DepartmentCode and
                // PE_QB_EntityRefListId, this lookup also returns the ID of an inactive employee.
                sel.AddWhereCriteria(WtEmployee.CD_EMP_KEY, "=", nKey);

                WtSqlResults res = sel.ExecuteSql();
                if (res.GetRowCount() > 0)
                {
                    string sVal = res.GetValueAsString(WtEmployee.CD_EMP_ID, 0);
                    // Returns 0 when the employee is missing or has no ID.
                    nRet = (sVal != "") ? Convert.ToDecimal(sVal) : 0;
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }

            return nRet;
        }

        /// <summary>
        /// Builds a display name from the employee row with the given key. The key and ID columns
        /// are selected, but only the three name parts are read, each once for the test and once
        /// for the text. A missing row or a query failure returns an empty string.
        /// </summary>
        public static string PE_EmployeeName(int nKey)
        {
            string sRet = string.Empty;

            try
            {
                WtSqlSelect sel = new WtSqlSelect();
                sel.AddFromTable(WtEmployee.TABLE_NAME);

                sel.AddSelectColumn(WtEmployee.CD_EMP_KEY);
                sel.AddSelectColumn(WtEmployee.CD_EMP_ID);
                sel.AddSelectColumn(WtEmployee.CD_EMP_FNAME);
                sel.AddSelectColumn(WtEmployee.CD_EMP_LNAME);
                sel.AddSelectColumn(WtEmployee.CD_EMP_MNAME);

                sel.AddWhereCriteria(WtEmployee.CD_EMP_KEY, "=", nKey);

                WtSqlResults res = sel.ExecuteSql();
                if (res.GetRowCount() > 0)
                {
                    // Builds "Last First Middle", adding a space before each later part that is
                    // present. An employee with no last name gets a leading space.
                    if (!string.IsNullOrEmpty(res.GetValueAsString(WtEmployee.CD_EMP_LNAME, 0)))
                    {
                        // For example, last "L", first "F" and no middle name give "L F"; a first
                        // name "F" alone gives " F".
                        sRet = res.GetValueAsString(WtEmployee.CD_EMP_LNAME, 0);
                    }

                    if (!string.IsNullOrEmpty(res.GetValueAsString(WtEmployee.CD_EMP_FNAME, 0)))
                    {
                        sRet = sRet + " ";
                        sRet = sRet + res.GetValueAsString(WtEmployee.CD_EMP_FNAME, 0);
                    }

                    if (!string.IsNullOrEmpty(res.GetValueAsString(WtEmployee.CD_EMP_MNAME, 0)))
                    {
                        sRet = sRet + " ";
                        sRet = sRet + res.GetValueAsString(WtEmployee.CD_EMP_MNAME, 0);
                    }
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }

            return sRet;
        }





        /// <summary>
        /// Returns the length of one schedule slot from its start and end strings, parsed by
        /// Convert.ToDateTime in the current culture. A start equal to the end gives zero, not a
        /// full day. There is no try/catch here, so an unparsable string throws to the caller.
        /// PE_Scheduled_Hrs_Day then returns 0, and PE_Scheduled_Hrs_PP returns the minutes summed
        /// before the failing day.
        /// </summary>
        private static TimeSpan GetTimeSpanBetween(string sGrpStart1, string sGrpEnd1)
        {
            TimeSpan tsRet = new TimeSpan(0);

            //keep in mind the sFrom, sTo might be empty (0)
            //from grp_end < grp_start -> e.g. grp_end[11:59 pm]
            //                           grp_start[12:00 am]
            DateTime dStart = (sGrpStart1 != "") ? Convert.ToDateTime(sGrpStart1) : new DateTime(1900, 1, 1);
            DateTime dEnd = (sGrpEnd1 != "") ? Convert.ToDateTime(sGrpEnd1) : new DateTime(1900, 1, 1);

            // An empty start or end maps to the year 1900 sentinel, and the day then counts as 0
            // minutes.
            if (dStart.Year != 1900 && dEnd.Year != 1900)
            {
                // EqualizeDate is applied to both sides so only the time of day is compared.
                DateTime dStartTmp = CyvaVik.Members.EqualizeDate(dStart);
                DateTime dEndTmp = CyvaVik.Members.EqualizeDate(dEnd);
                // A start later than the end is read as a shift that crosses midnight.
                if (dStartTmp > dEndTmp)
                {
                    //we have an end before start

                    //calculate from partial date start to predefined end value (23:59:59)
                    //add the difference from predefined day start value (00:00:00)
                    DateTime dMaxDay = new DateTime(1900, 1, 1, 23, 59, 59);
                    // Counts from the start to the end of day inclusive. For example, a start at
                    // 22:00 gives 23:59:59 minus 21:59:59, which is 2 hours.
                    tsRet = dMaxDay - dStartTmp.AddSeconds(-1);

                    DateTime dMinDay = new DateTime(1900, 1, 1, 0, 0, 0);
                    // Adds the part after midnight. For example, an end at 06:00 adds 6 hours, so
                    // 22:00 to 06:00 gives 8 hours.
                    TimeSpan tsTmp = dEndTmp - dMinDay;

                    tsRet += tsTmp;//add difference (may be zero)
                }
                else
                {
                    // Same-day slot: for example, 08:00 to 16:30 gives 8 h 30 m, which the callers
                    // report as 510 minutes.
                    tsRet = dEndTmp - dStartTmp;
                }
            }

            return tsRet;

        }

        /// <summary>
        /// Returns the scheduled minutes for one calendar day from an active group row. The row
        /// holds seven start/end pairs, and the day's pair is chosen by its weekday offset from
        /// CyvaVik.Members.m_Globals.Sys1stDay; only the DayOfWeek of day is used. A missing or
        /// inactive group, an empty slot, or any exception gives 0.
        /// </summary>
        public static int PE_Scheduled_Hrs_Day(decimal nGrpId, DateTime day)
        {
            int nRet = 0;

            try
            {
                WtSqlSelect sel2 = new WtSqlSelect();

                sel2.AddFromTable(WtGroups.TABLE_NAME);
                sel2.AddSelectColumn(WtGroups.CD_GRP_ID);
                sel2.AddSelectColumn(WtGroups.CD_GRP_START1);
                sel2.AddSelectColumn(WtGroups.CD_GRP_END1);
                sel2.AddSelectColumn(WtGroups.CD_GRP_START2);
                sel2.AddSelectColumn(WtGroups.CD_GRP_END2);
                sel2.AddSelectColumn(WtGroups.CD_GRP_START3);
                sel2.AddSelectColumn(WtGroups.CD_GRP_END3);
                sel2.AddSelectColumn(WtGroups.CD_GRP_START4);
                sel2.AddSelectColumn(WtGroups.CD_GRP_END4);
                sel2.AddSelectColumn(WtGroups.CD_GRP_START5);
                sel2.AddSelectColumn(WtGroups.CD_GRP_END5);
                sel2.AddSelectColumn(WtGroups.CD_GRP_START6);
                sel2.AddSelectColumn(WtGroups.CD_GRP_END6);
                sel2.AddSelectColumn(WtGroups.CD_GRP_START7);
                sel2.AddSelectColumn(WtGroups.CD_GRP_END7);
                sel2.AddSelectColumn(WtGroups.CD_RECORD_STATUS);

                sel2.AddWhereCriteria(WtGroups.CD_GRP_ID, WtSqlOp.Ops.Equal, nGrpId);
                sel2.AddWhereCriteria(WtGroups.CD_RECORD_STATUS, WtSqlOp.Ops.Equal, (int)RecordStatus.Active);

                // Only row 0 is read. The query is keyed by group ID, so any second row would
                // carry the same ID.
                WtSqlResults res2 = sel2.ExecuteSql();
                if (res2.GetRowCount() > 0)
                {
                    // Converts the day of week into a slot relative to the system's first day of
                    // the week, so slot 0 reads GRP_START1/GRP_END1. For example, Tuesday (2) with
                    // first day Monday (1) gives slot 1.
                    int nDW = (int)day.DayOfWeek - CyvaVik.Members.m_Globals.Sys1stDay;
                    // Wraps days before the first day of the week into the range 0 to 6. For
                    // example, Sunday (0) minus 1 gives -1, which becomes 6.
                    if (nDW < 0)
                    {
                        nDW += 7;
                    }

                    // With Sys1stDay between 0 and 6, the wrapped value is always 0 to 6. The
                    // default case, which leaves diff at zero, is reached only for a first-day
                    // setting outside that range.
                    TimeSpan diff = new TimeSpan(0);
                    switch (nDW)
                    {
                        case 0:
                            string sGrpStart1 = res2.GetValueAsString(WtGroups.CD_GRP_START1, 0);
                            string sGrpEnd1 = res2.GetValueAsString(WtGroups.CD_GRP_END1, 0);
                            diff = GetTimeSpanBetween(sGrpStart1, sGrpEnd1);
                            break;
                        case 1:
                            string sGrpStart2 = res2.GetValueAsString(WtGroups.CD_GRP_START2, 0);
                            string sGrpEnd2 = res2.GetValueAsString(WtGroups.CD_GRP_END2, 0);
                            diff = GetTimeSpanBetween(sGrpStart2, sGrpEnd2);
                            break;
                        case 2:
                            string sGrpStart3 = res2.GetValueAsString(WtGroups.CD_GRP_START3, 0);
                            string sGrpEnd3 = res2.GetValueAsString(WtGroups.CD_GRP_END3, 0);
                            diff = GetTimeSpanBetween(sGrpStart3, sGrpEnd3);
                            break;
                        case 3:
                            string sGrpStart4 = res2.GetValueAsString(WtGroups.CD_GRP_START4, 0);
                            string sGrpEnd4 = res2.GetValueAsString(WtGroups.CD_GRP_END4, 0);
                            diff = GetTimeSpanBetween(sGrpStart4, sGrpEnd4);
                            break;
                        case 4:
                            string sGrpStart5 = res2.GetValueAsString(WtGroups.CD_GRP_START5, 0);
                            string sGrpEnd5 = res2.GetValueAsString(WtGroups.CD_GRP_END5, 0);
                            diff = GetTimeSpanBetween(sGrpStart5, sGrpEnd5);
                            break;
                        case 5:
                            string sGrpStart6 = res2.GetValueAsString(WtGroups.CD_GRP_START6, 0);
                            string sGrpEnd6 = res2.GetValueAsString(WtGroups.CD_GRP_END6, 0);
                            diff = GetTimeSpanBetween(sGrpStart6, sGrpEnd6);
                            break;
                        case 6:
                            string sGrpStart7 = res2.GetValueAsString(WtGroups.CD_GRP_START7, 0);
                            string sGrpEnd7 = res2.GetValueAsString(WtGroups.CD_GRP_END7, 0);
                            diff = GetTimeSpanBetween(sGrpStart7, sGrpEnd7);
                            break;
                        default:
                            break;
                    }

                    // Returns whole minutes; seconds are truncated by the int cast.
                    nRet = (int)diff.TotalMinutes;
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }

            return nRet;
        }

        /// <summary>
        /// Computes the per-day figure from a WtGroups record object instead of a column query,
        /// using the typed GrpStartN and GrpEndN DateTime properties. End minus start is taken as
        /// stored, with no midnight handling, so the result depends on the dates carried by the two
        /// values. The group is found by ID alone, with no record-status key.
        /// </summary>
        public static int PE_Scheduled_Hrs_Day_OLDCODE(decimal nGrpId, DateTime day)
        {
            int nRet = 0;

            try
            {
                WtGroups grp = new WtGroups();
                grp.AddKeyField(WtGroups.CD_GRP_ID);
                grp.GrpId = nGrpId;

                // The retrieved record supplies the start and end values for all seven slots, and
                // the switch below picks one of them.
                if (grp.Retrieve())
                {
                    // This variant does not wrap negative slots, so days before the system's first
                    // day fall to the default case and give 0.
                    int nDW = (int)day.DayOfWeek - CyvaVik.Members.m_Globals.Sys1stDay;

                    TimeSpan diff = new TimeSpan(0);
                    switch (nDW)
                    {
                        case 0:
                            if (grp.GrpStart1.Date.Year != 1900 && grp.GrpStart1.Date.Year != 1900)
                            {
                                diff = grp.GrpEnd1 - grp.GrpStart1;
                            }
                            break;
                        case 1:
                            if (grp.GrpStart2.Date.Year != 1900 && grp.GrpStart2.Date.Year != 1900)
                            {
                                diff = grp.GrpEnd2 - grp.GrpStart2;
                            }
                            break;
                        case 2:
                            if (grp.GrpStart3.Date.Year != 1900 && grp.GrpStart3.Date.Year != 1900)
                            {
                                diff = grp.GrpEnd3 - grp.GrpStart3;
                            }
                            break;
                        case 3:
                            if (grp.GrpStart4.Date.Year != 1900 && grp.GrpStart4.Date.Year != 1900)
                            {
                                diff = grp.GrpEnd4 - grp.GrpStart4;
                            }
                            break;
                        case 4:
                            if (grp.GrpStart5.Date.Year != 1900 && grp.GrpStart5.Date.Year != 1900)
                            {
                                diff = grp.GrpEnd5 - grp.GrpStart5;
                            }
                            break;
                        case 5:
                            if (grp.GrpStart6.Date.Year != 1900 && grp.GrpStart6.Date.Year != 1900)
                            {
                                diff = grp.GrpEnd6 - grp.GrpStart6;
                            }
                            break;
                        case 6:
                            if (grp.GrpStart7.Date.Year != 1900 && grp.GrpStart7.Date.Year != 1900)
                            {
                                diff = grp.GrpEnd7 - grp.GrpStart7;
                            }
                            break;
                        default:
                            break;
                    }

                    nRet = (int)diff.TotalMinutes;
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }

            return nRet;
        }

        /// <summary>
        /// Sums the group's scheduled minutes over every day of an inclusive date range. The
        /// parameter order is from, to, group; PE_Scheduled_Hrs_Day takes the group first. For
        /// example, with 480 minutes in five of the seven slots and the other two empty, any seven
        /// consecutive days give 2400, and fourteen days give 4800.
        /// </summary>
        public static int PE_Scheduled_Hrs_PP(DateTime dateFrom, DateTime dateTo, decimal grpId)
        {
            int nRet = 0;

            try
            {
                // The group row is fetched once, and every day of the range reads its slot from
                // the same result, so a range of any length costs one query.
                WtSqlSelect sel2 = new WtSqlSelect();
                sel2.AddFromTable(WtGroups.TABLE_NAME);
                sel2.AddSelectColumn(WtGroups.CD_GRP_ID);
                sel2.AddSelectColumn(WtGroups.CD_GRP_START1);
                sel2.AddSelectColumn(WtGroups.CD_GRP_END1);
                sel2.AddSelectColumn(WtGroups.CD_GRP_START2);
                sel2.AddSelectColumn(WtGroups.CD_GRP_END2);
                sel2.AddSelectColumn(WtGroups.CD_GRP_START3);
                sel2.AddSelectColumn(WtGroups.CD_GRP_END3);
                sel2.AddSelectColumn(WtGroups.CD_GRP_START4);
                sel2.AddSelectColumn(WtGroups.CD_GRP_END4);
                sel2.AddSelectColumn(WtGroups.CD_GRP_START5);
                sel2.AddSelectColumn(WtGroups.CD_GRP_END5);
                sel2.AddSelectColumn(WtGroups.CD_GRP_START6);
                sel2.AddSelectColumn(WtGroups.CD_GRP_END6);
                sel2.AddSelectColumn(WtGroups.CD_GRP_START7);
                sel2.AddSelectColumn(WtGroups.CD_GRP_END7);

                // Unlike the per-day version, this lookup does not filter on record status.
                sel2.AddWhereCriteria(WtGroups.CD_GRP_ID, WtSqlOp.Ops.Equal, grpId);

                WtSqlResults res2 = sel2.ExecuteSql();
                if (res2.GetRowCount() > 0)
                {
                    // Walks every calendar day from dtFrom to dtTo inclusive and adds each day's
                    // scheduled minutes from the same group row. A range with dtTo before dtFrom
                    // yields 0.
                    for (DateTime dt = dateFrom.Date;
                        dt <= dateTo.Date;
                        dt = dt.AddDays(1))
                    {
                        // Uses the same weekday-to-slot mapping as PE_Scheduled_Hrs_Day,
                        // recomputed for each day of the loop.
                        int nDW = (int)dt.DayOfWeek - CyvaVik.Members.m_Globals.Sys1stDay;
                        if (nDW < 0)
                        {
                            nDW += 7;
                        }

                        TimeSpan diff = new TimeSpan(0);
                        switch (nDW)
                        {
                            case 0:
                                string sGrpStart1 = res2.GetValueAsString(WtGroups.CD_GRP_START1, 0);
                                string sGrpEnd1 = res2.GetValueAsString(WtGroups.CD_GRP_END1, 0);
                                diff = GetTimeSpanBetween(sGrpStart1, sGrpEnd1);
                                break;
                            case 1:
                                string sGrpStart2 = res2.GetValueAsString(WtGroups.CD_GRP_START2, 0);
                                string sGrpEnd2 = res2.GetValueAsString(WtGroups.CD_GRP_END2, 0);
                                diff = GetTimeSpanBetween(sGrpStart2, sGrpEnd2);
                                break;
                            case 2:
                                string sGrpStart3 = res2.GetValueAsString(WtGroups.CD_GRP_START3, 0);
                                string sGrpEnd3 = res2.GetValueAsString(WtGroups.CD_GRP_END3, 0);
                                diff = GetTimeSpanBetween(sGrpStart3, sGrpEnd3);
                                break;
                            case 3:
                                string sGrpStart4 = res2.GetValueAsString(WtGroups.CD_GRP_START4, 0);
                                string sGrpEnd4 = res2.GetValueAsString(WtGroups.CD_GRP_END4, 0);
                                diff = GetTimeSpanBetween(sGrpStart4, sGrpEnd4);
                                break;
                            case 4:
                                string sGrpStart5 = res2.GetValueAsString(WtGroups.CD_GRP_START5, 0);
                                string sGrpEnd5 = res2.GetValueAsString(WtGroups.CD_GRP_END5, 0);
                                diff = GetTimeSpanBetween(sGrpStart5, sGrpEnd5);
                                break;
                            case 5:
                                string sGrpStart6 = res2.GetValueAsString(WtGroups.CD_GRP_START6, 0);
                                string sGrpEnd6 = res2.GetValueAsString(WtGroups.CD_GRP_END6, 0);
                                diff = GetTimeSpanBetween(sGrpStart6, sGrpEnd6);
                                break;
                            case 6:
                                string sGrpStart7 = res2.GetValueAsString(WtGroups.CD_GRP_START7, 0);
                                string sGrpEnd7 = res2.GetValueAsString(WtGroups.CD_GRP_END7, 0);
                                diff = GetTimeSpanBetween(sGrpStart7, sGrpEnd7);
                                break;
                            default:
                                break;
                        }

                        // Each day's span is cut to whole minutes before it is added, so seconds
                        // left over on different days never add up to an extra minute.
                        nRet += (int)diff.TotalMinutes;
                    }
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }

            return nRet;
        }

        /// <summary>
        /// Returns one figure per employee and range. PE_PaidAbsenceHoursPerPP checks its rebuilt
        /// sum of regular, overtime and absence minutes against this figure. The column expression
        /// is passed as raw text, so renaming those columns means changing this string as well as
        /// the generated constants.
        /// </summary>
        public static int PE_HoursTotal(int empKey, DateTime dtFrom, DateTime dtTo)
        {
            WtSqlSelect sel = new WtSqlSelect();
            sel.AddFromTable(WtTimecards.TABLE_NAME);
            // Sums regular plus other (absence) minutes from the timecards over the inclusive date
            // range. It has no try/catch, so database errors reach the caller.
            sel.AddSelectColumn("SUM(tc_hours + tc_oth_hrs)");

            sel.AddWhereCriteria(WtTimecards.CD_TC_EMP, WtSqlOp.Ops.Equal, empKey);

            sel.AddWhereCriteria(WtTimecards.CD_TC_DATE, WtSqlOp.Ops.GreaterThanEqualTo, CyvaVik.Members.DateTimeToTcDate(dtFrom.Date));
            sel.AddWhereCriteria(WtTimecards.CD_TC_DATE, WtSqlOp.Ops.LessThanEqualTo, CyvaVik.Members.DateTimeToTcDate(dtTo.Date));

            WtSqlResults res = sel.ExecuteSql();
            // A range with no rows gives a NULL sum, which is read here as the first cell.
            int nRet = res.GetValueAsInt(0, 0);

                
            return nRet;
        }

        /// <summary>
        /// Runs a fresh query on each call. PE_PaidAbsenceHoursPerPP calls it once per trim to
        /// split paid absence codes into accrual and non-accrual. List.Contains compares the names
        /// exactly and case-sensitively.
        /// </summary>
        public static List<string> PE_AccrualCodes()
        {
            List<string> lstPRcds = new List<string>();

            try
            {
                WtSqlSelect sel = new WtSqlSelect();
                sel.AddFromTable(WtPayrollCodes.TABLE_NAME);
                sel.AddSelectColumn(WtPayrollCodes.CD_PAYCD_TYPE);
                sel.AddSelectColumn(WtPayrollCodes.CD_PAYCD_PAYROLL_CD);

                sel.AddWhereCriteria(WtPayrollCodes.CD_RECORD_STATUS, WtSqlOp.Ops.Equal,
                    (int)RecordStatus.Active);
                sel.AddWhereCriteria(WtPayrollCodes.CD_PAYCD_TYPE, WtSqlOp.Ops.Equal, 
                    (int)SystemSetup.PayrollCodeType.Accrual);

                WtSqlResults res = sel.ExecuteSql();

                // Returns the payroll code names of active accrual-type codes. The list is empty
                // when the query fails.
                for (int i = 0; i < res.GetRowCount(); i++)
                {
                    lstPRcds.Add(res.GetValueAsString(
                        WtPayrollCodes.CD_PAYCD_PAYROLL_CD, i));
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal, string.Format(
                    "PE_AccrualCodes exception message : {0}", e.Message));
            }

            return lstPRcds;
        }

        /// <summary>
        /// Produces paid absence minutes per payroll code name for one employee and range, trimmed
        /// when the export would count more minutes than the timecards hold. It reads every active
        /// absence in the range, sorts the minutes into paid and unpaid by the absence code's
        /// AbsPaid flag, and keeps paid minutes per payroll code in htAll. It then rebuilds reg, OT
        /// and OT2 with PE_HoursPerPP and compares the sum with PE_HoursTotal. When the rebuilt sum
        /// is larger and the paid minutes can absorb the excess, the paid minutes are handed out
        /// again within a reduced budget, accrual codes first.
        /// </summary>
        public static void PE_PaidAbsenceHoursPerPP(int empKey, DateTime dtFrom, DateTime dtTo,
            bool bFlagRegHrsIncludeAbsence, bool bUsingCustomPP, bool bSalaryOverride
            , WtGroups oGrp, 
            ref Hashtable htPaidAbsenceHours, ref bool bPaidAbsencesAdjusted, int nEmpGroupId)
        {
            try
            {
                // Reference total taken straight from the timecards (tc_hours + tc_oth_hrs). It is
                // compared with the sum rebuilt from PE_HoursPerPP and the absence rows to detect
                // double counting.
                int nSumTotalHours = PE_HoursTotal(empKey, dtFrom, dtTo);
                
                // Both totals cover the whole range. The paid total counts every paid row whose
                // absence code is found, including rows that never reach htAll. If an exception is
                // thrown, htPaidAbsenceHours keeps the caller's table, possibly partly filled by
                // the handout loops, and bPaidAbsencesAdjusted keeps whatever it held at the
                // throw.
                int nTotalUnPaidAbsences, nTotalPaidAbsences;
                nTotalUnPaidAbsences = nTotalPaidAbsences = 0;

                WaspLogger.Log(WtLogLevel.Debug, string.Format(
                    "PE_PaidAbsenceHoursPerPP; EmpKey = {0}; From/To {1} to {2} - nSumTotalHours = {3}"
                    , empKey, dtFrom.ToShortDateString(), dtTo.ToShortDateString(), 
                    nSumTotalHours.ToString()));
                    

                // htAll maps a payroll code name to its summed paid minutes. The values are boxed
                // ints, which the later (int) casts depend on.
                Hashtable htAll = new Hashtable();

                WtSqlSelect sel = new WtSqlSelect();
                sel.AddFromTable(WtAbsences.TABLE_NAME);
                sel.AddSelectColumn(WtAbsences.CD_ABSENCE_DATE);
                sel.AddSelectColumn(WtAbsences.CD_ABSENCE_ID);
                sel.AddSelectColumn(WtAbsences.CD_ABSENCE_TIME);
                sel.AddSelectColumn(WtAbsences.CD_ABSENCE_CODE);

                sel.AddWhereCriteria(WtEmployee.CD_EMP_KEY, WtSqlOp.Ops.Equal, empKey);
                // Absence dates are filtered with plain DateTime values, while the timecard
                // queries in this class convert their dates through DateTimeToTcDate.
                sel.AddWhereCriteria(WtAbsences.CD_RECORD_STATUS, WtSqlOp.Ops.Equal, "1");

                sel.AddWhereCriteria(WtAbsences.CD_ABSENCE_DATE, WtSqlOp.Ops.GreaterThanEqualTo, dtFrom.Date);
                sel.AddWhereCriteria(WtAbsences.CD_ABSENCE_DATE, WtSqlOp.Ops.LessThanEqualTo,   dtTo.Date);

                sel.SetOrderBy(WtAbsences.CD_ABSENCE_DATE);

                WtSqlResults res = sel.ExecuteSql();
                for (int i = 0; i < res.GetRowCount(); i++)
                {
                    // Absence minutes. Only rows whose absence code exists are counted, and each
                    // goes to paid or unpaid by the AbsPaid flag.
                    int nAbsent = (res.GetValueAsString(WtAbsences.CD_ABSENCE_TIME, i) != "") ?
                        Convert.ToInt32(res.GetValueAsString(WtAbsences.CD_ABSENCE_TIME, i))
                        : 0;

                    string absCd = res.GetValueAsString(WtAbsences.CD_ABSENCE_CODE, i);
                    // An empty absence code becomes 0 and is looked up as code 0 like any other
                    // code.
                    int nAbsCode = (absCd != "") ? Convert.ToInt32(absCd) : 0;

                    WtAbsentCodes oAbsentCodes = new WtAbsentCodes();
                    oAbsentCodes.AddKeyField(WtAbsentCodes.CD_ABS_CODE);
                    oAbsentCodes.AbsCode = nAbsCode;
                         
                    if (oAbsentCodes.Retrieve())
                    {
                        int nAbsPayCode = oAbsentCodes.AbsPayCode;
                        if (oAbsentCodes.AbsPaid == 1)
                        {
                            WtPayrollCodes oPayrollCode = new WtPayrollCodes();
                            oPayrollCode.AddKeyField(WtPayrollCodes.CD_PAYCD_ID);
                            oPayrollCode.AddKeyField(WtPayrollCodes.CD_RECORD_STATUS);
                            oPayrollCode.RecordStatus = (int)RecordStatus.Active;
                            oPayrollCode.PaycdId = nAbsPayCode;
                            // The payroll code must be active. A paid absence whose pay code is
                            // inactive or missing is still added to nTotalPaidAbsences below, but
                            // never to htAll.
                            if (oPayrollCode.Retrieve())
                            {
                                string sPayrollCd = oPayrollCode.PaycdPayrollCd;
                                // Paid absences with no payroll code name still count in
                                // nTotalPaidAbsences but are not kept per code.
                                if (sPayrollCd != "")
                                {
                                    int nPuttingIn = 0;
                                    if (htAll.ContainsKey(sPayrollCd))
                                    {
                                        // Adds to an existing code's total. For example, two rows
                                        // of 240 and 120 minutes mapped to the same payroll code
                                        // name leave 360 in htAll.
                                        nPuttingIn = (int)htAll[sPayrollCd];
                                        htAll[sPayrollCd] = nPuttingIn + nAbsent;
                                    }
                                    else
                                    {
                                        htAll.Add(sPayrollCd, nAbsent);
                                    }
                                }
                            }

                            nTotalPaidAbsences += nAbsent;
                        }
                        else
                        {
                            nTotalUnPaidAbsences += nAbsent;
                        }
                    }
                }

                //complementary method
                int mOthrs = 0;
                int hr_reg, hr_ot, hr_ot2;
                hr_reg = hr_ot = hr_ot2 = 0;
                // Recomputes reg/OT/OT2 with the same options the export uses, so the comparison
                // sees the exported figures.
                PE_HoursPerPP(empKey,
                    dtFrom,
                    dtTo,
                    bFlagRegHrsIncludeAbsence,
                    bUsingCustomPP,
                    bSalaryOverride,
                    ref hr_reg,
                    ref hr_ot,
                    ref hr_ot2,
                    ref mOthrs,
                    oGrp,
                    nEmpGroupId);
                
                WaspLogger.Log(WtLogLevel.Debug, string.Format(
                    "PE_PaidAbsenceHoursPerPP; Reg = {0}, OT = {1}, OT2 = {2}, PaidAbs = {3}, UnPaidAbs = {4}"
                    , hr_reg.ToString(), hr_ot.ToString(), hr_ot2.ToString(), nTotalPaidAbsences.ToString(),
                    nTotalUnPaidAbsences.ToString()));

                // For example, reg 2000, OT 120, OT2 0, paid 480 and unpaid 0 give nSum 2600.
                // Against a timecard total of 2600, htAll is returned as read.
                int nSum = hr_reg + hr_ot + hr_ot2 + nTotalPaidAbsences + nTotalUnPaidAbsences;
                
                // An equal sum or a smaller sum leaves the paid absences untouched. Only an excess
                // is taken back out of the paid absence minutes.
                if (nSum != nSumTotalHours)
                {
                    WaspLogger.Log(WtLogLevel.Debug, string.Format(
                        "PE_PaidAbsenceHoursPerPP; total_calculated != nSumTotalHours {0} != {1}"
                        , nSum, nSumTotalHours));

                    if (nSum > nSumTotalHours)
                    {
                        WaspLogger.Log(WtLogLevel.Debug, string.Format(
                            "PE_PaidAbsenceHoursPerPP; total_calculated > nSumTotalHours {0} > {1}"
                            , nSum, nSumTotalHours));

                        // Minutes counted both as worked time and as paid absence. For example,
                        // reg 400 + OT 0 + OT2 0 + paid 240 + unpaid 0 = 640 against a timecard
                        // total of 480 gives 160 double-dipped minutes.
                        int doubleDipped = nSum - nSumTotalHours;
                        // The paid absences are trimmed only when they can absorb the whole
                        // excess. Otherwise the untrimmed per-code totals are returned as they
                        // are.
                        if (nTotalPaidAbsences >= doubleDipped)
                        {
                            // The flag tells the caller that the returned table was rebuilt and
                            // may hold less than the raw absence minutes. It is set only on this
                            // path and never cleared in this method, so the caller must reset it
                            // between employees.
                            bPaidAbsencesAdjusted = true;

                            WaspLogger.Log(WtLogLevel.Debug, string.Format(
                                "PE_PaidAbsenceHoursPerPP; nTotalPaidAbsences >= doubleDipped {0} >= {1}",
                                nTotalPaidAbsences, doubleDipped));

                            // Paid absence minutes that may still be reported. With 240 paid and
                            // 160 double-dipped, only 80 minutes are handed out, spread across the
                            // payroll codes.
                            int targetPaidAbs = nTotalPaidAbsences - doubleDipped;
                            int nAddedUp = 0;
                            int nToAdd = 0;

                            // Accrual code names are queried only when trimming is needed. They
                            // decide which codes are served from the budget first.
                            List<string> lstAccrualCodes = PE_AccrualCodes();

                            // first loop, accrual codes
                            Hashtable htPaycdOnly = new Hashtable();
                            // Hashtable enumeration order is unspecified, so which code receives a
                            // partial amount depends on bucket order and not on absence date.
                            IDictionaryEnumerator enPcHrs1 = htAll.GetEnumerator();
                            while (enPcHrs1.MoveNext())
                            {
                                WaspLogger.Log(WtLogLevel.Debug, string.Format(
                                    "PE_PaidAbsenceHoursPerPP; while Loop #1; Processing ({0},{1})",
                                    (string)enPcHrs1.Key, (int)enPcHrs1.Value));

                                // Once the budget is used up, the deferred non-accrual list is
                                // cleared. This keeps the second loop from adding anything for
                                // codes met before this point.
                                if (nAddedUp >= targetPaidAbs)
                                {
                                    WaspLogger.Log(WtLogLevel.Debug, string.Format(
                                       "PE_PaidAbsenceHoursPerPP; while Loop #1; nAddedUp >= targetPaidAbs {0} >= {1}",
                                       nAddedUp, targetPaidAbs));

                                    htPaycdOnly.Clear();
                                    continue;
                                }

                                // Non-accrual codes are only recorded here and are served in the
                                // second loop. For example, a target of 80 with one accrual code
                                // of 120 and one non-accrual code of 120 gives the accrual code 80
                                // and the non-accrual code nothing, in whatever order the table
                                // yields them.
                                if (!lstAccrualCodes.Contains((string)enPcHrs1.Key))
                                {
                                    WaspLogger.Log(WtLogLevel.Debug, string.Format(
                                       "PE_PaidAbsenceHoursPerPP; lstAccrualCodes.Contains((string)enPcHrs.Key) {0}",
                                        (string)enPcHrs1.Key));

                                    htPaycdOnly.Add((string)enPcHrs1.Key, (int)enPcHrs1.Value);
                                }
                                else
                                {
                                    // Remaining budget. A code whose minutes exceed it gets only
                                    // this partial amount, so nAddedUp never goes past
                                    // targetPaidAbs.
                                    nToAdd = targetPaidAbs - nAddedUp;

                                    if ((int)enPcHrs1.Value <= nToAdd)
                                    {
                                        WaspLogger.Log(WtLogLevel.Debug, string.Format(
                                            "PE_PaidAbsenceHoursPerPP; while Loop #1; added full ammount: ({0},{1})",
                                            (string)enPcHrs1.Key, (int)enPcHrs1.Value));

                                        // Add throws if the key is already in htPaidAbsenceHours.
                                        // The caller must pass an empty table, because each code
                                        // from htAll is added at most once here.
                                        htPaidAbsenceHours.Add((string)enPcHrs1.Key, (int)enPcHrs1.Value);

                                        nAddedUp += (int)enPcHrs1.Value;
                                    }
                                    else
                                    {
                                        WaspLogger.Log(WtLogLevel.Debug, string.Format(
                                            "PE_PaidAbsenceHoursPerPP; while Loop #1; added partial ammount: ({0},{1})",
                                            (string)enPcHrs1.Key, nToAdd));

                                        htPaidAbsenceHours.Add((string)enPcHrs1.Key, nToAdd);

                                        nAddedUp += nToAdd;
                                    }
                                }
                            }


                            // second loop, non-accrual codes
                            IDictionaryEnumerator enPcHrs2 = htPaycdOnly.GetEnumerator();
                            // The second pass hands whatever budget is left to the deferred
                            // non-accrual codes, with the same full-or-partial rule. Codes skipped
                            // because the budget is spent get no key at all, so a consumer must
                            // treat a missing key as zero.
                            while (enPcHrs2.MoveNext())
                            {
                                WaspLogger.Log(WtLogLevel.Debug, string.Format(
                                    "PE_PaidAbsenceHoursPerPP; while Loop #2; Processing ({0},{1})",
                                    (string)enPcHrs2.Key, (int)enPcHrs2.Value));

                                if (nAddedUp >= targetPaidAbs)
                                {
                                    WaspLogger.Log(WtLogLevel.Debug, string.Format(
                                       "PE_PaidAbsenceHoursPerPP; while Loop #2; nAddedUp >= targetPaidAbs {0} >= {1}",
                                       nAddedUp, targetPaidAbs));

                                    continue;
                                }


                                nToAdd = targetPaidAbs - nAddedUp;

                                if ((int)enPcHrs2.Value <= nToAdd)
                                {
                                    WaspLogger.Log(WtLogLevel.Debug, string.Format(
                                        "PE_PaidAbsenceHoursPerPP; while Loop #2; added full ammount: ({0},{1})",
                                        (string)enPcHrs2.Key, (int)enPcHrs2.Value));

                                    htPaidAbsenceHours.Add((string)enPcHrs2.Key, (int)enPcHrs2.Value);

                                    nAddedUp += (int)enPcHrs2.Value;
                                }
                                else
                                {
                                    WaspLogger.Log(WtLogLevel.Debug, string.Format(
                                        "PE_PaidAbsenceHoursPerPP; while Loop #2; added partial ammount: ({0},{1})",
                                        (string)enPcHrs2.Key, nToAdd));

                                    htPaidAbsenceHours.Add((string)enPcHrs2.Key, nToAdd);

                                    nAddedUp += nToAdd;
                                }
                            }
                        }
                        else
                        {
                            // Paid absences smaller than the excess are returned unchanged. This
                            // replaces the caller's table reference with htAll.
                            htPaidAbsenceHours = htAll;

                            WaspLogger.Log(WtLogLevel.Debug, string.Format(
                               "PE_PaidAbsenceHoursPerPP; else if (nTotalPaidAbsences < doubleDipped)  {0},{1}",
                               nTotalPaidAbsences, doubleDipped));
                        }
                    }
                    else
                    {
                        htPaidAbsenceHours = htAll;

                        WaspLogger.Log(WtLogLevel.Debug, string.Format(
                           "PE_PaidAbsenceHoursPerPP; else if (total_calculated < nSumTotalHours)  {0},{1}",
                           nSum, nSumTotalHours));
                    }
                }
                else
                {
                    htPaidAbsenceHours = htAll;

                    WaspLogger.Log(WtLogLevel.Debug, string.Format(
                       "PE_PaidAbsenceHoursPerPP; else if (total_calculated == nSumTotalHours)  {0},{1}",
                       nSum, nSumTotalHours));
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal, e.Message);
            }
        }

        /// <summary>
        /// PE_PreformatField calls this for every hour-valued field, so those fields hold minutes
        /// internally and are exported as decimal hours. "F" gives two decimals with the current
        /// culture's separator, and PE_PostFormatDouble re-parses the text with the same culture.
        /// </summary>
        public static string PE_FormatTime(string sVal)
        {
            string sRet = sVal;

            try
            {
                double d = Convert.ToDouble(sVal);
                // Minutes to hours with two decimals in the current culture. For example, "450"
                // gives "7.50"; input that does not parse is returned unchanged.
                d = d / 60;

                sRet = d.ToString("F");
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }

            return sRet;
        }

        /// <summary>
        /// Rewrites hour text from PE_FormatTime according to m_sPayollCode. For every code except
        /// B, zero becomes an empty string. For codes other than B, P, X and T, a whole-number
        /// value gets a trailing point: "8.00" becomes "8." while "7.50" stays. Text that does not
        /// parse is left unchanged, because the inner catch swallows the exception without logging,
        /// so the outer catch never sees parse errors.
        /// </summary>
        public static void PE_PostFormatDouble(ref string sVal)
        {
            try
            {
                try
                {

                    // Code B drops the decimal point and appends a zero. For example, "7.50"
                    // becomes "7500".
                    if (m_sPayollCode != "B")
                    {
                        Double d = Convert.ToDouble(sVal);

                        // Zero values export as an empty field so that filler padding alone fills
                        // the column.
                        if (d == 0)
                        {
                            sVal = "";
                        }
                        else
                        {
                            // Codes P, X and T keep the normal decimal form; other codes except B
                            // turn a whole number such as "8.00" into "8.".
                            if (m_sPayollCode != "P"
                            && m_sPayollCode != "X"
                            && m_sPayollCode != "T")
                            {
                                // The cast to int drops the fraction, so equality with d holds
                                // only for whole numbers. A padded "008.00" becomes "8.", and the
                                // second padding pass in PE_FormatField widens it again to
                                // "00008." for width 6 and filler "0".
                                int nVal = (int)d;
                                Double dTmp = nVal;
                                if (dTmp == d)
                                {
                                    sVal = nVal.ToString() + ".";
                                }
                            }
                        }
                    }
                    else if (sVal.IndexOf(".") >= 0)
                    {
                        // Under B, text with no point, such as an empty value, is left unchanged,
                        // and "0.00" becomes "0000". No branch for B produces an empty string, so
                        // zero values stay visible.
                        sVal = sVal.Replace(".", "") + "0";
                    }
                }
                catch (Exception)
                {

                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }
        }

        /// <summary>
        /// Second step of field formatting, run after the first cut-and-pad. Hour-valued fields go
        /// through PE_PostFormatDouble, EmployeeName is realigned, and every other field passes
        /// through unchanged. The hour fields here are the same fifteen that PE_PreformatField
        /// converts, so a new hour field has to be added to both switches to be formatted alike.
        /// </summary>
        public static void PE_PostFormatField(ref string sVal, PE_Field fld)
        {
            try
            {
                PE_FieldList.PEFields ff =
                    PE_FieldList.PEFieldFromString(fld.Properties[PE_PropList.PEProperties.FieldName]);

                switch (ff)
                {
                    case PE_FieldList.PEFields.Sch_Hrs_PP:
                        PE_PostFormatDouble(ref sVal);
                        break;
                    case PE_FieldList.PEFields.Sch_Hrs_Day:
                        PE_PostFormatDouble(ref sVal);
                        break;
                    case PE_FieldList.PEFields.EmployeeName:
                        //format because string values need to align left
                        int nLen = sVal.Length;
                        // nLen is the length after the first pass, so trimming the padding and
                        // right-padding keeps the width. For example, "   AB" at width 5 becomes
                        // "AB   ". Trim removes only whitespace, so a non-space filler stays in
                        // front.
                        string sTmp = sVal.Trim();
                        sVal = sTmp.PadRight(nLen);
                        break;
                    case PE_FieldList.PEFields.IteratorElem_CodeHours:
                        PE_PostFormatDouble(ref sVal);
                        break;
                    case PE_FieldList.PEFields.Reg_Hrs_PP:
                        PE_PostFormatDouble(ref sVal);
                        break;
                    case PE_FieldList.PEFields.OT_Hrs_PP:
                        PE_PostFormatDouble(ref sVal);
                        break;
                    case PE_FieldList.PEFields.OT2_Hrs_PP:
                        PE_PostFormatDouble(ref sVal);
                        break;
                    case PE_FieldList.PEFields.Reg_Hrs_Day:
                        PE_PostFormatDouble(ref sVal);
                        break;
                    case PE_FieldList.PEFields.OT_Hrs_Day:
                        PE_PostFormatDouble(ref sVal);
                        break;
                    case PE_FieldList.PEFields.OT2_Hrs_Day:
                        PE_PostFormatDouble(ref sVal);
                        break;
                    case PE_FieldList.PEFields.Abs_Hrs_PP:
                        PE_PostFormatDouble(ref sVal);
                        break;
                    case PE_FieldList.PEFields.Abs_Hrs_Day:
                        PE_PostFormatDouble(ref sVal);
                        break;
                    case PE_FieldList.PEFields.AbsencesPerPayPeriod:
                        PE_PostFormatDouble(ref sVal);
                        break;
                    case PE_FieldList.PEFields.EZPayAbsencesPerPayPeriod:
                        PE_PostFormatDouble(ref sVal);
                        break;
                    case PE_FieldList.PEFields.PaidAbsencesPerPayPeriod:
                        PE_PostFormatDouble(ref sVal);
                        break;
                    case PE_FieldList.PEFields.GenericAbsencePerPayPeriod:
                        PE_PostFormatDouble(ref sVal);
                        break;
                    case PE_FieldList.PEFields.Unknown:
                        break;
                    case PE_FieldList.PEFields.CompanyID:
                        break;
                    case PE_FieldList.PEFields.EmployeeID:
                        break;
                    case PE_FieldList.PEFields.PayrollCode_Reg:
                        break;
                    case PE_FieldList.PEFields.PayrollCode_OT:
                        break;
                    case PE_FieldList.PEFields.PayrollCode_OT2:
                        break;
                    case PE_FieldList.PEFields.Abs_PayrollCode:
                        break;
                    case PE_FieldList.PEFields.BatchId:
                        break;
                    case PE_FieldList.PEFields.DepartmentCode:
                        break;
                    case PE_FieldList.PEFields.GroupName:
                        break;
                    case PE_FieldList.PEFields.TipAmount:
                        break;
                    case PE_FieldList.PEFields.PayPeriodStartDate:
                        break;
                    case PE_FieldList.PEFields.PayPeriodEndDate:
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }
        }

        /// <summary>
        /// First step of field formatting. Hour-valued fields hold minutes and are turned into
        /// decimal hours text by PE_FormatTime; all other fields pass unchanged. This runs before
        /// any width is applied, so the width limits the hours text and not the raw minutes.
        /// </summary>
        public static void PE_PreformatField(ref string sVal, PE_Field fld)
        {
            try
            {
                PE_FieldList.PEFields ff =
                    PE_FieldList.PEFieldFromString(fld.Properties[PE_PropList.PEProperties.FieldName]);

                switch (ff)
                {
                    case PE_FieldList.PEFields.Sch_Hrs_PP:
                        sVal = PE_UtilFunc.PE_FormatTime(sVal);
                        break;
                    case PE_FieldList.PEFields.IteratorElem_CodeHours:
                        sVal = PE_UtilFunc.PE_FormatTime(sVal);
                        break;
                    case PE_FieldList.PEFields.Sch_Hrs_Day:
                        sVal = PE_UtilFunc.PE_FormatTime(sVal);
                        break;
                    case PE_FieldList.PEFields.Reg_Hrs_PP:
                        sVal = PE_UtilFunc.PE_FormatTime(sVal);
                        break;
                    case PE_FieldList.PEFields.OT_Hrs_PP:
                        sVal = PE_UtilFunc.PE_FormatTime(sVal);
                        break;
                    case PE_FieldList.PEFields.OT2_Hrs_PP:
                        sVal = PE_UtilFunc.PE_FormatTime(sVal);
                        break;
                    case PE_FieldList.PEFields.Reg_Hrs_Day:
                        sVal = PE_UtilFunc.PE_FormatTime(sVal);
                        break;
                    case PE_FieldList.PEFields.OT_Hrs_Day:
                        sVal = PE_UtilFunc.PE_FormatTime(sVal);
                        break;
                    case PE_FieldList.PEFields.OT2_Hrs_Day:
                        sVal = PE_UtilFunc.PE_FormatTime(sVal);
                        break;
                    case PE_FieldList.PEFields.Abs_Hrs_PP:
                        sVal = PE_UtilFunc.PE_FormatTime(sVal);
                        break;
                    case PE_FieldList.PEFields.Abs_Hrs_Day:
                        sVal = PE_UtilFunc.PE_FormatTime(sVal);
                        break;
                    case PE_FieldList.PEFields.AbsencesPerPayPeriod:
                        sVal = PE_UtilFunc.PE_FormatTime(sVal);
                        break;
                    case PE_FieldList.PEFields.EZPayAbsencesPerPayPeriod:
                        sVal = PE_UtilFunc.PE_FormatTime(sVal);
                        break;
                    case PE_FieldList.PEFields.PaidAbsencesPerPayPeriod:
                        sVal = PE_UtilFunc.PE_FormatTime(sVal);
                        break;
                    case PE_FieldList.PEFields.GenericAbsencePerPayPeriod:
                        sVal = PE_UtilFunc.PE_FormatTime(sVal);
                        break;
                    case PE_FieldList.PEFields.Unknown:
                        break;
                    case PE_FieldList.PEFields.CompanyID:
                        break;
                    case PE_FieldList.PEFields.EmployeeID:
                        break;
                    case PE_FieldList.PEFields.EmployeeName:
                        break;
                    case PE_FieldList.PEFields.PayrollCode_Reg:
                        break;
                    case PE_FieldList.PEFields.PayrollCode_OT:
                        break;
                    case PE_FieldList.PEFields.PayrollCode_OT2:
                        break;
                    case PE_FieldList.PEFields.Abs_PayrollCode:
                        break;
                    case PE_FieldList.PEFields.BatchId:
                        break;
                    case PE_FieldList.PEFields.DepartmentCode:
                        break;
                    case PE_FieldList.PEFields.GroupName:
                        break;
                    case PE_FieldList.PEFields.TipAmount:
                        break;
                    case PE_FieldList.PEFields.PayPeriodStartDate:
                        break;
                    case PE_FieldList.PEFields.PayPeriodEndDate:
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }
        }

        /// <summary>
        /// Totals minutes per payroll code for one employee over a range and returns them as two
        /// queues paired by position: one code and one minute total per entry. Regular, OT and OT2
        /// go to the group's codes from PE_PayrollCode. Paid absences on timecard days go to their
        /// own payroll codes, read for each timecard row. It returns true only if at least one
        /// timecard row was read, even though salary-override minutes may be queued without any.
        /// </summary>
        public static bool PE_CollectCodesAndHours_AndSumPerPayCodePerEmp(int empkey, DateTime dtFrom, DateTime dtTo,
            ref Queue<string> htCodes, ref Queue<double> htHours,
            WtGroups oGrp, bool bSalaryOverride)
        {
            bool bRet = false;
            try
            {
                // Keyed by code text. When a group code and a paid absence code have the same
                // text, their minutes merge into one entry.
                Dictionary<string, double> htCountByPc = new Dictionary<string, double>();
                // Accumulates, across all days, the paid absence minutes that exceed each day's
                // regular minutes. The total is later taken off the regular figure.
                double nPaidAbsences = 0;

                string pc_reg = string.Empty;
                string pc_ot = string.Empty;
                string pc_ot2 = string.Empty;
                // The three group codes are resolved once for the whole range, and their text
                // follows m_sPayollCode. Under format B these entries are keyed by payroll code
                // IDs, while absence entries always use payroll code names.
                PE_UtilFunc.PE_PayrollCode((int)oGrp.GrpId,
                    ref pc_reg,
                    ref pc_ot,
                    ref pc_ot2);
                
                // Salary override seeds the regular code with the scheduled minutes of every day
                // in the range, whether or not a timecard exists. Timecard reg, OT and OT2 are
                // then ignored.
                if (bSalaryOverride)
                {
                    //the hour might not be the same in every week
                    int hrs = PE_UtilFunc.PE_Scheduled_Hrs_PP(dtFrom, dtTo, oGrp.GrpId);
                    // Only a positive schedule seeds the regular entry. Timecard regular is
                    // ignored under override, so a group with no schedule slots ends with no
                    // regular code queued at all.
                    if (hrs > 0)
                    {
                        if (htCountByPc.ContainsKey(pc_reg))
                        {
                            htCountByPc[pc_reg] += hrs;
                        }
                        else
                        {
                            htCountByPc.Add(pc_reg, hrs);
                        }
                    }
                }

                WtSqlSelect sel = new WtSqlSelect();
                sel.AddFromTable(WtTimecards.TABLE_NAME);

                sel.AddSelectColumn(WtTimecards.CD_TC_EMP);
                sel.AddSelectColumn(WtTimecards.CD_TC_DATE);
                sel.AddSelectColumn(WtTimecards.CD_TC_REG_HRS);
                sel.AddSelectColumn(WtTimecards.CD_TC_OVT_HRS);
                sel.AddSelectColumn(WtTimecards.CD_TC_OVT2_HRS);
                sel.AddSelectColumn(WtTimecards.CD_TC_OTH_HRS);
                sel.AddSelectColumn(WtTimecards.CD_TC_OTHER_CODE);

                sel.AddWhereCriteria(WtTimecards.CD_TC_EMP, WtSqlOp.Ops.Equal, empkey);
                sel.AddWhereCriteria(WtTimecards.CD_TC_DATE, WtSqlOp.Ops.GreaterThanEqualTo, CyvaVik.Members.DateTimeToTcDate(dtFrom.Date), true);
                sel.AddWhereCriteria(WtTimecards.CD_TC_DATE, WtSqlOp.Ops.LessThanEqualTo, CyvaVik.Members.DateTimeToTcDate(dtTo.Date), true);

                WtSqlResults res = sel.ExecuteSql();
                for (int i = 0; i < res.GetRowCount(); i++)
                {
                    //calculate regular and overtimes
                    int r = 0;
                    if (!bSalaryOverride)
                    {
                        r = (res.GetValueAsString(WtTimecards.CD_TC_REG_HRS, i) != "") ?
                            Convert.ToInt32(res.GetValueAsString(WtTimecards.CD_TC_REG_HRS, i))
                            : 0;

                        // nOth comes from the timecard's other-hours column, not from the absence
                        // rows queried below. The regular reduction and the per-code absence
                        // minutes therefore come from different sources.
                        int nOth = (res.GetValueAsString(WtTimecards.CD_TC_OTH_HRS, i) != "") ?
                            Convert.ToInt32(res.GetValueAsString(WtTimecards.CD_TC_OTH_HRS, i))
                            : 0;

                        if (r > 0)
                        {
                            //regular takes absences 'eaten out' of it
                            int nActualReg = r - nOth;

                            // For example, reg 480 and other 120 on one timecard add 360 to the
                            // regular code; a day whose other minutes reach or exceed reg adds
                            // nothing.
                            if (nActualReg > 0)
                            {
                                if (htCountByPc.ContainsKey(pc_reg))
                                {
                                    htCountByPc[pc_reg] += nActualReg;
                                }
                                else
                                {
                                    htCountByPc.Add(pc_reg, nActualReg);
                                }
                            }
                        }
                    }

                    // OT and OT2 go to their group codes as read, with no absence reduction. Under
                    // salary override both are skipped.
                    if (!bSalaryOverride)
                    {
                        int otop = (res.GetValueAsString(WtTimecards.CD_TC_OVT_HRS, i) != "") ?
                            Convert.ToInt32(res.GetValueAsString(WtTimecards.CD_TC_OVT_HRS, i))
                            : 0;

                        if (otop > 0)
                        {
                            if (htCountByPc.ContainsKey(pc_ot))
                            {
                                htCountByPc[pc_ot] += otop;
                            }
                            else
                            {
                                htCountByPc.Add(pc_ot, otop);
                            }
                        }
                    }

                    if (!bSalaryOverride)
                    {
                        int ot2op = (res.GetValueAsString(WtTimecards.CD_TC_OVT2_HRS, i) != "") ?
                            Convert.ToInt32(res.GetValueAsString(WtTimecards.CD_TC_OVT2_HRS, i))
                            : 0;

                        if (ot2op > 0)
                        {
                            if (htCountByPc.ContainsKey(pc_ot2))
                            {
                                htCountByPc[pc_ot2] += ot2op;
                            }
                            else
                            {
                                htCountByPc.Add(pc_ot2, ot2op);
                            }
                        }
                    }

                    //calculate absences
                    double nAbsSum = 0;
                    // One absence query runs per timecard row, matched on that row's date. Absence
                    // days that have no timecard row are never seen here.
                    WtSqlSelect selAbs = new WtSqlSelect();
                    selAbs.AddFromTable(WtAbsences.TABLE_NAME);
                    selAbs.AddSelectColumn(WtAbsences.CD_ABSENCE_DATE);
                    selAbs.AddSelectColumn(WtAbsences.CD_ABSENCE_ID);
                    selAbs.AddSelectColumn(WtAbsences.CD_ABSENCE_TIME);
                    selAbs.AddSelectColumn(WtAbsences.CD_ABSENCE_CODE);

                    selAbs.AddWhereCriteria(WtEmployee.CD_EMP_KEY, WtSqlOp.Ops.Equal, empkey);
                    selAbs.AddWhereCriteria(WtAbsences.CD_RECORD_STATUS, WtSqlOp.Ops.Equal, "1");
                    selAbs.AddWhereCriteria(WtAbsences.CD_ABSENCE_DATE, WtSqlOp.Ops.Equal,
                            CyvaVik.Members.TcDateToDateTime(res.GetValueAsString(WtTimecards.CD_TC_DATE, i)));
                    selAbs.SetOrderBy(WtAbsences.CD_ABSENCE_DATE);

                    WtSqlResults resAbs = selAbs.ExecuteSql();
                    for (int j = 0; j < resAbs.GetRowCount(); j++)
                    {
                        int absTime = (resAbs.GetValueAsString(WtAbsences.CD_ABSENCE_TIME, j) != "") ?
                            Convert.ToInt32(resAbs.GetValueAsString(WtAbsences.CD_ABSENCE_TIME, j))
                            : 0;

                        string absCd = resAbs.GetValueAsString(WtAbsences.CD_ABSENCE_CODE, j);
                        int absCode = (absCd != "") ? Convert.ToInt32(absCd) : 0;

                        WtAbsentCodes absent_codes = new WtAbsentCodes();
                        absent_codes.AddKeyField(WtAbsentCodes.CD_ABS_CODE);
                        absent_codes.AbsCode = absCode;

                        if (absent_codes.Retrieve())
                        {
                            if (absent_codes.AbsPaid == 1)
                            {
                                int nAbsPayCode = absent_codes.AbsPayCode;

                                WtPayrollCodes pc = new WtPayrollCodes();
                                pc.AddKeyField(WtPayrollCodes.CD_PAYCD_ID);
                                pc.AddKeyField(WtPayrollCodes.CD_RECORD_STATUS);
                                pc.RecordStatus = (int)RecordStatus.Active;
                                pc.PaycdId = nAbsPayCode;
                                if (pc.Retrieve())
                                {
                                    string sPayrollCd = pc.PaycdPayrollCd;
                                    if (sPayrollCd != "")
                                    {
                                        if (htCountByPc.ContainsKey(sPayrollCd))
                                        {
                                            htCountByPc[sPayrollCd] += absTime;
                                        }
                                        else
                                        {
                                            htCountByPc.Add(sPayrollCd, absTime);
                                        }

                                        // nAbsSum counts only paid absences that resolved to a
                                        // named active payroll code, which are the same minutes
                                        // just added to htCountByPc.
                                        nAbsSum += absTime;
                                    }
                                }
                            }
                        }
                    }

                    // On a day where paid absences exceed the regular minutes r, the surplus is
                    // counted as double-dipped. Under salary override r stays 0, so the full paid
                    // absence counts.
                    if (nAbsSum > 0 && nAbsSum > r)
                    {
                        // r is the raw regular column, before the nOth reduction. For example, r
                        // 240 with 480 paid absence minutes adds 240 here; r 480 with 120 paid
                        // adds nothing.
                        double nDoubleDipped = nAbsSum - r;

                        nPaidAbsences += nDoubleDipped;
                    }

                    // bRet becomes true at the end of the first timecard row and stays true if a
                    // later row throws, because the catch does not reset it.
                    bRet = true;
                }

                // Output order is fixed: regular, OT, OT2, then every other code (the paid absence
                // codes) in dictionary order. htCodes and htHours stay paired by position.
                if (htCountByPc.ContainsKey(pc_reg))
                {
                    htCodes.Enqueue(pc_reg);
                    double nPCSum = htCountByPc[pc_reg];
                    // The accumulated surplus is subtracted from the regular code only while the
                    // regular total is larger than it. Otherwise the regular total is kept whole
                    // and not reduced to zero or below.
                    if (nPaidAbsences > 0 && nPCSum > nPaidAbsences)
                    {
                        // For example, a regular total of 2000 with a 300-minute surplus queues
                        // 1700; a regular total of 200 with the same surplus queues 200.
                        nPCSum -= nPaidAbsences;
                    }
                    htHours.Enqueue(nPCSum);
                }

                if (htCountByPc.ContainsKey(pc_ot))
                {
                    // OT and OT2 totals are queued as accumulated, with no surplus correction.
                    double nOT = htCountByPc[pc_ot];
                    htCodes.Enqueue(pc_ot);
                    htHours.Enqueue(nOT);
                }

                if (htCountByPc.ContainsKey(pc_ot2))
                {
                    double nOT2 = htCountByPc[pc_ot2];
                    htCodes.Enqueue(pc_ot2);
                    htHours.Enqueue(nOT2);
                }

                //iterate through the rest of the hashtable
                Dictionary<string, double>.Enumerator enm = htCountByPc.GetEnumerator();
                while (enm.MoveNext())
                {
                    // Skips the three group codes already queued, so a paid absence mapped to the
                    // same payroll code as regular is reported inside the regular figure and not
                    // twice.
                    if ((enm.Current.Key.Equals(pc_reg)) ||
                        (enm.Current.Key.Equals(pc_ot)) ||
                        (enm.Current.Key.Equals(pc_ot2)))
                    {
                        continue;
                    }

                    double nVal = enm.Current.Value;

                    htCodes.Enqueue(enm.Current.Key);
                    htHours.Enqueue(nVal);
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal, "Exception in PE_CollectCodesAndHours: " + e.Message);
            }

            return bRet;
        }

        //the payrollCodes will be read from the employee's group
        public static bool PE_CollectCodesAndHours(int empkey, DateTime dtFrom, DateTime dtTo,
            ref Queue<string> htCodes, ref Queue<double> htHours, ref Queue<DateTime> htDates,
            WtGroups oGrp, bool bSalaryOverride)
        {
            // Unlike the summing variant, this queues one entry per timecard day and bucket, with
            // a third queue holding the date, so the same code can appear many times. No surplus
            // correction is made: each paid absence row is queued in full next to the reduced
            // regular minutes.
            bool bRet = false;
            try
            {
                string pc_reg = string.Empty;
                string pc_ot = string.Empty;
                string pc_ot2 = string.Empty;
                PE_UtilFunc.PE_PayrollCode((int)oGrp.GrpId,
                    ref pc_reg,
                    ref pc_ot,
                    ref pc_ot2);

                WtSqlSelect sel = new WtSqlSelect();
                sel.AddFromTable(WtTimecards.TABLE_NAME);

                sel.AddSelectColumn(WtTimecards.CD_TC_EMP);
                sel.AddSelectColumn(WtTimecards.CD_TC_DATE);
                sel.AddSelectColumn(WtTimecards.CD_TC_REG_HRS);
                sel.AddSelectColumn(WtTimecards.CD_TC_OVT_HRS);
                sel.AddSelectColumn(WtTimecards.CD_TC_OVT2_HRS);
                sel.AddSelectColumn(WtTimecards.CD_TC_OTH_HRS);
                sel.AddSelectColumn(WtTimecards.CD_TC_OTHER_CODE);

                sel.AddWhereCriteria(WtTimecards.CD_TC_EMP, WtSqlOp.Ops.Equal, empkey);
                sel.AddWhereCriteria(WtTimecards.CD_TC_DATE, WtSqlOp.Ops.GreaterThanEqualTo, CyvaVik.Members.DateTimeToTcDate(dtFrom.Date), true);
                sel.AddWhereCriteria(WtTimecards.CD_TC_DATE, WtSqlOp.Ops.LessThanEqualTo, CyvaVik.Members.DateTimeToTcDate(dtTo.Date), true);

                WtSqlResults res = sel.ExecuteSql();
                for (int i = 0; i < res.GetRowCount(); i++)
                {
                    int nscheduled_regular;
                    if (bSalaryOverride)
                    {
                        //the hour might not be the same in every week
                        nscheduled_regular =
                            PE_UtilFunc.PE_Scheduled_Hrs_Day(oGrp.GrpId,
                            CyvaVik.Members.TcDateToDateTime(res.GetValueAsString(WtTimecards.CD_TC_DATE, i)));
                    }
                    else
                    {
                        nscheduled_regular = (res.GetValueAsString(WtTimecards.CD_TC_REG_HRS, i) != "") ?
                                    Convert.ToInt32(res.GetValueAsString(WtTimecards.CD_TC_REG_HRS, i))
                                    : 0;
                    }

                    // nOth is subtracted in both modes. Under salary override the queued regular
                    // is the schedule minus the timecard's other minutes; for example, 480
                    // scheduled and 120 other give 360.
                    int nOth = (res.GetValueAsString(WtTimecards.CD_TC_OTH_HRS, i) != "") ?
                        Convert.ToInt32(res.GetValueAsString(WtTimecards.CD_TC_OTH_HRS, i))
                        : 0;

                    // In salary override the scheduled minutes for the timecard's day stand in for
                    // regular time. Only days that have a timecard row are counted.
                    if (nscheduled_regular > 0)
                    {
                        //regular takes absences 'eaten out' of it
                        int nActualReg = nscheduled_regular - nOth;

                        if (nActualReg > 0)
                        {
                            // The three queues grow in step: each code is enqueued with its
                            // minutes and the timecard date. A consumer must dequeue all three
                            // together.
                            htCodes.Enqueue(pc_reg);
                            // For example, a day with reg 480, other 120 and OT 60 queues (pc_reg,
                            // 360, date), then (pc_ot, 60, date), then one entry for each paid
                            // absence row of that day.
                            htHours.Enqueue(nActualReg);
                            htDates.Enqueue(CyvaVik.Members.TcDateToDateTime(res.GetValueAsString(WtTimecards.CD_TC_DATE, i)));
                        }
                    }

                    if (!bSalaryOverride)
                    {
                        int nReg_ot = (res.GetValueAsString(WtTimecards.CD_TC_OVT_HRS, i) != "") ?
                            Convert.ToInt32(res.GetValueAsString(WtTimecards.CD_TC_OVT_HRS, i))
                            : 0;
                        if (nReg_ot > 0)
                        {
                            htCodes.Enqueue(pc_ot);
                            htHours.Enqueue(nReg_ot);
                            htDates.Enqueue(CyvaVik.Members.TcDateToDateTime(res.GetValueAsString(WtTimecards.CD_TC_DATE, i)));
                        }
                    }

                    if (!bSalaryOverride)
                    {
                        int nReg_ot2 = (res.GetValueAsString(WtTimecards.CD_TC_OVT2_HRS, i) != "") ?
                            Convert.ToInt32(res.GetValueAsString(WtTimecards.CD_TC_OVT2_HRS, i))
                            : 0;
                        if (nReg_ot2 > 0)
                        {
                            htCodes.Enqueue(pc_ot2);
                            htHours.Enqueue(nReg_ot2);
                            htDates.Enqueue(CyvaVik.Members.TcDateToDateTime(res.GetValueAsString(WtTimecards.CD_TC_DATE, i)));
                        }
                    }

                    //one or more
                    WtSqlSelect selAbs = new WtSqlSelect();
                    // Absence rows are queued even when their minutes are zero, as long as the
                    // code is paid and resolves to a named active payroll code.
                    selAbs.AddFromTable(WtAbsences.TABLE_NAME);
                    selAbs.AddSelectColumn(WtAbsences.CD_ABSENCE_DATE);
                    selAbs.AddSelectColumn(WtAbsences.CD_ABSENCE_ID);
                    selAbs.AddSelectColumn(WtAbsences.CD_ABSENCE_TIME);
                    selAbs.AddSelectColumn(WtAbsences.CD_ABSENCE_CODE);

                    selAbs.AddWhereCriteria(WtEmployee.CD_EMP_KEY, WtSqlOp.Ops.Equal, empkey);
                    selAbs.AddWhereCriteria(WtAbsences.CD_RECORD_STATUS, WtSqlOp.Ops.Equal, "1");
                    selAbs.AddWhereCriteria(WtAbsences.CD_ABSENCE_DATE, WtSqlOp.Ops.Equal,
                        CyvaVik.Members.TcDateToDateTime(res.GetValueAsString(WtTimecards.CD_TC_DATE, i)));
                    selAbs.SetOrderBy(WtAbsences.CD_ABSENCE_DATE);

                    WtSqlResults resAbs = selAbs.ExecuteSql();
                    for(int j = 0; j < resAbs.GetRowCount(); j++)
                    { 
                        int nVal = (resAbs.GetValueAsString(WtAbsences.CD_ABSENCE_TIME, j) != "") ?
                            Convert.ToInt32(resAbs.GetValueAsString(WtAbsences.CD_ABSENCE_TIME, j))
                            : 0;

                        string absCd = resAbs.GetValueAsString(WtAbsences.CD_ABSENCE_CODE, j);
                        int nAbsCode = (absCd != "") ? Convert.ToInt32(absCd) : 0;

                        WtAbsentCodes absent_codes = new WtAbsentCodes();
                        absent_codes.AddKeyField(WtAbsentCodes.CD_ABS_CODE);
                        absent_codes.AbsCode = nAbsCode;

                        if (absent_codes.Retrieve())
                        {
                            if (absent_codes.AbsPaid == 1)
                            {
                                int nAbsPayCode = absent_codes.AbsPayCode;

                                WtPayrollCodes pc = new WtPayrollCodes();
                                pc.AddKeyField(WtPayrollCodes.CD_PAYCD_ID);
                                pc.AddKeyField(WtPayrollCodes.CD_RECORD_STATUS);
                                pc.RecordStatus = (int)RecordStatus.Active;
                                pc.PaycdId = nAbsPayCode;
                                if (pc.Retrieve())
                                {
                                    string sPayrollCd = pc.PaycdPayrollCd;
                                    if (sPayrollCd != "")
                                    {
                                        htCodes.Enqueue(sPayrollCd);
                                        htHours.Enqueue(nVal);
                                        htDates.Enqueue(CyvaVik.Members.TcDateToDateTime(res.GetValueAsString(WtTimecards.CD_TC_DATE, i)));
                                    }
                                }
                            }
                        }
                    }

                    // bRet is set only after a row is fully queued. A throw in the first row
                    // returns false even though some of that row's entries may already be in the
                    // queues.
                    bRet = true;
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal, "Exception in PE_CollectCodesAndHours: " + e.Message);
            }

            return bRet;
        }

        /// <summary>
        /// Builds per-period figures from the totals table instead of timecards. Every active
        /// totals row whose first day lies in the range adds to regular, OT (with CA-plus) and OT2,
        /// and paid absences are taken out of regular. Values are converted to hours here by
        /// dividing by 60.0, whereas the other collectors queue minutes. The three group codes are
        /// queued on every call that reaches them, even with zero hours.
        /// </summary>
        public static bool PE_CollectCodesAndHours_PP(int empkey, DateTime dtFrom, DateTime dtTo,
            ref Queue<string> htCodes, ref Queue<double> htHours, ref Queue<DateTime> htDates,
            WtGroups oGrp, bool bSalaryOverride)
        {
            bool bRet = false;
            try
            {
                string pc_reg = string.Empty;
                string pc_ot = string.Empty;
                string pc_ot2 = string.Empty;
                PE_UtilFunc.PE_PayrollCode((int)oGrp.GrpId,
                    ref pc_reg,
                    ref pc_ot,
                    ref pc_ot2);

                WtSqlSelect sel = new WtSqlSelect();
                sel.AddFromTable(WtTotals.TABLE_NAME);

                sel.AddSelectColumn(WtTotals.CD_TOTALS_ABSENCE_PAID);
                sel.AddSelectColumn(WtTotals.CD_TOTALS_ABSENCE_PAID_INCLUDED);
                sel.AddSelectColumn(WtTotals.CD_TOTALS_CA_PLUS);
                sel.AddSelectColumn(WtTotals.CD_TOTALS_OT);
                sel.AddSelectColumn(WtTotals.CD_TOTALS_OT2);
                sel.AddSelectColumn(WtTotals.CD_TOTALS_REGULAR);
                sel.AddSelectColumn(WtTotals.CD_TOTALS_FIRST_DAY);

                sel.AddWhereCriteria(WtEmployee.CD_EMP_KEY, WtSqlOp.Ops.Equal, empkey);
                // Rows are matched by their first day falling within the range, so a period that
                // starts before dtFrom is left out even if it overlaps the range.
                sel.AddWhereCriteria(WtTotals.CD_TOTALS_FIRST_DAY, WtSqlOp.Ops.GreaterThanEqualTo, CyvaVik.Members.DateTimeToTcDate(dtFrom.Date), true);
                sel.AddWhereCriteria(WtTotals.CD_TOTALS_FIRST_DAY, WtSqlOp.Ops.LessThanEqualTo, CyvaVik.Members.DateTimeToTcDate(dtTo.Date), true);
                sel.AddWhereCriteria(WtTotals.CD_RECORD_STATUS, WtSqlOp.Ops.Equal, (int)RecordStatus.Active);

                WtSqlResults res = sel.ExecuteSql();

                int nReg =0, nOt =0, nOt2 =0, nAbsences =0;
                // Under salary override, regular starts from the group's scheduled minutes over
                // the range, and only paid absences are still read from the totals.
                if (bSalaryOverride)
                {
                    // Under salary override the schedule is summed over every day in the range,
                    // whether or not a totals row exists for it.
                    nReg = PE_UtilFunc.PE_Scheduled_Hrs_PP(dtFrom, dtTo, oGrp.GrpId);
                }

                for (int i = 0; i < res.GetRowCount(); i++)
                {
                    if (!bSalaryOverride)
                    {
                        nReg += res.GetValueAsInt(WtTotals.CD_TOTALS_REGULAR, i);
                        // CA-plus minutes are reported together with OT.
                        nOt += res.GetValueAsInt(WtTotals.CD_TOTALS_OT, i) + res.GetValueAsInt(WtTotals.CD_TOTALS_CA_PLUS, i);
                        nOt2 += res.GetValueAsInt(WtTotals.CD_TOTALS_OT2, i);
                    }
                    // Paid absence minutes are summed in both modes, and they later reduce
                    // regular, including the scheduled regular under salary override.
                    nAbsences += res.GetValueAsInt(WtTotals.CD_TOTALS_ABSENCE_PAID, i);

                }

                // Paid absences are taken out of regular here, and the regular bucket is clamped
                // at zero. The absences are queued again separately below per pay code.
                nReg -= nAbsences;
                if (nReg < 0)
                {
                    nReg = 0;
                }

                int nThough = ( nReg - nAbsences);
                if (nThough < 0)
                {
                    nThough = 0;
                }

                //reg code
                htCodes.Enqueue(pc_reg);
                double dDiv = 60.0;
                // For example, regular 2400 and paid absences 480 leave 1920 minutes, queued as
                // 32.0 hours.
                htHours.Enqueue(nReg/dDiv);
               
                //overtime code
                htCodes.Enqueue(pc_ot);
                htHours.Enqueue(nOt/60.0);
                
                //overtime 2 code
                htCodes.Enqueue(pc_ot2);
                htHours.Enqueue(nOt2/60.0);


                //absences here
                WtSqlSelect selAbs = new WtSqlSelect();
                // A separate grouped join over the absence and absence-code tables reads the
                // absence totals, filtered by date range and active absence status. It does not
                // check whether the absence code is paid.
                selAbs.AddFromTable(WtAbsences.TABLE_NAME);
                selAbs.AddFromTable(WtAbsentCodes.TABLE_NAME);
                selAbs.AddSelectColumn("sum(absences.absence_time) as 'total'");
                selAbs.AddSelectColumn("absent_codes.abs_pay_code");

                selAbs.AddWhereCriteria("absences.emp_key", WtSqlOp.Ops.Equal, empkey);
                selAbs.AddWhereCriteria("absences.absence_date", WtSqlOp.Ops.GreaterThanEqualTo, dtFrom.Date);
                selAbs.AddWhereCriteria("absences.absence_date", WtSqlOp.Ops.LessThanEqualTo, dtTo.Date);
                selAbs.AddWhereCriteria("absences.record_status", WtSqlOp.Ops.Equal, (int)RecordStatus.Active);
                // The false argument makes absent_codes.abs_code a column reference instead of a
                // parameter, which joins absences to their absence codes.
                selAbs.AddWhereCriteria("absences.absence_code", WtSqlOp.Ops.Equal, "absent_codes.abs_code", false);

                // One row per absence pay code with its summed minutes. The pay code ID itself is
                // queued as the code string, not the payroll code name.
                selAbs.SetGroupBy("absent_codes.abs_pay_code");

                WtSqlResults resAbs = selAbs.ExecuteSql();
                for (int i = 0; i < resAbs.RowCount; i++)
                {
                    // These rows are queued after the three group codes, so htCodes runs regular,
                    // OT, OT2 and then the absence pay codes in result order.
                    int payCdAbsence = resAbs.GetValueAsInt("abs_pay_code", i);
                    htCodes.Enqueue(payCdAbsence.ToString());
                    int nTotalAbsTime = resAbs.GetValueAsInt("total", i);
                    // The integer sum of minutes is divided by 60.0, so 90 minutes become 1.5
                    // hours.
                    htHours.Enqueue(nTotalAbsTime/60.0);
                }

                bRet = true;
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal, "Exception in PE_CollectCodesAndHours_PP: " + e.Message);
            }

            return bRet;
        }
        
        /// <summary>
        /// Adds each active absence row in the range to htPcHrs under its payroll code name. The
        /// existing values are unboxed with (int), so the caller's table must hold only int values
        /// under these keys. Rows whose absence code or active payroll code is missing, or whose
        /// payroll code name is empty, are skipped.
        /// </summary>
        public static void PE_AbsenceHoursPerPayrollCode_PP(int empKey, DateTime dtFrom, DateTime dtTo,
            ref Hashtable htPcHrs
            )
        {
            try
            {
                WtSqlSelect sel = new WtSqlSelect();
                sel.AddFromTable(WtAbsences.TABLE_NAME);
                sel.AddSelectColumn(WtAbsences.CD_ABSENCE_DATE);
                sel.AddSelectColumn(WtAbsences.CD_ABSENCE_ID);
                sel.AddSelectColumn(WtAbsences.CD_ABSENCE_TIME);
                sel.AddSelectColumn(WtAbsences.CD_ABSENCE_CODE);

                sel.AddWhereCriteria(WtEmployee.CD_EMP_KEY, WtSqlOp.Ops.Equal, empKey);
                sel.AddWhereCriteria(WtAbsences.CD_RECORD_STATUS, WtSqlOp.Ops.Equal, "1");

                sel.AddWhereCriteria(WtAbsences.CD_ABSENCE_DATE, WtSqlOp.Ops.GreaterThanEqualTo, dtFrom.Date);
                sel.AddWhereCriteria(WtAbsences.CD_ABSENCE_DATE, WtSqlOp.Ops.LessThanEqualTo, dtTo.Date);

                sel.SetOrderBy(WtAbsences.CD_ABSENCE_DATE);

                // Rows come in date order, but the result does not depend on order, because
                // minutes are only summed.
                WtSqlResults res = sel.ExecuteSql();
                // Sums absence minutes per payroll code name into the caller's table, paid or not,
                // adding to any values already in it.
                for (int i = 0; i < res.GetRowCount(); i++)
                {
                    int nVal = (res.GetValueAsString(WtAbsences.CD_ABSENCE_TIME, i) != "") ?
                        Convert.ToInt32(res.GetValueAsString(WtAbsences.CD_ABSENCE_TIME, i))
                        : 0;

                    string absCd = res.GetValueAsString(WtAbsences.CD_ABSENCE_CODE, i);
                    int nAbsCode = (absCd != "") ? Convert.ToInt32(absCd) : 0;

                    WtAbsentCodes absent_codes = new WtAbsentCodes();
                    absent_codes.AddKeyField(WtAbsentCodes.CD_ABS_CODE);
                    absent_codes.AbsCode = nAbsCode;

                    if (absent_codes.Retrieve())
                    {
                        int nAbsPayCode = absent_codes.AbsPayCode;

                        WtPayrollCodes pc = new WtPayrollCodes();
                        pc.AddKeyField(WtPayrollCodes.CD_PAYCD_ID);
                        pc.AddKeyField(WtPayrollCodes.CD_RECORD_STATUS);
                        pc.RecordStatus = (int)RecordStatus.Active;
                        pc.PaycdId = nAbsPayCode;
                        if (pc.Retrieve())
                        {
                            string sPayrollCd = pc.PaycdPayrollCd;
                            if (sPayrollCd != "")
                            {
                                if (htPcHrs.ContainsKey(sPayrollCd))
                                {
                                    int nPuttingIn = (int)htPcHrs[sPayrollCd];
                                    htPcHrs[sPayrollCd] = nPuttingIn + nVal;
                                }
                                else
                                {
                                    htPcHrs.Add(sPayrollCd, nVal);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }
        }

        /// <summary>
        /// Resolves the absence payroll code for one employee and day from the timecard's
        /// other-code column, not from the absence table. It returns the payroll code name, its ID,
        /// and whether the absence code is flagged paid or overtime; any value above zero counts as
        /// set.
        /// </summary>
        public static void PE_AbsencePayrollCode(int empKey, DateTime dtDay,
            ref string pc_abs, ref int nPCID,
            ref bool bPaid, ref bool bOT)
        {
            try
            {
                WtSqlSelect sel = new WtSqlSelect();
                sel.AddFromTable(WtTimecards.TABLE_NAME);
                sel.AddSelectColumn(WtTimecards.CD_TC_EMP);
                sel.AddSelectColumn(WtTimecards.CD_TC_DATE);
                sel.AddSelectColumn(WtTimecards.CD_TC_OTHER_CODE);

                sel.AddWhereCriteria(WtTimecards.CD_TC_EMP, WtSqlOp.Ops.Equal, empKey);
                sel.AddWhereCriteria(WtTimecards.CD_TC_DATE, WtSqlOp.Ops.Equal, 
                    CyvaVik.Members.DateTimeToTcDate(dtDay), true);

                WtSqlResults res = sel.ExecuteSql();
                // Uses the first timecard row for the day; its "other code" is treated as the
                // absence code.
                if (res.GetRowCount() > 0)
                {
                    string absCd = res.GetValueAsString(WtTimecards.CD_TC_OTHER_CODE, 0);
                    // An empty other-code column maps to 0 and is looked up like any other code. A
                    // non-numeric value throws and leaves every output as it was.
                    int nAbsCode = (absCd != "") ? Convert.ToInt32(absCd) : 0;

                    WtAbsentCodes absent_codes = new WtAbsentCodes();
                    absent_codes.AddKeyField(WtAbsentCodes.CD_ABS_CODE);
                    absent_codes.AbsCode = nAbsCode;

                    if (absent_codes.Retrieve())
                    {
                        int nAbsPayCode = absent_codes.AbsPayCode;

                        WtPayrollCodes pc = new WtPayrollCodes();
                        pc.AddKeyField(WtPayrollCodes.CD_PAYCD_ID);
                        pc.AddKeyField(WtPayrollCodes.CD_RECORD_STATUS);
                        pc.RecordStatus = (int)RecordStatus.Active;
                        pc.PaycdId = nAbsPayCode;
                        if (pc.Retrieve())
                        {
                            pc_abs = pc.PaycdPayrollCd;

                            nPCID = pc.PaycdId;
                            
                            // The outputs are set only when both the absence code and an active
                            // payroll code are found. Otherwise the caller's values are kept.
                            bPaid = false;
                            if (absent_codes.AbsPaid > 0)
                            {
                                bPaid = true;
                            }

                            bOT = false;
                            if (absent_codes.AbsOvertime > 0)
                            {
                                bOT = true;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }
        }

        public static void PE_AbsencePayrollCode
            (int empKey, DateTime dtDay, 
            ref string pc_abs, 
            ref bool bPaid, ref bool bOT)
        {
            // Overload for callers that do not need the payroll code ID.
            int nPCID = 0;
            PE_AbsencePayrollCode(empKey, dtDay, ref pc_abs, ref nPCID,
                ref bPaid, ref bOT);
        }

        /// <summary>
        /// Reads the group's regular, OT and OT2 payroll code IDs and returns them as text through
        /// the ref parameters, either as raw IDs or as looked-up names, depending on m_sPayollCode.
        /// A missing group leaves all three outputs unchanged, so callers that pass empty strings
        /// get empty codes.
        /// </summary>
        public static void PE_PayrollCode(int grpId,
            ref string pc_reg,
            ref string pc_ot,
            ref string pc_ot2)
        {
            try
            {

            
            WtSqlSelect sel = new WtSqlSelect();
            sel.AddFromTable(WtGroups.TABLE_NAME);

            sel.AddSelectColumn(WtGroups.CD_GRP_ID);
            sel.AddSelectColumn(WtGroups.CD_GRP_REGULAR_PAYROLL_CODE_ID);
            sel.AddSelectColumn(WtGroups.CD_GRP_OT_PAYROLL_CODE_ID);
            sel.AddSelectColumn(WtGroups.CD_GRP_OT2_PAYROLL_CODE_ID);
            sel.AddWhereCriteria(WtGroups.CD_GRP_ID, WtSqlOp.Ops.Equal, grpId);

            WtSqlResults res = sel.ExecuteSql();
            if (res.GetRowCount() > 0)
            {
                // The ID columns are read as text first. Under format B that text is returned as
                // the code, so an empty column gives an empty code, and the payroll code table is
                // not consulted, so the ID of an inactive code is returned as well.
                string sRPC = res.GetValueAsString(WtGroups.CD_GRP_REGULAR_PAYROLL_CODE_ID, 0);
                int nRPC = (sRPC != "") ? Convert.ToInt32(sRPC) : 0;

                string sOTPC = res.GetValueAsString(WtGroups.CD_GRP_OT_PAYROLL_CODE_ID, 0);
                int nOTPC = (sOTPC != "") ? Convert.ToInt32(sOTPC) : 0;

                string sOT2PC = res.GetValueAsString(WtGroups.CD_GRP_OT2_PAYROLL_CODE_ID, 0);
                int nOT2PC = (sOT2PC != "") ? Convert.ToInt32(sOT2PC) : 0;

                // Format B exports the group's payroll code IDs as the code text. Other formats
                // look each ID up and use the active payroll code name.
                if (PE_UtilFunc.m_sPayollCode == "B")
                {
                    //payroll code name as payroll code ID
                    pc_reg = sRPC;
                    pc_ot  = sOTPC;
                    pc_ot2 = sOT2PC;
                }
                else
                {
                    WtPayrollCodes pc = new WtPayrollCodes();
                    pc.AddKeyField(WtPayrollCodes.CD_PAYCD_ID);
                    pc.AddKeyField(WtPayrollCodes.CD_RECORD_STATUS);
                    pc.RecordStatus = (int)RecordStatus.Active;
                    // The same record object is reused for each lookup. A failed Retrieve leaves
                    // that output at its prior value.
                    pc.PaycdId = nRPC;
                    if (pc.Retrieve())
                    {
                        pc_reg = pc.PaycdPayrollCd;
                    }

                    pc.PaycdId = nOTPC;
                    if (pc.Retrieve())
                    {
                        pc_ot = pc.PaycdPayrollCd;
                    }

                    pc.PaycdId = nOT2PC;
                    if (pc.Retrieve())
                    {
                        pc_ot2 = pc.PaycdPayrollCd;
                    }
                }
            }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal, e.Message);
            }
        }

        /// <summary>
        /// Looks the code up by payroll code name plus active status and returns its PaycdName.
        /// There is no try/catch, so a data-access failure reaches the caller.
        /// </summary>
        public static string PE_PayrollCodeDescription(string sPC)
        {
            // Falls back to the code itself when there is no active payroll code with that code.
            string sRet = sPC;

            WtPayrollCodes pc = new WtPayrollCodes();
            pc.AddKeyField(WtPayrollCodes.CD_PAYCD_PAYROLL_CD);
            pc.PaycdPayrollCd = sPC;
            pc.AddKeyField(WtPayrollCodes.CD_RECORD_STATUS);
            pc.RecordStatus = (int)RecordStatus.Active;
            if (pc.Retrieve())
            {
                sRet = pc.PaycdName;
            }

            return sRet;
        }

        /// <summary>
        /// Integer counterpart of PE_PayrollCode: it runs the same group query but returns payroll
        /// code IDs and ignores m_sPayollCode. An empty ID column becomes 0 and is looked up as 0.
        /// </summary>
        public static void PE_PayrollCode(int grpId,
            ref int pc_reg,
            ref int pc_ot,
            ref int pc_ot2)
        {
            try
            {
                WtSqlSelect sel = new WtSqlSelect();
                sel.AddFromTable(WtGroups.TABLE_NAME);

                sel.AddSelectColumn(WtGroups.CD_GRP_ID);
                sel.AddSelectColumn(WtGroups.CD_GRP_REGULAR_PAYROLL_CODE_ID);
                sel.AddSelectColumn(WtGroups.CD_GRP_OT_PAYROLL_CODE_ID);
                sel.AddSelectColumn(WtGroups.CD_GRP_OT2_PAYROLL_CODE_ID);
                sel.AddWhereCriteria(WtGroups.CD_GRP_ID, WtSqlOp.Ops.Equal, grpId);

                WtSqlResults res = sel.ExecuteSql();
                if (res.GetRowCount() > 0)
                {
                    string sRPC = res.GetValueAsString(WtGroups.CD_GRP_REGULAR_PAYROLL_CODE_ID, 0);
                    int nRPC = (sRPC != "") ? Convert.ToInt32(sRPC) : 0;

                    string sOTPC = res.GetValueAsString(WtGroups.CD_GRP_OT_PAYROLL_CODE_ID, 0);
                    int nOTPC = (sOTPC != "") ? Convert.ToInt32(sOTPC) : 0;

                    string sOT2PC = res.GetValueAsString(WtGroups.CD_GRP_OT2_PAYROLL_CODE_ID, 0);
                    int nOT2PC = (sOT2PC != "") ? Convert.ToInt32(sOT2PC) : 0;

                    WtPayrollCodes pc = new WtPayrollCodes();
                    pc.AddKeyField(WtPayrollCodes.CD_PAYCD_ID);
                    pc.AddKeyField(WtPayrollCodes.CD_RECORD_STATUS);
                    pc.RecordStatus = (int)RecordStatus.Active;
                    pc.PaycdId = nRPC;
                    if (pc.Retrieve())
                    {
                        // Returns the ID only when an active payroll code with that ID exists.
                        // Otherwise the caller's value is kept.
                        pc_reg = pc.PaycdId;
                    }

                    pc.PaycdId = nOTPC;
                    if (pc.Retrieve())
                    {
                        pc_ot = pc.PaycdId;
                    }

                    pc.PaycdId = nOT2PC;
                    if (pc.Retrieve())
                    {
                        pc_ot2 = pc.PaycdId;
                    }
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal, e.Message);
            }
        }

        /// <summary>
        /// Reads one day's timecard through a WtTimecards record keyed on the employee and the
        /// converted date, and copies its four typed minute properties.
        /// </summary>
        public static bool PE_HoursPerDay_OLDCODE(int empKey, DateTime dtDay,
            ref int hr_reg, ref int hr_ot, ref int hr_ot2, ref int absent_minutes)
        {
            bool bRet = false;

            try
            {
                // The outputs are cleared before the lookup, so a missing timecard returns zeros
                // and false.
                hr_reg = 0;
                hr_ot = 0;
                hr_ot2 = 0;
                absent_minutes = 0;

                WtTimecards tc = new WtTimecards();
                tc.AddKeyField(WtTimecards.CD_TC_EMP);
                tc.TcEmp = empKey;

                tc.AddKeyField(WtTimecards.CD_TC_DATE);
                tc.TcDate = CyvaVik.Members.DateTimeToTcDate(dtDay);
                if (tc.Retrieve())
                {
                    hr_reg = tc.TcRegHrs;
                    hr_ot = tc.TcOvtHrs;
                    hr_ot2 = tc.TcOvt2Hrs;
                    absent_minutes = tc.TcOthHrs;
                    bRet = true;
                }
            }
            catch (Exception e)
            { 
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }

            return bRet;
        }

        //reads hours per day from timecards sql table instead
        public static bool PE_HoursPerDay(int empKey, DateTime dtDay,
            ref int hr_reg, ref int hr_ot, ref int hr_ot2, ref int absent_minutes)
        {
            // Gives the same result as PE_HoursPerDay_OLDCODE, but through a column query; when
            // several rows match the date, only the first is read.
            bool bRet = false;

            try
            {
                // Reads one day's timecard in minutes and returns false when there is none. Empty
                // columns count as 0.
                hr_reg = 0;
                hr_ot = 0;
                hr_ot2 = 0;
                absent_minutes = 0;

                WtSqlSelect s = new WtSqlSelect();
                s.AddFromTable(WtTimecards.TABLE_NAME);
                s.AddSelectColumn(WtTimecards.CD_TC_EMP);
                s.AddSelectColumn(WtTimecards.CD_TC_DATE);
                s.AddSelectColumn(WtTimecards.CD_TC_REG_HRS);
                s.AddSelectColumn(WtTimecards.CD_TC_OVT_HRS);
                s.AddSelectColumn(WtTimecards.CD_TC_OVT2_HRS);
                s.AddSelectColumn(WtTimecards.CD_TC_OTH_HRS);

                s.AddWhereCriteria(WtTimecards.CD_TC_EMP, WtSqlOp.Ops.Equal, empKey);
                s.AddWhereCriteria(WtTimecards.CD_TC_DATE, WtSqlOp.Ops.Equal,
                    CyvaVik.Members.DateTimeToTcDate(dtDay), true);

                WtSqlResults res = s.ExecuteSql();
                // Empty columns read as 0. A non-numeric column throws; outputs set before it keep
                // their values, and the method returns false.
                if (res.GetRowCount() > 0)
                {
                    hr_reg = (res.GetValueAsString(WtTimecards.CD_TC_REG_HRS, 0) != "") ? Convert.ToInt32(res.GetValueAsString(WtTimecards.CD_TC_REG_HRS, 0)) : 0;
                    hr_ot  = (res.GetValueAsString(WtTimecards.CD_TC_OVT_HRS, 0) != "") ? Convert.ToInt32(res.GetValueAsString(WtTimecards.CD_TC_OVT_HRS, 0)) : 0;
                    hr_ot2 = (res.GetValueAsString(WtTimecards.CD_TC_OVT2_HRS, 0) != "") ? Convert.ToInt32(res.GetValueAsString(WtTimecards.CD_TC_OVT2_HRS, 0)) : 0;

                    absent_minutes = (res.GetValueAsString(WtTimecards.CD_TC_OTH_HRS, 0) != "") ? Convert.ToInt32(res.GetValueAsString(WtTimecards.CD_TC_OTH_HRS, 0)) : 0;

                    bRet = true;
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }

            return bRet;
        }

        
        /// <summary>
        /// Wraps the timecard-based PE_HoursPerPP and, unless absences stay in regular, subtracts
        /// absent minutes from regular. The group is read again from the employee record, and for a
        /// group with GrpExpSchOrAct 1, regular is capped at the range's schedule before the
        /// subtraction. For example, regular 2600 against a schedule of 2400 with 120 absent gives
        /// 2280, and regular 2000 gives 1880. A result below zero is returned as is.
        /// </summary>
        public static void PE_HoursPerPP_OLDCODE(int empKey, DateTime dtFrom, DateTime dtTo,
            bool bFlagRegHrsIncludeAbsence,
            ref int hr_reg, ref int hr_ot, ref int hr_ot2, ref int absent_minutes, WtGroups oGroup)
        {
            StringBuilder sSum = new StringBuilder();
            

            try
            {
                PE_UtilFunc.PE_HoursPerPP(empKey, dtFrom, dtTo,
                    ref hr_reg, ref hr_ot, ref hr_ot2, ref absent_minutes, oGroup);

                // Without absence inclusion, regular is reduced by absences, capped at schedule
                // for scheduled-export groups.
                if (!bFlagRegHrsIncludeAbsence)
                {
                    WtEmployee emp = new WtEmployee();
                    emp.AddKeyField(WtEmployee.CD_EMP_KEY);
                    emp.EmpKey = empKey;
                    emp.Retrieve();

                    int scheduledHrs = PE_UtilFunc.PE_Scheduled_Hrs_PP(dtFrom, dtTo, emp.GroupId);

                    WtGroups grp = new WtGroups();
                    grp.AddKeyField(WtGroups.CD_GRP_ID);
                    grp.GrpId = emp.GroupId;
                    grp.Retrieve();
                    if (grp.GrpExpSchOrAct == 1)
                    {
                        if (hr_reg < scheduledHrs)
                        {
                            hr_reg = hr_reg - absent_minutes;
                        }
                        else
                        {
                            hr_reg = scheduledHrs - absent_minutes;
                        }
                    }
                    else
                    {
                        hr_reg = hr_reg - absent_minutes;
                    }
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }
        }

        /// <summary>
        /// Produces reg, OT, OT2 and absent minutes for one employee and range as the export
        /// reports them. The raw buckets come from the totals table for a standard pay period, or
        /// for exactly the custom period containing dtFrom, and from timecards otherwise. Salary
        /// override then replaces them with the schedule. Unless absences stay in regular, absent
        /// minutes are removed from regular following the group's GrpExpSchOrAct value, and the
        /// result is clamped at zero.
        /// </summary>
        public static void PE_HoursPerPP(int empKey, DateTime dtFrom, DateTime dtTo,
            
            bool bFlagRegHrsIncludeAbsence,
            
            bool bUsingCustomPP, bool bSalaryOverride, 
            ref int hr_reg, ref int hr_ot, ref int hr_ot2, ref int absent_minutes, 

            WtGroups oGroup,
            int nEmpGroupId
            )
        {
            StringBuilder sSum = new StringBuilder();
            int nScheduledHrs = 0;

            try
            {
                if (bUsingCustomPP)
                {
                    DateTime dFrom1 = DateTime.MinValue;
                    DateTime dTo1 = DateTime.MinValue;
                    CyvaVik.Members.GetThisPayPeriod(dtFrom, ref dFrom1, ref dTo1);
                    // Totals rows are keyed by the first day of a pay period. They are used only
                    // when the requested range is exactly the current pay period; any other range
                    // is rebuilt from the timecards.
                    if (dTo1.Date == dtTo && dFrom1.Date == dtFrom)
                    {
                        // dtFrom and dtTo must be midnight values for this match, because only the
                        // period bounds are cut to .Date.
                        PE_UtilFunc.PE_FromTotals_HoursPerPP(empKey, dtFrom, dtTo,
                                ref hr_reg, ref hr_ot, ref hr_ot2, ref absent_minutes, oGroup);
                    }
                    else
                    {
                        //custom pp
                        PE_UtilFunc.PE_HoursPerPP(empKey, dtFrom, dtTo,
                            ref hr_reg, ref hr_ot, ref hr_ot2, ref absent_minutes, oGroup);
                    }
                }
                else
                {
                    // Outside custom pay periods, the totals row keyed by dtFrom is used as is.
                    // dtFrom must equal a totals row's first day, or all four values come back
                    // zero.
                    PE_UtilFunc.PE_FromTotals_HoursPerPP(empKey, dtFrom, dtTo,
                        ref hr_reg, ref hr_ot, ref hr_ot2, ref absent_minutes, oGroup);
                }


                if (bSalaryOverride)
                {
                    // Salary override replaces the computed buckets with the group schedule for
                    // the range and drops all overtime.
                    hr_reg = nScheduledHrs = PE_UtilFunc.PE_Scheduled_Hrs_PP(dtFrom, dtTo, nEmpGroupId);

                    // Salary override replaces the reg, OT and OT2 figures but keeps
                    // absent_minutes from the totals or timecards, and the absence step below
                    // subtracts those minutes.
                    hr_ot = 0;
                    hr_ot2 = 0;
                }

                if (!bFlagRegHrsIncludeAbsence)
                {
                    // Counts attendance punches for the whole range through raw table and column
                    // names. The count matters only for groups with GrpExpSchOrAct 1, where it
                    // separates time worked below schedule from the no-punch case.
                    WtSqlSelect sel = new WtSqlSelect();
                    sel.AddFromTable("attendance_punches");

                    sel.AddSelectColumn("Count(*)");
                    sel.AddWhereCriteria("tc_emp", WtSqlOp.Ops.Equal, empKey);
                    sel.AddWhereCriteria("tc_date", WtSqlOp.Ops.GreaterThanEqualTo, dtFrom.Date);
                    sel.AddWhereCriteria("tc_date", WtSqlOp.Ops.LessThanEqualTo, dtTo.Date);
                    
                    WtSqlResults res = sel.ExecuteSql();
                    int nPunchCount = res.GetValueAsInt(0, 0);

                    // nScheduledHrs is still zero here unless salary override already filled it,
                    // so the schedule is read at most once.
                    if (nScheduledHrs == 0)
                    {
                        //get scheduled hours
                        nScheduledHrs = PE_UtilFunc.PE_Scheduled_Hrs_PP(dtFrom, dtTo, nEmpGroupId);
                    }

                    WtSqlSelect sel2 = new WtSqlSelect();
                    sel2.AddFromTable(WtGroups.TABLE_NAME);
                    sel2.AddSelectColumn(WtGroups.CD_GRP_ID);
                    sel2.AddSelectColumn(WtGroups.CD_GRP_EXP_SCH_OR_ACT);
                    sel2.AddSelectColumn(WtGroups.CD_RECORD_STATUS);

                    sel2.AddWhereCriteria(WtGroups.CD_GRP_ID, WtSqlOp.Ops.Equal, nEmpGroupId);
                    sel2.AddWhereCriteria(WtGroups.CD_RECORD_STATUS, WtSqlOp.Ops.Equal, (int)RecordStatus.Active);

                    WtSqlResults res2 = sel2.ExecuteSql();
                    // If the group row is missing or inactive, none of the absence handling below
                    // runs, and hr_reg keeps its unreduced value.
                    if (res2.GetRowCount() > 0)
                    {
                        string sExpSchOrAct = res2.GetValueAsString(WtGroups.CD_GRP_EXP_SCH_OR_ACT, 0);
                        int nExpSchOrAct = (sExpSchOrAct != "") ? Convert.ToInt32(sExpSchOrAct) : 0;
                        
                        
                        // Groups flagged to export scheduled hours report everything as regular.
                        // If punches exist and the worked total is below schedule, worked time
                        // minus absences is used; otherwise schedule minus absences. OT and OT2
                        // are folded into regular either way.
                        if (nExpSchOrAct == 1)
                        {
                            // The comparison uses the unreduced sum of all three buckets, so
                            // overtime can lift the worked total to or above the schedule and
                            // switch the result to schedule minus absences.
                            if (hr_reg + hr_ot + hr_ot2 < nScheduledHrs
                                && nPunchCount > 0)
                            {
                                // For example, reg 2000 + OT 0 + OT2 0 below a schedule of 2400,
                                // with punches and 120 absent, gives 1880.
                                hr_reg = hr_reg + hr_ot + hr_ot2 - absent_minutes;
                            }
                            else
                            {
                                //no punches, regular = scheduled - absent
                                hr_reg = nScheduledHrs - absent_minutes;
                            }

                            // OT and OT2 are zeroed for these groups: the first branch has already
                            // added them to regular, and the second reports the schedule only.
                            hr_ot = 0;
                            hr_ot2 = 0;

                        }
                        else
                        {
                            // Other groups only subtract absences from regular and keep OT and
                            // OT2; for example, reg 2400 with 240 absent gives 2160.
                            hr_reg = hr_reg - absent_minutes;
                        }
                        

                        // Salary override wins over the group setting: regular becomes schedule
                        // minus absences even when the branch above set something else.
                        if (bSalaryOverride)
                        {
                            // For example, a schedule of 2400 with 240 absent gives 2160, whatever
                            // the punches and the group setting.
                            hr_reg = nScheduledHrs - absent_minutes;
                        }

                        // Absences larger than the base would give a negative regular. It is
                        // clamped at zero.
                        if (hr_reg < 0)
                        {
                            hr_reg = 0;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }
        }

        /// <summary>
        /// Reads the single totals row keyed by the employee and the date part of dtFrom. The
        /// outputs are zeroed first, so a missing row yields zeros; false is returned only when an
        /// exception is thrown.
        /// </summary>
        public static bool PE_FromTotals_HoursPerPP(int empKey, DateTime dtFrom, DateTime dtTo,
            ref int hr_reg, ref int hr_ot, ref int hr_ot2, ref int absent_minutes, WtGroups grps)
        {
            bool bSuccess = true;
            try
            {
                hr_reg = 0;
                hr_ot = 0;
                hr_ot2 = 0;
                absent_minutes = 0;

                WtTotals t = new WtTotals();
                t.AddKeyField(WtTotals.CD_TOTALS_EMP_KEY);
                t.EmpKey = empKey;
                
                t.AddKeyField(WtTotals.CD_TOTALS_FIRST_DAY);
                t.FirstDay = dtFrom.Date;

                // With no totals row for that first day, all outputs stay zero and the method
                // still returns true.
                if (t.Retrieve())
                {
                    hr_reg = t.Regular;
                    // Matches the other readers: CA-plus is folded into OT, and both kinds of paid
                    // absence count as absent minutes.
                    hr_ot = t.Ot + t.CaPlus;
                    hr_ot2 = t.Ot2;
                    absent_minutes = t.AbsencePaid + t.AbsencePaidIncluded;
                }
            }
            catch(Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Rebuilds reg, OT, OT2 and paid absence minutes from timecards in seven-day blocks
        /// starting at dtFrom. Each block's totals go through
        /// TimecardUpdateRules.CheckCaliforniaAndMethod before they are added to the outputs. Only
        /// paid absence minutes go into absent_minutes. Outputs are zeroed at the start; an
        /// exception keeps the blocks already added and returns false.
        /// </summary>
        public static bool PE_HoursPerPP(int empKey, DateTime dtFrom, DateTime dtTo,
            ref int hr_reg, ref int hr_ot, ref int hr_ot2, ref int absent_minutes, WtGroups oGroup
            )
        {
            bool bSuccess = true;

            try
            {
                hr_reg = 0;
                hr_ot = 0;
                hr_ot2 = 0;
                absent_minutes = 0;


                WtSqlSelect s = new WtSqlSelect();
                s.AddFromTable(WtTimecards.TABLE_NAME);
                s.AddSelectColumn(WtTimecards.CD_TC_EMP);
                s.AddSelectColumn(WtTimecards.CD_TC_DATE);
                s.AddSelectColumn(WtTimecards.CD_TC_REG_HRS);
                s.AddSelectColumn(WtTimecards.CD_TC_OVT_HRS);
                s.AddSelectColumn(WtTimecards.CD_TC_OVT2_HRS);
                s.AddSelectColumn(WtTimecards.CD_TC_OTH_HRS);
                s.AddSelectColumn(WtTimecards.CD_TC_OTHER_CODE);

                s.AddWhereCriteria(WtTimecards.CD_TC_EMP, WtSqlOp.Ops.Equal, empKey);

                s.AddWhereCriteria(WtTimecards.CD_TC_DATE, WtSqlOp.Ops.GreaterThanEqualTo, 
                    CyvaVik.Members.DateTimeToTcDate(dtFrom.Date), true);
                s.AddWhereCriteria(WtTimecards.CD_TC_DATE, WtSqlOp.Ops.LessThanEqualTo,
                   CyvaVik.Members.DateTimeToTcDate(dtTo.Date), true);

                WtSqlResults res = s.ExecuteSql();

                //get the number of repetitions (panels)
                //for abs sums
                int nCountPanels = CyvaVik.Members.GetMonthlyPayperiodDayCount(dtFrom) / 7;
                //assure to read data from all collected panels
                if (dtTo.Date >= dtFrom.AddDays(nCountPanels * 7).Date)
                {
                    nCountPanels++;
                }

                // The block count is the monthly pay-period day count for dtFrom divided by 7,
                // remainder dropped, plus one when dtTo reaches past the last full block. For
                // example, a count of 15 gives 2 blocks (days 0 to 13), and a dtTo on day 14 or
                // later adds a third block for days 14 to 20. Days of the last block after dtTo
                // find no row, because the query stops at dtTo.
                for (int i = 0; i < nCountPanels; i++)
                {

                    int nRegWk = 0;
                    int nOtWk = 0;
                    int nOt2Wk = 0;
                    int nAbsencesWk = 0;
                    int nUnpaidAbsencesWk = 0;

                    for (int j = 0; j < 7; j++)
                    {
                        //weeks before + days each week
                        int nSerial = i * 7 + j;
                        DateTime dtDay = dtFrom.AddDays(nSerial).Date;
                        int nRow = -1;
                        // Linear search of the whole result for each day; the first row with a
                        // matching date is used.
                        for (int r = 0; r < res.RowCount; r++)
                        {
                            if (CyvaVik.Members.TcDateToDateTime(res.GetValueAsString(WtTimecards.CD_TC_DATE, r)).Date == dtDay)
                            {
                                nRow = r;
                                break;
                            }
                        }

                        // Days without a timecard row are skipped, so a short period or missing
                        // timecards leave those days at zero.
                        if (nRow >= 0)
                        {
                            nRegWk += (res.GetValueAsString(WtTimecards.CD_TC_REG_HRS, nRow) != "") ?
                                Convert.ToInt32(res.GetValueAsString(WtTimecards.CD_TC_REG_HRS, nRow))
                                : 0;

                            nOtWk += (res.GetValueAsString(WtTimecards.CD_TC_OVT_HRS, nRow) != "") ?
                                Convert.ToInt32(res.GetValueAsString(WtTimecards.CD_TC_OVT_HRS, nRow))
                                : 0;

                            nOt2Wk += (res.GetValueAsString(WtTimecards.CD_TC_OVT2_HRS, nRow) != "") ?
                                Convert.ToInt32(res.GetValueAsString(WtTimecards.CD_TC_OVT2_HRS, nRow))
                                : 0;

                            // Absences are read only for days that have a timecard row and are
                            // split by the absence code's AbsPaid flag. Rows whose absence code is
                            // not found count toward neither total.
                            WtSqlSelect at = new WtSqlSelect();
                            at.AddFromTable(WtAbsences.TABLE_NAME);
                            at.AddSelectColumn(WtAbsences.CD_ABSENCE_CODE);
                            at.AddSelectColumn(WtAbsences.CD_ABSENCE_TIME);
                            at.AddWhereCriteria(WtAbsences.CD_EMP_KEY, WtSqlOp.Ops.Equal, empKey);
                            at.AddWhereCriteria(WtAbsences.CD_RECORD_STATUS, WtSqlOp.Ops.Equal, 1);
                            // The absence date filter uses a plain DateTime, while the timecard
                            // match above converts through TcDateToDateTime.
                            at.AddWhereCriteria(WtAbsences.CD_ABSENCE_DATE, WtSqlOp.Ops.Equal, dtFrom.AddDays(nSerial).Date);
                            WtSqlResults oPaidAbsenceReader = at.ExecuteSql();

                            for(int nR = 0; nR < oPaidAbsenceReader.RowCount; nR++)
                            {
                                int nAbsCode = oPaidAbsenceReader.GetValueAsInt(WtAbsences.CD_ABSENCE_CODE, nR);
                                WtAbsentCodes oAbsentCodes = new WtAbsentCodes();
                                oAbsentCodes.AddKeyField(WtAbsentCodes.CD_ABS_CODE);
                                oAbsentCodes.AbsCode = nAbsCode;

                                if (oAbsentCodes.Retrieve())
                                {
                                    if (oAbsentCodes.AbsPaid == 1)
                                    {
                                        nAbsencesWk += oPaidAbsenceReader.GetValueAsInt(WtAbsences.CD_ABSENCE_TIME, nR);
                                    }
                                    else
                                    {
                                        nUnpaidAbsencesWk += oPaidAbsenceReader.GetValueAsInt(WtAbsences.CD_ABSENCE_TIME, nR);
                                    }
                                }
                            }
                        }
                    }

                    // Called once per block with that block's totals, which it can change through
                    // the ref parameters before they are added to the outputs.
                    TimecardUpdateRules.CheckCaliforniaAndMethod(
                        ref nRegWk, ref nOtWk, ref nOt2Wk, oGroup);


                    // Block figures add up across the range; for example, blocks of 2400 and 2200
                    // regular give hr_reg 4600.
                    hr_reg = hr_reg + nRegWk;
                    hr_ot = hr_ot + nOtWk;
                    hr_ot2 = hr_ot2 + nOt2Wk;
                    absent_minutes = absent_minutes + nAbsencesWk;
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
                bSuccess = false;
            }

            return bSuccess;
        }


        /// <summary>
        /// Maps a payroll code name to the list ID stored on its active payroll code record. A null
        /// pcode throws at Length, is logged, and returns an empty string.
        /// </summary>
        public static string PE_QB_PayrollCodeEntityRefListID(string pcode)
        {
            string sVal = "";

            try
            {
                // An empty code skips the lookup and returns an empty string.
                if (pcode.Length > 0)
                {
                    WtPayrollCodes pc = new WtPayrollCodes();
                    pc.AddKeyField(WtPayrollCodes.CD_PAYCD_PAYROLL_CD);

                    pc.AddKeyField(WtPayrollCodes.CD_RECORD_STATUS);
                    pc.RecordStatus = (int)RecordStatus.Active;

                    pc.PaycdPayrollCd = pcode;
                    // The Retrieve result is ignored, so a missing code returns whatever
                    // QbEntityrefListid holds on a fresh object.
                    pc.Retrieve();

                    sVal = pc.QbEntityrefListid;
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }

            return sVal;
        }

        /// <summary>
        /// Performs the same lookup keyed by payroll code ID. PE_QB_RetrieveArray_QbTimeTracking
        /// passes it the IDs from the integer PE_PayrollCode overload and the absence pay codes.
        /// </summary>
        public static string PE_QB_PayrollCodeEntityRefListID(int pcode)
        {
            string sVal = "";

            try
            {
                // IDs of zero or below skip the lookup.
                if (pcode > 0)
                {
                    WtPayrollCodes pc = new WtPayrollCodes();
                    pc.AddKeyField(WtPayrollCodes.CD_PAYCD_ID);

                    pc.AddKeyField(WtPayrollCodes.CD_RECORD_STATUS);
                    pc.RecordStatus = (int)RecordStatus.Active;

                    pc.PaycdId= pcode;
                    pc.Retrieve();

                    sVal = pc.QbEntityrefListid;
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }

            return sVal;
        }

        /// <summary>
        /// Uses the same three-key lookup as PE_DepartmentCode, so the employee must be active in
        /// both record status and status.
        /// </summary>
        public static string PE_QB_EntityRefListId(int nKey)
        {
            string sRet = "";

            try
            {
                WtEmployee emp = new WtEmployee();
                emp.AddKeyField(WtEmployee.CD_EMP_KEY);
                emp.EmpKey = nKey;
                emp.AddKeyField(WtEmployee.CD_RECORD_STATUS);
                emp.RecordStatus = (int)RecordStatus.Active;
                emp.AddKeyField(WtEmployee.CD_STATUS);
                emp.Status = WtEmployee.ST_ACTIVE;
                // Only active employees with active status get a list ID; others yield an empty
                // string.
                if (emp.Retrieve())
                {
                    sRet = emp.QbEntityrefListid;
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }

            return sRet;
        }

        /// <summary>
        /// Creates one time-tracking entry for the given minutes, date, employee list ID and
        /// payroll item list ID, and appends it to tList. The duration comes from
        /// PE_QB_TimeSpanFromMinutes, the class, customer and item references are empty strings,
        /// and the entry is not billable. Empty list IDs are passed through as given.
        /// </summary>
        public static void PE_QB_AddTimeToQBTimeTrackingList(int nMinutes, DateTime dt, 
            string sEmpListId, string sPayrollListId,
            ref WtQbTimeTrackingList tList)
        {
            try
            {
                WtQbTimeTrackingEntry e = new WtQbTimeTrackingEntry();
                e.Duration = PE_QB_TimeSpanFromMinutes(nMinutes);
                e.IsBillable = false;
                // Every entry is stamped with the server date of the export, not the work date,
                // which goes in TxnDate.
                e.Notes = "WaspTime 6 Payroll Export " + CyvaVik.Members.GetServerTime().ToShortDateString();               
                e.TxnDate = dt.Date;

                e.EntityRefListID = sEmpListId;
                e.PayrollWageItemListID = sPayrollListId;

                //from the time reports, not available
                e.ClassRefListID = "";
                e.CustomerRefListID = "";
                e.ItemServiceRefListID = "";

                WaspLogger.Log(WtLogLevel.Debug, "Adding time to be exported:");
                WaspLogger.Log(WtLogLevel.Debug, "Employee List ID: " + sEmpListId);
                WaspLogger.Log(WtLogLevel.Debug, "Payroll List ID: " + sPayrollListId);
                WaspLogger.Log(WtLogLevel.Debug, "Date: " + dt.Date.ToShortDateString());
                WaspLogger.Log(WtLogLevel.Debug, "Notes: " + e.Notes);
                WaspLogger.Log(WtLogLevel.Debug, "Duration: " + e.Duration.TotalMinutes.ToString());
                WaspLogger.Log(WtLogLevel.Debug, "End Add Time ");

                // tList is modified in place; ref is not needed to add entries.
                tList.Add(e);
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }
        }

        /// <summary>
        /// Minutes beyond a day are kept, because the TimeSpan constructor accepts hours above 23;
        /// for example, 1500 gives 1 day 1 hour.
        /// </summary>
        public static TimeSpan PE_QB_TimeSpanFromMinutes(int minutes)
        {
            TimeSpan tsRet = new TimeSpan(0);

            try
            {
                // Splits the minutes into hours and remainder. For example, 135 gives 2 h 15 m.
                // Negative input yields a negative span.
                int hrs = minutes / 60;

                int mins = minutes - (hrs * 60);

                tsRet = new TimeSpan(hrs, mins, 0);

            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }
            return tsRet;
        }

        /// <summary>
        /// Fills the reg, OT, OT2 and absence minutes with values generated from the date and the
        /// server clock, without reading any table.
        /// </summary>
        public static void TestHours(DateTime dt, ref int nReg, ref int nOT, ref int nOT2, ref int nAbs)
        {
            // Bit 1 of the server tick count picks one of two shapes at random. Either reg/OT/OT2
            // are zeroed and only absence stays, or absence is zeroed.
            long l = CyvaVik.Members.GetServerTime().Ticks;

            // Values derive from the day of month. For example, day 3 gives reg 180, OT 181, OT2
            // 182, absence 183.
            nReg = dt.Day * 60;
            nOT = nReg + 1;
            nOT2 = nReg + 2;
            nAbs = nReg + 3;

            if ((l & 2) == 0)
            {
                nReg = 0;
                nOT2 = 0;
                nOT = 0;
            }
            else
            {
                nAbs = 0;
            }
        }

        /// <summary>
        /// Builds the time-tracking list for one active employee over a range, with entries for
        /// each timecard day. For each day it takes reg, OT and OT2 from the timecard (or the day's
        /// schedule under salary override), adds each absence row as its own entry under the
        /// absence's payroll list ID, then removes paid absence minutes from regular and adds
        /// entries for the positive buckets. An inactive employee yields an empty list, and an
        /// exception returns the entries built so far.
        /// </summary>
        public static WtQbTimeTrackingList PE_QB_RetrieveArray_QbTimeTracking(int nEmpKey, 
            DateTime dtFrom, DateTime dtTo,
            bool bSalaryOverrideOption)
        {
            WtQbTimeTrackingList lstRet = new WtQbTimeTrackingList();
            
            try
            {
                WtEmployee emp = new WtEmployee();
                emp.AddKeyField(WtEmployee.CD_EMP_KEY);
                emp.EmpKey = nEmpKey;
                emp.AddKeyField(WtEmployee.CD_RECORD_STATUS);
                emp.RecordStatus = (int)RecordStatus.Active;
                emp.AddKeyField(WtEmployee.CD_STATUS);
                emp.Status = WtEmployee.ST_ACTIVE;
                if (emp.Retrieve())
                {
                    WtSqlSelect sel = new WtSqlSelect();

                    sel.AddFromTable(WtTimecards.TABLE_NAME);
                    sel.AddSelectColumn(WtTimecards.CD_TC_EMP);
                    sel.AddSelectColumn(WtTimecards.CD_TC_DATE);
                    sel.AddSelectColumn(WtTimecards.CD_TC_REG_HRS);
                    sel.AddSelectColumn(WtTimecards.CD_TC_OVT_HRS);
                    sel.AddSelectColumn(WtTimecards.CD_TC_OVT2_HRS);
                    sel.AddSelectColumn(WtTimecards.CD_TC_OTH_HRS);
                    sel.AddSelectColumn(WtTimecards.CD_TC_OTHER_CODE);

                    sel.AddWhereCriteria(WtTimecards.CD_TC_EMP, WtSqlOp.Ops.Equal, nEmpKey);
                    sel.AddWhereCriteria(WtTimecards.CD_TC_DATE, WtSqlOp.Ops.GreaterThanEqualTo, 
                        CyvaVik.Members.DateTimeToTcDate(dtFrom.Date), true);
                    sel.AddWhereCriteria(WtTimecards.CD_TC_DATE, WtSqlOp.Ops.LessThanEqualTo,
                        CyvaVik.Members.DateTimeToTcDate(dtTo.Date), true);

                    // One row per timecard day in the range. Each day adds its own tracking
                    // entries dated that day.
                    WtSqlResults res = sel.ExecuteSql();

                    //payroll codes
                    int pc_reg = 0, pc_ot = 0, pc_ot2= 0;
                    int hr_reg = 0;
                    int hr_ot = 0;
                    int hr_ot2 = 0;
                    int nAbs = 0;

                    string sEmpListId = "";
                    string pc_reg_name = "";
                    string pc_reg_qb = "";
                    string pc_ot_name = "";
                    string pc_ot_qb  = "";
                    string pc_ot2_name = "";
                    string pc_ot2_qb = "";
                    string pc_abs = "";
                    string pc_abs_qb = "";
                    int absPayCode = 0;

                    bool bPaid = false;
                    bool bSalaryOverride = false;

                    // Salary override applies only to employees not flagged as hourly and only
                    // when the option is on.
                    if ( emp.HourlyEmp == "0" /*Salary*/)
                    {
                        if (bSalaryOverrideOption)
                        {
                            bSalaryOverride = true;
                        }
                    }

                    // The integer overload returns payroll code IDs whatever m_sPayollCode holds.
                    // If the group or an active code is missing, the ID stays 0, and the list ID
                    // lookups below skip IDs of 0 and return empty strings.
                    PE_UtilFunc.PE_PayrollCode((int)emp.GroupId, /*group qb list*/
                        ref pc_reg, ref pc_ot, ref pc_ot2);

                    sEmpListId =
                        PE_QB_EntityRefListId(nEmpKey);
                    pc_reg_qb =
                        PE_QB_PayrollCodeEntityRefListID(pc_reg);
                    pc_ot_qb =
                        PE_QB_PayrollCodeEntityRefListID(pc_ot);
                    pc_ot2_qb =
                        PE_QB_PayrollCodeEntityRefListID(pc_ot2);


                    // A missing employee list ID is only logged; entries are still added with an
                    // empty employee reference.
                    if (sEmpListId == "")
                    {
                        WaspLogger.Log(WtLogLevel.Fatal, emp.EmpFname + " " + emp.EmpMname + " " + emp.EmpLname + 
                            " with EmpKey =" + emp.EmpKey +" has no EntityRefList ID association in QuickBooks data");
                    }

                    // hr_reg, hr_ot and hr_ot2 are still 0 at this point, so these checks never
                    // log.
                    if (pc_reg_qb == "" && hr_reg > 0)
                    {
                        WaspLogger.Log(WtLogLevel.Fatal, "Payroll code with no QB list ID: " + pc_reg_name);
                    }
                    if (pc_ot_qb == "" && hr_ot > 0)
                    {
                        WaspLogger.Log(WtLogLevel.Fatal, "Payroll code with no QB list ID: " + pc_ot_name);
                    }
                    if (pc_ot2_qb == "" && hr_ot2 > 0)
                    {
                        WaspLogger.Log(WtLogLevel.Fatal, "Payroll code with no QB list ID: " + pc_ot2_name);
                    }

                    //--
                    int nEmpGrpExp = 0;
                    // Reads GrpExpSchOrAct for the employee's active group once. A missing group
                    // leaves nEmpGrpExp at 0, which takes the plain subtraction path below.
                    WtSqlSelect selGrp = new WtSqlSelect();
                    selGrp.AddFromTable(WtGroups.TABLE_NAME);
                    selGrp.AddSelectColumn(WtGroups.CD_GRP_ID);
                    selGrp.AddSelectColumn(WtGroups.CD_GRP_EXP_SCH_OR_ACT);
                    selGrp.AddWhereCriteria(WtGroups.CD_GRP_ID, WtSqlOp.Ops.Equal, emp.GroupId);
                    selGrp.AddWhereCriteria(WtGroups.CD_RECORD_STATUS, WtSqlOp.Ops.Equal, (int)RecordStatus.Active);

                    WtSqlResults rGrp = selGrp.ExecuteSql();
                    if (rGrp.GetRowCount() > 0)
                    {
                        string sExpSchOrAct = rGrp.GetValueAsString(WtGroups.CD_GRP_EXP_SCH_OR_ACT, 0);
                        nEmpGrpExp = (sExpSchOrAct != "") ? Convert.ToInt32(sExpSchOrAct) : 0;
                    }                    

                    //two cases 
                    // 1: some punches on that day, punches reg hrs = scheduled reg
                    // 2: punches are out, so the regular hrs = scheduled hrs - absences

                    //loop through days
                    for (int i = 0; i < res.GetRowCount(); i++)
                    {
                        // Reset for each day; collects that day's paid absence minutes that have a
                        // named payroll code.
                        int nPaidAbs = 0;
                        DateTime dtTmp = CyvaVik.Members.TcDateToDateTime(res.GetValueAsString(WtTimecards.CD_TC_DATE, i));
                        if (bSalaryOverride)
                        {
                            WaspLogger.Log(WtLogLevel.Debug, "Salary Override, getting the regular hours from the group settings.");
                            // Under salary override, the day's regular is the group's schedule for
                            // that date, read once for each timecard row.
                            hr_reg = PE_UtilFunc.PE_Scheduled_Hrs_Day(emp.GroupId, dtTmp.Date);

                            // OT and OT2 are dropped and nAbs is cleared, but the absence rows
                            // below still overwrite nAbs and are exported.
                            hr_ot = 0;
                            hr_ot2 = 0;
                            nAbs = 0;
                        }
                        else
                        {
                            WaspLogger.Log(WtLogLevel.Debug, "Adding Regular Hours");
                            hr_reg = (res.GetValueAsString(WtTimecards.CD_TC_REG_HRS, i) != "") ?
                                Convert.ToInt32(res.GetValueAsString(WtTimecards.CD_TC_REG_HRS, i))
                                : 0;

                            int absTotal = res.GetValueAsInt(WtTimecards.CD_TC_OTH_HRS, i);

                            WaspLogger.Log(WtLogLevel.Debug, "Adding Overtime Hours");
                            hr_ot = (res.GetValueAsString(WtTimecards.CD_TC_OVT_HRS, i) != "") ?
                                Convert.ToInt32(res.GetValueAsString(WtTimecards.CD_TC_OVT_HRS, i))
                                : 0;

                            WaspLogger.Log(WtLogLevel.Debug, "Adding Overtime 2 Hours");
                            hr_ot2 = (res.GetValueAsString(WtTimecards.CD_TC_OVT2_HRS, i) != "") ?
                                Convert.ToInt32(res.GetValueAsString(WtTimecards.CD_TC_OVT2_HRS, i))
                                : 0;
                        }

                        // Absences are read per timecard day, so absence rows on days without a
                        // timecard are not exported.
                        WtSqlSelect selAbs = new WtSqlSelect();
                        selAbs.AddFromTable(WtAbsences.TABLE_NAME);
                        selAbs.AddSelectColumn(WtAbsences.CD_ABSENCE_DATE);
                        selAbs.AddSelectColumn(WtAbsences.CD_ABSENCE_ID);
                        selAbs.AddSelectColumn(WtAbsences.CD_ABSENCE_TIME);
                        selAbs.AddSelectColumn(WtAbsences.CD_ABSENCE_CODE);

                        selAbs.AddWhereCriteria(WtEmployee.CD_EMP_KEY, WtSqlOp.Ops.Equal, nEmpKey);
                        selAbs.AddWhereCriteria(WtAbsences.CD_RECORD_STATUS, WtSqlOp.Ops.Equal, "1");
                        selAbs.AddWhereCriteria(WtAbsences.CD_ABSENCE_DATE, WtSqlOp.Ops.Equal, 
                            CyvaVik.Members.TcDateToDateTime(res.GetValueAsString(WtTimecards.CD_TC_DATE, i)));
                        selAbs.SetOrderBy(WtAbsences.CD_ABSENCE_DATE);

                        WtSqlResults resAbs = selAbs.ExecuteSql();
                        for (int j = 0; j < resAbs.GetRowCount(); j++)
                        {
                            // Each absence row becomes its own entry under its code. Only paid
                            // rows that have a payroll code reduce regular through nPaidAbs.
                            nAbs = (resAbs.GetValueAsString(WtAbsences.CD_ABSENCE_TIME, j) != "") ?
                                Convert.ToInt32(resAbs.GetValueAsString(WtAbsences.CD_ABSENCE_TIME, j))
                                : 0;

                            string absCd = resAbs.GetValueAsString(WtAbsences.CD_ABSENCE_CODE, j);
                            int nAbsCode = (absCd != "") ? Convert.ToInt32(absCd) : 0;
                            pc_abs = "";
                            absPayCode = 0;

                            WtAbsentCodes absent_codes = new WtAbsentCodes();
                            absent_codes.AddKeyField(WtAbsentCodes.CD_ABS_CODE);
                            absent_codes.AbsCode = nAbsCode;

                            if (absent_codes.Retrieve())
                            {
                                // Any AbsPaid value above zero counts as paid here, while
                                // PE_PaidAbsenceHoursPerPP and the collectors test for exactly 1.
                                if (absent_codes.AbsPaid > 0)
                                {
                                    bPaid = true;
                                }
                                else
                                {
                                    bPaid = false;
                                }

                                //get from payroll codes
                                WtPayrollCodes payrollCodes = new WtPayrollCodes();
                                payrollCodes.AddKeyField(WtPayrollCodes.CD_PAYCD_ID);
                                
                                payrollCodes.AddKeyField(WtPayrollCodes.CD_RECORD_STATUS);
                                payrollCodes.RecordStatus = (int)RecordStatus.Active;

                                payrollCodes.PaycdId = absent_codes.AbsPayCode;
                                if (payrollCodes.Retrieve())
                                {
                                    pc_abs = payrollCodes.PaycdPayrollCd;
                                    absPayCode = absent_codes.AbsPayCode;

                                    // Paid rows reduce regular only when their payroll code has a
                                    // name. Unpaid rows are still exported as entries but leave
                                    // regular untouched.
                                    if (bPaid && pc_abs != "")
                                    {
                                        nPaidAbs += nAbs;
                                    }
                                }
                            }

                            // absPayCode and pc_abs stay empty when this row's codes are not found,
                            // so such a row is logged and exported with no payroll list ID.
                            pc_abs_qb = PE_QB_PayrollCodeEntityRefListID(absPayCode);

                            if (pc_abs_qb == "" && nAbs > 0)
                            {
                                WaspLogger.Log(WtLogLevel.Fatal, "Payroll code with no QB list ID: " + pc_abs);
                            }

                            // Absence entries are added as each row is read, so within a day they
                            // come before the regular, OT and OT2 entries.
                            if (nAbs > 0)
                            {
                                WaspLogger.Log(WtLogLevel.Debug, "Adding Absences");
                                PE_UtilFunc.PE_QB_AddTimeToQBTimeTrackingList(nAbs, dtTmp, sEmpListId, pc_abs_qb, ref lstRet);
                            }
                        }

                        //The regular could have absences 'eaten out' of it, actual regular hours
                        //note this is for QB Mode Only
                        if (bSalaryOverride)
                        {
                            // Salary override takes the day's paid absence off the scheduled
                            // minutes, with a floor of zero; for example, 480 scheduled with 240
                            // paid gives 240.
                            if (hr_reg >= nPaidAbs)
                            {
                            hr_reg -= nPaidAbs;
                            }
                            else
                            {
                                hr_reg = 0;
                            }
                        }
                        else if (nEmpGrpExp == 1)
                        {
                            // For a group with GrpExpSchOrAct 1, each day follows the period rule
                            // in PE_HoursPerPP. With punches that day and worked time below the
                            // schedule, the result is worked time minus paid absence; otherwise it
                            // is the schedule minus paid absence, and OT and OT2 fold into
                            // regular. For example, 300 worked against 480 scheduled, with punches
                            // and 60 paid, gives 240; without punches it gives 420. A negative
                            // result adds no entry.
                            int nScheduled = PE_UtilFunc.PE_Scheduled_Hrs_Day(emp.GroupId, dtTmp.Date);

                            WtSqlSelect selDayPunch = new WtSqlSelect();
                            selDayPunch.AddFromTable("attendance_punches");
                            selDayPunch.AddSelectColumn("Count(*)");
                            selDayPunch.AddWhereCriteria("tc_emp", WtSqlOp.Ops.Equal, emp.EmpKey);
                            selDayPunch.AddWhereCriteria("tc_date", WtSqlOp.Ops.GreaterThanEqualTo, dtTmp.Date);
                            selDayPunch.AddWhereCriteria("tc_date", WtSqlOp.Ops.LessThanEqualTo, dtTmp.Date);
                            // Both date bounds are the same day, so only that day's punches are
                            // counted.
                            int nDayPunchCount = selDayPunch.ExecuteSql().GetValueAsInt(0, 0);

                            if (hr_reg + hr_ot + hr_ot2 < nScheduled
                                && nDayPunchCount > 0)
                            {
                                hr_reg = hr_reg + hr_ot + hr_ot2 - nPaidAbs;
                            }
                            else
                            {
                                //no punches, regular = scheduled - absent
                                hr_reg = nScheduled - nPaidAbs;
                            }

                            hr_ot = 0;
                            hr_ot2 = 0;
                        }
                        else if (hr_reg >= nPaidAbs)
                        {
                            // Other groups take paid absence off regular with a floor of zero, and
                            // OT and OT2 are exported unchanged.
                            hr_reg -= nPaidAbs;
                        }
                        else
                        {
                            hr_reg = 0;
                        }

                        // Only positive minutes are exported; zero or negative buckets add no
                        // entry.
                        if (hr_reg > 0)
                        {
                            // Each day's entries are added in the order absences, regular, OT,
                            // OT2, all with the same employee list ID and date.
                            PE_UtilFunc.PE_QB_AddTimeToQBTimeTrackingList(hr_reg, dtTmp, sEmpListId, pc_reg_qb, ref lstRet);
                        }

                        if (hr_ot > 0)
                        {
                            PE_UtilFunc.PE_QB_AddTimeToQBTimeTrackingList(hr_ot, dtTmp, sEmpListId, pc_ot_qb, ref lstRet);
                        }


                        if (hr_ot2 > 0)
                        {
                            PE_UtilFunc.PE_QB_AddTimeToQBTimeTrackingList(hr_ot2,dtTmp, sEmpListId, pc_ot2_qb, ref lstRet);
                        }
                        
                    }
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Fatal,
                    e.Message);
            }

            return lstRet;

        }
    }
}
