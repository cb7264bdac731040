namespace Pelmevia.NorlaNor
{
	using System.Collections.Generic;

	using System.Windows.Forms;
	using System.Windows.Forms.VisualStyles;
	using Janus.Windows.EditControls;
	using Janus.Windows.GridEX;
	using Janus.Windows.GridEX.EditControls;


	/// <summary>
	/// Keeps the weekly working-day check boxes in step with the schedule in and out times.
	/// </summary>
	public class GroupWorkingHelper
	{
		#region Local Members
		//cache them
		private List<CheckBox> m_colCheckBoxes;
		/// <summary>
		/// Index i of each list belongs to day i+1; all three lists must hold seven entries in the
		/// same order.
		/// </summary>
		private List<WtTime> m_colWtIn;
		private List<WtTime> m_colWtOut;
		#endregion Local Members
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="GroupWorkingHelper"/> class.
		/// </summary>
		public GroupWorkingHelper()
		{
			// With this constructor the lists stay empty: the mask methods return 0 and
			// GetIntMaskFromSchedules throws on its first index.
			m_colCheckBoxes = new List<CheckBox>();
			m_colWtIn = new List<WtTime>();
			m_colWtOut = new List<WtTime>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GroupWorkingHelper"/> class.
		/// </summary>
		public GroupWorkingHelper(
			CheckBox cb1, CheckBox cb2, CheckBox cb3, CheckBox cb4, CheckBox cb5, CheckBox cb6, CheckBox cb7,
			WtTime wtIn1, WtTime wtIn2, WtTime wtIn3, WtTime wtIn4, WtTime wtIn5, WtTime wtIn6, WtTime wtIn7,
			WtTime wtOut1, WtTime wtOut2, WtTime wtOut3, WtTime wtOut4, WtTime wtOut5, WtTime wtOut6, WtTime wtOut7)
		{
			SetupControls(cb1, cb2, cb3, cb4, cb5, cb6, cb7, wtIn1, wtIn2, wtIn3, wtIn4, wtIn5, wtIn6, wtIn7, wtOut1, wtOut2, wtOut3, wtOut4, wtOut5, wtOut6, wtOut7);
		}
		#endregion Constructor
		#region EventHandlers
		private void SetupControls(
			CheckBox cb1, CheckBox cb2, CheckBox cb3, CheckBox cb4, CheckBox cb5, CheckBox cb6, CheckBox cb7,
			WtTime wtIn1, WtTime wtIn2, WtTime wtIn3, WtTime wtIn4, WtTime wtIn5, WtTime wtIn6, WtTime wtIn7,
			WtTime wtOut1, WtTime wtOut2, WtTime wtOut3, WtTime wtOut4, WtTime wtOut5, WtTime wtOut6, WtTime wtOut7)
		{
			//workingcheckboxes
			m_colCheckBoxes = new List<CheckBox>();
			m_colCheckBoxes.Add(cb1);
			m_colCheckBoxes.Add(cb2);
			m_colCheckBoxes.Add(cb3);
			m_colCheckBoxes.Add(cb4);
			m_colCheckBoxes.Add(cb5);
			m_colCheckBoxes.Add(cb6);
			m_colCheckBoxes.Add(cb7);

			m_colWtIn = new List<WtTime>();
			//schedule in controls
			m_colWtIn.Add(wtIn1);
			m_colWtIn.Add(wtIn2);
			m_colWtIn.Add(wtIn3);
			m_colWtIn.Add(wtIn4);
			m_colWtIn.Add(wtIn5);
			m_colWtIn.Add(wtIn6);
			m_colWtIn.Add(wtIn7);

			m_colWtOut = new List<WtTime>();
			//schedule out controls
			m_colWtOut.Add(wtOut1);
			m_colWtOut.Add(wtOut2);
			m_colWtOut.Add(wtOut3);
			m_colWtOut.Add(wtOut4);
			m_colWtOut.Add(wtOut5);
			m_colWtOut.Add(wtOut6);
			m_colWtOut.Add(wtOut7);
		}
		#endregion EventHandlers

		#region Working days
		/// <summary>
		/// Returns whether the specified working has the specified day flagged.
		/// </summary>
		/// <param name="working">To check working for.</param>
		/// <param name="day">To check day for.</param>
		/// <returns><c>true</c> if the specified working has the specified day flagged.</returns>
		private bool IsWorkingChecked(int working, int day)
		{
			bool result = false;
			// day is the bit value (1, 2, 4 ... 64), not the day number. Example: working 5, day 4
			// gives false.
			result = (working & day) == day;
			/* If the day is in the present in the working int.  	*/

			return result;
		}

		/// <summary>
		/// Gets the working check.
		/// </summary>
		/// <param name="day">Day number 1-7.</param>
		/// <returns></returns>
		public int GetWorkingCheck(int day)
		{
			int workingCheck = GetWorkingCheck();
			// Reads the current boxes, then tests day number day within that mask.
			workingCheck = GetWorkingCheck(workingCheck, day);
			return workingCheck;
			
		}

		/// <summary>
		/// Gets the working check.
		/// </summary>
		/// <param name="day">Day 1-7.</param>
		/// <param name="mask">Mask.</param>
		/// <returns></returns>
		public static int GetWorkingCheck(int mask, int day)
		{
			int result = 0;
			// Day 1 is bit value 1 and day 7 is 64. Example: mask 5, day 3 tests bit value 4 and
			// returns 1.
			int nMask = (1) << (day - 1);
			
			if ((mask & nMask) == nMask)
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Sets the enabled working check boxes from the mask.
		/// </summary>
		public void SetWorkingCheck(int mask)
		{
			int nday = 1;

			//check those boxes associated with the working value 
			foreach (CheckBox cb in m_colCheckBoxes)
			{
				// A disabled box is always left unchecked, whatever the mask says.
				cb.Checked = (cb.Enabled && IsWorkingChecked(mask, nday));
				nday = nday * 2;
			}
		}


		/// <summary>
		/// Gets working check from values on the checkboxes.
		/// </summary>
		/// <returns>Int mask of those days checked.</returns>
		public int GetWorkingCheck()
		{
			int result = 0;
			int nday = 1;
				
			foreach (CheckBox cb in m_colCheckBoxes)
			{
				if (cb.Checked)
				{
					// Example: first and third boxes checked give 1 + 4 = 5.
					result += nday;
				}
				nday = nday * 2;
			}

			return result;
		}

		/// <summary>
		/// Enables working CheckBoxes depending on working value.
		/// </summary>
		/// <param name="working">Working value.</param>

		public void EnableWorkingCheck(int working)
		{
			int nday = 1;
			bool bCheckEnabled = false;
			foreach (CheckBox cb in m_colCheckBoxes)
			{
				bCheckEnabled = IsWorkingChecked(working, nday);
				//if we are disabling it should be unchecked
				if(!bCheckEnabled)
				{
					// Unchecking before disabling keeps disabled days out of the mask
					// GetWorkingCheck returns.
					cb.Checked = false;
				}
				
				cb.Enabled = bCheckEnabled;
				nday = nday * 2;
			}
		}

		/// <summary>
		/// Validates the working check.
		/// </summary>
		/// <remarks>
		/// 	<para>
		/// 	Currently suppported logic:
		/// 	</para>
		/// <para>
		/// 	Those days that have no schedule in and out 
		/// 	don't have a check box and are disabled.
		/// 	</para>
		/// </remarks>
		public void ValidateWorkingCheck()
		{

			//grab a mask value from the schedule in and schedule out
			int maskFromInAndOut = GetIntMaskFromSchedules();

			// Only enables or disables; boxes left enabled keep their checked state.
			EnableWorkingCheck(maskFromInAndOut);
		}


		/// <summary>
		/// Gets the int mask from schedules.
		/// </summary>
		/// <returns>mask representing the schedule in/out bits</returns>
		private int GetIntMaskFromSchedules()
		{
			int iResult = 0;
			int nday = 1;
			WtTime wttIn = null;
			WtTime wttOut = null;

			// A day counts only when both its in and out times are later than MinSqlDateTime;
			// either one left at that default clears the day.
			for (int nCount = 1; nCount <= 7; nCount ++)
			{
				//get the in and out
				wttIn = m_colWtIn[nCount - 1];
				wttOut = m_colWtOut[nCount - 1];

				//if both times are more than the default, assume it is active
				if(wttIn.Value > CyvaVik.Members.MinSqlDateTime && wttOut.Value > CyvaVik.Members.MinSqlDateTime)
				{
					iResult += nday;
			}
				nday = nday * 2;
			}
			return iResult;
		}
		
		/// <summary>
		/// Called when the schedule times have changed so we can recalculate the working checks.
		/// </summary>
		public void OnScheduleTimeChanged()
		{
			int	iMask = GetIntMaskFromSchedules();
			int nday = 1;

			foreach (CheckBox cb in m_colCheckBoxes)
			{
				// Unlike ValidateWorkingCheck, this also checks every scheduled day, overwriting
				// any box the user had cleared.
				cb.Checked = cb.Enabled = IsWorkingChecked(iMask, nday);
				nday = nday * 2;
			}
		}

		/// <summary>
		/// Overwrites the working check with a value of nvalue.
		/// </summary>
		/// <param name="mask">The mask to modify.</param>
		/// <param name="nday">The day to check.</param>
		/// <param name="nValue">&gt;0 is checked; otherwise unchecked.</param>
		public void OverwriteWorkingCheck(ref int mask, int nday, int nValue)
		{
			// Example: mask 5, day 2, nValue 1 gives 7; mask 5, day 3, nValue 0 gives 1.
			int nMask = 1 << (nday-1); //value for that day eg 2^(day-1)
			int nMask1 = ~nMask; //mask off the value

			if (nValue > 0) //if positive then set the day
			{
				mask = (mask | nMask);
				return;
			}
			//else clear it
			mask = (mask & nMask1);
			return;
		}
		#endregion Working days
	}
}
