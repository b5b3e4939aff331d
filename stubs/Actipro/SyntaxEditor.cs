// Stands in for the Actipro SyntaxEditor control: a self-drawn code editor over a Document, with its view, selection, caret and key bindings.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ActiproSoftware.Drawing;

namespace ActiproSoftware.SyntaxEditor
{
	/// <summary>
	/// Shows a Document in the language's colours, with a fold margin on the left and a native
	/// vertical scroll bar. Keys and the mouse become document edits and selection changes.
	/// </summary>
	public class SyntaxEditor : ScrollableControl
	{
		private const int MarginWidth = 16, TextPadding = 4, TabSize = 4;
		private Document document;
		private VisualStudio2005SyntaxEditorRenderer renderer;
		private readonly EditorScrollBar scrollBar = new EditorScrollBar();
		private int anchor, caret, firstLine, firstColumn, desiredColumn = -1, paintSuspended, hoverOffset = -1;
		private bool dragging, updatingScrollBar;
		private readonly List<OutliningRegion> regions = new List<OutliningRegion>();
		private readonly HashSet<int> collapsedStarts = new HashSet<int>();
		private readonly List<int> displayLines = new List<int> { 0 };
		private Font metricsFont, drawFont;
		private float cellWidth = 8;
		private int lineHeight = 16;
		private readonly Dictionary<Color, SolidBrush> brushes = new Dictionary<Color, SolidBrush>();
		private readonly Timer hoverTimer = new Timer { Interval = SystemInformation.MouseHoverTime };

		public SyntaxEditor()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
				ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			SetStyle(ControlStyles.ContainerControl, false);
			Cursor = Cursors.IBeam;
			ForeColor = SystemColors.WindowText;
			scrollBar.Dock = DockStyle.Right;
			scrollBar.ValueChanged += (o, e) =>
			{
				if (!updatingScrollBar)
				{
					SetFirstLine(scrollBar.Value);
				}
			};
			Controls.Add(scrollBar);
			hoverTimer.Tick += (o, e) => Hover(PointToClient(MousePosition));
			CommandLinks = new CommandLinkCollection();
			CommandLinks.Add(Keys.Control | Keys.C, ed => ed.SelectedView.CopyToClipboard());
			CommandLinks.Add(Keys.Control | Keys.X, ed => ed.SelectedView.CutToClipboard());
			CommandLinks.Add(Keys.Control | Keys.V, ed => ed.SelectedView.PasteFromClipboard());
			CommandLinks.Add(Keys.Control | Keys.Z, ed => ed.Document.UndoRedo.Undo());
			CommandLinks.Add(Keys.Control | Keys.Y, ed => ed.Document.UndoRedo.Redo());
			CommandLinks.Add(Keys.Control | Keys.A, ed => ed.SelectedView.Selection.SelectAll());
			CommandLinks.Add(Keys.Control | Keys.Space, ed =>
			{
				if (ed.Document.Language != null)
				{
					ed.Document.Language.IntelliPromptCompleteWord(ed);
				}
			});
			IntelliPrompt = new IntelliPrompt(this);
			SelectedView = new EditorView(this);
			Caret = new Caret(this);
			renderer = new VisualStudio2005SyntaxEditorRenderer();
			Document = new Document();
		}

		public event SelectionEventHandler SelectionChanged;
		public event ContextMenuRequestEventHandler ContextMenuRequested;
		public event IntelliPromptTipImageRequestedEventHandler IntelliPromptTipImageRequested;
		public event EventHandler DocumentUndoRedoStateChanged;
		public event IndicatorEventHandler DocumentIndicatorAdded;
		public event IndicatorEventHandler DocumentIndicatorRemoved;
		public event IndicatorEventHandler DocumentIndicatorResized;

		public CommandLinkCollection CommandLinks { get; private set; }
		public IntelliPrompt IntelliPrompt { get; private set; }
		public EditorView SelectedView { get; private set; }
		public Caret Caret { get; private set; }
		/// <summary>Kept for the callers; the built-in context menu is never shown, ContextMenuRequested always is.</summary>
		public bool DefaultContextMenuEnabled { get; set; }
		/// <summary>Both kinds show the native scroll bar.</summary>
		public ScrollBarType ScrollBarType { get; set; }

		public Document Document
		{
			get { return document; }
			set
			{
				if (document != null)
				{
					document.Editors.Remove(this);
				}
				document = value;
				document.Editors.Add(this);
				OnDocumentLoaded();
			}
		}

		public VisualStudio2005SyntaxEditorRenderer Renderer
		{
			get { return renderer; }
			set
			{
				renderer = value;
				Redraw();
			}
		}

		public VisualStudio2005SyntaxEditorRenderer RendererResolved
		{
			get { return renderer; }
		}

		public void SuspendPainting()
		{
			paintSuspended++;
		}

		public void ResumePainting()
		{
			if (paintSuspended > 0 && --paintSuspended == 0)
			{
				Invalidate();
			}
		}

		/// <summary>Called before every change of the document; setting e.Cancel refuses it.</summary>
		protected virtual void OnDocumentPreTextChanging(DocumentModificationEventArgs e)
		{
		}

		/// <summary>Paints the editor; called at the start of each paint.</summary>
		protected virtual void OnRender(PaintEventArgs e)
		{
			EnsureMetrics();
			Graphics g = e.Graphics;
			Rectangle margin = new Rectangle(0, 0, MarginWidth, ClientSize.Height);
			Rectangle textArea = new Rectangle(MarginWidth, 0, Math.Max(1, TextAreaWidth), ClientSize.Height);
			Fill(renderer.SelectionMarginBackgroundFill, g, margin);
			Fill(renderer.TextAreaBackgroundFill, g, textArea);
			g.SetClip(textArea);
			for (int i = firstLine, y = 0; i < displayLines.Count && y < ClientSize.Height; i++, y += lineHeight)
			{
				DrawLine(g, displayLines[i], y);
			}
			int caretLine = document.LineIndexOf(caret), caretIndex = DisplayIndexOf(caretLine);
			if (Focused && displayLines[caretIndex] == caretLine && caretIndex >= firstLine)
			{
				float x = ColumnX(ColumnAt(caret));
				int y = (caretIndex - firstLine) * lineHeight;
				g.FillRectangle(Brush(ForeColor), x, y, 2, lineHeight);
			}
			g.ResetClip();
			foreach (OutliningRegion region in regions)
			{
				int index = DisplayIndexOf(region.StartLine);
				if (displayLines[index] == region.StartLine && index >= firstLine)
				{
					Rectangle box = new Rectangle(3, (index - firstLine) * lineHeight + (lineHeight - 9) / 2, 8, 8);
					g.FillRectangle(Brushes.White, box);
					g.DrawRectangle(Pens.Gray, box);
					g.DrawLine(Pens.Black, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4);
					if (region.Collapsed)
					{
						g.DrawLine(Pens.Black, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
					}
				}
			}
		}

		protected internal virtual void OnIntelliPromptTipImageRequested(IntelliPromptTipImageRequestedEventArgs e)
		{
			if (IntelliPromptTipImageRequested != null)
			{
				IntelliPromptTipImageRequested(this, e);
			}
		}

		#region Document notifications

		internal void RaisePreTextChanging(DocumentModificationEventArgs e)
		{
			OnDocumentPreTextChanging(e);
		}

		internal void OnDocumentModified(DocumentModificationEventArgs e)
		{
			DocumentModification mod = e.Modification;
			IntelliPrompt.OnDocumentModified(mod);
			List<int> starts = new List<int>(collapsedStarts);
			collapsedStarts.Clear();
			foreach (int start in starts)
			{
				collapsedStarts.Add(mod.Map(start));
			}
			RebuildOutlining();
			int newAnchor = mod.Map(anchor), newCaret = mod.Map(caret);
			OnTextChanged(EventArgs.Empty);
			SetSelection(newAnchor, newCaret, false);
			Redraw();
		}

		internal void OnDocumentLoaded()
		{
			anchor = caret = firstLine = firstColumn = 0;
			collapsedStarts.Clear();
			RebuildOutlining();
			if (SelectionChanged != null)
			{
				SelectionChanged(this, new SelectionEventArgs(SelectedView.Selection));
			}
			Redraw();
		}

		internal void OnDocumentReparsed()
		{
			RebuildOutlining();
			Redraw();
		}

		internal void RaiseIndicatorEvent(int kind)
		{
			IndicatorEventHandler handler = kind == SpanIndicatorLayer.Added ? DocumentIndicatorAdded :
				kind == SpanIndicatorLayer.Removed ? DocumentIndicatorRemoved : DocumentIndicatorResized;
			if (handler != null)
			{
				handler(this, new IndicatorEventArgs());
			}
			Redraw();
		}

		internal void RaiseUndoRedoStateChanged()
		{
			if (DocumentUndoRedoStateChanged != null)
			{
				DocumentUndoRedoStateChanged(this, EventArgs.Empty);
			}
		}

		#endregion

		#region Selection and editing

		internal int Anchor
		{
			get { return anchor; }
		}

		internal int CaretOffset
		{
			get { return caret; }
		}

		/// <summary>Sets both ends (clamped), optionally scrolls to the caret, and reports a change.</summary>
		internal void SetSelection(int newAnchor, int newCaret, bool scroll)
		{
			newAnchor = Math.Max(0, Math.Min(newAnchor, document.Length));
			newCaret = Math.Max(0, Math.Min(newCaret, document.Length));
			bool changed = newAnchor != anchor || newCaret != caret;
			anchor = newAnchor;
			caret = newCaret;
			if (scroll)
			{
				EnsureCaretVisible();
			}
			if (changed)
			{
				IntelliPrompt.OnCaretMoved(caret);
				Redraw();
				if (SelectionChanged != null)
				{
					SelectionChanged(this, new SelectionEventArgs(SelectedView.Selection));
				}
			}
		}

		/// <summary>Replaces the selection with text and leaves the caret after it; false if nothing changed.</summary>
		internal bool ReplaceSelection(string text, DocumentModificationType type)
		{
			int start = Math.Min(anchor, caret), end = Math.Max(anchor, caret), oldAnchor = anchor, oldCaret = caret;
			anchor = start;
			caret = end;
			int version = document.Version;
			if (document.Modify(type, start, end - start, text))
			{
				SetSelection(start + Document.Normalize(text).Length, start + Document.Normalize(text).Length, true);
			}
			else if (document.Version != version)
			{
				SetSelection(caret, caret, true);
			}
			else
			{
				anchor = oldAnchor;
				caret = oldCaret;
			}
			return document.Version != version;
		}

		/// <summary>Types text at the selection and then lets the language react to the key.</summary>
		private void TypeText(string text, Keys keyData, char keyChar)
		{
			if (ReplaceSelection(text, DocumentModificationType.UserTyping) && document.Language != null)
			{
				document.Language.OnSyntaxEditorKeyTyped(this, new KeyTypedEventArgs(keyData, keyChar));
			}
		}

		private void DeleteAt(int offset, int length)
		{
			if (anchor != caret)
			{
				ReplaceSelection("", DocumentModificationType.UserTyping);
			}
			else if (offset >= 0 && offset + length <= document.Length)
			{
				document.Modify(DocumentModificationType.UserTyping, offset, length, "");
				SetSelection(caret, caret, true);
			}
		}

		private void MoveCaret(int offset, bool extend)
		{
			SetSelection(extend ? anchor : offset, offset, true);
		}

		private void SelectWord(int offset)
		{
			string text = document.Text;
			int start = offset, end = offset;
			while (start > 0 && IsWordChar(text[start - 1]))
			{
				start--;
			}
			while (end < text.Length && IsWordChar(text[end]))
			{
				end++;
			}
			SetSelection(start, end, true);
		}

		private static bool IsWordChar(char c)
		{
			return char.IsLetterOrDigit(c) || c == '_';
		}

		#endregion

		#region Keyboard

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
				case Keys.Home:
				case Keys.End:
				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.Tab:
				case Keys.Enter:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		/// <summary>
		/// An open popup sees the key first; then a key binding, whose key is left alone when the
		/// binding is disabled; then caret moves and edits.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled || IntelliPrompt.ProcessKeyDown(e.KeyData))
			{
				return;
			}
			CommandLink link = CommandLinks.Find(e.KeyData);
			if (link != null)
			{
				if (link.Enabled)
				{
					link.Command(this);
					e.Handled = e.SuppressKeyPress = true;
				}
				return;
			}
			bool shift = e.Shift;
			int line = document.LineIndexOf(caret);
			int lineStart = document.LineStart(line);
			int keepColumn = -1;
			switch (e.KeyCode)
			{
				case Keys.Left:
					MoveCaret(e.Control ? WordStart(caret) : anchor != caret && !shift ? Math.Min(anchor, caret) : caret - 1, shift);
					break;
				case Keys.Right:
					MoveCaret(e.Control ? WordEnd(caret) : anchor != caret && !shift ? Math.Max(anchor, caret) : caret + 1, shift);
					break;
				case Keys.Up:
				case Keys.Down:
				case Keys.PageUp:
				case Keys.PageDown:
					keepColumn = desiredColumn >= 0 ? desiredColumn : ColumnAt(caret);
					int step = e.KeyCode == Keys.Up ? -1 : e.KeyCode == Keys.Down ? 1 : e.KeyCode == Keys.PageUp ? -VisibleLineCount : VisibleLineCount;
					int index = Math.Max(0, Math.Min(DisplayIndexOf(line) + step, displayLines.Count - 1));
					if (e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown)
					{
						SetFirstLine(firstLine + step);
					}
					MoveCaret(OffsetAtColumn(displayLines[index], keepColumn), shift);
					break;
				case Keys.Home:
					int indent = lineStart + document.Lines[line].IndentAmount;
					MoveCaret(e.Control ? 0 : caret == indent ? lineStart : indent, shift);
					break;
				case Keys.End:
					MoveCaret(e.Control ? document.Length : lineStart + document.LineLength(line), shift);
					break;
				case Keys.Back:
					DeleteAt(caret - 1, 1);
					break;
				case Keys.Delete:
					DeleteAt(caret, 1);
					break;
				case Keys.Enter:
					string text = document.GetSubstring(lineStart, caret - lineStart);
					TypeText("\n" + text.Substring(0, text.Length - text.TrimStart(' ', '\t').Length), Keys.Return, '\n');
					break;
				case Keys.Tab:
					TypeText("\t", Keys.Tab, '\t');
					break;
				case Keys.Apps:
					RequestContextMenu(CaretPoint(caret));
					break;
				default:
					return;
			}
			desiredColumn = keepColumn;
			e.Handled = true;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (!e.Handled && e.KeyChar >= ' ' && e.KeyChar != (char)127)
			{
				desiredColumn = -1;
				TypeText(e.KeyChar.ToString(), Keys.None, e.KeyChar);
				e.Handled = true;
			}
		}

		private int WordStart(int offset)
		{
			string text = document.Text;
			while (offset > 0 && char.IsWhiteSpace(text[offset - 1]))
			{
				offset--;
			}
			bool word = offset > 0 && IsWordChar(text[offset - 1]);
			while (offset > 0 && !char.IsWhiteSpace(text[offset - 1]) && IsWordChar(text[offset - 1]) == word)
			{
				offset--;
			}
			return offset;
		}

		private int WordEnd(int offset)
		{
			string text = document.Text;
			bool word = offset < text.Length && IsWordChar(text[offset]);
			while (offset < text.Length && !char.IsWhiteSpace(text[offset]) && IsWordChar(text[offset]) == word)
			{
				offset++;
			}
			while (offset < text.Length && char.IsWhiteSpace(text[offset]))
			{
				offset++;
			}
			return offset;
		}

		#endregion

		#region Mouse

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (!Focused)
			{
				Select();
				Focus();
			}
			if (e.Button != MouseButtons.Left || e.Clicks > 1)
			{
				return;
			}
			if (e.X < MarginWidth)
			{
				ToggleRegionAt(e.Y);
				return;
			}
			int offset = OffsetAt(e.Location);
			desiredColumn = -1;
			dragging = true;
			Capture = true;
			SetSelection((ModifierKeys & Keys.Shift) != 0 ? anchor : offset, offset, true);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (dragging)
			{
				SetSelection(anchor, OffsetAt(e.Location), true);
			}
			else if (OffsetAt(e.Location) != hoverOffset)
			{
				int index = document.TokenIndexAt(OffsetAt(e.Location));
				if (index < 0 || document.Tokens[index].StartOffset != IntelliPrompt.QuickInfo.Offset)
				{
					IntelliPrompt.QuickInfo.Hide();
				}
				hoverOffset = -1;
				hoverTimer.Stop();
				hoverTimer.Start();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			dragging = false;
			Capture = false;
			if (e.Button == MouseButtons.Right)
			{
				int offset = OffsetAt(e.Location);
				if (offset < Math.Min(anchor, caret) || offset > Math.Max(anchor, caret))
				{
					SetSelection(offset, offset, false);
				}
				RequestContextMenu(e.Location);
			}
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			if (e.Button == MouseButtons.Left && e.X >= MarginWidth)
			{
				SelectWord(OffsetAt(e.Location));
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			SetFirstLine(firstLine - e.Delta / 120 * 3);
		}

		/// <summary>
		/// Lets the language put a tip on the token under the mouse once the mouse rests there
		/// (a timer of its own: Mono raises MouseHover only once per entry).
		/// </summary>
		private void Hover(Point p)
		{
			hoverTimer.Stop();
			if (document.Language == null || p.X < MarginWidth)
			{
				return;
			}
			hoverOffset = OffsetAt(p);
			int index = document.TokenIndexAt(hoverOffset);
			IToken token = index >= 0 && hoverOffset < document.Length ? document.Tokens[index] : null;
			EditorViewMouseEventArgs args = new EditorViewMouseEventArgs(new HitTestResult(hoverOffset, token));
			document.Language.OnSyntaxEditorViewMouseHover(this, args);
			if (args.ToolTipText != null)
			{
				IntelliPrompt.QuickInfo.Show(token != null ? token.StartOffset : hoverOffset, args.ToolTipText);
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			hoverTimer.Stop();
			IntelliPrompt.QuickInfo.Hide();
		}

		private void RequestContextMenu(Point location)
		{
			if (ContextMenuRequested != null)
			{
				ContextMenuRequested(this, new ContextMenuRequestEventArgs(location));
			}
		}

		#endregion

		#region Layout and scrolling

		internal int LineHeight
		{
			get
			{
				EnsureMetrics();
				return lineHeight;
			}
		}

		/// <summary>Lines that fit whole in the view.</summary>
		internal int VisibleLineCount
		{
			get { return ClientSize.Height / LineHeight; }
		}

		internal int FirstLine
		{
			get { return firstLine; }
		}

		private int TextAreaWidth
		{
			get { return ClientSize.Width - (scrollBar.Visible ? scrollBar.Width : 0) - MarginWidth; }
		}

		internal void SetFirstLine(int line)
		{
			firstLine = Math.Max(0, Math.Min(line, displayLines.Count - 1));
			UpdateScrollBar();
			Redraw();
		}

		private void EnsureCaretVisible()
		{
			int line = document.LineIndexOf(caret);
			foreach (OutliningRegion region in regions)
			{
				if (region.Collapsed && region.StartLine < line && line <= region.EndLine)
				{
					region.Collapsed = false;
					collapsedStarts.Remove(region.StartOffset);
					RebuildDisplayLines();
				}
			}
			if (ClientSize.Height >= LineHeight)
			{
				int index = DisplayIndexOf(line);
				if (index < firstLine)
				{
					SetFirstLine(index);
				}
				else if (index >= firstLine + VisibleLineCount)
				{
					SetFirstLine(index - VisibleLineCount + 1);
				}
			}
			int column = ColumnAt(caret), columns = (int)((TextAreaWidth - TextPadding) / cellWidth) - 1;
			if (column < firstColumn)
			{
				firstColumn = Math.Max(0, column - 4);
			}
			else if (columns > 0 && column >= firstColumn + columns)
			{
				firstColumn = column - columns + 4;
			}
		}

		private void UpdateScrollBar()
		{
			int visible = Math.Max(1, VisibleLineCount);
			updatingScrollBar = true;
			scrollBar.Value = 0;
			scrollBar.LargeChange = visible;
			scrollBar.Maximum = Math.Max(0, displayLines.Count - 1) + visible - 1;
			scrollBar.Value = firstLine;
			updatingScrollBar = false;
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			UpdateScrollBar();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			EnsureMetrics();
			UpdateScrollBar();
			base.OnFontChanged(e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			Invalidate();
			BeginInvoke((Action)(() =>
			{
				if (!IsDisposed && !Focused && !IntelliPrompt.ContainsFocus)
				{
					IntelliPrompt.Hide();
				}
			}));
		}

		/// <summary>
		/// Windows keeps a form's active control while the focus is in another form (the main
		/// window's find box, a menu); Mono clears it, which would leave the form's commands without
		/// their editor, so the editor puts itself back once the focus has moved.
		/// </summary>
		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			BeginInvoke((Action)(() =>
			{
				ContainerControl container = GetContainerControl() as ContainerControl;
				FieldInfo active = typeof(ContainerControl).GetField("active_control", BindingFlags.NonPublic | BindingFlags.Instance);
				if (!IsDisposed && Visible && container != null && container.ActiveControl == null && !container.ContainsFocus && active != null)
				{
					active.SetValue(container, this);
				}
			}));
		}

		private void Redraw()
		{
			if (paintSuspended == 0)
			{
				Invalidate();
			}
		}

		#endregion

		#region Outlining

		private class OutliningRegion
		{
			public int StartOffset, StartLine, EndLine;
			public bool Collapsed;
		}

		/// <summary>Asks the language for each token's outlining action; a Start and the next End with its key form a region.</summary>
		private void RebuildOutlining()
		{
			regions.Clear();
			SyntaxLanguage language = document.Language;
			if (language != null)
			{
				List<IToken> tokens = document.Tokens;
				TokenStream stream = new TokenStream(tokens);
				List<KeyValuePair<string, int>> open = new List<KeyValuePair<string, int>>();
				for (int i = 0; i < tokens.Count; i++)
				{
					string key = null;
					OutliningNodeAction action = OutliningNodeAction.None;
					stream.Position = i;
					language.GetTokenOutliningAction(stream, ref key, ref action);
					if (action == OutliningNodeAction.Start)
					{
						open.Add(new KeyValuePair<string, int>(key, tokens[i].StartOffset));
					}
					else if (action == OutliningNodeAction.End)
					{
						int j = open.FindLastIndex(p => p.Key == key);
						if (j >= 0)
						{
							OutliningRegion region = new OutliningRegion
							{
								StartOffset = open[j].Value,
								StartLine = document.LineIndexOf(open[j].Value),
								EndLine = document.LineIndexOf(tokens[i].EndOffset),
								Collapsed = collapsedStarts.Contains(open[j].Value)
							};
							open.RemoveAt(j);
							if (region.EndLine > region.StartLine)
							{
								regions.Add(region);
							}
						}
					}
				}
				regions.Sort((a, b) => a.StartLine.CompareTo(b.StartLine));
			}
			collapsedStarts.Clear();
			foreach (OutliningRegion region in regions)
			{
				if (region.Collapsed)
				{
					collapsedStarts.Add(region.StartOffset);
				}
			}
			RebuildDisplayLines();
		}

		/// <summary>Lists the document lines not hidden by a collapsed region (its first line stays).</summary>
		private void RebuildDisplayLines()
		{
			displayLines.Clear();
			int hiddenUntil = -1, r = 0;
			for (int line = 0; line < document.LineCount; line++)
			{
				bool visible = line > hiddenUntil;
				if (visible)
				{
					displayLines.Add(line);
				}
				for (; r < regions.Count && regions[r].StartLine <= line; r++)
				{
					if (visible && regions[r].Collapsed)
					{
						hiddenUntil = Math.Max(hiddenUntil, regions[r].EndLine);
					}
				}
			}
			firstLine = Math.Max(0, Math.Min(firstLine, displayLines.Count - 1));
			UpdateScrollBar();
		}

		/// <summary>Display index of a document line, or of the visible line above a hidden one.</summary>
		private int DisplayIndexOf(int line)
		{
			int lo = 0, hi = displayLines.Count - 1;
			while (lo < hi)
			{
				int mid = (lo + hi + 1) / 2;
				if (displayLines[mid] <= line)
				{
					lo = mid;
				}
				else
				{
					hi = mid - 1;
				}
			}
			return lo;
		}

		private void ToggleRegionAt(int y)
		{
			int index = firstLine + y / LineHeight;
			if (index >= displayLines.Count)
			{
				return;
			}
			foreach (OutliningRegion region in regions)
			{
				if (region.StartLine == displayLines[index])
				{
					region.Collapsed = !region.Collapsed;
					if (region.Collapsed)
					{
						collapsedStarts.Add(region.StartOffset);
						int caretLine = document.LineIndexOf(caret);
						if (caretLine > region.StartLine && caretLine <= region.EndLine)
						{
							int start = document.LineStart(region.StartLine);
							SetSelection(start, start, false);
						}
					}
					else
					{
						collapsedStarts.Remove(region.StartOffset);
					}
					RebuildDisplayLines();
					Redraw();
					return;
				}
			}
		}

		#endregion

		#region Drawing

		/// <summary>
		/// Measures the font. Columns need equal advances and no ligatures, so a font failing that
		/// is drawn with the system's monospace family instead.
		/// </summary>
		private void EnsureMetrics()
		{
			if (metricsFont == Font)
			{
				return;
			}
			metricsFont = Font;
			if (drawFont != null && drawFont != Font)
			{
				drawFont.Dispose();
			}
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				drawFont = Font;
				foreach (string family in new[] { "monospace", FontFamily.GenericMonospace.Name })
				{
					if (IsMonospace(g, drawFont))
					{
						break;
					}
					if (drawFont != Font)
					{
						drawFont.Dispose();
					}
					drawFont = new Font(family, Font.Size, Font.Style);
				}
				cellWidth = g.MeasureString("MMMMMMMMMM", drawFont, PointF.Empty, StringFormat.GenericTypographic).Width / 10;
				lineHeight = Math.Max(1, drawFont.Height);
			}
		}

		private static bool IsMonospace(Graphics g, Font font)
		{
			float wide = g.MeasureString("MMMMMMMMMM", font, PointF.Empty, StringFormat.GenericTypographic).Width;
			return Math.Abs(g.MeasureString("iiiiiiiiii", font, PointF.Empty, StringFormat.GenericTypographic).Width - wide) < 1 &&
				Math.Abs(g.MeasureString("ffiflffifl", font, PointF.Empty, StringFormat.GenericTypographic).Width - wide) < 1;
		}

		private static bool IsWide(char c)
		{
			return c >= 0x1100 && (c <= 0x115f || (c >= 0x2e80 && c <= 0xa4cf) || (c >= 0xac00 && c <= 0xd7a3) ||
				(c >= 0xf900 && c <= 0xfaff) || (c >= 0xfe30 && c <= 0xfe4f) || (c >= 0xff00 && c <= 0xff60) || (c >= 0xffe0 && c <= 0xffe6));
		}

		/// <summary>Column of each character of a line, tabs expanded, wide characters two columns; one more entry for the line end.</summary>
		private static int[] Columns(string text)
		{
			int[] columns = new int[text.Length + 2];
			for (int i = 0; i < text.Length; i++)
			{
				columns[i + 1] = text[i] == '\t' ? (columns[i] / TabSize + 1) * TabSize : columns[i] + (IsWide(text[i]) ? 2 : 1);
			}
			columns[text.Length + 1] = columns[text.Length] + 1;
			return columns;
		}

		private int ColumnAt(int offset)
		{
			int line = document.LineIndexOf(offset), start = document.LineStart(line);
			return Columns(document.GetSubstring(start, offset - start))[offset - start];
		}

		private float ColumnX(int column)
		{
			return MarginWidth + TextPadding + (column - firstColumn) * cellWidth;
		}

		private int OffsetAtColumn(int line, float column)
		{
			int start = document.LineStart(line);
			string text = document.GetSubstring(start, document.LineLength(line));
			int[] columns = Columns(text);
			for (int i = 0; i < text.Length; i++)
			{
				if (column < (columns[i] + columns[i + 1]) / 2f)
				{
					return start + i;
				}
			}
			return start + text.Length;
		}

		/// <summary>Document offset nearest to a client point.</summary>
		private int OffsetAt(Point p)
		{
			EnsureMetrics();
			int index = Math.Max(0, Math.Min(firstLine + (int)Math.Floor(p.Y / (double)lineHeight), displayLines.Count - 1));
			return OffsetAtColumn(displayLines[index], (p.X - MarginWidth - TextPadding) / cellWidth + firstColumn);
		}

		/// <summary>Client point below the line of offset, at its column.</summary>
		internal Point CaretPoint(int offset)
		{
			return new Point((int)ColumnX(ColumnAt(offset)), (DisplayIndexOf(document.LineIndexOf(offset)) - firstLine + 1) * LineHeight);
		}

		private SolidBrush Brush(Color color)
		{
			SolidBrush brush;
			if (!brushes.TryGetValue(color, out brush))
			{
				brush = new SolidBrush(color);
				brushes.Add(color, brush);
			}
			return brush;
		}

		private static void Fill(BackgroundFill fill, Graphics g, Rectangle bounds)
		{
			if (fill != null)
			{
				fill.Draw(g, bounds, bounds, Sides.None);
			}
			else
			{
				g.FillRectangle(SystemBrushes.Window, bounds);
			}
		}

		/// <summary>Colours of [from, to) within a line's cells (the cell after the text is its line break).</summary>
		private static void Paint(Color[] fore, Color[] back, int lineStart, int from, int to, Color foreColor, Color backColor)
		{
			for (int i = Math.Max(from, lineStart); i < Math.Min(to, lineStart + fore.Length); i++)
			{
				if (!foreColor.IsEmpty)
				{
					fore[i - lineStart] = foreColor;
				}
				if (!backColor.IsEmpty)
				{
					back[i - lineStart] = backColor;
				}
			}
		}

		/// <summary>Draws one line: token colours, indicators and the selection, then the text and error marks.</summary>
		private void DrawLine(Graphics g, int line, int y)
		{
			int start = document.LineStart(line), length = document.LineLength(line);
			string text = document.GetSubstring(start, length);
			int[] columns = Columns(text);
			Color[] fore = new Color[length + 1], back = new Color[length + 1];
			for (int i = 0; i <= length; i++)
			{
				fore[i] = ForeColor;
			}
			SyntaxLanguage language = document.Language;
			List<IToken> tokens = document.Tokens;
			for (int t = Math.Max(0, document.TokenIndexAt(start)); language != null && t < tokens.Count && tokens[t].StartOffset <= start + length; t++)
			{
				HighlightingStyle style = language.GetHighlightingStyle(tokens[t]);
				if (style != null)
				{
					Paint(fore, back, start, tokens[t].StartOffset, tokens[t].EndOffset, style.ForeColor, style.BackColor);
				}
			}
			List<SpanIndicatorLayer> layers = new List<SpanIndicatorLayer>(document.SpanIndicatorLayers);
			layers.Sort((a, b) => a.DisplayPriority.CompareTo(b.DisplayPriority));
			foreach (SpanIndicatorLayer layer in layers)
			{
				foreach (SpanIndicator indicator in layer)
				{
					if (indicator.Style != null)
					{
						Paint(fore, back, start, indicator.TextRange.StartOffset, indicator.TextRange.EndOffset, indicator.Style.ForeColor, indicator.Style.BackColor);
					}
				}
			}
			if (anchor != caret)
			{
				Paint(fore, back, start, Math.Min(anchor, caret), Math.Max(anchor, caret),
					Focused ? renderer.SelectionFocusedForeColor : renderer.SelectionUnfocusedForeColor,
					Focused ? renderer.SelectionFocusedBackColor : renderer.SelectionUnfocusedBackColor);
			}
			for (int i = 0; i <= length; i++)
			{
				if (!back[i].IsEmpty)
				{
					int j = i;
					while (j + 1 <= length && back[j + 1] == back[i])
					{
						j++;
					}
					g.FillRectangle(Brush(back[i]), ColumnX(columns[i]), y, (columns[j + 1] - columns[i]) * cellWidth, lineHeight);
					i = j;
				}
			}
			for (int i = 0; i < length; i++)
			{
				char c = text[i];
				if (c == ' ' || c == '\t')
				{
					continue;
				}
				int j = i + 1;
				if (c < 128)
				{
					while (j < length && text[j] < 128 && text[j] != '\t' && fore[j] == fore[i])
					{
						j++;
					}
				}
				g.DrawString(text.Substring(i, j - i), drawFont, Brush(fore[i]), ColumnX(columns[i]), y, StringFormat.GenericTypographic);
				i = j - 1;
			}
			foreach (SpanIndicatorLayer layer in layers)
			{
				foreach (SpanIndicator indicator in layer)
				{
					int from = Math.Max(indicator.TextRange.StartOffset, start) - start;
					int to = Math.Min(indicator.TextRange.EndOffset, start + length) - start;
					if (indicator.Squiggle && from <= length && to >= 0 && indicator.TextRange.EndOffset >= start)
					{
						float x = ColumnX(columns[from]), end = Math.Max(ColumnX(columns[Math.Max(from, to)]), x + cellWidth);
						for (int k = 0; x < end; x += 2, k++)
						{
							g.DrawLine(Pens.Red, x, y + lineHeight - 2 - k % 2 * 2, x + 2, y + lineHeight - 2 - (k + 1) % 2 * 2);
						}
					}
				}
			}
			foreach (OutliningRegion region in regions)
			{
				if (region.Collapsed && region.StartLine == line)
				{
					RectangleF box = new RectangleF(ColumnX(columns[length] + 1), y + 1, cellWidth * 3 + 2, lineHeight - 2);
					g.DrawRectangle(Pens.Gray, box.X, box.Y, box.Width, box.Height);
					g.DrawString("...", drawFont, Brushes.Gray, box.X + 1, y, StringFormat.GenericTypographic);
				}
			}
		}

		#endregion

		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (paintSuspended == 0)
			{
				OnRender(e);
			}
			base.OnPaint(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				document.Editors.Remove(this);
				renderer.Dispose();
				IntelliPrompt.Dispose();
				hoverTimer.Dispose();
				foreach (SolidBrush brush in brushes.Values)
				{
					brush.Dispose();
				}
				brushes.Clear();
			}
			base.Dispose(disposing);
		}

		/// <summary>The native scroll bar; it never takes the focus from the editor.</summary>
		private class EditorScrollBar : VScrollBar
		{
			public EditorScrollBar()
			{
				SetStyle(ControlStyles.Selectable, false);
				TabStop = false;
			}
		}
	}

	/// <summary>The view of the document: selection, scrolling and clipboard.</summary>
	public class EditorView
	{
		private readonly SyntaxEditor editor;

		internal EditorView(SyntaxEditor editor)
		{
			this.editor = editor;
			Selection = new Selection(editor);
		}

		public Selection Selection { get; private set; }

		/// <summary>Pixel height of one line.</summary>
		public int DisplayLineHeight
		{
			get { return editor.LineHeight; }
		}

		public int FirstVisibleDisplayLineIndex
		{
			get { return editor.FirstLine; }
			set { editor.SetFirstLine(value); }
		}

		public int VisibleDisplayLineCount
		{
			get { return editor.VisibleLineCount; }
		}

		public string SelectedText
		{
			get
			{
				int start = Math.Min(editor.Anchor, editor.CaretOffset);
				return editor.Document.GetSubstring(start, Math.Abs(editor.CaretOffset - editor.Anchor));
			}
		}

		/// <summary>The token at the caret.</summary>
		public IToken GetCurrentToken()
		{
			int index = editor.Document.TokenIndexAt(editor.CaretOffset);
			return index >= 0 ? editor.Document.Tokens[index] : null;
		}

		public void CopyToClipboard()
		{
			if (SelectedText.Length > 0)
			{
				Clipboard.SetText(SelectedText.Replace("\n", Environment.NewLine));
			}
		}

		public void CutToClipboard()
		{
			if (SelectedText.Length > 0)
			{
				CopyToClipboard();
				editor.ReplaceSelection("", DocumentModificationType.Uncategorized);
			}
		}

		public void PasteFromClipboard()
		{
			if (Clipboard.ContainsText())
			{
				editor.ReplaceSelection(Clipboard.GetText(), DocumentModificationType.Uncategorized);
			}
		}
	}

	/// <summary>StartOffset is the anchor, EndOffset the caret end; the end may come first.</summary>
	public class Selection
	{
		private readonly SyntaxEditor editor;

		internal Selection(SyntaxEditor editor)
		{
			this.editor = editor;
		}

		/// <summary>Setting it places the caret there with nothing selected.</summary>
		public int StartOffset
		{
			get { return editor.Anchor; }
			set { editor.SetSelection(value, value, true); }
		}

		/// <summary>Setting it moves the caret end, keeping the anchor.</summary>
		public int EndOffset
		{
			get { return editor.CaretOffset; }
			set { editor.SetSelection(editor.Anchor, value, true); }
		}

		public DocumentPosition StartDocumentPosition
		{
			get { return editor.Document.OffsetToPosition(StartOffset); }
		}

		public DocumentPosition EndDocumentPosition
		{
			get { return editor.Document.OffsetToPosition(EndOffset); }
		}

		public TextRange TextRange
		{
			get { return new TextRange(StartOffset, EndOffset); }
		}

		public void SelectAll()
		{
			editor.SetSelection(0, editor.Document.Length, true);
		}
	}

	public class Caret
	{
		private readonly SyntaxEditor editor;

		internal Caret(SyntaxEditor editor)
		{
			this.editor = editor;
		}

		/// <summary>Setting it moves the caret there with nothing selected.</summary>
		public int Offset
		{
			get { return editor.CaretOffset; }
			set { editor.SetSelection(value, value, true); }
		}
	}

	/// <summary>A key bound to an editor command; a disabled link leaves its key to the rest of the form.</summary>
	public class CommandLink
	{
		internal CommandLink(Keys keyData, Action<SyntaxEditor> command)
		{
			KeyData = keyData;
			Command = command;
			Enabled = true;
		}

		public Keys KeyData { get; private set; }
		public bool Enabled { get; set; }
		internal Action<SyntaxEditor> Command { get; private set; }
	}

	public class CommandLinkCollection
	{
		private readonly List<CommandLink> links = new List<CommandLink>();

		internal void Add(Keys keyData, Action<SyntaxEditor> command)
		{
			links.Add(new CommandLink(keyData, command));
		}

		internal CommandLink Find(Keys keyData)
		{
			return links.Find(l => l.KeyData == keyData);
		}

		public CommandLink[] GetApplicableCommandLinks(Keys keyData)
		{
			return links.FindAll(l => l.KeyData == keyData).ToArray();
		}
	}
}
