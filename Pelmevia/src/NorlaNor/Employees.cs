/*
 * Declares the fields of the Employees window, a Windows Forms form split across partial class
 * files, and releases its component container when the form is disposed. Most fields hold the
 * controls for an employee's identity, pay, personal, notes, security, clock and attachment tabs.
 * The rest track edit state, such as dirty flags, pending notes, rate rows, clock selections and
 * the selected grid row. The other partial files read and write these fields, and this part only
 * frees the container. Two attachment collections and a helper are static, so every instance of
 * the form shares them.
 */
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using Pelmevia.Generated;

namespace Pelmevia.NorlaNor
{
    /// <summary>
    /// Summary description for Employees.
    /// </summary>
    public partial class Employees : System.Windows.Forms.Form
    {
        #region Declarations
        private System.Windows.Forms.TextBox tbEmployeeID;
        private System.Windows.Forms.TextBox tbLastName;
        private System.Windows.Forms.TextBox tbFirstName;
        private System.Windows.Forms.Label lbFirstName;
        private System.Windows.Forms.GroupBox gpSeperator;
        private System.Windows.Forms.TabPage tabManage;
        private System.Windows.Forms.TabPage tabPersonal;
        private System.Windows.Forms.TabPage tabNotes;
        private System.Windows.Forms.TextBox tbMiddle;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TextBox tbBadge;
        private System.Windows.Forms.ComboBox cbDepartment;
        private System.Windows.Forms.ComboBox cbGroup;
        private System.Windows.Forms.ComboBox cbSupervisor;
        private System.Windows.Forms.TextBox tbOfficePhone;
        private System.Windows.Forms.RadioButton rbActive;
        private System.Windows.Forms.RadioButton rbInactive;
        private System.Windows.Forms.RadioButton rbLeave;
        private System.Windows.Forms.TextBox tbSSN;
        private System.Windows.Forms.Label lblSSN;
        private System.Windows.Forms.GroupBox gbDemo;
        private System.Windows.Forms.GroupBox gbContact;
        private System.Windows.Forms.Label lblBirthDate;
        private System.Windows.Forms.RadioButton rbMale;
        private System.Windows.Forms.RadioButton rbFemale;
        private System.Windows.Forms.RadioButton rbRaceWhite;
        private System.Windows.Forms.RadioButton rbRaceBlack;
        private System.Windows.Forms.RadioButton rbRaceHispanic;
        private System.Windows.Forms.RadioButton rbRaceIndian;
        private System.Windows.Forms.RadioButton rbRaceAsian;
        private System.Windows.Forms.RadioButton rbRaceIslander;
        private System.Windows.Forms.RadioButton rbRaceOther;
        private System.Windows.Forms.Label lblAddress;
        private System.Windows.Forms.TextBox tbAddress1;
        private System.Windows.Forms.TextBox tbAddress2;
        private System.Windows.Forms.TextBox tbCity;
        private System.Windows.Forms.TextBox tbState;
        private System.Windows.Forms.TextBox tbZip;
        private System.Windows.Forms.TextBox tbPhone;
        private System.Windows.Forms.TextBox tbEmail;
        private System.Windows.Forms.GroupBox gbNotes;
        private System.Windows.Forms.GroupBox gbEmergency;



        private System.Windows.Forms.ListBox lbNotes;
        private System.Windows.Forms.Button btnAddNote;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.GroupBox gbDates;
        private System.Windows.Forms.GroupBox gbHR;
        private System.Windows.Forms.GroupBox gbStatus;
        private System.Windows.Forms.Label lblMiddle;
        private System.Windows.Forms.Label lblLastName;
        private System.Windows.Forms.Label lblEmployeeID;
        private System.Windows.Forms.Label lblNextReview;
        private System.Windows.Forms.Label lblEndDate;
        private System.Windows.Forms.Label lblStartDate;
        private System.Windows.Forms.Label lblOfficePhone;
        private System.Windows.Forms.Label lblSupervisor;
        private System.Windows.Forms.Label lblGroup;
        private System.Windows.Forms.Label lblDepartment;
        /// <summary>
        /// Holds the components created alongside the controls. Dispose releases it and then sets
        /// it to null, and it checks for null because no container may have been created.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblBadgeNumber;
        private System.Windows.Forms.Label lblEMail;
        private System.Windows.Forms.Label lblPhone;
        private System.Windows.Forms.Label lblZip;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.Label lblCity;
        private System.Windows.Forms.RadioButton rbAlaskan;
        private System.Windows.Forms.TabPage tabPay;
        private System.Windows.Forms.GroupBox gbClass;
        private System.Windows.Forms.TextBox tbRate;
        private System.Windows.Forms.Label lblRate;
        private System.Windows.Forms.RadioButton rbSalaried;
        private System.Windows.Forms.RadioButton rbHourly;
        private System.Windows.Forms.Label lblRateEffective;
        private System.Windows.Forms.GroupBox gbType;
        private System.Windows.Forms.RadioButton rbPartTime;
        private System.Windows.Forms.RadioButton rbFullTime;
        private System.Windows.Forms.Label lblJob;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnNewRate;
        private System.Windows.Forms.TextBox tbRateEffective;
        /// <summary>
        /// Declared as a GroupBox despite its lbl prefix, so it is a container that can hold other
        /// controls, not a text label; lblRace below is the same.
        /// </summary>
        private System.Windows.Forms.GroupBox lblGender;
        private System.Windows.Forms.GroupBox lblRace;
        private System.Windows.Forms.ListView lvRateList;
        private System.Windows.Forms.Button btnRateDelete;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolButtonPrevious;
        /// <summary>
        /// Unlike the plain previous button, this is a split button, so it has a separate drop-down
        /// arrow beside the part that raises its click.
        /// </summary>
        private System.Windows.Forms.ToolStripSplitButton toolNext;
        private bool m_bDirty;                                          // has the employee data changed?
        private bool m_bNewGroup;                                       // has the employee pay group changed?
        private bool m_bPayTypeChanged;                                 // has the employee pay type been changed?
        /// <summary>
        /// A reference field, so it stays null until a WtEmployee is assigned; code that reads it
        /// before then must allow for null.
        /// </summary>
        private WtEmployee m_CurrentEmp;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.ComboBox cbJobTitle;
        /// <summary>
        /// An array, so its length is fixed once it is assigned; it stays null until then.
        /// </summary>
        private Janus.Windows.GridEX.GridEXRow[] m_EmployeeGridRows;    // list of all the employees in the grid
        private System.Windows.Forms.TextBox tbCountry;
        private System.Windows.Forms.Label lblCountry;
        private WtDateTimePicker dtStartDate;
        private WtDateTimePicker dtNextReview;
        private WtDateTimePicker dtEndDate;
        private WtDateTimePicker dtBirthDate;
        private System.Windows.Forms.RichTextBox tbContact;
        private System.Windows.Forms.ColumnHeader colDate;
        private System.Windows.Forms.ColumnHeader colRate;
        private System.Windows.Forms.ColumnHeader colOrder;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// An untyped ArrayList: every element is stored as object and has to be cast back when
        /// read, and no check stops mixed types from being added.
        /// </summary>
        private System.Collections.ArrayList m_Rates;
        private System.Windows.Forms.Label lblRateInfo;
        private System.Windows.Forms.TabPage tabSecurity;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cbAllow;
        private System.Windows.Forms.GroupBox gbLogin;
        private System.Windows.Forms.ComboBox cbSecurity;
        private System.Windows.Forms.TextBox tbVerify;
        private System.Windows.Forms.Label lblVerifyPassword;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblUserSecurity;
        private System.Windows.Forms.TextBox tbUserID;
        private System.Windows.Forms.Label lblUserID;
        private System.Windows.Forms.ComboBox cbTimeZones;
        private System.Windows.Forms.CheckBox cbNeverExport;
        /// <summary>
        /// Also an untyped ArrayList, so the same cast-on-read rule applies to its notes.
        /// </summary>
        private ArrayList m_NewNotes;
        /// <summary>
        /// Public, so calling code can set it before the form is shown. If nobody sets it, it keeps
        /// its initial 0, the first row.
        /// </summary>
        public int m_SelectedEmpIndex = 0; //added to know which employee in the listexgrid is selected once the form opens.
        private System.Windows.Forms.GroupBox gbTimeCard;
        private System.Windows.Forms.CheckBox cbEmployeeApproval;
        private System.Windows.Forms.CheckBox cbOvertimeApproval;
        private System.Windows.Forms.CheckBox cbManagerApproval;
        /// <summary>
        /// Like previouslyOnClocks below, this array is null until assigned, and its length is
        /// fixed once created.
        /// </summary>
        private char[] currentEmployeeClocksDirty;
        private bool[] previouslyOnClocks;
        private System.Windows.Forms.Button btnClearPrints;
        private System.Windows.Forms.Label lblClearPrints;
        /// <summary>
        /// A DataTable for clock selection, null until the form builds or assigns one.
        /// </summary>
        private DataTable m_DT_clockSelection;
        private System.Windows.Forms.TabPage tabClocks;
        private System.Windows.Forms.GroupBox gbxClockSettingsBottom;
        private System.Windows.Forms.GroupBox gbxClockSettingsTop;
        private System.Windows.Forms.Label lblClockVerifyPassword;
        private System.Windows.Forms.Label lblClockSecurity;
        private System.Windows.Forms.Label lblClockPassword;
        private System.Windows.Forms.Label lblClockName;
        private System.Windows.Forms.TextBox txtClockVerifyPassword;
        private System.Windows.Forms.TextBox txtClockPassword;
        private System.Windows.Forms.TextBox txtClockName;
        /// <summary>
        /// Stays null until a query result is assigned, so code must assign it before reading it.
        /// </summary>
        private Pelmevia.DataAccess.WtSqlResults allActiveClocks;
        private WtListGrid.WtListGrid gridEXselectClocks;
        // control what clocks are selected and what the employees previous ones were
        // upon entering the current employee's info.
        private bool m_bDirtyclock = false;
        /// <summary>
        /// A second security combo box kept apart from cbSecurity on the login group, so login and
        /// clock security are set through different controls.
        /// </summary>
        private System.Windows.Forms.ComboBox cboxClockSecurity;
        private System.Windows.Forms.Label lblNoZkClock;
        private System.Windows.Forms.ComboBox cboxEnroll;
        private System.Windows.Forms.CheckBox ckboxEnroll;
        private System.Windows.Forms.CheckBox ckboxUpload;
        private System.Windows.Forms.ToolTip EmpToolTips;
        /// <summary>
        /// Starts false. Being a plain field, it keeps whatever value was last set until code
        /// resets it.
        /// </summary>
        private bool isNextOrPrev = false;
        /// <summary>
        /// Static, so every Employees form shares this collection. It outlives any one form,
        /// because Dispose here does not clear it, and opening a second form can replace what the
        /// first one set.
        /// </summary>
        public static global::NorlaNor.Attachments.WtAttachmentRulesCollection curEmployeesAttachments;
        /// <summary>
        /// Also static and shared across all instances, and Dispose leaves it as it is.
        /// </summary>
        public static global::NorlaNor.Attachments.WtAttachmentRulesCollection curEmpDeleteAttachList;
        private global::NorlaNor.Attachments.PictureTabPage tpPicture;
        private global::NorlaNor.Attachments.AttachmentTabPage tpAttachments;
       
        /// <summary>
        /// Static and null at first, so one helper is shared by every Employees form once it is
        /// assigned.
        /// </summary>
        private static Pelmevia.ClockUtility.backgroundHelper bhelper = null;
        /// <summary>
        /// Starts false for each new form instance, unlike the static fields above.
        /// </summary>
        private bool firstTimeSetForCurEmp = false;
        /// <summary>
        /// A List&lt;int&gt; that is null until created; reading or adding to it before then throws
        /// NullReferenceException.
        /// </summary>
        private List<int> noeditClockList;
        #endregion



        /// <summary>
        /// Overrides Form.Dispose(bool). disposing is true when Dispose() is called explicitly and
        /// false when the call comes from the finalizer, where managed objects may already have
        /// been finalized and must not be touched.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // This if has no braces, so the null check on the next line is its whole body.
            // components is released only on an explicit dispose.
            if (disposing)
                if (components != null)
                {
                    components.Dispose();
                    // Setting components to null means a second Dispose call finds null and skips
                    // releasing the container again.
                    components = null;
                }
            // Runs in both cases, outside the conditions, so the base Form still releases its
            // window handle and child controls even when disposing is false or components was
            // null.
            base.Dispose(disposing);
        }
    }
}
