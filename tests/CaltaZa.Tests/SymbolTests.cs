/*
 * Opens a ShaderEffectForm tab in a shown MainForm and inserts Code as user typing at the start of
 * the editor's range 7. It then checks how the symbol commands behave on the result. Open returns
 * the insertion offset at, and Of maps the n-th whole word of Code to a document offset by adding
 * at. Every offset therefore assumes Code went in unchanged. Private fields and handlers are
 * reached by reflection, and Modal answers the dialogs and message boxes that blocking calls open.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using CaltaZa;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using Xunit;

// Rename, go to definition and find all references on a new pixel-shader tab.
public class SymbolTests
{
	/// <summary>
	/// The code declares one global, two functions with parameters, and two sibling blocks that
	/// each declare their own k. It uses the struct PS_INPUT without declaring it.
	/// </summary>
	const string Code =
		"float g_scale;\n" +
		"float Scale(PS_INPUT i, float v)\n" +
		"{\n" +
		"\tfloat r = v * g_scale + i.Tex.x;\n" +
		"\t{\n" +
		"\t\tfloat k = r;\n" +
		"\t\tr = k * k;\n" +
		"\t}\n" +
		"\t{\n" +
		"\t\tfloat k = 2;\n" +
		"\t\tr += k;\n" +
		"\t}\n" +
		"\treturn r;\n" +
		"}\n" +
		"float Twice(float v)\n" +
		"{\n" +
		"\treturn Scale((PS_INPUT)0, v) * g_scale;\n" +
		"}\n";

	static T Field<T>(object o, string name)
	{
		// Walks up the base types, so fields declared on a base class are found too. Throws
		// MissingFieldException naming the field if none matches.
		for (Type t = o.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
			if (f != null)
			{
				return (T)f.GetValue(o);
			}
		}
		throw new MissingFieldException(name);
	}

	static void Call(object o, string name, params object[] args)
	{
		// Finds the method by name alone, so an overloaded name throws AmbiguousMatchException.
		o.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
	}

	/// <summary>A new pixel-shader tab with Code typed at the start of its declaration section.</summary>
	static ShaderEffectForm Open(MainForm main, out LineReadOnlySyntaxEditor hlsl, out int at)
	{
		var form = new ShaderEffectForm(null);
		form.EffectName = "A";
		Call(main, "AddNewEditorForm", form, ".eff");
		hlsl = Field<LineReadOnlySyntaxEditor>(form, "HlslEditor");
		hlsl.RangeList[7].SetOffset(hlsl);
		at = hlsl.RangeList[7].StartOffset;
		// A false return means nothing was inserted, which would make every offset from Of wrong,
		// so the test stops here.
		Assert.True(hlsl.Document.InsertText(DocumentModificationType.UserTyping, at, Code));
		return form;
	}

	/// <summary>Offset of the n-th word name in Code, in the document.</summary>
	static int Of(int at, string name, int n = 0)
	{
		// Of(at, "g_scale") is the declaration, n = 1 the use in "v * g_scale" and n = 2 the use
		// in Twice.
		return at + System.Text.RegularExpressions.Regex.Matches(Code, @"\b" + name + @"\b")[n].Index;
	}

	static void RightClick(MainForm main, EditorForm form, int offset)
	{
		// A collapsed selection puts the caret at offset before the context-menu handler is
		// invoked directly.
		form.SetSelection(offset, offset);
		Call(form, "HlslSyntaxEditor_ContextMenuRequested", Field<LineReadOnlySyntaxEditor>(form, "HlslEditor"), new ContextMenuRequestEventArgs(Point.Empty));
		// The menu is closed right away; the callers then read the commands' Enabled state.
		Field<ContextMenuStrip>(main, "editContextMenuStrip").Close();
	}

	static bool[] Commands(MainForm main)
	{
		// The order is rename, go to definition, then find all references.
		return new[] { "renameToolStripMenuItem", "goToDefinitionToolStripMenuItem", "findAllReferencesToolStripMenuItem" }
			.Select(n => Field<ToolStripMenuItem>(main, n).Enabled).ToArray();
	}

	/// <summary>Runs action, answering the first modal window it opens with answer.</summary>
	static void Modal(Action action, Action<Form> answer)
	{
		// The timer ticks through the modal loop that action runs, checking every 50 ms for any
		// form with Modal set. It stops before answering so answer runs only once. If no modal
		// form opens, action simply returns.
		var timer = new Timer { Interval = 50 };
		timer.Tick += (o, e) =>
		{
			Form modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
			if (modal != null)
			{
				timer.Stop();
				answer(modal);
			}
		};
		timer.Start();
		action();
		timer.Dispose();
	}

	[Fact]
	public void Right_click_enables_the_symbol_commands_on_a_declared_name_only()
	{
		using (var main = new MainForm())
		{
			main.Show();
			LineReadOnlySyntaxEditor hlsl;
			int at;
			var form = Open(main, out hlsl, out at);
			// Two characters past the start of the word, so the caret sits inside the name and not
			// only at its start.
			RightClick(main, form, Of(at, "g_scale", 1) + 2);
			Assert.Equal(new[] { true, true, true }, Commands(main));
			RightClick(main, form, Of(at, "return"));
			Assert.Equal(new[] { false, false, false }, Commands(main));
			// at + Code.IndexOf("\t{") is the tab before the first inner block, which is blank
			// space.
			RightClick(main, form, at + Code.IndexOf("\t{"));
			Assert.Equal(new[] { false, false, false }, Commands(main));
		}
	}

	[Fact]
	public void Go_to_definition_selects_the_declaration_of_a_global_local_parameter_function_and_member()
	{
		using (var main = new MainForm())
		{
			main.Show();
			LineReadOnlySyntaxEditor hlsl;
			int at;
			var form = Open(main, out hlsl, out at);
			string text = hlsl.Document.Text;
			// The declaration of Tex lies in the tab's template text inside struct PS_INPUT, not
			// in Code.
			int member = text.IndexOf("Tex", text.IndexOf("struct PS_INPUT"));
			// Each case holds the caret offset, the expected selection start and the name whose
			// length gives the selection end. Occurrence 4 of r is the one in "return r".
			var cases = new[]
			{
				Tuple.Create(Of(at, "g_scale", 1), Of(at, "g_scale"), "g_scale"),
				Tuple.Create(Of(at, "r", 4), Of(at, "r"), "r"),
				Tuple.Create(Of(at, "v", 1), Of(at, "v"), "v"),
				Tuple.Create(Of(at, "Scale", 1), Of(at, "Scale"), "Scale"),
				Tuple.Create(Of(at, "Tex"), member, "Tex"),
			};
			foreach (var c in cases)
			{
				form.SetSelection(c.Item1, c.Item1);
				form.GotoDefinition();
				Assert.Equal(Tuple.Create(c.Item2, c.Item2 + c.Item3.Length), Tuple.Create(hlsl.SelectedView.Selection.StartOffset, hlsl.SelectedView.Selection.EndOffset));
			}
		}
	}

	[Fact]
	public void Find_all_references_fills_the_panel_and_a_double_click_selects_the_use()
	{
		using (var main = new MainForm())
		{
			main.Show();
			LineReadOnlySyntaxEditor hlsl;
			int at;
			var form = Open(main, out hlsl, out at);
			RightClick(main, form, Of(at, "g_scale"));
			Field<ToolStripMenuItem>(main, "findAllReferencesToolStripMenuItem").PerformClick();
			var tree = Field<TreeList>(main, "symbolTreeList");
			var root = tree.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Single();
			// The count covers the two uses of g_scale, not its declaration.
			Assert.Equal("float g_scale (2 references)", root.GetDisplayText(0));
			var line = hlsl.Document.OffsetToPosition(Of(at, "g_scale", 2)).Line;
			var children = root.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().ToList();
			// The second child is the use in Twice. Its column is 1-based and counts the leading
			// tab as one character: g_scale starts at index 32 of "\treturn Scale((PS_INPUT)0, v)
			// * g_scale;", which gives column 33. The line number is 1-based and padded to three
			// places.
			Assert.Equal("(" + (line + 1).ToString().PadLeft(3) + ", 33): return Scale((PS_INPUT)0, v) * g_scale;", children[1].GetDisplayText(0));

			// The caret is moved away first, so the selection checked below can only come from the
			// double-click.
			form.SetSelection(0, 0);
			// Scans down the tree at x = 60 for a point whose hit test lands on a cell of that
			// child.
			Point p = Enumerable.Range(0, tree.Height).Select(y => new Point(60, y))
				.First(q => tree.CalcHitInfo(q).Node == children[1] && tree.CalcHitInfo(q).HitInfoType == HitInfoType.Cell);
			Call(tree, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, p.X, p.Y, 0));
			Assert.Equal(Of(at, "g_scale", 2), hlsl.SelectedView.Selection.StartOffset);
			Assert.Equal(Of(at, "g_scale", 2) + "g_scale".Length, hlsl.SelectedView.Selection.EndOffset);

			// On blank space there is nothing to list, and the panel keeps the last list.
			form.SetSelection(at + Code.IndexOf("\t{"), at + Code.IndexOf("\t{"));
			Field<ToolStripMenuItem>(main, "findAllReferencesToolStripMenuItem").PerformClick();
			Assert.Same(root, tree.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Single());
		}
	}

	[Fact]
	public void Rename_replaces_every_reference_in_one_undo_step_and_is_refused_on_locked_lines()
	{
		using (var main = new MainForm())
		{
			main.Show();
			LineReadOnlySyntaxEditor hlsl;
			int at;
			var form = Open(main, out hlsl, out at);
			string before = hlsl.Document.Text;
			// Occurrence 1 of Scale is the call in Twice. The rename dialog lists two entries for
			// it.
			form.SetSelection(Of(at, "Scale", 1), Of(at, "Scale", 1));
			string[] listed = null;
			Modal(form.Rename, dialog =>
			{
				listed = Field<ListBoxControl>(dialog, "referenceListBoxControl").Items.Cast<object>().Select(i => i.ToString()).ToArray();
				Field<TextEdit>(dialog, "renameTextEdit").Text = "Gain";
				Field<SimpleButton>(dialog, "okButton").PerformClick();
			});
			Assert.Equal(2, listed.Length);
			// Both "Scale(" occurrences become "Gain(", while g_scale stays the same because the
			// match is case-sensitive.
			Assert.Equal(before.Replace("Scale(", "Gain("), hlsl.Document.Text);
			// A single Undo restores the whole text, so the rename counts as one step.
			form.Undo();
			Assert.Equal(before, hlsl.Document.Text);

			// S_WorldMatrix is declared and used on locked template lines.
			int locked = before.IndexOf("S_WorldMatrix;", before.IndexOf("GetWorldMatrix"));
			form.SetSelection(locked, locked);
			string message = null;
			Modal(form.Rename, box =>
			{
				// Mono's message box keeps its text in this field.
				message = Field<string>(box, "msgbox_text");
				box.Close();
			});
			// The message box must show the resource text, and the document must stay unchanged.
			Assert.Equal(CaltaZa.Properties.Resources.CanNotRenameMessage, message);
			Assert.Equal(before, hlsl.Document.Text);

			// On blank space there is nothing to rename.
			form.SetSelection(at + Code.IndexOf("\t{"), at + Code.IndexOf("\t{"));
			form.Rename();
			Assert.Equal(before, hlsl.Document.Text);
		}
	}

	[Fact]
	public void References_of_a_local_stay_inside_the_block_that_declares_it()
	{
		using (var main = new MainForm())
		{
			main.Show();
			LineReadOnlySyntaxEditor hlsl;
			int at;
			var form = Open(main, out hlsl, out at);
			// Occurrence 1 of k is the first use in "r = k * k". The second block's k must not be
			// included.
			form.SetSelection(Of(at, "k", 1), Of(at, "k", 1));
			var refs = form.FindAllReferences();
			Assert.Equal(new[] { Of(at, "k"), Of(at, "k", 1), Of(at, "k", 2) }, refs.Select(r => r.StartOffset));
			// The first entry is the declaration, and it carries the header text.
			Assert.Equal("float k (2 references)", refs[0].Text);
		}
	}

	[Fact]
	public void References_of_a_struct_member_include_its_uses_in_functions()
	{
		using (var main = new MainForm())
		{
			main.Show();
			LineReadOnlySyntaxEditor hlsl;
			int at;
			var form = Open(main, out hlsl, out at);
			form.SetSelection(Of(at, "Tex"), Of(at, "Tex"));
			var refs = form.FindAllReferences();
			// Skips the declaration entry. Occurrence 0 of Tex in Code is the use "i.Tex.x" inside
			// Scale.
			Assert.Contains(Of(at, "Tex"), refs.Skip(1).Select(r => r.StartOffset));
		}
	}
}
