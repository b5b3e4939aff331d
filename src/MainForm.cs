/*
 * Acts as the MDI shell of an effect editor: each open effect is an EditorForm tab inside
 * codeDocumentManager, and every toolbar, menu, context menu, find panel and property panel action
 * is sent to whichever EditorForm is the active document. Files arrive from the Open dialog, drag
 * and drop, the command line or pipe messages, and all of them pass through OpenFile, which reuses
 * an open tab or parses the file and builds the matching form subclass. AddNewEditorForm then
 * hooks that form's context menu, caret, undo and closing events back into this form.
 * CompileEffect fills errorTreeList and messageMemoEdit, and FindAllReferences fills
 * symbolTreeList. Each of those two trees keeps its source form in its Tag so that a double click
 * can jump back into that form's text.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;

namespace CaltaZa
{
	public partial class MainForm : XtraForm
	{
		/// <summary>
		/// Holds a single 32x32 image at index 0, which MainForm_DragEnter passes to DragImage as
		/// the drag feedback for accepted files.
		/// </summary>
		private ImageList dragImageList;

		public MainForm()
		{
			// The default skin is set before InitializeComponent creates any control.
			DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = "Visual Studio 2013 Light";
			
                // この呼び出しはデザイナーで必要です。
                InitializeComponent();

			//ステータスバーを空にする
			//Initialize status bar to empty
			informationStaticItem.Caption = "";

			// Subscribed after InitializeComponent because the view exists only once the designer
			// code has run. From then on, switching tabs refreshes the property panel and the undo
			// and redo buttons.
			codeDocumentManager.View.DocumentActivated += new DocumentEventHandler(View_DocumentActivated);

			//各パネルの表示・非表示状態を同期する
			//Docking panel visibility is synchronized
			propertiesCheckItem.Checked = (propertyDockPanel.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible);
			// The designer marks every View check item as checked, so each one is reset here from
			// the real panel visibility, which keeps the menu ticks matching the panels.
			findPanelCheckItem.Checked = (findDockPanel.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible);
			referencePanelCheckItem.Checked = (referenceDockPanel.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible);
			compilePanelCheckItem.Checked = (compileDockPanel.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible);
			messagePanelCheckItem.Checked = (messageDockPanel.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible);

			//ドラッグ＆ドロップのためのイメージリストを作成する
			//To Make a image list for drag and drop
			dragImageList = new ImageList();
			dragImageList.ImageSize = new System.Drawing.Size(32, 32);
			dragImageList.Images.Add(Properties.Resources.DragImage_L);

			//Check the argument of application
			string[] args = System.Environment.GetCommandLineArgs();
			// args[0] is the program path, so options are read only when at least one more
			// argument exists, and the loop starts at 1.
			if(args.Length > 1)
			{
				// Both values are only collected during the loop. Acting on them afterwards means
				// "-c -f x.eff" and "-f x.eff -c" behave the same way.
				bool compileFlag = false;
				string filename = null;
				for(int i = 1; i < args.Length; i++)
				{
					if(args[i] == "-c")
					{
						//"-c"
						compileFlag = true;
					}
					else if(args[i] == "-f")
					{
						//"-f filename"
						if(i + 1 < args.Length && System.IO.File.Exists(args[i + 1]))
						{
							// A later "-f" overwrites an earlier one, so only the last existing
							// file is opened.
							filename = args[i + 1];
						}
						// The value after "-f" is always skipped, even when that file does not
						// exist, so a missing path is never read as another option. If "-f" is the
						// last argument, this ends the loop.
						i++;
					}
					else if(args[i] == "-pipe")
					{
						//"-pipe"
						PipeClient.ReceivedMessage += PipeClient_ReceivedMessage;
						// The handler is attached before Start is called, and it is attached once
						// for each "-pipe" argument that is seen.
						PipeClient.Start(args[i], 1000);
					}
				}
				// "-c" has effect only when "-f" names an existing file of a known effect type;
				// arguments may come in any order because compilation waits until parsing is done.
				if(!string.IsNullOrEmpty(filename)){
					// OpenFile returns null when the parsed effect type matches none of its cases,
					// and in that case no compile runs.
					EditorForm form = OpenFile(filename);
					if(compileFlag && form != null)
					{
						CompileEffect(form);
					}
				}
			}

			// Closing the splash screen comes last, so it stays up while any command-line file is
			// opened and compiled.
			DevExpress.XtraSplashScreen.SplashScreenManager.CloseForm();
		}

		//Pipe connection
		void PipeClient_ReceivedMessage(string message, bool compile)
		{
			// Invoke runs PipeMessageReceived on the thread that owns this form and waits for it
			// to finish. The handler touches controls, so it must not run on whatever thread
			// raises the pipe event.
			Invoke(new StringEventHandler(PipeMessageReceived), new object[] { message, compile });
		}
		/// <summary>
		/// The message is treated as a file path. The compile flag sent with it works like "-c" on
		/// the command line.
		/// </summary>
		void PipeMessageReceived(string message, bool compile)
		{
			EditorForm form = OpenFile(message);
			if (compile && form != null)
			{
				CompileEffect(form);
			}
		}

		//Check whether edition target is active or not.
		protected bool IsEditorFormActive()
		{
			// Each of the three checks is needed: a tab can hold a form that is not an EditorForm,
			// and the view can have no active document at all.
			return (codeDocumentManager.View.ActiveDocument!=null
				 && codeDocumentManager.View.ActiveDocument.Form!=null
				 && codeDocumentManager.View.ActiveDocument.Form is EditorForm);
		}

		//Event occurs when the user move tha pane.
		private void View_DocumentActivated(object sender, DocumentEventArgs e)
		{
			// When the new active document is not an EditorForm, the panel keeps the values of the
			// last editor.
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;

				//属性以下の情報を画面表示する
				effectNameTextEdit.Text = form.EffectName;
				// Setting these editors raises their EditValueChanged handlers, which write the
				// shown text back into the newly active form.
				effectTypeLabel.Text = form.EffectTypeDisplayName;
				versionTextEdit.Text = form.Version;
				authorTextEdit.Text = form.Author;
				descriptionMemoEdit.Text = form.Description;
				// Called here because the undo and redo buttons show the state of the active form,
				// and that form has just changed.
				Form_UndoRedoChanged();
				// Only ShaderEffectForm exposes the self shadow and edge options. For every other
				// form both boxes are unchecked and disabled.
				if(form is ShaderEffectForm)
				{
					shadowCheckEdit.Enabled = true;
					edgeCheckEdit.Enabled = true;
					shadowCheckEdit.Checked = form.SelfShadow;
					edgeCheckEdit.Checked = form.Edge;
				}
				else
				{
					shadowCheckEdit.Enabled = false;
					edgeCheckEdit.Enabled = false;
					shadowCheckEdit.Checked = false;
					edgeCheckEdit.Checked = false;
				}
				//fxファイルの場合はEffectNameとVersionとAuthorは編集できないようにしておく
				if (form is FxEffectForm)
				{
					// The effect name stays visible for fx files but cannot be edited, while
					// version and author are cleared as well as disabled.
					effectNameTextEdit.Enabled = false;
					versionTextEdit.Text = null;
					versionTextEdit.Enabled = false;
					authorTextEdit.Text = null;
					authorTextEdit.Enabled = false;

				}
				else
				{
					effectNameTextEdit.Enabled = true;
					versionTextEdit.Enabled = true;
					authorTextEdit.Enabled = true;
				}
			}
		}

		//Event occur when right cliked at the effect editor.
		private void ShowEditorContextMenu(bool selectdReferenceItem, System.Drawing.Point location)
		{
			// The flag comes from the editor and says whether the click landed on a reference
			// item. Only then are rename, go to definition and find all references offered.
			if (selectdReferenceItem)
			{
				renameToolStripMenuItem.Enabled = true;
				goToDefinitionToolStripMenuItem.Enabled = true;
				findAllReferencesToolStripMenuItem.Enabled = true;
			}
			else
			{
				renameToolStripMenuItem.Enabled = false;
				goToDefinitionToolStripMenuItem.Enabled = false;
				findAllReferencesToolStripMenuItem.Enabled = false;
			}
			// ContextMenuStrip.Show(Point) takes screen coordinates, so the editor must pass the
			// location already converted to screen space.
			this.editContextMenuStrip.Show(location);
		}

		//Event occur when the user change carret position.
		private void SetEditorColumnRow(int row, int column, int offset)
		{
			// Row and column arrive zero-based and are shown one-based. For example, row 0 and
			// column 4 display as the Row resource followed by "1" and the Column resource
			// followed by "5".
			rowLabelStaticItem.Caption = (Properties.Resources.Row + " " + (row + 1).ToString());
			columnLabelStaticItem.Caption = (Properties.Resources.Column + " " + (column + 1).ToString());
		}

		//Excute "rename" command.
		private void renameToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if(IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				form.Rename();
			}
		}

		//Excute "go to definition" command.
		private void goToDefinitionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				form.GotoDefinition();
			}
		}

		//Excute "find all references" command.
		private void findAllReferencesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Only the active editor is searched, and the reference panel is shown even when the
			// search returns null.
			if (IsEditorFormActive())
			{
				//References search.
				List<ReferenceData> references = (codeDocumentManager.View.ActiveDocument.Form as EditorForm).FindAllReferences();

				//References display.
				if (references != null)
				{
					// The tree remembers which form produced the list, so a later double click
					// still goes to that form after the user has switched tabs.
					symbolTreeList.Tag = codeDocumentManager.View.ActiveDocument.Form;
					symbolTreeList.BeginUnboundLoad();
					symbolTreeList.Nodes.Clear();
					// The first reference becomes the single root node, and every later reference
					// becomes its child. For example, three results give one root with two
					// children.
					var root = symbolTreeList.AppendNode(new string[] { references[0].Text }, null);
					root.Tag = references[0];
					for (int i = 1; i < references.Count; i++)
					{
						var node = symbolTreeList.AppendNode(new string[] { references[i].Text }, root);
						node.Tag = references[i];
					}
					symbolTreeList.ExpandAll();
					symbolTreeList.EndUnboundLoad();
				}

				//References list is visible
				referenceDockPanel.Show();
			}
		}

		//Event occur when the user double-cliked symbol list window.
		public void symbolTreeList_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// The Tag can point to a form that has since been closed, so a disposed form is
			// ignored rather than activated.
			if (symbolTreeList.Tag is EditorForm)
			{
				var form = symbolTreeList.Tag as EditorForm;
				if (form.IsDisposed) return;
				
				form.Activate();
				// The form is activated before the hit test, so a double click outside a cell
				// still brings that editor forward.
				var hit = symbolTreeList.CalcHitInfo(e.Location);
				if (hit.HitInfoType != DevExpress.XtraTreeList.HitInfoType.Cell) return;

				bool expanded = hit.Node.Expanded;
				//Moves to the specified position
				ReferenceData data = hit.Node.Tag as ReferenceData;
				if (data != null)
				{
					// References always point into the HLSL text, so the HLSL editor is selected
					// before the offsets are applied.
					form.SelectEditor(EditorType.HLSL);
					form.SetSelection(data.StartOffset, data.EndOffset);
				}

				//Expand referens list.
				if (hit.Node.ParentNode == null)
				{
					// Double clicking the root toggles it using the state read earlier. Child
					// nodes only move the selection.
					hit.Node.Expanded = !expanded;
				}
			}
		}

		//Event occur when tool tips is displayed
		private void treeListToolTipController_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			// Info stays null for any control other than symbolTreeList, and in that case e.Info
			// is left as it was.
			DevExpress.Utils.ToolTipControlInfo info = null; 
			if (e.SelectedControl == symbolTreeList)
			{
				var hit = symbolTreeList.CalcHitInfo(e.ControlMousePosition);
				if (hit.HitInfoType != DevExpress.XtraTreeList.HitInfoType.Cell)
				{
					// Clearing Info when the mouse is not over a cell hides the tooltip.
					e.Info = null;
					return;
				}
				// The node Id serves as the tooltip object key, so moving to another node counts
				// as a new tooltip. The text is column 0 of that node.
				info = new DevExpress.Utils.ToolTipControlInfo(hit.Node.Id, hit.Node.GetDisplayText(0));
			}
			
			//セットする情報がある場合はセットする
			if (info != null)
			{
				e.Info = info;
			}
		}

		//To copy text.
		private void Copy()
		{
			// Copy, Cut and Paste are shared by the Edit menu, the toolbar and the editor context
			// menu, and they do nothing when no editor is active.
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				form.Copy();
			}
		}

		//To cut text.
		private void Cut()
		{
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				form.Cut();
			}
		}

		//To paste text.
		private void Paste()
		{
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				form.Paste();
			}
		}

		//Click an event button occurs when it copy.
		private void copyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Copy();
		}

		//Click an event button occurs when it cut.
		private void cutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Cut();
		}

		//Click an event button occurs when it paste.
		private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Paste();
		}

		//Click an event button occurs when it does new fail.
		private void newFileMenuItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// The dialog is disposed by using, but its fields are read while it is still open
			// after OK.
			using (NewEffectDialog dlg = new NewEffectDialog())
			{
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					string extension = ".eff";
					EditorForm form = null;
					// These radio values ("Shader", "Shadow", "Vertex") differ from the parsed
					// type names that OpenFile matches ("PixelShader", "SelfShadow",
					// "VertexShader"). A value not listed leaves form null, and nothing opens.
					switch (dlg.effectTypeRadioGroup.EditValue.ToString())
					{
						case "Shader":
							form = new ShaderEffectForm(null);
							break;
						case "Scene":
							form = new SceneEffectForm(null);
							break;
						case "Object":
							form = new ObjectEffectForm(null);
							break;
						case "Shadow":
							form = new SelfShadowEffectForm(null);
							break;
						case "Vertex":
							form = new VertexShaderEffectForm(null);
							break;
						case "Fx":
							form = new FxEffectForm(null);
							// Only fx effects get the ".fx" extension. Every other new effect is
							// titled with ".eff".
							extension = ".fx";
							break;
					}
					if (form != null)
					{
						form.EffectName = dlg.effectNameTextEdit.Text;
						form.Author = dlg.authorTextEdit.Text;
						form.Version = dlg.versionTextEdit.Text;
						AddNewEditorForm(form, extension);
					}
				}
			}
		}

		//To add a new editor tab.
		private void AddNewEditorForm(EditorForm form, string extension)
		{
			// A new file is titled from its effect name, for example "Glow" with ".eff" gives
			// "Glow.eff". An opened file uses only the file name part of its path, for example
			// "C:\fx\a.fx" gives "a.fx", and the extension argument is then ignored.
			if (string.IsNullOrEmpty(form.FileName))
			{
				form.Text = form.EffectName + extension;
			}
			else
			{
				form.Text = System.IO.Path.GetFileName(form.FileName);
			}
			// Caption is the name that SaveChanges shows in its prompt.
			form.Caption = form.Text;
			// Setting MdiParent before Show makes the form open as a tab of codeDocumentManager,
			// whose MdiParent is this form.
			form.MdiParent = this;
			form.Show();
			
			//Registration of event handler occurs when it is right-clicked
			form.ShowContextMenu += ShowEditorContextMenu;

			//Registration of event handler occurs when moves the cursor in the editor tab.
			form.EditorCarretPositionChanged += SetEditorColumnRow;
			// The handlers are attached after Show, so events raised while the form is first shown
			// do not reach this form.
			form.UndoRedoChanged += Form_UndoRedoChanged;

			//Registration of event handler occurs when tab is closing.
			form.FormClosing += Form_FormClosing;
			
			form.Activate();
			form.ActivateEditor();
			// Equal start and end offsets place a caret at the form's default position without
			// selecting any text.
			form.SetSelection(form.DefaultCarretOffset, form.DefaultCarretOffset);
		}

		private void Form_FormClosing(object sender, FormClosingEventArgs e)
		{
			// When the main form closes, each open tab is asked in turn. Cancelling any prompt
			// cancels that tab's close, and with it the close of the whole window.
			if (SaveChanges(sender as EditorForm) == System.Windows.Forms.DialogResult.Cancel)
			{
				e.Cancel = true;
			}
		}

		//To start new editor when it clicks open item.
		private void openMenuItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Filter = Properties.Resources.EffectFileFilter;
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					OpenFile(dlg.FileName);
				}
			}
		}

		//Open file
		private EditorForm OpenFile(string filename)
		{
			// The extension is taken from the path, but AddNewEditorForm only uses it when
			// FileName is empty, which never happens on this path.
			var extension = System.IO.Path.GetExtension(filename);
			EffectScript.EffectText effectText;
			foreach(var doc in codeDocumentManager.View.Documents)
			{
				// Paths are compared as exact strings, so the same file reached through different
				// casing or a relative path opens a second tab.
				if(doc.Form is EditorForm && (doc.Form as EditorForm).FileName == filename)
				{
					(doc.Form as EditorForm).Activate();
					return (doc.Form as EditorForm);
				}
			}
			// The parse result's EffectTypeText alone chooses the form type. The file extension
			// plays no part in that choice.
			EffectScript.EffectFunctions.ParseEffectFile(filename, out effectText);

			EditorForm form = null;

			switch (effectText.EffectTypeText)
			{
				case "PixelShader":
					form = new ShaderEffectForm(effectText);
					break;
				case "Scene":
					form = new SceneEffectForm(effectText);
					break;
				case "Object":
					form = new ObjectEffectForm(effectText);
					break;
				case "SelfShadow":
					form = new SelfShadowEffectForm(effectText);
					break;
				case "VertexShader":
					form = new VertexShaderEffectForm(effectText);
					break;
				case "Fx":
					form = new FxEffectForm(effectText);
					break;
			}
			// An unrecognised type returns null without any message. Callers use that null to skip
			// compiling.
			if (form != null)
			{
				form.FileName = filename;
				AddNewEditorForm(form, extension);
			}

			return form;
		}

		//To save current effect file to current path.
		private void saveMenuItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				// Passing false saves to the current path. The Save As item passes true.
				form.Save(false);
			}
		}

		//To save current effect file to other path.
		private void saveAsMenuItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				form.Save(true);
			}
		}

		//To save all effect files.
		private void saveAllMenuItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Every EditorForm tab is saved, whether or not it has changes.
			foreach(BaseDocument doc in codeDocumentManager.View.Documents)
			{
				if(doc.Form is EditorForm)
				{
					(doc.Form as EditorForm).Save(false);
				}
			}
		}

		private void exitMenuItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Close raises FormClosing on each child tab, so unsaved tabs are prompted through
			// Form_FormClosing.
			Close();
		}

		//Cancel commanded.
		private void undoButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				form.Undo();
			}
		}

		//Redo(Opposite of cancel) commanded.
		private void redoButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				form.Redo();
			}
		}

		//Event occur when editor status change.
		private void Form_UndoRedoChanged()
		{
			// Any form raises this event, but the buttons are always set from the active form.
			// With no active editor they keep their last state.
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				//テキスト編集状況に合わせて「戻る」「やり直し」ボタンの状態を更新する		
				undoButtonItem.Enabled = form.CanUndo;
				redoButtonItem.Enabled = form.CanRedo;
			}
		}

		//Excute "cut" command.
		private void cutButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			Cut();
		}

		//Excute "copy" command.
		private void copyButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			Copy();
		}

		//Excute "paste" command.
		private void pasteButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			Paste();
		}

		//Select all of text.
		private void selectAllButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				form.SelectAll();
			}
		}

		//Find text.
		private void findButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// The current selection seeds the search box. An empty selection leaves the previous
			// search text in place.
			string selectedText = null;
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				selectedText = form.GetSelectedText();
			}

			//Case of char selection
			if (!String.IsNullOrEmpty(selectedText))
			{
				findControl.Text = selectedText;
			}
			
			//When the Find panel is not visible, it displays
			if(findDockPanel.Visibility !=DevExpress.XtraBars.Docking.DockVisibility.Visible)
			{
				findDockPanel.Show();
			}

			//Focus to Find text box.
			findControl.Focus();
			findControl.SelectAll();
		}

		//Event which is not for clicking but about press.
		private void findControl_EditValueChanged(object sender, EventArgs e)
		{
			// The search runs on every edit of the find box, using the current ignore-case and
			// search-up options.
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				form.Search(findControl.Text, ignoreCaseCheckEdit.Checked, searchUpCheckEdit.Checked);
			}
		}

		//Search next session.
		private void findNextButton_Click(object sender, EventArgs e)
		{
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				form.FindNext(findControl.Text, ignoreCaseCheckEdit.Checked, searchUpCheckEdit.Checked);
			}
		}

		//Search next session.
		private void findNextButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				// F3 uses the same direction as the panel's search-up box.
				form.FindNext(findControl.Text, ignoreCaseCheckEdit.Checked, searchUpCheckEdit.Checked);
			}
		}

		//Search previous session.
		private void findPreviousButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				// The direction is inverted, so with search up unchecked, F3 searches down and
				// Shift+F3 searches up.
				form.FindNext(findControl.Text, ignoreCaseCheckEdit.Checked, !searchUpCheckEdit.Checked);
			}
		}

		//Replace session.
		private void replaceButton_Click(object sender, EventArgs e)
		{
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				// Replace follows the chosen direction, while ReplaceAll below takes no direction
				// argument.
				form.ReplaceNext(findControl.Text, replaceControl.Text, ignoreCaseCheckEdit.Checked, searchUpCheckEdit.Checked);
			}
		}

		//Replace all session.
		private void replaceAllButton_Click(object sender, EventArgs e)
		{
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				form.ReplaceAll(findControl.Text, replaceControl.Text, ignoreCaseCheckEdit.Checked);
			}
		}

		//Comment Out
		private void commentOutButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				form.CommentOut();
			}
		}

		//Undo for Comment Out
		private void commentUndoButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				form.CommentOutUndo();
			}
		}

		//Compile
		private void compileButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				CompileEffect(form);
			}
		}

		//To compile. If an error occurs, display the error message.
		private void CompileEffect(EditorForm form)
		{
			//Clear of error display
			errorTreeList.Nodes.Clear();

			//Display of process is started
			informationStaticItem.Caption = Properties.Resources.CompileStartMessageOnStatusBar;

			//Output log of message
			messageMemoEdit.Text = string.Format(Properties.Resources.CompileStartMessage, form.Text, DateTime.Now) + Environment.NewLine;

			// Each pass appends its own outcome after "Compiling ...", so the log reads as one
			// line for each pass.
			messageMemoEdit.Text += form.Text + ": Compiling HLSL...";

			// Old error marks are cleared before compiling. They are set again only if the HLSL
			// pass fails.
			form.ClearCompileError();

			//Compile of hlsl.
			int count = 0;
			int success = 0;
			int error = 0;
			List<ErrorMessage> messages;
			// The HLSL pass always runs. The messages list is replaced by the command pass when
			// that pass runs.
			bool hlslResult = Compile.CompileEffect(form.GetHlslText(), out messages);
			count++;
			if (hlslResult)
			{
				messageMemoEdit.Text += "successful. " + Environment.NewLine;
				success++;
			}
			else
			{
				messageMemoEdit.Text += "failed. " + Environment.NewLine;
				error++;
				form.SetCompileError(messages);

				// The error tree remembers the compiled form so that double clicks still reach it
				// after the user switches tabs.
				errorTreeList.Tag = form;
				errorTreeList.BeginUnboundLoad();
				for (int i = 0; i < messages.Count; i++)
				{
					var node = errorTreeList.AppendNode(new string[] { messages[i].Message, messages[i].Row.ToString(), messages[i].Column.ToString() }, null);
					if (messages[i].ErrorType == ErrorType.Error)
					{
						// Index 0 is the image keyed as the critical status icon, and index 1,
						// used for every other type, is the warning icon.
						node.StateImageIndex = 0;
					}
					else
					{
						node.StateImageIndex = 1;
					}
					node.Tag = messages[i];
					messageMemoEdit.Text += messages[i].OriginalMessage + Environment.NewLine;
				}
				errorTreeList.ExpandAll();
				errorTreeList.EndUnboundLoad();
			}

			//Compile of command.
			bool commandResult=true;
			// Forms without a command section skip that pass, and commandResult stays true so only
			// the HLSL result counts.
			if(form.IsCommandEnable)
			{
				messageMemoEdit.Text += form.Text + ": Compiling Command...";
				commandResult = Compile.CompileCommand(form.GetCommandText(), out messages);
				// Counts tally the passes. For example, with commands enabled, a failed HLSL pass
				// and a successful command pass give count 2, success 1 and error 1.
				count++;
				if (commandResult)
				{
					messageMemoEdit.Text += "successful. " + Environment.NewLine;
					success++;
				}
				else
				{
					messageMemoEdit.Text += "failed. " + Environment.NewLine;
					error++;
					

					errorTreeList.Tag = form;

					errorTreeList.BeginUnboundLoad();
					for (int i = 0; i < messages.Count; i++)
					{
						var node = errorTreeList.AppendNode(new string[] { messages[i].Message, messages[i].Row.ToString(), messages[i].Column.ToString() }, null);
						if (messages[i].ErrorType == ErrorType.Error)
						{
							node.StateImageIndex = 0;
						}
						else
						{
							node.StateImageIndex = 1;
						}
						node.Tag = messages[i];
						messageMemoEdit.Text += messages[i].OriginalMessage + Environment.NewLine;
					}
					errorTreeList.ExpandAll();
					errorTreeList.EndUnboundLoad();
				}
			}


			//Completion notice
			if (hlslResult & commandResult)
			{
				informationStaticItem.Caption = Properties.Resources.CompileEndMessageOnStatusBar;
				messageMemoEdit.Text += string.Format(Properties.Resources.CompileResultMessage + Environment.NewLine, count, success, error);
				// Selecting from the end of the text moves the caret to the end, so ScrollToCaret
				// shows the newest lines.
				messageMemoEdit.Select(messageMemoEdit.Text.Length, 1);
				messageMemoEdit.ScrollToCaret();
			}
			else
			{
				// Only a failure brings the compile panel forward. A success leaves the panels as
				// they were.
				informationStaticItem.Caption = Properties.Resources.CompileErrorMessaeOnStatusBar;
				messageMemoEdit.Text += string.Format(Properties.Resources.CompileResultMessage + Environment.NewLine, count, success, error);
				messageMemoEdit.Select(messageMemoEdit.Text.Length, 1);
				messageMemoEdit.ScrollToCaret();
				errorTreeList.ExpandAll();
				compileDockPanel.Show();
			}
		}

		//Event occurs when error message was double-cliked.
		private void errorTreeList_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (errorTreeList.Tag is EditorForm)
			{
				var form = errorTreeList.Tag as EditorForm;
				// The form may have been closed since it was compiled, so a disposed form is
				// ignored.
				if (form.IsDisposed) return;

				form.Activate();
				var hit = errorTreeList.CalcHitInfo(e.Location);
				if (hit.HitInfoType != DevExpress.XtraTreeList.HitInfoType.Cell) return;

				//Moves to the specified position
				ErrorMessage data = hit.Node.Tag as ErrorMessage;
				if (data != null)
				{
					// Each message carries the editor it came from, so HLSL and command errors go
					// to the right text.
					form.SelectEditor(data.EditorType);
					// Compiler rows and columns are one-based while GetOffset takes zero-based
					// values. For example, row 3, column 5 becomes GetOffset(2, 4), and one
					// character is selected there.
					int offset = form.GetOffset(data.Row - 1, data.Column - 1);
					form.SetSelection(offset, offset + 1);
				}

			}
		}

		//About
		private void aboutButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			using (AboutDialog dlg = new AboutDialog())
			{
				dlg.ShowDialog(this);
			}
		}

		//Event occurs when effect name was changed.
		private void effectNameTextEdit_EditValueChanged(object sender, EventArgs e)
		{
			// These handlers also run when View_DocumentActivated fills the panel, and in that
			// case they write to the form that has just become active.
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				form.EffectName = effectNameTextEdit.Text;
			}
		}

		//Event occurs when version number was changed.
		private void versionTextEdit_EditValueChanged(object sender, EventArgs e)
		{
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				form.Version = versionTextEdit.Text;
			}
		}

		//Event occurs when author name was changed.
		private void authorTextEdit_EditValueChanged(object sender, EventArgs e)
		{
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				form.Author = authorTextEdit.Text;
			}
		}

		//Event occurs when self shadow check box was checked.
		private void shadowCheckEdit_CheckedChanged(object sender, EventArgs e)
		{
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				// The box is enabled only for shader forms, but a change is written to any active
				// editor.
				form.SelfShadow = shadowCheckEdit.Checked;
			}
		}

		//Evt=ent occurs when extented check box was checked.
		private void edgeCheckEdit_CheckedChanged(object sender, EventArgs e)
		{
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				form.Edge = edgeCheckEdit.Checked;
			}
		}

		private void descriptionMemoEdit_EditValueChanged(object sender, EventArgs e)
		{
			if (IsEditorFormActive())
			{
				EditorForm form = codeDocumentManager.View.ActiveDocument.Form as EditorForm;
				form.Description = descriptionMemoEdit.Text;
			}
		}
		
		//Switch Property-panel's visibility.
		private void propertiesCheckItem_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Each View item shows or hides its panel from its own Checked value.
			if (propertiesCheckItem.Checked)
			{
				propertyDockPanel.Show();
			}
			else
			{
				propertyDockPanel.Hide();
			}
		}

		//Switch Find-panel's visibility.
		private void findPanelCheckItem_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (findPanelCheckItem.Checked)
			{
				findDockPanel.Show();
			}
			else
			{
				findDockPanel.Hide();
			}
		}

		//Switch References-panel's visibility.
		private void referencePanelCheckItem_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (referencePanelCheckItem.Checked)
			{
				referenceDockPanel.Show();
			}
			else
			{
				referenceDockPanel.Hide();
			}
		}

		//Switch Compile-panel's visibility.
		private void compilePanelCheckItem_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (compilePanelCheckItem.Checked)
			{
				compileDockPanel.Show();
			}
			else
			{
				compileDockPanel.Hide();
			}
		}

		//Switch Message-panel's visibility.
		private void messagePanelCheckItem_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (messagePanelCheckItem.Checked)
			{
				messageDockPanel.Show();
			}
			else
			{
				messageDockPanel.Hide();
			}
		}

		//Check whether save to change contents of editor or not.
		private DialogResult SaveChanges(EditorForm form)
		{
			// Unchanged forms close with no prompt.
			if (form.Changed)
			{
				using (SaveDialog dlg = new SaveDialog(form.Caption))
				{
					switch (dlg.ShowDialog(this))
					{
						case DialogResult.OK:
							// OK saves to the current path and allows the close. No discards the
							// changes and also allows it. Any other result, such as Cancel, stops
							// the close.
							form.Save(false);
							return DialogResult.OK;
						case DialogResult.No:
							return DialogResult.OK;
						default:
							return DialogResult.Cancel;
					}
				}
			}
			return DialogResult.OK;
		}

		private void MainForm_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				// Only the first dropped file decides whether the drop is accepted. The extension
				// is lowercased, so ".FX" is accepted too.
				string extension = System.IO.Path.GetExtension(((string[])e.Data.GetData(DataFormats.FileDrop, false))[0]).ToLower();
				if (extension == ".eff" || extension == ".effsub" || extension == ".fx")
				{
					// The drag image is started only for accepted files.
					DragImage.ImageList_BeginDrag(dragImageList.Handle, 0, 0, 0);
				}
				else
				{
					e.Effect = DragDropEffects.None;
					return;
				}
				e.Effect = DragDropEffects.Copy;
				// e.X and e.Y are screen coordinates, as DragEventArgs reports them.
				DragImage.ImageList_DragEnter((sender as Control).Handle, e.X, e.Y);
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		private void MainForm_DragDrop(object sender, DragEventArgs e)
		{
			// The drag image begun on enter ends with the drop.
			DragImage.ImageList_DragLeave((sender as Control).Handle);
			DragImage.ImageList_EndDrag();
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
				// An empty file list ends the drop before any file is read.
				if (files.Length == 0) return;
				string extension = System.IO.Path.GetExtension(files[0]).ToLower();
				for (int i = 0; i < files.Length; i++)
				{
					extension = System.IO.Path.GetExtension(files[i]).ToLower();
					// Files open in order, but the first file with another extension ends the
					// loop. Later files are skipped, and the refresh below does not run.
					if (extension == ".eff" || extension == ".effsub" || extension == ".fx")
					{
						OpenFile(files[i]);
					}
					else
					{
						return;
					}
				}
				// The refresh repaints the form after the drag image has been removed.
				if (sender != null && sender is Control)
				{
					(sender as Control).Refresh();
				}
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// The pipe client is disposed before the base class raises FormClosed.
			PipeClient.Dispose();
			base.OnFormClosed(e);
		}
	}
}
