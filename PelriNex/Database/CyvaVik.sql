-- CyvaVik database: tables, views, the product's stored procedures and the seed rows of a fresh install.
-- Run with the target database selected, e.g.  sqlcmd -S <server> -d CyvaVik -b -i CyvaVik.sql
-- Plain T-SQL only (CREATE TABLE / VIEW / PROCEDURE, INSERT), batches separated by GO.
-- Archive tables hold the same columns in the same order as their live tables
-- ("insert into X_archive select * from X" and back); an identity column of a live table is a plain column there.

-- WtEmployee
CREATE TABLE [employee] (
  [emp_key] int IDENTITY(1,1) NOT NULL,
  [emp_id] numeric(18,0) NULL,
  [badge_no] nvarchar(20) NULL,
  [emp_lname] nvarchar(50) NULL,
  [emp_fname] nvarchar(50) NULL,
  [emp_mname] nvarchar(50) NULL,
  [dept_id] int NULL,
  [group_id] numeric(18,0) NULL,
  [emp_job] nvarchar(50) NULL,
  [start_date] datetime NULL,
  [termination_date] datetime NULL,
  [manager_key] int NULL,
  [hourly_emp] char(1) NULL,
  [full_time_emp] char(1) NULL,
  [status] char(1) NULL,
  [salary] decimal(18,2) NULL,
  [ss_number] nvarchar(50) NULL,
  [gender] char(1) NULL,
  [race] char(1) NULL,
  [birth_date] datetime NULL,
  [street] nvarchar(50) NULL,
  [street_2] nvarchar(50) NULL,
  [city] nvarchar(50) NULL,
  [state] nvarchar(50) NULL,
  [zip_code] nvarchar(50) NULL,
  [phone] nvarchar(50) NULL,
  [email] nvarchar(100) NULL,
  [notes] nvarchar(max) NULL,
  [next_review] datetime NULL,
  [office_phone] nvarchar(50) NULL,
  [emergency_contact_info] nvarchar(50) NULL,
  [emp_login] nvarchar(100) NULL,
  [emp_password] nvarchar(100) NULL,
  [emp_pcpunch_view] int NULL,
  [emp_securitylevel] int NULL,
  [record_status] int NULL DEFAULT (1),
  [date_updated] datetime NULL,
  [emp_job_description] nvarchar(255) NULL,
  [emp_country] nvarchar(50) NULL,
  [qb_entityref_listid] nvarchar(100) NULL,
  [never_export_payroll] bit NULL,
  [approval_required] char(1) NULL,
  [manager_approval_required] char(1) NULL,
  [approval_on_overtime_only] char(1) NULL,
  [base_time_zone] nvarchar(100) NULL,
  CONSTRAINT [PK_employee] PRIMARY KEY ([emp_key])
)
GO

-- WtGroups
CREATE TABLE [groups] (
  [grp_id] numeric(18,0) IDENTITY(1,1) NOT NULL,
  [grp_name] nvarchar(50) NULL,
  [grp_reg_pay_code] nvarchar(50) NULL,
  [grp_start1] datetime NULL,
  [grp_start2] datetime NULL,
  [grp_start3] datetime NULL,
  [grp_start4] datetime NULL,
  [grp_start5] datetime NULL,
  [grp_start6] datetime NULL,
  [grp_start7] datetime NULL,
  [grp_end1] datetime NULL,
  [grp_end2] datetime NULL,
  [grp_end3] datetime NULL,
  [grp_end4] datetime NULL,
  [grp_end5] datetime NULL,
  [grp_end6] datetime NULL,
  [grp_end7] datetime NULL,
  [grp_comments] nvarchar(255) NULL,
  [grp_in_ok] char(1) NULL,
  [grp_in_rnd] int NULL,
  [grp_in_rnd_after] int NULL,
  [grp_in_grace] int NULL,
  [grp_am_paid] char(1) NULL,
  [grp_am_period] datetime NULL,
  [grp_am_after] datetime NULL,
  [grp_am_swipe] char(1) NULL,
  [grp_out_ok] char(1) NULL,
  [grp_out_rnd] int NULL,
  [grp_out_rnd_after] int NULL,
  [grp_out_grace] int NULL,
  [grp_pm_paid] char(1) NULL,
  [grp_pm_period] datetime NULL,
  [grp_pm_after] datetime NULL,
  [grp_pm_swipe] char(1) NULL,
  [grp_brk_rnd_unit] int NULL,
  [grp_brk_rnd_after] int NULL,
  [grp_meal_paid] char(1) NULL,
  [grp_meal_period] datetime NULL,
  [grp_meal_after] datetime NULL,
  [grp_meal_swipe] char(1) NULL,
  [grp_meal_rnd_unit] int NULL,
  [grp_meal_rnd_after] int NULL,
  [grp_meal2_paid] char(1) NULL,
  [grp_meal2_period] datetime NULL,
  [grp_meal2_after] datetime NULL,
  [grp_meal2_swipe] char(1) NULL,
  [grp_reg_pay_factor] decimal(18,2) NULL,
  [grp_reg1] datetime NULL,
  [grp_reg2] datetime NULL,
  [grp_reg3] datetime NULL,
  [grp_reg4] datetime NULL,
  [grp_reg5] datetime NULL,
  [grp_reg6] datetime NULL,
  [grp_reg7] datetime NULL,
  [grp_ovt_pay_factor] decimal(18,4) NULL,
  [grp_ovt1] datetime NULL,
  [grp_ovt2] datetime NULL,
  [grp_ovt3] datetime NULL,
  [grp_ovt4] datetime NULL,
  [grp_ovt5] datetime NULL,
  [grp_ovt6] datetime NULL,
  [grp_ovt7] datetime NULL,
  [grp_wkly_ovt_hrs] decimal(18,2) NULL,
  [grp_wkly_days_reqd] decimal(18,2) NULL,
  [grp_ot2_pay_factor] decimal(18,4) NULL,
  [grp_ov2_1] datetime NULL,
  [grp_ov2_2] datetime NULL,
  [grp_ov2_3] datetime NULL,
  [grp_ov2_4] datetime NULL,
  [grp_ov2_5] datetime NULL,
  [grp_ov2_6] datetime NULL,
  [grp_ov2_7] datetime NULL,
  [grp_ov2_days_reqd] int NULL,
  [grp_ml_out1] datetime NULL,
  [grp_ml_out2] datetime NULL,
  [grp_ml_out3] datetime NULL,
  [grp_ml_out4] datetime NULL,
  [grp_ml_out5] datetime NULL,
  [grp_ml_out6] datetime NULL,
  [grp_ml_out7] datetime NULL,
  [grp_ml_in1] datetime NULL,
  [grp_ml_in2] datetime NULL,
  [grp_ml_in3] datetime NULL,
  [grp_ml_in4] datetime NULL,
  [grp_ml_in5] datetime NULL,
  [grp_ml_in6] datetime NULL,
  [grp_ml_in7] datetime NULL,
  [grp_stat_paid] char(1) NULL,
  [grp_weeks_rotation] int NULL,
  [grp_stat_id] int NULL,
  [grp_ei_lo_qualifier] int NULL,
  [grp_ovt_pay_code] nvarchar(50) NULL,
  [grp_ot2_pay_code] nvarchar(50) NULL,
  [grp_stat_pay_code] nvarchar(50) NULL,
  [grp_rotation_start] datetime NULL,
  [grp_reg_start1] datetime NULL,
  [grp_reg_start2] datetime NULL,
  [grp_reg_start3] datetime NULL,
  [grp_reg_start4] datetime NULL,
  [grp_reg_start5] datetime NULL,
  [grp_reg_start6] datetime NULL,
  [grp_reg_start7] datetime NULL,
  [grp_ovt_day_or_wk] int NULL,
  [grp_nxt_day_search] int NULL,
  [grp_brk1_eligibility] int NULL,
  [grp_brk2_eligibility] int NULL,
  [grp_meal1_eligibility] int NULL,
  [grp_meal2_eligibility] int NULL,
  [grp_wkly_ov2_hrs] decimal(18,2) NULL,
  [grp_exp_sch_or_act] int NULL,
  [grp_brk1_exclude] int NULL,
  [grp_brk2_exclude] int NULL,
  [grp_meal1_exclude] int NULL,
  [grp_meal2_exclude] int NULL,
  [grp_ca_company] char(1) NULL,
  [record_status] int NULL DEFAULT (1),
  [grp_conclude] int NULL,
  [grp_inout_only] int NULL,
  [grp_ot2_payroll_code_id] int NULL,
  [grp_ot_payroll_code_id] int NULL,
  [grp_prelim] int NULL,
  [grp_regular_payroll_code_id] int NULL,
  [grp_tardy_notification] int NULL,
  [grp_working] int NULL,
  [post_buffer] bit NULL,
  [pre_buffer] bit NULL,
  [rounding_in_schedule_based] bit NULL,
  [rounding_out_schedule_based] bit NULL,
  CONSTRAINT [PK_groups] PRIMARY KEY ([grp_id])
)
GO

-- WtTimecards
CREATE TABLE [timecards] (
  [tc_emp] int NOT NULL,
  [tc_date] char(8) NOT NULL,
  [tc_dept_id] int NULL,
  [tc_group] numeric(18,0) NULL,
  [tc_day] int NULL,
  [tc_working] int NULL,
  [tc_sched_hrs] int NULL,
  [tc_sched_in] datetime NULL,
  [tc_sched_out] datetime NULL,
  [tc_hours] int NULL,
  [tc_reg_hrs] int NULL,
  [tc_ovt_hrs] int NULL,
  [tc_ovt2_hrs] int NULL,
  [tc_ovt3_hrs] int NULL,
  [tc_oth_hrs] int NULL,
  [tc_other] datetime NULL,
  [tc_other_code] int NULL,
  [tc_ot_override] int NULL,
  [tc_ot2_override] int NULL,
  [tc_raw_adjust] int NULL,
  [tc_errors] int NULL,
  [tc_changed] int NULL,
  [tc_last_changed] datetime NULL,
  CONSTRAINT [PK_timecards] PRIMARY KEY ([tc_emp], [tc_date])
)
GO

-- WtPunchData
CREATE TABLE [punch_data] (
  [punch_key] int IDENTITY(1,1) NOT NULL,
  [badge_no] nvarchar(20) NULL,
  [error_code] int NULL,
  [has_error] int NULL,
  [in_out] int NULL,
  [job_code] nvarchar(50) NULL,
  [job_costing_status] int NULL,
  [punch_timestamp] datetime NULL,
  [record_timestamp] datetime NULL,
  [source] nvarchar(50) NULL,
  [status] nvarchar(10) NULL,
  [time_zone] nvarchar(100) NULL,
  [utc_time] datetime NULL,
  [wasptime_status] int NULL,
  CONSTRAINT [PK_punch_data] PRIMARY KEY ([punch_key])
)
GO

-- WtAbsences
CREATE TABLE [absences] (
  [absence_id] int IDENTITY(1,1) NOT NULL,
  [emp_key] int NULL,
  [absence_time] int NULL,
  [absence_code] int NULL,
  [absence_date] datetime NULL,
  [absence_added_by] int NULL,
  [absence_added_on] datetime NULL,
  [absence_removed_on] datetime NULL,
  [absence_removed_by] int NULL,
  [absence_reason] nvarchar(255) NULL,
  [record_status] int NULL DEFAULT (1),
  CONSTRAINT [PK_absences] PRIMARY KEY ([absence_id])
)
GO

-- WtAttendancePunches
CREATE TABLE [attendance_punches] (
  [tc_PunchId] int IDENTITY(1,1) NOT NULL,
  [tc_emp] int NULL,
  [tc_date] datetime NULL,
  [tc_time] datetime NULL,
  [tc_type] int NULL,
  [tc_tempid] int NULL,
  CONSTRAINT [PK_attendance_punches] PRIMARY KEY ([tc_PunchId])
)
GO

-- WtTotals
CREATE TABLE [totals] (
  [emp_key] int NOT NULL,
  [first_day] datetime NOT NULL,
  [days_in_pay_period] int NULL,
  [total_type] int NULL,
  [raw] int NULL,
  [regular] int NULL,
  [ot] int NULL,
  [ot2] int NULL,
  [absence_paid] int NULL,
  [absence_unpaid] int NULL,
  [absence_paid_included] int NULL,
  [ca_plus] int NULL,
  [auto_deduct] int NULL,
  [days_worked] int NULL,
  [days_time] int NULL,
  [ot_calc_method] int NULL,
  [last_updated] datetime NULL,
  [record_status] int NULL DEFAULT (1),
  [pay_rate] decimal(18,4) NULL,
  [pay_type] int NULL,
  [pay_regular] decimal(18,2) NULL,
  [pay_overtime] decimal(18,2) NULL,
  [pay_overtime2] decimal(18,2) NULL,
  CONSTRAINT [PK_totals] PRIMARY KEY ([emp_key], [first_day])
)
GO

-- WtTotalsWeek
CREATE TABLE [totalsweek] (
  [emp_key] int NOT NULL,
  [first_day] datetime NOT NULL,
  [raw] int NULL,
  [regular] int NULL,
  [ot] int NULL,
  [ot2] int NULL,
  [absence_paid] int NULL,
  [absence_unpaid] int NULL,
  [absence_paid_included] int NULL,
  [ca_plus] int NULL,
  [auto_deduct] int NULL,
  [days_worked] int NULL,
  [days_time] int NULL,
  [ot_calc_method] int NULL,
  [last_updated] datetime NULL,
  [record_status] int NULL DEFAULT (1),
  [pay_regular] decimal(18,2) NULL,
  [pay_overtime] decimal(18,2) NULL,
  [pay_overtime2] decimal(18,2) NULL,
  CONSTRAINT [PK_totalsweek] PRIMARY KEY ([emp_key], [first_day])
)
GO

-- WtTimecardEdits
CREATE TABLE [timecard_edits] (
  [tc_edit_idx] int IDENTITY(1,1) NOT NULL,
  [tc_edit_emp] int NULL,
  [tc_edit_date] datetime NULL,
  [tc_edit_code] nvarchar(20) NULL,
  [tc_prev_time] datetime NULL,
  [tc_edit_time] datetime NULL,
  [tc_edit_name] nvarchar(100) NULL,
  [tc_edit_change_date] datetime NULL,
  [tc_edit_change_time] datetime NULL,
  [changed_by_emp_key] int NULL,
  CONSTRAINT [PK_timecard_edits] PRIMARY KEY ([tc_edit_idx])
)
GO

-- WtAdjustments
CREATE TABLE [Adjustments] (
  [emp_key] int NOT NULL,
  [adj_date] datetime NOT NULL,
  [adjust_time] datetime NOT NULL,
  [adjustment_type] int NULL
)
GO

-- WtApprovals
CREATE TABLE [approvals] (
  [approval_id] int IDENTITY(1,1) NOT NULL,
  [emp_key] int NULL,
  [approval_start] datetime NULL,
  [approval_end] datetime NULL,
  [date_approval_requested] datetime NULL,
  [data_approved_by_employee] datetime NULL,
  [date_approved_by_manager] datetime NULL,
  [approved_manager_id] int NULL,
  [approval_complete] char(1) NULL,
  [minutes_approved] int NULL,
  [rejected_date] datetime NULL,
  [rejected_reason] nvarchar(255) NULL,
  [record_status] int NULL DEFAULT (1),
  CONSTRAINT [PK_approvals] PRIMARY KEY ([approval_id])
)
GO

-- WtGlobals
CREATE TABLE [globals] (
  [sys_id] int NOT NULL,
  [databasebackup] nvarchar(255) NULL,
  [sys_1st_day] int NULL,
  [sys_address] nvarchar(255) NULL,
  [sys_address2] nvarchar(50) NULL,
  [sys_city] nvarchar(50) NULL,
  [sys_company_name] nvarchar(50) NULL,
  [sys_db_version] nvarchar(20) NULL,
  [sys_export_dir] nvarchar(255) NULL,
  [sys_logon_req] int NULL,
  [sys_payperiod] int NULL,
  [sys_payroll] nvarchar(50) NULL,
  [sys_payroll_id] nvarchar(50) NULL,
  [sys_phone_nbr] nvarchar(50) NULL,
  [sys_pp_day_one] int NULL,
  [sys_pp_day_two] int NULL,
  [sys_pp_first_day] datetime NULL,
  [sys_punch_interval] int NULL,
  [sys_restrict_employee_manager] bit NULL,
  [sys_server_time_zone] nvarchar(100) NULL,
  [sys_state] nvarchar(50) NULL,
  [sys_view_demographics] bit NULL,
  [sys_zip_code] nvarchar(50) NULL,
  CONSTRAINT [PK_globals] PRIMARY KEY ([sys_id])
)
GO

-- WtWebGlobals
CREATE TABLE [web_globals] (
  [next_sessionlog_cleanup] datetime NULL
)
GO

-- WtSchedules
CREATE TABLE [schedules] (
  [schedule_id] int IDENTITY(1,1) NOT NULL,
  [active] int NULL,
  [clock_id] int NULL,
  [description] nvarchar(255) NULL,
  [error] int NULL,
  [file_name] nvarchar(255) NULL,
  [frequency] int NULL,
  [last_run] datetime NULL,
  [schedule_time] datetime NULL,
  [service_run] datetime NULL,
  [trys] int NULL,
  [type] int NULL,
  CONSTRAINT [PK_schedules] PRIMARY KEY ([schedule_id])
)
GO

-- table name inferred; WtSchedulesEmailSettings
CREATE TABLE [schedules_email_settings] (
  [schedule_type] int NOT NULL,
  [schedule_code] int NOT NULL,
  [customtext] nvarchar(max) NULL,
  [enabled] bit NULL,
  [fixedtext] nvarchar(max) NULL,
  [notify_custom] bit NULL,
  [notify_effected_employee] bit NULL,
  [notify_employee_manager] bit NULL,
  [notify_selected_admins] bit NULL,
  [notify_selected_managers] bit NULL,
  [record_status] int NULL DEFAULT (1),
  [subject] nvarchar(255) NULL,
  CONSTRAINT [PK_schedules_email_settings] PRIMARY KEY ([schedule_type], [schedule_code])
)
GO

-- table name inferred; WtSchedulesAlertsAddressBook
CREATE TABLE [schedules_alerts_address_book] (
  [schedule_type] int NOT NULL,
  [schedule_code] int NOT NULL,
  [emp_key] int NOT NULL,
  [address_type] int NOT NULL,
  [record_status] int NULL DEFAULT (1),
  CONSTRAINT [PK_schedules_alerts_address_book] PRIMARY KEY ([schedule_type], [schedule_code], [emp_key], [address_type])
)
GO

-- WtPayrollCodes
CREATE TABLE [payroll_codes] (
  [paycd_id] int IDENTITY(1,1) NOT NULL,
  [paycd_name] nvarchar(100) NULL,
  [paycd_payroll_cd] nvarchar(50) NULL,
  [paycd_type] int NULL,
  [qb_entityref_listid] nvarchar(100) NULL,
  [record_status] int NULL DEFAULT (1),
  CONSTRAINT [PK_payroll_codes] PRIMARY KEY ([paycd_id])
)
GO

-- WtAbsentCodes
CREATE TABLE [absent_codes] (
  [abs_code] int IDENTITY(1,1) NOT NULL,
  [abs_overtime] int NULL,
  [abs_paid] int NULL,
  [abs_pay_code] int NULL,
  [abs_reason] nvarchar(100) NULL,
  [default_time] int NULL,
  [record_status] int NULL DEFAULT (1),
  [sort] int NULL DEFAULT (0),
  CONSTRAINT [PK_absent_codes] PRIMARY KEY ([abs_code])
)
GO

-- WtDepartment
CREATE TABLE [department] (
  [dept_id] int IDENTITY(1,1) NOT NULL,
  [dept_ext_code] nvarchar(50) NULL,
  [dept_name] nvarchar(50) NULL,
  [record_status] int NULL DEFAULT (1),
  CONSTRAINT [PK_department] PRIMARY KEY ([dept_id])
)
GO

-- WtBioFingerPrints
CREATE TABLE [bioscan_fingerprints] (
  [fp_id] int IDENTITY(1,1) NOT NULL,
  [badge_no] int NULL,
  [finger_index] int NULL,
  [finger_print] varbinary(max) NULL,
  [LastUpdated] datetime NULL,
  [password] nvarchar(100) NULL,
  [privilege] int NULL,
  [user_enabled] bit NULL,
  [user_name] nvarchar(50) NULL,
  CONSTRAINT [PK_bioscan_fingerprints] PRIMARY KEY ([fp_id])
)
GO

-- table name inferred; WtEmployeeClocks
CREATE TABLE [employee_clocks] (
  [emp_key] int NOT NULL,
  [clock_id] int NOT NULL,
  CONSTRAINT [PK_employee_clocks] PRIMARY KEY ([emp_key], [clock_id])
)
GO

-- WtClock
CREATE TABLE [clock] (
  [clock_id] int IDENTITY(1,1) NOT NULL,
  [clock_active_ind] int NULL,
  [clock_address] nvarchar(100) NULL,
  [clock_auto_poll] int NULL,
  [clock_description] nvarchar(100) NULL,
  [clock_ip_address] nvarchar(50) NULL,
  [clock_last_download] datetime NULL,
  [clock_last_download_status] bit NULL,
  [clock_master_ind] int NULL,
  [clock_time_format] int NULL,
  [clock_time_zone] nvarchar(100) NULL,
  [clock_type] int NULL,
  [clock_fp_algorithm] nvarchar(50) NULL,
  CONSTRAINT [PK_clock] PRIMARY KEY ([clock_id])
)
GO

-- table name inferred; WtProjects
CREATE TABLE [projects] (
  [project_id] int NOT NULL,
  [project_name] nvarchar(100) NULL,
  [project_number] numeric(18,0) NULL,
  [project_status_id] int NULL,
  [total_hours] decimal(18,2) NULL,
  CONSTRAINT [PK_projects] PRIMARY KEY ([project_id])
)
GO

-- table name inferred; WtSubProjects
CREATE TABLE [subprojects] (
  [subproject_id] int NOT NULL,
  [project_id] int NULL,
  [subproject_name] nvarchar(50) NULL,
  [job_number] nvarchar(50) NULL,
  [subproject_status_id] int NULL,
  [total_hours] decimal(18,2) NULL,
  CONSTRAINT [PK_subprojects] PRIMARY KEY ([subproject_id])
)
GO

-- table name inferred; WtSubprojectTemplates
CREATE TABLE [subproject_templates] (
  [subproject_template_number] int NOT NULL,
  CONSTRAINT [PK_subproject_templates] PRIMARY KEY ([subproject_template_number])
)
GO

-- table name inferred; WtClients
CREATE TABLE [clients] (
  [client_number] nvarchar(50) NOT NULL,
  CONSTRAINT [PK_clients] PRIMARY KEY ([client_number])
)
GO

-- table name inferred; WtJobPunchCard
CREATE TABLE [job_punch_card] (
  [emp_key] int NOT NULL,
  [job_number] numeric(18,0) NOT NULL,
  [punch_day] datetime NOT NULL,
  [time_in] datetime NOT NULL,
  [date_updated] datetime NULL,
  [record_status] int NULL DEFAULT (1),
  [time_out] datetime NULL,
  CONSTRAINT [PK_job_punch_card] PRIMARY KEY ([emp_key], [job_number], [punch_day], [time_in])
)
GO

-- WtJobPunches
CREATE TABLE [job_punches] (
  [emp_key] int NOT NULL,
  [job_number] numeric(18,0) NOT NULL,
  [punch_date] datetime NOT NULL,
  [job_start] datetime NOT NULL,
  [punch_type] int NOT NULL,
  [date_updated] datetime NULL,
  [status] int NULL,
  [subproject_id] int NULL,
  [total_hours] decimal(18,2) NULL,
  CONSTRAINT [PK_job_punches] PRIMARY KEY ([emp_key], [job_number], [punch_date], [job_start], [punch_type])
)
GO

-- table name inferred; WtJobRateHistory
CREATE TABLE [job_rate_history] (
  [emp_key] int NOT NULL,
  [rate_effective_date] datetime NOT NULL,
  [date_updated] datetime NULL,
  [rate] decimal(18,4) NULL,
  [record_status] int NULL DEFAULT (1),
  CONSTRAINT [PK_job_rate_history] PRIMARY KEY ([emp_key], [rate_effective_date])
)
GO

-- WtRateHistory
CREATE TABLE [rate_history] (
  [rate_id] int IDENTITY(1,1) NOT NULL,
  [date_updated] datetime NULL,
  [emp_key] int NULL,
  [rate] decimal(18,4) NULL,
  [rate_effective_date] datetime NULL,
  [record_status] int NULL DEFAULT (1),
  CONSTRAINT [PK_rate_history] PRIMARY KEY ([rate_id])
)
GO

-- WtReports
CREATE TABLE [reports] (
  [report_id] int IDENTITY(1,1) NOT NULL,
  [report_active_ind] char(1) NULL,
  [report_filename] nvarchar(255) NULL,
  [report_name] nvarchar(100) NULL,
  [report_security_level] int NULL,
  [report_wasp_ind] char(1) NULL,
  CONSTRAINT [PK_reports] PRIMARY KEY ([report_id])
)
GO

-- WtReportParameters
CREATE TABLE [report_parameters] (
  [report_id] int NOT NULL,
  [parameter_name] nvarchar(50) NOT NULL,
  [parameter_database] int NULL,
  CONSTRAINT [PK_report_parameters] PRIMARY KEY ([report_id], [parameter_name])
)
GO

-- the built-in reports the program opens by id (Timecard.cs Print: 1 the week, 299 the pay period, 4 the summary);
-- their files are in the Reports folder beside the program; ids from 300 up are the reports added by users.
-- report_parameters.parameter_database as ReportHelper.ReportParameters: 1 department, 2 time span, 4 employee, 5 from, 6 to
SET IDENTITY_INSERT reports ON
INSERT INTO reports (report_id, report_name, report_filename, report_active_ind, report_security_level, report_wasp_ind) VALUES (1, 'Timecard', 'Timecard.rpt', 'Y', 3, 'Y')
INSERT INTO reports (report_id, report_name, report_filename, report_active_ind, report_security_level, report_wasp_ind) VALUES (4, 'Timecard Summary', 'TimecardSummary.rpt', 'Y', 3, 'Y')
INSERT INTO reports (report_id, report_name, report_filename, report_active_ind, report_security_level, report_wasp_ind) VALUES (299, 'Timecard (pay period)', 'Timecard.rpt', 'Y', 3, 'Y')
SET IDENTITY_INSERT reports OFF
INSERT INTO report_parameters (report_id, parameter_name, parameter_database) VALUES (1, 'pEmpKey', 4)
INSERT INTO report_parameters (report_id, parameter_name, parameter_database) VALUES (1, 'pStartDate', 5)
INSERT INTO report_parameters (report_id, parameter_name, parameter_database) VALUES (1, 'pDays', 2)
INSERT INTO report_parameters (report_id, parameter_name, parameter_database) VALUES (4, 'pDeptId', 1)
INSERT INTO report_parameters (report_id, parameter_name, parameter_database) VALUES (4, 'pStartDate', 5)
INSERT INTO report_parameters (report_id, parameter_name, parameter_database) VALUES (4, 'pEndDate', 6)
INSERT INTO report_parameters (report_id, parameter_name, parameter_database) VALUES (299, 'pEmpKey', 4)
INSERT INTO report_parameters (report_id, parameter_name, parameter_database) VALUES (299, 'pStartDate', 5)
INSERT INTO report_parameters (report_id, parameter_name, parameter_database) VALUES (299, 'pDays', 2)
GO

-- table name inferred; WtReportScheduleParameters
CREATE TABLE [report_schedule_parameters] (
  [report_param_dynamic_value] int NULL,
  [report_param_name] nvarchar(50) NULL,
  [report_param_value] nvarchar(50) NULL,
  [report_sort_id] int NULL,
  [schedule_id] int NULL,
  [report_id] int NULL
)
GO

-- WtStatHolidays
CREATE TABLE [stat_holidays] (
  [stat_id] int IDENTITY(1,1) NOT NULL,
  [stat_date] datetime NULL,
  [stat_holiday] nvarchar(100) NULL,
  [stat_processed] char(1) NULL,
  CONSTRAINT [PK_stat_holidays] PRIMARY KEY ([stat_id])
)
GO

-- WtAttachment
CREATE TABLE [attachments] (
  [attach_id] int NOT NULL,
  [attach_type] nvarchar(50) NOT NULL,
  [file_name] nvarchar(255) NOT NULL,
  [company_id] int NULL,
  [file_data] varbinary(max) NULL,
  [file_data_type] int NULL,
  [is_default] bit NULL,
  [record_status] int NULL DEFAULT (1),
  CONSTRAINT [PK_attachments] PRIMARY KEY ([attach_id], [attach_type], [file_name])
)
GO

-- WtMakeupTimeoff
CREATE TABLE [makeup_timeoff] (
  [mk_emp] int NOT NULL,
  [mk_date] datetime NOT NULL,
  [mk_makeup_flag] nvarchar(10) NULL,
  [mk_makeup_hrs] datetime NULL,
  [mk_tcdate] char(8) NULL,
  CONSTRAINT [PK_makeup_timeoff] PRIMARY KEY ([mk_emp], [mk_date])
)
GO

-- WtDailyWeelyOvtRpt
CREATE TABLE [daily_weekly_ovt_rpt] (
  [dw_emp] int NOT NULL,
  [dw_date] datetime NOT NULL,
  [dw_daily_ovt] int NULL,
  [dw_daily_ovt2] int NULL,
  [dw_ovt_used] char(1) NULL,
  [dw_payroll_week] int NULL,
  [dw_reg_hrs] int NULL,
  [dw_weekly_ovt] int NULL,
  [dw_weekly_ovt2] int NULL,
  CONSTRAINT [PK_daily_weekly_ovt_rpt] PRIMARY KEY ([dw_emp], [dw_date])
)
GO

-- table name inferred; WtLastSelected
CREATE TABLE [last_selected] (
  [user_id] int NOT NULL,
  [form_name] nvarchar(50) NOT NULL,
  [setting_name] nvarchar(50) NOT NULL,
  [setting_value] int NULL,
  CONSTRAINT [PK_last_selected] PRIMARY KEY ([user_id], [form_name], [setting_name])
)
GO

-- WtTop10List
CREATE TABLE [employee_top10_list] (
  [emp_key] int NOT NULL,
  [project_id] int NOT NULL,
  [subproject_id] int NOT NULL,
  [access_date] datetime NULL,
  [record_status] int NULL DEFAULT (1),
  CONSTRAINT [PK_employee_top10_list] PRIMARY KEY ([emp_key], [project_id], [subproject_id])
)
GO

-- table name inferred; WtPasswordPolicy
CREATE TABLE [password_policy] (
  [policy_id] int IDENTITY(1,1) NOT NULL,
  [lower_case_number] int NULL,
  [numbers_number] int NULL,
  [password_length] int NULL,
  [record_status] int NULL DEFAULT (1),
  [symbols_number] int NULL,
  [upper_case_number] int NULL,
  [valid_symbols] nvarchar(100) NULL,
  CONSTRAINT [PK_password_policy] PRIMARY KEY ([policy_id])
)
GO

-- table name inferred; WtLoginInfo
CREATE TABLE [login_info] (
  [machine] nvarchar(100) NOT NULL,
  [password] nvarchar(100) NULL,
  [save_password] bit NULL,
  [user_name] nvarchar(100) NULL,
  CONSTRAINT [PK_login_info] PRIMARY KEY ([machine])
)
GO

-- WtGroupTemplate
CREATE TABLE [group_template] (
  [group_id] numeric(18,0) NOT NULL,
  [template_order] int NOT NULL,
  [if_only] bit NULL,
  [repeat] bit NULL,
  [template_type] int NULL,
  CONSTRAINT [PK_group_template] PRIMARY KEY ([group_id], [template_order])
)
GO

-- table name inferred; WtEmailText
CREATE TABLE [email_text] (
  [email_id] int NOT NULL,
  [email_line_text] nvarchar(max) NULL,
  [record_status] int NULL DEFAULT (1),
  CONSTRAINT [PK_email_text] PRIMARY KEY ([email_id])
)
GO

-- the Request Approval mails (Approvals.cs): row 1 to the employee, row 2 to the manager; the program appends
-- each week's first day and its minutes, e.g. " 12/13/2026 (2400)"
INSERT INTO email_text (email_id, email_line_text, record_status) VALUES (1, 'Please review and approve your timecard for the week beginning (minutes worked in parentheses):', 1)
INSERT INTO email_text (email_id, email_line_text, record_status) VALUES (2, 'Please review and approve the timecard of an employee you manage for the weeks beginning (minutes worked in parentheses):', 1)
GO

-- WtNotes
CREATE TABLE [notes] (
  [date_updated] datetime NULL,
  [note_added_by] int NULL,
  [note_desc] nvarchar(max) NULL,
  [note_form_id] int NULL,
  [note_item_id] int NULL,
  [record_status] int NULL DEFAULT (1)
)
GO

-- WtUISettings
CREATE TABLE [ui_settings] (
  [user_id] int NULL,
  [form_name] nvarchar(100) NULL,
  [settings] nvarchar(max) NULL
)
GO

-- WtEmployeeWorkLink
CREATE TABLE [employee_work_link] (
  [emp_key] int NOT NULL,
  [rep_key] int NOT NULL,
  CONSTRAINT [PK_employee_work_link] PRIMARY KEY ([emp_key], [rep_key])
)
GO

-- no class; adjustments.cs:255-262
CREATE TABLE [Adjust_Type] (
  [adjust_id] int NOT NULL,
  [adjust_name] nvarchar(50) NULL,
  [adjust_shift] int NULL,
  CONSTRAINT [PK_Adjust_Type] PRIMARY KEY ([adjust_id])
)
GO

-- no class; PelriNex.Mail.cs:724-730, PelriNex.ClockDownload.cs:79, PelriNex.EmployeeHours.cs:358
CREATE TABLE [Punch_Type] (
  [type_id] int NOT NULL,
  [type_name] nvarchar(50) NULL,
  CONSTRAINT [PK_Punch_Type] PRIMARY KEY ([type_id])
)
GO

-- no class; WaspTimeRules.cs:176
CREATE TABLE [Templates] (
  [template_type] int NULL
)
GO

-- no class; Employees.FingerprintsAndLists.cs:538
CREATE TABLE [security_level] (
  [security_level_id] int NOT NULL,
  [security_level_desc] nvarchar(50) NULL,
  CONSTRAINT [PK_security_level] PRIMARY KEY ([security_level_id])
)
GO

-- no class; AttachmentTabPage.cs:429-459
CREATE TABLE [image] (
  [image_id] int NOT NULL,
  [image_label] nvarchar(50) NULL,
  [image] varbinary(max) NULL,
  CONSTRAINT [PK_image] PRIMARY KEY ([image_id])
)
GO

-- no class; UnprocessedPunches.cs:151-167
CREATE TABLE [punch_data_errors] (
  [punch_err_id] int NOT NULL,
  [punch_err_desc] nvarchar(255) NULL,
  CONSTRAINT [PK_punch_data_errors] PRIMARY KEY ([punch_err_id])
)
GO

-- no class; PelriNex.AbsencesAndTotals.cs:918-940, PelriNex.Approvals.cs:24-95
CREATE TABLE [web_notes] (
  [id] int IDENTITY(1,1) NOT NULL,
  [emp_key] int NULL,
  [date_updated] datetime NULL,
  [note_added_by] int NULL,
  [note_expiration_date] datetime NULL,
  [note_security_level] int NULL,
  [note_text1] nvarchar(max) NULL,
  [note_text2] nvarchar(max) NULL,
  [record_status] int NULL DEFAULT (1),
  CONSTRAINT [PK_web_notes] PRIMARY KEY ([id])
)
GO

-- no class; WtLabels.cs:38-45
CREATE TABLE [LabelGroup] (
  [Label_Id] int NULL,
  [Label_Group_Id] int NULL,
  [column_name] nvarchar(50) NULL
)
GO

-- no class; WtLabels.cs:38-45
CREATE TABLE [Labels] (
  [label_Id] int NULL,
  [language_id] int NULL,
  [label] nvarchar(100) NULL
)
GO

-- English (language 1) column captions of the grids, by label group (WtLabels.WtEnumLabelGroups): 1 employee lists,
-- 2 groups, 4 unprocessed punches, 5 adjustments, 7 timecard change history, 8 departments, 9 absences, 10 payroll
-- codes, 11 holidays. emp_key, record_status and grp_id keep their names: the lists' CSV export leaves them out by it.
INSERT INTO [Labels] (label_Id, language_id, label) VALUES
  (1, 1, 'Last Name'), (2, 1, 'First Name'), (3, 1, 'Middle Name'), (4, 1, 'Employee ID'), (5, 1, 'Badge'),
  (6, 1, 'Group Name'), (7, 1, 'Department'), (8, 1, 'Supervisor'), (9, 1, 'Status'), (10, 1, 'Security Level'),
  (11, 1, 'Start Date'), (12, 1, 'Termination Date'), (13, 1, 'Next Review'), (14, 1, 'Office Phone'),
  (15, 1, 'Job Description'), (16, 1, 'Hourly'), (17, 1, 'Full Time'), (18, 1, 'E-mail'), (19, 1, 'Login'),
  (20, 1, 'Salary'), (21, 1, 'Street'), (22, 1, 'Street 2'), (23, 1, 'City'), (24, 1, 'State'), (25, 1, 'Zip Code'),
  (26, 1, 'SSN'), (27, 1, 'Race'), (28, 1, 'Phone'), (29, 1, 'Birth Date'), (30, 1, 'Review Month'),
  (31, 1, 'Anniversary Month'), (32, 1, 'Select'), (33, 1, 'Punch Time'), (34, 1, 'Source'), (35, 1, 'Error'),
  (36, 1, 'Adjustment'), (37, 1, 'Shift'), (38, 1, 'Date'), (39, 1, 'Time'), (40, 1, 'Changed On'),
  (41, 1, 'Changed At'), (42, 1, 'Changed By'), (43, 1, 'Change'), (44, 1, 'Previous Time'), (45, 1, 'New Time'),
  (46, 1, 'Code'), (47, 1, 'Reason'), (48, 1, 'Payroll Code'), (49, 1, 'Paid'), (50, 1, 'Overtime'), (51, 1, 'Name'),
  (52, 1, 'Type'), (53, 1, 'Holiday'), (54, 1, 'Key')
GO
INSERT INTO [LabelGroup] (Label_Id, Label_Group_Id, column_name) VALUES
  (1, 1, 'emp_lname'), (2, 1, 'emp_fname'), (3, 1, 'emp_mname'), (4, 1, 'emp_id'), (5, 1, 'badge_no'), (6, 1, 'grp_name'),
  (7, 1, 'dept_name'), (8, 1, 'supervisor_name'), (9, 1, 'status'), (10, 1, 'emp_securitylevel'), (11, 1, 'start_date'),
  (12, 1, 'termination_date'), (13, 1, 'next_review'), (14, 1, 'office_phone'), (15, 1, 'emp_job_description'),
  (16, 1, 'hourly_emp'), (17, 1, 'full_time_emp'), (18, 1, 'email'), (19, 1, 'emp_login'), (20, 1, 'salary'),
  (21, 1, 'street'), (22, 1, 'street_2'), (23, 1, 'city'), (24, 1, 'state'), (25, 1, 'zip_code'), (26, 1, 'ss_number'),
  (27, 1, 'race'), (28, 1, 'phone'), (29, 1, 'birth_date'), (30, 1, 'next_review_month'), (31, 1, 'anniversary_month'),
  (32, 1, 'emp_job'),
  (6, 2, 'grp_name'),
  (54, 4, 'punch_key'), (32, 4, 'selected'), (5, 4, 'badge_no'), (33, 4, 'punch_timestamp'), (34, 4, 'source'),
  (35, 4, 'punch_err_desc'),
  (54, 5, 'emp_key'), (36, 5, 'adjust_name'), (37, 5, 'adjust_shift'), (38, 5, 'adj_date'), (39, 5, 'adjust_time'),
  (54, 7, 'tc_edit_idx'), (40, 7, 'tc_edit_change_date'), (41, 7, 'tc_edit_change_time'), (42, 7, 'tc_edit_name'),
  (43, 7, 'tc_edit_code'), (44, 7, 'tc_prev_time'), (45, 7, 'tc_edit_time'), (38, 7, 'tc_edit_date'),
  (54, 8, 'dept_id'), (46, 8, 'dept_ext_code'), (7, 8, 'dept_name'),
  (46, 9, 'abs_code'), (47, 9, 'abs_reason'), (48, 9, 'paycd_payroll_cd'), (49, 9, 'abs_paid'), (50, 9, 'abs_overtime'),
  (54, 10, 'paycd_id'), (48, 10, 'paycd_payroll_cd'), (51, 10, 'paycd_name'), (52, 10, 'paycd_type'),
  (54, 11, 'stat_id'), (53, 11, 'stat_holiday'), (38, 11, 'stat_date')
GO

-- archive copy of attendance_punches (same columns/order); identity tc_PunchId kept as plain int
CREATE TABLE [attendance_punches_archive] (
  [tc_PunchId] int NOT NULL,
  [tc_emp] int NULL,
  [tc_date] datetime NULL,
  [tc_time] datetime NULL,
  [tc_type] int NULL,
  [tc_tempid] int NULL,
  CONSTRAINT [PK_attendance_punches_archive] PRIMARY KEY ([tc_PunchId])
)
GO

-- archive copy of timecards (same columns/order)
CREATE TABLE [timecards_archive] (
  [tc_emp] int NOT NULL,
  [tc_date] char(8) NOT NULL,
  [tc_dept_id] int NULL,
  [tc_group] numeric(18,0) NULL,
  [tc_day] int NULL,
  [tc_working] int NULL,
  [tc_sched_hrs] int NULL,
  [tc_sched_in] datetime NULL,
  [tc_sched_out] datetime NULL,
  [tc_hours] int NULL,
  [tc_reg_hrs] int NULL,
  [tc_ovt_hrs] int NULL,
  [tc_ovt2_hrs] int NULL,
  [tc_ovt3_hrs] int NULL,
  [tc_oth_hrs] int NULL,
  [tc_other] datetime NULL,
  [tc_other_code] int NULL,
  [tc_ot_override] int NULL,
  [tc_ot2_override] int NULL,
  [tc_raw_adjust] int NULL,
  [tc_errors] int NULL,
  [tc_changed] int NULL,
  [tc_last_changed] datetime NULL,
  CONSTRAINT [PK_timecards_archive] PRIMARY KEY ([tc_emp], [tc_date])
)
GO

-- archive copy of absences (same columns/order); identity absence_id kept as plain int
CREATE TABLE [absences_archive] (
  [absence_id] int NOT NULL,
  [emp_key] int NULL,
  [absence_time] int NULL,
  [absence_code] int NULL,
  [absence_date] datetime NULL,
  [absence_added_by] int NULL,
  [absence_added_on] datetime NULL,
  [absence_removed_on] datetime NULL,
  [absence_removed_by] int NULL,
  [absence_reason] nvarchar(255) NULL,
  [record_status] int NULL DEFAULT (1),
  CONSTRAINT [PK_absences_archive] PRIMARY KEY ([absence_id])
)
GO

-- archive copy of totals (same columns/order)
CREATE TABLE [totals_archive] (
  [emp_key] int NOT NULL,
  [first_day] datetime NOT NULL,
  [days_in_pay_period] int NULL,
  [total_type] int NULL,
  [raw] int NULL,
  [regular] int NULL,
  [ot] int NULL,
  [ot2] int NULL,
  [absence_paid] int NULL,
  [absence_unpaid] int NULL,
  [absence_paid_included] int NULL,
  [ca_plus] int NULL,
  [auto_deduct] int NULL,
  [days_worked] int NULL,
  [days_time] int NULL,
  [ot_calc_method] int NULL,
  [last_updated] datetime NULL,
  [record_status] int NULL DEFAULT (1),
  [pay_rate] decimal(18,4) NULL,
  [pay_type] int NULL,
  [pay_regular] decimal(18,2) NULL,
  [pay_overtime] decimal(18,2) NULL,
  [pay_overtime2] decimal(18,2) NULL,
  CONSTRAINT [PK_totals_archive] PRIMARY KEY ([emp_key], [first_day])
)
GO

-- archive copy of totalsweek (same columns/order)
CREATE TABLE [totalsweek_archive] (
  [emp_key] int NOT NULL,
  [first_day] datetime NOT NULL,
  [raw] int NULL,
  [regular] int NULL,
  [ot] int NULL,
  [ot2] int NULL,
  [absence_paid] int NULL,
  [absence_unpaid] int NULL,
  [absence_paid_included] int NULL,
  [ca_plus] int NULL,
  [auto_deduct] int NULL,
  [days_worked] int NULL,
  [days_time] int NULL,
  [ot_calc_method] int NULL,
  [last_updated] datetime NULL,
  [record_status] int NULL DEFAULT (1),
  [pay_regular] decimal(18,2) NULL,
  [pay_overtime] decimal(18,2) NULL,
  [pay_overtime2] decimal(18,2) NULL,
  CONSTRAINT [PK_totalsweek_archive] PRIMARY KEY ([emp_key], [first_day])
)
GO

-- archive copy of timecard_edits (same columns/order); identity tc_edit_idx kept as plain int
CREATE TABLE [timecard_edits_archive] (
  [tc_edit_idx] int NOT NULL,
  [tc_edit_emp] int NULL,
  [tc_edit_date] datetime NULL,
  [tc_edit_code] nvarchar(20) NULL,
  [tc_prev_time] datetime NULL,
  [tc_edit_time] datetime NULL,
  [tc_edit_name] nvarchar(100) NULL,
  [tc_edit_change_date] datetime NULL,
  [tc_edit_change_time] datetime NULL,
  [changed_by_emp_key] int NULL,
  CONSTRAINT [PK_timecard_edits_archive] PRIMARY KEY ([tc_edit_idx])
)
GO
-- clock types shown by vClocks (clock.clock_type = clock_types.clock_type_id)
CREATE TABLE [clock_types] (
  [clock_type_id] int NOT NULL,
  [clock_type_description] nvarchar(100) NULL,
  CONSTRAINT [PK_clock_types] PRIMARY KEY ([clock_type_id])
)
GO

-- fingerprint changes of a badge for a clock (ClockHelper.InsertBioclockUpdate, Employees.ClockBadges.cs)
CREATE TABLE [bioclock_update] (
  [badge_no] int NOT NULL,
  [clock_id] int NOT NULL,
  [update_time] datetime NULL
)
GO

-- Views

-- clocks with their type (Employees.*.cs: WtViewClocks, "vClocks")
CREATE VIEW [vClocks] AS
SELECT clock.clock_id, clock.clock_active_ind, clock.clock_description, clock.clock_fp_algorithm,
       clock.clock_ip_address, clock.clock_type, clock_types.clock_type_description,
       clock.clock_type AS clock_type_id
FROM clock LEFT OUTER JOIN clock_types ON clock.clock_type = clock_types.clock_type_id
GO

-- subprojects with their project (WtvSubprojects; the punch's job code is a subproject's job_number)
CREATE VIEW [vSubprojects] AS
SELECT subprojects.job_number, subprojects.project_id, subprojects.subproject_id,
       subprojects.subproject_name, subprojects.subproject_status_id
FROM subprojects
GO

-- active subprojects (status 1) of active projects (status 1), with the project name (PelriNex.EmployeeInfo.cs)
CREATE VIEW [vAllActiveSubprojects] AS
SELECT subprojects.job_number, subprojects.project_id, subprojects.subproject_id,
       subprojects.subproject_name, projects.project_name
FROM subprojects INNER JOIN projects ON subprojects.project_id = projects.project_id
WHERE subprojects.subproject_status_id = 1 AND projects.project_status_id = 1
GO

-- shift-in punches (tc_type 1) with the day's scheduled start and the group's grace minutes (PelriNex.Notifications.cs tardy alert)
CREATE VIEW [vTardy] AS
SELECT attendance_punches.tc_emp AS emp_key, attendance_punches.tc_date, attendance_punches.tc_time AS InTime,
       timecards.tc_sched_in AS ScheduleTime, groups.grp_in_grace
FROM attendance_punches
  INNER JOIN employee ON employee.emp_key = attendance_punches.tc_emp
  INNER JOIN groups ON groups.grp_id = employee.group_id
  INNER JOIN timecards ON timecards.tc_emp = attendance_punches.tc_emp
                      AND timecards.tc_date = CONVERT(char(8), attendance_punches.tc_date, 112)
WHERE attendance_punches.tc_type = 1
GO

-- Stored procedures

-- Hours already booked on job punches for one employee on one day (PunchDataRules.call_SpGetEmpDayHours:
-- parameters WtPunchData.KeyNames.SCHEMA_EMPKEY and SCHEMA_DAY, result read as decimal at (0,0)).
CREATE PROCEDURE [SpGetEmpDayHours]
  @emp_key int,
  @day datetime
AS
SELECT ISNULL(SUM(total_hours), 0) AS day_hours
FROM job_punches
WHERE emp_key = @emp_key AND punch_date = @day
GO

-- Totals of the job punches booked to one task (subproject) and to its project (PelriNex.AbsencesAndTotals.cs CalculateTotals,
-- queued after each job_punches insert/update).
CREATE PROCEDURE [SpCalcTotals]
  @pTaskID int
AS
UPDATE subprojects
SET total_hours = (SELECT ISNULL(SUM(job_punches.total_hours), 0) FROM job_punches WHERE job_punches.subproject_id = @pTaskID)
WHERE subproject_id = @pTaskID;
UPDATE projects
SET total_hours = (SELECT ISNULL(SUM(subprojects.total_hours), 0) FROM subprojects WHERE subprojects.project_id = projects.project_id)
WHERE project_id IN (SELECT subprojects.project_id FROM subprojects WHERE subprojects.subproject_id = @pTaskID)
GO

-- Seed rows of a fresh install

-- the single settings row; both programs require sys_db_version to start with "7.0"
INSERT INTO globals (sys_id, sys_db_version, sys_pp_day_one, sys_pp_day_two) VALUES (1, '7.0', 1, 16)
GO
INSERT INTO web_globals (next_sessionlog_cleanup) VALUES ('1900-01-01')
GO

-- punch types (attendance_punches.tc_type), as WaspTimeRules.PunchType numbers them
INSERT INTO Punch_Type (type_id, type_name) VALUES (1, 'Shift In')
INSERT INTO Punch_Type (type_id, type_name) VALUES (2, 'Shift Out')
INSERT INTO Punch_Type (type_id, type_name) VALUES (3, 'Meal 1 Out')
INSERT INTO Punch_Type (type_id, type_name) VALUES (4, 'Meal 1 In')
INSERT INTO Punch_Type (type_id, type_name) VALUES (5, 'Break 1 Out')
INSERT INTO Punch_Type (type_id, type_name) VALUES (6, 'Break 1 In')
INSERT INTO Punch_Type (type_id, type_name) VALUES (7, 'Meal 2 Out')
INSERT INTO Punch_Type (type_id, type_name) VALUES (8, 'Meal 2 In')
INSERT INTO Punch_Type (type_id, type_name) VALUES (9, 'Break 2 Out')
INSERT INTO Punch_Type (type_id, type_name) VALUES (10, 'Break 2 In')
GO

-- break and meal templates a group schedule is built from (group_template.template_type; WaspTimeRules.TemplateType:
-- 3 Meal1, 5 Break1, 7 Meal2, 9 Break2)
INSERT INTO Templates (template_type) VALUES (3)
INSERT INTO Templates (template_type) VALUES (5)
INSERT INTO Templates (template_type) VALUES (7)
INSERT INTO Templates (template_type) VALUES (9)
GO

-- adjustment types written by WaspTimeRules (Adjustments.adjustment_type); adjust_shift 1 = shift in/out, 0 = break/meal/total
INSERT INTO Adjust_Type (adjust_id, adjust_name, adjust_shift) VALUES (1, 'Early in moved to schedule', 1)
INSERT INTO Adjust_Type (adjust_id, adjust_name, adjust_shift) VALUES (2, 'In grace', 1)
INSERT INTO Adjust_Type (adjust_id, adjust_name, adjust_shift) VALUES (3, 'In rounding', 1)
INSERT INTO Adjust_Type (adjust_id, adjust_name, adjust_shift) VALUES (4, 'Late out moved to schedule', 1)
INSERT INTO Adjust_Type (adjust_id, adjust_name, adjust_shift) VALUES (5, 'Out rounding', 1)
INSERT INTO Adjust_Type (adjust_id, adjust_name, adjust_shift) VALUES (6, 'Break', 0)
INSERT INTO Adjust_Type (adjust_id, adjust_name, adjust_shift) VALUES (7, 'Break over period', 0)
INSERT INTO Adjust_Type (adjust_id, adjust_name, adjust_shift) VALUES (8, 'Break swipe', 0)
INSERT INTO Adjust_Type (adjust_id, adjust_name, adjust_shift) VALUES (9, 'Break under period', 0)
INSERT INTO Adjust_Type (adjust_id, adjust_name, adjust_shift) VALUES (10, 'Break auto deduct', 0)
INSERT INTO Adjust_Type (adjust_id, adjust_name, adjust_shift) VALUES (11, 'Meal', 0)
INSERT INTO Adjust_Type (adjust_id, adjust_name, adjust_shift) VALUES (12, 'Meal over period', 0)
INSERT INTO Adjust_Type (adjust_id, adjust_name, adjust_shift) VALUES (13, 'Meal swipe', 0)
INSERT INTO Adjust_Type (adjust_id, adjust_name, adjust_shift) VALUES (14, 'Meal under period', 0)
INSERT INTO Adjust_Type (adjust_id, adjust_name, adjust_shift) VALUES (15, 'Meal auto deduct', 0)
INSERT INTO Adjust_Type (adjust_id, adjust_name, adjust_shift) VALUES (17, 'Meal rounding', 0)
INSERT INTO Adjust_Type (adjust_id, adjust_name, adjust_shift) VALUES (18, 'Break rounding', 0)
INSERT INTO Adjust_Type (adjust_id, adjust_name, adjust_shift) VALUES (19, 'Raw time adjustment', 0)
INSERT INTO Adjust_Type (adjust_id, adjust_name, adjust_shift) VALUES (20, 'Out grace', 1)
INSERT INTO Adjust_Type (adjust_id, adjust_name, adjust_shift) VALUES (21, 'In pre-buffer', 1)
INSERT INTO Adjust_Type (adjust_id, adjust_name, adjust_shift) VALUES (22, 'Out post-buffer', 1)
INSERT INTO Adjust_Type (adjust_id, adjust_name, adjust_shift) VALUES (23, 'In after grace', 1)
INSERT INTO Adjust_Type (adjust_id, adjust_name, adjust_shift) VALUES (24, 'Out before grace', 1)
GO

-- employee security levels (employee.emp_securitylevel; labels as in ListEmployees.cs)
INSERT INTO security_level (security_level_id, security_level_desc) VALUES (1, 'Admin')
INSERT INTO security_level (security_level_id, security_level_desc) VALUES (2, 'Manager')
INSERT INTO security_level (security_level_id, security_level_desc) VALUES (3, 'Employee')
GO

-- clock types (ClockUtils: 1 badge clock, 2 and 3 the fingerprint clocks of ClockUtils.FPCLOCKS)
INSERT INTO clock_types (clock_type_id, clock_type_description) VALUES (1, 'Badge Clock')
INSERT INTO clock_types (clock_type_id, clock_type_description) VALUES (2, 'B1000 Fingerprint Clock')
INSERT INTO clock_types (clock_type_id, clock_type_description) VALUES (3, 'Fingerprint Clock')
GO

-- punch errors (punch_data.error_code = DiscrepancyRule.DiscrepanciesErrors); UnprocessedPunches.cs matches the
-- text of 1 exactly
INSERT INTO punch_data_errors (punch_err_id, punch_err_desc) VALUES (1, 'Employee badge is not in use')
INSERT INTO punch_data_errors (punch_err_id, punch_err_desc) VALUES (2, 'Employee badge is inactive')
INSERT INTO punch_data_errors (punch_err_id, punch_err_desc) VALUES (3, 'Job does not exist')
INSERT INTO punch_data_errors (punch_err_id, punch_err_desc) VALUES (4, 'Job is inactive')
INSERT INTO punch_data_errors (punch_err_id, punch_err_desc) VALUES (5, 'Job belongs to a closed or archived project')
INSERT INTO punch_data_errors (punch_err_id, punch_err_desc) VALUES (6, 'Punch received within the punch interval')
INSERT INTO punch_data_errors (punch_err_id, punch_err_desc) VALUES (7, 'Punch pair adds up to more than 24 hours')
GO
