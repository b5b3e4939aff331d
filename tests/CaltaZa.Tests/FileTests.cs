/*
 * Drives the main window against real effect files. Each test instance gets its own temporary
 * folder, created in the constructor and deleted with its contents in Dispose, and writes its
 * files there in code page 932. Files are opened by invoking the private OpenFile, as File > Open
 * does once its dialog returns. Menu commands are clicked by their text in the File menu, and save
 * prompts are answered by a timer that waits for the SaveDialog and presses one of its buttons.
 * The reader tests call EffectFunctions.ParseEffectFile directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using CaltaZa;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors;
using EffectScript;
using Xunit;

// Effect files: open, save, the close and exit prompts, the properties panel, and the host's reader.
public class FileTests : IDisposable
{
	/// <summary>
	/// A GUID in the name keeps the folders of separate test instances apart.
	/// </summary>
	readonly string dir = Path.Combine(Path.GetTempPath(), "caltaza-files-" + Guid.NewGuid().ToString("N"));

	public FileTests()
	{
		Directory.CreateDirectory(dir);
	}

	public void Dispose()
	{
		Directory.Delete(dir, true);
	}

	static T Field<T>(object owner, string name)
	{
		// Only fields declared on the owner's runtime type are found, not those on its base types.
		return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}

	static void Click(MainForm form, string item)
	{
		// Single throws unless there is exactly one menu strip, one File item and one item with
		// the given text, so a renamed command fails the test.
		var strip = Field<BarDockControl>(form, "barDockControlTop").Controls.OfType<MenuStrip>().Single();
		var file = strip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "File");
		file.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == item).PerformClick();
	}

	// What File > Open does once its dialog returns a name.
	static EditorForm Open(MainForm form, string path)
	{
		return (EditorForm)typeof(MainForm).GetMethod("OpenFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { path });
	}

	// Presses a button of the next save prompt once it shows.
	static void Answer(string button)
	{
		// The Windows Forms timer ticks on the UI thread's message loop, and it is armed before
		// the call that shows the prompt. Ticks before the dialog exists do nothing, and the timer
		// stops before clicking, so it answers only one prompt.
		var timer = new Timer { Interval = 50 };
		timer.Tick += (o, e) =>
		{
			var dlg = Application.OpenForms.OfType<SaveDialog>().FirstOrDefault();
			if (dlg == null) return;
			timer.Stop();
			Field<SimpleButton>(dlg, button).PerformClick();
		};
		timer.Start();
	}

	string Write(string name, string text)
	{
		string path = Path.Combine(dir, name);
		// The non-ASCII name, description and code reach the reader as bytes of code page 932.
		File.WriteAllBytes(path, Encoding.GetEncoding(932).GetBytes(text));
		return path;
	}

	static string Header(string type)
	{
		// The description spans a CRLF and holds "<two>", which the properties test expects back
		// verbatim.
		return "<Effect/>\r\n<Type>" + type + "</Type>\r\n<Name>名前</Name>\r\n<Author>me</Author>\r\n<Version>1.2</Version>\r\n<Description>one\r\n<two></Description>\r\n";
	}

	// One file of each type; "marker" stands in an editable section of each of its editors.
	string[] WriteAllTypes()
	{
		// Other tests rely on this order: index 0 is the pixel shader, 3 the self-shadow with an
		// empty Declare, 4 the vertex shader and 5 the raw .fx file without the header.
		const string commands = "<CommandDeclare>    int marker;</CommandDeclare>\r\n<CommandInitialize>        marker = 1;</CommandInitialize>\r\n<RenderCommands>        marker++;</RenderCommands>\r\n";
		return new[]
		{
			Write("ps.eff", Header("PixelShader") + "<DrawEdge>False</DrawEdge>\r\n<DrawSelfShadow>True</DrawSelfShadow>\r\n<WorldMatrix>    return S_WorldMatrix * 2;</WorldMatrix>\r\n<Declare>float4 marker;</Declare>\r\n<Code>\tColor *= marker;</Code>\r\n"),
			Write("scene.eff", Header("Scene") + commands + "<Code>float4 marker;\r\n</Code>"),
			Write("object.eff", Header("Object") + commands + "<Code>float4 marker;\r\n</Code>"),
			Write("shadow.eff", Header("SelfShadow") + "<Declare></Declare>\r\n<Code>\t\tColor.rgb *= marker.rgb;</Code>\r\n" + commands),
			Write("vertex.eff", Header("VertexShader") + "<Code>    Out.Pos = marker;</Code>\r\n"),
			Write("raw.fx", "float4 marker; // 日本\r\n"),
		};
	}

	[Fact]
	public void Open_shows_each_type_in_a_tab_of_its_type_and_activates_a_file_already_open()
	{
		var paths = WriteAllTypes();
		using (var main = new MainForm())
		{
			main.Show();
			var forms = paths.Select(p => Open(main, p)).ToArray();
			// The type follows the Type tag, and a file without the effect header opens as Fx.
			Assert.Equal(new[] { "PixelShader", "Scene", "Object", "SelfShadow", "VertexShader", "Fx" }, forms.Select(f => f.EffectTypeName));
			Assert.All(forms, f => Assert.Contains("marker", f.GetHlslText()));
			Assert.All(forms.Where(f => f.IsCommandEnable), f => Assert.Contains("marker++;", f.GetCommandText()));
			Assert.Contains("S_WorldMatrix * 2;", forms[0].GetHlslText());
			// An empty section stays empty rather than falling back to the template.
			Assert.DoesNotContain("#define SELFSHADOW_VSNAME", forms[3].GetHlslText());
			Assert.Equal("ps.eff", forms[0].Text);
			// Opening a path that is already open returns the same tab and adds no document, so
			// the count stays 6 and that tab becomes active.
			Assert.Same(forms[0], Open(main, paths[0]));
			var view = Field<DocumentManager>(main, "codeDocumentManager").View;
			Assert.Equal(6, view.Documents.Count);
			Assert.Same(forms[0], view.ActiveDocument.Form);
		}
	}

	[Fact]
	public void Save_all_writes_every_tab_and_each_opens_again_with_the_same_text_and_properties()
	{
		var paths = WriteAllTypes();
		string[] saved;
		using (var main = new MainForm())
		{
			main.Show();
			var forms = paths.Select(p => Open(main, p)).ToArray();
			// The replacement goes into both the command and HLSL editors of each tab, so every
			// tab is marked changed before Save All.
			foreach (var f in forms)
			{
				f.Activate();
				f.SelectEditor(EditorType.Command);
				f.ReplaceAll("marker", "saved", false);
				f.SelectEditor(EditorType.HLSL);
				f.ReplaceAll("marker", "saved", false);
				Assert.EndsWith("*", f.Text);
			}
			Click(main, "Save All");
			Assert.All(forms, f => Assert.DoesNotContain("*", f.Text));
			// The text and all properties are captured before this window closes, then compared
			// with what a fresh window reads from the saved files.
			saved = forms.Select(f => f.GetHlslText() + f.GetCommandText() + f.EffectName + f.Author + f.Version + f.Description + f.Edge + f.SelfShadow).ToArray();
		}
		using (var main = new MainForm())
		{
			main.Show();
			var forms = paths.Select(p => Open(main, p)).ToArray();
			Assert.Equal(saved, forms.Select(f => f.GetHlslText() + f.GetCommandText() + f.EffectName + f.Author + f.Version + f.Description + f.Edge + f.SelfShadow));
			Assert.All(forms, f => Assert.DoesNotContain("marker", f.GetHlslText() + f.GetCommandText()));
		}
	}

	[Fact]
	public void Closing_a_changed_tab_asks_to_save_and_exit_asks_for_each_changed_tab()
	{
		var paths = WriteAllTypes();
		// Not in a using block, because Exit disposes the window itself.
		var main = new MainForm();
		main.Show();
		var fx = Open(main, paths[5]);
		fx.ReplaceAll("marker", "edited", false);
		// Cancel keeps the tab open. The next Close, answered with Save, writes the file and
		// disposes the tab. Each Answer is armed just before the Close it is meant for.
		Answer("cancelButton");
		fx.Close();
		Assert.False(fx.IsDisposed);
		Answer("saveButton");
		fx.Close();
		Assert.True(fx.IsDisposed);
		Assert.Contains("edited", File.ReadAllText(paths[5]));
		var vs = Open(main, paths[4]);
		vs.ReplaceAll("marker", "dropped", false);
		// Don't Save on exit closes the window and leaves the file on disk with its old text.
		Answer("notSaveButton");
		Click(main, "Exit");
		Assert.True(main.IsDisposed);
		Assert.Contains("marker", File.ReadAllText(paths[4]));
	}

	[Fact]
	public void Properties_panel_edits_the_active_tab_and_the_values_come_back_from_the_file()
	{
		var paths = WriteAllTypes();
		using (var main = new MainForm())
		{
			main.Show();
			var ps = Open(main, paths[0]);
			// The panel shows the active tab's values as read from the file, including the
			// multi-line description.
			Assert.Equal("名前", Field<TextEdit>(main, "effectNameTextEdit").Text);
			Assert.Equal(ps.EffectTypeDisplayName, Field<LabelControl>(main, "effectTypeLabel").Text);
			Assert.Equal("one\r\n<two>", Field<MemoEdit>(main, "descriptionMemoEdit").Text);
			Assert.False(Field<CheckEdit>(main, "edgeCheckEdit").Checked);
			Field<TextEdit>(main, "versionTextEdit").Text = "2.0";
			Field<TextEdit>(main, "authorTextEdit").Text = "you";
			Field<MemoEdit>(main, "descriptionMemoEdit").Text = "new";
			Field<CheckEdit>(main, "edgeCheckEdit").Checked = true;
			Field<CheckEdit>(main, "shadowCheckEdit").Checked = false;
			Assert.Equal("you", ps.Author);
			Click(main, "Save");
			// Opening the raw .fx file makes it the active tab, and the panel's fields are
			// disabled for it.
			Open(main, paths[5]);
			Assert.False(Field<TextEdit>(main, "effectNameTextEdit").Enabled);
			Assert.False(Field<TextEdit>(main, "authorTextEdit").Enabled);
			Assert.False(Field<CheckEdit>(main, "edgeCheckEdit").Enabled);
		}
		using (var main = new MainForm())
		{
			main.Show();
			Open(main, paths[0]);
			Assert.Equal("2.0", Field<TextEdit>(main, "versionTextEdit").Text);
			Assert.Equal("you", Field<TextEdit>(main, "authorTextEdit").Text);
			Assert.Equal("new", Field<MemoEdit>(main, "descriptionMemoEdit").Text);
			Assert.True(Field<CheckEdit>(main, "edgeCheckEdit").Checked);
			Assert.False(Field<CheckEdit>(main, "shadowCheckEdit").Checked);
		}
	}

	[Fact]
	public void Reader_takes_values_verbatim_across_lines_and_angle_brackets_and_leaves_a_missing_tag_empty()
	{
		string path = Write("v.eff", "<Effect/>\r\n<Type>VertexShader</Type>\r\n<Code>a < b\r\n<x> 日本</Code>");
		// Code keeps "<" characters, a CRLF and the Japanese text as they stand. A missing Name
		// comes back empty, and a missing DrawEdge reads as true.
		Assert.True(EffectFunctions.ParseEffectFile(path, out EffectText text));
		Assert.Equal("VertexShader", text.EffectTypeText);
		Assert.Equal("a < b\r\n<x> 日本", text.Code);
		Assert.Equal("", text.Name);
		Assert.True(text.drawEdge);
	}

	[Fact]
	public void Reader_takes_a_file_without_the_effect_line_as_raw_fx_code()
	{
		// The file does not begin with the effect line, so its whole text, tags included, is taken
		// as Fx code.
		string path = Write("raw.fx", "// <Effect/>\r\n<Code>x</Code>");
		EffectFunctions.ParseEffectFile(path, out EffectText text);
		Assert.Equal("Fx", text.EffectTypeText);
		Assert.Equal("// <Effect/>\r\n<Code>x</Code>", text.Code);
	}
}
