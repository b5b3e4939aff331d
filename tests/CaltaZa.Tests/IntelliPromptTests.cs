/*
 * Exercises the HLSL editor's completion list, parameter info, quick info and Enter indentation by
 * invoking its protected key handlers and private helpers through reflection. Tests place the
 * caret at a template section with At and type there. Range 7 takes declarations, and range 11
 * takes statements, as the listed locals and the return keyword show. The open member list is read
 * through its private Items and Shown members, where Shown holds the indexes of the items left
 * after filtering.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using CaltaZa;
using CaltaZa.Properties;
using Xunit;

// Completion, parameter info, quick info and auto-indent in the HLSL editor of a new pixel-shader tab.
public class IntelliPromptTests
{
	static object Get(object o, string name)
	{
		// Asks each type, from the runtime type upward, for a non-public field and then a
		// non-public property of that name. Public members are not searched.
		for (Type t = o.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
			if (f != null)
			{
				return f.GetValue(o);
			}
			PropertyInfo p = t.GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance);
			if (p != null)
			{
				return p.GetValue(o);
			}
		}
		throw new MissingMemberException(name);
	}

	static object Call(object o, string name, params object[] args)
	{
		// The runtime types of the arguments choose the overload, so an int argument finds a
		// method that takes an int. The search climbs base types until a match is found.
		Type[] types = args.Select(a => a.GetType()).ToArray();
		for (Type t = o.GetType(); ; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, types, null);
			if (m != null)
			{
				return m.Invoke(o, args);
			}
		}
	}

	/// <summary>A new pixel-shader tab, shown, its HLSL editor focused.</summary>
	static ShaderEffectForm Open(out LineReadOnlySyntaxEditor hlsl)
	{
		var form = new ShaderEffectForm(null);
		form.Text = form.Caption = "test";
		form.Show();
		form.ActivateEditor();
		hlsl = (LineReadOnlySyntaxEditor)Get(form, "HlslEditor");
		return form;
	}

	/// <summary>Puts the caret at the start of an editable section.</summary>
	static void At(ShaderEffectForm form, LineReadOnlySyntaxEditor hlsl, int range)
	{
		// SetOffset is run before StartOffset is read, and the selection is collapsed to that
		// single offset.
		hlsl.RangeList[range].SetOffset(hlsl);
		form.SetSelection(hlsl.RangeList[range].StartOffset, hlsl.RangeList[range].StartOffset);
	}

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

	static void Key(SyntaxEditor editor, Keys keys)
	{
		Call(editor, "OnKeyDown", new KeyEventArgs(keys));
	}

	/// <summary>The texts the open member list shows.</summary>
	static List<string> Listed(SyntaxEditor editor)
	{
		Assert.True(editor.IntelliPrompt.MemberList.Visible);
		var items = (List<IntelliPromptMemberListItem>)Get(editor.IntelliPrompt.MemberList, "Items");
		// Maps each shown index to its item's text, in the order of Shown.
		return ((List<int>)Get(editor.IntelliPrompt.MemberList, "Shown")).ConvertAll(i => items[i].Text);
	}

	static string Line(SyntaxEditor editor)
	{
		return editor.Document.Lines[editor.Document.OffsetToPosition(editor.Caret.Offset).Line].Text;
	}

	[Fact]
	public void Ctrl_Space_lists_what_fits_the_place_typing_narrows_and_Enter_puts_the_item_in()
	{
		LineReadOnlySyntaxEditor hlsl;
		using (var form = Open(out hlsl))
		{
			At(form, hlsl, 7);
			Key(hlsl, Keys.Control | Keys.Space);
			Assert.Contains("SamplerState", Listed(hlsl));
			Assert.Contains("technique11", Listed(hlsl));
			Type(hlsl, "float4");
			// Typing float4 narrows the list to the three entries that begin with it, and the
			// selected entry's description is in Japanese.
			Assert.Equal(new[] { "float4", "float4x3", "float4x4" }, Listed(hlsl));
			Assert.Contains("ベクトル", hlsl.IntelliPrompt.MemberList.SelectedItem.Description);
			Key(hlsl, Keys.Escape);

			Type(hlsl, " g;\nSamplerState s\n{\n");
			Key(hlsl, Keys.Control | Keys.Space);
			Assert.Contains("AddressU", Listed(hlsl));
			Type(hlsl, "Fi");
			// Inside the sampler block, "Fi" plus Enter puts in Filter at the tab indent of the
			// new line. After " = " the list offers filter values, and typing the semicolon leaves
			// no list open.
			Key(hlsl, Keys.Enter);
			Assert.Equal("\tFilter", Line(hlsl));
			Type(hlsl, " = ");
			Key(hlsl, Keys.Control | Keys.Space);
			Assert.Contains("Min_Mag_Mip_Linear", Listed(hlsl));
			Type(hlsl, "Min_Mag_Mip_L;\n};");
			Assert.False(hlsl.IntelliPrompt.MemberList.Visible);

			At(form, hlsl, 11);
			Type(hlsl, "float loc = 1;\n");
			Key(hlsl, Keys.Control | Keys.Space);
			// In the code section the list holds the local just declared, template names and
			// built-ins. Assert.Subset checks that these five are among them.
			Assert.Subset(new HashSet<string>(Listed(hlsl)), new HashSet<string> { "loc", "S_PSInput", "S_DynamicFov", "lerp", "return" });
		}
	}

	[Fact]
	public void A_dot_lists_struct_members_vector_swizzles_and_texture_methods()
	{
		LineReadOnlySyntaxEditor hlsl;
		using (var form = Open(out hlsl))
		{
			At(form, hlsl, 11);
			Type(hlsl, "Color = S_PSInput.");
			Assert.Contains("Tex", Listed(hlsl));
			Type(hlsl, "Color;\nColor.");
			Assert.Equal(new[] { "rgba", "xyzw" }, Listed(hlsl));
			Type(hlsl, "a = 1;\nColor = ObjectTexture.");
			Assert.Contains("SampleLevel", Listed(hlsl));
		}
	}

	[Fact]
	public void A_colon_after_a_parameter_or_a_variable_lists_semantics()
	{
		LineReadOnlySyntaxEditor hlsl;
		using (var form = Open(out hlsl))
		{
			At(form, hlsl, 7);
			Type(hlsl, "float4 g_color :");
			// Typing the colon adds a space after it and opens the semantics list, for a global
			// and for a function parameter alike.
			Assert.Equal("float4 g_color : ", Line(hlsl));
			Assert.Contains("DIFFUSE", Listed(hlsl));
			Type(hlsl, "DIFFUSE;\nfloat4 F(float4 p :");
			Assert.Contains("SV_POSITION", Listed(hlsl));
		}
	}

	[Fact]
	public void An_opening_parenthesis_shows_the_parameters_and_the_bold_one_follows_the_commas()
	{
		LineReadOnlySyntaxEditor hlsl;
		using (var form = Open(out hlsl))
		{
			var images = new List<string>();
			// Records each tip image the parameter info asks for.
			hlsl.IntelliPromptTipImageRequested += (o, e) => images.Add(e.Source);
			IntelliPromptParameterInfo info = hlsl.IntelliPrompt.ParameterInfo;
			At(form, hlsl, 11);
			Type(hlsl, "Color = lerp(");
			Assert.True(info.Visible);
			Assert.Contains("lerp</span>(<b>float x</b>, float y, float s)<br/>", info.Info[0]);
			Assert.Contains("Method_636", images);
			Type(hlsl, "Color, dot(Color, Color), ");
			// Two top-level commas make the third parameter bold, and the comma inside dot(...) is
			// not counted. The closing parenthesis then hides the tip.
			Assert.Equal(2, info.ParameterIndex);
			Assert.Contains("<b>float s</b>", info.Info[0]);
			Type(hlsl, "0.5)");
			Assert.False(info.Visible);
		}
	}

	[Fact]
	public void Hovering_a_built_in_function_a_variable_or_a_type_shows_its_quick_info()
	{
		LineReadOnlySyntaxEditor hlsl;
		using (var form = Open(out hlsl))
		{
			Func<string, string> hover = word =>
			{
				// Finds the word after the template's PS header and takes the caret point one
				// character into it. It then moves up half a line so the hover falls on the text,
				// and returns the quick info markup, or null when none is shown.
				int offset = hlsl.Document.Text.IndexOf(word, hlsl.Document.Text.IndexOf("float4 PS("));
				form.SetSelection(offset, offset);
				var below = (Point)Call(hlsl, "CaretPoint", offset + 1);
				Call(hlsl, "Hover", new Point(below.X, below.Y - hlsl.SelectedView.DisplayLineHeight / 2));
				return hlsl.IntelliPrompt.QuickInfo.Visible ? hlsl.IntelliPrompt.QuickInfo.Markup : null;
			};
			Assert.Contains("lerp</span>(float x, float y, float s)", hover("lerp("));
			Assert.Contains("(" + Resources.LocalVariable + ")", hover("spherecolor"));
			Assert.Contains("ベクトル", hover("float4 texColor"));
		}
	}

	[Fact]
	public void Enter_after_a_brace_indents_and_a_closing_brace_lines_up_with_its_opening_one()
	{
		LineReadOnlySyntaxEditor hlsl;
		using (var form = Open(out hlsl))
		{
			At(form, hlsl, 7);
			Type(hlsl, "cbuffer B\n{\n");
			// Enter after an opening brace indents the new line by one tab, and typing the closing
			// brace drops that indent.
			Assert.Equal("\t", Line(hlsl));
			Type(hlsl, "float b;\n}");
			Assert.Equal("}", Line(hlsl));
		}
		// An opening brace on the document's first line.
		using (var fx = new FxEffectForm(null))
		{
			fx.Show();
			fx.ActivateEditor();
			hlsl = (LineReadOnlySyntaxEditor)Get(fx, "HlslEditor");
			// The closing brace takes the two-space indent of the line that holds its opening
			// brace.
			Type(hlsl, "  void f() {\nreturn;\n}");
			Assert.Equal("  }", Line(hlsl));
		}
	}
}
