// Stands in for the Actipro SyntaxEditor Document: text, lines, edits, undo/redo, find/replace and span indicators.
using System;
using System.Collections;
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor
{
	/// <summary>
	/// The text of an editor. Line breaks are kept as "\n". Every change runs through the
	/// editors' pre-change hook, is recorded for undo, re-lexed and reported.
	/// </summary>
	public class Document : ILexicalParseTarget
	{
		private string text = "";
		private readonly List<int> lineStarts = new List<int> { 0 };
		private SyntaxLanguage language;
		private ISemanticParseData semanticParseData;
		internal List<IToken> Tokens = new List<IToken>();
		internal readonly List<SyntaxEditor> Editors = new List<SyntaxEditor>();
		/// <summary>Counts the changes made to the text.</summary>
		internal int Version;

		public Document()
		{
			Lines = new DocumentLineCollection(this);
			SpanIndicatorLayers = new SpanIndicatorLayerCollection(this);
			UndoRedo = new UndoRedoManager(this);
			FindReplace = new FindReplace(this);
		}

		public string Filename { get; set; }
		public object LanguageData { get; set; }
		public DocumentLineCollection Lines { get; private set; }
		public SpanIndicatorLayerCollection SpanIndicatorLayers { get; private set; }
		public UndoRedoManager UndoRedo { get; private set; }
		public FindReplace FindReplace { get; private set; }

		public SyntaxLanguage Language
		{
			get { return language; }
			set
			{
				language = value;
				Reparse();
			}
		}

		/// <summary>Replaces the whole text as a load: no pre-change hook, no undo step.</summary>
		public string Text
		{
			get { return text; }
			set
			{
				text = Normalize(value);
				Version++;
				ComputeLines();
				foreach (SpanIndicatorLayer layer in SpanIndicatorLayers)
				{
					layer.Clear();
				}
				UndoRedo.Clear();
				Lex();
				foreach (SyntaxEditor editor in Editors.ToArray())
				{
					editor.OnDocumentLoaded();
				}
				SemanticParse();
			}
		}

		public int Length
		{
			get { return text.Length; }
		}

		/// <summary>Last data the semantic parser delivered.</summary>
		public ISemanticParseData SemanticParseData
		{
			get { return semanticParseData; }
			set
			{
				semanticParseData = value;
				if (language != null)
				{
					language.OnDocumentSemanticParseDataChanged(this, EventArgs.Empty);
				}
			}
		}

		public string GetSubstring(int offset, int length)
		{
			offset = Math.Max(0, Math.Min(offset, text.Length));
			return text.Substring(offset, Math.Max(0, Math.Min(length, text.Length - offset)));
		}

		public DocumentPosition OffsetToPosition(int offset)
		{
			offset = Math.Max(0, Math.Min(offset, text.Length));
			int line = LineIndexOf(offset);
			return new DocumentPosition(line, offset - lineStarts[line]);
		}

		public int PositionToOffset(DocumentPosition position)
		{
			if (position.Line < 0)
			{
				return 0;
			}
			if (position.Line >= lineStarts.Count)
			{
				return text.Length;
			}
			return lineStarts[position.Line] + Math.Max(0, Math.Min(position.Character, LineLength(position.Line)));
		}

		public TextStream GetTextStream(int offset)
		{
			return new TextStream(this, offset);
		}

		public bool InsertText(DocumentModificationType type, int offset, string text)
		{
			return Modify(type, offset, 0, text);
		}

		public bool DeleteText(DocumentModificationType type, TextRange range)
		{
			return Modify(type, range.StartOffset, range.Length, "");
		}

		public bool DeleteText(DocumentModificationType type, int offset, int length)
		{
			return Modify(type, offset, length, "");
		}

		public bool ReplaceText(DocumentModificationType type, TextRange range, string text)
		{
			return Modify(type, range.StartOffset, range.Length, text);
		}

		public bool ReplaceText(DocumentModificationType type, int offset, int length, string text)
		{
			return Modify(type, offset, length, text);
		}

		/// <summary>Lexes the whole text again and runs the semantic parse.</summary>
		public void Reparse()
		{
			Lex();
			foreach (SyntaxEditor editor in Editors.ToArray())
			{
				editor.OnDocumentReparsed();
			}
			SemanticParse();
		}

		/// <summary>
		/// Replaces [offset, offset+length) with text. Returns false when a pre-change handler
		/// cancelled it (the handler may have made edits of its own instead).
		/// </summary>
		internal bool Modify(DocumentModificationType type, int offset, int length, string insert)
		{
			offset = Math.Max(0, Math.Min(offset, text.Length));
			length = Math.Max(0, Math.Min(length, text.Length - offset));
			insert = Normalize(insert);
			if (length == 0 && insert.Length == 0)
			{
				return false;
			}
			DocumentModification mod = new DocumentModification(type, offset, text.Substring(offset, length), insert,
				LineIndexOf(offset), LineIndexOf(offset + length));
			DocumentModificationEventArgs e = new DocumentModificationEventArgs(mod);
			foreach (SyntaxEditor editor in Editors.ToArray())
			{
				editor.RaisePreTextChanging(e);
				if (e.Cancel)
				{
					return false;
				}
			}

			text = text.Substring(0, offset) + insert + text.Substring(offset + length);
			Version++;
			ComputeLines();
			UndoRedo.Record(mod);
			foreach (SpanIndicatorLayer layer in SpanIndicatorLayers)
			{
				layer.Track(mod);
			}
			Lex();
			foreach (SyntaxEditor editor in Editors.ToArray())
			{
				editor.OnDocumentModified(e);
			}
			if (language != null)
			{
				language.OnDocumentTextChanged(this, e);
			}
			SemanticParse();
			return true;
		}

		private void Lex()
		{
			if (language != null)
			{
				// The whole text is lexed again from offset zero on every load, reparse and edit,
				// whereas the library's lexer reparses incrementally around the changed range.
				language.PerformLexicalParse(this, new TextRange(0, text.Length), this);
			}
			else
			{
				Tokens = new List<IToken>();
			}
		}

		private void SemanticParse()
		{
			if (language != null)
			{
				language.PerformSemanticParse(this, new TextRange(0, text.Length), SemanticParseFlags.None);
			}
		}

		/// <summary>Index of the token containing offset (the last one starting at or before it), or -1.</summary>
		internal int TokenIndexAt(int offset)
		{
			int lo = 0, hi = Tokens.Count - 1, found = -1;
			while (lo <= hi)
			{
				int mid = (lo + hi) / 2;
				if (Tokens[mid].StartOffset <= offset)
				{
					found = mid;
					lo = mid + 1;
				}
				else
				{
					hi = mid - 1;
				}
			}
			return found;
		}

		internal int LineIndexOf(int offset)
		{
			int lo = 0, hi = lineStarts.Count - 1;
			while (lo < hi)
			{
				int mid = (lo + hi + 1) / 2;
				if (lineStarts[mid] <= offset)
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

		internal int LineStart(int line)
		{
			return lineStarts[line];
		}

		internal int LineCount
		{
			get { return lineStarts.Count; }
		}

		/// <summary>Characters of the line without its line break.</summary>
		internal int LineLength(int line)
		{
			return (line + 1 < lineStarts.Count ? lineStarts[line + 1] - 1 : text.Length) - lineStarts[line];
		}

		private void ComputeLines()
		{
			lineStarts.Clear();
			lineStarts.Add(0);
			for (int i = text.IndexOf('\n'); i >= 0; i = text.IndexOf('\n', i + 1))
			{
				lineStarts.Add(i + 1);
			}
		}

		internal static string Normalize(string s)
		{
			return s == null ? "" : s.Replace("\r\n", "\n").Replace('\r', '\n');
		}

		internal static int CountLineBreaks(string s)
		{
			int n = 0;
			foreach (char c in s)
			{
				if (c == '\n')
				{
					n++;
				}
			}
			return n;
		}

		internal void RaiseIndicatorEvent(int kind)
		{
			foreach (SyntaxEditor editor in Editors.ToArray())
			{
				editor.RaiseIndicatorEvent(kind);
			}
		}

		internal void RaiseUndoRedoStateChanged()
		{
			foreach (SyntaxEditor editor in Editors.ToArray())
			{
				editor.RaiseUndoRedoStateChanged();
			}
		}
	}

	public class DocumentLineCollection
	{
		private readonly Document document;

		internal DocumentLineCollection(Document document)
		{
			this.document = document;
		}

		public int Count
		{
			get { return document.LineCount; }
		}

		public DocumentLine this[int index]
		{
			get { return new DocumentLine(document, index); }
		}

		/// <summary>Index of the line containing offset.</summary>
		public int IndexOf(int offset)
		{
			return document.LineIndexOf(Math.Max(0, Math.Min(offset, document.Length)));
		}
	}

	public class DocumentLine
	{
		private readonly Document document;
		private readonly int index;

		internal DocumentLine(Document document, int index)
		{
			this.document = document;
			this.index = index;
		}

		public int StartOffset
		{
			get { return document.LineStart(index); }
		}

		/// <summary>Offset at the end of the line text, before the line break.</summary>
		public int EndOffset
		{
			get { return StartOffset + Length; }
		}

		public int Length
		{
			get { return document.LineLength(index); }
		}

		public string Text
		{
			get { return document.GetSubstring(StartOffset, Length); }
		}

		/// <summary>Count of leading whitespace characters; a tab counts as one.</summary>
		public int IndentAmount
		{
			get
			{
				string s = Text;
				int n = 0;
				while (n < s.Length && (s[n] == ' ' || s[n] == '\t'))
				{
					n++;
				}
				return n;
			}
		}
	}

	/// <summary>Undo and redo steps; edits between StartGroup and EndGroup form one step.</summary>
	public class UndoRedoManager
	{
		private readonly Document document;
		private readonly List<List<DocumentModification>> undoSteps = new List<List<DocumentModification>>();
		private readonly List<List<DocumentModification>> redoSteps = new List<List<DocumentModification>>();
		private List<DocumentModification> group;
		private int groupDepth;
		private bool applying;

		internal UndoRedoManager(Document document)
		{
			this.document = document;
		}

		public bool CanUndo
		{
			get { return undoSteps.Count > 0; }
		}

		public bool CanRedo
		{
			get { return redoSteps.Count > 0; }
		}

		public void StartGroup(DocumentModificationType type)
		{
			StartGroup(type, TextRange.Deleted);
		}

		public void StartGroup(DocumentModificationType type, TextRange selection)
		{
			if (groupDepth++ == 0)
			{
				group = new List<DocumentModification>();
			}
		}

		public void EndGroup()
		{
			if (groupDepth == 0 || --groupDepth > 0)
			{
				return;
			}
			List<DocumentModification> step = group;
			group = null;
			if (step.Count > 0)
			{
				undoSteps.Add(step);
				document.RaiseUndoRedoStateChanged();
			}
		}

		public void Undo()
		{
			if (CanUndo)
			{
				List<DocumentModification> step = Pop(undoSteps);
				applying = true;
				for (int i = step.Count - 1; i >= 0; i--)
				{
					document.Modify(step[i].Type, step[i].StartOffset, step[i].InsertedText.Length, step[i].DeletedText);
				}
				applying = false;
				redoSteps.Add(step);
				document.RaiseUndoRedoStateChanged();
			}
		}

		public void Redo()
		{
			if (CanRedo)
			{
				List<DocumentModification> step = Pop(redoSteps);
				applying = true;
				foreach (DocumentModification mod in step)
				{
					document.Modify(mod.Type, mod.StartOffset, mod.DeletedText.Length, mod.InsertedText);
				}
				applying = false;
				undoSteps.Add(step);
				document.RaiseUndoRedoStateChanged();
			}
		}

		internal void Record(DocumentModification mod)
		{
			if (applying)
			{
				return;
			}
			redoSteps.Clear();
			if (group != null)
			{
				group.Add(mod);
				return;
			}
			// Characters typed one after another on a line undo together.
			List<DocumentModification> last = undoSteps.Count > 0 ? undoSteps[undoSteps.Count - 1] : null;
			if (last != null && last.Count == 1 && Typed(last[0]) && Typed(mod) && last[0].InsertionEndOffset == mod.StartOffset)
			{
				last[0] = new DocumentModification(mod.Type, last[0].StartOffset, "", last[0].InsertedText + mod.InsertedText,
					last[0].StartLineIndex, last[0].StartLineIndex);
				return;
			}
			undoSteps.Add(new List<DocumentModification> { mod });
			document.RaiseUndoRedoStateChanged();
		}

		internal void Clear()
		{
			undoSteps.Clear();
			redoSteps.Clear();
			document.RaiseUndoRedoStateChanged();
		}

		private static bool Typed(DocumentModification mod)
		{
			return mod.Type == DocumentModificationType.UserTyping && mod.DeletedText.Length == 0 && mod.InsertedText.IndexOf('\n') < 0;
		}

		private static List<DocumentModification> Pop(List<List<DocumentModification>> steps)
		{
			List<DocumentModification> step = steps[steps.Count - 1];
			steps.RemoveAt(steps.Count - 1);
			return step;
		}
	}

	public class FindReplaceOptions
	{
		public string FindText { get; set; }
		public string ReplaceText { get; set; }
		public bool MatchCase { get; set; }
		public bool SearchUp { get; set; }
		public FindReplaceSearchType SearchType { get; set; }
		/// <summary>Whether a search moves the selection; this stand-in's searches never do.</summary>
		public bool ChangeSelection { get; set; }
	}

	public class FindReplaceResult
	{
		internal FindReplaceResult(int startOffset, int endOffset)
		{
			StartOffset = startOffset;
			EndOffset = endOffset;
		}

		public int StartOffset { get; private set; }
		public int EndOffset { get; private set; }

		public TextRange TextRange
		{
			get { return new TextRange(StartOffset, EndOffset); }
		}
	}

	public class FindReplaceResultSet : IEnumerable<FindReplaceResult>
	{
		private readonly List<FindReplaceResult> results = new List<FindReplaceResult>();

		internal void Add(FindReplaceResult result)
		{
			results.Add(result);
		}

		public int Count
		{
			get { return results.Count; }
		}

		public FindReplaceResult this[int index]
		{
			get { return results[index]; }
		}

		public IEnumerator<FindReplaceResult> GetEnumerator()
		{
			return results.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	/// <summary>Plain-text search over a document.</summary>
	public class FindReplace
	{
		private readonly Document document;

		internal FindReplace(Document document)
		{
			this.document = document;
		}

		/// <summary>Every match from the start, not overlapping.</summary>
		public FindReplaceResultSet FindAll(FindReplaceOptions options)
		{
			FindReplaceResultSet set = new FindReplaceResultSet();
			int len = options.FindText.Length;
			for (int i = IndexOf(options, 0); i >= 0; i = IndexOf(options, i + len))
			{
				set.Add(new FindReplaceResult(i, i + len));
			}
			return set;
		}

		/// <summary>
		/// The next match starting at or after startOffset, or with SearchUp the last match
		/// ending at or before it. startOffset is clamped to the text.
		/// </summary>
		public FindReplaceResultSet Find(FindReplaceOptions options, int startOffset)
		{
			FindReplaceResultSet set = new FindReplaceResultSet();
			int len = options.FindText.Length;
			startOffset = Math.Max(0, Math.Min(startOffset, document.Length));
			int found = -1;
			if (options.SearchUp)
			{
				for (int i = startOffset - len; i >= 0 && found < 0; i--)
				{
					if (string.Compare(document.Text, i, options.FindText, 0, len, Comparison(options)) == 0)
					{
						found = i;
					}
				}
			}
			else
			{
				found = IndexOf(options, startOffset);
			}
			if (found >= 0)
			{
				set.Add(new FindReplaceResult(found, found + len));
			}
			return set;
		}

		public bool Replace(FindReplaceOptions options, FindReplaceResult result)
		{
			return document.ReplaceText(DocumentModificationType.Uncategorized, result.TextRange, options.ReplaceText);
		}

		/// <summary>Replaces every match as one undo step; the results give where each new text starts.</summary>
		public FindReplaceResultSet ReplaceAll(FindReplaceOptions options)
		{
			FindReplaceResultSet set = new FindReplaceResultSet();
			string replace = options.ReplaceText ?? "";
			int shift = 0;
			document.UndoRedo.StartGroup(DocumentModificationType.Uncategorized);
			foreach (FindReplaceResult match in FindAll(options))
			{
				int start = match.StartOffset + shift;
				if (document.ReplaceText(DocumentModificationType.Uncategorized, start, match.EndOffset - match.StartOffset, replace))
				{
					set.Add(new FindReplaceResult(start, start + replace.Length));
					shift += replace.Length - (match.EndOffset - match.StartOffset);
				}
			}
			document.UndoRedo.EndGroup();
			return set;
		}

		private int IndexOf(FindReplaceOptions options, int from)
		{
			if (string.IsNullOrEmpty(options.FindText) || from > document.Length)
			{
				return -1;
			}
			// SearchType is ignored here, so the find text is always matched literally, with only
			// MatchCase chosen by Comparison; the library's FindReplaceSearchType can instead make
			// a search use a regular expression or wildcard pattern.
			return document.Text.IndexOf(options.FindText, from, Comparison(options));
		}

		private static StringComparison Comparison(FindReplaceOptions options)
		{
			return options.MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
		}
	}

	/// <summary>Base of the marks drawn over spans of text.</summary>
	public abstract class SpanIndicator
	{
		public TextRange TextRange { get; internal set; }

		/// <summary>Colours painted behind and on the span; null for none.</summary>
		internal virtual HighlightingStyle Style
		{
			get { return null; }
		}

		/// <summary>Whether a wavy line is drawn under the span.</summary>
		internal virtual bool Squiggle
		{
			get { return false; }
		}
	}

	public class HighlightingStyleSpanIndicator : SpanIndicator
	{
		private readonly HighlightingStyle style;

		public HighlightingStyleSpanIndicator(string name, HighlightingStyle style)
		{
			Name = name;
			this.style = style;
		}

		public string Name { get; private set; }

		internal override HighlightingStyle Style
		{
			get { return style; }
		}
	}

	public class CompilerErrorSpanIndicator : SpanIndicator
	{
		internal override bool Squiggle
		{
			get { return true; }
		}
	}

	/// <summary>Indicators of one kind; they follow edits of the document.</summary>
	public class SpanIndicatorLayer : IEnumerable<SpanIndicator>
	{
		internal const int Added = 0, Removed = 1, Resized = 2;
		private readonly List<SpanIndicator> indicators = new List<SpanIndicator>();
		internal Document Document;

		public SpanIndicatorLayer(string key, int displayPriority)
		{
			Key = key;
			DisplayPriority = displayPriority;
		}

		public string Key { get; private set; }
		public int DisplayPriority { get; private set; }

		public int Count
		{
			get { return indicators.Count; }
		}

		public void Add(SpanIndicator indicator, TextRange textRange)
		{
			indicator.TextRange = textRange;
			indicators.Add(indicator);
			Raise(Added);
		}

		public void Add(SpanIndicator indicator, int offset, int length)
		{
			Add(indicator, new TextRange(offset, offset + length));
		}

		public void Clear()
		{
			if (indicators.Count > 0)
			{
				indicators.Clear();
				Raise(Removed);
			}
		}

		/// <summary>Whether an indicator covers or starts at offset.</summary>
		public bool Contains(int offset)
		{
			foreach (SpanIndicator indicator in indicators)
			{
				if (indicator.TextRange.StartOffset == offset ||
					(indicator.TextRange.StartOffset <= offset && offset < indicator.TextRange.EndOffset))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>Moves the indicators with a change; emptied ones are dropped.</summary>
		internal void Track(DocumentModification mod)
		{
			bool resized = false, removed = false;
			for (int i = indicators.Count - 1; i >= 0; i--)
			{
				TextRange r = indicators[i].TextRange;
				int start = mod.Map(r.StartOffset);
				int end = r.EndOffset <= mod.StartOffset ? r.EndOffset : Math.Max(start, mod.Map(r.EndOffset));
				if (end == start && r.Length > 0)
				{
					indicators.RemoveAt(i);
					removed = true;
					continue;
				}
				resized |= end - start != r.Length;
				indicators[i].TextRange = new TextRange(start, end);
			}
			if (removed)
			{
				Raise(Removed);
			}
			if (resized)
			{
				Raise(Resized);
			}
		}

		private void Raise(int kind)
		{
			if (Document != null)
			{
				Document.RaiseIndicatorEvent(kind);
			}
		}

		public IEnumerator<SpanIndicator> GetEnumerator()
		{
			return indicators.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class SpanIndicatorLayerCollection : IEnumerable<SpanIndicatorLayer>
	{
		private readonly Document document;
		private readonly List<SpanIndicatorLayer> layers = new List<SpanIndicatorLayer>();

		internal SpanIndicatorLayerCollection(Document document)
		{
			this.document = document;
		}

		public void Add(SpanIndicatorLayer layer)
		{
			layer.Document = document;
			layers.Add(layer);
		}

		public int Count
		{
			get { return layers.Count; }
		}

		public SpanIndicatorLayer this[int index]
		{
			get { return layers[index]; }
		}

		public IEnumerator<SpanIndicatorLayer> GetEnumerator()
		{
			return layers.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
