// Stands in for DevExpress.XtraBars: the bar manager, its bars and items, built as a menu, tool strips and a status strip.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
	/// <summary>
	/// Only Top and Bottom exist here, while the DevExpress BarDockStyle also has None, Left, Right
	/// and Standalone.
	/// </summary>
	public enum BarDockStyle
	{
		Top,
		Bottom
	}

	public enum BarCanDockStyle
	{
		Bottom
	}

	/// <summary>
	/// The DevExpress enum also has Caption and CaptionInMenu, which this stub lacks.
	/// </summary>
	public enum BarItemPaintStyle
	{
		Standard,
		CaptionGlyph
	}

	public enum BarItemLinkAlignment
	{
		Left,
		Right
	}

	/// <summary>
	/// This stub has no Content member, which the DevExpress enum includes.
	/// </summary>
	public enum BarStaticItemSize
	{
		None,
		Spring
	}

	public class ItemClickEventArgs : EventArgs
	{
		public ItemClickEventArgs(BarItem item)
		{
			Item = item;
		}

		public BarItem Item { get; }
	}

	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

	public class BarShortcut
	{
		public BarShortcut(Keys key)
		{
			Key = key;
		}

		public Keys Key { get; }
	}

	public class BarManagerCategory
	{
	}

	public class LinkPersistInfo
	{
		public LinkPersistInfo(BarItem item) : this(item, false)
		{
		}

		public LinkPersistInfo(BarItem item, bool beginGroup)
		{
			Item = item;
			BeginGroup = beginGroup;
		}

		public BarItem Item { get; }
		public bool BeginGroup { get; }
	}

	public class BarOptions
	{
		public bool MultiLine { get; set; }
		public bool UseWholeRow { get; set; }
		public bool AllowQuickCustomization { get; set; }
		public bool DrawDragBorder { get; set; }
	}

	public class Bar
	{
		public string BarName { get; set; }
		public string Text { get; set; }
		public int DockCol { get; set; }
		public int DockRow { get; set; }
		public BarDockStyle DockStyle { get; set; }
		public BarCanDockStyle CanDockStyle { get; set; }
		/// <summary>
		/// FloatLocation, FloatSize and Offset are only stored: this stub places bars by DockRow
		/// and DockCol alone and never floats them, while DevExpress bars can float.
		/// </summary>
		public Point FloatLocation { get; set; }
		public Size FloatSize { get; set; }
		public int Offset { get; set; }
		public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
		public BarOptions OptionsBar { get; } = new BarOptions();
	}

	// An item keeps the strip items that show it (its links) in step with Caption, Glyph and
	// Enabled.
	public class BarItem : Component
	{
		string caption;
		Image glyph;
		bool enabled = true;
		internal List<ToolStripItem> Links = new List<ToolStripItem>();

		public string Caption { get { return caption; } set { caption = value; Update(); } }
		public Image Glyph { get { return glyph; } set { glyph = value; Update(); } }
		public bool Enabled { get { return enabled; } set { enabled = value; Update(); } }
		public Guid CategoryGuid { get; set; }
		public int Id { get; set; }
		public string Name { get; set; }
		public BarShortcut ItemShortcut { get; set; }
		public BarItemPaintStyle PaintStyle { get; set; }
		public event ItemClickEventHandler ItemClick;

		internal void Update()
		{
			foreach (var link in Links)
			{
				UpdateLink(link);
			}
		}

		internal virtual void UpdateLink(ToolStripItem link)
		{
			link.Text = caption;
			link.Image = glyph;
			link.Enabled = enabled;
			if (!(link is ToolStripMenuItem))
			{
				link.ToolTipText = caption;
				link.DisplayStyle = glyph == null || PaintStyle == BarItemPaintStyle.CaptionGlyph ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
			}
		}

		internal virtual ToolStripItem CreateLink(bool inMenu)
		{
			ToolStripItem link;
			if (inMenu)
			{
				var menuItem = new ToolStripMenuItem();
				if (ItemShortcut != null) menuItem.ShortcutKeyDisplayString = new KeysConverter().ConvertToString(ItemShortcut.Key);
				link = menuItem;
			}
			else
			{
				link = new ToolStripButton();
			}
			link.Click += (o, e) => PerformClick();
			Links.Add(link);
			UpdateLink(link);
			return link;
		}

		internal virtual void PerformClick()
		{
			if (enabled) ItemClick?.Invoke(this, new ItemClickEventArgs(this));
		}
	}

	public class BarButtonItem : BarItem
	{
	}

	public class BarSubItem : BarItem
	{
		public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();

		internal override ToolStripItem CreateLink(bool inMenu)
		{
			var link = new ToolStripMenuItem();
			BarManager.AddLinks(link.DropDownItems, LinksPersistInfo, true);
			Links.Add(link);
			UpdateLink(link);
			return link;
		}
	}

	// A click toggles Checked, then raises CheckedChanged; a change made by code raises it too.
	public class BarCheckItem : BarItem
	{
		bool isChecked;

		public bool BindableChecked { get; set; }
		public event ItemClickEventHandler CheckedChanged;

		public bool Checked
		{
			get { return isChecked; }
			set
			{
				if (isChecked == value) return;
				isChecked = value;
				Update();
				CheckedChanged?.Invoke(this, new ItemClickEventArgs(this));
			}
		}

		internal override void UpdateLink(ToolStripItem link)
		{
			base.UpdateLink(link);
			if (link is ToolStripMenuItem) ((ToolStripMenuItem)link).Checked = isChecked;
			if (link is ToolStripButton) ((ToolStripButton)link).Checked = isChecked;
		}

		internal override void PerformClick()
		{
			if (!Enabled) return;
			Checked = !Checked;
			base.PerformClick();
		}
	}

	public class BarStaticItem : BarItem
	{
		public BarItemLinkAlignment Alignment { get; set; }
		public BarStaticItemSize AutoSize { get; set; }
		public StringAlignment TextAlignment { get; set; }
		public int Width { get; set; }

		internal override ToolStripItem CreateLink(bool inMenu)
		{
			var link = new ToolStripStatusLabel();
			link.TextAlign = ContentAlignment.MiddleLeft;
			link.Alignment = Alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
			link.Spring = AutoSize == BarStaticItemSize.Spring;
			if (AutoSize == BarStaticItemSize.None && Width > 0)
			{
				link.AutoSize = false;
				link.Width = Width;
			}
			Links.Add(link);
			UpdateLink(link);
			return link;
		}

		/// <summary>
		/// Only the caption reaches a status label in this stub, and Glyph and Enabled are not
		/// shown, whereas DevExpress static items can show a glyph and appear disabled.
		/// </summary>
		internal override void UpdateLink(ToolStripItem link)
		{
			link.Text = Caption;
		}
	}

	// The host for the strips on one side of the form; its side is its Dock.
	public class BarDockControl : Panel
	{
	}

	// EndInit builds the bars: the main menu as a MenuStrip, the other top bars as one ToolStrip
	// per DockRow, the status bar as a StatusStrip. Shortcuts come through the XtraForm.
	public class BarManager : Component, ISupportInitialize
	{
		Control form;

		public BarManager(IContainer container)
		{
			container?.Add(this);
		}

		public List<Bar> Bars { get; } = new List<Bar>();
		public List<BarManagerCategory> Categories { get; } = new List<BarManagerCategory>();
		public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
		public List<BarItem> Items { get; } = new List<BarItem>();
		public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
		public object DockManager { get; set; }
		public Bar MainMenu { get; set; }
		public Bar StatusBar { get; set; }
		public int MaxItemId { get; set; }

		public Control Form
		{
			get { return form; }
			set
			{
				form = value;
				if (form is XtraForm) ((XtraForm)form).Shortcuts = ProcessShortcut;
			}
		}

		internal bool ProcessShortcut(Keys keys)
		{
			var item = Items.FirstOrDefault(i => i.ItemShortcut != null && i.ItemShortcut.Key == keys && i.Enabled);
			if (item == null) return false;
			item.PerformClick();
			return true;
		}

		internal static void AddLinks(ToolStripItemCollection target, IEnumerable<LinkPersistInfo> links, bool inMenu)
		{
			foreach (var info in links)
			{
				if (info.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
				target.Add(info.Item.CreateLink(inMenu));
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			var top = DockControls.FirstOrDefault(c => c.Dock == DockStyle.Top);
			var bottom = DockControls.FirstOrDefault(c => c.Dock == DockStyle.Bottom);
			var strips = new List<ToolStrip>();
			foreach (var row in Bars.Where(b => b.DockStyle == BarDockStyle.Top).GroupBy(b => b.DockRow).OrderBy(g => g.Key))
			{
				// Bars after the first of a row join its strip behind a separator.
				ToolStrip strip = null;
				foreach (var bar in row.OrderBy(b => b.DockCol))
				{
					if (bar == MainMenu)
					{
						var menu = new MenuStrip();
						AddLinks(menu.Items, bar.LinksPersistInfo, true);
						strips.Add(menu);
						continue;
					}
					if (strip == null)
					{
						strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
						strips.Add(strip);
					}
					else
					{
						strip.Items.Add(new ToolStripSeparator());
					}
					AddLinks(strip.Items, bar.LinksPersistInfo, false);
				}
			}
			Fill(top, strips);
			if (StatusBar != null)
			{
				var status = new StatusStrip();
				// Right-aligned items are laid out from the right edge, so they go in reversed.
				var links = StatusBar.LinksPersistInfo;
				Func<LinkPersistInfo, bool> right = l => (l.Item as BarStaticItem)?.Alignment == BarItemLinkAlignment.Right;
				AddLinks(status.Items, links.Where(l => !right(l)).Concat(links.Where(right).Reverse()), false);
				Fill(bottom, new List<ToolStrip> { status });
			}
		}

		// Strips stack from the top in list order, so they are added last first.
		static void Fill(BarDockControl host, List<ToolStrip> strips)
		{
			if (host == null) return;
			int height = 0;
			for (int i = strips.Count - 1; i >= 0; i--)
			{
				strips[i].Dock = DockStyle.Top;
				host.Controls.Add(strips[i]);
				height += strips[i].GetPreferredSize(Size.Empty).Height;
			}
			host.Height = height;
		}
	}
}
