// The IntelliPrompt popups: borderless windows owned by the editor's form that leave the focus in the editor, and the tip markup they draw.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
	/// <summary>A borderless window that shows without taking the focus.</summary>
	internal class PopupForm : Form
	{
		protected readonly SyntaxEditor Editor;

		internal PopupForm(SyntaxEditor editor)
		{
			Editor = editor;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			BackColor = SystemColors.Info;
			ForeColor = SystemColors.InfoText;
		}

		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		/// <summary>Shows the popup at screen bounds, owned by the editor's top-level form.</summary>
		internal void ShowAt(Rectangle bounds)
		{
			Bounds = bounds;
			Form owner = Editor.TopLevelControl as Form;
			if (owner != Owner)
			{
				Owner = owner;
			}
			if (!Visible)
			{
				bool focused = Editor.Focused;
				Show();
				if (focused && !Editor.Focused)
				{
					// Mono gives a new window the focus whatever ShowWithoutActivation says.
					Editor.Focus();
				}
			}
			Invalidate(true);
		}
	}

	/// <summary>A tip: markup drawn with its colours, bold and images.</summary>
	internal class TipPopup : PopupForm
	{
		private const int Pad = 3;
		private List<TipRun> runs = new List<TipRun>();

		internal TipPopup(SyntaxEditor editor) : base(editor)
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		/// <summary>Takes new markup and returns the size the popup needs for it.</summary>
		internal Size SetMarkup(string markup)
		{
			runs = TipRun.Parse(markup, Editor);
			Invalidate();
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				Size size = TipRun.Layout(g, Font, runs, Point.Empty, false);
				return new Size(size.Width + 2 * Pad + 2, size.Height + 2 * Pad + 2);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, 0, 0, Width - 1, Height - 1);
			TipRun.Layout(e.Graphics, Font, runs, new Point(Pad + 1, Pad + 1), true);
		}
	}

	/// <summary>The member list: the shown items with their icons, and the selected item's description beside it.</summary>
	internal class MemberListPopup : PopupForm
	{
		internal const int Rows = 10;
		private readonly IntelliPromptMemberList list;
		private readonly ListBox box = new ListBox();
		private readonly TipPopup description;
		private bool filling;

		internal MemberListPopup(SyntaxEditor editor, IntelliPromptMemberList list) : base(editor)
		{
			this.list = list;
			description = new TipPopup(editor);
			box.Dock = DockStyle.Fill;
			box.BorderStyle = BorderStyle.FixedSingle;
			box.DrawMode = DrawMode.OwnerDrawFixed;
			box.IntegralHeight = false;
			box.TabStop = false;
			box.ItemHeight = Math.Max(18, Font.Height + 2);
			box.DrawItem += DrawItem;
			box.SelectedIndexChanged += (o, e) =>
			{
				if (!filling && box.SelectedIndex >= 0)
				{
					list.SelectedIndex = list.Shown[box.SelectedIndex];
				}
			};
			box.DoubleClick += (o, e) =>
			{
				list.Commit();
				Editor.Focus();
			};
			box.MouseUp += (o, e) => Editor.Focus();
			Controls.Add(box);
		}

		/// <summary>Fills the list with the shown items and places it below the start of the replaced text.</summary>
		internal void ShowItems()
		{
			filling = true;
			box.BeginUpdate();
			box.Items.Clear();
			int width = 120;
			foreach (int i in list.Shown)
			{
				box.Items.Add(list.Items[i].Text);
				width = Math.Max(width, TextRenderer.MeasureText(list.Items[i].Text, Font).Width + 44);
			}
			box.EndUpdate();
			filling = false;
			Point at = Editor.PointToScreen(Editor.CaretPoint(list.TextRange.StartOffset));
			ShowAt(new Rectangle(at, new Size(Math.Min(width, 400), Math.Min(list.Shown.Count, Rows) * box.ItemHeight + 2)));
		}

		/// <summary>Selects the list's selected item and shows its description, if it has one, to the right.</summary>
		internal void ShowSelection()
		{
			filling = true;
			box.SelectedIndex = list.Shown.IndexOf(list.SelectedIndex);
			filling = false;
			IntelliPromptMemberListItem item = list.SelectedItem;
			if (item == null || string.IsNullOrEmpty(item.Description))
			{
				description.Hide();
				return;
			}
			description.ShowAt(new Rectangle(new Point(Right + 2, Top), description.SetMarkup(item.Description)));
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (!Visible)
			{
				description.Hide();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				description.Dispose();
			}
			base.Dispose(disposing);
		}

		private void DrawItem(object sender, DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index < 0 || e.Index >= list.Shown.Count)
			{
				return;
			}
			IntelliPromptMemberListItem item = list.Items[list.Shown[e.Index]];
			if (list.ImageList != null && item.ImageIndex >= 0 && item.ImageIndex < list.ImageList.Images.Count)
			{
				e.Graphics.DrawImage(list.ImageList.Images[item.ImageIndex], e.Bounds.X + 1, e.Bounds.Y + (e.Bounds.Height - 16) / 2, 16, 16);
			}
			Rectangle text = new Rectangle(e.Bounds.X + 20, e.Bounds.Y, e.Bounds.Width - 20, e.Bounds.Height);
			TextRenderer.DrawText(e.Graphics, item.Text, Font, text, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
		}
	}

	/// <summary>
	/// A piece of tip markup: text in a colour, bold or not; an image; or a line break. The markup
	/// knows span style="color: X;", b, br and img src="...", whose image the editor's
	/// IntelliPromptTipImageRequested supplies.
	/// </summary>
	internal class TipRun
	{
		private static readonly Regex Tag = new Regex("<(/?)(\\w+)([^>]*)>");
		private static readonly Regex ColorStyle = new Regex("color:\\s*([^;\"]+)");
		private static readonly Regex Source = new Regex("src=\"([^\"]*)\"");
		public string Text;
		public Color Color;
		public bool Bold;
		public Image Image;
		public bool Break;

		internal static List<TipRun> Parse(string markup, SyntaxEditor editor)
		{
			List<TipRun> runs = new List<TipRun>();
			Stack<Color> colors = new Stack<Color>();
			colors.Push(SystemColors.InfoText);
			int bold = 0, at = 0;
			markup = markup ?? "";
			// An unknown closing tag flushes the text after the last tag.
			foreach (Match m in Tag.Matches(markup + "</end>"))
			{
				if (m.Index > at)
				{
					string text = markup.Substring(at, m.Index - at).Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&amp;", "&");
					runs.Add(new TipRun { Text = text, Color = colors.Peek(), Bold = bold > 0 });
				}
				at = m.Index + m.Length;
				string name = m.Groups[2].Value.ToLowerInvariant();
				bool close = m.Groups[1].Value == "/";
				if (name == "b")
				{
					bold += close ? -1 : 1;
				}
				else if (name == "span" && close && colors.Count > 1)
				{
					colors.Pop();
				}
				else if (name == "span" && !close)
				{
					Match c = ColorStyle.Match(m.Groups[3].Value);
					Color color = c.Success ? Color.FromName(c.Groups[1].Value.Trim()) : colors.Peek();
					colors.Push(color.IsKnownColor ? color : colors.Peek());
				}
				else if (name == "br")
				{
					runs.Add(new TipRun { Break = true });
				}
				else if (name == "img")
				{
					IntelliPromptTipImageRequestedEventArgs e = new IntelliPromptTipImageRequestedEventArgs(Source.Match(m.Groups[3].Value).Groups[1].Value);
					editor.OnIntelliPromptTipImageRequested(e);
					if (e.Image != null)
					{
						runs.Add(new TipRun { Image = e.Image });
					}
				}
			}
			return runs;
		}

		/// <summary>Measures the runs from the top-left at, drawing them too when draw is set; returns the size they take.</summary>
		internal static Size Layout(Graphics g, Font font, List<TipRun> runs, Point at, bool draw)
		{
			int lineHeight = font.Height, x = 0, y = 0, width = 0;
			foreach (TipRun run in runs)
			{
				if (run.Image != null)
				{
					lineHeight = Math.Max(lineHeight, run.Image.Height);
				}
			}
			using (Font boldFont = new Font(font, FontStyle.Bold))
			using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
			{
				format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
				foreach (TipRun run in runs)
				{
					if (run.Break)
					{
						x = 0;
						y += lineHeight;
					}
					else if (run.Image != null)
					{
						if (draw)
						{
							g.DrawImage(run.Image, at.X + x, at.Y + y + (lineHeight - run.Image.Height) / 2, run.Image.Width, run.Image.Height);
						}
						x += run.Image.Width + 2;
					}
					else
					{
						Font f = run.Bold ? boldFont : font;
						if (draw)
						{
							using (SolidBrush brush = new SolidBrush(run.Color))
							{
								g.DrawString(run.Text, f, brush, at.X + x, at.Y + y + (lineHeight - font.Height) / 2, format);
							}
						}
						x += (int)Math.Ceiling(g.MeasureString(run.Text, f, PointF.Empty, format).Width);
					}
					width = Math.Max(width, x);
				}
			}
			return new Size(width, y + lineHeight);
		}
	}
}
