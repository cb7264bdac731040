/*
 * A TextBox that turns loosely typed times such as 930p, 14:05 or 1.5 into normalised text and
 * keeps the parsed hour, minute, AM/PM flag and a date part in fields. Parse runs on Validating
 * and from SetFromDateTime, SetTotal and SetAddTime. It sends the text to ParseHours when Hours is
 * set and to ParseTime otherwise, and both rewrite Text and the shared fields. ToDateTime and
 * GetMinutes read those fields back. The step methods AddHour, AddMintue and ChangeAMPM go through
 * ToDateTime, change the value and feed it back through Parse, so they rely on the fields matching
 * Text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;


namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Summary description for WtTimeEdit.
	/// </summary>
	public class WtTimeEdit : TextBox
	{
		#region Local Member Var Declarations

		/// <summary>
		/// Hour part of the 
		/// </summary>
		private int m_nHourPart = 0;
		/// <summary>
		/// Minute, 0 to 59 after a parse. The hour field above holds 1 to 12 after a 12-hour
		/// ParseTime, 0 to 23 after a military one, and the entered hour, with any pm shift, in
		/// Hours mode.
		/// </summary>
		private int m_nMinutePart = 0;

		/// <summary>
		/// Selects HH:mm output in ParseTime and SetAddTime; ParseHours does not read it.
		/// </summary>
		private bool m_bMilitary = false;
		/// <summary>
		/// Date the time belongs to. CyvaVik.Members.MinSqlDateTime marks an empty box, and the day
		/// after it marks a time with no date of its own. SetFromDateTime stores a real date here,
		/// and ToDateTime reads only its year, month and day.
		/// </summary>
		private DateTime m_DatePart;

		private bool m_bHours = false;

		/// <summary>
		/// Half of the day for the stored hour, set from a typed designator or from the hour rules
		/// in the parsers; GetMinutes and ToDateTime add or remove 12 hours based on it.
		/// </summary>
		private bool m_bIsAM = false;
		/// <summary>
		/// Culture designators, lowercased in the constructor; the parsers also accept their first
		/// letter alone.
		/// </summary>
		private string m_sAM = "";
		private string m_sPM = "";
		/// <summary>
		/// Fixed values that ResetColor restores; SetColor does not change them.
		/// </summary>
		private Color m_DefaultForeColor = Color.Black;
		private Color m_DefaultBackColor = SystemColors.Control;
	
		private System.ComponentModel.IContainer components = null;

		#endregion


		#region Properties

		/// <summary>
		/// Return whether or not this control should be using military time
		/// </summary>
		public bool Military
		{
			get			{ return m_bMilitary; }
			set			{ m_bMilitary = value; }
		}

		/// <summary>
		/// Total minutes from midnight, rebuilt from the stored parts: a PM hour below 12 gains
		/// 720, and a 12 AM hour loses 720 outside Hours mode. For example 1:30 pm, stored as hour
		/// 1, minute 30, PM, gives 90 + 720 = 810, and 12:15 am gives 735 - 720 = 15. Military
		/// values such as 14 already carry the afternoon and pass unchanged.
		/// </summary>
		public int GetMinutes
		{
			get
			{
				int nMins = (m_nHourPart*60) + m_nMinutePart;	
				if( m_nHourPart < 12 && !m_bIsAM )
					nMins += (12*60);
				else if( m_nHourPart == 12 && m_bIsAM && !Hours )
					nMins -= (12*60);
				// Do NULL time checking - We do this so that if someone enters 12:00 am has the total, but it is
				// filtered down to 0
				if( ( Hours == true ) && ( m_bIsAM ) && ( nMins == (12*60) ) )
					nMins = 0;
				return nMins;
			}
		}

		/// <summary>
		/// When true, Parse uses ParseHours, which writes 24-hour HH:mm text or, when
		/// CyvaVik.Members.m_bTotalsDecimal is set, keeps decimal input as typed; ToDateTime then
		/// skips its am/pm shift.
		/// </summary>
		public bool Hours
		{
			get			{ return m_bHours;}
			set			{ m_bHours = value;}
		}

		#endregion
				
		/// <summary>
		/// The designators come from the current culture and are lowercased, so matching and the
		/// formatted 12-hour text use the lowercase form. The date part starts at the empty marker.
		/// </summary>
		public WtTimeEdit()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();


			m_sAM = DateTimeFormatInfo.CurrentInfo.AMDesignator;
			m_sAM = m_sAM.ToLower();
			m_sPM = DateTimeFormatInfo.CurrentInfo.PMDesignator;
			m_sPM = m_sPM.ToLower();
            m_DatePart = CyvaVik.Members.MinSqlDateTime;
		}

        /// <summary>
        /// An exception escaping Parse shows the input and its message and cancels validation,
        /// which keeps focus in the box until the text parses.
        /// </summary>
        private void WtTimeEdit_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                Parse(this.Text);
                e.Cancel = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception trying to parse the input: " + this.Text + " : " + ex.Message, "Validation Failure");
                e.Cancel = true;
            }
        }

		#region Parsing input methods
		/// <summary>
		/// Returns the normalised text, which has also been written to Text; input without digits
		/// yields an empty string.
		/// </summary>
		public string Parse( string sTime)
		{
			if( Hours == true )
				sTime = ParseHours(sTime);
			else
				sTime = ParseTime(sTime);

			return sTime;
		}

		/// <summary>
		/// Resets the stored parts, splits the input into number characters and letters, then reads
		/// hour and minute from the first form that fits: decimal hours, h:mm, four or more digits
		/// as HHmm, three digits as Hmm, two digits, or one digit.
		/// </summary>
		private string ParseHours( string sTime)
		{
			m_nHourPart = 0;
			m_nMinutePart = 0;
			m_bIsAM = true;

			if( sTime.Length > 0 )
			{
				string sNum = "";
				string sAlpha = "";

				// Get rid of all non numeric information 
				for( int nPos = 0; nPos < sTime.Length; nPos++)
				{
					// Digits, '.' and ':' go to sNum and ASCII letters to sAlpha; anything else,
					// such as a space, is dropped, so 9 30 reads as 930.
					char cTime = sTime[nPos];
					if( IsNumeric(cTime) == true )
						sNum += cTime;
					else if( IsCharacter(cTime) == true)
						sAlpha += cTime;
				}

				int nHour = 0;
				int nMinute = 0;

				bool bDecimal = false;

				// A lone '.' counts as no number and falls to the clearing branch below.
				if( sNum.Length > 0 && sNum != "." )
				{
					// Look in the alpha chars for a am or pm designator. 
					if( sAlpha.Length > 0 )
					{
						// Matches the whole designator ignoring case, or just its lowercase first
						// letter, so a single a or p is enough when the designators start with
						// those letters. AM is tested first, so letters containing both resolve to
						// AM.
						if( ( sAlpha.IndexOf(m_sAM, System.StringComparison.CurrentCultureIgnoreCase) > -1 ) ||
							( sAlpha.IndexOf(m_sAM.Substring(0, 1)) > -1) )
							m_bIsAM = true;
						else if( ( sAlpha.IndexOf(m_sPM, System.StringComparison.CurrentCultureIgnoreCase) > -1 ) ||
							( sAlpha.IndexOf(m_sPM.Substring(0, 1)) > -1) )
							m_bIsAM = false;
					}
					else
					{
						m_bIsAM = true;
					}

					// Decimal hours: text from a second '.' on is cut, the part before the point
					// is the hour, and the fraction times 60, rounded, is the minute. For example
					// 1.75 gives hour 1 and round(0.75 * 60) = 45; .5 gives hour 0 and 30.
					// Convert.ToDecimal uses the current culture's number format.
					if( sNum.IndexOf('.') > -1 )
					{
						bDecimal = true;

						if( sNum.IndexOf('.', sNum.IndexOf('.')+1) > -1 )
						{
							sNum = sNum.Substring(0, sNum.IndexOf('.', sNum.IndexOf('.')+1));
						}

						if( sNum.IndexOf('.') > 0 )
						{
							string sHourPart = sNum.Substring(0, sNum.IndexOf('.'));
							if( sHourPart.Length > 0 )
							{
								try
								{
									nHour = int.Parse(sHourPart);
								}
								catch
								{
								}
							}
						}
						else
						{
							nHour = 0;
						}

						decimal dTotalHours=0;

						try
						{
							dTotalHours = Convert.ToDecimal(sNum);
						}
						catch
						{
						}

						dTotalHours = dTotalHours - nHour;

						nMinute = (int)Math.Round(dTotalHours*60);
					}
					else if( sNum.IndexOf(':') > -1 )
					{
						// h:mm form: text from a second ':' on is cut, so 1:30:45 reads as 1:30;
						// an empty side of the colon leaves that part at 0.
						if( sNum.IndexOf(':', sNum.IndexOf(':')+1) > -1 )
						{
							int nEnd = sNum.IndexOf(':', sNum.IndexOf(':')+1);
							sNum = sNum.Substring(0, nEnd);
						}

						string sHourPart = sNum.Substring(0, sNum.IndexOf(':'));

						nHour = 0;

						if( sHourPart.Length > 0 )
						{
							try
							{
								nHour = int.Parse(sHourPart);
							}
							catch
							{
							}
						}

						
						// With no letters typed, 12:mm is taken as noon and marked PM.
						if( ( nHour == 12 ) && ( m_bIsAM == true ) && ( sAlpha.Length <= 0 ) )
						{
							m_bIsAM = false;
						}

						string sMinute = sNum.Substring(sNum.IndexOf(':')+1, sNum.Length-sNum.IndexOf(':')-1);
						if( sMinute.Length > 0 )
						{
							try
							{
								nMinute = int.Parse(sMinute);
							}
							catch
							{
							}
						}
					}
					else if( sNum.Length >= 4 )
					{
						// The first two digits are the hour, the next two the minute, and later
						// digits are ignored. Minutes over 59 carry into the hour and hours wrap
						// past 23, so 2575 gives 25:75, carried to 26:15 and wrapped to 2:15.
						nHour = int.Parse(sNum.Substring(0, 2));
						nMinute  = int.Parse(sNum.Substring(2, 2));
						
						if( nMinute > 59)
						{
							nHour += nMinute / 60;
							int nMod = nMinute / 60;
							nMinute -= (nMod*60);
						}
						if( nHour > 23 )
						{
							int nDays = nHour / 24;
							nHour -= (nDays*24);
						}
					}
					else if( sNum.Length == 3 )
					{
						// Three digits read as Hmm, so 930 is 9:30.
						nHour = int.Parse(sNum.Substring(0,1));
						nMinute = int.Parse(sNum.Substring(1,2));
					}
					else if( sNum.Length == 2 )
					{
						// Two digits up to 24 are hours, 25 to 59 are minutes, and 60 to 99 split
						// into hours and minutes, so 90 gives 1:30.
						int nHourMinute = 0;
						nHour = 0;
						nMinute = 0;

						try
						{
							nHourMinute = int.Parse(sNum.Substring(0,2));
						}
						catch
						{
						}
						if( nHourMinute > 24 )
						{
							// Get the whole hours
							if( nHourMinute > 59 )
							{
								nHour = nHourMinute / 60;
								nMinute = nHourMinute - (nHour*60);
							}
							// Hours are the rest
							else
							{
								nMinute = nHourMinute;
							}	
						}
						else
						{
							nHour = nHourMinute;
						}
					}
					else if( sNum.Length == 1 )
					{
						nHour = int.Parse(sNum.Substring(0,1));
						nMinute = 0;
					}

					// Carries surplus minutes from the colon and three-digit forms into the hour,
					// so 1:90 becomes 2:30.
					if( nMinute >= 60 )
					{
						int nMod = nMinute / 60;
						nMinute -= (nMod*60);
						nHour += nMod;
					}
					
					// Figure letters, if they entered numbers and not letter
					if( sAlpha.Length == 0 )
					{
						// Without letters, hours below 12 are AM and 12 is PM; larger hours keep
						// the AM flag set earlier.
						if( nHour < 12 )
						{
							m_bIsAM = true;
						}
						else if( nHour == 12 )
						{
							m_bIsAM = false;
						}
					}
	
					// We do not save off current date
					if( CyvaVik.Members.m_bTotalsDecimal == false || bDecimal == false )
					{
						// We do not save off current date
						if( nHour == 0 && nMinute == 0 )
						{
							// Zero is written as 0:00; any other value is reformatted as 24-hour
							// HH:mm. When m_bTotalsDecimal is set and the input was decimal, this
							// block is skipped and Text keeps the input as typed, with an
							// unshifted hour.
							sTime = "0:00";
						}
						else
						{
							// Remove AM/PM if entered
							if( m_bIsAM == false && nHour < 12)
							{
								// A PM hour below 12 moves to 24-hour form, and 12 with letters
								// becomes 0. With designators starting with a and p, 2p gives
								// 14:00 and 12am gives 00:00.
								nHour += 12;
							}
							else if( m_bIsAM == true && nHour == 12 && sAlpha.Length > 0)
							{
								nHour = 0;
							}

							sTime = string.Format("{0:00}:{1:00}", nHour, nMinute);					
						}
					}
					m_nHourPart = nHour;
					m_nMinutePart = nMinute;

					// The first parsed value moves the date part off the empty marker to the
					// following day, while a date set by SetFromDateTime is kept. Only the date is
					// compared here; ParseTime compares the full value.
					if( m_DatePart.Date == CyvaVik.Members.MinSqlDateTime.Date )
						m_DatePart = CyvaVik.Members.MinSqlDateTime.AddDays(1);
				}
				else
				{
					// No usable digits: the value is cleared and the date part goes back to the
					// marker, while the stored hour and minute stay 0 from the reset above.
					sTime = "";
					m_bIsAM = true;
					m_DatePart = CyvaVik.Members.MinSqlDateTime;
				}
			}
			else
			{
				m_DatePart = CyvaVik.Members.MinSqlDateTime;
				m_bIsAM = true;
				sTime = "";

			}
			// Writing the normalised form back lets the user see how the input was read.
			this.Text = sTime;

			return sTime;
		}

		/// <summary>
		/// Splits the input and reads the same number forms as ParseHours, with three differences:
		/// two digits are always hours, four digits are not wrapped, and the output is h:mm plus
		/// the designator or, when Military is set, HH:mm. The stored hour and minute are not reset
		/// first, so empty input leaves them as they were; ToDateTime checks Text and returns
		/// DateTime.MinValue in that case.
		/// </summary>
		private string ParseTime( string sTime)
		{
			m_bIsAM = true;
	
			if( sTime.Length > 0 )
			{
				m_bIsAM = true;

				// We do not save off current date
				string sNum = "";
				string sAlpha = "";

				// Get rid of all non numeric information 
				for( int nPos = 0; nPos < sTime.Length; nPos++)
				{
					char cTime = sTime[nPos];
					if( IsNumeric(cTime) == true )
						sNum += cTime;
					else if( IsCharacter(cTime) == true)
						sAlpha += cTime;
				}

				int nHour = 0;
				int nMinute = 0;
				string sAMPM = "";

				if( sNum.Length > 0 && sNum != "." )
				{
					// Look in the alpha chars for a am or pm designator. 
					if( sAlpha.Length > 0 )
					{
						// Here both sides of the first-letter test are lowercased, so an uppercase
						// A or P also matches. The chosen designator is kept in sAMPM for the
						// output.
						if( ( sAlpha.IndexOf(m_sAM, System.StringComparison.CurrentCultureIgnoreCase) > -1 ) ||
							( sAlpha.ToLower().IndexOf(m_sAM.Substring(0, 1).ToLower()) > -1) )
						{
							sAMPM = m_sAM;
							m_bIsAM = true;
						}
						else if( ( sAlpha.IndexOf(m_sPM, System.StringComparison.CurrentCultureIgnoreCase) > -1 ) ||
							( sAlpha.ToLower().IndexOf(m_sPM.Substring(0, 1).ToLower()) > -1) )
						{
							sAMPM = m_sPM;
							m_bIsAM = false;
						}
					}


					// Decimal hours, read as in ParseHours: 2.5 gives 2:30.
					if( sNum.IndexOf('.') > -1 )
					{
						if( sNum.IndexOf('.', sNum.IndexOf('.')+1) > -1 )
						{
							sNum = sNum.Substring(0, sNum.IndexOf('.', sNum.IndexOf('.')+1));
						}

						if( sNum.IndexOf('.') > 0 )
						{
							string sHourPart = sNum.Substring(0, sNum.IndexOf('.'));
							if( sHourPart.Length > 0 )
							{
								try
								{
									nHour = int.Parse(sHourPart);
								}
								catch
								{
								}
							}
						}
						else
						{
							nHour = 0;
						}

						decimal dTotalHours=0;

						if( sNum.Length > 0 )
						{
							try
							{
								dTotalHours = Convert.ToDecimal(sNum);
							}
							catch
							{
							}
						}

						dTotalHours = dTotalHours - nHour;

						nMinute = (int)Math.Round(dTotalHours*60);
					}
					else if( sNum.IndexOf(':') > -1 )
					{
						if( sNum.IndexOf(':', sNum.IndexOf(':')+1) > -1 )
						{
							int nEnd = sNum.IndexOf(':', sNum.IndexOf(':')+1);
							sNum = sNum.Substring(0, nEnd);
						}
				
						string sHourPart = sNum.Substring(0, sNum.IndexOf(':'));
						if( sHourPart.Length > 0 )
						{
							try
							{
								nHour = int.Parse(sHourPart);
							}
							catch
							{
							}
						}

						string sMinute = sNum.Substring(sNum.IndexOf(':')+1, sNum.Length-sNum.IndexOf(':')-1);
						if( sMinute.Length > 0 )
						{
							try
							{
								nMinute = int.Parse(sMinute);
							}
							catch
							{
							}
						}
					}
					else if( sNum.Length >= 4 )
					{
						// 1430 gives hour 14 and minute 30 before the 12-hour step below.
						nHour = int.Parse(sNum.Substring(0, 2));
						nMinute  = int.Parse(sNum.Substring(2, 2));
					}
					else if( sNum.Length == 3 )
					{
						nHour = int.Parse(sNum.Substring(0,1));
						nMinute = int.Parse(sNum.Substring(1,2));
					}
					else if( sNum.Length == 2 )
					{
						// Two digits are always hours here, so 45 gives hour 45 and lands in the
						// over-24 case below.
						nHour = int.Parse(sNum.Substring(0,2));
						nMinute = 0;
					}
					else if( sNum.Length == 1 )
					{
						nHour = int.Parse(sNum.Substring(0,1));
						nMinute = 0;
					}

					if( nMinute >= 60 )
					{
						int nMod = nMinute / 60;
						nMinute -= (nMod*60);
						nHour += nMod;
					}
					// Now we need to take the Hour and make sure it is not more than 24 hours, we can then
					// change are divide the hours up into the correct AM and PM values
					if( Military == false )
					{
						// In 12-hour display, hours 13 to 24 drop 12 and become PM, so 24 shows as
						// 12 pm. Above 24 the hour comes from a default DateTime, whose Hour is 0,
						// so the value ends as 12 am.
						if( nHour > 12 )
						{
							if( nHour <= 24 )
							{
								nHour -= 12;
								sAMPM = m_sPM;
								m_bIsAM = false;
							}
							else
							{
								DateTime dtCurrent = new DateTime();
								nHour = dtCurrent.Hour;
								if( nHour > 12 )
								{
									nHour -= 12;
									sAMPM = m_sPM;
									m_bIsAM = false;
								}
								else
								{
									sAMPM = m_sAM;
									m_bIsAM = true;
								}
							}
						}
						else if( sAMPM.Length == 0)
						{
							// Define a AM or PM if one was not define
							if( nHour != 12 )
							{
								// With no designator typed, 12 is noon and every other hour is AM.
								sAMPM = m_sAM;
								m_bIsAM = true;
							}
							else
							{
								sAMPM = m_sPM;
								m_bIsAM = false;
							}
						}

						// Do the 24 hour check
						if( nHour == 0 )
						{
							// Hour 0, as in 0015, shows as 12:15 am.
							nHour = 12;
							sAMPM = m_sAM;
							m_bIsAM = true;
						}
					}
					else
					{
						// Remove AM/PM if entered
						if( m_bIsAM == false && nHour < 12)
						{
							// In military mode a pm designator shifts hours below 12, so 2:15 pm
							// becomes 14:15. Hours of 24 or more reset to 0.
							nHour += 12;
						}

						// Do the 24 hour check
						if ( nHour >= 24 )
						{
							nHour = 0;
							sAMPM = m_sAM;
							m_bIsAM = true;
						}
					}

					if(Military == true )
					{
						// The AM flag is recomputed from the 24-hour value: 12 and later are PM
						// unless an am designator was typed, in which case 12 becomes 0, so 12:30
						// am gives 00:30.
						m_bIsAM = true;
						if( nHour >= 12 )
						{
							if( sAMPM != m_sAM )
							{
								m_bIsAM = false;
							}
							else if( nHour == 12 )
							{
								nHour = 0;
							}
						}
						sTime = string.Format("{0:00}:{1:00}", nHour, nMinute);					
					}
					else
					{
						// The 12-hour text uses the lowercase culture designator, as in 9:30 pm.
						sTime = string.Format("{0:0}:{1:00} {2}", nHour, nMinute, sAMPM);					
					}

					m_nHourPart = nHour;
					m_nMinutePart = nMinute;

					// We do not use current day anymore
					if( m_DatePart == CyvaVik.Members.MinSqlDateTime )
						m_DatePart = CyvaVik.Members.MinSqlDateTime.AddDays(1);
				}
				else
				{
					// We will always kill the toolin
					sTime = "";
					// Cleared input sets the AM flag false here, whereas ParseHours sets it true.
					m_bIsAM = false;
					m_DatePart = CyvaVik.Members.MinSqlDateTime;
				}
			}
			else
			{
				// We will always kill the toolin
				sTime = "";
				m_bIsAM = false;
				m_DatePart = CyvaVik.Members.MinSqlDateTime;
			}
			this.Text = sTime;

			return sTime;
		}
		#endregion

		#region Helper methods
		private bool IsNumeric( char cTime )
		{
			// '.' and ':' count as number characters so the decimal and colon forms survive the
			// split.
			string sTest = "0123456789.:";

			return ( sTest.IndexOf(cTime) > -1 );
		}

		private bool IsCharacter( char cTime)
		{
			// Only ASCII letters are kept for designator matching.
			string sTest = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";

			return ( sTest.IndexOf(cTime) > - 1 );
		}
        #endregion

        #region Dealing with dates

        /// <summary>
        /// Builds midnight of the date part, then adds the stored hour and minute. An empty Text
        /// gives DateTime.MinValue whatever the fields hold. Outside Hours mode, a PM hour below 12
        /// gains 12 and 12 AM loses 12, so 9:30 pm gives 21:30 on that date.
        /// </summary>
        public DateTime ToDateTime()
        {
            DateTime dtReturn = new DateTime(m_DatePart.Year, m_DatePart.Month, m_DatePart.Day);

            if (this.Text.Length == 0)
                dtReturn = DateTime.MinValue;
            else
            {
                dtReturn = dtReturn.AddHours(m_nHourPart);
                dtReturn = dtReturn.AddMinutes(m_nMinutePart);

                // Account for the am/pm switch
                if (m_nHourPart <= 12)
                {
                    // Do Hour parse here, this makes sure that am and pm are shown accurately
                    if (m_bHours == false)
                    {
                        if (m_bIsAM == false && m_nHourPart < 12)
                        {
                            dtReturn = dtReturn.AddHours(12);
                        }
                        else if (m_bIsAM == true && m_nHourPart == 12)
                        {
                            dtReturn = dtReturn.AddHours(-12);
                        }
                    }
                }
            }
            return dtReturn;
        }

        /// <summary>
        /// Stores the whole DateTime as the date part and parses its culture short time string;
        /// DateTime.MinValue or the marker clears the box instead. The parsers move only a date
        /// part that matches the marker, so other dates survive and ToDateTime returns that day
        /// with the parsed time.
        /// </summary>
        public string SetFromDateTime(DateTime dtTime)
        {
            string sTime = "";
            this.m_DatePart = dtTime;
            if (dtTime != System.DateTime.MinValue && dtTime != CyvaVik.Members.MinSqlDateTime)
            {
                sTime = dtTime.ToShortTimeString();
            }
            else
            {
                m_DatePart = CyvaVik.Members.MinSqlDateTime;
            }
            this.Parse(sTime);
            return sTime;
        }

        /// <summary>
        /// The text comes from CyvaVik.Members.GetTimeFromMinutes, and the date part is reset to
        /// the marker, which Parse then moves to the following day. Zero or negative minutes clear
        /// the box.
        /// </summary>
        public void SetTotal(int nMinutes)
        {
            string sTime = CyvaVik.Members.GetTimeFromMinutes(nMinutes);
            m_DatePart = CyvaVik.Members.MinSqlDateTime;
            // Not a total - kill the date
            if (nMinutes <= 0)
            {
                sTime = "";
            }
            else
            {
                m_nMinutePart = nMinutes;
            }
            this.Parse(sTime);
        }

        /// <summary>
        /// A negative step that would go below DateTime.MinValue, as from an empty box where
        /// ToDateTime returns that value, first moves forward a day so AddHours stays in range. For
        /// example -1 on an empty box gives 23:00. SetAddTime then formats and reparses the result.
        /// </summary>
        public void AddHour(int nAddHours)
        {
            DateTime dtTime = ToDateTime();
            // Remove the PM on the time so we can add it back in
            if (Military == true || Hours == true)
            {
                if (m_bIsAM == false)
                    dtTime.AddHours(12);
            }

            // Hours time rolls around
            // Remove time
            if (nAddHours <= 0 && ((dtTime) <= DateTime.MinValue.AddHours(Math.Abs(nAddHours))))
            {
                dtTime = dtTime.AddDays(1);
                dtTime = dtTime.AddHours(nAddHours);
                SetAddTime(dtTime);
            }
            // Add time
            else
            {
                dtTime = dtTime.AddHours(nAddHours);
                SetAddTime(dtTime);
            }
        }

        /// <summary>
        /// Only hour and minute are written; the date of dtTime is not stored. The 12-hour text
        /// uses literal am and pm, which Parse matches against the culture designators, and hour 0
        /// is written as 12 am.
        /// </summary>
        public void SetAddTime(DateTime dtTime)
        {
            if (this.Military == true)
            {
                this.Text = String.Format("{0:00}:{1:00}", dtTime.Hour, dtTime.Minute);
            }
            else if (dtTime.Hour > 12)
            {
                this.Text = String.Format("{0:00}:{1:00} pm", dtTime.Hour - 12, dtTime.Minute);
            }
            else if (dtTime.Hour == 12)
            {
                this.Text = String.Format("{0:00}:{1:00} pm", dtTime.Hour, dtTime.Minute);
            }
            else if (dtTime.Hour == 0)
            {
                this.Text = String.Format("{0:00}:{1:00} am", dtTime.Hour + 12, dtTime.Minute);
            }
            else
            {
                this.Text = String.Format("{0:00}:{1:00} am", dtTime.Hour, dtTime.Minute);
            }
            Parse(this.Text);
        }

        /// <summary>
        /// Changes only the minute and keeps the hour, so a step past either end of the hour wraps
        /// inside it. The positive wrap amounts to adding nAddMinutes - 60; for example minute 50
        /// with +15 adds -45 and gives minute 5, which stays in the hour for steps up to 60.
        /// SetFromDateTime then stores the result and reparses it.
        /// </summary>
        public void AddMintue(int nAddMinutes)
        {
            if (nAddMinutes != 0)
            {
                DateTime dtTime = ToDateTime();

                // Need to see if we need to add and hour or subtract one
                if (nAddMinutes < 0)
                {
                    if (dtTime.Minute >= (Math.Abs(nAddMinutes)))
                    {
                        dtTime = dtTime.AddMinutes(nAddMinutes);
                    }
                    else
                    {
                        // Moving to the wrapped minute inside the same hour. For example, 5 with
                        // -15 adds 45, giving minute 50.
                        dtTime = dtTime.AddMinutes((((dtTime.Minute + nAddMinutes) % 60) + 60) % 60 - dtTime.Minute);
                    }
                }
                else
                {
                    if ((dtTime.Minute + nAddMinutes) <= 59)
                    {
                        dtTime = dtTime.AddMinutes(nAddMinutes);
                    }
                    else
                    {
                        dtTime = dtTime.AddMinutes(-(dtTime.Minute - (nAddMinutes - (60 - dtTime.Minute))));
                    }
                }
                SetFromDateTime(dtTime);
            }
        }

        /// <summary>
        /// Flips the half of the day by moving 12 hours back from an afternoon time or forward from
        /// a morning one. This keeps the same date, and the result is then reparsed through
        /// SetFromDateTime.
        /// </summary>
        public void ChangeAMPM()
        {
            DateTime dtTime = ToDateTime();
            // It is current PM, add 12 hours to go to AM
            if (dtTime.Hour >= 12)
            {
                dtTime = dtTime.AddHours(-12);
            }
            // It is current AM add 12 hours to go to PM
            else
            {
                dtTime = dtTime.AddHours(12);
            }
            SetFromDateTime(dtTime);
        }
        #endregion

        #region Color Methods

        /// <summary>
        /// Overrides both colours. ResetColor restores the fixed values from the fields, not the
        /// colours the box had before.
        /// </summary>
        public void SetColor(Color oNewForeColor, Color oNewBackColor)
        {
            BackColor = oNewBackColor;
            ForeColor = oNewForeColor;
        }

        public void ResetColor()
        {
            BackColor = m_DefaultBackColor;
            ForeColor = m_DefaultForeColor;
        }
        #endregion


        #region Windows.Form Desginer Generated Code
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.Validating += new CancelEventHandler(this.WtTimeEdit_Validating);

			this.ResumeLayout(false);

		}
		#endregion



	}
}
