/*
 * Describes a span of document lines by one-based Start and End, with an Enable flag, and turns
 * that span into character offsets in a SyntaxEditor document.
 */
using ActiproSoftware.SyntaxEditor;
using System;
using System.Linq;

namespace CaltaZa
{
	/// <summary>
	/// 読み取り専用範囲を行番号で指定するクラス
	/// </summary>
	class LineRange
	{
		public int Start { get; set; }
		public int Height { get; set; }
		/// <summary>
		/// End is derived as Start + Height, and setting it recomputes Height, so the constructor
		/// must assign Start before End.
		/// </summary>
		public int End
		{
			get { return Start + Height; }
			set { Height = value - Start; }
		}
		public bool Enable { get; set; }

		public int StartOffset { get; set; }
		public int EndOffset { get; protected set; }

		public LineRange(int _start, int _end)
		{
			Enable = true;
			Start = _start;
			End = _end;
		}
		public LineRange Clone()
		{
			return new LineRange(Start, End) { Enable = Enable };
		}
		public bool Contains(int line)
		{
			return Start <= line && line <= End;
		}
		public void SetOffset(SyntaxEditor editor)
		{
			// A range starting at line 0 starts at offset 0; one past the end of the document
			// starts at its end.
			if (Start == 0) {
				StartOffset = 0;
			}
			else if (Start > editor.Document.Lines.Count) {
				StartOffset = editor.Document.Length;
			}
			else{
				StartOffset = editor.Document.PositionToOffset(new DocumentPosition(Start - 1, 0));
			}
			if (End < editor.Document.Lines.Count) {
				// Takes the offset where zero-based line End begins and subtracts one, giving the
				// last character before the line that follows the range.
				EndOffset = editor.Document.PositionToOffset(new DocumentPosition(End, 0)) - 1;
			}else{
				EndOffset = editor.Document.Length;
			}

		}
	}
}
