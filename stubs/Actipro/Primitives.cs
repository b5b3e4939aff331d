// Stands in for the Actipro SyntaxEditor value types, enums, event arguments and delegates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
	/// <summary>A span of offsets; the end is exclusive.</summary>
	public struct TextRange
	{
		private readonly int startOffset, endOffset;
		private readonly bool deleted;

		public TextRange(int startOffset, int endOffset)
		{
			this.startOffset = startOffset;
			this.endOffset = endOffset;
			deleted = false;
		}

		public TextRange(int offset) : this(offset, offset)
		{
		}

		private TextRange(bool deleted)
		{
			startOffset = endOffset = -1;
			this.deleted = deleted;
		}

		/// <summary>The "no range" marker.</summary>
		public static TextRange Deleted
		{
			get { return new TextRange(true); }
		}

		public int StartOffset { get { return startOffset; } }
		public int EndOffset { get { return endOffset; } }
		public int Length { get { return endOffset - startOffset; } }
		public bool IsDeleted { get { return deleted; } }

		public override string ToString()
		{
			return deleted ? "Deleted" : "[" + startOffset + "-" + endOffset + ")";
		}
	}

	/// <summary>A 0-based line and character.</summary>
	public struct DocumentPosition
	{
		private readonly int line, character;

		public DocumentPosition(int line, int character)
		{
			this.line = line;
			this.character = character;
		}

		public int Line { get { return line; } }
		public int Character { get { return character; } }
	}

	public enum ScrollBarType
	{
		Native,
		Flat
	}

	public enum DocumentModificationType
	{
		None,
		UserTyping,
		Uncategorized,
		Formatting,
		ReadOnlyRangeMarking,
		GroupedActionPart,
		CustomEdit,
		UndoRedoAggregable
	}

	public enum FindReplaceSearchType
	{
		Normal
	}

	[Flags]
	public enum LexicalParseFlags
	{
		None = 0,
		LanguageStart = 1
	}

	[Flags]
	public enum SemanticParseFlags
	{
		None = 0
	}

	public enum MatchType
	{
		NoMatch,
		Success
	}

	public enum OutliningNodeAction
	{
		None,
		Start,
		End
	}

	public enum AutomaticOutliningBehavior
	{
		None,
		Automatic
	}

	/// <summary>Colours for a token kind or an indicator; an empty colour leaves the default.</summary>
	public class HighlightingStyle
	{
		public HighlightingStyle(string key, string name, Color foreColor, Color backColor)
		{
			Key = key;
			Name = name;
			ForeColor = foreColor;
			BackColor = backColor;
		}

		public string Key { get; private set; }
		public string Name { get; set; }
		public Color ForeColor { get; set; }
		public Color BackColor { get; set; }
	}

	/// <summary>Styles by key; an unknown key gives null.</summary>
	public class HighlightingStyleCollection : IEnumerable<HighlightingStyle>
	{
		private readonly Dictionary<string, HighlightingStyle> styles = new Dictionary<string, HighlightingStyle>();

		public void Add(HighlightingStyle style)
		{
			styles[style.Key] = style;
		}

		public HighlightingStyle this[string key]
		{
			get
			{
				HighlightingStyle style;
				return key != null && styles.TryGetValue(key, out style) ? style : null;
			}
		}

		public int Count { get { return styles.Count; } }

		public IEnumerator<HighlightingStyle> GetEnumerator()
		{
			return styles.Values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);
	public delegate void ContextMenuRequestEventHandler(object sender, ContextMenuRequestEventArgs e);
	public delegate void IntelliPromptTipImageRequestedEventHandler(object sender, IntelliPromptTipImageRequestedEventArgs e);
	public delegate void IndicatorEventHandler(object sender, IndicatorEventArgs e);

	public class SelectionEventArgs : EventArgs
	{
		public SelectionEventArgs(Selection selection)
		{
			Selection = selection;
		}

		public Selection Selection { get; private set; }
	}

	public class ContextMenuRequestEventArgs : EventArgs
	{
		public ContextMenuRequestEventArgs(Point mouseLocation)
		{
			MouseLocation = mouseLocation;
		}

		/// <summary>Client coordinates of the request.</summary>
		public Point MouseLocation { get; private set; }
	}

	public class IntelliPromptTipImageRequestedEventArgs : EventArgs
	{
		public IntelliPromptTipImageRequestedEventArgs(string source)
		{
			Source = source;
		}

		/// <summary>The src text of the tip's img tag.</summary>
		public string Source { get; private set; }
		public Image Image { get; set; }
	}

	public class IndicatorEventArgs : EventArgs
	{
	}

	public class KeyTypedEventArgs : EventArgs
	{
		public KeyTypedEventArgs(Keys keyData, char keyChar)
		{
			KeyData = keyData;
			KeyChar = keyChar;
		}

		public Keys KeyData { get; private set; }
		public char KeyChar { get; private set; }
	}

	/// <summary>What lies under the mouse.</summary>
	public class HitTestResult
	{
		public HitTestResult(int offset, IToken token)
		{
			Offset = offset;
			Token = token;
		}

		public int Offset { get; private set; }
		public IToken Token { get; private set; }
	}

	public class EditorViewMouseEventArgs : EventArgs
	{
		public EditorViewMouseEventArgs(HitTestResult hitTestResult)
		{
			HitTestResult = hitTestResult;
		}

		public HitTestResult HitTestResult { get; private set; }
		/// <summary>Tip markup to show; null shows none.</summary>
		public string ToolTipText { get; set; }
	}

	/// <summary>One change: [StartOffset, DeletionEndOffset) is replaced by InsertedText.</summary>
	public class DocumentModification
	{
		internal DocumentModification(DocumentModificationType type, int startOffset, string deletedText, string insertedText, int startLineIndex, int deletionEndLineIndex)
		{
			Type = type;
			StartOffset = startOffset;
			DeletedText = deletedText;
			InsertedText = insertedText;
			StartLineIndex = startLineIndex;
			DeletionEndLineIndex = deletionEndLineIndex;
			InsertionEndLineIndex = startLineIndex + Document.CountLineBreaks(insertedText);
		}

		public DocumentModificationType Type { get; private set; }
		public int StartOffset { get; private set; }
		public int DeletionEndOffset { get { return StartOffset + DeletedText.Length; } }
		public int InsertionEndOffset { get { return StartOffset + InsertedText.Length; } }
		public string DeletedText { get; private set; }
		public string InsertedText { get; private set; }
		public int StartLineIndex { get; private set; }
		/// <summary>Line of DeletionEndOffset before the change.</summary>
		public int DeletionEndLineIndex { get; private set; }
		public int InsertionEndLineIndex { get; private set; }

		/// <summary>Where an offset taken before the change lies after it; offsets at the start move past inserted text.</summary>
		internal int Map(int offset)
		{
			if (offset < StartOffset)
			{
				return offset;
			}
			if (offset >= DeletionEndOffset)
			{
				return offset - DeletedText.Length + InsertedText.Length;
			}
			return StartOffset;
		}
	}

	public class DocumentModificationEventArgs : EventArgs
	{
		internal DocumentModificationEventArgs(DocumentModification modification)
		{
			Modification = modification;
			DirtyTextRange = new TextRange(modification.StartOffset, modification.InsertionEndOffset);
		}

		public DocumentModification Modification { get; private set; }
		/// <summary>Set by a pre-change handler to refuse the change.</summary>
		public bool Cancel { get; set; }
		/// <summary>The changed span after the change.</summary>
		public TextRange DirtyTextRange { get; private set; }
	}
}
