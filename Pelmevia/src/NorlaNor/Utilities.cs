using System;
using System.Data.Common;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Pelmevia.Generated;
using Pelmevia.Resources;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.UI.Dock;
using WtListGrid;
using Pelmevia.NorlaNor;
using System.Security.Cryptography;
using Pelmevia.Utility;
using ListViewItem = System.Windows.Forms.ListViewItem;


namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Types of lists.
	/// </summary>
	public enum WtListType
	{
		/// <summary>
		/// Values are explicit, so reordering members leaves their numbers unchanged.
		/// </summary>
		Unknown = 0,
		Anniversary = 1,
		Employee = 2,
		PhoneExtension = 3,
		Group = 4,
		Review = 5,
		Department = 6,
		Organization = 7
	}
}

namespace NorlaNor.Attachments
{
	using System;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	/// <summary>
	/// delegate for image changed events.
	/// </summary>
	public delegate void ImageChangedEventHandler(object sender, ImageChangedEventArgs e);

	/// <summary>
	/// Delegate for when the attachments have changed in attachments control.
	/// </summary>
	public delegate void AttachmentsChangedEventHandler(object sender, EventArgs e);

	/// <summary>
	/// Represents information about an file type registered in the system.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct SHFILEINFO
	{
		/// <summary>
		/// The icon.
		/// </summary>
		public IntPtr hIcon;

		/// <summary>
		/// The struct is laid out sequentially for marshalling, so field order, types and the fixed
		/// string sizes must stay as they are; longer strings are cut to fit.
		/// </summary>
		public int iIcon;

		public uint dwAttributes;
		/// <summary>
		/// MAX_PATH
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
		public string szDisplayName;
		/// <summary>
		/// The type name.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
		public string szTypeName;
	};

	/// <summary>
	/// Delegate for pictureDirty event.
	/// </summary>
	public delegate void pictureDirtyEventHandler ( object sender, EventArgs e);
}
