using System.Drawing;
using System.IO;

namespace Pelmevia.Resources
{
	/// <summary>
	/// The program's icons. No icon files came with the program, so each one is a blank
	/// (transparent) icon made in code: App at 32x32 for window icons, Folder and EmptyFolder at
	/// 16x16 for the 16x16 image lists of the backup and attachment trees.
	/// </summary>
	public static class WtIcons
	{
		public static Icon App
		{
			get { return Blank(32); }
		}

		public static Icon Folder
		{
			get { return Blank(16); }
		}

		public static Icon EmptyFolder
		{
			get { return Blank(16); }
		}

		/// <summary>
		/// A one-image .ico file of a blank nSize x nSize bitmap (32 bits a pixel, every pixel
		/// transparent and masked out), read back as an Icon.
		/// </summary>
		private static Icon Blank(int nSize)
		{
			int nPixelBytes = nSize * nSize * 4;
			int nMaskBytes = ((nSize + 31) / 32) * 4 * nSize;
			int nImageBytes = 40 + nPixelBytes + nMaskBytes;

			MemoryStream stream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(stream);

			// ICONDIR: reserved, type 1 = icon, one image
			writer.Write((short)0);
			writer.Write((short)1);
			writer.Write((short)1);

			// ICONDIRENTRY
			writer.Write((byte)nSize);
			writer.Write((byte)nSize);
			writer.Write((byte)0);		// colour count (0 = not palettised)
			writer.Write((byte)0);		// reserved
			writer.Write((short)1);		// planes
			writer.Write((short)32);	// bits per pixel
			writer.Write(nImageBytes);
			writer.Write(6 + 16);		// offset of the image

			// BITMAPINFOHEADER (height counts the colour rows and the mask rows)
			writer.Write(40);
			writer.Write(nSize);
			writer.Write(nSize * 2);
			writer.Write((short)1);
			writer.Write((short)32);
			writer.Write(0);			// BI_RGB
			writer.Write(nPixelBytes + nMaskBytes);
			writer.Write(0);
			writer.Write(0);
			writer.Write(0);
			writer.Write(0);

			// colour rows: all transparent black
			writer.Write(new byte[nPixelBytes]);

			// mask rows: every bit set, so no pixel is drawn
			byte[] mask = new byte[nMaskBytes];
			for (int i = 0; i < nMaskBytes; i++)
			{
				mask[i] = 0xFF;
			}
			writer.Write(mask);

			writer.Flush();
			stream.Position = 0;
			return new Icon(stream);
		}
	}
}
