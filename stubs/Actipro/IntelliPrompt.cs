// Stands in for the Actipro SyntaxEditor IntelliPrompt: member list, parameter info and quick info, shown in plain popups (Tips.cs).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
	/// <summary>The editor's IntelliPrompt parts; the editor asks ProcessKeyDown before handling a key.</summary>
	public class IntelliPrompt
	{
		internal IntelliPrompt(SyntaxEditor editor)
		{
			MemberList = new IntelliPromptMemberList(editor);
			ParameterInfo = new IntelliPromptParameterInfo(editor);
			QuickInfo = new IntelliPromptQuickInfo(editor);
		}

		public IntelliPromptMemberList MemberList { get; private set; }
		public IntelliPromptParameterInfo ParameterInfo { get; private set; }
		public IntelliPromptQuickInfo QuickInfo { get; private set; }

		/// <summary>Escapes text for tip markup; null stays null.</summary>
		public static string EscapeMarkupText(string text)
		{
			return text == null ? null : text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
		}

		/// <summary>Gives an open popup the first look at a key; true when it used the key.</summary>
		internal bool ProcessKeyDown(Keys keyData)
		{
			if (MemberList.Visible && MemberList.ProcessKeyDown(keyData))
			{
				return true;
			}
			if (keyData == Keys.Escape && (MemberList.Visible || ParameterInfo.Visible || QuickInfo.Visible))
			{
				Hide();
				return true;
			}
			return false;
		}

		/// <summary>Moves the open popups' ranges with a change of the text, before the caret follows it.</summary>
		internal void OnDocumentModified(DocumentModification mod)
		{
			MemberList.Track(mod);
			ParameterInfo.Track(mod);
		}

		/// <summary>Keeps the member list and the parameter info in step with the caret.</summary>
		internal void OnCaretMoved(int caret)
		{
			QuickInfo.Hide();
			MemberList.OnCaretMoved(caret);
			if (ParameterInfo.Visible)
			{
				if (caret < ParameterInfo.ValidTextRange.StartOffset || caret >= ParameterInfo.ValidTextRange.EndOffset)
				{
					ParameterInfo.Hide();
				}
				else
				{
					ParameterInfo.UpdateParameterIndex();
				}
			}
		}

		internal void Hide()
		{
			MemberList.Hide();
			ParameterInfo.Hide();
			QuickInfo.Hide();
		}

		/// <summary>True when the focus is in one of the popups.</summary>
		internal bool ContainsFocus
		{
			get { return MemberList.Popup.ContainsFocus || ParameterInfo.Popup.ContainsFocus || QuickInfo.Popup.ContainsFocus; }
		}

		internal void Dispose()
		{
			MemberList.Popup.Dispose();
			ParameterInfo.Popup.Dispose();
			QuickInfo.Popup.Dispose();
		}

		/// <summary>
		/// Where range lies after mod: text inserted at its start stays after the start, text
		/// inserted at its end widens it. Null when the change reaches the start from before it.
		/// </summary>
		internal static TextRange? Map(TextRange range, DocumentModification mod)
		{
			if (mod.StartOffset < range.StartOffset && mod.DeletionEndOffset >= range.StartOffset)
			{
				return null;
			}
			return new TextRange(mod.StartOffset == range.StartOffset ? range.StartOffset : mod.Map(range.StartOffset), mod.Map(range.EndOffset));
		}
	}

	public class IntelliPromptMemberListItem
	{
		public IntelliPromptMemberListItem(string text, int imageIndex) : this(text, imageIndex, null)
		{
		}

		public IntelliPromptMemberListItem(string text, int imageIndex, object tag)
		{
			Text = text;
			ImageIndex = imageIndex;
			Tag = tag;
		}

		public string Text { get; private set; }
		public int ImageIndex { get; private set; }
		public object Tag { get; set; }
		/// <summary>Tip markup shown beside the selected item.</summary>
		public string Description { get; set; }
	}

	/// <summary>
	/// The completion list: its items, the text it replaces and the selected item. Typing a word
	/// narrows it to the items starting with the word; Enter or Tab puts the selected item over
	/// the replaced text.
	/// </summary>
	public class IntelliPromptMemberList
	{
		private readonly SyntaxEditor editor;
		private readonly List<IntelliPromptMemberListItem> items = new List<IntelliPromptMemberListItem>();
		private int selectedIndex = -1;

		internal IntelliPromptMemberList(SyntaxEditor editor)
		{
			this.editor = editor;
			Popup = new MemberListPopup(editor, this);
			AllowedCharacters = "";
		}

		public ImageList ImageList { get; set; }
		public bool Visible { get; private set; }
		/// <summary>The text the chosen item replaces.</summary>
		public TextRange TextRange { get; private set; }
		/// <summary>Characters besides letters, digits and '_' that keep the list open while typed.</summary>
		internal string AllowedCharacters { get; private set; }
		internal MemberListPopup Popup { get; private set; }
		/// <summary>Indexes of the items the list shows, in text order.</summary>
		internal List<int> Shown { get; private set; }

		public int Count
		{
			get { return items.Count; }
		}

		internal List<IntelliPromptMemberListItem> Items
		{
			get { return items; }
		}

		public IntelliPromptMemberListItem SelectedItem
		{
			get { return Visible && selectedIndex >= 0 && selectedIndex < items.Count ? items[selectedIndex] : null; }
		}

		/// <summary>Selecting an item asks the language for its description.</summary>
		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				selectedIndex = value;
				if (Visible && editor.Document.Language != null)
				{
					editor.Document.Language.OnSyntaxEditorIntelliPromptMemberListItemDescriptionRequested(editor, EventArgs.Empty);
				}
				if (Visible)
				{
					Popup.ShowSelection();
				}
			}
		}

		public void ResetAllowedCharacters()
		{
			AllowedCharacters = "";
		}

		public void Clear()
		{
			items.Clear();
			selectedIndex = -1;
		}

		public void AddRange(IntelliPromptMemberListItem[] newItems)
		{
			items.AddRange(newItems);
		}

		/// <summary>Opens at the caret with nothing to replace.</summary>
		public void Show()
		{
			Show(editor.Caret.Offset, 0);
		}

		/// <summary>Opens so that the chosen item replaces [offset, offset+length), narrowed to the text before the caret.</summary>
		public void Show(int offset, int length)
		{
			TextRange = new TextRange(offset, offset + length);
			Visible = true;
			Narrow(Math.Max(offset, Math.Min(editor.Caret.Offset, offset + length)));
		}

		/// <summary>Completes at once when exactly one item starts with the typed text, else opens the list.</summary>
		public void CompleteWord(int offset, int length)
		{
			string typed = editor.Document.GetSubstring(offset, length);
			List<IntelliPromptMemberListItem> matches = items.FindAll(i => i.Text.StartsWith(typed, StringComparison.OrdinalIgnoreCase));
			if (matches.Count == 1)
			{
				Hide();
				editor.Document.ReplaceText(DocumentModificationType.UserTyping, offset, length, matches[0].Text);
			}
			else
			{
				Show(offset, length);
			}
		}

		public void Hide()
		{
			Visible = false;
			Popup.Hide();
		}

		/// <summary>
		/// Shows the items starting with the text from the range start to the caret (all of them
		/// when none does, with none selected), the first exact or starting one selected.
		/// </summary>
		private void Narrow(int caret)
		{
			string typed = editor.Document.GetSubstring(TextRange.StartOffset, caret - TextRange.StartOffset);
			List<int> all = Enumerable.Range(0, items.Count).OrderBy(i => items[i].Text, StringComparer.OrdinalIgnoreCase).ToList();
			List<int> matching = all.FindAll(i => items[i].Text.StartsWith(typed, StringComparison.OrdinalIgnoreCase));
			bool none = matching.Count == 0;
			Shown = none ? all : matching;
			int exact = Shown.FindIndex(i => string.Equals(items[i].Text, typed, StringComparison.OrdinalIgnoreCase));
			Popup.ShowItems();
			SelectedIndex = none ? -1 : Shown[Math.Max(0, exact)];
		}

		/// <summary>Up, Down, PageUp and PageDown move the selection; Enter and Tab put the selected item in.</summary>
		internal bool ProcessKeyDown(Keys keyData)
		{
			int row = Shown.IndexOf(selectedIndex);
			switch (keyData)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.PageUp:
				case Keys.PageDown:
					int step = keyData == Keys.Up ? -1 : keyData == Keys.Down ? 1 : keyData == Keys.PageUp ? -MemberListPopup.Rows : MemberListPopup.Rows;
					SelectedIndex = Shown[Math.Max(0, Math.Min(row < 0 && step < 0 ? 0 : row + step, Shown.Count - 1))];
					return true;
				case Keys.Enter:
				case Keys.Tab:
					if (SelectedItem == null)
					{
						Hide();
						return false;
					}
					Commit();
					return true;
			}
			return false;
		}

		/// <summary>Replaces the range with the selected item and leaves the caret after it.</summary>
		internal void Commit()
		{
			IntelliPromptMemberListItem item = SelectedItem;
			TextRange range = TextRange;
			Hide();
			if (item != null && editor.Document.ReplaceText(DocumentModificationType.UserTyping, range, item.Text))
			{
				editor.Caret.Offset = range.StartOffset + item.Text.Length;
			}
		}

		/// <summary>Typing a character other than a word character closes the list.</summary>
		internal void Track(DocumentModification mod)
		{
			if (Visible)
			{
				TextRange? range = IntelliPrompt.Map(TextRange, mod);
				foreach (char c in mod.InsertedText)
				{
					if (!char.IsLetterOrDigit(c) && c != '_' && AllowedCharacters.IndexOf(c) < 0)
					{
						range = null;
					}
				}
				if (range == null)
				{
					Hide();
				}
				else
				{
					TextRange = range.Value;
				}
			}
		}

		/// <summary>The list closes when the caret leaves its range and narrows as it moves inside.</summary>
		internal void OnCaretMoved(int caret)
		{
			if (Visible)
			{
				if (caret < TextRange.StartOffset || caret > TextRange.EndOffset)
				{
					Hide();
				}
				else
				{
					Narrow(caret);
				}
			}
		}
	}

	/// <summary>Call signatures (one markup string per overload) and the parameter at the caret, shown above the call.</summary>
	public class IntelliPromptParameterInfo
	{
		private readonly SyntaxEditor editor;
		private int parameterIndex;

		internal IntelliPromptParameterInfo(SyntaxEditor editor)
		{
			this.editor = editor;
			Info = new List<string>();
			Popup = new TipPopup(editor);
		}

		public List<string> Info { get; private set; }
		public int SelectedIndex { get; set; }
		public object Context { get; set; }
		/// <summary>The popup closes when the caret leaves this range.</summary>
		public TextRange ValidTextRange { get; set; }
		public char CloseDelimiterCharacter { get; set; }
		public char ParameterDelimiterCharacter { get; set; }
		public bool Visible { get; private set; }
		public int Offset { get; private set; }
		/// <summary>The popup's screen bounds.</summary>
		public Rectangle Bounds { get; private set; }
		internal TipPopup Popup { get; private set; }

		public int ParameterIndex
		{
			get { return parameterIndex; }
		}

		/// <summary>
		/// Counts the parameter delimiters outside brackets between the start of ValidTextRange
		/// and the caret; a change while shown is reported to the language. A close delimiter
		/// that ends the call before the caret closes the popup.
		/// </summary>
		public void UpdateParameterIndex()
		{
			Document document = editor.Document;
			int caret = editor.Caret.Offset, depth = 0, count = 0;
			int start = Math.Max(0, ValidTextRange.StartOffset);
			for (int i = Math.Max(0, document.TokenIndexAt(start)); i < document.Tokens.Count && document.Tokens[i].StartOffset < caret; i++)
			{
				IToken token = document.Tokens[i];
				if (token.StartOffset < start || token.Length != 1 || token.IsComment)
				{
					continue;
				}
				char c = document.GetSubstring(token.StartOffset, 1)[0];
				if (c == '(' || c == '[' || c == '{')
				{
					depth++;
				}
				else if (c == ')' || c == ']' || c == '}')
				{
					if (--depth < 0 && c == CloseDelimiterCharacter)
					{
						Hide();
						return;
					}
				}
				else if (c == ParameterDelimiterCharacter && depth == 0)
				{
					count++;
				}
			}
			bool changed = count != parameterIndex;
			parameterIndex = count;
			if (changed && Visible && document.Language != null)
			{
				document.Language.OnSyntaxEditorIntelliPromptParameterInfoParameterIndexChanged(editor, EventArgs.Empty);
			}
		}

		/// <summary>Shows the selected signature just above the line of offset.</summary>
		public void Show(int offset)
		{
			Offset = offset;
			Visible = true;
			Point below = editor.PointToScreen(editor.CaretPoint(offset));
			Size size = Popup.SetMarkup(Markup);
			Bounds = new Rectangle(new Point(below.X, Math.Max(0, below.Y - editor.LineHeight - size.Height)), size);
			Popup.ShowAt(Bounds);
		}

		public void Hide()
		{
			Visible = false;
			Popup.Hide();
		}

		/// <summary>Sizes the popup to the selected signature and places it at location.</summary>
		public void MeasureAndResize(Point location)
		{
			Bounds = new Rectangle(location, Popup.SetMarkup(Markup));
			if (Visible)
			{
				Popup.ShowAt(Bounds);
			}
		}

		private string Markup
		{
			get { return SelectedIndex >= 0 && SelectedIndex < Info.Count ? Info[SelectedIndex] : null; }
		}

		internal void Track(DocumentModification mod)
		{
			if (Visible)
			{
				TextRange? range = IntelliPrompt.Map(ValidTextRange, mod);
				if (range == null)
				{
					Hide();
				}
				else
				{
					ValidTextRange = range.Value;
				}
			}
		}
	}

	/// <summary>A tip shown below the line of an offset.</summary>
	public class IntelliPromptQuickInfo
	{
		private readonly SyntaxEditor editor;

		internal IntelliPromptQuickInfo(SyntaxEditor editor)
		{
			this.editor = editor;
			Popup = new TipPopup(editor);
		}

		public bool Visible { get; private set; }
		public int Offset { get; private set; }
		public string Markup { get; private set; }
		internal TipPopup Popup { get; private set; }

		public void Show(int offset, string markup)
		{
			Offset = offset;
			Markup = markup;
			Visible = true;
			Popup.ShowAt(new Rectangle(editor.PointToScreen(editor.CaretPoint(offset)), Popup.SetMarkup(markup)));
		}

		public void Hide()
		{
			Visible = false;
			Popup.Hide();
		}
	}
}
