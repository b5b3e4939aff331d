/*
 * Drives MainForm as a user would, but through reflection into its private fields and methods. A
 * test adds a new editor tab the way File > New does, types or replaces text, clicks Tool >
 * Compile in the menu strip, and then checks the message log, the error tree list and where a
 * double click on an error moves the selection. The last two tests call the static parsing and
 * command-compile methods directly, with no form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using CaltaZa;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using Xunit;

// Tool > Compile: the HLSL and command passes, the message log, the error list and its navigation.
public class CompileTests
{
	/// <summary>
	/// Walks up from the runtime type because private fields of a base class are not returned for a
	/// derived type. The loop stops only on a hit, so a misspelt name ends in an exception once the
	/// walk passes object, and that fails the test.
	/// </summary>
	static T Field<T>(object owner, string name)
	{
		for (Type t = owner.GetType(); ; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
			if (f != null) return (T)f.GetValue(owner);
		}
	}

	/// <summary>
	/// Single throws unless exactly one menu strip and exactly one Tool item exist, so a changed
	/// menu fails here rather than clicking the wrong item.
	/// </summary>
	static void Compile(MainForm main)
	{
		var strip = Field<BarDockControl>(main, "barDockControlTop").Controls.OfType<MenuStrip>().Single();
		var tool = strip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Tool");
		tool.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "Compile").PerformClick();
	}

	// What File > New does once its dialog returns.
	static EditorForm Add(MainForm main, EditorForm form)
	{
		form.EffectName = form.EffectTypeName;
		typeof(MainForm).GetMethod("AddNewEditorForm", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { form, ".eff" });
		return form;
	}

	// Types the text at the editor's caret.
	static void Type(SyntaxEditor editor, string text)
	{
		var press = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
		foreach (char c in text)
		{
			press.Invoke(editor, new object[] { new KeyPressEventArgs(c) });
		}
	}

	// Double-clicks the first row of the error list, below its column header.
	static void DoubleClickFirstError(MainForm main)
	{
		var tree = Field<TreeList>(main, "errorTreeList");
		// Repeats the stub TreeList's row height. Its header is one row plus 2 pixels, so the
		// point goes half a row below that. With a font height of 13, the row is 18, the header
		// ends at 20 and y is 29, inside the first row. At x 100 the point lies past the 36-pixel
		// indent, button and image of a root node.
		int row = Math.Max(tree.Font.Height + 4, 18);
		typeof(MainForm).GetMethod("errorTreeList_MouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(main, new object[] { tree, new MouseEventArgs(MouseButtons.Left, 2, 100, row + 2 + row / 2, 0) });
	}

	[Fact]
	public void Compile_logs_each_pass_of_a_new_tab_of_every_type_as_successful()
	{
		using (var main = new MainForm())
		{
			main.Show();
			var log = Field<MemoEdit>(main, "messageMemoEdit");
			foreach (var form in new EditorForm[] { new ShaderEffectForm(null), new SceneEffectForm(null), new ObjectEffectForm(null), new SelfShadowEffectForm(null), new VertexShaderEffectForm(null), new FxEffectForm(null) })
			{
				Add(main, form);
				Compile(main);
				// Only forms with the command script enabled run the second, command pass.
				int passes = form.IsCommandEnable ? 2 : 1;
				// Only the text before the first placeholder is known in advance, so only that
				// prefix is matched.
				Assert.StartsWith(CaltaZa.Properties.Resources.CompileStartMessage.Split('{')[0], log.Text);
				Assert.Contains(form.Text + ": Compiling HLSL...successful.", log.Text);
				Assert.Equal(passes == 2, log.Text.Contains(form.Text + ": Compiling Command...successful."));
				// The result line is formatted with the pass count in its first two slots and 0 in
				// its third, as this run is expected to produce.
				Assert.Contains(string.Format(CaltaZa.Properties.Resources.CompileResultMessage, passes, passes, 0), log.Text);
				Assert.Equal(CaltaZa.Properties.Resources.CompileEndMessageOnStatusBar, Field<BarStaticItem>(main, "informationStaticItem").Caption);
			}
		}
	}

	[Fact]
	public void An_unbalanced_brace_fails_is_listed_marked_and_selected_on_double_click()
	{
		using (var main = new MainForm())
		{
			main.Show();
			var form = Add(main, new ShaderEffectForm(null));
			var hlsl = Field<LineReadOnlySyntaxEditor>(form, "HlslEditor");
			Type(hlsl, "{");
			Compile(main);
			Assert.Contains("Compiling HLSL...failed.", Field<MemoEdit>(main, "messageMemoEdit").Text);
			Assert.True(Field<DockPanel>(main, "compileDockPanel").Visible);
			var node = Field<TreeList>(main, "errorTreeList").Nodes.Single();
			Assert.Equal(0, node.StateImageIndex);
			// The brace left open is the function's, now matched by the typed one.
			var error = (ErrorMessage)node.Tag;
			// The error's Row and Column are 1-based, while DocumentPosition is 0-based, hence the
			// two subtractions.
			int at = hlsl.Document.PositionToOffset(new DocumentPosition(error.Row - 1, error.Column - 1));
			Assert.Equal("{", hlsl.Document.GetSubstring(at, 1));
			Assert.True(hlsl.errorIndicatorLayer.Contains(at));
			// Moving the caret to the start first lets the later assertion show that the double
			// click moved the selection.
			form.SetSelection(0, 0);
			DoubleClickFirstError(main);
			Assert.Equal(at, hlsl.SelectedView.Selection.StartOffset);
		}
	}

	[Fact]
	public void An_undefined_name_fails_the_command_pass_and_double_click_opens_the_command_editor_there()
	{
		using (var main = new MainForm())
		{
			main.Show();
			var form = Add(main, new SceneEffectForm(null));
			// The command editor is selected only to edit its text. The HLSL editor is then
			// selected again, so the later check that the command editor is visible shows the
			// double click switched editors.
			form.SelectEditor(EditorType.Command);
			form.ReplaceAll("Context.DrawScene();", "Undefined();", false);
			form.SelectEditor(EditorType.HLSL);
			Compile(main);
			Assert.Contains("Compiling Command...failed.", Field<MemoEdit>(main, "messageMemoEdit").Text);
			var error = (ErrorMessage)Field<TreeList>(main, "errorTreeList").Nodes.Single().Tag;
			Assert.Equal(EditorType.Command, error.EditorType);
			Assert.Contains("Undefined", error.Message);
			DoubleClickFirstError(main);
			var command = Field<LineReadOnlySyntaxEditor>(form, "commandEditor");
			Assert.True(command.Visible);
			int at = command.SelectedView.Selection.StartOffset;
			Assert.Equal("Undefined();", command.Document.GetSubstring(at, "Undefined();".Length));
		}
	}

	[Fact]
	public void Compiler_lines_become_errors_and_warnings_and_other_lines_are_skipped()
	{
		// The middle line has no "(row,col)" part and is dropped. In the first line the column
		// range "5-9" keeps only its start, 5.
		var messages = CaltaZa.Compile.ParseEffectMessage("C:\\fx\\a.fx(3,5-9): warning X3206: implicit truncation\ncompilation failed; no code produced\nunknown(10,2): error X3004: undeclared identifier 'q'\n");
		Assert.Equal(2, messages.Count);
		Assert.Equal(new object[] { 3, 5, ErrorType.Warning, "implicit truncation" }, new object[] { messages[0].Row, messages[0].Column, messages[0].ErrorType, messages[0].Message });
		Assert.Equal(new object[] { 10, 2, ErrorType.Error, "undeclared identifier 'q'", EditorType.HLSL }, new object[] { messages[1].Row, messages[1].Column, messages[1].ErrorType, messages[1].Message, messages[1].EditorType });
		Assert.Equal("unknown(10,2): error X3004: undeclared identifier 'q'", messages[1].OriginalMessage);
	}

	[Fact]
	public void A_command_script_with_an_error_returns_false_with_its_row_and_column()
	{
		// In "    int x = y;", four spaces and "int x = " put the y at column 13 of row 3, both
		// 1-based. CS0103 is the C# compiler's code for a name that does not exist in the current
		// context.
		Assert.False(CaltaZa.Compile.CompileCommand("public class Script\n{\n    int x = y;\n}\n", out List<ErrorMessage> messages));
		var error = messages.Single();
		Assert.Equal(new object[] { 3, 13, ErrorType.Error, EditorType.Command }, new object[] { error.Row, error.Column, error.ErrorType, error.EditorType });
		Assert.Contains("CS0103", error.OriginalMessage);
	}
}
