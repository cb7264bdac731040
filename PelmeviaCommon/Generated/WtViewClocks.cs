/*
 * Maps a row of the vClocks view: clock settings plus clock type id and type description columns.
 * Each property reads and writes one column by literal name through the base.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the view "vClocks".</summary>
	public class WtViewClocks : WtTable<WtViewClocks>
	{
		/// <summary>
		/// The view name goes to the base as the table name, with no key column.
		/// </summary>
		public WtViewClocks()
			: base("vClocks", null)
		{
		}

		public int ClockActiveInd { get { return GetInt("clock_active_ind"); } set { SetValue("clock_active_ind", value); } }
		public string ClockDescription { get { return GetString("clock_description"); } set { SetValue("clock_description", value); } }
		public string ClockFpAlgorithm { get { return GetString("clock_fp_algorithm"); } set { SetValue("clock_fp_algorithm", value); } }
		public string ClockIpAddress { get { return GetString("clock_ip_address"); } set { SetValue("clock_ip_address", value); } }
		/// <summary>
		/// ClockType and ClockTypeId are read from separate columns.
		/// </summary>
		public int ClockType { get { return GetInt("clock_type"); } set { SetValue("clock_type", value); } }
		public string ClockTypeDescription { get { return GetString("clock_type_description"); } set { SetValue("clock_type_description", value); } }
		public int ClockTypeId { get { return GetInt("clock_type_id"); } set { SetValue("clock_type_id", value); } }
	}
}
