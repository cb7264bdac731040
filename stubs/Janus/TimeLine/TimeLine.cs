// Stand-in for the Janus Windows Forms controls (Janus.Windows.TimeLine, commercial, not available here):
// the project only shows a TimeLine as a scale of days starting at FirstDate; it keeps the other settings.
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

		/// <summary>The width in pixels of one interval of the scale.</summary>
		public int IntervalSize
		{
			get { return intervalSize; }
			set { intervalSize = value; Invalidate(); }
		}

		/// <summary>Draws one cell a day from FirstDate, labelled with the day.</summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int width = Math.Max(intervalSize, 10);
			DateTime day = firstDate.Date;
			for (int x = 0; x < ClientSize.Width; x += width)
			{
				Rectangle cell = new Rectangle(x, 0, width - 1, ClientSize.Height - 1);
				e.Graphics.DrawRectangle(SystemPens.ControlDark, cell);
				TextRenderer.DrawText(e.Graphics, day.ToString("ddd d"), Font, cell, ForeColor,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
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
