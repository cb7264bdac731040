/*
 * Maps a row of the "groups" table onto many typed properties, each reading its column by name
 * through the base WtTable<WtGroups> getters and writing it with SetValue. The base constructor
 * names "grp_id" as the key column, which GrpId reads as decimal. Many settings come in numbered
 * runs of seven DateTime columns (start, end, reg, ovt, ov2 and ml_in). The string constants name
 * some of these columns so callers can address them by name. The nested WtGrpOvt enum names one
 * value of GrpOvtDayOrWk.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "groups".</summary>
	public class WtGroups : WtTable<WtGroups>
	{
		/// <summary>
		/// The CD_ constants cover only the fourteen grp_startN and grp_endN columns plus grp_id,
		/// record_status, grp_exp_sch_or_act and the three payroll code id columns. The other
		/// numbered runs, such as grp_reg1 to grp_reg7, have no constants, so code that needs those
		/// names must spell them out.
		/// </summary>
		public const string CD_GRP_END1 = "grp_end1";
		public const string CD_GRP_END2 = "grp_end2";
		public const string CD_GRP_END3 = "grp_end3";
		public const string CD_GRP_END4 = "grp_end4";
		public const string CD_GRP_END5 = "grp_end5";
		public const string CD_GRP_END6 = "grp_end6";
		public const string CD_GRP_END7 = "grp_end7";
		public const string CD_GRP_EXP_SCH_OR_ACT = "grp_exp_sch_or_act";
		public const string CD_GRP_ID = "grp_id";
		public const string CD_GRP_OT2_PAYROLL_CODE_ID = "grp_ot2_payroll_code_id";
		public const string CD_GRP_OT_PAYROLL_CODE_ID = "grp_ot_payroll_code_id";
		public const string CD_GRP_REGULAR_PAYROLL_CODE_ID = "grp_regular_payroll_code_id";
		/// <summary>
		/// Each CD_GRP_STARTn matches the column read by GrpStartn; for example, CD_GRP_START3 is
		/// "grp_start3", the column behind GrpStart3. A caller picking slot n by index selects that
		/// name, so the numbering from 1 to 7 must stay aligned with the properties.
		/// </summary>
		public const string CD_GRP_START1 = "grp_start1";
		public const string CD_GRP_START2 = "grp_start2";
		public const string CD_GRP_START3 = "grp_start3";
		public const string CD_GRP_START4 = "grp_start4";
		public const string CD_GRP_START5 = "grp_start5";
		public const string CD_GRP_START6 = "grp_start6";
		public const string CD_GRP_START7 = "grp_start7";
		public const string CD_RECORD_STATUS = "record_status";
		/// <summary>
		/// FIELD_GRP_ID, GrpIdColumnName, CD_GRP_ID, KeyNames.SCHEMA_GRPID and FN.grp_id all hold
		/// "grp_id", the same string passed as the key column. They are separate literals, so a
		/// rename needs each one changed.
		/// </summary>
		public const string FIELD_GRP_ID = "grp_id";
		public const string GrpIdColumnName = "grp_id";
		/// <summary>
		/// TABLE_NAME holds "groups", which the constructor repeats as its own literal instead of
		/// using the constant.
		/// </summary>
		public const string TABLE_NAME = "groups";

		/// <summary>Label group of the unprocessed-punches grid (WtLabels.WtEnumLabelGroups.Unprocessed).</summary>
		public const int WASP2000GROUP = 4;

		/// <summary>Overtime methods (grp_ovt_day_or_wk); 3 = weekly, California rules.</summary>
		public enum WtGrpOvt
		{
			/// <summary>
			/// Only the value 3 is named. GrpOvtDayOrWk is an int, so comparing it with this member
			/// needs a cast, e.g. GrpOvtDayOrWk == (int)WtGrpOvt.OV_WEEK_CAL; any other stored
			/// number has no name here.
			/// </summary>
			OV_WEEK_CAL = 3
		}

		public static class KeyNames
		{
			public const string SCHEMA_GRPID = "grp_id";
		}

		public static class FN
		{
			public const string grp_id = "grp_id";
		}

		public WtGroups()
			: base("groups", "grp_id")
		{
		}

		/// <summary>
		/// GrpId is decimal although it is the key column; WtEmployee.GroupId and
		/// WtGroupTemplate.GroupId are decimal too, so values compare without conversion.
		/// </summary>
		public decimal GrpId { get { return GetDecimal("grp_id"); } set { SetValue("grp_id", value); } }
		public string GrpName { get { return GetString("grp_name"); } set { SetValue("grp_name", value); } }
		/// <summary>
		/// The reg, ovt and ot2 pay codes each appear twice: as text (grp_reg_pay_code,
		/// grp_ovt_pay_code, grp_ot2_pay_code) and as an int id (grp_regular_payroll_code_id,
		/// grp_ot_payroll_code_id, grp_ot2_payroll_code_id). They are separate columns, so setting
		/// one does not change the other.
		/// </summary>
		public string GrpRegPayCode { get { return GetString("grp_reg_pay_code"); } set { SetValue("grp_reg_pay_code", value); } }
		/// <summary>
		/// The start and end runs are DateTime columns numbered 1 to 7, one property per column;
		/// nothing in this class links GrpStartn to GrpEndn beyond the shared number n.
		/// </summary>
		public DateTime GrpStart1 { get { return GetDateTime("grp_start1"); } set { SetValue("grp_start1", value); } }
		public DateTime GrpStart2 { get { return GetDateTime("grp_start2"); } set { SetValue("grp_start2", value); } }
		public DateTime GrpStart3 { get { return GetDateTime("grp_start3"); } set { SetValue("grp_start3", value); } }
		public DateTime GrpStart4 { get { return GetDateTime("grp_start4"); } set { SetValue("grp_start4", value); } }
		public DateTime GrpStart5 { get { return GetDateTime("grp_start5"); } set { SetValue("grp_start5", value); } }
		public DateTime GrpStart6 { get { return GetDateTime("grp_start6"); } set { SetValue("grp_start6", value); } }
		public DateTime GrpStart7 { get { return GetDateTime("grp_start7"); } set { SetValue("grp_start7", value); } }
		public DateTime GrpEnd1 { get { return GetDateTime("grp_end1"); } set { SetValue("grp_end1", value); } }
		public DateTime GrpEnd2 { get { return GetDateTime("grp_end2"); } set { SetValue("grp_end2", value); } }
		public DateTime GrpEnd3 { get { return GetDateTime("grp_end3"); } set { SetValue("grp_end3", value); } }
		public DateTime GrpEnd4 { get { return GetDateTime("grp_end4"); } set { SetValue("grp_end4", value); } }
		public DateTime GrpEnd5 { get { return GetDateTime("grp_end5"); } set { SetValue("grp_end5", value); } }
		public DateTime GrpEnd6 { get { return GetDateTime("grp_end6"); } set { SetValue("grp_end6", value); } }
		public DateTime GrpEnd7 { get { return GetDateTime("grp_end7"); } set { SetValue("grp_end7", value); } }
		public string GrpComments { get { return GetString("grp_comments"); } set { SetValue("grp_comments", value); } }
		public string GrpInOk { get { return GetString("grp_in_ok"); } set { SetValue("grp_in_ok", value); } }
		/// <summary>
		/// The in settings are a text column (grp_in_ok) plus three ints (grp_in_rnd,
		/// grp_in_rnd_after, grp_in_grace); GrpOutOk to GrpOutGrace mirror them column for column
		/// with the same types.
		/// </summary>
		public int GrpInRnd { get { return GetInt("grp_in_rnd"); } set { SetValue("grp_in_rnd", value); } }
		public int GrpInRndAfter { get { return GetInt("grp_in_rnd_after"); } set { SetValue("grp_in_rnd_after", value); } }
		public int GrpInGrace { get { return GetInt("grp_in_grace"); } set { SetValue("grp_in_grace", value); } }
		/// <summary>
		/// The am, pm, meal and meal2 blocks share one shape: a text paid column, DateTime period
		/// and after columns, and a text swipe column. Meal also has int rnd_unit and rnd_after
		/// columns, which the brk settings have too, but brk has no text or DateTime columns.
		/// </summary>
		public string GrpAmPaid { get { return GetString("grp_am_paid"); } set { SetValue("grp_am_paid", value); } }
		public DateTime GrpAmPeriod { get { return GetDateTime("grp_am_period"); } set { SetValue("grp_am_period", value); } }
		public DateTime GrpAmAfter { get { return GetDateTime("grp_am_after"); } set { SetValue("grp_am_after", value); } }
		public string GrpAmSwipe { get { return GetString("grp_am_swipe"); } set { SetValue("grp_am_swipe", value); } }
		public string GrpOutOk { get { return GetString("grp_out_ok"); } set { SetValue("grp_out_ok", value); } }
		public int GrpOutRnd { get { return GetInt("grp_out_rnd"); } set { SetValue("grp_out_rnd", value); } }
		public int GrpOutRndAfter { get { return GetInt("grp_out_rnd_after"); } set { SetValue("grp_out_rnd_after", value); } }
		public int GrpOutGrace { get { return GetInt("grp_out_grace"); } set { SetValue("grp_out_grace", value); } }
		public string GrpPmPaid { get { return GetString("grp_pm_paid"); } set { SetValue("grp_pm_paid", value); } }
		public DateTime GrpPmPeriod { get { return GetDateTime("grp_pm_period"); } set { SetValue("grp_pm_period", value); } }
		public DateTime GrpPmAfter { get { return GetDateTime("grp_pm_after"); } set { SetValue("grp_pm_after", value); } }
		public string GrpPmSwipe { get { return GetString("grp_pm_swipe"); } set { SetValue("grp_pm_swipe", value); } }
		public int GrpBrkRndUnit { get { return GetInt("grp_brk_rnd_unit"); } set { SetValue("grp_brk_rnd_unit", value); } }
		public int GrpBrkRndAfter { get { return GetInt("grp_brk_rnd_after"); } set { SetValue("grp_brk_rnd_after", value); } }
		public string GrpMealPaid { get { return GetString("grp_meal_paid"); } set { SetValue("grp_meal_paid", value); } }
		public DateTime GrpMealPeriod { get { return GetDateTime("grp_meal_period"); } set { SetValue("grp_meal_period", value); } }
		public DateTime GrpMealAfter { get { return GetDateTime("grp_meal_after"); } set { SetValue("grp_meal_after", value); } }
		public string GrpMealSwipe { get { return GetString("grp_meal_swipe"); } set { SetValue("grp_meal_swipe", value); } }
		public int GrpMealRndUnit { get { return GetInt("grp_meal_rnd_unit"); } set { SetValue("grp_meal_rnd_unit", value); } }
		public int GrpMealRndAfter { get { return GetInt("grp_meal_rnd_after"); } set { SetValue("grp_meal_rnd_after", value); } }
		public string GrpMeal2Paid { get { return GetString("grp_meal2_paid"); } set { SetValue("grp_meal2_paid", value); } }
		public DateTime GrpMeal2Period { get { return GetDateTime("grp_meal2_period"); } set { SetValue("grp_meal2_period", value); } }
		public DateTime GrpMeal2After { get { return GetDateTime("grp_meal2_after"); } set { SetValue("grp_meal2_after", value); } }
		public string GrpMeal2Swipe { get { return GetString("grp_meal2_swipe"); } set { SetValue("grp_meal2_swipe", value); } }
		/// <summary>
		/// GrpReg1 to GrpReg7, GrpOvt1 to GrpOvt7 and GrpOv21 to GrpOv27 are three more DateTime
		/// runs numbered 1 to 7.
		/// </summary>
		public DateTime GrpReg1 { get { return GetDateTime("grp_reg1"); } set { SetValue("grp_reg1", value); } }
		public DateTime GrpReg2 { get { return GetDateTime("grp_reg2"); } set { SetValue("grp_reg2", value); } }
		public DateTime GrpReg3 { get { return GetDateTime("grp_reg3"); } set { SetValue("grp_reg3", value); } }
		public DateTime GrpReg4 { get { return GetDateTime("grp_reg4"); } set { SetValue("grp_reg4", value); } }
		public DateTime GrpReg5 { get { return GetDateTime("grp_reg5"); } set { SetValue("grp_reg5", value); } }
		public DateTime GrpReg6 { get { return GetDateTime("grp_reg6"); } set { SetValue("grp_reg6", value); } }
		public DateTime GrpReg7 { get { return GetDateTime("grp_reg7"); } set { SetValue("grp_reg7", value); } }
		/// <summary>
		/// GrpOvtPayFactor and GrpOt2PayFactor are decimals, as are the grp_wkly_ovt_hrs and
		/// grp_wkly_ov2_hrs columns.
		/// </summary>
		public decimal GrpOvtPayFactor { get { return GetDecimal("grp_ovt_pay_factor"); } set { SetValue("grp_ovt_pay_factor", value); } }
		public DateTime GrpOvt1 { get { return GetDateTime("grp_ovt1"); } set { SetValue("grp_ovt1", value); } }
		public DateTime GrpOvt2 { get { return GetDateTime("grp_ovt2"); } set { SetValue("grp_ovt2", value); } }
		public DateTime GrpOvt3 { get { return GetDateTime("grp_ovt3"); } set { SetValue("grp_ovt3", value); } }
		public DateTime GrpOvt4 { get { return GetDateTime("grp_ovt4"); } set { SetValue("grp_ovt4", value); } }
		public DateTime GrpOvt5 { get { return GetDateTime("grp_ovt5"); } set { SetValue("grp_ovt5", value); } }
		public DateTime GrpOvt6 { get { return GetDateTime("grp_ovt6"); } set { SetValue("grp_ovt6", value); } }
		public DateTime GrpOvt7 { get { return GetDateTime("grp_ovt7"); } set { SetValue("grp_ovt7", value); } }
		public decimal GrpWklyOvtHrs { get { return GetDecimal("grp_wkly_ovt_hrs"); } set { SetValue("grp_wkly_ovt_hrs", value); } }
		/// <summary>
		/// GrpWklyDaysReqd is decimal while GrpOv2DaysReqd is int, so copying a value from the
		/// first into the second needs an explicit cast.
		/// </summary>
		public decimal GrpWklyDaysReqd { get { return GetDecimal("grp_wkly_days_reqd"); } set { SetValue("grp_wkly_days_reqd", value); } }
		public decimal GrpOt2PayFactor { get { return GetDecimal("grp_ot2_pay_factor"); } set { SetValue("grp_ot2_pay_factor", value); } }
		/// <summary>
		/// The ov2 run's columns carry an underscore before the number ("grp_ov2_1" for GrpOv21),
		/// so a name built from the property text would miss it.
		/// </summary>
		public DateTime GrpOv21 { get { return GetDateTime("grp_ov2_1"); } set { SetValue("grp_ov2_1", value); } }
		public DateTime GrpOv22 { get { return GetDateTime("grp_ov2_2"); } set { SetValue("grp_ov2_2", value); } }
		public DateTime GrpOv23 { get { return GetDateTime("grp_ov2_3"); } set { SetValue("grp_ov2_3", value); } }
		public DateTime GrpOv24 { get { return GetDateTime("grp_ov2_4"); } set { SetValue("grp_ov2_4", value); } }
		public DateTime GrpOv25 { get { return GetDateTime("grp_ov2_5"); } set { SetValue("grp_ov2_5", value); } }
		public DateTime GrpOv26 { get { return GetDateTime("grp_ov2_6"); } set { SetValue("grp_ov2_6", value); } }
		public DateTime GrpOv27 { get { return GetDateTime("grp_ov2_7"); } set { SetValue("grp_ov2_7", value); } }
		public int GrpOv2DaysReqd { get { return GetInt("grp_ov2_days_reqd"); } set { SetValue("grp_ov2_days_reqd", value); } }
		/// <summary>
		/// GrpMlIn1 to GrpMlIn7 form the sixth numbered DateTime run.
		/// </summary>
		public DateTime GrpMlIn1 { get { return GetDateTime("grp_ml_in1"); } set { SetValue("grp_ml_in1", value); } }
		public DateTime GrpMlIn2 { get { return GetDateTime("grp_ml_in2"); } set { SetValue("grp_ml_in2", value); } }
		public DateTime GrpMlIn3 { get { return GetDateTime("grp_ml_in3"); } set { SetValue("grp_ml_in3", value); } }
		public DateTime GrpMlIn4 { get { return GetDateTime("grp_ml_in4"); } set { SetValue("grp_ml_in4", value); } }
		public DateTime GrpMlIn5 { get { return GetDateTime("grp_ml_in5"); } set { SetValue("grp_ml_in5", value); } }
		public DateTime GrpMlIn6 { get { return GetDateTime("grp_ml_in6"); } set { SetValue("grp_ml_in6", value); } }
		public DateTime GrpMlIn7 { get { return GetDateTime("grp_ml_in7"); } set { SetValue("grp_ml_in7", value); } }
		public string GrpStatPaid { get { return GetString("grp_stat_paid"); } set { SetValue("grp_stat_paid", value); } }
		/// <summary>
		/// GrpStatId is an int, while GrpStatPaid and GrpStatPayCode are text.
		/// </summary>
		public int GrpStatId { get { return GetInt("grp_stat_id"); } set { SetValue("grp_stat_id", value); } }
		public string GrpOvtPayCode { get { return GetString("grp_ovt_pay_code"); } set { SetValue("grp_ovt_pay_code", value); } }
		public string GrpOt2PayCode { get { return GetString("grp_ot2_pay_code"); } set { SetValue("grp_ot2_pay_code", value); } }
		public string GrpStatPayCode { get { return GetString("grp_stat_pay_code"); } set { SetValue("grp_stat_pay_code", value); } }
		public int GrpOvtDayOrWk { get { return GetInt("grp_ovt_day_or_wk"); } set { SetValue("grp_ovt_day_or_wk", value); } }
		/// <summary>
		/// The brk1, brk2, meal1 and meal2 settings each have an int eligibility column and an int
		/// exclude column, eight columns in all, matched by their number.
		/// </summary>
		public int GrpBrk1Eligibility { get { return GetInt("grp_brk1_eligibility"); } set { SetValue("grp_brk1_eligibility", value); } }
		public int GrpBrk2Eligibility { get { return GetInt("grp_brk2_eligibility"); } set { SetValue("grp_brk2_eligibility", value); } }
		public int GrpMeal1Eligibility { get { return GetInt("grp_meal1_eligibility"); } set { SetValue("grp_meal1_eligibility", value); } }
		public int GrpMeal2Eligibility { get { return GetInt("grp_meal2_eligibility"); } set { SetValue("grp_meal2_eligibility", value); } }
		public decimal GrpWklyOv2Hrs { get { return GetDecimal("grp_wkly_ov2_hrs"); } set { SetValue("grp_wkly_ov2_hrs", value); } }
		/// <summary>
		/// GrpExpSchOrAct is an int and one of the few columns outside the numbered runs with a CD_
		/// constant, CD_GRP_EXP_SCH_OR_ACT.
		/// </summary>
		public int GrpExpSchOrAct { get { return GetInt("grp_exp_sch_or_act"); } set { SetValue("grp_exp_sch_or_act", value); } }
		public int GrpBrk1Exclude { get { return GetInt("grp_brk1_exclude"); } set { SetValue("grp_brk1_exclude", value); } }
		public int GrpBrk2Exclude { get { return GetInt("grp_brk2_exclude"); } set { SetValue("grp_brk2_exclude", value); } }
		public int GrpMeal1Exclude { get { return GetInt("grp_meal1_exclude"); } set { SetValue("grp_meal1_exclude", value); } }
		public int GrpMeal2Exclude { get { return GetInt("grp_meal2_exclude"); } set { SetValue("grp_meal2_exclude", value); } }
		public string GrpCaCompany { get { return GetString("grp_ca_company"); } set { SetValue("grp_ca_company", value); } }
		public int RecordStatus { get { return GetInt("record_status"); } set { SetValue("record_status", value); } }
		/// <summary>
		/// From GrpConclude to GrpWorking every column is read as int, whereas PostBuffer,
		/// PreBuffer and the two rounding_*_schedule_based columns are read with GetBool; a caller
		/// must pass an int or a bool to match the property.
		/// </summary>
		public int GrpConclude { get { return GetInt("grp_conclude"); } set { SetValue("grp_conclude", value); } }
		public int GrpInoutOnly { get { return GetInt("grp_inout_only"); } set { SetValue("grp_inout_only", value); } }
		public int GrpOt2PayrollCodeId { get { return GetInt("grp_ot2_payroll_code_id"); } set { SetValue("grp_ot2_payroll_code_id", value); } }
		public int GrpOtPayrollCodeId { get { return GetInt("grp_ot_payroll_code_id"); } set { SetValue("grp_ot_payroll_code_id", value); } }
		public int GrpPrelim { get { return GetInt("grp_prelim"); } set { SetValue("grp_prelim", value); } }
		public int GrpRegularPayrollCodeId { get { return GetInt("grp_regular_payroll_code_id"); } set { SetValue("grp_regular_payroll_code_id", value); } }
		public int GrpTardyNotification { get { return GetInt("grp_tardy_notification"); } set { SetValue("grp_tardy_notification", value); } }
		public int GrpWorking { get { return GetInt("grp_working"); } set { SetValue("grp_working", value); } }
		public bool PostBuffer { get { return GetBool("post_buffer"); } set { SetValue("post_buffer", value); } }
		public bool PreBuffer { get { return GetBool("pre_buffer"); } set { SetValue("pre_buffer", value); } }
		public bool RoundingInScheduleBased { get { return GetBool("rounding_in_schedule_based"); } set { SetValue("rounding_in_schedule_based", value); } }
		public bool RoundingOutScheduleBased { get { return GetBool("rounding_out_schedule_based"); } set { SetValue("rounding_out_schedule_based", value); } }
	}
}
