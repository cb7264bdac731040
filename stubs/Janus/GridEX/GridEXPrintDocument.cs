// Stand-in for the Janus Windows Forms controls (Janus.Windows.GridEX.GridEXPrintDocument, commercial, not
// available here). Prints the grid plainly: the report title, the captions of the visible columns and the
// text of every row (a group row's text across the page), page after page, with the grid's PageText at the foot
// of each page. Where no printer is installed (PrintToFolder) the pages are drawn on images instead: Mono's print
// controllers, the preview one too, refuse to start without a printer.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;

namespace Janus.Windows.GridEX
{
	public class GridEXPrintDocument : PrintDocument
	{
		private int nextRow;
		private int pageNumber;

		public GridEX GridEX { get; set; }

		/// <summary>
		/// Prints the pages as PNG images of a letter page at 100 dpi into the folder named by PELMEVIA_PRINT_DIR
		/// (default: pelmevia-print under the temp folder), named after the document and the time; returns the folder.
		/// </summary>
		internal string PrintToFolder()
		{
			string folder = Environment.GetEnvironmentVariable("PELMEVIA_PRINT_DIR");
			if (string.IsNullOrEmpty(folder))
				folder = Path.Combine(Path.GetTempPath(), "pelmevia-print");
			Directory.CreateDirectory(folder);
			string name = (string.IsNullOrEmpty(DocumentName) ? "grid" : DocumentName) + DateTime.Now.ToString("-yyyyMMdd-HHmmss");
			foreach (char c in Path.GetInvalidFileNameChars())
				name = name.Replace(c, '_');

			Rectangle page = new Rectangle(0, 0, 850, 1100);
			OnBeginPrint(new PrintEventArgs());
			PrintPageEventArgs args;
			int pageNumber = 0;
			do
			{
				using (Bitmap image = new Bitmap(page.Width, page.Height))
				{
					image.SetResolution(100, 100);
					using (Graphics graphics = Graphics.FromImage(image))
					{
						graphics.Clear(Color.White);
						args = new PrintPageEventArgs(graphics, Rectangle.Inflate(page, -100, -100), page, null);
						OnPrintPage(args);
					}
					image.Save(Path.Combine(folder, name + "-page" + ++pageNumber + ".png"), ImageFormat.Png);
				}
			}
			while (args.HasMorePages && !args.Cancel);
			OnEndPrint(new PrintEventArgs());
			return folder;
		}

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			nextRow = 0;
			pageNumber = 0;
			base.OnBeginPrint(e);
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);
			if (e.Cancel || GridEX == null)
				return;

			Graphics graphics = e.Graphics;
			Rectangle bounds = e.MarginBounds;
			pageNumber++;

			List<GridEXColumn> columns = new List<GridEXColumn>();
			if (GridEX.RootTable != null)
				foreach (GridEXColumn column in GridEX.RootTable.Columns)
					if (column.Visible)
						columns.Add(column);

			using (Font font = new Font(FontFamily.GenericSansSerif, 8f))
			using (Font bold = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold))
			using (Font titleFont = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold))
			using (StringFormat cellFormat = new StringFormat(StringFormatFlags.NoWrap))
			{
				cellFormat.Trimming = StringTrimming.EllipsisCharacter;
				float lineHeight = font.GetHeight(graphics) + 2;
				float y = bounds.Top;

				if (!string.IsNullOrEmpty(GridEX.ReportTitle))
				{
					graphics.DrawString(GridEX.ReportTitle, titleFont, Brushes.Black, bounds.Left, y);
					y += titleFont.GetHeight(graphics) + lineHeight;
				}

				float columnWidth = columns.Count == 0 ? bounds.Width : (float)bounds.Width / columns.Count;
				for (int i = 0; i < columns.Count; i++)
				{
					RectangleF cell = new RectangleF(bounds.Left + i * columnWidth, y, columnWidth - 4, lineHeight);
					graphics.DrawString(columns[i].Caption, bold, Brushes.Black, cell, cellFormat);
				}
				y += lineHeight;
				graphics.DrawLine(Pens.Black, bounds.Left, y, bounds.Right, y);
				y += 2;

				float footerTop = bounds.Bottom - lineHeight;
				while (nextRow < GridEX.RowCount && y + lineHeight <= footerTop)
				{
					GridEXRow row = GridEX.GetRow(nextRow);
					if (row.RowType != RowType.Record)
						graphics.DrawString(row.GroupText, bold, Brushes.Black, new RectangleF(bounds.Left, y, bounds.Width, lineHeight), cellFormat);
					for (int i = 0; i < columns.Count && row.RowType == RowType.Record; i++)
					{
						RectangleF cell = new RectangleF(bounds.Left + i * columnWidth, y, columnWidth - 4, lineHeight);
						graphics.DrawString(row.Cells[columns[i].Index].Text, font, Brushes.Black, cell, cellFormat);
					}
					y += lineHeight;
					nextRow++;
				}

				string footer = string.IsNullOrEmpty(GridEX.PageText) ? pageNumber.ToString() : GridEX.PageText + " " + pageNumber;
				graphics.DrawString(footer, font, Brushes.Black, bounds.Left, footerTop);
			}

			e.HasMorePages = nextRow < GridEX.RowCount;
		}
	}
}
