/*
 * Maps one row of bioscan_fingerprints to typed properties read and written by column name, with
 * fp_id given to the WtTable base as the column behind FpId; it has no name constants.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "bioscan_fingerprints".</summary>
	public class WtBioFingerPrints : WtTable<WtBioFingerPrints>
	{
		public WtBioFingerPrints()
			: base("bioscan_fingerprints", "fp_id")
		{
		}

		public int FpId { get { return GetInt("fp_id"); } set { SetValue("fp_id", value); } }
		public int BadgeNo { get { return GetInt("badge_no"); } set { SetValue("badge_no", value); } }
		public int FingerIndex { get { return GetInt("finger_index"); } set { SetValue("finger_index", value); } }
		/// <summary>
		/// Fingerprint data is held as raw bytes through GetBytes.
		/// </summary>
		public byte[] FingerPrint { get { return GetBytes("finger_print"); } set { SetValue("finger_print", value); } }
		/// <summary>
		/// The column name is LastUpdated, mixed case, while the property is spelled Lastupdated.
		/// </summary>
		public DateTime Lastupdated { get { return GetDateTime("LastUpdated"); } set { SetValue("LastUpdated", value); } }
		public string Password { get { return GetString("password"); } set { SetValue("password", value); } }
		public int Privilege { get { return GetInt("privilege"); } set { SetValue("privilege", value); } }
		/// <summary>
		/// Read through GetBool and written through SetValue, as IsDefault is in WtAttachment.
		/// </summary>
		public bool UserEnabled { get { return GetBool("user_enabled"); } set { SetValue("user_enabled", value); } }
		public string UserName { get { return GetString("user_name"); } set { SetValue("user_name", value); } }
	}
}
