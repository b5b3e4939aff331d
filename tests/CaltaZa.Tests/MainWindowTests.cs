/*
 * Drives the main window through its private controls, reaching non-public instance fields by
 * reflection and opening editor tabs through the private AddNewEditorForm method. Each fact builds
 * a fresh MainForm inside a using block and disposes it at the end; most facts show it before
 * acting. The facts act through menu items, simulated shortcut keys, tab-strip buttons and a modal
 * dialog. They then read back dock panel states, the DocumentManager view, the effect-name box and
 * the message log.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CaltaZa;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraEditors;
using Xunit;

// The main window's bars, dock panels and editor tabs, and the new-effect dialog.
public class MainWindowTests
{
	/// <summary>
	/// Searches only the runtime type of owner, not its base types. A wrong name makes GetField
	/// return null, so the test fails with a NullReferenceException rather than an assertion.
	/// </summary>
	static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}

	static ToolStripMenuItem Menu(MainForm form, string menu, string item)
	{
		// Single throws unless the top bar dock control holds exactly one MenuStrip. The lookups
		// below also throw unless exactly one menu and exactly one item carry each text, so a
		// renamed or duplicated entry fails here.
		var strip = Field<BarDockControl>(form, "barDockControlTop").Controls.OfType<MenuStrip>().Single();
		var sub = strip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == menu);
		return sub.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == item);
	}

	static BaseView View(MainForm form)
	{
		// Open tabs and the active tab are read from the DocumentManager's view, not from the
		// form's own children.
		return Field<DocumentManager>(form, "codeDocumentManager").View;
	}

	static EditorForm Add(MainForm form, EditorForm editor, string name)
	{
		// The name is set before AddNewEditorForm runs. The editor is returned so callers can
		// reach its private fields.
		editor.EffectName = name;
		typeof(MainForm).GetMethod("AddNewEditorForm", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { editor, ".eff" });
		return editor;
	}

	[Fact]
	public void MainWindowHasMenusToolbarsPanelsAndStatusBar()
	{
		using (var form = new MainForm())
		{
			form.Show();
			var top = Field<BarDockControl>(form, "barDockControlTop");
			var menu = top.Controls.OfType<MenuStrip>().Single();
			// Checks both the exact set and the exact order of the top-level menus.
			Assert.Equal(new[] { "File", "Edit", "View", "Tool", "Help" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
			// One strip holds both toolbars of row 1.
			Assert.Single(top.Controls.OfType<ToolStrip>(), s => !(s is MenuStrip));
			Assert.True(Field<DockPanel>(form, "propertyDockPanel").Visible);
			Assert.True(Field<DockPanel>(form, "findDockPanel").Visible);
			// The bottom panels are tabs with the message panel in front.
			Assert.True(Field<DockPanel>(form, "messageDockPanel").Visible);
			// The compile panel sits as a tab behind the message panel. Its dock state is Visible
			// while the control itself is not shown, so both properties are checked.
			Assert.False(Field<DockPanel>(form, "compileDockPanel").Visible);
			Assert.Equal(DockVisibility.Visible, Field<DockPanel>(form, "compileDockPanel").Visibility);
			var status = Field<BarDockControl>(form, "barDockControlBottom").Controls.OfType<StatusStrip>().Single();
			// The status strip must hold exactly three items.
			Assert.Equal(3, status.Items.Count);
		}
	}

	[Fact]
	public void ViewItemsHideAndShowPanels()
	{
		using (var form = new MainForm())
		{
			form.Show();
			var properties = Field<DockPanel>(form, "propertyDockPanel");
			var find = Field<DockPanel>(form, "findDockPanel");
			Menu(form, "View", "Properties").PerformClick();
			Assert.False(Menu(form, "View", "Properties").Checked);
			Assert.Equal(DockVisibility.Hidden, properties.Visibility);
			Assert.False(properties.Visible);
			// Once the properties panel is hidden, the find panel fills its parent's whole client
			// height, so the two share a container.
			Assert.Equal(find.Parent.ClientSize.Height, find.Height);
			Menu(form, "View", "Properties").PerformClick();
			Assert.True(properties.Visible);
			// Reshown, the properties panel takes the top part again and pushes the find panel
			// down.
			Assert.True(find.Top > 0);
			// Showing a tabbed panel again brings its tab to the front.
			var compile = Field<DockPanel>(form, "compileDockPanel");
			Menu(form, "View", "Compile").PerformClick();
			Assert.Equal(DockVisibility.Hidden, compile.Visibility);
			Menu(form, "View", "Compile").PerformClick();
			Assert.True(compile.Visible);
			// Bringing compile to the front puts the message panel behind it.
			Assert.False(Field<DockPanel>(form, "messageDockPanel").Visible);
		}
	}

	[Fact]
	public void ShortcutsReachEnabledItemsFromInsideAnEditorTab()
	{
		using (var form = new MainForm())
		{
			form.Show();
			var editor = Field<Control>(Add(form, new FxEffectForm(null), "A"), "HlslEditor");
			var log = Field<MemoEdit>(form, "messageMemoEdit");
			// ProcessCmdKey is protected on Control. Invoking it on the inner editor acts like a
			// key pressed while focus is inside the tab.
			var key = typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance);
			key.Invoke(editor, new object[] { new Message(), Keys.F6 });
			Assert.Contains("Compiling HLSL", log.Text);
			log.Text = "";
			// With the compile item disabled, the same F6 must write nothing, so shortcuts follow
			// the item's Enabled state.
			Field<BarButtonItem>(form, "compileButtonItem").Enabled = false;
			key.Invoke(editor, new object[] { new Message(), Keys.F6 });
			Assert.Equal("", log.Text);
		}
	}

	[Fact]
	public void ClipboardKeysInAnEditorCutCopyAndPasteThroughTheMainWindow()
	{
		using (var form = new MainForm())
		{
			form.Show();
			var tab = Add(form, new FxEffectForm(null), "A");
			var editor = Field<ActiproSoftware.SyntaxEditor.SyntaxEditor>(tab, "HlslEditor");
			editor.Document.Text = "ab";
			tab.SelectAll();
			var key = typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance);
			// Trace: Ctrl+C copies "ab", Ctrl+X cuts it and leaves "", then two Ctrl+V paste it
			// twice, giving "abab".
			foreach (Keys k in new[] { Keys.C, Keys.X, Keys.V, Keys.V })
			{
				key.Invoke(editor, new object[] { new Message(), Keys.Control | k });
			}
			Assert.Equal("abab", editor.Document.Text);
		}
	}

	[Fact]
	public void TabsFollowTheActiveChildAndCloseThroughTheForm()
	{
		using (var form = new MainForm())
		{
			// Opened before the window is shown, as for -f.
			var a = Add(form, new SceneEffectForm(null), "A");
			var b = Add(form, new SceneEffectForm(null), "B");
			// Tabs keep their opening order, and the last added one becomes active.
			Assert.Equal(new Form[] { a, b }, View(form).Documents.Select(d => d.Form));
			Assert.Same(b, View(form).ActiveDocument.Form);
			Assert.Equal("B", Field<TextEdit>(form, "effectNameTextEdit").Text);
			form.Show();
			// The tab strip is the only ToolStrip placed directly on the form.
			var tabs = form.Controls.OfType<ToolStrip>().Single();
			tabs.Items[0].PerformClick();
			Assert.Same(a, View(form).ActiveDocument.Form);
			Assert.Equal("A", Field<TextEdit>(form, "effectNameTextEdit").Text);
			// Editing the name box writes straight back to the active editor's EffectName.
			Field<TextEdit>(form, "effectNameTextEdit").Text = "A2";
			Assert.Equal("A2", a.EffectName);
			a.Text = "A.eff*";
			Assert.Equal("A.eff*", tabs.Items[0].Text);
			// With a active, the strip's second item closes a and disposes it, leaving b as the
			// only and active document.
			tabs.Items[1].PerformClick();
			Assert.True(a.IsDisposed);
			Assert.Equal(new Form[] { b }, View(form).Documents.Select(d => d.Form));
			Assert.Same(b, View(form).ActiveDocument.Form);
		}
	}

	[Fact]
	public void NewOpensATabOfTheChosenType()
	{
		using (var form = new MainForm())
		{
			form.Show();
			// The New dialog is modal, so PerformClick below blocks until it closes. This Windows
			// Forms timer ticks through that modal loop on the same thread, fills in the dialog
			// and accepts it.
			var timer = new Timer { Interval = 100 };
			timer.Tick += (o, e) =>
			{
				var dlg = Application.OpenForms.OfType<NewEffectDialog>().FirstOrDefault();
				// Ticks before the dialog appears do nothing. The timer is stopped first so the
				// dialog is answered only once.
				if (dlg == null) return;
				timer.Stop();
				dlg.effectTypeRadioGroup.EditValue = "Scene";
				dlg.effectNameTextEdit.Text = "Sky";
				((Button)dlg.AcceptButton).PerformClick();
			};
			timer.Start();
			Menu(form, "File", "New").PerformClick();
			var editor = (EditorForm)View(form).ActiveDocument.Form;
			Assert.IsType<SceneEffectForm>(editor);
			Assert.Equal("Sky.eff", editor.Text);
			// A scene tab starts from a template that contains a RENDERCOLORTARGET declaration.
			Assert.Contains("RENDERCOLORTARGET", editor.GetHlslText());
		}
	}
}
