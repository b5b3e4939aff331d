// Stands in for DevExpress.XtraTreeList: a drawn tree of rows with columns, state images and hit testing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
	/// <summary>
	/// Only these five kinds are reported, and Column covers the whole header band; the HitInfoType
	/// of DevExpress has many more kinds.
	/// </summary>
	public enum HitInfoType
	{
		None,
		Cell,
		Button,
		StateImage,
		Column
	}

	public enum LineStyle
	{
		Percent50
	}

	public class TreeListHitInfo
	{
		public HitInfoType HitInfoType { get; internal set; }
		public TreeListNode Node { get; internal set; }
	}

	/// <summary>
	/// Each flag is only stored and read by nothing here, so no cell editor ever opens, whereas
	/// DevExpress opens in-place editors when Editable is set.
	/// </summary>
	public class TreeListOptionsBehavior
	{
		public bool AutoPopulateColumns { get; set; }
		public bool AutoSelectAllInEditor { get; set; }
		public bool CloseEditorOnLostFocus { get; set; }
		public bool CopyToClipboardWithColumnHeaders { get; set; }
		public bool CopyToClipboardWithNodeHierarchy { get; set; }
		public bool Editable { get; set; }
		public bool ExpandNodeOnDrag { get; set; }
		public bool ImmediateEditor { get; set; }
		public bool ReadOnly { get; set; }
		public bool ShowToolTips { get; set; }
		public bool SmartMouseHover { get; set; }
		public bool AutoNodeHeight { get; set; }
	}

	public class TreeListOptionsSelection
	{
		public bool InvertSelection { get; set; }
	}

	public class TreeListOptionsView
	{
		public bool ShowColumns { get; set; } = true;
		/// <summary>
		/// Only ShowColumns and ShowRoot change the drawing here; the grid lines and row indicator
		/// that DevExpress draws for the other flags never appear.
		/// </summary>
		public bool ShowHorzLines { get; set; } = true;
		public bool ShowIndicator { get; set; } = true;
		public bool ShowVertLines { get; set; } = true;
		public bool ShowRoot { get; set; } = true;
	}

	// Rows are the expanded nodes in order; the first shown column holds the tree indent, the
	// expand button and the state image. The last shown column takes the remaining width.
	public class TreeList : Control, ISupportInitialize
	{
		VScrollBar scroll = new VScrollBar { Dock = DockStyle.Right, Visible = false };
		List<TreeListNode> rows = new List<TreeListNode>();
		TreeListNode focused;
		int loading, nextId;

		public TreeList()
		{
			Nodes = new TreeListNodes(this);
			DoubleBuffered = true;
			BackColor = SystemColors.Window;
			scroll.ValueChanged += (o, e) => Invalidate();
			Controls.Add(scroll);
		}

		public List<TreeListColumn> Columns { get; } = new List<TreeListColumn>();
		public TreeListNodes Nodes { get; }
		public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
		public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
		public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
		public ToolTipController ToolTipController { get; set; }
		public int TreeLevelWidth { get; set; } = 18;
		/// <summary>
		/// Stored but never used: this stub paints no tree lines, unlike DevExpress, which draws
		/// them in this style.
		/// </summary>
		public LineStyle TreeLineStyle { get; set; }
		public ImageList StateImageList { get; set; }

		int RowHeight { get { return Math.Max(Font.Height + 4, 18); } }
		int HeaderHeight { get { return OptionsView.ShowColumns ? RowHeight + 2 : 0; } }

		List<TreeListColumn> ShownColumns
		{
			get { return Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex >= 0 ? c.VisibleIndex : Columns.IndexOf(c)).ToList(); }
		}

		public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
		{
			var node = new TreeListNode(this, parentNode, nodeData as object[] ?? new[] { nodeData }, nextId++);
			(parentNode == null ? Nodes : parentNode.Nodes).Add(node);
			return node;
		}

		public void BeginUnboundLoad()
		{
			loading++;
		}

		public void EndUnboundLoad()
		{
			loading--;
			Changed();
		}

		public void ExpandAll()
		{
			BeginUnboundLoad();
			foreach (var node in All(Nodes))
			{
				node.Expanded = true;
			}
			EndUnboundLoad();
		}

		static IEnumerable<TreeListNode> All(IEnumerable<TreeListNode> nodes)
		{
			return nodes.SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
		}

		internal void Changed()
		{
			if (loading > 0) return;
			rows.Clear();
			AddRows(Nodes);
			int page = Math.Max(1, (ClientSize.Height - HeaderHeight) / RowHeight);
			scroll.Visible = rows.Count > page;
			scroll.LargeChange = page;
			scroll.Maximum = Math.Max(0, rows.Count - 1);
			if (!scroll.Visible) scroll.Value = 0;
			Invalidate();
		}

		void AddRows(IEnumerable<TreeListNode> nodes)
		{
			foreach (var node in nodes)
			{
				rows.Add(node);
				if (node.Expanded) AddRows(node.Nodes);
			}
		}

		// Left edge of the first column's text for a node: indent, button, state image.
		int TextLeft(TreeListNode node)
		{
			int x = node.Level * TreeLevelWidth + (OptionsView.ShowRoot ? TreeLevelWidth : 0);
			return x + (StateImageList != null ? 18 : 0);
		}

		public TreeListHitInfo CalcHitInfo(Point p)
		{
			var hit = new TreeListHitInfo();
			if (p.Y < HeaderHeight)
			{
				hit.HitInfoType = HitInfoType.Column;
				return hit;
			}
			int index = scroll.Value + (p.Y - HeaderHeight) / RowHeight;
			if (index >= rows.Count) return hit;
			var node = rows[index];
			int button = node.Level * TreeLevelWidth;
			int image = button + (OptionsView.ShowRoot ? TreeLevelWidth : 0);
			if (p.X >= TextLeft(node) && p.X < ClientSize.Width - (scroll.Visible ? scroll.Width : 0))
			{
				hit.HitInfoType = HitInfoType.Cell;
			}
			else if (p.X >= image && p.X < TextLeft(node))
			{
				hit.HitInfoType = HitInfoType.StateImage;
			}
			else if (p.X >= button && p.X < image && node.Nodes.Count > 0)
			{
				hit.HitInfoType = HitInfoType.Button;
			}
			hit.Node = hit.HitInfoType == HitInfoType.None ? null : node;
			return hit;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			var g = e.Graphics;
			int width = ClientSize.Width - (scroll.Visible ? scroll.Width : 0);
			var columns = ShownColumns;
			var lefts = new List<int>();
			int x = 0;
			foreach (var c in columns)
			{
				lefts.Add(x);
				x += c.Width;
			}
			lefts.Add(width);
			if (columns.Count > 0 && lefts[columns.Count - 1] < width) lefts[columns.Count] = width;
			var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
			if (OptionsView.ShowColumns)
			{
				g.FillRectangle(SystemBrushes.Control, 0, 0, width, HeaderHeight);
				for (int i = 0; i < columns.Count; i++)
				{
					var r = new Rectangle(lefts[i], 0, lefts[i + 1] - lefts[i], HeaderHeight - 1);
					g.DrawRectangle(SystemPens.ControlDark, r);
					TextRenderer.DrawText(g, columns[i].Caption, Font, Rectangle.Inflate(r, -3, 0), ForeColor, flags);
				}
			}
			int y = HeaderHeight;
			for (int index = scroll.Value; index < rows.Count && y < ClientSize.Height; index++, y += RowHeight)
			{
				var node = rows[index];
				if (node == focused) g.FillRectangle(SystemBrushes.Highlight, 0, y, width, RowHeight);
				var fore = node == focused ? SystemColors.HighlightText : ForeColor;
				for (int i = 0; i < columns.Count; i++)
				{
					int left = lefts[i];
					if (i == 0)
					{
						int button = node.Level * TreeLevelWidth;
						if (OptionsView.ShowRoot && node.Nodes.Count > 0)
						{
							var box = new Rectangle(button + (TreeLevelWidth - 9) / 2, y + (RowHeight - 9) / 2, 8, 8);
							g.DrawRectangle(SystemPens.ControlDark, box);
							g.DrawLine(SystemPens.ControlText, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4);
							if (!node.Expanded) g.DrawLine(SystemPens.ControlText, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
						}
						if (StateImageList != null && node.StateImageIndex >= 0 && node.StateImageIndex < StateImageList.Images.Count)
						{
							g.DrawImage(StateImageList.Images[node.StateImageIndex], TextLeft(node) - 18, y + (RowHeight - 16) / 2, 16, 16);
						}
						left = TextLeft(node);
					}
					var cell = new Rectangle(left + 2, y, lefts[i + 1] - left - 4, RowHeight);
					TextRenderer.DrawText(g, node.GetCellText(columns[i]), columns[i].AppearanceCell.Font ?? Font, cell, fore, flags);
				}
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Changed();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			var hit = CalcHitInfo(e.Location);
			if (hit.HitInfoType == HitInfoType.Button)
			{
				hit.Node.Expanded = !hit.Node.Expanded;
			}
			else if (hit.Node != null)
			{
				// The focus moves without raising an event, unlike DevExpress, which raises
				// FocusedNodeChanged.
				focused = hit.Node;
				Invalidate();
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			ToolTipController?.Process(this, e.Location);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (scroll.Visible) scroll.Value = Math.Max(0, Math.Min(scroll.Maximum - scroll.LargeChange + 1, scroll.Value - e.Delta / 40));
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}

namespace DevExpress.XtraTreeList.Columns
{
	public class TreeListOptionsColumn
	{
		public bool AllowEdit { get; set; }
		public bool AllowMove { get; set; }
		public bool ReadOnly { get; set; }
	}

	public class TreeListColumn
	{
		public string Caption { get; set; }
		public string FieldName { get; set; }
		public string Name { get; set; }
		public bool Visible { get; set; } = true;
		/// <summary>
		/// Here -1 only places the column by its list position in ShownColumns, and the column
		/// still shows; in DevExpress a VisibleIndex of -1 hides the column.
		/// </summary>
		public int VisibleIndex { get; set; } = -1;
		public int Width { get; set; } = 75;
		public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
		public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
	}
}

namespace DevExpress.XtraTreeList.Nodes
{
	public class TreeListNodes : Collection<TreeListNode>
	{
		TreeList tree;

		internal TreeListNodes(TreeList tree)
		{
			this.tree = tree;
		}

		protected override void InsertItem(int index, TreeListNode item)
		{
			base.InsertItem(index, item);
			tree.Changed();
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			tree.Changed();
		}
	}

	// Cells follow the tree's column order.
	public class TreeListNode
	{
		TreeList tree;
		object[] cells;
		bool expanded;
		int stateImageIndex = -1;

		internal TreeListNode(TreeList tree, TreeListNode parent, object[] cells, int id)
		{
			this.tree = tree;
			this.cells = cells;
			ParentNode = parent;
			Id = id;
			Nodes = new TreeListNodes(tree);
		}

		public TreeListNode ParentNode { get; }
		public int Id { get; }
		public TreeListNodes Nodes { get; }
		public object Tag { get; set; }
		public int Level { get { return ParentNode == null ? 0 : ParentNode.Level + 1; } }

		public bool Expanded
		{
			get { return expanded; }
			set
			{
				expanded = value;
				tree.Changed();
			}
		}

		public int StateImageIndex
		{
			get { return stateImageIndex; }
			set
			{
				stateImageIndex = value;
				tree.Invalidate();
			}
		}

		public string GetDisplayText(int columnIndex)
		{
			return columnIndex < cells.Length ? Convert.ToString(cells[columnIndex]) : "";
		}

		internal string GetCellText(TreeListColumn column)
		{
			return GetDisplayText(tree.Columns.IndexOf(column));
		}
	}
}
