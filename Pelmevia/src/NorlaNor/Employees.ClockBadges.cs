/*
 * Refreshes a badge on one clock. The user is pushed to the clock first. For clock types listed in
 * ClockUtils.FPCLOCKS, every print for the badge is then deleted and re-added. Finally, a bioclock
 * update row is queued with frozenTime. The clock's view row is looked up by IP address, and
 * lookup errors are only logged.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using Janus.Windows.UI.Dock;
using System.Linq;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Utility;
using Pelmevia.ClockUtility;
using CyvaVik;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Form for employee manipulation
	/// </summary>
	public partial class Employees : System.Windows.Forms.Form
	{
        
        /// <summary>
        /// iter picks the row of allActiveClocks whose clock_fp_algorithm value sets the algorithm
        /// for the deletion.
        /// </summary>
        private void updateCurrentClockForBadge(int nCurrBadge, int iter, string strCurClockIP, int curClockVersion, int curClockID) {
            WtViewClocks vClock = getVclockFromIP(strCurClockIP);
           
            ClockHelper.pushUserToClock(nCurrBadge, curClockVersion);
                        
            if (ClockUtils.FPCLOCKS.Contains(vClock.ClockTypeDescription)) {
                // Deleting before re-adding leaves the clock holding only the re-added set of
                // prints for this badge.
                ClockAccess.deleteAllPrintsForBadge(curClockVersion,
                        ClockHelper.getAlgVersFromString(allActiveClocks.GetValueAsString("clock_fp_algorithm", iter)),
                        nCurrBadge);
                ClockHelper.addAllFPsToClockForBadge(strCurClockIP, vClock, 
                                                    ClockHelper.getClockVersFromSQL(vClock), 
                                                    nCurrBadge, 0, true);
            }
            
            // insert into bioclockupdate so the bioclock service updates clocks with new print templates
            ClockHelper.InsertBioclockUpdate(nCurrBadge, curClockID, frozenTime);
        }
        private WtViewClocks getVclockFromIP(String strCurClockIP)
        {
            WtViewClocks vClock = new WtViewClocks();
                    try
            { 
                // Marking the IP address as the key field makes Retrieve find the row by address.
                vClock.AddKeyField("clock_ip_address");      
                vClock.ClockIpAddress = strCurClockIP;
                vClock.Retrieve();
            }
            catch (Exception e)
            {
                // The exception is swallowed, so the caller still gets the object, which may be
                // unfilled.
                WaspLogger.Log(WtLogLevel.Error, "Error in getVclockFromIP(): " + e.Message);
            }
            
            return vClock;
        }
        
        private bool Save()
        {            
            return Save(false);
        }
    }
}
