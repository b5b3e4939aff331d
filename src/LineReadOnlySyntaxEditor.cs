/*
 * Edits to enabled line ranges are blocked, those ranges are shaded, and error and find marks are
 * drawn on the vertical scrollbar. Before each document change, OnDocumentPreTextChanging checks
 * it against every enabled range. A deletion lying wholly inside a range, or an insertion inside
 * one, is cancelled. A deletion that overlaps a range is replayed as one undo group that removes
 * only the parts outside it. RangeList is shared by reference with the background fill, which
 * paints ranges from the LineHeight and TopLineIndex values the editor keeps current. Indicator
 * events rebuild the renderer's error and find line lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.Drawing;
using System.Drawing;

namespace CaltaZa
{
	/// <summary>
	/// 指定した範囲はReadOnly属性として扱われるSyntaxEditor
	/// </summary>
	class LineReadOnlySyntaxEditor : SyntaxEditor
	{
		public int Index { get; set; }

		/// <summary>
		/// ReadOnlyラインの範囲リスト
		/// </summary>
		public List<LineRange> RangeList = new List<LineRange>();

		/// <summary>
		/// Kept with its own type so the handlers can set its line lists, line count and top line
		/// without casting Renderer.
		/// </summary>
		private LineReadOnlyRenderer RoRenderer;

		public HighlightingStyle findstyle = new HighlightingStyle("findstyle","find",Color.Black, Color.FromArgb(246, 185, 77));

		public HighlightingStyle errorstyle = new HighlightingStyle("errorstyle", "error", Color.Black, Color.FromArgb(255, 0, 0));

		public SpanIndicatorLayer findIndicatorLayer;

		public SpanIndicatorLayer errorIndicatorLayer;
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public LineReadOnlySyntaxEditor()
		{
			HorizontalScroll.Visible = false;
			HScroll = false;

			Document = new Document();
			Name = "syntaxEditor00";
			ScrollBarType = ActiproSoftware.SyntaxEditor.ScrollBarType.Flat;
			Font = new Font("ＭＳ ゴシック", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			Location = new Point(0, 0);
			Size = this.DefaultSize;
			TabIndex = 0;
			findIndicatorLayer = new SpanIndicatorLayer(@"find",10);
			Document.SpanIndicatorLayers.Add(findIndicatorLayer);
			errorIndicatorLayer = new SpanIndicatorLayer(@"error", 1);
			Document.SpanIndicatorLayers.Add(errorIndicatorLayer);
			// The renderer gets RangeList itself, not a copy, so ranges added later with
			// AddReadOnlyRange are painted with no further wiring; White is the normal background
			// and WhiteSmoke the read-only shading.
			RoRenderer = new LineReadOnlyRenderer(RangeList, Color.White, Color.WhiteSmoke);
			Renderer = RoRenderer;
			FontChanged += new EventHandler(LineReadOnlySyntaxEditor_FontChanged);
			// Called once by hand because the font above was assigned before this handler was
			// attached, and the fill still needs the starting line height.
			LineReadOnlySyntaxEditor_FontChanged(this, EventArgs.Empty);
			// All three indicator events share one handler that rebuilds the scrollbar marks from
			// scratch.
			this.DocumentIndicatorAdded += new IndicatorEventHandler(LineReadOnlySyntaxEditor_DocumentIndicatorChanged);
			this.DocumentIndicatorRemoved += new IndicatorEventHandler(LineReadOnlySyntaxEditor_DocumentIndicatorChanged);
			this.DocumentIndicatorResized += new IndicatorEventHandler(LineReadOnlySyntaxEditor_DocumentIndicatorChanged);
		}

		void LineReadOnlySyntaxEditor_DocumentIndicatorChanged(object sender, IndicatorEventArgs e)
		{
			// LineCount is the divisor that maps a line number to a height on the scrollbar.
			RoRenderer.LineCount = Document.Lines.Count;
			// Both lists are cleared and refilled, so each event gives a full snapshot; a span is
			// recorded only by the line of its start offset, so a span over several lines gives
			// one mark.
			RoRenderer.ErrorLines.Clear();
			RoRenderer.FindLines.Clear();
			foreach(SpanIndicator ind in errorIndicatorLayer)
			{
				RoRenderer.ErrorLines.Add(Document.OffsetToPosition(ind.TextRange.StartOffset).Line);
			}
			// When the document has more than two layers, the layer at index 2 is counted as error
			// marks too.
			if (Document.SpanIndicatorLayers.Count>2)
			{
				foreach(SpanIndicator ind in Document.SpanIndicatorLayers[2])
				{
					RoRenderer.ErrorLines.Add(Document.OffsetToPosition(ind.TextRange.StartOffset).Line);
				}
			}
			foreach (SpanIndicator ind in findIndicatorLayer)
			{
				RoRenderer.FindLines.Add(Document.OffsetToPosition(ind.TextRange.StartOffset).Line);
			}
		}

		private void LineReadOnlySyntaxEditor_FontChanged(object sender, EventArgs e)
		{
			// Acts only while Renderer is still the read-only renderer with its own fill, which
			// needs the display line height to turn line numbers into pixel rows.
			if (Renderer is LineReadOnlyRenderer && (Renderer as LineReadOnlyRenderer).TextAreaBackgroundFill is LineReadOnlyTextAreaBackgroundFill)
			{
				((Renderer as LineReadOnlyRenderer).TextAreaBackgroundFill as LineReadOnlyTextAreaBackgroundFill).LineHeight = this.SelectedView.DisplayLineHeight;
			}
		}

		/// <summary>
		/// ReadOnly範囲を設定
		/// </summary>
		/// <param name="range">新規範囲</param>
		public void AddReadOnlyRange(LineRange range)
		{
			// There is no check for duplicates or overlaps; the new range is used on the next draw
			// and the next edit.
			RangeList.Add(range);
		}

		/// <summary>
		/// ReadOnly範囲を有効/無効に設定する
		/// </summary>
		/// <param name="idx"></param>
		/// <param name="enable"></param>
		public void SetReadOnlyRangeEnable(int idx, bool enable)
		{
			// Refresh repaints at once so the shading follows the new state; an index outside
			// RangeList throws.
			RangeList[idx].Enable = enable;
			this.Refresh();
		}
		/// <summary>
		/// Set while a split deletion is replayed; while it is set, any re-entrant change
		/// notification skips the range checks and only shifts line numbers.
		/// </summary>
		private bool DeleteStarted;


		protected override void OnDocumentPreTextChanging(DocumentModificationEventArgs e)
		{
			//削除対象に非rangeエリアが含まれる場合部分削除に切り替え
			if (!DeleteStarted)
			{
				// A positive span means text is being removed (a deletion or a replacement); pure
				// insertions go to the branch below.
				if (e.Modification.DeletionEndOffset - e.Modification.StartOffset > 0)
				{
					DeleteStarted = true;
					int delStart = e.Modification.StartOffset;
					int delEnd = e.Modification.DeletionEndOffset;
					bool del = false;
					List<TextRange> texts = new List<TextRange>();
					foreach (LineRange range in RangeList)
					{
						//現在オフセットに更新
						range.SetOffset(this);
						if (range.Enable)
						{
							//全域削除なら中止
							if (delStart >= range.StartOffset && delEnd <= range.EndOffset)
							{
								// The flag must be reset here because the return skips the reset
								// further down and the call to the base method.
								e.Cancel = true;
								DeleteStarted = false;
								return;
							}

							//指定位置がreadonly以降なら削除可能領域を区切る
							if (delEnd >= range.StartOffset)
							{
								//指定範囲の始点を含む場合その前までを削除
								if (delStart <= range.StartOffset)
								{
									// Keeps the text before the range and moves the cursor past
									// it. Example: deleting 10..50 over a range at 20..30 gives
									// the piece 10..19, and the rest restarts at 31. A deletion
									// from the range's first character has no piece before it.
									if (delStart < range.StartOffset)
									{
										texts.Add(new TextRange(delStart, range.StartOffset - 1));
									}
									// Later ranges in the list are tested against the remaining
									// tail only.
									delStart = range.EndOffset + 1;
									del = true;
								}
								//指定範囲の終点を含む場合その後を削除対象にする
								else if (delStart <= range.EndOffset)
								{
									// The deletion starts inside the range and runs past its end,
									// so only the part after it stays deletable; for example,
									// deleting 25..40 over a range at 20..30 leaves 31..40.
									delStart = range.EndOffset + 1;
									del = true;
								}
							}
						}
					}
					// The tail is added only when some range was cut away and something is left; a
					// deletion that touches no enabled range leaves texts empty and takes the
					// normal path.
					if (del && delStart <= delEnd)
					{
						texts.Add(new TextRange(delStart, delEnd));
					}
					//削除対象がreadonly以外に含まれていれば手動で削除処理
					if (texts.Count > 0)
					{
						// The original change is cancelled and replayed piece by piece inside one
						// undo group, so a single undo restores every piece.
						e.Cancel = true;
						Document.UndoRedo.StartGroup(e.Modification.Type, SelectedView.Selection.TextRange);

						// Deleting from the last piece backwards keeps earlier offsets valid,
						// because each deletion shifts only the text after it; with pieces 10..19
						// and 31..50, removing 31..50 first leaves 10..19 where it was.
						for (int i = texts.Count - 1; i >= 0; --i)
						{
							Document.DeleteText(DocumentModificationType.None, texts[i]);
						}
						//挿入処理
						if (e.Modification.InsertionEndOffset - e.Modification.StartOffset > 0)
						{
							// Inserted text goes where the first piece began, which is editable
							// even when the original start lies in a range.
							Document.InsertText(DocumentModificationType.UserTyping, texts[0].StartOffset, e.Modification.InsertedText);
						}
						Document.UndoRedo.EndGroup();
					}
					else
					{
						// No enabled range overlapped, so the change goes ahead and only the
						// ranges' line numbers are shifted.
						PreTextDeleting(e);
						PreTextInsertion(e);
					}
					DeleteStarted = false;
				}
				else if (e.Modification.InsertionEndOffset - e.Modification.StartOffset > 0)
				{
					// The end offsets count as inside, so typing at the first or last offset of an
					// enabled range is refused too.
					int insStart = e.Modification.StartOffset;
					foreach (LineRange range in RangeList)
					{
						//現在オフセットに更新
						range.SetOffset(this);
						if (range.Enable)
						{
							//挿入対象がreadonly領域なら挿入中止
							if (insStart >= range.StartOffset && insStart <= range.EndOffset)
							{
								e.Cancel = true;
								DeleteStarted = false;
								return;
							}
						}
					}
					PreTextInsertion(e);
				}
			}
			else
			{
				// Nested changes raised by the replay above only update line numbers.
				PreTextDeleting(e);
				PreTextInsertion(e);
			}
			base.OnDocumentPreTextChanging(e);
		}

		private void PreTextDeleting(DocumentModificationEventArgs e)
		{
			int deleteLineCount = e.Modification.DeletionEndLineIndex - e.Modification.StartLineIndex;
			if (deleteLineCount > 0)
			{
				foreach (LineRange range in RangeList)
				{
					if (e.Modification.StartOffset < range.StartOffset)
					{
						//ReadOnly開始行より前の編集
						range.Start -= deleteLineCount;
					}
					else if (e.Modification.StartOffset >= range.StartOffset && e.Modification.StartOffset <= range.EndOffset)
					{
						//ReadOnly開始以降編集なら要素長だけ変更
						range.End -= deleteLineCount;
					}
				}
			}
		}

		private void PreTextInsertion(DocumentModificationEventArgs e)
		{
			// Inserted lines follow the same rule: ranges starting after the edit move down, a
			// range containing the edit grows at its end, and earlier ranges stay put.
			int insertLineCount = e.Modification.InsertionEndLineIndex - e.Modification.StartLineIndex;
			if (insertLineCount > 0)
			{
				foreach (LineRange range in RangeList)
				{
					if (e.Modification.StartOffset < range.StartOffset)
					{
						//ReadOnlyより前の編集
						range.Start += insertLineCount;
					}
					else if (e.Modification.StartOffset >= range.StartOffset && e.Modification.StartOffset <= range.EndOffset)
					{
						//ReadOnly以降編集なら要素長だけ変更
						range.End += insertLineCount;
					}
				}
			}
		}

		protected override void OnRender(PaintEventArgs e)
		{
			// The fill measures rows from the first visible display line, so it has to know the
			// scroll position before each paint.
			RoRenderer.TopLineIndex = this.SelectedView.FirstVisibleDisplayLineIndex;
			base.OnRender(e);
		}
	}

	/// <summary>
	/// A renderer that uses one fill for both the text area and the selection margin and draws a
	/// flat scrollbar that can carry marks.
	/// </summary>
	class LineReadOnlyRenderer : VisualStudio2005SyntaxEditorRenderer
	{
		private LineReadOnlyTextAreaBackgroundFill BgFill;
		public Brush ScrollBackBrush;
		public Brush ThumbBrush;
		public Brush ThumbCapturedBrush;

		public LineReadOnlyRenderer(List<LineRange> _rangeList, Color backcolor, Color readonlycolor)
		{
			BgFill = new LineReadOnlyTextAreaBackgroundFill(_rangeList, backcolor, readonlycolor);
			TextAreaBackgroundFill = BgFill;
			// Sharing the fill with the selection margin makes the read-only shading run across
			// the margin too.
			SelectionMarginBackgroundFill = BgFill;
			ScrollBackBrush = new SolidBrush(Color.FromArgb(230, 230, 230));
			ThumbBrush = new SolidBrush(Color.FromArgb(150, 150, 150));
			ThumbCapturedBrush = new SolidBrush(Color.FromArgb(80, 80, 80));
		}


		public override void DrawScrollBarBackground(PaintEventArgs e, Rectangle bounds, ActiproSoftware.WinUICore.ScrollBar scrollBar)
		{
			e.Graphics.FillRectangle(Brushes.WhiteSmoke, bounds);
			if (scrollBar.Orientation == Orientation.Vertical)
			{
				e.Graphics.FillRectangle(ScrollBackBrush, 1, bounds.Y, bounds.Width - 1, bounds.Height);
			}
			else
			{
				e.Graphics.FillRectangle(ScrollBackBrush, bounds.X, 1, bounds.Width, bounds.Height-2);
			}
		}

		public int LineCount;
		public List<int> ErrorLines = new List<int>();
		public List<int> FindLines = new List<int>();
		/// <summary>
		/// Pixel height of each mark on the scrollbar.
		/// </summary>
		protected float IndicatorHeight = 6;
		public override void DrawScrollBarThumb(PaintEventArgs e, Rectangle bounds, ActiproSoftware.WinUICore.ScrollBarThumb thumb)
		{
			e.Graphics.FillRectangle(Brushes.WhiteSmoke, bounds);
			if (thumb.ScrollBar.Orientation == Orientation.Vertical)
			{
				e.Graphics.FillRectangle(ScrollBackBrush, 1, e.Graphics.ClipBounds.Y, bounds.Width - 1, e.Graphics.ClipBounds.Height);

				RectangleF ThumbBounds = new RectangleF(5, thumb.Bounds.Y, thumb.Bounds.Width - 8, thumb.Bounds.Height);
				if (thumb.IsMouseCaptured)
				{
					e.Graphics.FillRectangle(ThumbCapturedBrush, ThumbBounds);
				}
				else
				{
					e.Graphics.FillRectangle(ThumbBrush, ThumbBounds);
				}

				//見つかった場所とエラー場所を表示
				ActiproSoftware.WinUICore.ScrollBar VScroll = thumb.ScrollBar;
				if (ErrorLines.Count + FindLines.Count > 0)
				{
					e.Graphics.SetClip(e.ClipRectangle);

					// Each column is half of the bar width less 6 px, in integer division before
					// the float conversion: a 17 px bar gives 5. Find marks sit on the left from
					// x=4, and error marks on the right end 2 px from the edge.
					float width = (VScroll.Width - 6) / 2;
					float height;
					if (ErrorLines.Count > 0)
					{
						foreach (int line in ErrorLines)
						{
							height = (VScroll.Height - SystemInformation.VerticalScrollBarThumbHeight * 2) * (line + 0.5f) / LineCount - IndicatorHeight / 2 + SystemInformation.VerticalScrollBarThumbHeight;
							e.Graphics.FillRectangle(Brushes.OrangeRed, VScroll.Width - width-2, height, width, IndicatorHeight);
						}
					}
					if (FindLines.Count > 0)
					{
						foreach (int line in FindLines)
						{
							height = (VScroll.Height - SystemInformation.VerticalScrollBarThumbHeight * 2) * (line + 0.5f) / LineCount - IndicatorHeight / 2 + SystemInformation.VerticalScrollBarThumbHeight;
							e.Graphics.FillRectangle(Brushes.Orange, 4, height, width, IndicatorHeight);
						}
					}
				}
			}
			else
			{
				// The horizontal bar gets the same track and thumb but no marks.
				e.Graphics.FillRectangle(ScrollBackBrush, e.Graphics.ClipBounds.X, 1, bounds.Width, e.Graphics.ClipBounds.Height - 1);

				RectangleF ThumbBounds = new RectangleF(thumb.Bounds.X, 5, thumb.Bounds.Width, thumb.Bounds.Height - 8);
				if (thumb.IsMouseCaptured)
				{
					e.Graphics.FillRectangle(ThumbCapturedBrush, ThumbBounds);
				}
				else
				{
					e.Graphics.FillRectangle(ThumbBrush, ThumbBounds);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			// The fill is disposed through TextAreaBackgroundFill, so that property must still
			// hold the fill set in the constructor.
			base.Dispose(disposing);
			(TextAreaBackgroundFill as LineReadOnlyTextAreaBackgroundFill).Dispose();
			if (ScrollBackBrush != null)
			{
				ScrollBackBrush.Dispose();
			}
			if (ThumbBrush != null)
			{
				ThumbBrush.Dispose();
			}
			if (ThumbCapturedBrush != null)
			{
				ThumbCapturedBrush.Dispose();
			}
		}

		/// <summary>
		/// Passes the editor's first visible line on to the fill.
		/// </summary>
		public int TopLineIndex
		{
			get
			{
				return BgFill.TopLineIndex;
			}
			set
			{
				BgFill.TopLineIndex = value;
			}
		}

	}
	/// <summary>
	/// Paints the whole area in the back colour, then overlays each enabled range as whole rows in
	/// the read-only colour.
	/// </summary>
	class LineReadOnlyTextAreaBackgroundFill : BackgroundFill
	{
		//コードファイル要素
		protected List<LineRange> rangeList;


		public SolidBrush BackBrush { get; protected set; }
		public SolidBrush ReadOnlyBrush { get; protected set; }

		public int LineHeight { get; set; }
		public int TopLineIndex { get; set; }

		public LineReadOnlyTextAreaBackgroundFill(List<LineRange> _rangeList, Color backcolor, Color readonlycolor)
		{
			rangeList = _rangeList;
			BackBrush = new SolidBrush(backcolor);
			ReadOnlyBrush = new SolidBrush(readonlycolor);
		}
		public override void Draw(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, System.Drawing.Rectangle brushBounds, ActiproSoftware.Drawing.Sides side)
		{
			//背景の色を塗る
			g.FillRectangle(BackBrush, bounds);

			foreach (LineRange range in rangeList)
			{
				if (range.Enable)
				{
					// The arithmetic treats Start and End as one-based; with Start 5, End 7,
					// TopLineIndex 2 and LineHeight 15, the band runs from 30 to 75, three rows of
					// 45 px in all.
					int start = (range.Start - TopLineIndex - 1) * LineHeight;
					int end = (range.End - TopLineIndex) * LineHeight;
					g.FillRectangle(ReadOnlyBrush, bounds.X, start, bounds.Width, end - start);
				}
			}

		}

		public override BackgroundFill Clone()
		{
			// The copy shares the same range list and gets new brushes in the same colours, but
			// its LineHeight and TopLineIndex start at zero.
			return new LineReadOnlyTextAreaBackgroundFill(rangeList, BackBrush.Color, ReadOnlyBrush.Color);
		}

		/// <summary>
		/// Releases the two brushes; the renderer's Dispose calls it.
		/// </summary>
		public void Dispose()
		{
			BackBrush.Dispose();
			ReadOnlyBrush.Dispose();
		}
	}
}
