/*
 * Reads and writes report records and their parameter rows. GetReports lists reports by active
 * state and security level. DeleteReport removes or deactivates one report, and UpdateReport saves
 * a report with its parameter list. Each write method opens its own connection and transaction,
 * commits only when work succeeded, and closes the connection in finally. Caught exceptions are
 * logged and not rethrown, so callers see a null result or false.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using Pelmevia.Utility;
using Pelmevia.Generated;
using Pelmevia.DataAccess;

namespace Pelmevia.NorlaNor.Rules
{
	public class ReportRules
	{
		/// <summary>
		/// Callers pass these values to GetReports as ints; None adds no filter on the active flag.
		/// </summary>
		public enum ReportStateSpec
		{
			None,
			Active,
			Inactive
		}

		/// <summary>
		/// Returns null if any exception is caught. For example, spec 1 (Active) with level 2
		/// selects rows whose report_active_ind is "Y" and whose report_security_level is 2 or
		/// more, sorted by name.
		/// </summary>
		public static WtSqlResults GetReports( int spec, int nRepSecurityLevel )
		{
			WtSqlResults results = null;

			try 
			{
				WtSqlSelect sql = new WtSqlSelect();

				sql.AddFromTable( "reports" );
				sql.AddSelectColumn( "report_id" );
				sql.AddSelectColumn( "report_name" );

				// Any value other than Active or Inactive falls to default and behaves like None.
				switch( spec )
				{
					case (int) ReportStateSpec.Active:
						sql.AddWhereCriteria( "report_active_ind", "=", "Y" );
						break;
					case (int) ReportStateSpec.Inactive:
						sql.AddWhereCriteria( "report_active_ind", "=", "N" );
						break;
					default:
						break;
				}

				sql.AddWhereCriteria( "report_security_level", ">=", nRepSecurityLevel );
				sql.SetOrderBy( "report_name" );
			
				results  =  sql.ExecuteSql();
			}
			catch( WtDbException ex )
			{
				PelmeviaLogger.Log( WtLogLevel.error, ex.ToString() );
			}
			catch( SqlException ex )
			{
				PelmeviaLogger.Log( WtLogLevel.error, ex.ToString() );
			}
			catch ( Exception ex )
			{
				PelmeviaLogger.Log( WtLogLevel.error, ex.ToString() );
			}

			return results;
		}

		/// <summary>
		/// Returns true only when a matching row was found and then removed or deactivated; ids of
		/// zero or less change nothing and roll back.
		/// </summary>
		public static bool DeleteReport( int nReportId )
		{
			bool bDeleted = false;
			SqlConnection conn = null;
			SqlTransaction transaction = null;

			try 
			{
				conn = WtDbConnectionMgr.GetSqlConnection();
				transaction = conn.BeginTransaction();

				// A report with id 301 is deleted together with all of its parameter rows in one
				// transaction, while id 300 takes the branch below.
				if( nReportId > 300 )
				{
					WtReports rep = new WtReports();
					rep.AddKeyField( "report_id" );
					rep.ReportId = nReportId;

					// See if the report exists.  If it does, delete it.
					if( rep.Retrieve( conn, transaction ) )
					{
						rep.Delete( conn, transaction );

						WtReportParameters repParam = new WtReportParameters();

						repParam.AddKeyField( "report_id" );
						repParam.ReportId = nReportId;

						repParam.Delete( conn, transaction );

						bDeleted = true;
					}
				} 
				else if( nReportId > 0 ) 
				{
					// built-in reports cannot be deleted, but they can be
					// marked inactive
					WtReports rep = new WtReports();
					rep.AddKeyField( "report_id" );
					rep.ReportId = nReportId;

					if( rep.Retrieve( conn, transaction ) )
					{
						rep.ReportActiveInd = "N";
						rep.Update( conn, transaction );

						bDeleted = true;
					}
				}

				// Commits only if a row changed; otherwise the rollback ends the unused
				// transaction.
				if( bDeleted )
				{
					transaction.Commit();
				}
				else
				{
					transaction.Rollback();
				}
			}
			catch( WtDbException ex )
			{
				PelmeviaLogger.Log( WtLogLevel.error, ex.Message );
				transaction.Rollback();
			}
			catch( SqlException ex )
			{
				PelmeviaLogger.Log( WtLogLevel.error, ex.Message );
				if( transaction != null )
					transaction.Rollback();
			}
			catch ( Exception ex )
			{
				PelmeviaLogger.Log( WtLogLevel.error, ex.Message );
				if( transaction != null )
					transaction.Rollback();
			}
			finally
			{
				WtDbConnectionMgr.CloseConnection( conn );
			}

			return bDeleted;
		}

		/// <summary>
		/// A report id above zero is updated in place. Otherwise the row is inserted with security
		/// level 3, and the new id is read from the first cell of the insert result.
		/// </summary>
		public static bool UpdateReport( WtReports rep, ArrayList repParms )
		{
			bool bUpdated = false;
			SqlConnection conn = null;
			SqlTransaction transaction = null;

			try 
			{
				conn = WtDbConnectionMgr.GetSqlConnection();
				transaction = conn.BeginTransaction();

				int nReportId = rep.ReportId;

				if( rep.ReportId > 0 ) 
				{
					rep.Update( conn, transaction );
				}
				else
				{
					rep.ReportSecurityLevel = 3;

					WtSqlResults results = rep.Insert( conn, transaction );

					// A new report, so need to get the new row ID.
					nReportId = Convert.ToInt32( results.GetValueAsDecimal( 0, 0 ) );
				}

				// All existing parameter rows for the report are deleted and the list is
				// reinserted under the resolved id. The list therefore replaces the old rows: an
				// empty list clears them, and a null list leaves them untouched.
				if ( repParms != null )
				{
					WtReportParameters tmpRP = new WtReportParameters();

					tmpRP.AddKeyField( "report_id" );
					tmpRP.ReportId = nReportId;

					tmpRP.Delete( conn, transaction ); 

					// Any item that is not a WtReportParameters throws on the cast, and the whole
					// save rolls back.
					foreach( WtReportParameters repParm in repParms )
					{
						repParm.ReportId = nReportId;
						repParm.Insert( conn, transaction );
					}
				}

				transaction.Commit();
				// Set only after a successful commit, so any caught failure returns false.
				bUpdated = true;
			}
			catch( WtDbException ex )
			{
				PelmeviaLogger.Log( WtLogLevel.error, ex.Message );
				transaction.Rollback();
			}
			catch( SqlException ex )
			{
				PelmeviaLogger.Log( WtLogLevel.error, ex.Message );
				if( transaction != null )
					transaction.Rollback();
			}
			catch ( Exception ex )
			{
				PelmeviaLogger.Log( WtLogLevel.error, ex.Message );
				if( transaction != null )
					transaction.Rollback();
			}
			finally
			{
				WtDbConnectionMgr.CloseConnection( conn );
			}

			return bUpdated;
		}
	}
}
