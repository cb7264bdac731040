/*
 * Shows an employee timecard as a grid of time-entry cells, one column per day across one or more
 * weeks, with a header of day names and dates above it and a panel of daily and weekly totals
 * below it. PopulateData takes a list of weeks, each holding seven day lists of punches, and
 * builds the named child controls or reuses them on later loads. It then reads the totals from
 * database records kept under a temporary negative employee ID. When an edited cell is validated,
 * TimeLeave updates the shared punch list, logs an edit record, re-sorts and redraws that day, and
 * either recalculates the week through a database round trip or raises NeedsRecalc. The group,
 * employee key and display period fields must be set before PopulateData, because cell enabling
 * and every totals row read them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Control that displays and edits the punches and totals of a timecard.
	/// </summary>
	public class WtTimecard : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// tcTimes holds the punch cells named C{day}R{row}, tcTotals holds the daily totals cells
		/// T{cell}R{row} and weekly boxes W{week}R{row}, and tcHeader holds dayTextBox{n} and
		/// dateTextBox{n}. Every handler finds a cell again by building one of these names, so the
		/// naming scheme must stay the same everywhere.
		/// </summary>
		private System.Windows.Forms.Panel tcTimes;
		private System.Windows.Forms.Panel tcTotals;
		private System.Windows.Forms.Panel tcHeader;
		private System.Windows.Forms.HScrollBar hScroll;
		private System.Windows.Forms.VScrollBar vScroll;
		private System.Windows.Forms.Panel tcBack;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.ToolTip toolTipTotals;
		private System.Windows.Forms.ToolTip toolTipWeeklyTotals;

		/// <summary>
		/// Layout uses a pitch of m_nCellWidth - 1 so neighbouring cells overlap by one pixel. A
		/// week takes eight columns, seven days plus one for the weekly totals. With a width of 47
		/// the pitch is 46, so week 1 starts at x = 368.
		/// </summary>
		public int			m_nCellWidth;  //47
		public int			m_nCellHeight;	//20
		/// <summary>
		/// m_nWeekCount is the number of weeks in the most recent load. m_nMaxWeekCount is the
		/// largest count ever built, and it tells InitTimecard which weeks already have controls.
		/// </summary>
		public int			m_nWeekCount;
		private int			m_nMaxWeekCount;
		/// <summary>
		/// m_nMaxRows is the number of punch rows per day column that exist as controls.
		/// m_nCurrentRows is the highest row index already built: it is -1 before the first load
		/// and is used to decide whether a row must be created or can be reused.
		/// </summary>
		public int			m_nMaxRows;
		public int			m_nCurrentRows;
		/// <summary>
		/// Holds the horizontal bar's width while it is shown and 0 while it is hidden.
		/// </summary>
		public int			m_HScrollBarWidth; //0
		private bool		m_bHScrollShown = true; // the designer shows hScroll
		/// <summary>
		/// m_bDirty is set by any text change in a punch cell and cleared at the end of
		/// PopulateData. m_bRecalc is false while cells are being filled, so TimeLeave ignores any
		/// validation raised during loading.
		/// </summary>
		public bool			m_bDirty;
		public bool			m_bRecalc;
		/// <summary>
		/// Backing field for Recalculate. When it is true, an edit recomputes its week at once;
		/// when it is false, the edit only raises NeedsRecalc.
		/// </summary>
		private bool		m_bRecalculate;
		/// <summary>
		/// Holds the very list passed to PopulateData, not a copy of it. TimeLeave changes its day
		/// lists in place, so the caller sees the edits.
		/// </summary>
		public ArrayList	m_alPunches;		//array containing punch structures
		/// <summary>
		/// Captured in TimeEnter and compared in TimeLeave to decide whether the cell changed. It
		/// is also logged as the previous time in the edit record.
		/// </summary>
		public DateTime		m_dtCellLastValue;	//time in a time cell prior to edit
		/// <summary>
		/// Used as the employee key for every scratch row this control reads, writes or deletes.
		/// </summary>
		public int			m_nTempID; //tc_emp in the timecards table.
		public int			m_nEmpKey;
		/// <summary>
		/// Stays true until the first PopulateData finishes. While it is true the init routines
		/// create new controls; after that they look existing controls up by name.
		/// </summary>
		private bool		m_bNew;
		/// <summary>
		/// Supplies the daily and weekly overtime thresholds and colour flags. It must be assigned
		/// before any totals are filled.
		/// </summary>
		public Pelmevia.Generated.WtGroups	m_CurrentGroup;
		private DateTime	m_dtFirstDate;
		/// <summary>
		/// Cells whose day falls outside this inclusive date range are disabled.
		/// </summary>
		public DateTime		m_dtDisplayPeriodStart;
		public DateTime		m_dtDisplayPeriodEnd;
		/// <summary>
		/// One edit-log record is reused for every change: TimeLeave overwrites its fields and
		/// calls Insert once per accepted edit.
		/// </summary>
		private Pelmevia.Generated.WtTimecardEdits	m_TcEdits;
			
		/// <summary>
		/// Set in TimeEnter; NextDay depends on it, so NextDay cannot run before some cell has been
		/// entered.
		/// </summary>
		public WtTimeEdit m_CurrentCell;
		/// <summary>
		/// Records the last value applied by VScrollTimes, which the ValueChanged handler passes as
		/// the old value.
		/// </summary>
		private int		m_nLastVScrollPosition;

		/// <summary>
		/// Read by TimeLeave after each accepted edit. ForceUpdateTCTotals also sets it for a
		/// moment and then restores it.
		/// </summary>
		public bool Recalculate
		{
			get{ return m_bRecalculate;}
			set{ m_bRecalculate = value;}
		}
		#region Events
		/// <summary>
		/// Raised through the protected On* methods near the end of the class, and only when at
		/// least one handler is attached.
		/// </summary>
		public event UpdateTotalsHandler		UpdateTotals;
		public event NeedsRecalcHandler			NeedsRecalc;
		public event NextDayHandler				NextDayUpdate;
		public event HistoryChangeHandler		HistoryChanged;
		public event RecalculateingHandler		Recalculating;
		#endregion 
		#region Constructors

		/// <summary>
		/// Applies the designer layout, sets the default cell size and the three balloon tooltips,
		/// and prepares the edit-log record. It reads the logged-in employee, so that must already
		/// be available when the control is constructed.
		/// </summary>
		public WtTimecard()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			m_bRecalc				= false;
			m_nCellWidth			= 47;
			m_nCellHeight			= 20;
			m_nWeekCount			= 1;
			m_nMaxRows				= 0;
			m_nLastVScrollPosition	= 0;
			
 			toolTip.IsBalloon		= true;
			toolTip.ToolTipTitle	= "Punch Detail";
			toolTip.Active			= true;
			toolTip.AutomaticDelay	= 600;
			toolTip.AutoPopDelay	= 7000;

			toolTipTotals.IsBalloon			= true;
			toolTipTotals.ToolTipTitle		= "Daily Total";
			toolTipTotals.Active			= true;
			toolTipTotals.AutomaticDelay	= 600;
			toolTipTotals.AutoPopDelay		= 14000;

			toolTipWeeklyTotals.IsBalloon			= true;
			toolTipWeeklyTotals.ToolTipTitle		= "Weekly Total";
			toolTipWeeklyTotals.Active				= true;
			toolTipWeeklyTotals.AutomaticDelay		= 600;
			toolTipWeeklyTotals.AutoPopDelay		= 14000;

			// The temporary ID is computed once here. Every scratch record written by
			// TimecardClosing, RecalculateTotals and the totals readers uses this value.
			m_nTempID	= GetTempID();
			m_TcEdits	 = new Pelmevia.Generated.WtTimecardEdits();
			m_TcEdits.AddKeyField("tc_edit_emp");
			m_TcEdits.TcEditEmp			= m_nTempID;
			m_TcEdits.ChangedByEmpKey	= CyvaVik.Members.m_LoggedInEmployee.EmpKey;
 
			// Together with m_bNew, the value -1 marks that no punch rows have been built yet.
			vScroll.Value		= 0;
 			m_nCurrentRows		= -1;
			m_bNew				= true;
		}

		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns the three ToolTips created in InitializeComponent, so disposing it
			// releases them.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tcTimes = new System.Windows.Forms.Panel();
			this.tcTotals = new System.Windows.Forms.Panel();
			this.vScroll = new System.Windows.Forms.VScrollBar();
			this.tcHeader = new System.Windows.Forms.Panel();
			this.hScroll = new System.Windows.Forms.HScrollBar();
			this.tcBack = new System.Windows.Forms.Panel();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.toolTipTotals = new System.Windows.Forms.ToolTip(this.components);
			this.toolTipWeeklyTotals = new System.Windows.Forms.ToolTip(this.components);
			this.tcBack.SuspendLayout();
			this.SuspendLayout();
			// 
			// tcTimes
			// 
			this.tcTimes.Location = new System.Drawing.Point(14, 60);
			this.tcTimes.Name = "tcTimes";
			this.tcTimes.Size = new System.Drawing.Size(502, 193);
			this.tcTimes.TabIndex = 0;
			// 
			// tcTotals
			// 
			this.tcTotals.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tcTotals.Location = new System.Drawing.Point(14, 265);
			this.tcTotals.Name = "tcTotals";
			this.tcTotals.Size = new System.Drawing.Size(522, 208);
			this.tcTotals.TabIndex = 1;
			// 
			// vScroll
			// 
			this.vScroll.Location = new System.Drawing.Point(517, 61);
			this.vScroll.Name = "vScroll";
			this.vScroll.Size = new System.Drawing.Size(17, 195);
			this.vScroll.TabIndex = 2;
			this.vScroll.ValueChanged += new System.EventHandler(this.vScroll_ValueChanged);
			this.vScroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScroll_Scroll);
			// 
			// tcHeader
			// 
			this.tcHeader.Location = new System.Drawing.Point(8, 3);
			this.tcHeader.Name = "tcHeader";
			this.tcHeader.Size = new System.Drawing.Size(484, 55);
			this.tcHeader.TabIndex = 1;
			// 
			// hScroll
			// 
			this.hScroll.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.hScroll.Location = new System.Drawing.Point(0, 476);
			this.hScroll.Name = "hScroll";
			this.hScroll.Size = new System.Drawing.Size(540, 17);
			this.hScroll.TabIndex = 2;
			this.hScroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScroll_Scroll);
			// 
			// tcBack
			// 
			this.tcBack.Controls.Add(this.vScroll);
			this.tcBack.Controls.Add(this.tcHeader);
			this.tcBack.Controls.Add(this.tcTotals);
			this.tcBack.Controls.Add(this.tcTimes);
			this.tcBack.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcBack.Location = new System.Drawing.Point(0, 0);
			this.tcBack.Name = "tcBack";
			this.tcBack.Size = new System.Drawing.Size(540, 476);
			this.tcBack.TabIndex = 3;
			// 
			// WtTimecard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tcBack);
			this.Controls.Add(this.hScroll);
			this.Name = "WtTimecard";
			this.Size = new System.Drawing.Size(540, 493);
			this.Resize += new System.EventHandler(this.WtTimecard_Resize);
			this.tcBack.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion


		#region Temporary Timecard
		/// <summary>
		/// Returns the negative of the logged-in employee key, so key 123 gives -123. When the key
		/// is not positive, it returns the fixed fallback value instead.
		/// </summary>
		public int GetTempID()
		{
			int nID = -9998999;

			if (CyvaVik.Members.m_LoggedInEmployee.EmpKey > 0)
			{
				int nEmpKey = CyvaVik.Members.m_LoggedInEmployee.EmpKey;
				nID = -nEmpKey;
			}
			return nID;
		}

		/// <summary>
		/// Deletes every timecards row stored under the temporary ID. These are the rows that the
		/// totals readers query.
		/// </summary>
		public void TimecardClosing()
		{
			Pelmevia.DataAccess.WtSqlDelete oSqlDelete = new Pelmevia.DataAccess.WtSqlDelete();
			oSqlDelete.SetTableName("timecards");
			oSqlDelete.AddWhereCriteria("tc_emp",	"=", m_nTempID.ToString());
			oSqlDelete.ExecuteSql();
		}
		#endregion

		#region Loading Control

		/// <summary>
		/// Loading order matters here. InitTimecard must run before InitTimecardTotals, because the
		/// totals tooltips read the header boxes it creates. m_bNew is cleared only after both have
		/// run, so a first load creates both sets of controls.
		/// </summary>
		public void PopulateData(ArrayList oTimes, ArrayList oTotals, DateTime dtFirstDate)
		{
			m_bRecalc			= false;
			m_alPunches			= oTimes;
			m_dtFirstDate		= dtFirstDate;
			
            InitTimecard(oTimes, dtFirstDate); 
			InitTimecardTotals(oTotals, dtFirstDate);

			m_bNew = false;

			// The header sits at the top and the punch cells begin two cell heights lower. The
			// panel height is the pitch times the row count, so 10 rows at height 20 give 190.
			tcHeader.Location		= new Point(0,0);
			tcTimes.Location		= new Point(0,m_nCellHeight*2);
			tcTimes.Height			= (m_nCellHeight - 1) * m_nMaxRows;

			vScroll.Location		= new Point(this.Width - vScroll.Width, tcTimes.Location.Y);
			// At first the vertical bar covers ten rows; SetupScroll later resizes it to the rows
			// that fit.
			vScroll.Height			= 10 * (m_nCellHeight - 1);

			m_bDirty				= false;
			m_bRecalc				= true;
		}

		/// <summary>
		///  This function populates the times controls;
		/// </summary>
		/// <param name="oWeeks">an array list of weeks held in an arraylist of punch data</param>
		private void InitTimecard(ArrayList	oWeeks, DateTime dtFirstDay)
		{
			// Builds or refreshes the header boxes and punch cells for every week and day. It
			// grows the row count when needed and never shrinks it, so controls built on earlier
			// loads are always still addressable by name.
			int nW = oWeeks.Count;
			m_nWeekCount = nW;
			
			PositionTimes(0, 0);
			SetupScroll(nW);

			// Total width is weeks × 7 × pitch plus weeks × pitch, which is weeks × 8 × pitch. Two
			// weeks at pitch 46 give 736.
			tcTimes.Width	= m_nWeekCount * 7 * (m_nCellWidth - 1) + m_nWeekCount * (m_nCellWidth - 1);
			// CalculateMaxRows returns the largest punch count of any day. The row count becomes
			// that count plus one empty row, but only when the current count is not already
			// larger, and it is never below 10. A day with 12 punches gives 13 rows.
			int nMaxRows	= CalculateMaxRows(oWeeks);
			if (m_nMaxRows <= nMaxRows)
			{
				m_nMaxRows	= nMaxRows + 1;
			}
			if(m_nMaxRows < 10)
				m_nMaxRows = 10;
			
			// On the first load every row is new, so the highest built row becomes the last index.
			if (m_nCurrentRows == -1) m_nCurrentRows = m_nMaxRows - 1;

			DateTime dtCurDay = dtFirstDay;
				
			for (int nWeek = 0; nWeek < nW; nWeek ++)
			{
				ArrayList alWeek; 
				alWeek = (ArrayList) oWeeks[nWeek];
				for (int i = 0; i < 7; i ++)
				{
					ArrayList alDay;
					alDay = (ArrayList)alWeek[i];

					int nP = alDay.Count;

					// These sizes are the same on every pass; they give two header rows and eight
					// columns per week.
					tcHeader.Height	= (m_nCellHeight - 1) * 2;
					tcHeader.Width	= (m_nCellWidth - 1) * m_nWeekCount * 8;
					// A day with an odd number of punches is marked in error, and all of its
					// filled cells are drawn red.
					bool bOdd		= CyvaVik.Members.IsOdd(nP);
					int nCureDay	= nWeek * 7 + i;

					// When a later load has more weeks than were ever built, m_bNew turns true
					// again at the first new week. It then stays true for the remaining weeks and
					// for InitTimecardTotals.
					if (m_bNew == false && m_nMaxWeekCount < m_nWeekCount && nWeek >= m_nMaxWeekCount)
					{
						m_bNew = true;
					}
					
					if (m_bNew)
					{
						// The header boxes are numbered week × 7 + day. The date box's Tag holds
						// the day itself, which TimeEnter, TimeLeave and NextDay read back to
						// learn a column's work date.
						TextBox txtDayOfWeek		= new TextBox();
						txtDayOfWeek.Name			= "dayTextBox" + nCureDay.ToString();
						txtDayOfWeek.Size			= new System.Drawing.Size(m_nCellWidth, m_nCellHeight);
						txtDayOfWeek.ReadOnly		= true;
						txtDayOfWeek.TabStop		= false;
						// x is pitch × 8 × week plus pitch × day, which skips the eighth slot of
						// each week. Week 1, day 0 at pitch 46 lands at 368.
						txtDayOfWeek.Location		= new Point( (m_nCellWidth - 1) * 8 * nWeek +(m_nCellWidth - 1) * i, 0);
						txtDayOfWeek.Text			= AbberviateDay(dtCurDay.DayOfWeek);
						txtDayOfWeek.TextAlign		= HorizontalAlignment.Center;
						txtDayOfWeek.BorderStyle	= System.Windows.Forms.BorderStyle.None;
						tcHeader.Controls.Add(txtDayOfWeek);

						TextBox txtDate			= new TextBox();
						txtDate.Name			= "dateTextBox" + nCureDay.ToString();
						txtDate.Size			= new System.Drawing.Size(m_nCellWidth, m_nCellHeight);
						txtDate.ReadOnly		= true;
						txtDate.TabStop			= false;
						txtDate.Location		= new Point( (m_nCellWidth - 1) * 8 * nWeek +(m_nCellWidth - 1) * i, m_nCellHeight - 1);
						txtDate.Text			= AbbreviateDate(dtCurDay);
						txtDate.TextAlign		= HorizontalAlignment.Center;
						txtDate.BorderStyle		= System.Windows.Forms.BorderStyle.None;
						txtDate.Tag				= dtCurDay;
						tcHeader.Controls.Add(txtDate);
					}
					else
					{
						string sNameDay                          = "dayTextBox" + nCureDay.ToString();
						(tcHeader.Controls[sNameDay] as TextBox).Text   = AbberviateDay(dtCurDay.DayOfWeek);
						string sNameDate                         = "dateTextBox" + nCureDay.ToString();
						(tcHeader.Controls[sNameDate] as TextBox).Text  = AbbreviateDate(dtCurDay);
						(tcHeader.Controls[sNameDate] as TextBox).Tag   = dtCurDay;
					}
					
					// A cell is created when the whole load is new or the row lies beyond the rows
					// built so far (m_nCurrentRows < nRow). Otherwise the existing cell with the
					// same name is refilled.
					for (int nRow = 0; nRow < m_nMaxRows; nRow ++)
					{

						if (m_bNew || m_nCurrentRows < nRow)
						{
							WtTimeEdit txtTime		= new WtTimeEdit();
							txtTime.Hours			= false;
							txtTime.Military		= CyvaVik.Members.Military;
							// The name combines the running day index and the row: week 1, day 2,
							// row 3 gives "C9R3".
							txtTime.Name			= "C" + nCureDay.ToString() + "R" + nRow.ToString();
							txtTime.MaximumSize		= new System.Drawing.Size(500, 20);
							txtTime.MinimumSize		= new System.Drawing.Size(40, 20);
							float fFontSize			= 7f;
							txtTime.Font			= new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif,fFontSize);
							txtTime.Size			= new System.Drawing.Size(m_nCellWidth, m_nCellHeight);
							// The tab order runs across the seven days of a row before moving to
							// the next row. With 10 rows, week 0, row 1, day 0 gets 0 + 1 + 7 = 8.
							txtTime.TabIndex		= nWeek * m_nMaxRows * 7 + (i + 1 + (nRow * 7));
							CyvaVik.Members.PunchData	oTag;
							oTag					= new CyvaVik.Members.PunchData();
							oTag.dtDate				= dtCurDay.Date;
							
							// Rows beyond the day's punch count get a tag that carries only the
							// column's date and no punch.
							if(nRow < nP)
							{
								DateTime dtDate		= ((CyvaVik.Members.PunchData)alDay[nRow]).dtDate;
								txtTime.SetFromDateTime(dtDate);

								// An odd day wins over the other colouring. Otherwise a punch
								// dated after the column's day, such as one past midnight, is
								// shown in aquamarine.
								if (bOdd) 
								{
									txtTime.BackColor = System.Drawing.Color.Red;	
									txtTime.ForeColor = Color.White;
								}
								else if (dtDate.Date > oTag.dtDate)
								{
									txtTime.BackColor = System.Drawing.Color.Aquamarine;
									txtTime.ForeColor = Color.Black;
								}

								oTag.nPunchID		= ((CyvaVik.Members.PunchData)alDay[nRow]).nPunchID;
								oTag.nPunchType		= ((CyvaVik.Members.PunchData)alDay[nRow]).nPunchType;
								oTag.dtDate			= ((CyvaVik.Members.PunchData)alDay[nRow]).dtDate;
								oTag.dtPunchDate	= ((CyvaVik.Members.PunchData)alDay[nRow]).dtPunchDate;
							}

							txtTime.Enabled		= true;
							// Cells outside the display period are disabled. The next check also
							// disables every cell when the card belongs to the logged-in employee
							// and that employee's security level is not 1.
							if (dtCurDay.Date < m_dtDisplayPeriodStart.Date || dtCurDay.Date > m_dtDisplayPeriodEnd.Date)
							{
								txtTime.Enabled = false;
							}
							if (m_nEmpKey == CyvaVik.Members.m_LoggedInEmployee.EmpKey && CyvaVik.Members.m_LoggedInEmployee.EmpSecuritylevel != 1)
							{
								txtTime.Enabled = false;
							}
							
							oTag.Row			= nRow; 
							oTag.Col			= i + nWeek * 7;
							oTag.bDirty			= false;
							oTag.nWeek			= nWeek;
							oTag.bInError		= bOdd;

							// Row, Col and nWeek in the tag let the handlers map a cell back to
							// its entry in m_alPunches.
							txtTime.Tag			= oTag; 
							// Handlers are attached only when a cell is created, so reused cells
							// are not wired twice.
							txtTime.TextChanged += new EventHandler(TimeTextChanged);
							txtTime.Validating	+= new System.ComponentModel.CancelEventHandler(TimeLeave);
							txtTime.Enter		+= new EventHandler(TimeEnter);
							txtTime.MouseHover	+= new EventHandler(Hover);
							txtTime.KeyDown		+= new KeyEventHandler(TimeKeyDown);
							
							txtTime.Location	= new Point( (m_nCellWidth - 1) * 8 * nWeek +(m_nCellWidth - 1) * i, (m_nCellHeight - 1) * nRow);

							tcTimes.Controls.Add(txtTime);
						
						}
						else
						{
							// A reused cell still holds the previous load's colours, so every
							// branch below sets them again. Here bInError also covers
							// past-midnight punches, so the white reset further down skips them.
							string sName							= "C" + nCureDay.ToString() + "R" + nRow.ToString();
							CyvaVik.Members.PunchData oTag			= new CyvaVik.Members.PunchData();
							oTag.dtDate								= dtCurDay.Date;
							bool bInError							= false;
							
							// Rows without a punch are reset to MinSqlDateTime. Hover and
							// TimeEnter compare against that value to treat the cell as empty.
							if (nRow < nP)
							{
								DateTime dtDate		= ((CyvaVik.Members.PunchData)alDay[nRow]).dtDate;
								((WtTimeEdit)tcTimes.Controls[sName]).SetFromDateTime(dtDate);
								if (bOdd)
								{
									((WtTimeEdit)tcTimes.Controls[sName]).BackColor = System.Drawing.Color.Red;	
									((WtTimeEdit)tcTimes.Controls[sName]).ForeColor = Color.White;
									bInError								= true;
								}
								else if (dtDate.Date > oTag.dtDate)
								{
									((WtTimeEdit)tcTimes.Controls[sName]).BackColor = System.Drawing.Color.Aquamarine;
									((WtTimeEdit)tcTimes.Controls[sName]).ForeColor = Color.Black;
									bInError								= true;
								}
								else
								{
									((WtTimeEdit)tcTimes.Controls[sName]).BackColor = System.Drawing.SystemColors.Window;
									((WtTimeEdit)tcTimes.Controls[sName]).ForeColor = Color.Black;
								}
								oTag.nPunchID		= ((CyvaVik.Members.PunchData)alDay[nRow]).nPunchID;
								oTag.nPunchType		= ((CyvaVik.Members.PunchData)alDay[nRow]).nPunchType;
								oTag.dtDate			= ((CyvaVik.Members.PunchData)alDay[nRow]).dtDate;
							}
							else
							{
								((WtTimeEdit)tcTimes.Controls[sName]).SetFromDateTime(CyvaVik.Members.MinSqlDateTime);	
								((WtTimeEdit)tcTimes.Controls[sName]).BackColor = System.Drawing.SystemColors.Window;
							}

							((TextBox)tcTimes.Controls[sName]).Enabled = true;
							// Disabled days get the Control back colour. Enabled days not flagged
							// above are reset to black on white.
							if (dtCurDay.Date < m_dtDisplayPeriodStart.Date || dtCurDay.Date > m_dtDisplayPeriodEnd.Date)
							{
								((TextBox)tcTimes.Controls[sName]).Enabled = false;
								((TextBox)tcTimes.Controls[sName]).BackColor = System.Drawing.SystemColors.Control;
							}
							else if (!bInError)
							{
								((TextBox)tcTimes.Controls[sName]).BackColor = System.Drawing.Color.White;
								((TextBox)tcTimes.Controls[sName]).ForeColor = System.Drawing.Color.Black;
							}

							if (m_nEmpKey == CyvaVik.Members.m_LoggedInEmployee.EmpKey && CyvaVik.Members.m_LoggedInEmployee.EmpSecuritylevel != 1)
							{
								((TextBox)tcTimes.Controls[sName]).Enabled = false;
							}

							oTag.Row			= nRow; 
							oTag.Col			= i + nWeek * 7;
							oTag.bDirty			= false;
							oTag.nWeek			= nWeek;
							// The stored error flag reflects only the odd punch count, not the
							// past-midnight colouring.
							oTag.bInError		= bOdd;
							
							(tcTimes.Controls[sName] as WtTimeEdit).Tag		= oTag; 
						}
					}
					dtCurDay	= dtCurDay.AddDays(1);
				}
			}
			// Keeps m_nCurrentRows at the last built row index after the row count has grown.
			if (m_nMaxRows > m_nCurrentRows) m_nCurrentRows = m_nMaxRows - 1;
		
			(tcTimes.Controls["C0R1"] as WtTimeEdit).Select();
			(tcTimes.Controls["C0R0"] as WtTimeEdit).Select();
			
			// The panels' own scroll bars are hidden, because this control moves the panels itself
			// with hScroll and vScroll.
			tcTimes.HorizontalScroll.Visible = false;
			tcTimes.VerticalScroll.Visible	 = false;

			// Remembers the widest load so that later loads can tell which weeks already have
			// controls.
			if (m_nMaxWeekCount < m_nWeekCount)
			{
				m_nMaxWeekCount = m_nWeekCount;
			}
		}
		#region Populating Totals

		/// <summary>
		/// Each day gets seven totals rows: total, absence, regular, overtime threshold, overtime,
		/// overtime 2 threshold and overtime 2. Each week also gets a column of weekly boxes in the
		/// same order. Once the controls exist, each week's values are read from the database and
		/// the UpdateTotals event is raised.
		/// </summary>
		private void InitTimecardTotals(ArrayList	oWeeks, DateTime dtFirstDate)
		{
			int nW = oWeeks.Count;

			// The panel is anchored seven row pitches above the bottom of the background panel,
			// and it is as tall as seven rows plus two pixels.
			tcTotals.Location	= new Point(0, tcBack.Height - (7*(m_nCellHeight-(1))));
			tcTotals.Width		= nW * (8 *  m_nCellWidth); 
			tcTotals.Height		= 7 * (m_nCellHeight - 1) + 2;

			for (int week = 0; week < nW; week ++)
			{
				ArrayList alWeek; 
				alWeek = (ArrayList) oWeeks[week];
				for (int day = 0; day < 7; day ++)
				{
					int nC = 7; //number of rows
					ArrayList alDay = (ArrayList) alWeek[day];

					for (int row = 0; row < nC; row ++)
					{
						// The name index skips the weekly slot: cell = week × 8 + day + 1, so week
						// 1, day 0 is T9. The tag's Col instead uses week × 7 + day, which matches
						// the header box numbering that HoverTotals looks up.
						int nCell = day + 1 + week * 8;

						WtTimeEdit txtTotal;
						if (m_bNew)
						{
							txtTotal		= new WtTimeEdit();
							txtTotal.Military		= false;
							txtTotal.Name			= "T" + nCell.ToString() + "R" + row.ToString();
							txtTotal.MaximumSize	= new System.Drawing.Size(500, 20);
							txtTotal.MinimumSize	= new System.Drawing.Size(40, 20);
							txtTotal.Size			= new System.Drawing.Size(m_nCellWidth, m_nCellHeight);
							txtTotal.ReadOnly		= true;
							txtTotal.Hours			= true;
							txtTotal.TabStop		= false;
						}
						else
						{
							string sName = "T" + nCell.ToString() + "R" + row.ToString();
							txtTotal = tcTotals.Controls[sName] as WtTimeEdit;
						}

						RowCol oTag;
						oTag					= new RowCol(); 
						oTag.Row				= row;
						oTag.Col				= day + week * 7;
						txtTotal.Tag		= oTag;
						
						if (m_bNew)
						{
							txtTotal.MouseHover	+= new EventHandler(HoverTotals);
							txtTotal.Location	= new Point( (m_nCellWidth - 1) * 8 * week + (m_nCellWidth - 1) * day, (m_nCellHeight - 1) * row);

							tcTotals.Controls.Add(txtTotal);
						}
						
					}
				}

				//weekly totals
				for (int row = 0; row < 7; row ++)
				{
					TextBox txtTotal;
					if (m_bNew)
					{
						txtTotal = new TextBox();
						// Weekly boxes are plain TextBoxes named by week and row, for example
						// W1R4, and they sit in the eighth slot of their week.
						txtTotal.Name			= "W" + week.ToString() + "R" + row.ToString();
						txtTotal.MaximumSize	= new System.Drawing.Size(500, 20);
						txtTotal.MinimumSize	= new System.Drawing.Size(40, 20);
						txtTotal.Size			= new System.Drawing.Size(m_nCellWidth, m_nCellHeight);
						txtTotal.ReadOnly		= true;
						txtTotal.TabStop		= false;
					}
					else
					{
						string sName ="W" + week.ToString() + "R" + row.ToString();
						txtTotal	= tcTotals.Controls[sName] as TextBox;
					}

					RowCol oTag;
					oTag					= new RowCol(); 
					oTag.Row				= row;
					// A weekly box's Col is a multiple of 8, while daily totals use week × 7 +
					// day.
					oTag.Col				= (week+1)*8;
					
					txtTotal.Tag			= oTag;
					txtTotal.MouseHover		+= new EventHandler(HoverTotals);
					if (m_bNew)
					{
						txtTotal.Location		= new Point((m_nCellWidth - 1) * 8 * week + (m_nCellWidth - 1) * 7, (m_nCellHeight - 1) * row);

						tcTotals.Controls.Add(txtTotal);
					}
					
				}
				// Each week's totals are read for the date seven days times the week index after
				// the first date.
				DateTime dtCurWeek = dtFirstDate.AddDays(7 * week);
				UpdateTimecardTotalsArrayList(dtCurWeek, week);
				UpdateTimecardWeeklyTotals(dtCurWeek, week);
			}
            
			tcTotals.VerticalScroll.Visible		= false;
			tcTotals.HorizontalScroll.Visible	= false;

			// Listeners are told once, after every week's totals have been filled.
			OnUpdateTotals();
		}

		/// <summary>
		/// Fills the seven weekly boxes from the weekly totals record kept under the temporary ID
		/// and the first day of the week. When no record exists, every value row shows zero, but
		/// the threshold rows still show the group's weekly thresholds. Any exception is logged and
		/// the remaining boxes keep their old text.
		/// </summary>
		private void UpdateTimecardWeeklyTotals(DateTime dtWeek, int nWeek)
		{
			try 
			{
				// GetFirstDayOfThisWeek normalizes the given date, so any day within the week
				// finds the same record.
				DateTime dtCurDayFirst		= CyvaVik.Members.GetFirstDayOfThisWeek(dtWeek.Date);
				Pelmevia.Generated.WtTotalsWeek oTotalsWeek = new Pelmevia.Generated.WtTotalsWeek();
				oTotalsWeek.AddKeyField("emp_key");
				oTotalsWeek.AddKeyField("first_day");
				oTotalsWeek.EmpKey			= m_nTempID;
				oTotalsWeek.FirstDay		= dtCurDayFirst.Date;
				if (oTotalsWeek.Retrieve())
				{
					string sName = "W" + nWeek.ToString() + "R0";
					(tcTotals.Controls[sName] as TextBox).Text = CyvaVik.Members.GetTimeFromMinutes(oTotalsWeek.Raw);

					sName = "W" + nWeek.ToString() + "R1";
					// The absence row shows the sum of paid, paid-included and unpaid absence
					// minutes.
					int nAbs = (oTotalsWeek.AbsencePaid + oTotalsWeek.AbsencePaidIncluded + oTotalsWeek.AbsenceUnpaid); 
					(tcTotals.Controls[sName] as TextBox).Text = CyvaVik.Members.GetTimeFromMinutes(nAbs);

					sName = "W" + nWeek.ToString() + "R2";
					(tcTotals.Controls[sName] as TextBox).Text = CyvaVik.Members.GetTimeFromMinutes(oTotalsWeek.Regular);
					
					sName = "W" + nWeek.ToString() + "R3";
					// The threshold rows come from the group, not from the totals record, so they
					// are zero when the group's overtime mode is 0.
					int nGrpThreshold = GetGroupWeeklyOTThreshold();
					(tcTotals.Controls[sName] as TextBox).Text = CyvaVik.Members.GetTimeFromMinutes(nGrpThreshold);

					sName = "W" + nWeek.ToString() + "R4";
					(tcTotals.Controls[sName] as TextBox).Text = CyvaVik.Members.GetTimeFromMinutes(oTotalsWeek.Ot + oTotalsWeek.CaPlus);

					sName = "W" + nWeek.ToString() + "R5";
					int nGrpThreshold2 = GetGroupWeeklyOT2Threshold();
					(tcTotals.Controls[sName] as TextBox).Text = CyvaVik.Members.GetTimeFromMinutes(nGrpThreshold2);

					sName = "W" + nWeek.ToString() + "R6";
					(tcTotals.Controls[sName] as TextBox).Text = CyvaVik.Members.GetTimeFromMinutes(oTotalsWeek.Ot2);
				}
				else
				{
					// Without a stored record, only the two threshold rows show non-zero values.
					string sName = "W" + nWeek.ToString() + "R0";
					(tcTotals.Controls[sName] as TextBox).Text = CyvaVik.Members.GetTimeFromMinutes(0);

					sName = "W" + nWeek.ToString() + "R1";
					(tcTotals.Controls[sName] as TextBox).Text = CyvaVik.Members.GetTimeFromMinutes(0);

					sName = "W" + nWeek.ToString() + "R2";
					(tcTotals.Controls[sName] as TextBox).Text = CyvaVik.Members.GetTimeFromMinutes(0);
					
					sName = "W" + nWeek.ToString() + "R3";
					int nGrpThreshold = GetGroupWeeklyOTThreshold();
					(tcTotals.Controls[sName] as TextBox).Text = CyvaVik.Members.GetTimeFromMinutes(nGrpThreshold);

					sName = "W" + nWeek.ToString() + "R4";
					(tcTotals.Controls[sName] as TextBox).Text = CyvaVik.Members.GetTimeFromMinutes(0);

					sName = "W" + nWeek.ToString() + "R5";
					int nGrpThreshold2 = GetGroupWeeklyOT2Threshold();
					(tcTotals.Controls[sName] as TextBox).Text = CyvaVik.Members.GetTimeFromMinutes(nGrpThreshold2);

					sName = "W" + nWeek.ToString() + "R6";
					(tcTotals.Controls[sName] as TextBox).Text = CyvaVik.Members.GetTimeFromMinutes(0);
				}

			}
			catch (Exception e)
			{
				// The log entry names the employee key and the week date; the caller continues as
				// normal.
				Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.Error, "Exception UpdateTimecardWeeklyTotals: " + m_nEmpKey.ToString() + " " + dtWeek.ToShortDateString() + " - " + e.Message);
			}
		}


		/// <summary>
		/// This function colors the cells in the Totals area based on rules for display
		/// </summary>
		/// <param name="nRow">totals row of the cell</param>
		/// <param name="sName">Sender's name"</param>
		/// <param name="nMinutes">minutes shown in the cell</param>
		/// <param name="nWeek">week displayed in the cell</param>
		/// <param name="nDay">day displayed in the cell</param>
		private void ColorTotals(int nRow, string sName, int nMinutes, int nWeek, int nDay)
		{
			// Begins with the cell's current colours, so rows 0 and 2, and any lookup that fails,
			// leave the colours unchanged. Only rows 1 and 4 ever set the fore colour. It needs
			// m_dtFirstDate and m_CurrentGroup to be set.
			System.Drawing.Color clrBack = (tcTotals.Controls[sName] as WtTimeEdit).BackColor;
			System.Drawing.Color clrFore = (tcTotals.Controls[sName] as WtTimeEdit).ForeColor;
			
			RowCol oTag		= (RowCol)(tcTotals.Controls[sName] as WtTimeEdit).Tag;
			// The cell's calendar day is the first loaded date plus week × 7 + day.
			DateTime dtCell = m_dtFirstDate.AddDays(nWeek*7 + nDay);

			switch (nRow)
			{
				// For an absence with minutes, the colour comes from the day's timecards row and
				// its absence code. Paid without overtime is light blue, paid with overtime is
				// green, and any other retrieved code is red. A day with absence minutes but a
				// code of 0 or less is purple.
				case 1:		//absence
					if (nMinutes > 0)
					{
						Pelmevia.Generated.WtTimecards oTimecard = new Pelmevia.Generated.WtTimecards();
						oTimecard.AddKeyField("tc_emp");
						oTimecard.AddKeyField("tc_date");
						oTimecard.TcEmp		= m_nTempID;
						oTimecard.TcDate	= CyvaVik.Members.DateTimeToTcDate(dtCell);
						if (oTimecard.Retrieve())
						{
							int nCode = oTimecard.TcOtherCode;
							if (nCode > 0)
							{
								Pelmevia.Generated.WtAbsentCodes oAbsence			= new Pelmevia.Generated.WtAbsentCodes();
								oAbsence.AddKeyField("abs_code");
								oAbsence.AbsCode	= nCode;
								if (oAbsence.Retrieve())
								{
									// The AbsPaid and AbsOvertime flags are compared with 1 and 0
									// exactly, so other values fall to the red branch.
									if (oAbsence.AbsPaid == 1 && oAbsence.AbsOvertime == 0)
									{
										clrBack = Color.LightBlue;
										clrFore = Color.Black;
									}
									else if (oAbsence.AbsPaid == 1 && oAbsence.AbsOvertime == 1)
									{
										clrBack = Color.Green;
										clrFore = Color.White;
									}
									else
									{
										clrBack = Color.Red;
										clrFore = Color.White;
									}
								}
							}
							else
							{
								// Absence minutes with no absence code are shown in purple.
								clrBack = Color.Purple;
								clrFore	= Color.White;
							}
						}
					}
					else
					{
						clrBack = Color.FromName("Control");
					}
					break;
				case 3:		//overtime threshold
					// The minute value returned for the weekday acts as a flag: 1 gives green, 2
					// gives red, and any other value gives the Control colour. The overtime 2
					// threshold row works the same way through IsSpecialOT2.
					if (IsSpecialOT(nDay) == 1)
					{
						clrBack = Color.Green;
					}
					else if (IsSpecialOT(nDay) == 2)
					{
						clrBack = Color.Red;
					}
					else
					{
						clrBack = Color.FromName("Control");
					}
					break;

				case 4:		//Overtime
					if (nMinutes > 0)
					{
						clrBack = Color.Plum;
					}
					else
					{
						clrBack = Color.FromName("Control");
					}
					break;
				case 5:		
					if (IsSpecialOT2(nDay) == 1)
					{
						clrBack = Color.Green;
					}
					else if (IsSpecialOT2(nDay) == 2)
					{
						clrBack = Color.Red;
					}
					else
					{
						clrBack = Color.FromName("Control");
					}
					break;

				case 6:		//Overtime 2
					if (nMinutes > 0)
					{
						clrBack = Color.Plum;
					}
					else
					{
						clrBack = Color.FromName("Control");
					}
					break;
				case 0:		//Total

					break;
			}

			(tcTotals.Controls[sName] as WtTimeEdit).SetColor(clrFore, clrBack);
		}
		/// <summary>
		/// Picks one of the group's seven per-day time fields by day index 0 to 6 and returns only
		/// its minute part. Any other index returns 0.
		/// </summary>
		private int IsSpecialOT(int nDay)
		{
			int nSpecial = 0;
			switch (nDay)
			{
				case 0:
					nSpecial = m_CurrentGroup.GrpMlIn1.Minute;
					break;
				case 1:
					nSpecial = m_CurrentGroup.GrpMlIn2.Minute;
					break;
				case 2:
					nSpecial = m_CurrentGroup.GrpMlIn3.Minute;
					break;
				case 3:
					nSpecial = m_CurrentGroup.GrpMlIn4.Minute;
					break;
				case 4:
					nSpecial = m_CurrentGroup.GrpMlIn5.Minute;
					break;
				case 5:
					nSpecial = m_CurrentGroup.GrpMlIn6.Minute;
					break;
				case 6:
					nSpecial = m_CurrentGroup.GrpMlIn7.Minute;
					break;
			}
			return nSpecial;
		}

		/// <summary>
		/// Works like IsSpecialOT but over the group's seven GrpOv2 fields.
		/// </summary>
		private int IsSpecialOT2(int nDay)
		{
			int nSpecial = 0;
			switch (nDay)
			{
				case 0:
					nSpecial = m_CurrentGroup.GrpOv21.Minute;
					break;
				case 1:
					nSpecial = m_CurrentGroup.GrpOv22.Minute;
					break;
				case 2:
					nSpecial = m_CurrentGroup.GrpOv23.Minute;
					break;
				case 3:
					nSpecial = m_CurrentGroup.GrpOv24.Minute;
					break;
				case 4:
					nSpecial = m_CurrentGroup.GrpOv25.Minute;
					break;
				case 5:
					nSpecial = m_CurrentGroup.GrpOv26.Minute;
					break;
				case 6:
					nSpecial = m_CurrentGroup.GrpOv27.Minute;
					break;
			}
			return nSpecial;
		}

		#endregion Populating Totals
		#endregion loading control
		#region Scrolling

		/// <summary>
		/// This function moves the controls when the user scrolls 
		/// </summary>
		/// <param name="nOldValue">Old scoll bar value</param>
		/// <param name="nNewValue">New scroll bar value</param>
		private void PositionTimes(int nOldValue, int nNewValue)
		{
			// Shifts the header, punch and totals panels left together by the scroll value times
			// the pitch: a value of 3 at pitch 46 puts them at x = -138. When the bar's maximum is
			// not positive, they return to x = 0.
			int nX = 0;
			if (hScroll.Maximum > 0)
			{
				nX = -(nNewValue * (m_nCellWidth - 1));
			}

			tcHeader.Location = new Point(nX, tcHeader.Location.Y);		
			tcTimes.Location = new Point(nX, tcTimes.Location.Y);		
			tcTotals.Location = new Point(nX, tcTotals.Location.Y);		
			this.Refresh();
		}

		/// <summary>
		/// Moves only the punch panel. Its top is two cell heights minus value × pitch, so height
		/// 20 and value 2 give 40 − 38 = 2. The header and totals stay fixed.
		/// </summary>
		private void VScrollTimes(int nOldValue, int nNewValue)
		{
			int nYy = 2 * m_nCellHeight;
			int n = nYy;
			if (vScroll.Maximum > 0)
			{
				n = n - (nNewValue * (m_nCellHeight - 1));
			}
			
			tcTimes.Location = new Point( tcTimes.Location.X, n);
			m_nLastVScrollPosition = nNewValue;
			this.Refresh();
		}

		/// <summary>
		/// This function sets the size and visibility of the scroll bar
		/// </summary>
		private void SetupScroll(int nWeekCount)
		{		
			// Layout is suspended while both bars and the panel offsets are recomputed, and it is
			// resumed at the end.
			this.SuspendLayout();
			// The visible column count is (Width + 2) / pitch using integer division: a width of
			// 540 at pitch 46 gives 11. Two weeks have 16 columns, so the maximum becomes 5.
			int nNumberOfColumnsDisplayed = (int) ((this.Width + 2) / (m_nCellWidth - 1));
			int nWidth	= nWeekCount * 8 * (m_nCellWidth - 1);
			
			//	Horizontal Scroll Bar
			int nMaxScroll				= nWeekCount * 8 - nNumberOfColumnsDisplayed;

			// With one week and 11 visible columns this is 8 − 11 = −3, and PositionTimes treats
			// any maximum that is not positive as no horizontal scrolling.
			hScroll.Maximum				= nMaxScroll;
			hScroll.Minimum				= 0;
			hScroll.SmallChange			= 1;
			if (nWeekCount == 1)
			{
				hScroll.LargeChange		= 1;
			}
			else
			{
				hScroll.LargeChange		= 1;
			}
			// The control's height changes by the bar's height only when visibility actually
			// flips, as m_bHScrollShown records (hScroll.Visible reads false until the form is
			// shown). Repeated calls from Resize therefore do not keep changing it.
			if (nWidth > this.Width && m_bHScrollShown == false)
			{
				hScroll.Visible			= m_bHScrollShown = true;
				m_HScrollBarWidth		= hScroll.Width;
				this.Height				+= hScroll.Height;
			}
			else if (nWidth <= this.Width && m_bHScrollShown ==true)
			{
				hScroll.Visible			= m_bHScrollShown = false;
				m_HScrollBarWidth		= 0;
				this.Height				-= hScroll.Height;
			}

			//	Vertical Scroll Bar
			int nMaxColumnsDisplayed	= (this.Height - 9 * (m_nCellHeight - 1)) / (m_nCellHeight - 1);
			int nRows					= m_nMaxRows - nMaxColumnsDisplayed + 1;
			nMaxScroll					= nRows;

			vScroll.Maximum				= nMaxScroll;
			vScroll.Minimum				= 0;
			vScroll.SmallChange			= 1;
			vScroll.LargeChange			= 1;
			// The vertical bar is shown only when its maximum is positive, that is, when some rows
			// do not fit.
			if (vScroll.Maximum>0 && vScroll.Visible == false)
			{
				vScroll.Visible			= true;
			}
			else if (vScroll.Maximum == 0 && vScroll.Visible ==true)
			{
				vScroll.Visible			= false;
			}
			vScroll.Height				= nMaxColumnsDisplayed * (m_nCellHeight - 1);
			// The bar keeps its top aligned with the punch panel's unscrolled top whenever the
			// panel has not moved above y = 0.
			int nY						= (nRows - 1) * (m_nCellHeight - 1);
			Point point					= tcTimes.Location;
			if (point.Y >= 0)
			{
				nY						= 0;
			}
			vScroll.Location = new Point(this.Width - vScroll.Width,tcTimes.Location.Y + nY);
			
			// Reapplies the current bar positions, so sizes changed here do not leave the panels
			// at stale offsets.
			PositionTimes(0, hScroll.Value);
			VScrollTimes(0, vScroll.Value);
			this.ResumeLayout();
		}

		/// <summary>
		/// Every scroll type other than EndScroll and ThumbPosition moves the panels. Those two
		/// leave the panels where the earlier events of the same gesture put them.
		/// </summary>
		private void hScroll_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			switch (e.Type)
			{
				case ScrollEventType.EndScroll:
					break;
				case ScrollEventType.ThumbPosition:
					break;
				default:
					PositionTimes(e.OldValue, e.NewValue);
					break;
			}
		}
		
		/// <summary>
		/// A resize reruns SetupScroll, which can show or hide the horizontal bar and change the
		/// control's height by the bar's height.
		/// </summary>
		private void WtTimecard_Resize(object sender, System.EventArgs e)
		{
			SetupScroll(m_nWeekCount);
		}
		private void vScroll_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			switch (e.Type)
			{
				case ScrollEventType.EndScroll:
					break;
				case ScrollEventType.ThumbPosition:
					break;
				default:
					VScrollTimes(e.OldValue, e.NewValue);
					break;
			}
		}
	
		/// <summary>
		/// Also runs when code sets vScroll.Value, as TimeEnter does, so scrolling with the
		/// keyboard moves the punch panel too.
		/// </summary>
		private void vScroll_ValueChanged(object sender, System.EventArgs e)
		{
			VScrollTimes(m_nLastVScrollPosition, vScroll.Value);
		}

		#endregion Scrolling
		#region Data Entry
		/// <summary>
		/// Returns a three-letter label for each of the seven days, with "Thr" for Thursday as
		/// written. Any other value gives "Err".
		/// </summary>
		private string AbberviateDay(System.DayOfWeek oDayOfWeek)
		{
			string	sDay = "";
			switch(oDayOfWeek)
			{	
				case System.DayOfWeek.Friday:
					sDay = "Fri";
					break;
				case System.DayOfWeek.Monday:
					sDay = "Mon";
					break;
				case System.DayOfWeek.Saturday:
					sDay = "Sat";
					break;
				case System.DayOfWeek.Sunday:
					sDay = "Sun";
					break;
				case System.DayOfWeek.Thursday:
					sDay = "Thr";
					break;
				case System.DayOfWeek.Tuesday:
					sDay = "Tue";
					break;
				case System.DayOfWeek.Wednesday:
					sDay = "Wed";
					break;
				default:
					sDay = "Err";
					break;
			}
			return sDay;
		}
		
		/// <summary>
		/// Returns day and month without the year, in the order the current culture's short date
		/// pattern uses, joined by the culture's separator. The order is decided by where the first
		/// d or D appears compared with the first m or M.
		/// </summary>
		private string AbbreviateDate (DateTime dtDate)
		{
			string sShortPat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
			string sDateSep	= System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;

			// A lowercase letter found at position 0 triggers a search for the uppercase letter,
			// which can give −1. For "dd/MM/yyyy", nD becomes −1 and nM becomes 3, so the day
			// comes first. For "M/d/yyyy", nD is 2 and nM is 0, so the month comes first.
			int nD = sShortPat.IndexOf("d",0);
			if (nD <= 0 )nD = sShortPat.IndexOf("D",0);
			int nM = sShortPat.IndexOf("m",0);
			if (nM <= 0) nM = sShortPat.IndexOf("M",0);
			string sReturn = "";
			if (nD < nM)
			{
				sReturn = dtDate.Day.ToString();
				sReturn = sReturn + sDateSep;
				sReturn = sReturn + dtDate.Month.ToString();
			}
			else
			{
				sReturn = dtDate.Month.ToString();
				sReturn = sReturn + sDateSep;
				sReturn = sReturn + dtDate.Day.ToString();
			}
			return sReturn;
		}

		/// <summary>
		/// Builds a zero-padded 24-hour "HH:mm" string: a time of 7:05 gives "07:05".
		/// </summary>
		private string GetTime(DateTime dtTime)
		{
			string sTime = "";
			if (dtTime.Hour < 10) sTime += "0";
			sTime += dtTime.Hour;
			sTime += ":";
			if (dtTime.Minute < 10) sTime += "0";
			sTime += dtTime.Minute;
			return sTime;
		}
	
		/// <summary>
		/// This function determines the maximum number of punches in this timecard
		/// </summary>
		private int CalculateMaxRows(ArrayList oTimeCard)
		{
			// Finds the highest punch index on any day and adds one, which gives the largest punch
			// count. Days holding 3 and 5 punches give 4 + 1 = 5, and a card with no punches gives
			// 1.
			int nMaxRows = 0;
			for(int i = 0; i < oTimeCard.Count; i ++) //weeks
			{
				ArrayList alWeek = (ArrayList)oTimeCard[i];
				for (int j = 0; j < alWeek.Count; j ++) //days
				{
					ArrayList alDay = (ArrayList)alWeek[j];
					for (int k = 0; k < alDay.Count; k ++) //punches
					{
						if (nMaxRows < k)
						{
							nMaxRows = k;
						}
					}
				}
			}
			nMaxRows ++;
			return nMaxRows;
			
		}
		
		/// <summary>
		/// Returns the requested DateTime, or MinSqlDateTime after logging when a part is out of
		/// range. Values that pass these checks but are still invalid, such as month 0 or hour 24,
		/// make the framework throw. That exception is caught, logged and answered with
		/// MinSqlDateTime, so callers never see an exception.
		/// </summary>
		private DateTime CreateDateTime (int nYear, int nMonth, int nDay, int nHour, int nMinute, int nSecond)
		{
			DateTime dtRet = CyvaVik.Members.MinSqlDateTime;

			try
			{
				if (nYear < CyvaVik.Members.MinSqlDateTime.Year || nYear > DateTime.MaxValue.Year)
				{
					Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.Error, "Bad DateTime: " + nYear.ToString() + "-" + nMonth.ToString() + "-" + nDay.ToString() + " " + nHour.ToString() + ":" + nMinute.ToString() + ":" + nSecond.ToString());
					return dtRet;
				}

				if (nMonth < 0 || nMonth > 12)
				{
					Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.Error, "Bad DateTime: " + nYear.ToString() + "-" + nMonth.ToString() + "-" + nDay.ToString() + " " + nHour.ToString() + ":" + nMinute.ToString() + ":" + nSecond.ToString());
					return dtRet;
				}

				// DaysInMonth throws for month 0, so that case reaches the catch block.
				int nDaysInMonth = DateTime.DaysInMonth(nYear, nMonth);
				if (nDay < 0 || nDay > nDaysInMonth)
				{
					Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.Error, "Bad DateTime: " + nYear.ToString() + "-" + nMonth.ToString() + "-" + nDay.ToString() + " " + nHour.ToString() + ":" + nMinute.ToString() + ":" + nSecond.ToString());
					return dtRet;
				}

				if (nHour < 0 || nHour > 24)
				{
					Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.Error, "Bad DateTime: " + nYear.ToString() + "-" + nMonth.ToString() + "-" + nDay.ToString() + " " + nHour.ToString() + ":" + nMinute.ToString() + ":" + nSecond.ToString());
					return dtRet;
				}

				if (nMinute < 0 || nMinute > 60)
				{
					Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.Error, "Bad DateTime: " + nYear.ToString() + "-" + nMonth.ToString() + "-" + nDay.ToString() + " " + nHour.ToString() + ":" + nMinute.ToString() + ":" + nSecond.ToString());
					return dtRet;
				}

				if (nSecond < 0 || nSecond > 60)
				{
					Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.Error, "Bad DateTime: " + nYear.ToString() + "-" + nMonth.ToString() + "-" + nDay.ToString() + " " + nHour.ToString() + ":" + nMinute.ToString() + ":" + nSecond.ToString());
					return dtRet;
				}


				dtRet = new DateTime(nYear, nMonth, nDay, nHour, nMinute, nSecond);
			}
			catch (Exception e)
			{
				Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.Error, "Exception: Bad DateTime: " + e.Message + " :: " + nYear.ToString() + "-" + nMonth.ToString() + "-" + nDay.ToString() + " " + nHour.ToString() + ":" + nMinute.ToString() + ":" + nSecond.ToString());
			}
			return dtRet;
		}
		
		private void TimeTextChanged(object sender, System.EventArgs e)
		{
			m_bDirty = true;
		}

		/// <summary>
		/// Records the entered cell and its current value for TimeLeave and NextDay, then scrolls
		/// so the cell is visible. Finally it raises NextDayUpdate with 1 when the cell's time
		/// falls on the column's date, 2 when it falls on the following day, and 0 otherwise, which
		/// includes empty cells.
		/// </summary>
		private void TimeEnter(object sender, System.EventArgs e)
		{
			m_CurrentCell = (WtTimeEdit)sender;
			m_dtCellLastValue = m_CurrentCell.ToDateTime();

			// If this row is below or above the visible cells, then scroll so it is visible
			// To be visible the cell has to be below the top row and above the last visible row
			// Get the data to calculate
			int nMaxRows = (this.Height - 9 * (m_nCellHeight - 1)) / (m_nCellHeight - 1);
			// These are the rows visible from the current scroll value, using the same row formula
			// as SetupScroll.
			int nFirstVisibleRow = vScroll.Value;
			int nLastVisibleRow = (nMaxRows - 1) + vScroll.Value;
			int nRow = ((CyvaVik.Members.PunchData)m_CurrentCell.Tag).Row;
			
			// If a row is above the visible rows in the timecard
			if (nRow < nFirstVisibleRow)
			{
				// A row above the view scrolls up exactly to that row: row 2 with first visible
				// row 5 sets the value to 2.
				vScroll.Value -= Math.Abs(nRow - nFirstVisibleRow);
			}
			// If a row is below the visible rows in the timecard
			else if (nRow > nLastVisibleRow)
			{
				int n = vScroll.Value + Math.Abs(nRow - nLastVisibleRow);
				if (n <= vScroll.Maximum)
				{
					vScroll.Value += Math.Abs(nRow - nLastVisibleRow);
				}
			}
			
			// If this column is to the left or right of the visible cells, then scroll so it is visible
			int nMaxColumns = (int) ((this.Width + 2) / (m_nCellWidth - 1));
			int nLeftColumn = hScroll.Value;
			int nRightColumn = (nMaxColumns - 1) + hScroll.Value;
			int nColumn = ((CyvaVik.Members.PunchData)m_CurrentCell.Tag).Col;
			
			// If the column is outside of the visible range, then scroll so it is visible
			if ((nColumn < nLeftColumn) || (nColumn > nRightColumn))
			{
				// When the column is not near the end, it becomes the leftmost one. Otherwise the
				// value is chosen so that the column lands at the right edge.
				if (nColumn < hScroll.Maximum-1)
				{
					hScroll.Value = nColumn;
				}
				else
				{
					hScroll.Value = Math.Abs(nColumn + 1 - nMaxColumns);
				}
				PositionTimes(0, hScroll.Value);
			} 
			
			// The ControlCollection string indexer matches keys without regard to case, so
			// "datetextbox" finds the dateTextBox header boxes.
			DateTime dtWorkDateHeader = (DateTime)(tcHeader.Controls["datetextbox" + nColumn.ToString()].Tag);

			// Comparing dates only means any time on the work date gives 1, and any time on the
			// next day gives 2.
			if (m_dtCellLastValue.Date == dtWorkDateHeader.Date)
			{
				OnNextDayUpdate(1);
			}
			else if (m_dtCellLastValue.Date == dtWorkDateHeader.AddDays(1).Date)
			{
				OnNextDayUpdate(2);
			}	
			else
			{
				OnNextDayUpdate(0);
			}
		}

		/// <summary>
		/// Recalculates one week through the database. It writes the week's punches as scratch rows
		/// under the temporary key, asks the remote object to update timecards for that seven-day
		/// range, and reads each punch's type back into the cell tag and the list. It then deletes
		/// the scratch rows. Exceptions are logged, and it returns true in every case.
		/// </summary>
		private bool RecalculateTotals(int nTempKey, int nEmpKey, DateTime dtWeekStart, ArrayList alPunches, int nWeek)
		{
			try 
			{
				DateTime dtCurDayFirst		= CyvaVik.Members.GetFirstDayOfThisWeek(dtWeekStart.Date);
				//Punch the week in
				//for each of seven days
				for (int i = 0; i < 7; i ++)
				{
					// alPunches must hold seven day lists. Each punch is inserted with its punch
					// date, time and current type.
					ArrayList alDay = (ArrayList)alPunches[i];
					for (int j = 0; j < alDay.Count; j ++)
					{
						CyvaVik.Members.PunchData oPunch = (CyvaVik.Members.PunchData)alDay[j];
						Pelmevia.DataAccess.WtSqlCmd oInsert = new Pelmevia.DataAccess.WtSqlCmd();
						oInsert.AddTable("attendance_punches");
						oInsert.AddColumnValue("tc_emp",	nTempKey);
						oInsert.AddColumnValue("tc_date",	oPunch.dtPunchDate);
						oInsert.AddColumnValue("tc_time",	oPunch.dtDate);
						oInsert.AddColumnValue("tc_type",	oPunch.nPunchType);
						oInsert.ExecuteInsert();
					}
					dtCurDayFirst = dtCurDayFirst.AddDays(1);
				}

				//update the timecards table for this week.
				CyvaVik.Members.m_RemoteObject.UpdateTimecards(nEmpKey, 
					CyvaVik.Members.GetFirstDayOfThisWeek(dtWeekStart.Date),
					CyvaVik.Members.GetFirstDayOfThisWeek(dtWeekStart.Date).AddDays(6),
					nTempKey);

				//punch the data back out again with the updated punch types
				//for each of seven days
				for (int i = 0; i < 7; i ++)
				{
					// Runs after the remote update. The type for each punch is found again by
					// matching the temporary key, punch date and time exactly.
					ArrayList alDay = (ArrayList)alPunches[i];
					bool bDayOdd = CyvaVik.Members.IsOdd(alDay.Count);
					for (int j = 0; j < alDay.Count; j ++)
					{
						//save the old punch type
						CyvaVik.Members.PunchData oPunch = (CyvaVik.Members.PunchData)alDay[j];

						Pelmevia.DataAccess.WtSqlSelect  oSelect = new Pelmevia.DataAccess.WtSqlSelect();
						oSelect.AddFromTable("attendance_punches");
						oSelect.AddSelectColumn("tc_type");
						oSelect.AddWhereCriteria("tc_emp",	"=", nTempKey);
						oSelect.AddWhereCriteria("tc_date",	"=", oPunch.dtPunchDate);
						oSelect.AddWhereCriteria("tc_time",	"=", oPunch.dtDate);
						Pelmevia.DataAccess.WtSqlResults oResults = oSelect.ExecuteSql();
						if (oResults.RowCount > 0)
						{
							// The updated punch is written to the cell named from its week, day
							// and list index, and back into the day list at the same index.
							oPunch.nPunchType = oResults.GetValueAsInt("tc_type", 0);
							
							int nCurDate = nWeek * 7 + i; 
							oPunch.Row		= j;
							oPunch.bInError = bDayOdd;
							string sName	= "C" + nCurDate.ToString() + "R" + oPunch.Row.ToString();
							(tcTimes.Controls[sName] as WtTimeEdit).Tag = oPunch;
							alDay.RemoveAt(j);
							alDay.Insert(j,oPunch);
						}
					}
				}

				// Removes all scratch punches for the temporary key, whichever day they belong to.
				Pelmevia.DataAccess.WtSqlDelete oDelete = new Pelmevia.DataAccess.WtSqlDelete();
				oDelete.SetTableName("attendance_punches");
				oDelete.AddWhereCriteria("tc_emp",	"=", nTempKey);
				oDelete.ExecuteSql();
			}
			catch (Exception e)
			{
				Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.Error, "Exception recalculating: " + e.Message);
			}
					
			return true;
		}

		/// <summary>
		/// This function handles entering a time into a timecard
		/// </summary>
		private void TimeLeave(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Processes an edited cell when it is validated, or when NextDay calls it directly
			// with a null e. It works only when m_bRecalc is set and the value differs from the
			// one captured in TimeEnter. Every exit path, including the early duplicate return,
			// restores the cursor and resumes layout.
			this.Cursor = Cursors.WaitCursor;
			this.SuspendLayout();
			WtTimeEdit txtTime = (WtTimeEdit)sender;
			txtTime.Parse(txtTime.Text);

			CyvaVik.Members.PunchData oCurCell;

			oCurCell				= (CyvaVik.Members.PunchData)(txtTime.Tag);
			int nColumn				= oCurCell.Col;
			DateTime dtCurTime		= txtTime.ToDateTime();
			DateTime dtWorkDate		= (DateTime)(tcHeader.Controls["datetextbox" + nColumn.ToString()].Tag);
				
			// A value dated the day after MinSqlDateTime counts as a time without a date, so it is
			// placed on the column's work date with seconds set to zero.
			if( dtCurTime.Date == CyvaVik.Members.MinSqlDateTime.AddDays(1).Date)
			{
				dtCurTime = CreateDateTime(dtWorkDate.Year, dtWorkDate.Month, dtWorkDate.Day, dtCurTime.Hour, dtCurTime.Minute, 0);
			}
			else
			{
				dtCurTime.AddSeconds(-((double) dtCurTime.Second));
			}

			// m_bRecalc is false while PopulateData fills the grid, so validation during loading
			// changes nothing.
			if (m_bRecalc)
			{
				bool bDelete = false;
				// When nothing has changed, no edit is logged and no recalculation is done.
				if (m_dtCellLastValue != dtCurTime) //only calculate when the data has changed
				{
					// Fills the reused edit-log record. Times and dates below MinSqlDateTime are
					// raised to that minimum before the insert.
					m_TcEdits.TcEditChangeDate	= CyvaVik.Members.GetServerTime().Date;
					m_TcEdits.TcEditChangeTime	= CyvaVik.Members.GetServerTime();
					m_TcEdits.TcEditName		= CyvaVik.Members.m_LoggedInEmployeeName;
					m_TcEdits.ChangedByEmpKey	= CyvaVik.Members.m_LoggedInEmployee.EmpKey;
					m_TcEdits.TcEditTime		= dtCurTime;
					if (m_TcEdits.TcEditTime < CyvaVik.Members.MinSqlDateTime) m_TcEdits.TcEditTime = CyvaVik.Members.MinSqlDateTime; 
					m_TcEdits.TcPrevTime		= m_dtCellLastValue;
					if (m_TcEdits.TcPrevTime < CyvaVik.Members.MinSqlDateTime)	m_TcEdits.TcPrevTime = CyvaVik.Members.MinSqlDateTime;
					m_TcEdits.TcEditDate		= oCurCell.dtDate.Date;
					if (m_TcEdits.TcEditDate < CyvaVik.Members.MinSqlDateTime)	m_TcEdits.TcEditDate = CyvaVik.Members.MinSqlDateTime;


					// Any value later than DateTime.MinValue counts as an entry and is checked for
					// duplicates. An empty cell means the punch is deleted.
					if (dtCurTime > DateTime.MinValue)
					{
						//check to see if the time already exists as a punch in this timecard
						//we can not allow a user to enter a duplicate punch on the same day.
						for (int j = 0; j < m_nMaxRows - 1; j ++)
						{
							// Compares the new time with every other row of the same column, up to
							// row m_nMaxRows − 2. On a match it restores the old value and, when e
							// is not null, cancels validation so focus stays on the cell.
							string sName		= "C" + nColumn.ToString() + "R" + j.ToString();
							DateTime dtTest		= (tcTimes.Controls[sName] as WtTimeEdit).ToDateTime();
							dtTest.AddSeconds(-dtTest.Second);
							if (j != oCurCell.Row && dtTest == dtCurTime)
							{
								System.Windows.Forms.MessageBox.Show("The time you entered already exists for this day.", "Duplicate Day");
								
								txtTime.SetFromDateTime(m_dtCellLastValue);
								if (e != null) e.Cancel = true;
								this.Cursor = Cursors.Default;
								this.ResumeLayout();
								return;
							}
						}
					}
					else
					{
						bDelete			= true;
					}
					
					// The position within the week is the column minus seven times the week:
					// column 9 in week 1 gives day 2.
					ArrayList alWeek	= (ArrayList)m_alPunches[oCurCell.nWeek];
					ArrayList alDay		= (ArrayList)alWeek[nColumn - (7 * oCurCell.nWeek)];
					// For a delete, the list entry at the cell's row is removed if it exists, and
					// the edit is logged as "Deleted".
					if (bDelete)
					{
						string sName	= "C" + (oCurCell.Col).ToString() + "R" + (oCurCell.Row).ToString();
						(tcTimes.Controls[sName] as WtTimeEdit).BackColor	= System.Drawing.SystemColors.Window;
						(tcTimes.Controls[sName] as WtTimeEdit).ForeColor	= System.Drawing.Color.Black;
						if (alDay.Count > oCurCell.Row)
						{
							alDay.RemoveAt(oCurCell.Row);
						}
						m_TcEdits.TcEditCode = "Deleted";
					}
					else if (alDay.Count < oCurCell.Row + 1 && !bDelete) //these are the important two lines that cause a new values to be added!!!
					{
						// A row at or past the end of the day list appends the punch, whichever
						// empty row was typed into. Sorting and renumbering below then move it
						// into time order.
						oCurCell.dtDate		= dtCurTime;
						alDay.Add(oCurCell);
						m_TcEdits.TcEditCode = "Added";
					}
					else
					{
						// An existing row only has its time replaced, and the punch keeps its ID
						// and type.
						CyvaVik.Members.PunchData oPunch = (CyvaVik.Members.PunchData)alDay[oCurCell.Row];
						oPunch.dtDate = dtCurTime;
						alDay[oCurCell.Row] = oPunch;
						m_TcEdits.TcEditCode = "Changed";
					}
					// One log row is written per accepted change, before any recalculation.
					m_TcEdits.Insert();

				///////////Begin Recalculate Totals
					//need to sort the array by time
					this.SortPunches(alDay);

					((ArrayList)m_alPunches[oCurCell.nWeek])[nColumn - (7 * oCurCell.nWeek)] = alDay;

					//redraw the cells.
					int i = 0;
					// After sorting, each punch's row becomes its position in the list, and cells
					// are refilled from the top. Because of this, the cell the user edited can end
					// up showing a different punch.
					for (i = 0; i < alDay.Count; i ++)
					{
						string sName			= "C" + nColumn.ToString() + "R" + i.ToString();
						CyvaVik.Members.PunchData oPunch = (CyvaVik.Members.PunchData)alDay[i];
						oPunch.Row				= i;
						// A punch with no punch date takes the date part of its time.
						if (oPunch.dtPunchDate <= CyvaVik.Members.MinSqlDateTime) oPunch.dtPunchDate = oPunch.dtDate.Date;
						(tcTimes.Controls[sName] as WtTimeEdit).Tag	= oPunch;
						(tcTimes.Controls[sName] as WtTimeEdit).SetFromDateTime(oPunch.dtDate);
						// An odd count colours the whole day red. Otherwise, punches dated after
						// the work date are aquamarine and the rest are white.
						if (CyvaVik.Members.IsOdd(alDay.Count))
						{
							(tcTimes.Controls[sName] as WtTimeEdit).BackColor = System.Drawing.Color.Red;
							(tcTimes.Controls[sName] as WtTimeEdit).ForeColor = Color.White;
						}
						else
						{
							if (dtWorkDate.Date < oPunch.dtDate.Date)
							{
								(tcTimes.Controls[sName] as WtTimeEdit).BackColor = System.Drawing.Color.Aquamarine;
							}
							else 
							{
								(tcTimes.Controls[sName] as WtTimeEdit).BackColor = System.Drawing.Color.White;
							}
							(tcTimes.Controls[sName] as WtTimeEdit).ForeColor	= System.Drawing.Color.Black;
						}
						alDay.RemoveAt(i);
						alDay.Insert(i, oPunch);
					}
					// Rows below the last punch are cleared. Their tags lose their punch ID, get
					// type −1 and keep only their date at midnight.
					for (; i < m_nMaxRows; i ++)
					{
						string sName			= "C" + nColumn.ToString() + "R" + i.ToString();
						CyvaVik.Members.PunchData oTag = (CyvaVik.Members.PunchData)(tcTimes.Controls[sName] as WtTimeEdit).Tag;
						oTag.bDirty				= false;
						oTag.bInError			= false;
						oTag.nPunchID			= 0;
						oTag.nPunchType			= -1;
						oTag.dtDate				= CreateDateTime(oTag.dtDate.Year, oTag.dtDate.Month, oTag.dtDate.Day, 0, 0, 0);
						(tcTimes.Controls[sName] as WtTimeEdit).Tag	= oTag;
						(tcTimes.Controls[sName] as WtTimeEdit).BackColor = System.Drawing.Color.White;
						(tcTimes.Controls[sName] as WtTimeEdit).SetFromDateTime(CyvaVik.Members.MinSqlDateTime);
					}
					
					// With Recalculate set, the week is rebuilt through the database and listeners
					// are told before and after. Otherwise NeedsRecalc is raised so the owner can
					// recalculate later.
					if (Recalculate)
					{
						OnRecalculating(true);
						// The week index comes from integer division of the column by seven:
						// column 9 gives week 1.
						int nWeek	= nColumn/7;
						RecalculateTotals(m_nTempID, m_nEmpKey, dtWorkDate, (ArrayList)m_alPunches[nWeek], nWeek);
						UpdateTimecardTotalsArrayList(dtWorkDate, nWeek);
						UpdateTimecardWeeklyTotals(dtWorkDate, nWeek);
						OnUpdateTotals();
						OnRecalculating(false);
					}
					else
					{
						OnNeedsRecalc();
					}

					if (oCurCell.Row == m_nMaxRows - 1 && m_TcEdits.TcEditCode == "Added")
					{
						//if entered a time on the last line then add a line
						int nLastRow			= m_nMaxRows - 1;
						// A value added on the last row triggers a new row. The check reads the
						// last row's tag after the redraw above has run.
						string sName			= "C" + nColumn.ToString() + "R" + nLastRow.ToString();
						CyvaVik.Members.PunchData oTag = (CyvaVik.Members.PunchData)(tcTimes.Controls[sName] as WtTimeEdit).Tag;
						if (oTag.dtDate.TimeOfDay > CyvaVik.Members.MinSqlDateTime.TimeOfDay)
						{
							// AddRow must run before the count is incremented, because it uses
							// m_nMaxRows as the new row's index. The forced resize then recomputes
							// both scroll bars.
							AddRow();
							m_nMaxRows ++;
							m_nCurrentRows ++;
							tcTimes.Height = (m_nCellHeight - 1) * (m_nMaxRows + 2);
							WtTimecard_Resize(null,	null);
						}
					}
				}

			}
			this.Cursor = Cursors.Default;
			this.ResumeLayout();

		}

		private void AddRow()
		{
			// Creates one empty cell per day at row index m_nMaxRows for every loaded week, wired
			// with the same handlers as the cells from InitTimecard. The caller increments the row
			// counts afterwards.
			int nRow = m_nMaxRows;
			DateTime dtCurDay = m_dtFirstDate;
			for(int j = 0; j < m_nWeekCount; j ++) 
			{
				for(int i = 0; i < 7; i ++) 
				{
					WtTimeEdit txtTime		= new WtTimeEdit();

					int nCureDay			= j * 7 + i;
					txtTime.Hours			= false;
					txtTime.Military		= CyvaVik.Members.Military;
					txtTime.Name			= "C" + nCureDay.ToString() + "R" + nRow.ToString();
					txtTime.MaximumSize		= new System.Drawing.Size(500, 20);
					txtTime.MinimumSize		= new System.Drawing.Size(40, 20);
					float fFontSize			= 7f;
					txtTime.Font			= new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif,fFontSize);
					txtTime.Size			= new System.Drawing.Size(m_nCellWidth, m_nCellHeight);
					// The tab index uses the row count from before the caller's increment.
					txtTime.TabIndex		= j * m_nMaxRows * 7 + (i + 1 + (nRow * 7));
					CyvaVik.Members.PunchData oTag;
					oTag					= new CyvaVik.Members.PunchData();
					
					// New cells hold MinSqlDateTime, so Hover and TimeEnter treat them as empty.
					oTag.dtDate				= CyvaVik.Members.MinSqlDateTime;
					oTag.Row				= nRow; 
					oTag.Col				= i + j * 7;
					oTag.bDirty				= false;
					oTag.nWeek				= j;
					oTag.bInError			= false;

					txtTime.Tag				= oTag; 
					txtTime.TextChanged		+= new EventHandler(TimeTextChanged);
					txtTime.Validating		+= new System.ComponentModel.CancelEventHandler(TimeLeave);
					txtTime.Enter			+= new EventHandler(TimeEnter);
					txtTime.MouseHover		+= new EventHandler(Hover);
					txtTime.KeyDown			+= new KeyEventHandler(TimeKeyDown);
					
					txtTime.Location		= new Point( (m_nCellWidth - 1) * 8 * j + (m_nCellWidth - 1) * i, (m_nCellHeight - 1) * nRow);

					txtTime.Enabled			= true;
					// Days outside the display period are disabled and shown in the Control
					// colour.
					if (dtCurDay.Date < m_dtDisplayPeriodStart.Date || dtCurDay.Date > m_dtDisplayPeriodEnd.Date)
					{
						txtTime.Enabled			= false;
						txtTime.BackColor		= System.Drawing.SystemColors.Control;
					}
					tcTimes.Controls.Add(txtTime);
					dtCurDay = dtCurDay.AddDays(1);
				}
			}
		}


		/// <summary>
		/// Recalculates and redisplays the given number of weeks. Recalculate is set for the
		/// duration and then put back to its previous value, and Recalculating is raised before and
		/// after.
		/// </summary>
		public void ForceUpdateTCTotals(DateTime dtFirstDate, int nWeeks)
		{
			OnRecalculating(true);
			bool bRecalculate	= Recalculate;
			Recalculate			= true;
			UpdateTCTotals(dtFirstDate, nWeeks);
			Recalculate			= bRecalculate;
			OnRecalculating(false);
		}

		private void UpdateTCTotals(DateTime dtFirstDate, int nWeeks)
		{
			this.Cursor = Cursors.WaitCursor;
			this.SuspendLayout();
			// nWeeks must not exceed the number of weeks in m_alPunches. Week i starts seven days
			// times i after dtFirstDate.
			for (int i = 0; i < nWeeks; i ++)
			{
				RecalculateTotals(m_nTempID, m_nEmpKey, dtFirstDate.AddDays(i * 7), (ArrayList)m_alPunches[i], i);
				UpdateTimecardTotalsArrayList(dtFirstDate.AddDays(i * 7), i);
				UpdateTimecardWeeklyTotals(dtFirstDate.AddDays(i * 7), i);
			}
			OnUpdateTotals();
			this.Cursor = Cursors.Default;
			this.ResumeLayout();
		}

		/// <summary>
		/// For each of the seven days of the week containing dtToday, it reads the day's timecards
		/// row under the temporary ID. It then sets and colours the seven totals rows of column
		/// week × 8 + day + 1. An exception is logged and stops the remaining days.
		/// </summary>
		private void UpdateTimecardTotalsArrayList (DateTime dtToday, int nWeek)
		{
			DateTime dtCurWeek			= dtToday;
			DateTime dtCurDayFirst		= CyvaVik.Members.GetFirstDayOfThisWeek(dtCurWeek);
			try
			{
				for (int i = 0; i < 7; i ++)
				{
					Pelmevia.DataAccess.WtSqlSelect oSelect = new Pelmevia.DataAccess.WtSqlSelect();
					oSelect.AddFromTable("timecards");
					oSelect.AddSelectColumn("tc_hours");
					oSelect.AddSelectColumn("tc_reg_hrs");
					oSelect.AddSelectColumn("tc_ovt_hrs");
					oSelect.AddSelectColumn("tc_ovt2_hrs");
					oSelect.AddSelectColumn("tc_oth_hrs");
					oSelect.AddWhereCriteria("tc_date", "=", CyvaVik.Members.DateTimeToTcDate(dtCurDayFirst.AddDays(i)));
					oSelect.AddWhereCriteria("tc_emp",  "=", m_nTempID);
					Pelmevia.DataAccess.WtSqlResults oResult = oSelect.ExecuteSql();
					if (oResult.RowCount > 0)
					{
						//Hours
						int nCell				= nWeek * 8 + (i + 1); //add one because the zero week is the thumb area
						int nHours				= oResult.GetValueAsInt("tc_hours",0);
						string sName			= "T" + nCell.ToString() + "R0";
                        (tcTotals.Controls[sName] as WtTimeEdit).SetTotal(nHours);
 						// Each value is set before ColorTotals runs, because the colouring reads
 						// the same cell.
 						ColorTotals(0, sName, nHours, nWeek, i);
						//Absence
						int nAbsence			= oResult.GetValueAsInt("tc_oth_hrs",0);
						sName					= "T" + nCell.ToString() + "R1";
						(tcTotals.Controls[sName] as WtTimeEdit).SetTotal(nAbsence);
 						ColorTotals(1, sName, nAbsence, nWeek, i);
						//Regular
						int nRegular			= oResult.GetValueAsInt("tc_reg_hrs",0);
						sName					= "T" + nCell.ToString() + "R2";
						(tcTotals.Controls[sName] as WtTimeEdit).SetTotal(nRegular);
 						ColorTotals(2, sName, nRegular, nWeek, i);
						//Group Daily/Weekly Threshold
						int nGroup				= GetGroupDailyOTThreshold(i);
						sName					= "T" + nCell.ToString() + "R3";
						(tcTotals.Controls[sName] as WtTimeEdit).SetTotal(nGroup);
 						ColorTotals(3, sName, nGroup, nWeek, i);
						//Overtime
						int nOvertime			= oResult.GetValueAsInt("tc_ovt_hrs", 0);
						sName					= "T" + nCell.ToString() + "R4";
						(tcTotals.Controls[sName] as WtTimeEdit).SetTotal(nOvertime);
 						ColorTotals(4, sName, nOvertime, nWeek, i);
						//Group Daily/Weekly Threshold2
						int nGroup2				= GetGroupDailyOT2Threshold(i);
						sName					= "T" + nCell.ToString() + "R5";
						(tcTotals.Controls[sName] as WtTimeEdit).SetTotal(nGroup2);
 						ColorTotals(5, sName, nGroup2, nWeek, i);
						//Overtime2
						int nOvertime2			= oResult.GetValueAsInt("tc_ovt2_hrs", 0);
						sName					= "T" + nCell.ToString() + "R6";
						(tcTotals.Controls[sName] as WtTimeEdit).SetTotal(nOvertime2);
 						ColorTotals(6, sName, nOvertime2, nWeek, i);
					}
					else
					{
						// A day without a timecards row shows zeros, but the threshold rows still
						// come from the group.
						int nCell				= nWeek * 8 + (i + 1); //add one because the zero week is the thumb area
						//Hours
						int nHours				= 0;
						string sName			= "T" + nCell.ToString() + "R0";
						(tcTotals.Controls[sName] as WtTimeEdit).SetTotal(nHours);
 						ColorTotals(0, sName, nHours, nWeek, i);
						//Absence
						int nAbsence			= 0;
						sName					= "T" + nCell.ToString() + "R1";
						(tcTotals.Controls[sName] as WtTimeEdit).SetTotal(nAbsence);
 						ColorTotals(1, sName, nAbsence, nWeek, i);
						//Regular
						int nRegular			= 0;
						sName					= "T" + nCell.ToString() + "R2";
						(tcTotals.Controls[sName] as WtTimeEdit).SetTotal(nRegular);
 						ColorTotals(2, sName, nRegular, nWeek, i);
						//Group Daily/Weekly Threshold
						int nGroup				= GetGroupDailyOTThreshold(i);
						sName					= "T" + nCell.ToString() + "R3";
						(tcTotals.Controls[sName] as WtTimeEdit).SetTotal(nGroup);
 						ColorTotals(3, sName, nGroup, nWeek, i);
						//Overtime
						int nOvertime			= 0;
						sName					= "T" + nCell.ToString() + "R4";
						(tcTotals.Controls[sName] as WtTimeEdit).SetTotal(nOvertime);
 						ColorTotals(4, sName, nOvertime, nWeek, i);
						//Group Daily/Weekly Threshold2
						int nGroup2				= GetGroupDailyOT2Threshold(i);
						sName					= "T" + nCell.ToString() + "R5";
						(tcTotals.Controls[sName] as WtTimeEdit).SetTotal(nGroup2);
 						ColorTotals(5, sName, nGroup2, nWeek, i);
						//Overtime2
						int nOvertime2			= 0;
						sName					= "T" + nCell.ToString() + "R6";
						(tcTotals.Controls[sName] as WtTimeEdit).SetTotal(nOvertime2);
 						ColorTotals(6, sName, nOvertime2, nWeek, i);
					}
				}
			}
			catch(Exception e)
			{
				Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.Error, "Error updating totals: " + e.Message);
			}
		}

		/// <summary>
		/// Returns the group's regular-hours time for the weekday, in minutes (hours × 60 +
		/// minutes): 8:30 gives 510. It returns 0 when GrpOvtDayOrWk is 1, so a value of 2 fills
		/// both the daily and the weekly threshold rows.
		/// </summary>
		private int GetGroupDailyOTThreshold(int nDay)
		{
			int nMinutes = 0;
			if (m_CurrentGroup.GrpOvtDayOrWk != 1)
			{
				switch (nDay)
				{
					case 0:
						nMinutes = ((m_CurrentGroup.GrpReg1.Hour * 60) + m_CurrentGroup.GrpReg1.Minute);
						break;
					case 1:
						nMinutes = ((m_CurrentGroup.GrpReg2.Hour * 60) + m_CurrentGroup.GrpReg2.Minute);
						break;
					case 2:
						nMinutes = ((m_CurrentGroup.GrpReg3.Hour * 60) + m_CurrentGroup.GrpReg3.Minute);
						break;
					case 3:
						nMinutes = ((m_CurrentGroup.GrpReg4.Hour * 60) + m_CurrentGroup.GrpReg4.Minute);
						break;
					case 4:
						nMinutes = ((m_CurrentGroup.GrpReg5.Hour * 60) + m_CurrentGroup.GrpReg5.Minute);
						break;
					case 5:
						nMinutes = ((m_CurrentGroup.GrpReg6.Hour * 60) + m_CurrentGroup.GrpReg6.Minute);
						break;
					case 6:
						nMinutes = ((m_CurrentGroup.GrpReg7.Hour * 60) + m_CurrentGroup.GrpReg7.Minute);
						break;
				}
			}
			return nMinutes;
		}

		private int GetGroupDailyOT2Threshold(int nDay)
		{
			int nMinutes = 0;
			if (m_CurrentGroup.GrpOvtDayOrWk != 1)
			{
				switch (nDay)
				{
					case 0:
						nMinutes = ((m_CurrentGroup.GrpOvt1.Hour * 60) + m_CurrentGroup.GrpOvt1.Minute);
						break;
					case 1:
						nMinutes = ((m_CurrentGroup.GrpOvt2.Hour * 60) + m_CurrentGroup.GrpOvt2.Minute);
						break;
					case 2:
						nMinutes = ((m_CurrentGroup.GrpOvt3.Hour * 60) + m_CurrentGroup.GrpOvt3.Minute);
						break;
					case 3:
						nMinutes = ((m_CurrentGroup.GrpOvt4.Hour * 60) + m_CurrentGroup.GrpOvt4.Minute);
						break;
					case 4:
						nMinutes = ((m_CurrentGroup.GrpOvt5.Hour * 60) + m_CurrentGroup.GrpOvt5.Minute);
						break;
					case 5:
						nMinutes = ((m_CurrentGroup.GrpOvt6.Hour * 60) + m_CurrentGroup.GrpOvt6.Minute);
						break;
					case 6:
						nMinutes = ((m_CurrentGroup.GrpOvt7.Hour * 60) + m_CurrentGroup.GrpOvt7.Minute);
						break;
				}
			}
			return nMinutes;
		}

		/// <summary>
		/// Returns the first weekly overtime threshold in minutes, which fills row 3 of the weekly
		/// boxes.
		/// </summary>
		private int GetGroupWeeklyOTThreshold ()
		{
			int nMinutes = 0;
			// Weekly thresholds apply when GrpOvtDayOrWk is above 0. Fractional hours count:
			// 40.5 gives 2430.
			if (m_CurrentGroup.GrpOvtDayOrWk > 0)
			{
				nMinutes = (int)(m_CurrentGroup.GrpWklyOvtHrs * 60);
			}
			return nMinutes;
		}

		/// <summary>
		/// Works like the weekly overtime threshold but uses GrpWklyOv2Hrs, so 45 hours gives 2700.
		/// </summary>
		private int GetGroupWeeklyOT2Threshold ()
		{
			int nMinutes = 0;
			if (m_CurrentGroup.GrpOvtDayOrWk > 0)
			{
				nMinutes = (int)(m_CurrentGroup.GrpWklyOv2Hrs * 60);
			}
			return nMinutes;
		}

		/// <summary>
		/// This function sorts an array of punches based on time
		/// </summary>
		private void SortPunches(ArrayList alPunches)
		{
			// Compares every pair of indexes and swaps entries i and j whenever entry i's time is
			// earlier than entry j's. This works in place on the list that TimeLeave stores back
			// into m_alPunches.
			int i, j, nCount;
			nCount		= alPunches.Count;
			for (i = 0; i < nCount; i ++)
			{
				for (j = 0; j < nCount - 1; j ++)
				{
					DateTime dtOne = ((CyvaVik.Members.PunchData)alPunches[i]).dtDate;
					DateTime dtTwo = ((CyvaVik.Members.PunchData)alPunches[j]).dtDate;
					if (dtOne < dtTwo)
					{
						CyvaVik.Members.PunchData oTemp = (CyvaVik.Members.PunchData)alPunches[i];
						alPunches[i] = alPunches[j];
						alPunches[j] = oTemp;
					}
				}
			}
		}

		/// <summary>
		/// Builds a tooltip for punch cells that hold a value, showing the tag's date, the punch
		/// type name and, for odd days, a warning. Empty cells get an empty tip.
		/// </summary>
		private void Hover (object sender, System.EventArgs e)
		{
			WtTimeEdit oSender = (WtTimeEdit)sender;
			// Comparing against MinSqlDateTime separates filled cells from cleared ones.
			if (oSender.ToDateTime() > CyvaVik.Members.MinSqlDateTime)
			{
				string sTip;
				DateTime dtTip		= ((CyvaVik.Members.PunchData)oSender.Tag).dtDate;
				sTip				= dtTip.ToShortDateString();
				sTip				+= "\n";
				sTip				+= CyvaVik.Members.GetPunchType(((CyvaVik.Members.PunchData)oSender.Tag).nPunchType);
				if (((CyvaVik.Members.PunchData)oSender.Tag).bInError)
				{
					sTip			+= "\n";
					sTip			+= "This day has an odd number of punches. The totals can not be calculated.";
				}	
				toolTip.SetToolTip((Control)sender, sTip);
			}
			else
			{
				toolTip.SetToolTip((Control)sender, "");
			}
		}

		/// <summary>
		/// Daily totals cells get a tip that depends on their row and on whether they show any
		/// text, and it names the day and date from the header boxes. Weekly boxes get a tip that
		/// depends only on their row, except that the threshold rows also check for text.
		/// </summary>
		private void HoverTotals (object sender, System.EventArgs e)
		{
			if (sender is WtTimeEdit)
			{
				WtTimeEdit oSender = (WtTimeEdit)sender;
				int nCol = ((RowCol)oSender.Tag).Col;
				int nRow = ((RowCol)oSender.Tag).Row;
				string sTip		= "";
				// The header boxes are looked up by the tag's Col, which uses the same week × 7 +
				// day numbering.
				if (nCol % 8 != 0 || nCol == 0)
				{
					string sDay = (tcHeader.Controls["dayTextBox" + nCol.ToString()] as TextBox).Text;
					string sDate = (tcHeader.Controls["dateTextBox" + nCol.ToString()] as TextBox).Text;
					switch (nRow)
					{
						case 0:
							// Empty text selects the alternate message, for example the note that
							// overtime is calculated weekly when the threshold cell is blank.
							if (oSender.Text.Length > 0)
							{
								sTip			= "Total Time for " + sDay + ", " + sDate + " after the group rules are applied. To see what changes where made by the the group rules, click the Adjustments button."; 
							}
							else
							{ 
								sTip			= "No total means no time has been processed or the day does not have an even number of punches and can not be calculated."; 
							}
							break;                                      
						case 1:                                         
							if (oSender.Text.Length > 0)
							{
								sTip			= "Total time this employee was absent on " + sDay + ", " + sDate + ". To change absence time, click the Absences button."; 
							}
							else
							{ 
								sTip			= "To add absence time, click the Absences button."; 
							}
							break;                                      
						case 2:                                         
							if (oSender.Text.Length > 0)
							{
								sTip			= "Total time for " + sDay + ", " + sDate + " including paid absence time that is counted toward regular pay."; 
							}
							else
							{ 
								sTip			= "";
							}
							break;                                      
						case 3:                                         
							if (oSender.Text.Length > 0)
							{
								sTip			= "Number of Regular hours that are required before overtime is paid. Overtime is being calculated daily."; 
							}
							else
							{ 
								sTip			= "Overtime is being calculated weekly."; 
							}
							break;                                      
						case 4:                                         
							if (oSender.Text.Length > 0)
							{
								sTip			= "Total time for " + sDay + ", " + sDate + " including absence time that is included in overtime that is counted toward overtime pay."; 
							}
							else
							{ 
								sTip			= "No hours qualify for overtime on " + sDay + ", " + sDate; 
							}
							break;                                      
						case 5:                                         
							if (oSender.Text.Length > 0)
							{
								sTip			= "Number of Regular hours plus Overtime hours that are required before overtime is paid. Overtime is being calculated daily."; 
							}
							else
							{ 
								sTip			= "Overtime 2 is being calculated weekly."; 
							}
							break;                                      
						case 6:                                         
							if (oSender.Text.Length > 0)
							{
								sTip			= "Total time for " + sDay + ", " + sDate + " including absence time that is included in overtime that is counted toward overtime 2 pay."; 
							}
							else
							{ 
								sTip			= "No hours qualify for overtime 2 on " + sDay + ", " + sDate; 
							}
							break;
					}
					toolTipTotals.SetToolTip((Control)sender, sTip);
				}
			}
			else if (sender is TextBox)
			{
				// Weekly boxes are plain TextBoxes with a RowCol tag, so only the row decides the
				// tip.
				TextBox oSender = (TextBox)sender;
				int nRow = ((RowCol)oSender.Tag).Row;
				string sTip		= "";
				switch (nRow)
				{
					case 0:
						sTip			= "Total time for the week.";
						break;
					case 1:
						sTip			= "Total paid absence time for the week.";
						break;
					case 2:
						sTip			= "Total time paid at the regular rate for the week."; 
						break;
					case 3:
						if (oSender.Text.Length > 0)
						{
							sTip			= "Total regular hours that must be worked this week before any time is paid at the overtime rate."; 
						}
						else
						{ 
							sTip			= "Overtime for this week is being calculated daily."; 
						}
						break;
					case 4:
						sTip			= "Total hours that will be paid at the overtime rate.";
						break;
					case 5:
						if (oSender.Text.Length > 0)
						{
							sTip			= "Total regular plus overtime hours that must be worked this week before any time is paid at the overtime 2 rate."; 
						}
						else
						{ 
							sTip			= "Overtime for this week is being calculated daily."; 
						}
						break;
					case 6:
						sTip			= "Total hours that will be paid at the overtime 2 rate.";
						break;
				}
				toolTipWeeklyTotals.SetToolTip((Control)sender, sTip);
			}
		}
		#endregion
		#region KeyBoard



		/// <summary>
		/// Moves focus with the keys. Enter, Return and Down go to the next row in the same column,
		/// and from the last row to row 0 of the next day, wrapping to day 0. Up goes to the
		/// previous row, and from row 0 to the last row of the previous day. Leaving a cell this
		/// way raises its validation and so runs TimeLeave.
		/// </summary>
		private void TimeKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Only cells whose names start with C take part, so totals cells are ignored.
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
			{
				if (sender is WtTimeEdit)
				{
					try
					{
						WtTimeEdit oSender	= (WtTimeEdit)sender;
						if (oSender.Name.StartsWith("C"))
						{
							int nColumn			= ((CyvaVik.Members.PunchData)oSender.Tag).Col;
							int nRow			= ((CyvaVik.Members.PunchData)oSender.Tag).Row;
							// With 10 rows, pressing Down on row 9 of day 6 in a one-week card
							// wraps to day 0, row 0.
							if (m_nMaxRows > nRow + 1)
							{
								string sName		= "C" + nColumn.ToString() + "R" + (nRow + 1).ToString();
								tcTimes.Controls[sName].Focus();
								e.SuppressKeyPress = true;
							}
							else 
							{
								int nNewColumn = nColumn + 1;
								// The last day index is m_nWeekCount × 7 − 1. Going past it wraps
								// to the first day.
								if (nNewColumn >= m_nWeekCount*7)
								{
									nNewColumn = 0;
								}
								string sName			= "C" + nNewColumn.ToString() + "R0";
								tcTimes.Controls[sName].Focus();
								e.SuppressKeyPress = true;
							}
						}
					}
					catch (Exception ex)
					{
						Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.Error, "Error in KeyDown event handler TimeKeyDown in Timecards Window. (Not Fatal) " + ex.Message);
						e.SuppressKeyPress = true;
					}
				}
			}
			else if (e.KeyCode == Keys.Up)
			{
				if (sender is WtTimeEdit)
				{
					try
					{
						WtTimeEdit oSender	= (WtTimeEdit)sender;
						if (oSender.Name.StartsWith("C"))
						{
							int nColumn			= ((CyvaVik.Members.PunchData)oSender.Tag).Col;
							int nRow			= ((CyvaVik.Members.PunchData)oSender.Tag).Row;
							// From row 0 the focus moves to the last built row of the previous
							// day. Day 0 wraps to the last day.
							if (nRow - 1 >= 0)
							{
								string sName		= "C" + nColumn.ToString() + "R" + (nRow - 1).ToString();
								tcTimes.Controls[sName].Focus();
								e.SuppressKeyPress = true;
							}
							else 
							{
								int nNewColumn = nColumn - 1;
								if (nNewColumn < 0)
								{
									// Any exception is logged and the key press is still
									// suppressed, so the text box never receives the key.
									nNewColumn = m_nWeekCount * 7 - 1;
								}
								string sName			= "C" + nNewColumn.ToString() + "R" + (m_nMaxRows - 1).ToString();
								tcTimes.Controls[sName].Focus();
								e.SuppressKeyPress = true;
							}
						}
					}
					catch (Exception ex)
					{
						Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.Error, "Error in KeyDown event handler TimeKeyDown in Timecards Window. (Not Fatal) " + ex.Message);
						e.SuppressKeyPress = true;
					}
				}
			}
		}

		/// <summary>
		/// Tabs to the next day after a punch
		/// </summary>
		public void NextDay()
		{
			// Moves the current cell's punch to the next day when it sits on the column's date, or
			// back to the column's date when it is later. It then reprocesses the cell through
			// TimeLeave with a null e. m_dtCellLastValue still holds the value from TimeEnter, so
			// the change is detected.
			int nCurrentColumn	= ((CyvaVik.Members.PunchData)m_CurrentCell.Tag).Col;
			DateTime dtWorkYear	= ((DateTime)tcHeader.Controls["datetextbox" + nCurrentColumn.ToString()].Tag);
			DateTime dtCur		= ((CyvaVik.Members.PunchData)m_CurrentCell.Tag).dtDate;

			// An empty cell holds a date earlier than the work date, so neither branch runs and
			// nothing changes.
			if (dtWorkYear.Date == dtCur.Date)
			{
				CyvaVik.Members.PunchData oTag	= (CyvaVik.Members.PunchData)m_CurrentCell.Tag;
				oTag.dtDate						= ((CyvaVik.Members.PunchData)m_CurrentCell.Tag).dtDate.AddDays(1);
				string sName					= "C" + ((CyvaVik.Members.PunchData)m_CurrentCell.Tag).Col.ToString() + "R" + ((CyvaVik.Members.PunchData)m_CurrentCell.Tag).Row.ToString();
				tcTimes.Controls[sName].Tag		= oTag;
				(tcTimes.Controls[sName] as WtTimeEdit).SetFromDateTime(oTag.dtDate);
				// Forces Recalculate
				TimeLeave(tcTimes.Controls[sName], null);
			}
			else if(dtCur.Date > dtWorkYear.Date)
			{
				// A punch already dated after the work date is moved back one day.
				CyvaVik.Members.PunchData oTag	= (CyvaVik.Members.PunchData)m_CurrentCell.Tag;
				oTag.dtDate						= ((CyvaVik.Members.PunchData)m_CurrentCell.Tag).dtDate.AddDays(-1);
				string sName					= "C" + ((CyvaVik.Members.PunchData)m_CurrentCell.Tag).Col.ToString() + "R" + ((CyvaVik.Members.PunchData)m_CurrentCell.Tag).Row.ToString();
				(tcTimes.Controls[sName] as WtTimeEdit).Tag		= oTag;
				(tcTimes.Controls[sName] as WtTimeEdit).SetFromDateTime(oTag.dtDate);
				TimeLeave(tcTimes.Controls[sName], null);
			}
		}
		#endregion

		#region Structures

		/// <summary>
		/// Tag type for the totals cells. Daily cells store week × 7 + day in Col, and weekly boxes
		/// store a multiple of 8.
		/// </summary>
		private struct RowCol
		{
			public int Row;
			public int Col;
		}
		#endregion Structures
		#region Event Handlers
		/// <summary>
		/// Handler signatures for the five public events. The event for the recalculation flag uses
		/// the RecalculateingHandler spelling.
		/// </summary>
		public delegate void HistoryChangeHandler(object sender, DateTime dtOld, DateTime dtNew);
		public delegate void	NeedsRecalcHandler (object sender);
		public delegate void	NextDayHandler (object sender, int nNextDay);
		public delegate void	RecalculateingHandler (object sender, bool bRecalculating);
		public delegate void	UpdateTotalsHandler (object sender);

		//events
		protected virtual void OnUpdateTotals()
		{
			// Each On* method raises its event only when a handler is attached, and passes this
			// control as the sender.
			if (UpdateTotals != null)
				UpdateTotals(this);
		}

		protected virtual void OnNeedsRecalc()
		{
			if (NeedsRecalc != null)
				NeedsRecalc(this);
		}

		protected virtual void OnNextDayUpdate(int nNextDay)
		{
			if (NextDayUpdate != null)
				NextDayUpdate(this, nNextDay);
		}

		protected virtual void OnHistoryChanged(DateTime dtOld, DateTime dtNew)
		{
			if (HistoryChanged != null)
				HistoryChanged(this, dtOld, dtNew);
		}

		protected virtual void OnRecalculating(bool bRecalculating)
		{
			if (Recalculating != null)
				Recalculating(this, bRecalculating);
		}
	
		#endregion Event Handlers
	}
}
