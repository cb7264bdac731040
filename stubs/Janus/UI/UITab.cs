// Stand-in for the Janus Windows Forms controls (Janus.Windows.UI.Tab, commercial, not available here):
// UITab is a TabControl whose pages are UITabPages; it raises ChangingSelectedTab and SelectedTabChanged.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.UI
{
	public enum TriState
	{
		Empty,
		True
	}
}

namespace Janus.Windows.UI.Tab
{
	public delegate void TabEventHandler(object sender, TabEventArgs e);
	public delegate void TabCancelEventHandler(object sender, TabCancelEventArgs e);

	public class TabEventArgs : EventArgs
	{
		public TabEventArgs(UITabPage page)
		{
			Page = page;
		}

		public UITabPage Page { get; private set; }
	}

	public class TabCancelEventArgs : CancelEventArgs
	{
		public TabCancelEventArgs(UITabPage page)
		{
			Page = page;
		}

		public UITabPage Page { get; private set; }
	}

	public enum TabStripAlignment
	{
		Top,
		Left
	}

	public enum TextOrientation
	{
		Horizontal
	}

	public class UITabFormatStyle
	{
		public Janus.Windows.UI.TriState FontBold { get; set; }
	}

	public class UITabStateStyles
	{
		public UITabFormatStyle SelectedFormatStyle { get; } = new UITabFormatStyle();
	}

	public class UITabPage : TabPage
	{
	}

	public class UITab : TabControl, ISupportInitialize
	{
		private TabStripAlignment tabStripAlignment;

		public event TabCancelEventHandler ChangingSelectedTab;
		public event TabEventHandler SelectedTabChanged;

		public Size ImageSize { get; set; }
		public TextOrientation TextOrientation { get; set; }
		public bool UseThemes { get; set; }
		public UITabStateStyles TabsStateStyles { get; } = new UITabStateStyles();

		public bool MultiLine
		{
			get { return Multiline; }
			set { Multiline = value; }
		}

		/// <summary>Left puts the tabs down the left side.</summary>
		public TabStripAlignment TabStripAlignment
		{
			get { return tabStripAlignment; }
			set
			{
				tabStripAlignment = value;
				Alignment = value == TabStripAlignment.Left ? TabAlignment.Left : TabAlignment.Top;
			}
		}

		protected override void OnSelecting(TabControlCancelEventArgs e)
		{
			base.OnSelecting(e);
			TabCancelEventArgs args = new TabCancelEventArgs(e.TabPage as UITabPage);
			ChangingSelectedTab?.Invoke(this, args);
			if (args.Cancel)
				e.Cancel = true;
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			SelectedTabChanged?.Invoke(this, new TabEventArgs(SelectedTab as UITabPage));
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
