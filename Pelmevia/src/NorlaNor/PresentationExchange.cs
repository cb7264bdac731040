/*
 * Keeps an ordered list of fields, each a bag of properties, and reads or writes the enclosing
 * PE_File as XML. PE_FieldList pairs the PEFields enum with its string names through two switch
 * tables, and keeps a name-to-index map next to its underlying list. Fields can be reached by
 * enum, by list index, by their FieldPosInSequence property or by a scan on FieldName. Each
 * PE_Field holds a PE_PropList, which XmlSerializer writes as a PE_PropList element of PE_Prop
 * items. PEFileSerializer turns a PE_File into an XmlDocument without its declaration or the
 * xsd/xsi namespace attributes, reads XML back with DTDs prohibited, and its static ReadFile and
 * WriteFile do the same for files on disk, reporting failure by an empty result or false instead
 * of an exception.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
namespace Pelmevia.NorlaNor {
    /// <summary>
    /// A CollectionBase of PE_Field items plus a map from field name to list index; the map gives
    /// enum lookups direct access, while position and type lookups scan the list.
    /// </summary>
    [System.SerializableAttribute()]
    public class PE_FieldList : System.Collections.CollectionBase {
        /// <summary>
        /// Field kinds, numbered 0 to 67 with no gaps; each member except Unknown has a FIELD_
        /// string constant of the same spelling, and the two switch methods below convert between
        /// them.
        /// </summary>
        public enum PEFields {
            
            /// <summary>
            /// Result of PEFieldFromString for any string with no match, and the enum whose name
            /// StringFromPEField gives as the empty string.
            /// </summary>
            Unknown = 0,
            
            CompanyID = 1,
            
            Sch_Hrs_PP = 2,
            
            Sch_Hrs_Day = 3,
            
            EmployeeID = 4,
            
            EmployeeName = 5,
            
            PayrollCode_Reg = 6,
            
            PayrollCode_OT = 7,
            
            PayrollCode_OT2 = 8,
            
            Reg_Hrs_PP = 9,
            
            OT_Hrs_PP = 10,
            
            OT2_Hrs_PP = 11,
            
            Reg_Hrs_Day = 12,
            
            OT_Hrs_Day = 13,
            
            OT2_Hrs_Day = 14,
            
            Abs_Hrs_PP = 15,
            
            Abs_Hrs_Day = 16,
            
            Abs_PayrollCode = 17,
            
            BatchId = 18,
            
            AbsencesPerPayPeriod = 19,
            
            EZPayAbsencesPerPayPeriod = 20,
            
            DepartmentCode = 21,
            
            GroupName = 22,
            
            TipAmount = 23,
            
            PaidAbsencesPerPayPeriod = 24,
            
            GenericAbsencePerPayPeriod = 25,
            
            PayPeriodStartDate = 26,
            
            PayPeriodEndDate = 27,
            
            /// <summary>
            /// The fixed value members run on from GenericAbsencePerPayPeriod, so FixedValueFieldN
            /// has the number N + 27; for example FixedValueField1 is 28 and FixedValueField31 is
            /// 58.
            /// </summary>
            FixedValueField1 = 28,
            
            FixedValueField2 = 29,
            
            FixedValueField3 = 30,
            
            FixedValueField4 = 31,
            
            FixedValueField5 = 32,
            
            FixedValueField6 = 33,
            
            FixedValueField7 = 34,
            
            FixedValueField8 = 35,
            
            FixedValueField9 = 36,
            
            FixedValueField10 = 37,
            
            FixedValueField11 = 38,
            
            FixedValueField12 = 39,
            
            FixedValueField13 = 40,
            
            FixedValueField14 = 41,
            
            FixedValueField15 = 42,
            
            FixedValueField16 = 43,
            
            FixedValueField17 = 44,
            
            FixedValueField18 = 45,
            
            FixedValueField19 = 46,
            
            FixedValueField20 = 47,
            
            FixedValueField21 = 48,
            
            FixedValueField22 = 49,
            
            FixedValueField23 = 50,
            
            FixedValueField24 = 51,
            
            FixedValueField25 = 52,
            
            FixedValueField26 = 53,
            
            FixedValueField27 = 54,
            
            FixedValueField28 = 55,
            
            FixedValueField29 = 56,
            
            FixedValueField30 = 57,
            
            FixedValueField31 = 58,
            
            /// <summary>
            /// The iterator members take the last numbers, 59 to 67, after FixedValueField31.
            /// </summary>
            IteratorElem_PayCode = 59,
            
            IteratorElem_PayCodeDesc = 60,
            
            IteratorElem_CodeHours = 61,
            
            IteratorElem_CodeYear = 62,
            
            IteratorElem_CodeMonth = 63,
            
            IteratorElem_CodeDate = 64,
            
            IteratorElem_CodeDay = 65,
            
            IteratorElem_PayCode_PP = 66,
            
            IteratorElem_Totals_PP = 67,
        }
        
        /// <summary>
        /// Each constant's text equals the enum member's name, and both switch tables compare
        /// against these, so a renamed constant changes the name written into and looked up from
        /// FieldName properties.
        /// </summary>
        public const string FIELD_CompanyID = "CompanyID";
        
        public const string FIELD_Sch_Hrs_PP = "Sch_Hrs_PP";
        
        public const string FIELD_Sch_Hrs_Day = "Sch_Hrs_Day";
        
        public const string FIELD_EmployeeID = "EmployeeID";
        
        public const string FIELD_EmployeeName = "EmployeeName";
        
        public const string FIELD_PayrollCode_Reg = "PayrollCode_Reg";
        
        public const string FIELD_PayrollCode_OT = "PayrollCode_OT";
        
        public const string FIELD_PayrollCode_OT2 = "PayrollCode_OT2";
        
        public const string FIELD_Reg_Hrs_PP = "Reg_Hrs_PP";
        
        public const string FIELD_OT_Hrs_PP = "OT_Hrs_PP";
        
        public const string FIELD_OT2_Hrs_PP = "OT2_Hrs_PP";
        
        public const string FIELD_Reg_Hrs_Day = "Reg_Hrs_Day";
        
        public const string FIELD_OT_Hrs_Day = "OT_Hrs_Day";
        
        public const string FIELD_OT2_Hrs_Day = "OT2_Hrs_Day";
        
        public const string FIELD_Abs_Hrs_PP = "Abs_Hrs_PP";
        
        public const string FIELD_Abs_Hrs_Day = "Abs_Hrs_Day";
        
        public const string FIELD_Abs_PayrollCode = "Abs_PayrollCode";
        
        public const string FIELD_BatchId = "BatchId";
        
        public const string FIELD_AbsencesPerPayPeriod = "AbsencesPerPayPeriod";
        
        public const string FIELD_EZPayAbsencesPerPayPeriod = "EZPayAbsencesPerPayPeriod";
        
        public const string FIELD_DepartmentCode = "DepartmentCode";
        
        public const string FIELD_GroupName = "GroupName";
        
        public const string FIELD_TipAmount = "TipAmount";
        
        public const string FIELD_PaidAbsencesPerPayPeriod = "PaidAbsencesPerPayPeriod";
        
        public const string FIELD_PayPeriodStartDate = "PayPeriodStartDate";
        
        public const string FIELD_PayPeriodEndDate = "PayPeriodEndDate";
        
        public const string FIELD_GenericAbsencePerPayPeriod = "GenericAbsencePerPayPeriod";
        
        /// <summary>
        /// The FillerField names have no PEFields member and no case in either switch, so
        /// PEFieldFromString("FillerField3") gives Unknown and no enum value maps to them.
        /// </summary>
        public const string FIELD_FillerField1 = "FillerField1";
        
        public const string FIELD_FillerField2 = "FillerField2";
        
        public const string FIELD_FillerField3 = "FillerField3";
        
        public const string FIELD_FillerField4 = "FillerField4";
        
        public const string FIELD_FillerField5 = "FillerField5";
        
        public const string FIELD_FillerField6 = "FillerField6";
        
        public const string FIELD_FillerField7 = "FillerField7";
        
        public const string FIELD_FillerField8 = "FillerField8";
        
        public const string FIELD_FillerField9 = "FillerField9";
        
        public const string FIELD_FillerField10 = "FillerField10";
        
        public const string FIELD_FillerField11 = "FillerField11";
        
        public const string FIELD_FillerField12 = "FillerField12";
        
        public const string FIELD_FillerField13 = "FillerField13";
        
        public const string FIELD_FillerField14 = "FillerField14";
        
        public const string FIELD_FillerField15 = "FillerField15";
        
        public const string FIELD_FillerField16 = "FillerField16";
        
        public const string FIELD_FillerField17 = "FillerField17";
        
        public const string FIELD_FillerField18 = "FillerField18";
        
        public const string FIELD_FillerField19 = "FillerField19";
        
        public const string FIELD_FillerField20 = "FillerField20";
        
        public const string FIELD_FixedValueField1 = "FixedValueField1";
        
        public const string FIELD_FixedValueField2 = "FixedValueField2";
        
        public const string FIELD_FixedValueField3 = "FixedValueField3";
        
        public const string FIELD_FixedValueField4 = "FixedValueField4";
        
        public const string FIELD_FixedValueField5 = "FixedValueField5";
        
        public const string FIELD_FixedValueField6 = "FixedValueField6";
        
        public const string FIELD_FixedValueField7 = "FixedValueField7";
        
        public const string FIELD_FixedValueField8 = "FixedValueField8";
        
        public const string FIELD_FixedValueField9 = "FixedValueField9";
        
        public const string FIELD_FixedValueField10 = "FixedValueField10";
        
        public const string FIELD_FixedValueField11 = "FixedValueField11";
        
        public const string FIELD_FixedValueField12 = "FixedValueField12";
        
        public const string FIELD_FixedValueField13 = "FixedValueField13";
        
        public const string FIELD_FixedValueField14 = "FixedValueField14";
        
        public const string FIELD_FixedValueField15 = "FixedValueField15";
        
        public const string FIELD_FixedValueField16 = "FixedValueField16";
        
        public const string FIELD_FixedValueField17 = "FixedValueField17";
        
        public const string FIELD_FixedValueField18 = "FixedValueField18";
        
        public const string FIELD_FixedValueField19 = "FixedValueField19";
        
        public const string FIELD_FixedValueField20 = "FixedValueField20";
        
        public const string FIELD_FixedValueField21 = "FixedValueField21";
        
        public const string FIELD_FixedValueField22 = "FixedValueField22";
        
        public const string FIELD_FixedValueField23 = "FixedValueField23";
        
        public const string FIELD_FixedValueField24 = "FixedValueField24";
        
        public const string FIELD_FixedValueField25 = "FixedValueField25";
        
        public const string FIELD_FixedValueField26 = "FixedValueField26";
        
        public const string FIELD_FixedValueField27 = "FixedValueField27";
        
        public const string FIELD_FixedValueField28 = "FixedValueField28";
        
        public const string FIELD_FixedValueField29 = "FixedValueField29";
        
        public const string FIELD_FixedValueField30 = "FixedValueField30";
        
        public const string FIELD_FixedValueField31 = "FixedValueField31";
        
        public const string FIELD_IteratorElem_PayCode = "IteratorElem_PayCode";
        
        public const string FIELD_IteratorElem_PayCodeDesc = "IteratorElem_PayCodeDesc";
        
        public const string FIELD_IteratorElem_CodeHours = "IteratorElem_CodeHours";
        
        public const string FIELD_IteratorElem_CodeYear = "IteratorElem_CodeYear";
        
        public const string FIELD_IteratorElem_CodeMonth = "IteratorElem_CodeMonth";
        
        public const string FIELD_IteratorElem_CodeDate = "IteratorElem_CodeDate";
        
        public const string FIELD_IteratorElem_CodeDay = "IteratorElem_CodeDay";
        
        public const string FIELD_IteratorElem_PayCode_PP = "IteratorElem_PayCode_PP";
        
        public const string FIELD_IteratorElem_Totals_PP = "IteratorElem_Totals_PP";
        
        /// <summary>
        /// Maps a field name to its enum member by exact, case-sensitive string match; "OT_Hrs_PP"
        /// gives OT_Hrs_PP (10), while "ot_hrs_pp", a FillerField name or null give Unknown.
        /// </summary>
        public static PEFields PEFieldFromString(string sToken)
        {
        
            // Unknown is the preset value, and no case replaces it when nothing matches, because
            // the switch has no default branch.
            PEFields rc = PEFields.Unknown;
            // A C# switch on a string matches the constants with ordinal equality, and a null
            // token matches no case, so it leaves rc as Unknown without throwing.
            switch (sToken)
            {
        
                    case FIELD_CompanyID : rc = PEFields.CompanyID; break;
                    case FIELD_Sch_Hrs_PP : rc = PEFields.Sch_Hrs_PP; break;
                    case FIELD_Sch_Hrs_Day : rc = PEFields.Sch_Hrs_Day; break;
                    case FIELD_EmployeeID : rc = PEFields.EmployeeID; break;
                    case FIELD_EmployeeName : rc = PEFields.EmployeeName; break;
                    case FIELD_PayrollCode_Reg : rc = PEFields.PayrollCode_Reg; break;
                    case FIELD_PayrollCode_OT : rc = PEFields.PayrollCode_OT; break;
                    case FIELD_PayrollCode_OT2 : rc = PEFields.PayrollCode_OT2; break;
                    case FIELD_Reg_Hrs_PP : rc = PEFields.Reg_Hrs_PP; break;
                    case FIELD_OT_Hrs_PP : rc = PEFields.OT_Hrs_PP; break;
                    case FIELD_OT2_Hrs_PP : rc = PEFields.OT2_Hrs_PP; break;
                    case FIELD_Reg_Hrs_Day : rc = PEFields.Reg_Hrs_Day; break;
                    case FIELD_OT_Hrs_Day : rc = PEFields.OT_Hrs_Day; break;
                    case FIELD_OT2_Hrs_Day : rc = PEFields.OT2_Hrs_Day; break;
                    case FIELD_Abs_Hrs_PP : rc = PEFields.Abs_Hrs_PP; break;
                    case FIELD_Abs_Hrs_Day : rc = PEFields.Abs_Hrs_Day; break;
                    case FIELD_Abs_PayrollCode : rc = PEFields.Abs_PayrollCode; break;
                    case FIELD_BatchId : rc = PEFields.BatchId; break;
                    case FIELD_AbsencesPerPayPeriod : rc = PEFields.AbsencesPerPayPeriod; break;
                    case FIELD_EZPayAbsencesPerPayPeriod : rc = PEFields.EZPayAbsencesPerPayPeriod; break;
                    case FIELD_DepartmentCode : rc = PEFields.DepartmentCode; break;
                    case FIELD_GroupName : rc = PEFields.GroupName; break;
                    case FIELD_TipAmount : rc = PEFields.TipAmount; break;
                    case FIELD_PaidAbsencesPerPayPeriod : rc = PEFields.PaidAbsencesPerPayPeriod; break;
                    case FIELD_PayPeriodStartDate : rc = PEFields.PayPeriodStartDate; break;
                    case FIELD_PayPeriodEndDate : rc = PEFields.PayPeriodEndDate; break;
                    case FIELD_GenericAbsencePerPayPeriod : rc = PEFields.GenericAbsencePerPayPeriod; break;
                    case FIELD_FixedValueField1 : rc = PEFields.FixedValueField1; break;
                    case FIELD_FixedValueField2 : rc = PEFields.FixedValueField2; break;
                    case FIELD_FixedValueField3 : rc = PEFields.FixedValueField3; break;
                    case FIELD_FixedValueField4 : rc = PEFields.FixedValueField4; break;
                    case FIELD_FixedValueField5 : rc = PEFields.FixedValueField5; break;
                    case FIELD_FixedValueField6 : rc = PEFields.FixedValueField6; break;
                    case FIELD_FixedValueField7 : rc = PEFields.FixedValueField7; break;
                    case FIELD_FixedValueField8 : rc = PEFields.FixedValueField8; break;
                    case FIELD_FixedValueField9 : rc = PEFields.FixedValueField9; break;
                    case FIELD_FixedValueField10 : rc = PEFields.FixedValueField10; break;
                    case FIELD_FixedValueField11 : rc = PEFields.FixedValueField11; break;
                    case FIELD_FixedValueField12 : rc = PEFields.FixedValueField12; break;
                    case FIELD_FixedValueField13 : rc = PEFields.FixedValueField13; break;
                    case FIELD_FixedValueField14 : rc = PEFields.FixedValueField14; break;
                    case FIELD_FixedValueField15 : rc = PEFields.FixedValueField15; break;
                    case FIELD_FixedValueField16 : rc = PEFields.FixedValueField16; break;
                    case FIELD_FixedValueField17 : rc = PEFields.FixedValueField17; break;
                    case FIELD_FixedValueField18 : rc = PEFields.FixedValueField18; break;
                    case FIELD_FixedValueField19 : rc = PEFields.FixedValueField19; break;
                    case FIELD_FixedValueField20 : rc = PEFields.FixedValueField20; break;
                    case FIELD_FixedValueField21 : rc = PEFields.FixedValueField21; break;
                    case FIELD_FixedValueField22 : rc = PEFields.FixedValueField22; break;
                    case FIELD_FixedValueField23 : rc = PEFields.FixedValueField23; break;
                    case FIELD_FixedValueField24 : rc = PEFields.FixedValueField24; break;
                    case FIELD_FixedValueField25 : rc = PEFields.FixedValueField25; break;
                    case FIELD_FixedValueField26 : rc = PEFields.FixedValueField26; break;
                    case FIELD_FixedValueField27 : rc = PEFields.FixedValueField27; break;
                    case FIELD_FixedValueField28 : rc = PEFields.FixedValueField28; break;
                    case FIELD_FixedValueField29 : rc = PEFields.FixedValueField29; break;
                    case FIELD_FixedValueField30 : rc = PEFields.FixedValueField30; break;
                    case FIELD_FixedValueField31 : rc = PEFields.FixedValueField31; break;
                    // These iterator cases are in a different order from the enum, which has no
                    // effect because each case matches exactly one constant.
                    case FIELD_IteratorElem_CodeDay : rc = PEFields.IteratorElem_CodeDay; break;
                    case FIELD_IteratorElem_CodeHours : rc = PEFields.IteratorElem_CodeHours; break;
                    case FIELD_IteratorElem_CodeMonth : rc = PEFields.IteratorElem_CodeMonth; break;
                    case FIELD_IteratorElem_CodeYear : rc = PEFields.IteratorElem_CodeYear; break;
                    case FIELD_IteratorElem_CodeDate : rc = PEFields.IteratorElem_CodeDate; break;
                    case FIELD_IteratorElem_PayCode : rc = PEFields.IteratorElem_PayCode; break;
                    case FIELD_IteratorElem_PayCodeDesc : rc = PEFields.IteratorElem_PayCodeDesc; break;
                    case FIELD_IteratorElem_PayCode_PP : rc = PEFields.IteratorElem_PayCode_PP; break;
                    case FIELD_IteratorElem_Totals_PP : rc = PEFields.IteratorElem_Totals_PP; break;
                }
                return rc;
        }
        
        /// <summary>
        /// Reverse of PEFieldFromString: gives the FIELD_ constant for a member, so a round trip
        /// through both methods returns the starting value for every member except Unknown.
        /// </summary>
        public static string StringFromPEField(PEFields tok)
        {
        
            // An integer cast to PEFields that names no member matches no case, so it, like
            // Unknown, gives the empty string.
            string rc = "";
            switch (tok)
            {
                    case PEFields.Unknown : rc = ""; break;
                    case PEFields.CompanyID : rc = FIELD_CompanyID; break;
                    case PEFields.Sch_Hrs_PP : rc = FIELD_Sch_Hrs_PP; break;
                    case PEFields.Sch_Hrs_Day : rc = FIELD_Sch_Hrs_Day; break;
                    case PEFields.EmployeeID : rc = FIELD_EmployeeID; break;
                    case PEFields.EmployeeName : rc = FIELD_EmployeeName; break;
                    case PEFields.PayrollCode_Reg : rc = FIELD_PayrollCode_Reg; break;
                    case PEFields.PayrollCode_OT : rc = FIELD_PayrollCode_OT; break;
                    case PEFields.PayrollCode_OT2 : rc = FIELD_PayrollCode_OT2; break;
                    case PEFields.Reg_Hrs_PP : rc = FIELD_Reg_Hrs_PP; break;
                    case PEFields.OT_Hrs_PP : rc = FIELD_OT_Hrs_PP; break;
                    case PEFields.OT2_Hrs_PP : rc = FIELD_OT2_Hrs_PP; break;
                    case PEFields.Reg_Hrs_Day : rc = FIELD_Reg_Hrs_Day; break;
                    case PEFields.OT_Hrs_Day : rc = FIELD_OT_Hrs_Day; break;
                    case PEFields.OT2_Hrs_Day : rc = FIELD_OT2_Hrs_Day; break;
                    case PEFields.Abs_Hrs_PP : rc = FIELD_Abs_Hrs_PP; break;
                    case PEFields.Abs_Hrs_Day : rc = FIELD_Abs_Hrs_Day; break;
                    case PEFields.Abs_PayrollCode : rc = FIELD_Abs_PayrollCode; break;
                    case PEFields.BatchId : rc = FIELD_BatchId; break;
                    case PEFields.AbsencesPerPayPeriod : rc = FIELD_AbsencesPerPayPeriod; break;
                    case PEFields.EZPayAbsencesPerPayPeriod : rc = FIELD_EZPayAbsencesPerPayPeriod; break;
                    case PEFields.DepartmentCode : rc = FIELD_DepartmentCode; break;
                    case PEFields.GroupName : rc = FIELD_GroupName; break;
                    case PEFields.TipAmount : rc = FIELD_TipAmount; break;
                    case PEFields.PaidAbsencesPerPayPeriod : rc = FIELD_PaidAbsencesPerPayPeriod; break;
                    case PEFields.PayPeriodStartDate : rc = FIELD_PayPeriodStartDate; break;
                    case PEFields.PayPeriodEndDate : rc = FIELD_PayPeriodEndDate; break;
                    case PEFields.GenericAbsencePerPayPeriod : rc = FIELD_GenericAbsencePerPayPeriod; break;
                    case PEFields.FixedValueField1 : rc = FIELD_FixedValueField1; break;
                    case PEFields.FixedValueField2 : rc = FIELD_FixedValueField2; break;
                    case PEFields.FixedValueField3 : rc = FIELD_FixedValueField3; break;
                    case PEFields.FixedValueField4 : rc = FIELD_FixedValueField4; break;
                    case PEFields.FixedValueField5 : rc = FIELD_FixedValueField5; break;
                    case PEFields.FixedValueField6 : rc = FIELD_FixedValueField6; break;
                    case PEFields.FixedValueField7 : rc = FIELD_FixedValueField7; break;
                    case PEFields.FixedValueField8 : rc = FIELD_FixedValueField8; break;
                    case PEFields.FixedValueField9 : rc = FIELD_FixedValueField9; break;
                    case PEFields.FixedValueField10 : rc = FIELD_FixedValueField10; break;
                    case PEFields.FixedValueField11 : rc = FIELD_FixedValueField11; break;
                    case PEFields.FixedValueField12 : rc = FIELD_FixedValueField12; break;
                    case PEFields.FixedValueField13 : rc = FIELD_FixedValueField13; break;
                    case PEFields.FixedValueField14 : rc = FIELD_FixedValueField14; break;
                    case PEFields.FixedValueField15 : rc = FIELD_FixedValueField15; break;
                    case PEFields.FixedValueField16 : rc = FIELD_FixedValueField16; break;
                    case PEFields.FixedValueField17 : rc = FIELD_FixedValueField17; break;
                    case PEFields.FixedValueField18 : rc = FIELD_FixedValueField18; break;
                    case PEFields.FixedValueField19 : rc = FIELD_FixedValueField19; break;
                    case PEFields.FixedValueField20 : rc = FIELD_FixedValueField20; break;
                    case PEFields.FixedValueField21 : rc = FIELD_FixedValueField21; break;
                    case PEFields.FixedValueField22 : rc = FIELD_FixedValueField22; break;
                    case PEFields.FixedValueField23 : rc = FIELD_FixedValueField23; break;
                    case PEFields.FixedValueField24 : rc = FIELD_FixedValueField24; break;
                    case PEFields.FixedValueField25 : rc = FIELD_FixedValueField25; break;
                    case PEFields.FixedValueField26 : rc = FIELD_FixedValueField26; break;
                    case PEFields.FixedValueField27 : rc = FIELD_FixedValueField27; break;
                    case PEFields.FixedValueField28 : rc = FIELD_FixedValueField28; break;
                    case PEFields.FixedValueField29 : rc = FIELD_FixedValueField29; break;
                    case PEFields.FixedValueField30 : rc = FIELD_FixedValueField30; break;
                    case PEFields.FixedValueField31 : rc = FIELD_FixedValueField31; break;
                    case PEFields.IteratorElem_CodeDay : rc = FIELD_IteratorElem_CodeDay; break;
                    case PEFields.IteratorElem_CodeHours : rc = FIELD_IteratorElem_CodeHours; break;
                    case PEFields.IteratorElem_CodeMonth : rc = FIELD_IteratorElem_CodeMonth; break;
                    case PEFields.IteratorElem_CodeYear : rc = FIELD_IteratorElem_CodeYear; break;
                    case PEFields.IteratorElem_CodeDate : rc = FIELD_IteratorElem_CodeDate; break;
                    case PEFields.IteratorElem_PayCode : rc = FIELD_IteratorElem_PayCode; break;
                    case PEFields.IteratorElem_PayCodeDesc : rc = FIELD_IteratorElem_PayCodeDesc; break;
                    case PEFields.IteratorElem_PayCode_PP : rc = FIELD_IteratorElem_PayCode_PP; break;
                    case PEFields.IteratorElem_Totals_PP : rc = FIELD_IteratorElem_Totals_PP; break;
                }
                return rc;
        }
        /// <summary>
        /// Maps a FieldName string to the list index where Add placed the field with that name;
        /// only Add writes to it, so changes made through the int indexer or CollectionBase members
        /// leave it as it was.
        /// </summary>
        private System.Collections.Hashtable m_htFieldIndexes = new System.Collections.Hashtable();
        
        public PE_FieldList()
        {
        }
        
        /// <summary>
        /// True when Add has recorded a field under this member's name; HasField(Unknown) looks up
        /// the empty-string key.
        /// </summary>
        public bool HasField(PEFields fld)
        {
        
            return m_htFieldIndexes.ContainsKey(PE_FieldList.StringFromPEField(fld));
        }
        
        /// <summary>
        /// Lookup by field kind through the name map, which avoids a scan of the list; the getter
        /// adds a field when none is found, so reading it also changes the list.
        /// </summary>
        public PE_Field this[PEFields fld]
        {
        
            get
            {
            
                string sFldName = PE_FieldList.StringFromPEField(fld);
                // The map holds the index from the first Add with this name, so when names repeat,
                // the getter returns the earliest field.
                if (m_htFieldIndexes.ContainsKey(sFldName))
                {
                    int pos = (int)(m_htFieldIndexes[sFldName]);
                    return (PE_Field)(List[pos]);
                }
                // create one
                PE_Field pef = new PE_Field();
                    // FieldName is set before Add so that Add can read it and record the new
                    // index; on an empty list, this[PEFields.EmployeeID] creates a field named
                    // "EmployeeID" at index 0, and the next call returns that same object.
                    pef.Properties.Add("FieldName", sFldName);
                Add(pef);
                return pef;
            }
        
            // Replaces the field stored under the member's name in place, or appends the value
            // when that name has no entry yet.
            set
            {
            
                string sFldName = PE_FieldList.StringFromPEField(fld);
                if (m_htFieldIndexes.ContainsKey(sFldName))
                {
                    int pos = (int)(m_htFieldIndexes[sFldName]);
                    // The map entry stays under the old name, so if value carries a different
                    // FieldName, later lookups by that new name do not find it at this index.
                    List[pos] = value;
                    return;
                }
                // Add keys the map by the value's own FieldName and not by fld, so the field is
                // found later under the name it carries.
                Add(value);
            }
        }
        
        /// <summary>
        /// Plain positional access to the underlying list; the setter does not touch the name map.
        /// </summary>
        public PE_Field this[int index]
        {
        
            get { return (PE_Field)List[index]; }
        
            set { List[index] = value; }
        
        }
        
        /// <summary>
        /// Appends a field and records its name in the map, returning the list index produced by
        /// CollectionBase.
        /// </summary>
        public int Add(PE_Field value)
        {
        
            int rc = List.Add(value);
        
            // Only the first field with a given name is recorded; if fields named "BatchId" sit at
            // indexes 0 and 3, the map keeps 0 and lookups by enum return the first.
            if (!m_htFieldIndexes.ContainsKey(value.Properties[PE_PropList.PEProperties.FieldName]))
            {
                m_htFieldIndexes.Add(value.Properties[PE_PropList.PEProperties.FieldName], rc);
            }
            return rc;
        }


        /// <summary>
        /// Returns the field whose FieldPosInSequence property, read as an integer, equals nPos,
        /// comparing fields in list order.
        /// </summary>
        public PE_Field GetFieldAtPosition(int nPos)
        {
            // Only an empty list skips the loop, so null is returned only in that case.
            PE_Field rc = null;
        
            for (int i = 0; i < List.Count; i++)
            {
        
                // rc keeps the last element visited, so when nothing matches, the last field in
                // the list is returned; with positions "2", "" and "1", nPos 1 and nPos 5 both
                // return the third field.
                rc = (PE_Field)(List[i]);

                string posInSeq = 
                    rc.Properties[PE_PropList.PEProperties.FieldPosInSequence];

                // Empty strings are skipped before conversion; any other text that is not an
                // integer makes Convert.ToInt32 throw a FormatException, and a null value converts
                // to 0.
                if (posInSeq != "" && Convert.ToInt32(posInSeq) == nPos)
                    break;
            }
            return rc;
        }


        /// <summary>
        /// This scans for the first field whose FieldName equals the name of fldType. When nothing
        /// matches, or the list is empty, it returns null.
        /// </summary>
        public PE_Field GetFieldOfType(PEFields fldType)
        {
            PE_Field rc = null;

            for (int i = 0; i < List.Count; i++)
            {
                rc = (PE_Field)(List[i]);

                // For Unknown the name is the empty string, so this matches only a field whose
                // FieldName is empty.
                string fldTypeStr = StringFromPEField(fldType);

                string fldName = rc.Properties[PE_PropList.PEProperties.FieldName];

                if (fldTypeStr == fldName)
                    return rc;
            }
            return null;
        }
    }
    
    /// <summary>
    /// A single field in the layout, whose settings, its FieldName among them, are stored in a
    /// property list.
    /// </summary>
    [System.SerializableAttribute()]
    public class PE_Field {
        /// <summary>
        /// Starts as an empty list, so a new field can take Properties.Add without any setup.
        /// </summary>
        private PE_PropList element_props = new PE_PropList();
        
        public PE_Field()
        {
        }
        
        /// <summary>
        /// These attributes make XmlSerializer write the list as a PE_PropList element with one
        /// PE_Prop child per item.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("PE_Prop", typeof(PE_Prop))]
        [System.Xml.Serialization.XmlArrayAttribute("PE_PropList")]
        public PE_PropList Properties
        {
            get 
            {
                return element_props;
            }
        
            // Replaces the whole list; a PE_FieldList that already holds this field keeps the map
            // entry under the old FieldName.
            set 
            {
                element_props = value;
            }
        }
        
    } // end class PE_Field
    /// <summary>
    /// Converts a PE_File to and from XML text through one XmlSerializer built for that type.
    /// </summary>
    public class PEFileSerializer {
        /// <summary>
        /// Set by the constructor and set again on each serialization by WriterSerialize; the
        /// Deserialize overloads use whichever instance is current.
        /// </summary>
        private XmlSerializer s;
        private Type type;
        
        public PEFileSerializer() {
            type = typeof(PE_File);
            s = new XmlSerializer( type );
        } // end constructor
        
        /// <summary>
        /// Wraps the text in a StringReader and passes it to the TextReader overload.
        /// </summary>
        public PE_File Deserialize ( string xml ) {
            TextReader reader = new StringReader( xml );
            return Deserialize( reader );
        } // end Deserialize
        
        /// <summary>
        /// Serializes the document to a string with OuterXml, then reads it like any other text.
        /// </summary>
        public PE_File Deserialize ( XmlDocument doc ) {
            TextReader reader = new StringReader( doc.OuterXml );
            return Deserialize( reader );
        } // end Deserialize
        
        /// <summary>
        /// All the other ways of reading end here, so the reader settings below apply to every
        /// input.
        /// </summary>
        public PE_File Deserialize ( TextReader reader ) {
            XmlReaderSettings settings = new XmlReaderSettings();
            // DTDs are refused and no resolver is set, so a document with a DOCTYPE fails instead
            // of loading outside entities.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            PE_File pef;
            using (XmlReader xmlReader = XmlReader.Create( reader, settings )) {
                pef = (PE_File)s.Deserialize( xmlReader );
            }
            // The caller's reader is closed after reading, so it cannot be used again.
            reader.Close();
            return pef;
        } // end Deserialize
        
        /// <summary>
        /// Serializes to text, loads it into an XmlDocument, then removes the declaration and the
        /// xsd/xsi namespace attributes.
        /// </summary>
        public XmlDocument Serialize ( PE_File pef ) {
            string xml = StringSerialize( pef );
        
            XmlDocument doc = new XmlDocument();
            // Whitespace is kept as nodes, which is why Clean must search for the root element
            // after removing the first child.
            doc.PreserveWhitespace = true;
            doc.LoadXml( xml );
        
            doc = Clean( doc );
            return doc;
        } // end Serialize
        
        /// <summary>
        /// Gets the serialized text from the StringWriter, then closes the writer.
        /// </summary>
        private string StringSerialize ( PE_File pef ) {
            TextWriter writer = WriterSerialize( pef );
            string xml = writer.ToString();
            writer.Close();
            return xml;
        } // end StringSerialize
        
        /// <summary>
        /// Writing to a StringWriter makes XmlSerializer put a declaration naming utf-16 first,
        /// which Clean then removes.
        /// </summary>
        private TextWriter WriterSerialize ( PE_File pef ) {
            TextWriter writer = new StringWriter();
            s = new XmlSerializer( type );
            s.Serialize( writer, pef );
            writer.Flush();
            return writer;
        } // end WriterSerialize
        
        /// <summary>
        /// Assumes the document's first child is the XML declaration that XmlSerializer wrote;
        /// anything in that place is removed.
        /// </summary>
        private XmlDocument Clean ( XmlDocument doc ) {
            // Without this, the declaration naming utf-16 would reach the UTF-8 file that
            // WriteFile writes.
            doc.RemoveChild( doc.FirstChild );
        
            // Because whitespace is kept, the node after the removed declaration can be a
            // whitespace node, so the loop moves on to the first element; if none exists, the
            // first child is kept as a fallback.
            XmlNode mainNode = doc.FirstChild;
            foreach(XmlNode node in doc.ChildNodes) {
                if( node.NodeType == XmlNodeType.Element ) {
                    mainNode = node;
        
                    break;
                }
            }
        
            // A non-element node has no attribute collection, so the fallback node skips the
            // removal.
            if (mainNode.Attributes != null) {
                XmlAttribute xmlnsInfo = null;
        
                // XmlSerializer adds these two namespace declarations by default; removing them
                // changes nothing in the data, since no element or attribute is in those
                // namespaces unless xsi:nil or xsi:type was written.
                xmlnsInfo = mainNode.Attributes["xmlns:xsd"];
                if ( xmlnsInfo != null ) {
                    mainNode.Attributes.Remove( xmlnsInfo );
                } // end if
        
                xmlnsInfo = mainNode.Attributes["xmlns:xsi"];
                if ( xmlnsInfo != null ) {
                    mainNode.Attributes.Remove( xmlnsInfo );
                } // end if
            }
        
            return doc;
        } // end Clean
        
        /// <summary>
        /// Reads the whole file and deserializes it; a missing file, an I/O error or invalid XML
        /// all lead to an empty PE_File, so callers cannot tell failure from an empty layout.
        /// </summary>
        public static PE_File ReadFile(String file) {
            PEFileSerializer s = new PEFileSerializer();
            try {
                String xml = String.Empty;
                using(StreamReader reader = new StreamReader(file))
                {
                    xml = reader.ReadToEnd();
                    reader.Close();                 
                }
                // Returning from inside try means only a successful parse skips the fallback
                // below.
                return s.Deserialize(xml);
            } catch { 
            // do nothing just return new instance
            }
            // Reached only after an exception was caught.
            return new PE_File();
        }
        
        /// <summary>
        /// Serializes config and writes it over the file; it returns true only when both steps
        /// finish, and false for any exception.
        /// </summary>
        public static bool WriteFile(String file, PE_File config) {
            bool rc = false;
            PEFileSerializer s = new PEFileSerializer();
        
            try {
                // The XML is cleaned before writing, so the file has no declaration and no xsd/xsi
                // attributes.
                XmlDocument doc = s.Serialize(config); 
                String xml = doc.OuterXml;	
        
                // The false argument overwrites an existing file instead of appending, and this
                // StreamWriter constructor writes UTF-8.
                using(StreamWriter writer = new StreamWriter(file, false))
                {
                    writer.Write(xml);
                    writer.Flush();
                    writer.Close();
                }
        
                // Set only after the writer was disposed without error, so a failed write leaves
                // rc false.
                rc = true;
            } catch (Exception)  { 
            }
            return rc;
        }
    }
}
