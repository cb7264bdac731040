/*
 * Declares a Windows Forms dialog built from standard controls and Janus tab, timeline and grid
 * controls. Its private fields fall into two groups: the controls themselves and the dialog's
 * working state. The state includes data-access objects, per-area dirty flags, selected-row ids
 * and a payroll export manager. Construction runs the field initializers, then
 * InitializeComponent, then getDefaultAbsenseCode, in that order. Disposal releases the component
 * container only when called with disposing true, and always passes the call on to the base Form.
 */
using System.Windows.Forms;
using Pelmevia.DataAccess;
using Janus.Data;
using Janus.Windows.GridEX;

namespace Pelmevia.NorlaNor
{
    public partial class SystemSetup : Form
    {
        /// <summary>
        /// The control fields run from here through wtDefaultAbsenseHours. None has an initializer,
        /// so each is null until code inside SystemSetup assigns it, since the fields are private.
        /// Each one is a Form reference to a widget rather than an owner of its own state.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSavePayroll;
        private System.Windows.Forms.Button btnPrevious;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.GroupBox gbDept;
        private System.Windows.Forms.Label lblDeptNumber;
        private System.Windows.Forms.TextBox tbDeptName;
        private System.Windows.Forms.Button btnDelete_Dept;
        private System.Windows.Forms.Label lblDeptName;
        private System.Windows.Forms.Button btnNew_Dept;
        /// <summary>
        /// Four grid fields are declared in this class: gridDept, gridAbsences, gridCodes and
        /// gridHoliday. All share the WtListGrid type, so any change to that type's API affects all
        /// four.
        /// </summary>
        private WtListGrid.WtListGrid gridDept;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dtStart;
        private System.Windows.Forms.Label lblPayPeriod;
        private System.Windows.Forms.ComboBox cbPayPeriod;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbPhone;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbZip;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbState;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbCity;
        private System.Windows.Forms.Label lblCity;
        private System.Windows.Forms.TextBox tbAddress2;
        private System.Windows.Forms.TextBox tbAddress1;
        private System.Windows.Forms.Label lblAddress;
        private System.Windows.Forms.TextBox tbCompanyName;
        private System.Windows.Forms.Label lblCompanyName;
        private System.Windows.Forms.Label lblFirstDay;
        private System.Windows.Forms.ComboBox cbFirstDay;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblStart2;
        private System.Windows.Forms.ComboBox cbStart2;
        private System.Windows.Forms.Label lblStart1;
        private System.Windows.Forms.ComboBox cbStart1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        /// <summary>
        /// A Janus TimeLine control. It is declared next to four PictureBox fields (pbPeriod1 to
        /// pbPeriod4) and four matching labels (lblPeriod1 to lblPeriod4), which form parallel sets
        /// of four.
        /// </summary>
        private Janus.Windows.TimeLine.TimeLine timeLine;
        private System.Windows.Forms.PictureBox pbPeriod1;
        private System.Windows.Forms.PictureBox pbPeriod2;
        private System.Windows.Forms.PictureBox pbPeriod3;
        private System.Windows.Forms.PictureBox pbPeriod4;
        private System.Windows.Forms.Label lblPeriod1;
        private System.Windows.Forms.Label lblLoginRequiredInfo;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.CheckBox cbLoginRequired;
        private System.Windows.Forms.Label lblIgnoreInfo;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button btnSaveInfo;
        private System.Windows.Forms.Button btnSaveOptions;
        private System.Windows.Forms.Button btnSaveAbsences;
        private System.Windows.Forms.Button btnSaveCodes;
        private System.Windows.Forms.Button btnSaveDept;
        private System.Windows.Forms.Label lblMonth;
        private System.Windows.Forms.Label lblDept;
        private System.Windows.Forms.TextBox tbDeptCode;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Button btnPrintDept;
        private System.Windows.Forms.Button btnExportDept;
        private System.Windows.Forms.Label lblDeptNameHelp;
        private System.Windows.Forms.Label lblDeptCode;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label11;
        /// <summary>
        /// The Janus UITab container. The seven UITabPage fields that follow are the only tab pages
        /// declared here. Seven Save buttons are also declared, with names that match those pages
        /// one to one.
        /// </summary>
        private Janus.Windows.UI.Tab.UITab tabControl;
        private Janus.Windows.UI.Tab.UITabPage uiTabCompany;
        private Janus.Windows.UI.Tab.UITabPage uiTabPayroll;
        private Janus.Windows.UI.Tab.UITabPage uiTabOptions;
        private Janus.Windows.UI.Tab.UITabPage uiTabDept;
        private Janus.Windows.UI.Tab.UITabPage uiTabCodes;
        private Janus.Windows.UI.Tab.UITabPage uiTabAbsences;
        private Janus.Windows.UI.Tab.UITabPage uiTabHolidays;
        private System.Windows.Forms.Label lblExportAbsences;
        private WtListGrid.WtListGrid gridAbsences;
        private System.Windows.Forms.Label lblPrintAbsences;
        private System.Windows.Forms.Button btnNewAbsence;
        private System.Windows.Forms.Label lblDeleteAbsence;
        private System.Windows.Forms.Button btnDeleteAbsence;
        private System.Windows.Forms.Label lblNewAbsence;
        private System.Windows.Forms.GroupBox gbAbsenceDetails;
        private System.Windows.Forms.Label lblAbsenceInfo;
        private System.Windows.Forms.TextBox tbDescAbsence;
        private System.Windows.Forms.Label lblDescAbsence;
        private System.Windows.Forms.Button btnPrintAbsences;
        private System.Windows.Forms.Label lblAbsencesInfo;
        private System.Windows.Forms.Button btnExportAbsences;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label lblPayrollCode;
        private System.Windows.Forms.CheckBox cbOTAbsence;
        private System.Windows.Forms.CheckBox cbPaidAbsence;
        private System.Windows.Forms.ComboBox comboCodeAbsence;
        private System.Windows.Forms.Label lblExportCode;
        private WtListGrid.WtListGrid gridCodes;
        private System.Windows.Forms.Label lblPayrollCodesInfo;
        private System.Windows.Forms.Label lblPrintCode;
        private System.Windows.Forms.Button btnPrintCode;
        private System.Windows.Forms.Button btnExportCode;
        private System.Windows.Forms.Button btnNewCode;
        private System.Windows.Forms.GroupBox gbCodeDetails;
        private System.Windows.Forms.Label lblCodeInfo;
        private System.Windows.Forms.Label lblCode;
        private System.Windows.Forms.Label lblCodeDesc;
        private System.Windows.Forms.TextBox tbCodeDesc;
        private System.Windows.Forms.Label lblPayCodeDesc;
        private System.Windows.Forms.Label lblNewCode;
        private System.Windows.Forms.Label lblDeleteCode;
        private System.Windows.Forms.Button btnDeleteCode;
        private System.Windows.Forms.Label label34;
        private WtListGrid.WtListGrid gridHoliday;
        private System.Windows.Forms.Label lblHolidayInfo;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Button btnPrintHoliday;
        private System.Windows.Forms.Button btnExportHoliday;
        private System.Windows.Forms.Button btnNewHoliday;
        private System.Windows.Forms.GroupBox gbHolidays;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.TextBox tbHolidayName;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Button btnSaveHolidays;
        private System.Windows.Forms.Label lblNewHoliday;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Button btnDeleteHoliday;
        private System.Windows.Forms.TextBox tbCode;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.DateTimePicker dtHolidayDateTime;
        private System.Windows.Forms.CheckBox cbESI;
        private System.Windows.Forms.CheckBox cbMilitary;
        private System.Windows.Forms.Label lblMilitaryInfo;
        private System.Windows.Forms.TextBox tbLoggedInUserKey;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.TextBox tbPort;
        private System.Windows.Forms.TextBox tbServer;
        private System.Windows.Forms.GroupBox gbDebugOptions;
        private System.Windows.Forms.Label label27;
        /// <summary>
        /// NumericUpDown values are decimals held between the control's Minimum and Maximum. Any
        /// code reading numIgnore or numApplyPrevious as an integer has to convert the value.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numIgnore;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.CheckBox cbAssistant;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label lblPayrollExport;
        private System.Windows.Forms.Button btnPayrollFile;
        private System.Windows.Forms.ComboBox cbPayrollExport;
        private System.Windows.Forms.TextBox tbPayrollFile;
        private System.Windows.Forms.Label lblPayrollCoId;
        private System.Windows.Forms.TextBox tbPayrollCoId;
        private System.Windows.Forms.Label lblPayrollFile;
        /// <summary>
        /// A SaveFileDialog only lets the user choose a target path, which may be a file that does
        /// not exist yet. It writes nothing itself, so whatever uses the chosen path must create or
        /// overwrite the file.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog browsePayrollFile;
        private System.Windows.Forms.Label lblPayrollFileInfo;
        private System.Windows.Forms.Label lblPayrollCoIdInfo;
        private System.Windows.Forms.Label lblPayrollTypeInfo;
        private System.Windows.Forms.NumericUpDown numApplyPrevious;
        private System.Windows.Forms.CheckBox cbApplyPrevious;
        private System.Windows.Forms.Label lblPeriod4;
        private System.Windows.Forms.Label lblPeriod3;
        private System.Windows.Forms.Label lblPeriod2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnCancelInfo;
        private System.Windows.Forms.Button btnCancelDept;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button btnCancelCodes;
        private System.Windows.Forms.Button btnCancelAbsences;
        private System.Windows.Forms.Button buttonCancelHolidays;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.Label lblAllowManagersAccessInfo;
        private System.Windows.Forms.CheckBox cbAllowManagersAccess;
        private System.Windows.Forms.Button btnClearUI;
        private System.Windows.Forms.Label lblUpdatesInfo;
        private System.Windows.Forms.CheckBox cbUpdates;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label labelSetupEmail;
        private System.Windows.Forms.Button buttonEmailSettings;
        private System.Windows.Forms.Label labelTotalsAsDecimal;
        private System.Windows.Forms.CheckBox cbTotalsDecimal;
        private System.Windows.Forms.CheckBox cbShowDemo;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button btnPasswordPolicy;
        private System.Windows.Forms.Label lblUsedInAccrual;
        private System.Windows.Forms.CheckBox cbUseInAccrual;
        private System.Windows.Forms.CheckBox cbSetAsDefaultAbsense;
        private System.Windows.Forms.Label lblSetDefault;
        /// <summary>
        /// The single field of type WtTime. It is declared alongside cbSetAsDefaultAbsense and
        /// lblSetDefault.
        /// </summary>
        private WtTime wtDefaultAbsenseHours;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Global settings object of the generated WtGlobals type. It has no initializer, so it is
        /// null until assigned.
        /// </summary>
        private Pelmevia.Generated.WtGlobals m_dbGlobals;
        /// <summary>
        /// Three WtSqlSelect query objects with no initializer, so each starts null. Code that
        /// reads them must run only after they have been assigned.
        /// </summary>
        private Pelmevia.DataAccess.WtSqlSelect m_dbDepts;
        private Pelmevia.DataAccess.WtSqlSelect m_dbAbsences;
        private Pelmevia.DataAccess.WtSqlSelect m_dbHolidays;
        /// <summary>
        /// Eight bool dirty flags in all: the seven declared here and m_bDirtyTimecards below. Like
        /// every bool field, each starts false, so a new form counts as unchanged until code sets a
        /// flag.
        /// </summary>
        private bool m_bDirtyInfo;
        private bool m_bDirtyPayPeriod;
        private bool m_bDirtyOptions;
        private bool m_bDirtyDepartments;
        private bool m_bDirtyCodes;
        private bool m_bDirtyAbsences;
        private bool m_bDirtyHolidays;
        /// <summary>
        /// Bool guard flag, false when the form is created. Its meaning depends entirely on the
        /// code that sets and tests it.
        /// </summary>
        private bool m_bSuspendPick;
        private bool isnewabs;
        /// <summary>
        /// Typed with the class's own nested Tabs type. It starts at that type's default value,
        /// which is zero converted to Tabs.
        /// </summary>
        private SystemSetup.Tabs m_nLastIndex;
        /// <summary>
        /// The four selection fields (department, absence, payroll code, holiday) are ints that
        /// start at 0. A zero here means nothing has been assigned yet, so any real id of 0 would
        /// be indistinguishable from that starting state.
        /// </summary>
        private int m_nSelectedDeptId;
        private int m_nSelectedAbsence;
        private int m_nSelectedPayrollCode;
        private int m_nSelectedHoliday;
        /// <summary>
        /// Plain int that starts at 0, like the other int fields.
        /// </summary>
        private int m_nOldFirstDay;
        private bool m_bDirtyTimecards;
        /// <summary>
        /// Int that starts at 0. The constructor calls getDefaultAbsenseCode after
        /// InitializeComponent, which places any assignment there after the controls have been set
        /// up.
        /// </summary>
        private int currentDefaultAbsense;
        /// <summary>
        /// Field initializers run before the constructor body, so this manager exists before
        /// InitializeComponent is called. Each SystemSetup instance gets its own PayrollExportMgr;
        /// it is not shared between forms.
        /// </summary>
        private PayrollExportMgr m_PayrollExportMgr = new PayrollExportMgr();

        /// <summary>
        /// C# runs all field initializers first, which here creates only m_PayrollExportMgr. The
        /// body then calls InitializeComponent and getDefaultAbsenseCode, in that order. Swapping
        /// the two calls would run getDefaultAbsenseCode while every control field is still null.
        /// </summary>
        public SystemSetup()
        {
            InitializeComponent();
            getDefaultAbsenseCode();
        }

        private void getDefaultAbsenseCode()
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The disposing argument is true when Dispose is called directly and false on the
            // finalizer path, where other managed objects must not be touched. The null test
            // covers a form whose component container was never assigned.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs on every path, whether disposing is true or false and whether components was
            // null. It lets Form release its own resources, including its window handle and child
            // controls.
            base.Dispose(disposing);
        }
    }
}
