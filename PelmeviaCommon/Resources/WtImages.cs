/*
 * Hands out placeholder pictures. Every property calls Blank with a fixed width and height and
 * returns a new Bitmap, so two reads of one property give two distinct objects. A Bitmap made this
 * way is 32-bit ARGB with every pixel zero, which is fully transparent. The caller owns each one,
 * and nothing here disposes it.
 */
using System.Drawing;

namespace Pelmevia.Resources
{
	/// <summary>
	/// The program's pictures. No image files came with the program, so each one is a blank
	/// (transparent) bitmap of the size its form shows it at: 32x32 for tool bar buttons and
	/// image lists, the picture box size for the art and splash pictures.
	/// </summary>
	public static class WtImages
	{
		/// <summary>
		/// new Bitmap(width, height) throws ArgumentException for a zero or negative size; every
		/// size passed in this class is positive.
		/// </summary>
		private static Image Blank(int nWidth, int nHeight)
		{
			return new Bitmap(nWidth, nHeight);
		}

		/// <summary>
		/// 381 x 127, the same size as about_timeline_art, so a form showing either gets a
		/// transparent area of that size.
		/// </summary>
		public static Image about_cyvavik_art
		{
			get { return Blank(381, 127); }
		}

		public static Image about_timeline_art
		{
			get { return Blank(381, 127); }
		}

		public static Image absences
		{
			// 32 x 32, the size of every tool bar and list picture here. At 4 bytes a pixel, that
			// is 4,096 bytes of pixel data per read.
			get { return Blank(32, 32); }
		}

		/// <summary>
		/// 431 x 177, the same size as ESI_activation_screen_art.
		/// </summary>
		public static Image activation_screen_art
		{
			get { return Blank(431, 177); }
		}

		public static Image Adjustments
		{
			get { return Blank(32, 32); }
		}

		public static Image Archive
		{
			get { return Blank(32, 32); }
		}

		public static Image clock_setup2
		{
			get { return Blank(32, 32); }
		}

		public static Image Company_Info
		{
			get { return Blank(32, 32); }
		}

		public static Image copy
		{
			get { return Blank(32, 32); }
		}

		/// <summary>
		/// 444 x 272, shared with timeline_splash_screen and the largest size here: 444 x 272 x 4
		/// gives 483,072 bytes of pixel data on each read.
		/// </summary>
		public static Image cyvavik_splash_screen
		{
			get { return Blank(444, 272); }
		}

		public static Image Delete
		{
			get { return Blank(32, 32); }
		}

		public static Image Department
		{
			get { return Blank(32, 32); }
		}

		public static Image Edit
		{
			get { return Blank(32, 32); }
		}

		public static Image employee
		{
			get { return Blank(32, 32); }
		}

		public static Image ESI_activation_screen_art
		{
			get { return Blank(431, 177); }
		}

		public static Image Export
		{
			get { return Blank(32, 32); }
		}

		public static Image filter
		{
			get { return Blank(32, 32); }
		}

		public static Image Groups
		{
			get { return Blank(32, 32); }
		}

		public static Image History
		{
			get { return Blank(32, 32); }
		}

		public static Image holidays
		{
			get { return Blank(32, 32); }
		}

		public static Image import_export_art
		{
			get { return Blank(32, 32); }
		}

		public static Image Import_punches
		{
			get { return Blank(32, 32); }
		}

		public static Image Lists_Forms
		{
			get { return Blank(32, 32); }
		}

		public static Image makeup_time2
		{
			get { return Blank(32, 32); }
		}

		public static Image New
		{
			get { return Blank(32, 32); }
		}

		public static Image next
		{
			get { return Blank(32, 32); }
		}

		public static Image Options
		{
			get { return Blank(32, 32); }
		}

		public static Image overtime
		{
			get { return Blank(32, 32); }
		}

		public static Image payroll
		{
			get { return Blank(32, 32); }
		}

		public static Image payroll3
		{
			get { return Blank(32, 32); }
		}

		public static Image Payroll_codes
		{
			get { return Blank(32, 32); }
		}

		public static Image previous
		{
			get { return Blank(32, 32); }
		}

		public static Image print
		{
			get { return Blank(32, 32); }
		}

		public static Image Reports
		{
			get { return Blank(32, 32); }
		}

		public static Image schedule
		{
			get { return Blank(32, 32); }
		}

		public static Image Show_group_data
		{
			get { return Blank(32, 32); }
		}

		public static Image timecard
		{
			get { return Blank(32, 32); }
		}

		public static Image timeline_splash_screen
		{
			get { return Blank(444, 272); }
		}

		/// <summary>
		/// Each read allocates again, so a caller that reads this in a loop or on a timer makes a
		/// new bitmap every time.
		/// </summary>
		public static Image verify
		{
			get { return Blank(32, 32); }
		}
	}
}
