// Stands in for the Actipro SyntaxEditor IntelliPrompt: member list, parameter info and quick info state (no popups yet).
using System;
using System.Collections.Generic;
using System.Drawing;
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
			QuickInfo = new IntelliPromptQuickInfo();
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
			if (keyData == Keys.Escape && (MemberList.Visible || ParameterInfo.Visible || QuickInfo.Visible))
			{
				MemberList.Hide();
				ParameterInfo.Hide();
				QuickInfo.Hide();
				return true;
			}
			return false;
		}

		/// <summary>Keeps the parameter info in step with the caret.</summary>
		internal void OnCaretMoved(int caret)
		{
			QuickInfo.Hide();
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

	/// <summary>The completion list: its items, the text it replaces and the selected item.</summary>
	public class IntelliPromptMemberList
	{
		private readonly SyntaxEditor editor;
		private readonly List<IntelliPromptMemberListItem> items = new List<IntelliPromptMemberListItem>();
		private int selectedIndex = -1;

		internal IntelliPromptMemberList(SyntaxEditor editor)
		{
			this.editor = editor;
		}

		public ImageList ImageList { get; set; }
		public bool Visible { get; private set; }
		/// <summary>The text the chosen item replaces.</summary>
		public TextRange TextRange { get; private set; }
		/// <summary>Characters besides letters, digits and '_' that keep the list open while typed.</summary>
		internal string AllowedCharacters { get; private set; }

		public int Count
		{
			get { return items.Count; }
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

		/// <summary>Opens so that the chosen item replaces [offset, offset+length); the item matching that text is selected.</summary>
		public void Show(int offset, int length)
		{
			TextRange = new TextRange(offset, offset + length);
			Visible = true;
			string typed = editor.Document.GetSubstring(offset, length);
			int match = items.FindIndex(i => i.Text.StartsWith(typed, StringComparison.OrdinalIgnoreCase));
			SelectedIndex = Math.Max(0, match);
		}

		/// <summary>Completes at once when exactly one item starts with the typed text, else opens the list.</summary>
		public void CompleteWord(int offset, int length)
		{
			string typed = editor.Document.GetSubstring(offset, length);
			List<IntelliPromptMemberListItem> matches = items.FindAll(i => i.Text.StartsWith(typed, StringComparison.OrdinalIgnoreCase));
			if (matches.Count == 1)
			{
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
		}
	}

	/// <summary>Call signatures (one markup string per overload) and the parameter at the caret.</summary>
	public class IntelliPromptParameterInfo
	{
		private readonly SyntaxEditor editor;
		private int parameterIndex;

		internal IntelliPromptParameterInfo(SyntaxEditor editor)
		{
			this.editor = editor;
			Info = new List<string>();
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
		public Rectangle Bounds { get; private set; }

		public int ParameterIndex
		{
			get { return parameterIndex; }
		}

		/// <summary>
		/// Counts the parameter delimiters outside brackets between the start of ValidTextRange
		/// and the caret; a change while shown is reported to the language.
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
					depth--;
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

		public void Show(int offset)
		{
			Offset = offset;
			Visible = true;
		}

		public void Hide()
		{
			Visible = false;
		}

		public void MeasureAndResize(Point location)
		{
			Bounds = new Rectangle(location, Bounds.Size);
		}
	}

	/// <summary>A tip shown at an offset.</summary>
	public class IntelliPromptQuickInfo
	{
		public bool Visible { get; private set; }
		public int Offset { get; private set; }
		public string Markup { get; private set; }

		public void Show(int offset, string markup)
		{
			Offset = offset;
			Markup = markup;
			Visible = true;
		}

		public void Hide()
		{
			Visible = false;
		}
	}
}
