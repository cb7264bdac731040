/*
 * Exposes the program's texts. GetString passes a key to one ResourceManager over the embedded
 * WtLanguageStrings resources, and each named property is a one-line wrapper that calls GetString
 * with its own name as the key. Nothing is cached here beyond what the ResourceManager keeps, so
 * each read looks the text up again in the thread's current UI culture. A key the table lacks
 * reads as null rather than throwing. WaspLanguageStringBuilder reaches the same table by building
 * keys of the form SECTION_CONTROLNAME.
 */
using System.Resources;

namespace Pelmevia.Resources
{
	/// <summary>
	/// The program's string table. Each text is a string resource of the same name in
	/// WtLanguageStrings.resx (embedded as Pelmevia.Resources.WtLanguageStrings.resources).
	/// </summary>
	public static class WtLanguageStrings
	{
		/// <summary>
		/// Built once, when the class is first used. The base name must match the embedded
		/// resource's full name minus .resources; otherwise the first lookup throws
		/// MissingManifestResourceException instead of returning null.
		/// </summary>
		private static readonly ResourceManager m_ResourceManager =
			new ResourceManager("Pelmevia.Resources.WtLanguageStrings", typeof(WtLanguageStrings).Assembly);

		/// <summary>
		/// The string resource named key (e.g. "WTERROR2011"), or null when the table has none.
		/// </summary>
		public static string GetString(string key)
		{
			// Lookups are case-sensitive, so adj_window_title finds nothing while ADJ_WINDOW_TITLE
			// does. A null key throws ArgumentNullException, and a culture without its own entry
			// falls back to the neutral resources.
			return m_ResourceManager.GetString(key);
		}

		/// <summary>
		/// Every property below follows this shape: the key is the property's own name written as a
		/// literal. Renaming the property leaves the key unchanged, and the literal must match the
		/// resx entry exactly.
		/// </summary>
		public static string ADJ_WINDOW_TITLE
		{
			get { return GetString("ADJ_WINDOW_TITLE"); }
		}

		/// <summary>
		/// Read each time it is used, so a caller that switches the UI culture at run time gets the
		/// new language on the next read.
		/// </summary>
		public static string ALREADY_HAS_LATEST
		{
			get { return GetString("ALREADY_HAS_LATEST"); }
		}

		public static string APP_ALREADY_RUNNING
		{
			get { return GetString("APP_ALREADY_RUNNING"); }
		}

		/// <summary>
		/// WaspLanguageStringBuilder asks for this key when the section is ATTACH and a control's
		/// name upper-cases to BTN_ADD, for example btn_Add.
		/// </summary>
		public static string ATTACH_BTN_ADD
		{
			get { return GetString("ATTACH_BTN_ADD"); }
		}

		public static string ATTACH_BTN_REMOVE
		{
			get { return GetString("ATTACH_BTN_REMOVE"); }
		}

		public static string ATTACH_BTN_SAVETOFILE
		{
			get { return GetString("ATTACH_BTN_SAVETOFILE"); }
		}

		public static string ATTACH_BTN_SETDEFAULT
		{
			get { return GetString("ATTACH_BTN_SETDEFAULT"); }
		}

		public static string ATTACH_BTN_VIEW
		{
			get { return GetString("ATTACH_BTN_VIEW"); }
		}

		/// <summary>
		/// Returns null, not an empty string, when the resource is missing. A caller concatenating
		/// it gets just the other parts, while string.Format with it as the format throws.
		/// </summary>
		public static string ATTACH_DEFAULT
		{
			get { return GetString("ATTACH_DEFAULT"); }
		}

		/// <summary>
		/// Whether this message carries format placeholders is decided by the resx text, not by
		/// this code.
		/// </summary>
		public static string ATTACH_ERROR_FAIL_TO_RETRIEVE
		{
			get { return GetString("ATTACH_ERROR_FAIL_TO_RETRIEVE"); }
		}

		public static string ATTACH_MENU_ADD_IMAGE
		{
			get { return GetString("ATTACH_MENU_ADD_IMAGE"); }
		}

		public static string ATTACH_MENU_DELETE_IMAGE
		{
			get { return GetString("ATTACH_MENU_DELETE_IMAGE"); }
		}

		public static string ATTACH_MENU_NONE
		{
			get { return GetString("ATTACH_MENU_NONE"); }
		}

		public static string ATTACH_MENU_SELECT_IMAGE
		{
			get { return GetString("ATTACH_MENU_SELECT_IMAGE"); }
		}

		public static string ATTACH_MENU_SETDEFAULT
		{
			get { return GetString("ATTACH_MENU_SETDEFAULT"); }
		}

		/// <summary>
		/// Key and property name are identical here, as everywhere in this class, so a text search
		/// for the key finds both the resx entry and this wrapper.
		/// </summary>
		public static string ATTACH_TITLE
		{
			get { return GetString("ATTACH_TITLE"); }
		}

		/// <summary>
		/// ATTACH_TYPE_FORM and ATTACH_TYPE_FORM_LABEL are distinct keys, and one being missing
		/// does not affect the other.
		/// </summary>
		public static string ATTACH_TYPE_FORM
		{
			get { return GetString("ATTACH_TYPE_FORM"); }
		}

		public static string ATTACH_TYPE_FORM_LABEL
		{
			get { return GetString("ATTACH_TYPE_FORM_LABEL"); }
		}

		public static string ATTACH_TYPE_ITEM
		{
			get { return GetString("ATTACH_TYPE_ITEM"); }
		}

		/// <summary>
		/// Each BACKUP_FILE_* property is its own resource entry, and this class does not combine
		/// them.
		/// </summary>
		public static string BACKUP_FILE_NAME
		{
			get { return GetString("BACKUP_FILE_NAME"); }
		}

		public static string BACKUP_FILE_PATH
		{
			get { return GetString("BACKUP_FILE_PATH"); }
		}

		public static string BACKUP_FILE_TITLE
		{
			get { return GetString("BACKUP_FILE_TITLE"); }
		}

		public static string BACKUP_FILE_TYPE
		{
			get { return GetString("BACKUP_FILE_TYPE"); }
		}

		/// <summary>
		/// A separate key from BACKUP_FILE_TYPE, with which it only shares a prefix; GetString
		/// matches whole keys, never prefixes.
		/// </summary>
		public static string BACKUP_FILE_TYPE_VALUE
		{
			get { return GetString("BACKUP_FILE_TYPE_VALUE"); }
		}

		public static string BACKUP_OPEN
		{
			get { return GetString("BACKUP_OPEN"); }
		}

		public static string BACKUP_SCHEDULED_FAILED
		{
			get { return GetString("BACKUP_SCHEDULED_FAILED"); }
		}

		public static string BACKUP_SCHEDULED_OK
		{
			get { return GetString("BACKUP_SCHEDULED_OK"); }
		}

		public static string BACKUP_TITLE
		{
			get { return GetString("BACKUP_TITLE"); }
		}

		/// <summary>
		/// Returned exactly as stored in the resources, with no splitting or checking here.
		/// </summary>
		public static string BROWSE_REPORTS_FILTER
		{
			get { return GetString("BROWSE_REPORTS_FILTER"); }
		}

		/// <summary>
		/// Has no underscore after BTN, so it and the BTN_ keys below are unrelated entries; a
		/// lookup of BTN_HELP would not find it.
		/// </summary>
		public static string BTNHELP
		{
			get { return GetString("BTNHELP"); }
		}

		public static string BTN_ACTIVATELATER
		{
			get { return GetString("BTN_ACTIVATELATER"); }
		}

		public static string BTN_ACTIVATENOW
		{
			get { return GetString("BTN_ACTIVATENOW"); }
		}

		public static string BTN_BROWSE
		{
			get { return GetString("BTN_BROWSE"); }
		}

		/// <summary>
		/// The builder would request this key for section BTN and a control named cancel or Cancel.
		/// It upper-cases only the control name, so the section must already be BTN in upper case.
		/// </summary>
		public static string BTN_CANCEL
		{
			get { return GetString("BTN_CANCEL"); }
		}

		public static string BTN_FINISH
		{
			get { return GetString("BTN_FINISH"); }
		}

		public static string BTN_SAVE
		{
			get { return GetString("BTN_SAVE"); }
		}

		/// <summary>
		/// Fetched through the same ResourceManager as every other text, so if the resources
		/// themselves cannot be loaded, this read throws instead of returning the message.
		/// </summary>
		public static string CANNOT_CONNECT_TO_XML
		{
			get { return GetString("CANNOT_CONNECT_TO_XML"); }
		}

		/// <summary>
		/// Section CBO plus a control named absenceCode would make the builder look up this same
		/// key.
		/// </summary>
		public static string CBO_ABSENCECODE
		{
			get { return GetString("CBO_ABSENCECODE"); }
		}

		public static string CBO_DEPARTMENT
		{
			get { return GetString("CBO_DEPARTMENT"); }
		}

		public static string CBO_EMPLOYEE
		{
			get { return GetString("CBO_EMPLOYEE"); }
		}

		public static string CBO_MONTH
		{
			get { return GetString("CBO_MONTH"); }
		}

		public static string CBO_PERCENTAGE
		{
			get { return GetString("CBO_PERCENTAGE"); }
		}

		/// <summary>
		/// A plain lookup; any placeholders in the text are filled by the caller, not here.
		/// </summary>
		public static string DB_RECORDS_LOCKED
		{
			get { return GetString("DB_RECORDS_LOCKED"); }
		}

		/// <summary>
		/// The key must match the resx entry letter for letter, so changing its spelling here alone
		/// makes the property read null.
		/// </summary>
		public static string DEFAULTABSENSEWARNING
		{
			get { return GetString("DEFAULTABSENSEWARNING"); }
		}

		public static string DIALOG_BACK
		{
			get { return GetString("DIALOG_BACK"); }
		}

		public static string DIALOG_BACKUP_UPGRADE_FAILED
		{
			get { return GetString("DIALOG_BACKUP_UPGRADE_FAILED"); }
		}

		public static string DIALOG_BACKUP_UPGRADE_FILE_NOT_FOUND
		{
			get { return GetString("DIALOG_BACKUP_UPGRADE_FILE_NOT_FOUND"); }
		}

		public static string DIALOG_CANCEL
		{
			get { return GetString("DIALOG_CANCEL"); }
		}

		public static string DIALOG_DELETE_TITLE
		{
			get { return GetString("DIALOG_DELETE_TITLE"); }
		}

		/// <summary>
		/// This message and its _CAPTION companion below are looked up separately, so either can be
		/// absent on its own and then reads null.
		/// </summary>
		public static string DIALOG_EDIT_FORM_CUSTOMER_ERROR_DUPLICATE_CUSTOMER_NUMBER
		{
			get { return GetString("DIALOG_EDIT_FORM_CUSTOMER_ERROR_DUPLICATE_CUSTOMER_NUMBER"); }
		}

		public static string DIALOG_EDIT_FORM_CUSTOMER_ERROR_DUPLICATE_CUSTOMER_NUMBER_CAPTION
		{
			get { return GetString("DIALOG_EDIT_FORM_CUSTOMER_ERROR_DUPLICATE_CUSTOMER_NUMBER_CAPTION"); }
		}

		public static string DIALOG_EDIT_FORM_CUSTOMER_ERROR_FAIL_TO_RETRIEVE
		{
			get { return GetString("DIALOG_EDIT_FORM_CUSTOMER_ERROR_FAIL_TO_RETRIEVE"); }
		}

		public static string DIALOG_EDIT_FORM_ITEM_ERROR_DUPLICATE_ITEM_NUMBER
		{
			get { return GetString("DIALOG_EDIT_FORM_ITEM_ERROR_DUPLICATE_ITEM_NUMBER"); }
		}

		public static string DIALOG_EDIT_FORM_ITEM_ERROR_DUPLICATE_ITEM_NUMBER_CAPTION
		{
			get { return GetString("DIALOG_EDIT_FORM_ITEM_ERROR_DUPLICATE_ITEM_NUMBER_CAPTION"); }
		}

		/// <summary>
		/// Has a _CAPTION companion, while DIALOG_EDIT_FORM_CUSTOMER_ERROR_FAIL_TO_RETRIEVE above
		/// has none in this class.
		/// </summary>
		public static string DIALOG_EDIT_FORM_ITEM_ERROR_FAIL_TO_RETRIEVE
		{
			get { return GetString("DIALOG_EDIT_FORM_ITEM_ERROR_FAIL_TO_RETRIEVE"); }
		}

		public static string DIALOG_EDIT_FORM_ITEM_ERROR_FAIL_TO_RETRIEVE_CAPTION
		{
			get { return GetString("DIALOG_EDIT_FORM_ITEM_ERROR_FAIL_TO_RETRIEVE_CAPTION"); }
		}

		public static string DIALOG_EDIT_FORM_ITEM_ERROR_INVALID_ITEM_NUMBER
		{
			get { return GetString("DIALOG_EDIT_FORM_ITEM_ERROR_INVALID_ITEM_NUMBER"); }
		}

		public static string DIALOG_EDIT_FORM_ITEM_ERROR_INVALID_ITEM_NUMBER_CAPTION
		{
			get { return GetString("DIALOG_EDIT_FORM_ITEM_ERROR_INVALID_ITEM_NUMBER_CAPTION"); }
		}

		public static string DIALOG_EDIT_FORM_MANUFACTURER_ERROR_FAIL_TO_RETRIEVE
		{
			get { return GetString("DIALOG_EDIT_FORM_MANUFACTURER_ERROR_FAIL_TO_RETRIEVE"); }
		}

		public static string DIALOG_EDIT_FORM_SUPPLIER_ERROR_DUPLICATE_SUPPLIER_NUMBER
		{
			get { return GetString("DIALOG_EDIT_FORM_SUPPLIER_ERROR_DUPLICATE_SUPPLIER_NUMBER"); }
		}

		public static string DIALOG_EDIT_FORM_SUPPLIER_ERROR_DUPLICATE_SUPPLIER_NUMBER_CAPTION
		{
			get { return GetString("DIALOG_EDIT_FORM_SUPPLIER_ERROR_DUPLICATE_SUPPLIER_NUMBER_CAPTION"); }
		}

		public static string DIALOG_EDIT_FORM_SUPPLIER_ERROR_FAIL_TO_RETRIEVE
		{
			get { return GetString("DIALOG_EDIT_FORM_SUPPLIER_ERROR_FAIL_TO_RETRIEVE"); }
		}

		public static string DIALOG_EDIT_FORM_SUPPLIER_ERROR_FAIL_TO_RETRIEVE_CAPTION
		{
			get { return GetString("DIALOG_EDIT_FORM_SUPPLIER_ERROR_FAIL_TO_RETRIEVE_CAPTION"); }
		}

		/// <summary>
		/// One of several caption keys, alongside ERROR_UNEXPECTED_TITLE and WTERROR_CAPTION; each
		/// resolves independently.
		/// </summary>
		public static string DIALOG_ERROR_CAPTION
		{
			get { return GetString("DIALOG_ERROR_CAPTION"); }
		}

		public static string DIALOG_ERROR_TRANSACTION_ERROR_CONTINUE
		{
			get { return GetString("DIALOG_ERROR_TRANSACTION_ERROR_CONTINUE"); }
		}

		public static string DIALOG_HELP
		{
			get { return GetString("DIALOG_HELP"); }
		}

		public static string DIALOG_ITEM_DELETE_ACTIVE_INVENTORY
		{
			get { return GetString("DIALOG_ITEM_DELETE_ACTIVE_INVENTORY"); }
		}

		public static string DIALOG_ITEM_DELETE_ACTIVE_PICK_ORDER
		{
			get { return GetString("DIALOG_ITEM_DELETE_ACTIVE_PICK_ORDER"); }
		}

		public static string DIALOG_ITEM_DELETE_ACTIVE_PO
		{
			get { return GetString("DIALOG_ITEM_DELETE_ACTIVE_PO"); }
		}

		public static string DIALOG_ITEM_DELETE_ACTIVE_TRANX
		{
			get { return GetString("DIALOG_ITEM_DELETE_ACTIVE_TRANX"); }
		}

		public static string DIALOG_ITEM_DELETE_INVENTORY
		{
			get { return GetString("DIALOG_ITEM_DELETE_INVENTORY"); }
		}

		public static string DIALOG_LOCATION_DELETE_WARNING_1
		{
			get { return GetString("DIALOG_LOCATION_DELETE_WARNING_1"); }
		}

		/// <summary>
		/// Some button labels exist under two keys, such as DIALOG_CANCEL and BTN_CANCEL, and their
		/// texts can differ because each comes from its own resource.
		/// </summary>
		public static string DIALOG_NEXT
		{
			get { return GetString("DIALOG_NEXT"); }
		}

		public static string DIALOG_OK
		{
			get { return GetString("DIALOG_OK"); }
		}

		public static string DIALOG_SUPPLIER_DELETE
		{
			get { return GetString("DIALOG_SUPPLIER_DELETE"); }
		}

		public static string DIALOG_SUPPLIER_DELETE_ITEM_FAIL
		{
			get { return GetString("DIALOG_SUPPLIER_DELETE_ITEM_FAIL"); }
		}

		public static string DIALOG_SUPPLIER_DELETE_UOM_FAIL
		{
			get { return GetString("DIALOG_SUPPLIER_DELETE_UOM_FAIL"); }
		}

		public static string EDITEMPLOYEEFORM_TITLE
		{
			get { return GetString("EDITEMPLOYEEFORM_TITLE"); }
		}

		public static string EDIT_GROUPFORM_TITLE
		{
			get { return GetString("EDIT_GROUPFORM_TITLE"); }
		}

		/// <summary>
		/// The same kind of text exists per area, as in the GROUP_ and PAYROLLEXPORT_EMPLOYEE_
		/// variants below; each is its own key and can hold different wording.
		/// </summary>
		public static string EMPLOYEE_ERROR_MSG_HANDLE_SQLTIMEOUT
		{
			get { return GetString("EMPLOYEE_ERROR_MSG_HANDLE_SQLTIMEOUT"); }
		}

		public static string EMPLOYEE_PAYANDGROUP_CHANGED_LABEL
		{
			get { return GetString("EMPLOYEE_PAYANDGROUP_CHANGED_LABEL"); }
		}

		public static string EMPLOYEE_PAYANDGROUP_CHANGED_TITLE
		{
			get { return GetString("EMPLOYEE_PAYANDGROUP_CHANGED_TITLE"); }
		}

		public static string EMPLOYEE_PAYRATE_CHANGED_LABEL
		{
			get { return GetString("EMPLOYEE_PAYRATE_CHANGED_LABEL"); }
		}

		public static string EMPLOYEE_PAYRATE_CHANGED_TITLE
		{
			get { return GetString("EMPLOYEE_PAYRATE_CHANGED_TITLE"); }
		}

		/// <summary>
		/// Each call returns the string for the UI culture current at that moment, so a message
		/// built early and shown later keeps the earlier language.
		/// </summary>
		public static string ERROR_ATTACHMENT_ERROR_OPEN_FILE
		{
			get { return GetString("ERROR_ATTACHMENT_ERROR_OPEN_FILE"); }
		}

		public static string ERROR_ATTACHMENT_ERROR_READ_FILE
		{
			get { return GetString("ERROR_ATTACHMENT_ERROR_READ_FILE"); }
		}

		public static string ERROR_CONNECTION_FAIL
		{
			get { return GetString("ERROR_CONNECTION_FAIL"); }
		}

		public static string ERROR_ERROR
		{
			get { return GetString("ERROR_ERROR"); }
		}

		public static string ERROR_MSG_HANDLE_RECORD_UPDATED_SINCE_EDIT_START
		{
			get { return GetString("ERROR_MSG_HANDLE_RECORD_UPDATED_SINCE_EDIT_START"); }
		}

		public static string ERROR_UNEXPECTED_TITLE
		{
			get { return GetString("ERROR_UNEXPECTED_TITLE"); }
		}

		public static string ERROR_WRONG_TYPE_ATTACHMENT
		{
			get { return GetString("ERROR_WRONG_TYPE_ATTACHMENT"); }
		}

		public static string EXCEPTION_ERROR
		{
			get { return GetString("EXCEPTION_ERROR"); }
		}

		/// <summary>
		/// Returned unchanged; any number in the message is part of the resource text, not computed
		/// here.
		/// </summary>
		public static string FORM_EMPLOYEE_BADGELENGTHOVERNINE
		{
			get { return GetString("FORM_EMPLOYEE_BADGELENGTHOVERNINE"); }
		}

		public static string FORM_EMPLOYEE_MSGTITLE_INTEGRITY_CHECK
		{
			get { return GetString("FORM_EMPLOYEE_MSGTITLE_INTEGRITY_CHECK"); }
		}

		public static string FORM_EMPLOYEE_MSG_INVALID_BADGE
		{
			get { return GetString("FORM_EMPLOYEE_MSG_INVALID_BADGE"); }
		}

		public static string FORM_EMPLOYEE_MSG_INVALID_PW
		{
			get { return GetString("FORM_EMPLOYEE_MSG_INVALID_PW"); }
		}

		public static string FORM_EMPLOYEE_PROGRESS_GETFPS
		{
			get { return GetString("FORM_EMPLOYEE_PROGRESS_GETFPS"); }
		}

		public static string FORM_EMPLOYEE_PROGRESS_GETFPS_TITLE
		{
			get { return GetString("FORM_EMPLOYEE_PROGRESS_GETFPS_TITLE"); }
		}

		/// <summary>
		/// The four CBOX_ keys (ADMIN, EMPLOYEE, ENROLLER and SUPERUSER) are separate entries, so a
		/// list built from them gets null for any that is missing.
		/// </summary>
		public static string FORM_EMPLOYEE_TABCLOCK_CBOX_ADMIN
		{
			get { return GetString("FORM_EMPLOYEE_TABCLOCK_CBOX_ADMIN"); }
		}

		public static string FORM_EMPLOYEE_TABCLOCK_CBOX_EMPLOYEE
		{
			get { return GetString("FORM_EMPLOYEE_TABCLOCK_CBOX_EMPLOYEE"); }
		}

		public static string FORM_EMPLOYEE_TABCLOCK_CBOX_ENROLLER
		{
			get { return GetString("FORM_EMPLOYEE_TABCLOCK_CBOX_ENROLLER"); }
		}

		public static string FORM_EMPLOYEE_TABCLOCK_CBOX_SUPERUSER
		{
			get { return GetString("FORM_EMPLOYEE_TABCLOCK_CBOX_SUPERUSER"); }
		}

		public static string FORM_EMPLOYEE_TABCLOCK_CKB_ENROLL
		{
			get { return GetString("FORM_EMPLOYEE_TABCLOCK_CKB_ENROLL"); }
		}

		public static string FORM_EMPLOYEE_TABCLOCK_CKB_UPLOAD
		{
			get { return GetString("FORM_EMPLOYEE_TABCLOCK_CKB_UPLOAD"); }
		}

		public static string FORM_EMPLOYEE_TABCLOCK_GBOX_SCREEN
		{
			get { return GetString("FORM_EMPLOYEE_TABCLOCK_GBOX_SCREEN"); }
		}

		public static string FORM_EMPLOYEE_TABCLOCK_GBOX_SELECT_CLOCKS
		{
			get { return GetString("FORM_EMPLOYEE_TABCLOCK_GBOX_SELECT_CLOCKS"); }
		}

		/// <summary>
		/// Section FORM_EMPLOYEE_TABCLOCK with a control named grid_col_description would make the
		/// builder ask for this key as well.
		/// </summary>
		public static string FORM_EMPLOYEE_TABCLOCK_GRID_COL_DESCRIPTION
		{
			get { return GetString("FORM_EMPLOYEE_TABCLOCK_GRID_COL_DESCRIPTION"); }
		}

		public static string FORM_EMPLOYEE_TABCLOCK_GRID_COL_IP
		{
			get { return GetString("FORM_EMPLOYEE_TABCLOCK_GRID_COL_IP"); }
		}

		public static string FORM_EMPLOYEE_TABCLOCK_LBL_NAME
		{
			get { return GetString("FORM_EMPLOYEE_TABCLOCK_LBL_NAME"); }
		}

		public static string FORM_EMPLOYEE_TABCLOCK_LBL_NO_ZK_CLOCKS_FOUND
		{
			get { return GetString("FORM_EMPLOYEE_TABCLOCK_LBL_NO_ZK_CLOCKS_FOUND"); }
		}

		/// <summary>
		/// This key and FORM_EMPLOYEE_TABCLOCK_LBL_VERIFY_PASSWORD are distinct, so one label can
		/// be translated while the other reads null.
		/// </summary>
		public static string FORM_EMPLOYEE_TABCLOCK_LBL_PASSWORD
		{
			get { return GetString("FORM_EMPLOYEE_TABCLOCK_LBL_PASSWORD"); }
		}

		public static string FORM_EMPLOYEE_TABCLOCK_LBL_SECURITY
		{
			get { return GetString("FORM_EMPLOYEE_TABCLOCK_LBL_SECURITY"); }
		}

		public static string FORM_EMPLOYEE_TABCLOCK_LBL_VERIFY_PASSWORD
		{
			get { return GetString("FORM_EMPLOYEE_TABCLOCK_LBL_VERIFY_PASSWORD"); }
		}

		public static string FORM_EMPLOYEE_TABCLOCK_TITLE
		{
			get { return GetString("FORM_EMPLOYEE_TABCLOCK_TITLE"); }
		}

		/// <summary>
		/// WaspLanguageStringBuilder writes only the Text of controls and tool bar items, so it
		/// does not put this text into a tool tip.
		/// </summary>
		public static string FORM_EMPLOYEE_TABCLOCK_TOOLTIP_DL
		{
			get { return GetString("FORM_EMPLOYEE_TABCLOCK_TOOLTIP_DL"); }
		}

		public static string FORM_EMPLOYEE_TABCLOCK_TOOLTIP_GRIDCHECKS
		{
			get { return GetString("FORM_EMPLOYEE_TABCLOCK_TOOLTIP_GRIDCHECKS"); }
		}

		public static string FORM_EMPLOYEE_TABCLOCK_TOOLTIP_UL
		{
			get { return GetString("FORM_EMPLOYEE_TABCLOCK_TOOLTIP_UL"); }
		}

		/// <summary>
		/// Under the builder, section GROUP and a control named DateTimeRange would request this
		/// key, since only the control name is upper-cased.
		/// </summary>
		public static string GROUP_DATETIMERANGE
		{
			get { return GetString("GROUP_DATETIMERANGE"); }
		}

		public static string GROUP_ERROR_MSG_HANDLE_RECORD_UPDATED_SINCE_EDIT_START
		{
			get { return GetString("GROUP_ERROR_MSG_HANDLE_RECORD_UPDATED_SINCE_EDIT_START"); }
		}

		public static string GROUP_ERROR_MSG_HANDLE_SQLTIMEOUT
		{
			get { return GetString("GROUP_ERROR_MSG_HANDLE_SQLTIMEOUT"); }
		}

		public static string GROUP_TIMESPAN
		{
			get { return GetString("GROUP_TIMESPAN"); }
		}

		public static string GROUP_WEEKSPAN
		{
			get { return GetString("GROUP_WEEKSPAN"); }
		}

		/// <summary>
		/// GRP_ and GROUP_ are different prefixes, and no lookup here maps one to the other.
		/// </summary>
		public static string GRP_CUSTOM
		{
			get { return GetString("GRP_CUSTOM"); }
		}

		/// <summary>
		/// The IMPEXP_ keys from here down include control texts that the builder fills for section
		/// IMPEXP as well as message texts read through these properties.
		/// </summary>
		public static string IMPEXP_ALREADYMAPPED
		{
			get { return GetString("IMPEXP_ALREADYMAPPED"); }
		}

		/// <summary>
		/// A button named btnAutoMap in section IMPEXP gets this text, because BTNAUTOMAP is
		/// btnAutoMap upper-cased.
		/// </summary>
		public static string IMPEXP_BTNAUTOMAP
		{
			get { return GetString("IMPEXP_BTNAUTOMAP"); }
		}

		public static string IMPEXP_CANNOTESTABLISHAQUICKBOOKSCONNECTION
		{
			get { return GetString("IMPEXP_CANNOTESTABLISHAQUICKBOOKSCONNECTION"); }
		}

		/// <summary>
		/// Matches a control named chkFirstRowHeaders in section IMPEXP. If the key were missing,
		/// the builder would keep the control's designer text, stripped of a leading **.
		/// </summary>
		public static string IMPEXP_CHKFIRSTROWHEADERS
		{
			get { return GetString("IMPEXP_CHKFIRSTROWHEADERS"); }
		}

		public static string IMPEXP_EMPLOYEECANNOTBEIMPORT
		{
			get { return GetString("IMPEXP_EMPLOYEECANNOTBEIMPORT"); }
		}

		public static string IMPEXP_ERRORDURINGIMPORT
		{
			get { return GetString("IMPEXP_ERRORDURINGIMPORT"); }
		}

		public static string IMPEXP_ERRORSDURINGIMPORTDETAILS
		{
			get { return GetString("IMPEXP_ERRORSDURINGIMPORTDETAILS"); }
		}

		/// <summary>
		/// The example from the builder's own summary: groupBox1 in section IMPEXP upper-cases to
		/// GROUPBOX1, giving this key.
		/// </summary>
		public static string IMPEXP_GROUPBOX1
		{
			get { return GetString("IMPEXP_GROUPBOX1"); }
		}

		public static string IMPEXP_IMPORTFILEDOESNOTEXIST
		{
			get { return GetString("IMPEXP_IMPORTFILEDOESNOTEXIST"); }
		}

		public static string IMPEXP_IMPORTINGPAYROLLCODESINTOCYVAVIK
		{
			get { return GetString("IMPEXP_IMPORTINGPAYROLLCODESINTOCYVAVIK"); }
		}

		/// <summary>
		/// label11 in section IMPEXP maps here, while label1 would map to IMPEXP_LABEL1, a
		/// different key with no property in this class.
		/// </summary>
		public static string IMPEXP_LABEL11
		{
			get { return GetString("IMPEXP_LABEL11"); }
		}

		public static string IMPEXP_LABEL13
		{
			get { return GetString("IMPEXP_LABEL13"); }
		}

		/// <summary>
		/// LABEL5, LABEL6 and LABEL7 each match one control name only, so a control renamed in the
		/// designer falls back to its designer text until the key is renamed too.
		/// </summary>
		public static string IMPEXP_LABEL5
		{
			get { return GetString("IMPEXP_LABEL5"); }
		}

		public static string IMPEXP_LABEL6
		{
			get { return GetString("IMPEXP_LABEL6"); }
		}

		public static string IMPEXP_LABEL7
		{
			get { return GetString("IMPEXP_LABEL7"); }
		}

		/// <summary>
		/// lblDetails7 upper-cases to LBLDETAILS7. The match ignores the case of the control name
		/// but not that of the section.
		/// </summary>
		public static string IMPEXP_LBLDETAILS7
		{
			get { return GetString("IMPEXP_LBLDETAILS7"); }
		}

		public static string IMPEXP_LBLIMPORTFROMFILEFINISHED
		{
			get { return GetString("IMPEXP_LBLIMPORTFROMFILEFINISHED"); }
		}

		public static string IMPEXP_LBLIMPORTFROMQUICKBOOKSFINISHED
		{
			get { return GetString("IMPEXP_LBLIMPORTFROMQUICKBOOKSFINISHED"); }
		}

		/// <summary>
		/// A separate key from the longer variant below that shares its start; GetString does no
		/// prefix matching.
		/// </summary>
		public static string IMPEXP_LBLPERFORMINGIMPORT
		{
			get { return GetString("IMPEXP_LBLPERFORMINGIMPORT"); }
		}

		public static string IMPEXP_LBLPERFORMINGIMPORTFROMQUICKBOOKS
		{
			get { return GetString("IMPEXP_LBLPERFORMINGIMPORTFROMQUICKBOOKS"); }
		}

		public static string IMPEXP_LBLPLEASEWAIT
		{
			get { return GetString("IMPEXP_LBLPLEASEWAIT"); }
		}

		/// <summary>
		/// Also reached by the builder for a control named lblStepIndicator7 in section IMPEXP.
		/// </summary>
		public static string IMPEXP_LBLSTEPINDICATOR7
		{
			get { return GetString("IMPEXP_LBLSTEPINDICATOR7"); }
		}

		public static string IMPEXP_LBLSUBJECT7
		{
			get { return GetString("IMPEXP_LBLSUBJECT7"); }
		}

		/// <summary>
		/// The builder sets a LinkLabel's Text like any other control's, and only when the fetched
		/// text differs from the current one.
		/// </summary>
		public static string IMPEXP_LINKLABEL1
		{
			get { return GetString("IMPEXP_LINKLABEL1"); }
		}

		public static string IMPEXP_LOADINGPAYROLLCODESFROMQUICKBOOKS
		{
			get { return GetString("IMPEXP_LOADINGPAYROLLCODESFROMQUICKBOOKS"); }
		}

		public static string IMPEXP_LOADINGQUICKBOOKSEMPLOYEES
		{
			get { return GetString("IMPEXP_LOADINGQUICKBOOKSEMPLOYEES"); }
		}

		public static string IMPEXP_NOIMPORTFILESPECIFIED
		{
			get { return GetString("IMPEXP_NOIMPORTFILESPECIFIED"); }
		}

		public static string IMPEXP_NOTHINGSELECTEDTOBEIMPORTEDFROMQUICKBOOKS
		{
			get { return GetString("IMPEXP_NOTHINGSELECTEDTOBEIMPORTEDFROMQUICKBOOKS"); }
		}

		public static string IMPEXP_OPERATIONCOMPLETEDSUCCESSFULLY
		{
			get { return GetString("IMPEXP_OPERATIONCOMPLETEDSUCCESSFULLY"); }
		}

		public static string IMPEXP_QUICKBOOKSERROR
		{
			get { return GetString("IMPEXP_QUICKBOOKSERROR"); }
		}

		public static string IMPEXP_QUICKBOOKS_VISTAERROR
		{
			get { return GetString("IMPEXP_QUICKBOOKS_VISTAERROR"); }
		}

		/// <summary>
		/// Controls named radioButton1 and radioButton2 in section IMPEXP take these two keys.
		/// </summary>
		public static string IMPEXP_RADIOBUTTON1
		{
			get { return GetString("IMPEXP_RADIOBUTTON1"); }
		}

		public static string IMPEXP_RADIOBUTTON2
		{
			get { return GetString("IMPEXP_RADIOBUTTON2"); }
		}

		/// <summary>
		/// A tab page is a control inside its tab control, so the builder's recursion through
		/// Controls reaches it and asks for this key when the page is named wtTabPage7.
		/// </summary>
		public static string IMPEXP_WTTABPAGE7
		{
			get { return GetString("IMPEXP_WTTABPAGE7"); }
		}

		/// <summary>
		/// Each read goes through GetString, so a caller reading this in a loop repeats the
		/// resource lookup each time.
		/// </summary>
		public static string LBL_ACTIVE
		{
			get { return GetString("LBL_ACTIVE"); }
		}

		public static string LBL_CUSTOMINFO
		{
			get { return GetString("LBL_CUSTOMINFO"); }
		}

		public static string LBL_DAYSLEFT
		{
			get { return GetString("LBL_DAYSLEFT"); }
		}

		public static string LBL_GROUP_ACTIVATION
		{
			get { return GetString("LBL_GROUP_ACTIVATION"); }
		}

		public static string LBL_GROUP_SERIAL
		{
			get { return GetString("LBL_GROUP_SERIAL"); }
		}

		public static string LBL_INFODAYSLEFT
		{
			get { return GetString("LBL_INFODAYSLEFT"); }
		}

		public static string LBL_LINKINFO
		{
			get { return GetString("LBL_LINKINFO"); }
		}

		/// <summary>
		/// Whatever address text the resources hold is returned unchanged; this class does not
		/// check or build it.
		/// </summary>
		public static string LBL_LINK_URL
		{
			get { return GetString("LBL_LINK_URL"); }
		}

		public static string LBL_MANAGER_ID
		{
			get { return GetString("LBL_MANAGER_ID"); }
		}

		public static string LBL_REPORT_FILENAME
		{
			get { return GetString("LBL_REPORT_FILENAME"); }
		}

		public static string LBL_REPORT_NAME
		{
			get { return GetString("LBL_REPORT_NAME"); }
		}

		public static string LIC_WINDOW_TITLE
		{
			get { return GetString("LIC_WINDOW_TITLE"); }
		}

		public static string LOCATION_ERROR_FAIL_TO_RETRIEVE
		{
			get { return GetString("LOCATION_ERROR_FAIL_TO_RETRIEVE"); }
		}

		public static string LOCATION_ERROR_FAIL_TO_RETRIEVE_CAPTION
		{
			get { return GetString("LOCATION_ERROR_FAIL_TO_RETRIEVE_CAPTION"); }
		}

		public static string MAKEUP_WINDOW_TITLE
		{
			get { return GetString("MAKEUP_WINDOW_TITLE"); }
		}

		/// <summary>
		/// A general caption key, distinct from DIALOG_ERROR_CAPTION and WTERROR_CAPTION.
		/// </summary>
		public static string MESSAGE_TITLE
		{
			get { return GetString("MESSAGE_TITLE"); }
		}

		public static string MSG_DOYOUWANTTOSAVE
		{
			get { return GetString("MSG_DOYOUWANTTOSAVE"); }
		}

		public static string MSG_ENTER_REPORTFILENAME
		{
			get { return GetString("MSG_ENTER_REPORTFILENAME"); }
		}

		public static string MSG_ENTER_REPORTNAME
		{
			get { return GetString("MSG_ENTER_REPORTNAME"); }
		}

		public static string MSG_ENTER_SAVEFAILED
		{
			get { return GetString("MSG_ENTER_SAVEFAILED"); }
		}

		public static string MSG_ENTER_SAVEOK
		{
			get { return GetString("MSG_ENTER_SAVEOK"); }
		}

		/// <summary>
		/// Only the text; comparing the from and to values is left to the caller.
		/// </summary>
		public static string MSG_FROM_AFTER_TO
		{
			get { return GetString("MSG_FROM_AFTER_TO"); }
		}

		public static string MSG_INVALID_ACTIVATIONKEY
		{
			get { return GetString("MSG_INVALID_ACTIVATIONKEY"); }
		}

		/// <summary>
		/// Like the other MSG_ keys, a missing entry yields null rather than the key name.
		/// </summary>
		public static string MSG_OPERATION_TIMEOUT
		{
			get { return GetString("MSG_OPERATION_TIMEOUT"); }
		}

		public static string MSG_REQUIRED_FILENAME
		{
			get { return GetString("MSG_REQUIRED_FILENAME"); }
		}

		public static string NEWEMPLOYEEFORM_TITLE
		{
			get { return GetString("NEWEMPLOYEEFORM_TITLE"); }
		}

		/// <summary>
		/// NEWER_VERSION_READY and NEWER_VERSION_READY_MANDATORY are separate entries, and reading
		/// one never falls back to the other.
		/// </summary>
		public static string NEWER_VERSION_READY
		{
			get { return GetString("NEWER_VERSION_READY"); }
		}

		public static string NEWER_VERSION_READY_MANDATORY
		{
			get { return GetString("NEWER_VERSION_READY_MANDATORY"); }
		}

		public static string PAYROLLEXPORT_EMPLOYEE_ERROR_MSG_HANDLE_SQLTIMEOUT
		{
			get { return GetString("PAYROLLEXPORT_EMPLOYEE_ERROR_MSG_HANDLE_SQLTIMEOUT"); }
		}

		public static string PAYROLLEXPORT_ERROR_MSG_HANDLE_RECORD_UPDATED_SINCE_EDIT_START
		{
			get { return GetString("PAYROLLEXPORT_ERROR_MSG_HANDLE_RECORD_UPDATED_SINCE_EDIT_START"); }
		}

		/// <summary>
		/// The PAYROLLEXPORT_MSG_ keys are separate entries, each fetched on demand.
		/// </summary>
		public static string PAYROLLEXPORT_MSG_INVALIDDATA
		{
			get { return GetString("PAYROLLEXPORT_MSG_INVALIDDATA"); }
		}

		public static string PAYROLLEXPORT_MSG_NOCOMPANYID
		{
			get { return GetString("PAYROLLEXPORT_MSG_NOCOMPANYID"); }
		}

		public static string PAYROLLEXPORT_MSG_NOFILENAME
		{
			get { return GetString("PAYROLLEXPORT_MSG_NOFILENAME"); }
		}

		/// <summary>
		/// Fetched at the moment of reading, in the UI culture current then.
		/// </summary>
		public static string RESTORE_ARE_YOU_SURE
		{
			get { return GetString("RESTORE_ARE_YOU_SURE"); }
		}

		public static string RESTORE_SUCCESS_MSG
		{
			get { return GetString("RESTORE_SUCCESS_MSG"); }
		}

		public static string RESTORE_TITLE
		{
			get { return GetString("RESTORE_TITLE"); }
		}

		public static string SELECT_REPORTFILE_FORIMPORT
		{
			get { return GetString("SELECT_REPORTFILE_FORIMPORT"); }
		}

		public static string SUCCESS_EMPLOYEE_SAVED
		{
			get { return GetString("SUCCESS_EMPLOYEE_SAVED"); }
		}

		public static string TAB_PICTURE_TITLE
		{
			get { return GetString("TAB_PICTURE_TITLE"); }
		}

		public static string TITLE_FORM_EDITREPORTS
		{
			get { return GetString("TITLE_FORM_EDITREPORTS"); }
		}

		public static string TITLE_FORM_NEWREPORT
		{
			get { return GetString("TITLE_FORM_NEWREPORT"); }
		}

		/// <summary>
		/// UI_BUTTON_HELP below, BTNHELP and DIALOG_HELP are three separate keys, and each resolves
		/// on its own.
		/// </summary>
		public static string UI_BUTTON_DONE
		{
			get { return GetString("UI_BUTTON_DONE"); }
		}

		public static string UI_BUTTON_HELP
		{
			get { return GetString("UI_BUTTON_HELP"); }
		}

		public static string UI_GRID_EXPORT
		{
			get { return GetString("UI_GRID_EXPORT"); }
		}

		public static string UI_GRID_PRINT
		{
			get { return GetString("UI_GRID_PRINT"); }
		}

		public static string UNABLE_TO_PROCESSCHKIN_MUST_DO_CHKOUT_FIRST
		{
			get { return GetString("UNABLE_TO_PROCESSCHKIN_MUST_DO_CHKOUT_FIRST"); }
		}

		public static string UNABLE_TO_PROCESSCHKOUT_NOT_ENOUGH_QTY
		{
			get { return GetString("UNABLE_TO_PROCESSCHKOUT_NOT_ENOUGH_QTY"); }
		}

		public static string WAIT_EARLYTERM_COMP_NODB
		{
			get { return GetString("WAIT_EARLYTERM_COMP_NODB"); }
		}

		/// <summary>
		/// The example key named in GetString's own summary. The number is part of the key's text
		/// and is not parsed or computed here.
		/// </summary>
		public static string WTERROR2011
		{
			get { return GetString("WTERROR2011"); }
		}

		/// <summary>
		/// A key built from a number, such as "WTERROR" + 3005, gives "WTERROR3005" and reaches
		/// this entry through GetString just the same, but only if the digits match exactly.
		/// </summary>
		public static string WTERROR3005
		{
			get { return GetString("WTERROR3005"); }
		}

		/// <summary>
		/// Has an underscore where the numbered WTERROR keys have digits, so it never collides with
		/// them.
		/// </summary>
		public static string WTERROR_CAPTION
		{
			get { return GetString("WTERROR_CAPTION"); }
		}
	}
}
