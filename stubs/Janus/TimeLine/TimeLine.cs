// Stand-in for the Janus Windows Forms controls (Janus.Windows.TimeLine, commercial, not available here):
// the project only shows a TimeLine as a scale of days starting at FirstDate, under the brackets of System Setup's
// pay-period preview (19 px a day from x 11 of the tab the TimeLine is on); it keeps the other settings.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.TimeLine
{
	public enum DayOfWeek
	{
		Sunday,
		Monday,
		Tuesday,
		Wednesday,
		Thursday,
		Friday,
		Saturday
	}

	public enum TimeLineInterval
	{
		Day,
		Week,
		Shift,
		ShiftBlock
	}

	[Flags]
	public enum ThemedArea
	{
		ColumnsHeader = 1,
		RowsHeader = 2,
		Tooltip = 4
	}

	public enum HorizontalScrollBar
	{
		None,
		Off
	}

	public enum VerticalScrollBar
	{
		Off
	}

	public enum TimescaleTiers
	{
		TwoTiers
	}

	public enum AllowItemDrag
	{
		None
	}

	public enum ItemsLineStyle
	{
		None
	}

	/// <summary>One tier of the time scale.</summary>
	public class TimescaleTier
	{
		public TimeLineInterval Interval { get; set; }
		public string CustomFormat { get; set; } = "";
	}

	public class TimeLineDropDownCalendar
	{
		public string Name { get; set; } = "";
	}

	public class TimeLine : Control, ISupportInitialize
	{
		private DateTime firstDate = DateTime.Today;
		private int intervalSize = 60;

		public TimeLine()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			BackColor = SystemColors.Window;
		}

		public bool AllowEdit { get; set; }
		public bool AllowExpandRowHeader { get; set; }
		public AllowItemDrag AllowItemDrag { get; set; }
		public TimescaleTier TopTier { get; } = new TimescaleTier();
		public TimescaleTier MiddleTier { get; } = new TimescaleTier();
		public TimescaleTier BottomTier { get; } = new TimescaleTier();
		public TimeLineDropDownCalendar DropDownCalendar { get; } = new TimeLineDropDownCalendar();
		public DayOfWeek FirstDayOfWeek { get; set; }
		public HorizontalScrollBar HorizontalScrollBar { get; set; }
		public VerticalScrollBar VerticalScrollBar { get; set; }
		public ItemsLineStyle ItemsLineStyle { get; set; }
		public int MinItemWidth { get; set; }
		public bool MultiSelect { get; set; }
		public int RowHeaderWidth { get; set; }
		public bool ShowItemsDurationBar { get; set; }
		public bool ShowLabel { get; set; }
		public ThemedArea ThemedAreas { get; set; }
		public TimescaleTiers TimescaleTiers { get; set; }
		public Font TooltipFont { get; set; }

		public DateTime FirstDate
		{
			get { return firstDate; }
			set { firstDate = value; Invalidate(); }
		}

		/// <summary>The width in pixels of one interval of the scale (kept; the days are drawn 19 px wide).</summary>
		public int IntervalSize
		{
			get { return intervalSize; }
			set { intervalSize = value; Invalidate(); }
		}

		/// <summary>Draws one cell a day from FirstDate, 19 px wide from x 11 of the parent, labelled with the day.</summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int width = 19;
			DateTime day = firstDate.Date;
			for (int x = 11 - Left; x < ClientSize.Width; x += width)
			{
				Rectangle cell = new Rectangle(x, 0, width - 1, ClientSize.Height - 1);
				e.Graphics.DrawRectangle(SystemPens.ControlDark, cell);
				TextRenderer.DrawText(e.Graphics, day.ToString("ddd").Substring(0, 2) + "\n" + day.Day, Font, cell, ForeColor,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
				day = day.AddDays(1);
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
