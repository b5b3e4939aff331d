// Stands in for DevExpress.XtraBars.Docking (dock panels) and Docking2010 (the tabbed document view over MDI children).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010.Views;

namespace DevExpress.XtraBars.Docking
{
	/// <summary>
	/// Only Fill, Right and Bottom exist in this stub, while the DevExpress DockingStyle also has
	/// Float, Top and Left.
	/// </summary>
	public enum DockingStyle
	{
		Fill,
		Right,
		Bottom
	}

	/// <summary>
	/// This stub has no AutoHide member, unlike DevExpress, whose DockVisibility also offers
	/// AutoHide.
	/// </summary>
	public enum DockVisibility
	{
		Visible,
		Hidden
	}

	// Root panels get a splitter so they can be resized.
	public class DockManager : Component, ISupportInitialize
	{
		public DockManager(IContainer container)
		{
			container?.Add(this);
		}

		public ContainerControl Form { get; set; }
		public object MenuManager { get; set; }
		public List<DockPanel> RootPanels { get; } = new List<DockPanel>();
		public StringCollection TopZIndexControls { get; } = new StringCollection();

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			foreach (var panel in RootPanels.Where(p => Form.Controls.Contains(p)))
			{
				// Resizing comes from a WinForms Splitter placed beside each root panel in this
				// stub, while DevExpress dock panels are resized by dragging their own edges.
				var splitter = new Splitter { Dock = ((Control)panel).Dock };
				Form.Controls.Add(splitter);
				Form.Controls.SetChildIndex(splitter, Form.Controls.GetChildIndex(panel));
			}
		}
	}

	public class ControlContainer : Panel
	{
		public ControlContainer()
		{
			base.Dock = DockStyle.Fill;
		}
	}

	// A leaf panel draws its caption above its ControlContainer. A panel holding panels lays
	// them out itself: one above the other, or as tabs along its bottom when Tabbed. Visibility
	// is kept as a state, not read from Control.Visible.
	public class DockPanel : Panel
	{
		const int CaptionHeight = 20, TabHeight = 22;
		DockingStyle dock;
		DockPanel activeChild;

		public DockPanel()
		{
			Padding = new Padding(0, CaptionHeight, 0, 0);
			DoubleBuffered = true;
		}

		public DockVisibility Visibility { get; private set; } = DockVisibility.Visible;
		public Guid ID { get; set; }
		public Size OriginalSize { get; set; }
		/// <summary>
		/// This setting is only stored, because panels never float in this stub, though DevExpress
		/// dock panels can.
		/// </summary>
		public bool FloatVertical { get; set; }
		public bool Tabbed { get; set; }

		public new DockingStyle Dock
		{
			get { return dock; }
			set
			{
				dock = value;
				// Fill panels are placed by their container.
				base.Dock = value == DockingStyle.Right ? DockStyle.Right : value == DockingStyle.Bottom ? DockStyle.Bottom : DockStyle.None;
			}
		}

		public DockPanel ActiveChild
		{
			get { return activeChild; }
			set
			{
				activeChild = value;
				PerformLayout();
				Invalidate();
			}
		}

		List<DockPanel> Panels { get { return Controls.OfType<DockPanel>().ToList(); } }

		public new void Show()
		{
			Visibility = DockVisibility.Visible;
			var parent = Parent as DockPanel;
			if (parent == null)
			{
				base.Show();
				return;
			}
			if (parent.Tabbed) parent.activeChild = this;
			parent.UpdatePanels();
		}

		public new void Hide()
		{
			Visibility = DockVisibility.Hidden;
			base.Hide();
			(Parent as DockPanel)?.UpdatePanels();
		}

		void UpdatePanels()
		{
			Visible = Panels.Any(p => p.Visibility == DockVisibility.Visible);
			PerformLayout();
			Invalidate();
		}

		IEnumerable<KeyValuePair<DockPanel, Rectangle>> Tabs()
		{
			int x = 0;
			foreach (var p in Panels.Where(p => p.Visibility == DockVisibility.Visible))
			{
				int w = TextRenderer.MeasureText(p.Text ?? "", Font).Width + 16;
				yield return new KeyValuePair<DockPanel, Rectangle>(p, new Rectangle(x, ClientSize.Height - TabHeight, w, TabHeight - 1));
				x += w;
			}
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			var panels = Panels;
			if (panels.Count == 0) return;
			var shown = panels.Where(p => p.Visibility == DockVisibility.Visible).ToList();
			var r = ClientRectangle;
			if (Tabbed)
			{
				if (!shown.Contains(activeChild)) activeChild = shown.FirstOrDefault();
				r.Height -= TabHeight;
				foreach (var p in panels)
				{
					p.Bounds = r;
					p.Visible = p == activeChild;
				}
				return;
			}
			int y = 0;
			foreach (var p in panels)
			{
				p.Visible = shown.Contains(p);
				if (!p.Visible) continue;
				int h = shown.Last() == p ? r.Height - y : r.Height / shown.Count;
				p.Bounds = new Rectangle(0, y, r.Width, h);
				y += h;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (Panels.Count == 0)
			{
				var caption = new Rectangle(0, 0, ClientSize.Width, CaptionHeight - 2);
				e.Graphics.FillRectangle(SystemBrushes.ControlLight, caption);
				TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(4, 0, caption.Width - 4, caption.Height), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
			}
			else if (Tabbed)
			{
				foreach (var tab in Tabs())
				{
					e.Graphics.FillRectangle(tab.Key == activeChild ? SystemBrushes.Window : SystemBrushes.ControlLight, tab.Value);
					e.Graphics.DrawRectangle(SystemPens.ControlDark, tab.Value);
					TextRenderer.DrawText(e.Graphics, tab.Key.Text, Font, tab.Value, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
				}
			}
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			foreach (var tab in Tabs().Where(t => t.Value.Contains(e.Location)))
			{
				ActiveChild = tab.Key;
			}
		}
	}
}

namespace DevExpress.XtraBars.Docking2010
{
	public class DocumentManager : Component, ISupportInitialize
	{
		public DocumentManager(IContainer container)
		{
			container?.Add(this);
		}

		public Form MdiParent { get; set; }
		public object MenuManager { get; set; }
		public BaseView View { get; set; }
		public List<BaseView> ViewCollection { get; } = new List<BaseView>();

		public void BeginInit()
		{
		}

		// The MdiClient exists only once IsMdiContainer is set, which comes after MdiParent.
		public void EndInit()
		{
			View?.Attach(MdiParent);
		}
	}
}

namespace DevExpress.XtraBars.Docking2010.Views
{
	public class BaseDocument
	{
		internal BaseDocument(Form form)
		{
			Form = form;
		}

		public Form Form { get; }
	}

	public class DocumentEventArgs : EventArgs
	{
		public DocumentEventArgs(BaseDocument document)
		{
			Document = document;
		}

		public BaseDocument Document { get; }
	}

	public delegate void DocumentEventHandler(object sender, DocumentEventArgs e);

	// Each form added to the MdiClient becomes a borderless, filling document. The view keeps
	// ActiveDocument itself, since MDI activation does not happen before the parent is shown,
	// and raises DocumentActivated after it changes.
	public class BaseView : Component, ISupportInitialize
	{
		List<BaseDocument> documents = new List<BaseDocument>();

		public IReadOnlyList<BaseDocument> Documents { get { return documents; } }
		public BaseDocument ActiveDocument { get; private set; }
		public event DocumentEventHandler DocumentActivated;

		internal virtual void Attach(Form parent)
		{
			var client = parent?.Controls.OfType<MdiClient>().FirstOrDefault();
			if (client != null) client.ControlAdded += (o, e) => Add((Form)e.Control);
		}

		void Add(Form form)
		{
			var doc = new BaseDocument(form);
			documents.Add(doc);
			form.FormBorderStyle = FormBorderStyle.None;
			form.Dock = DockStyle.Fill;
			form.Activated += (o, e) => Activate(doc);
			form.TextChanged += (o, e) => OnDocumentsChanged();
			form.FormClosed += (o, e) => Remove(doc);
			Activate(doc);
		}

		void Remove(BaseDocument doc)
		{
			documents.Remove(doc);
			if (ActiveDocument == doc)
			{
				ActiveDocument = null;
				if (documents.Count > 0)
				{
					Activate(documents[documents.Count - 1]);
					documents[documents.Count - 1].Form.Activate();
				}
			}
			OnDocumentsChanged();
		}

		internal void Activate(BaseDocument doc)
		{
			if (ActiveDocument == doc) return;
			ActiveDocument = doc;
			doc.Form.BringToFront();
			OnDocumentsChanged();
			DocumentActivated?.Invoke(this, new DocumentEventArgs(doc));
		}

		internal virtual void OnDocumentsChanged()
		{
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed
{
	// Tabs sit in a strip above the MDI area: a caption button per document, checked when
	// active, and a close button that goes through Form.Close.
	public class TabbedView : BaseView
	{
		ToolStrip strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top, Visible = false };

		public TabbedView(IContainer container)
		{
			container?.Add(this);
		}

		internal override void Attach(Form parent)
		{
			base.Attach(parent);
			parent.Controls.Add(strip);
			// Docked last, so it spans only the MDI area.
			parent.Controls.SetChildIndex(strip, 0);
		}

		internal override void OnDocumentsChanged()
		{
			strip.Items.Clear();
			foreach (var doc in Documents)
			{
				var tab = new ToolStripButton(doc.Form.Text) { Checked = doc == ActiveDocument };
				tab.Click += (o, e) =>
				{
					Activate(doc);
					doc.Form.Activate();
				};
				var close = new ToolStripButton("×") { ToolTipText = "Close" };
				close.Click += (o, e) => doc.Form.Close();
				strip.Items.Add(tab);
				strip.Items.Add(close);
			}
			strip.Visible = Documents.Count > 0;
		}
	}

	/// <summary>
	/// A group here holds no documents and is never linked to a view, whereas a DevExpress tabbed
	/// view places its documents in its document groups.
	/// </summary>
	public class DocumentGroup : Component, ISupportInitialize
	{
		public DocumentGroup(IContainer container)
		{
			container?.Add(this);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
