/*
 * Drives the editor tabs and the locked-line editor through reflection. Private fields are read by
 * walking the type chain, and protected handlers such as OnKeyPress, OnKeyDown, OnMouseUp,
 * OnMouseDown and OnRender are invoked directly, so no real keyboard, mouse or window focus is
 * needed. Form tests open a tab with Open, which captions it "test" so that the modified mark can
 * be checked as "test*". Section offsets come from Start, and colour checks go through Style,
 * which asks the document's language for the style of a token.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using CaltaZa;
using DevExpress.XtraEditors;
using Xunit;

// The code editor of every tab: typing, locked template lines, editing commands, find, colouring.
public class EditorTests
{
	/// <summary>
	/// GetField with NonPublic does not return private fields declared on a base type, so the loop
	/// asks each type from the runtime type upward. A name found nowhere throws
	/// MissingFieldException instead of returning null.
	/// </summary>
	static object Field(object o, string name)
	{
		for (Type t = o.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (f != null)
			{
				return f.GetValue(o);
			}
		}
		throw new MissingFieldException(name);
	}

	/// <summary>
	/// Picks the non-public instance method whose single parameter type equals the runtime type of
	/// e, so a KeyPressEventArgs selects the OnKeyPress overload that takes it. If none matches,
	/// GetMethod returns null and Invoke throws.
	/// </summary>
	static void Call(object o, string name, EventArgs e)
	{
		o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(o, new object[] { e });
	}

	static LineReadOnlySyntaxEditor Hlsl(EditorForm form)
	{
		return (LineReadOnlySyntaxEditor)Field(form, "HlslEditor");
	}

	static LineReadOnlySyntaxEditor Command(EditorForm form)
	{
		return (LineReadOnlySyntaxEditor)Field(form, "commandEditor");
	}

	/// <summary>
	/// The caption set here is the one the tests later expect with a trailing asterisk once the
	/// text changes.
	/// </summary>
	static T Open<T>(T form) where T : EditorForm
	{
		form.Text = form.Caption = "test";
		form.Show();
		form.ActivateEditor();
		return form;
	}

	/// <summary>
	/// A line break is sent as an Enter key-down rather than a key press, so the editor's own Enter
	/// handling, such as indenting the new line, runs as it would for a user.
	/// </summary>
	static void Type(SyntaxEditor editor, string text)
	{
		foreach (char c in text)
		{
			if (c == '\n')
			{
				Key(editor, Keys.Enter);
			}
			else
			{
				Call(editor, "OnKeyPress", new KeyPressEventArgs(c));
			}
		}
	}

	/// <summary>
	/// Returns the event arguments so that a caller can check whether the editor marked the key as
	/// handled.
	/// </summary>
	static KeyEventArgs Key(SyntaxEditor editor, Keys keys)
	{
		KeyEventArgs e = new KeyEventArgs(keys);
		Call(editor, "OnKeyDown", e);
		return e;
	}

	/// <summary>
	/// The range's SetOffset is run against this editor before its StartOffset is read. The
	/// argument is an index into RangeList, not a line number.
	/// </summary>
	static int Start(LineReadOnlySyntaxEditor editor, int range)
	{
		editor.RangeList[range].SetOffset(editor);
		return editor.RangeList[range].StartOffset;
	}

	/// <summary>
	/// Maps the offset to its line and returns that whole line's text, whatever column the offset
	/// had.
	/// </summary>
	static string Line(SyntaxEditor editor, int offset)
	{
		return editor.Document.Lines[editor.Document.OffsetToPosition(offset).Line].Text;
	}

	[Fact]
	public void Typing_and_deleting_in_both_editors_marks_the_tab()
	{
		using (var form = Open(new SceneEffectForm(null)))
		{
			var hlsl = Hlsl(form);
			form.SetSelection(0, 0);
			// Trace from offset 0: "abc" is typed, Back removes the c, Home returns to the line
			// start and Delete removes the a. That leaves "b" in front of the template's first
			// line break, which is what the assertion below expects.
			Type(hlsl, "abc");
			Key(hlsl, Keys.Back);
			Key(hlsl, Keys.Home);
			Key(hlsl, Keys.Delete);
			Assert.StartsWith("b\n", hlsl.Document.Text);
			// Any edit adds an asterisk to the caption that Open set.
			Assert.Equal("test*", form.Text);

			form.SelectEditor(EditorType.Command);
			var command = Command(form);
			// Leading whitespace is trimmed before the check, so only the typed text at the
			// section's start is compared.
			int start = Start(command, 3);
			form.SetSelection(start, start);
			Type(command, "x();");
			Assert.StartsWith("x();", Line(command, start).TrimStart());
		}
	}

	[Fact]
	public void Locked_lines_refuse_typing_keep_their_text_in_a_deletion_and_are_shaded()
	{
		using (var form = Open(new ShaderEffectForm(null)))
		{
			var hlsl = Hlsl(form);
			// The refused typing below shows that range 10 is locked and range 11 is editable.
			// Both offsets are taken before any edit.
			int code = Start(hlsl, 11), locked = Start(hlsl, 10);
			string text = hlsl.Document.Text;
			form.SetSelection(locked + 1, locked + 1);
			// A character typed one position inside the locked line is refused, and the document
			// stays exactly the same.
			Type(hlsl, "x");
			Assert.Equal(text, hlsl.Document.Text);

			// A selection from inside the locked line to two characters into the code section
			// loses only those two characters. The result is the old text with text[code] and
			// text[code + 1] cut out, and the locked part is kept.
			form.SetSelection(locked + 1, code + 2);
			Key(hlsl, Keys.Delete);
			Assert.Equal(text.Substring(0, code) + text.Substring(code + 2), hlsl.Document.Text);

			// The view is scrolled so that the line two above the code range's start is the top
			// display line. Pixels are then read at x 14, halfway down the first and second
			// display lines: the first must show the locked shading colour, the second plain
			// white.
			hlsl.SelectedView.FirstVisibleDisplayLineIndex = hlsl.RangeList[11].Start - 2;
			using (var bitmap = new Bitmap(hlsl.Width, hlsl.Height))
			using (var g = Graphics.FromImage(bitmap))
			{
				Call(hlsl, "OnRender", new PaintEventArgs(g, hlsl.ClientRectangle));
				int height = hlsl.SelectedView.DisplayLineHeight;
				Assert.Equal(Color.WhiteSmoke.ToArgb(), bitmap.GetPixel(14, height / 2).ToArgb());
				Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(14, height * 3 / 2).ToArgb());
			}
		}
	}

	[Fact]
	public void Typing_on_a_locked_range_is_refused_from_its_first_character_to_its_line_break()
	{
		var editor = new LineReadOnlySyntaxEditor();
		editor.Document.Text = "a\nbb\nc\n";
		// Offsets in "a\nbb\nc\n" run a=0, break 1, b=2, b=3, break 4, c=5. The refusals at 2 and
		// 4 show that this range covers the "bb" line from its first character to just before its
		// break.
		editor.AddReadOnlyRange(new LineRange(2, 2));
		Assert.False(editor.Document.InsertText(DocumentModificationType.UserTyping, 2, "x"));
		Assert.False(editor.Document.InsertText(DocumentModificationType.UserTyping, 4, "x"));
		Assert.False(editor.Document.DeleteText(DocumentModificationType.UserTyping, 2, 1));
		// Offset 1 is the end of the line above, which stays open. After that insert the c has
		// moved to 6, so the second insert lands just before it, giving "ax\nbb\nxc\n".
		Assert.True(editor.Document.InsertText(DocumentModificationType.UserTyping, 1, "x"));
		Assert.True(editor.Document.InsertText(DocumentModificationType.UserTyping, 6, "x"));
		Assert.Equal("ax\nbb\nxc\n", editor.Document.Text);
	}

	[Fact]
	public void An_edit_from_a_locked_line_into_the_next_changes_only_the_text_after_the_lock()
	{
		var editor = new LineReadOnlySyntaxEditor();
		editor.Document.Text = "a\nbb\ncd\ne\n";
		editor.AddReadOnlyRange(new LineRange(2, 2));
		// Offset 2 with length 4 covers "bb\nc": the locked "bb" and its break are kept, and only
		// the c after them becomes x. The second call covers "b\nx" from offset 3, and again only
		// the x after the lock is replaced, this time by y.
		editor.Document.ReplaceText(DocumentModificationType.UserTyping, 2, 4, "x");
		Assert.Equal("a\nbb\nxd\ne\n", editor.Document.Text);
		editor.Document.ReplaceText(DocumentModificationType.UserTyping, 3, 3, "y");
		Assert.Equal("a\nbb\nyd\ne\n", editor.Document.Text);
	}

	[Fact]
	public void Line_breaks_above_a_locked_range_move_it_and_a_split_deletion_undoes_at_once()
	{
		var editor = new LineReadOnlySyntaxEditor();
		editor.Document.Text = "a\nb\nc\nd\n";
		editor.AddReadOnlyRange(new LineRange(3, 3));
		// Two line breaks at offset 0 push the locked range's start from 3 to 5.
		editor.Document.InsertText(DocumentModificationType.UserTyping, 0, "\n\n");
		Assert.Equal(5, editor.RangeList[0].Start);

		// Deleting the whole document keeps the locked line, leaving "\nc\n" with the range
		// starting at 2. A single Undo then restores every removed part and the range start at
		// once.
		editor.Document.DeleteText(DocumentModificationType.UserTyping, 0, editor.Document.Length);
		Assert.Equal("\nc\n", editor.Document.Text);
		Assert.Equal(2, editor.RangeList[0].Start);
		editor.Document.UndoRedo.Undo();
		Assert.Equal("\n\na\nb\nc\nd\n", editor.Document.Text);
		Assert.Equal(5, editor.RangeList[0].Start);
	}

	[Fact]
	public void Section_buttons_unlock_their_section_and_the_command_button_switches_editors()
	{
		using (var form = Open(new ShaderEffectForm(null)))
		{
			var hlsl = Hlsl(form);
			var world = (CheckButton)Field(form, "worldMatrixCheckBox");
			// Checking the section button puts the caret at the start of range 1 and lets typing
			// in. Unchecking it locks the section again, and the line still begins with the x
			// typed before.
			world.Checked = true;
			int start = Start(hlsl, 1);
			Assert.Equal(start, hlsl.Caret.Offset);
			Type(hlsl, "x");
			Assert.StartsWith("x", Line(hlsl, start));
			world.Checked = false;
			Type(hlsl, "y");
			Assert.StartsWith("x", Line(hlsl, start));
		}
		using (var form = Open(new SceneEffectForm(null)))
		{
			var button = (SimpleButton)Field(form, "commandButton");
			// Each click toggles the editors: the first click shows and focuses the command
			// editor, the second hands focus back to the HLSL editor.
			button.PerformClick();
			Assert.True(Command(form).Visible);
			Assert.Same(Command(form), form.ActiveControl);
			button.PerformClick();
			Assert.Same(Hlsl(form), form.ActiveControl);
		}
	}

	[Fact]
	public void Edit_commands_undo_redo_and_use_the_clipboard()
	{
		using (var form = Open(new FxEffectForm(null)))
		{
			var hlsl = Hlsl(form);
			int raised = 0;
			form.UndoRedoChanged += () => raised++;
			// Typing "ab" and the Enter make two undo steps. The first Undo takes back only the
			// line break, and the second leaves nothing more to undo.
			Type(hlsl, "ab\n");
			Assert.True(form.CanUndo);
			form.Undo();
			Assert.Equal("ab", hlsl.Document.Text);
			form.Undo();
			Assert.False(form.CanUndo);
			Assert.True(form.CanRedo);
			form.Redo();
			form.Redo();
			Assert.Equal("ab\n", hlsl.Document.Text);
			Assert.True(raised > 0);

			// Copy before Cut leaves "ab\n" on the real system clipboard, so two pastes double it.
			form.SelectAll();
			form.Copy();
			form.Cut();
			Assert.Equal("", hlsl.Document.Text);
			form.Paste();
			form.Paste();
			Assert.Equal("ab\nab\n", hlsl.Document.Text);

			// The editor leaves the Ctrl+A key-down unhandled.
			Assert.False(Key(hlsl, Keys.Control | Keys.A).Handled);
			Assert.Equal(hlsl.Caret.Offset, hlsl.SelectedView.Selection.StartOffset);
		}
	}

	[Fact]
	public void Right_click_asks_the_form_for_its_context_menu()
	{
		using (var form = Open(new FxEffectForm(null)))
		{
			var hlsl = Hlsl(form);
			Type(hlsl, "float a;\nfloat b;");
			Point? shown = null;
			form.ShowContextMenu += (symbol, location) => shown = location;
			Call(hlsl, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 40, 2, 0));
			Assert.Equal(hlsl.PointToScreen(new Point(40, 2)), shown);
			Assert.Equal(0, hlsl.Document.Lines.IndexOf(hlsl.Caret.Offset));
		}
	}

	[Fact]
	public void Find_highlights_every_match_steps_through_them_and_replaces()
	{
		using (var form = Open(new FxEffectForm(null)))
		{
			var hlsl = Hlsl(form);
			Type(hlsl, "Ab ab\nab");
			// In "Ab ab\nab", true as the second argument also counts the upper-case Ab, giving 3
			// highlights. False counts only the 2 lower-case matches.
			form.Search("ab", true, false);
			Assert.Equal(3, hlsl.findIndicatorLayer.Count);
			form.Search("ab", false, false);
			Assert.Equal(2, hlsl.findIndicatorLayer.Count);

			// A match right at the caret is the next one.
			form.SetSelection(0, 0);
			form.FindNext("ab", true, false);
			Assert.Equal(0, hlsl.SelectedView.Selection.StartOffset);
			form.SetSelection(0, 0);
			// From offset 0 a case-sensitive search skips Ab and selects 3, then 6. A true third
			// argument then searches back from 6 to 3.
			form.FindNext("ab", false, false);
			Assert.Equal("ab", form.GetSelectedText());
			Assert.Equal(3, hlsl.SelectedView.Selection.StartOffset);
			form.FindNext("ab", false, false);
			Assert.Equal(6, hlsl.SelectedView.Selection.StartOffset);
			form.FindNext("ab", true, true);
			Assert.Equal(3, hlsl.SelectedView.Selection.StartOffset);

			// The selected match at 3 becomes xyz. ReplaceAll, ignoring case, then turns Ab and
			// the last ab into c, and its new text at offsets 0 and 6 of "c xyz\nc" is what stays
			// highlighted.
			form.ReplaceNext("ab", "xyz", false, false);
			Assert.Equal("Ab xyz\nab", hlsl.Document.Text);
			form.ReplaceAll("ab", "c", true);
			Assert.Equal("c xyz\nc", hlsl.Document.Text);
			Assert.Equal(new[] { 0, 6 }, new List<SpanIndicator>(hlsl.findIndicatorLayer).ConvertAll(i => i.TextRange.StartOffset));
			// One Undo takes back every change ReplaceAll made.
			form.Undo();
			Assert.Equal("Ab xyz\nab", hlsl.Document.Text);
		}
	}

	[Fact]
	public void The_main_window_find_box_still_searches_the_editor_that_had_the_focus()
	{
		using (var main = new Form { IsMdiContainer = true })
		using (var box = new TextBox())
		{
			main.Controls.Add(box);
			main.Show();
			// The tab is an MDI child of a plain form whose text box takes the focus. DoEvents
			// lets that focus change go through before the search runs.
			var form = Open(new FxEffectForm(null) { MdiParent = main });
			Type(Hlsl(form), "ab ab");
			box.Focus();
			Application.DoEvents();
			form.Search("ab", false, false);
			Assert.Equal(2, Hlsl(form).findIndicatorLayer.Count);
		}
	}

	[Fact]
	public void Comment_out_and_uncomment_the_selected_lines_as_one_undo_step_each()
	{
		using (var form = Open(new FxEffectForm(null)))
		{
			var hlsl = Hlsl(form);
			hlsl.Document.Text = "\ta;\n\t\tb;\n";
			// Offsets 1 to 6 of "\ta;\n\t\tb;\n" touch both lines. "//" goes in after one tab on
			// each line, the smaller indent, so the second line keeps its extra tab after the
			// marker. Offsets 1 to 8 of the commented text again span both lines for
			// CommentOutUndo.
			form.SetSelection(1, 6);
			form.CommentOut();
			Assert.Equal("\t//a;\n\t//\tb;\n", hlsl.Document.Text);
			form.Undo();
			Assert.Equal("\ta;\n\t\tb;\n", hlsl.Document.Text);
			form.Redo();
			form.SetSelection(1, 8);
			form.CommentOutUndo();
			Assert.Equal("\ta;\n\t\tb;\n", hlsl.Document.Text);
		}
	}

	[Fact]
	public void The_caret_row_and_column_are_reported_as_it_moves()
	{
		using (var form = Open(new FxEffectForm(null)))
		{
			var hlsl = Hlsl(form);
			var seen = new List<string>();
			// Rows and columns are zero-based, and one report comes per caret move: five while
			// typing "ab\ncd", then Up keeps column 2 on row 0 and Left goes to column 1.
			form.EditorCarretPositionChanged += (row, column, offset) => seen.Add(row + "," + column);
			Type(hlsl, "ab\ncd");
			Key(hlsl, Keys.Up);
			Key(hlsl, Keys.Left);
			Assert.Equal(new[] { "0,1", "0,2", "1,0", "1,1", "1,2", "0,2", "0,1" }, seen);
		}
	}

	static Color Style(SyntaxEditor editor, string at)
	{
		// Looks at the token at the first occurrence of the text, and returns Color.Empty when the
		// language gives that token no style.
		int offset = editor.Document.Text.IndexOf(at);
		HighlightingStyle style = editor.Document.Language.GetHighlightingStyle(editor.Document.GetTextStream(offset).Token);
		return style == null ? Color.Empty : style.ForeColor;
	}

	[Fact]
	public void Tokens_are_coloured_by_kind_and_inactive_blocks_are_grey()
	{
		using (var form = Open(new FxEffectForm(null)))
		{
			var hlsl = Hlsl(form);
			// ON is defined, so the #ifdef ON block is live and its #else block is grey, as is the
			// #if 0 block. The >> operator must come out as a single token.
			string text = "#define ON 1\nfloat a = 2.5; // note\n#if 0\nint b;\n#endif\n#ifdef ON\nint c;\n#else\nint d;\n#endif\nint e = a >> 1;\n";
			Type(hlsl, text);
			Assert.Equal(Color.DimGray, Style(hlsl, "#define"));
			Assert.Equal(Color.Blue, Style(hlsl, "float"));
			Assert.Equal(Color.Purple, Style(hlsl, "2.5"));
			Assert.Equal(Color.Green, Style(hlsl, "// note"));
			Assert.Equal(Color.LightGray, Style(hlsl, "int b"));
			Assert.Equal(Color.Blue, Style(hlsl, "int c"));
			Assert.Equal(Color.LightGray, Style(hlsl, "int d"));
			TextStream stream = hlsl.Document.GetTextStream(hlsl.Document.Text.IndexOf(">>"));
			Assert.Equal(">>", stream.TokenText);
		}
	}

	[Fact]
	public void A_macro_call_typed_up_to_its_open_parenthesis_lexes()
	{
		using (var form = Open(new FxEffectForm(null)))
		{
			var hlsl = Hlsl(form);
			// Typing stops right after the open parenthesis of a macro call inside #if, and the
			// line must read "#if M(" afterwards.
			Type(hlsl, "#define M(a) a\n#if M(");
			Assert.Equal("#if M(", Line(hlsl, hlsl.Caret.Offset));
		}
	}

	[Fact]
	public void A_function_body_with_inner_blocks_folds_from_the_margin()
	{
		using (var form = Open(new FxEffectForm(null)))
		{
			var hlsl = Hlsl(form);
			Type(hlsl, "int a;\nfloat4 f(float4 p)\n{\nif (p.x > 0)\n{\np = 1;\n}\nreturn p;\n}\nint b;");
			hlsl.SelectedView.FirstVisibleDisplayLineIndex = 0;
			// Offset 9 is on the function header, because "int a;\n" takes offsets 0 to 6. The
			// left click at x 5, one line height plus 2 down, hits the margin beside that header
			// and folds the body, so Down goes straight to "int b;".
			form.SetSelection(9, 9);
			int height = hlsl.SelectedView.DisplayLineHeight;
			Call(hlsl, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, height + 2, 0));
			Key(hlsl, Keys.Down);
			Assert.Equal("int b;", Line(hlsl, hlsl.Caret.Offset));
		}
	}
}
