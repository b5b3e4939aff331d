/*
 * Hosts two syntax editors in one fill-docked panel: a C# command editor and an HLSL editor, with
 * only one visible at a time, switched by the command button or SelectEditor. Clipboard, undo,
 * search and comment-out commands act on whichever editor is the form's ActiveControl. Rename,
 * go-to-definition and find-references resolve symbols only in the HLSL editor, using the
 * CompilationUnit stored in its document's SemanticParseData. Saving writes a tag header and then
 * calls SaveCore, and loading copies metadata and then calls LoadCore; subclasses fill in these
 * hooks and EffectTypeName. Text changes in either editor set Changed, which adds "*" to the
 * window title.
 */
using ActiproSoftware.SyntaxEditor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ActiproSoftware.SyntaxEditor.Addons.CSharp;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.SyntaxLanguages;
using CaltaZa.Ast;
using CaltaZa.hlsl;


namespace CaltaZa
{
    partial class EditorForm : XtraForm
    {
        /// <summary>
        /// Raised with a flag and the mouse position in screen coordinates. The flag is true only
        /// when the HLSL editor resolves the symbol at the caret to an AST node.
        /// </summary>
        public event ContextMenuEventHandler ShowContextMenu;

        /// <summary>
        /// Raised with the zero-based line, character and offset of the selection start when either
        /// editor's selection changes, and also from ActivateEditor.
        /// </summary>
        public event EditorCarretPositionChangedEventHandler EditorCarretPositionChanged;
        
        /// <summary>
        /// Raised with no arguments when either editor's undo/redo state changes, so the host can
        /// re-read CanUndo and CanRedo.
        /// </summary>
        public event NoArgEventHandler UndoRedoChanged;

        /// <summary>
        /// Serves as LanguageData for the command editor's C# language. Its cache sits in the
        /// executable's folder, and Dispose disposes and prunes it.
        /// </summary>
        protected DotNetProjectResolver dotNetProjectResolver = new DotNetProjectResolver();
         
        /// <summary>
        /// Backing field for FileName. When it is null or empty, Save(bool) always shows the save
        /// dialog.
        /// </summary>
        protected string filename;

        /// <summary>
        /// Metadata that LoadEffectFile fills and Save(StreamWriter) writes out as header tags.
        /// </summary>
        public string EffectName, Author, Version, Description;
        /// <summary>
        /// Set on load from the effect text's drawSelfShadow and drawEdge. The base header writer
        /// does not write them.
        /// </summary>
        public bool SelfShadow, Edge;

        /// <summary>
        /// Has a protected setter. This class never assigns it, so any value comes from a subclass.
        /// </summary>
        public int DefaultCarretOffset { get; protected set; }

        /// <summary>
        /// C# editor for the command script. It starts hidden behind the HLSL editor.
        /// </summary>
        protected LineReadOnlySyntaxEditor commandEditor;
        /// <summary>
        /// Its caption always names the editor that the next click will switch to.
        /// </summary>
        protected SimpleButton commandButton;

        /// <summary>
        /// The only editor in which Rename, GotoDefinition, FindAllReferences and the context-menu
        /// symbol lookup do any work.
        /// </summary>
        protected LineReadOnlySyntaxEditor HlslEditor;

        public bool IsCommandEnable { get { return commandButton.Enabled; } }

        /// <summary>
        /// The setter also copies the path into the HLSL document's Filename. The command document
        /// keeps the name "Command.cs".
        /// </summary>
        public string FileName
        {
            get { return filename; }
            set
            {
                filename = value;
                HlslEditor.Document.Filename = value;
            }
        }

        /// <summary>
        /// The setter rewrites Text only when the value actually flips, so repeated TextChanged
        /// events cost nothing. For example, with Caption "a.eff", setting true gives "a.eff*" and
        /// setting false gives "a.eff" again.
        /// </summary>
        public bool Changed
        {
            get { return changed; }
            protected set
            {
                if (changed != value)
                {
                    changed = value;
                    if (changed)
                    {
                        Text = Caption + "*";
                    }
                    else
                    {
                        Text = Caption;
                    }
                }
            }
        }

        /// <summary>
        /// Writing this field directly, as LoadEffectFile does, skips the title update done by the
        /// Changed setter.
        /// </summary>
        protected bool changed;

        /// <summary>
        /// Base window title. The save dialog also offers it as the default file name.
        /// </summary>
        public virtual string Caption { get; set; }

        public virtual string EffectTypeDisplayName { get { return "None"; } }

        /// <summary>
        /// Written into the &lt;Type&gt; header tag. The base class writes "None" unless a subclass
        /// overrides it.
        /// </summary>
        public virtual string EffectTypeName { get { return "None"; } }

        /// <summary>
        /// Builds the command button, sets up the C# resolver and command editor, then the HLSL
        /// editor. Both editors are wired to the same selection, context-menu, tip-image, undo/redo
        /// and change handlers.
        /// </summary>
        public EditorForm()
        {
            InitializeComponent();

            headerPanel.Height = 32;

            // x tracks the next free horizontal position. After the button it is 5 + 100 + 5 =
            // 110, the same as commandPanel's designer width.
            int margin = 5, x = margin;

            commandButton = new SimpleButton();
            commandButton.Text = "Command";
            // CalcBestSize fixes the height for the text. The width is then forced to 100 on the
            // next line.
            commandButton.Size = commandButton.CalcBestSize();
            commandButton.Width = 100;
            commandButton.ImageToTextAlignment = ImageAlignToText.LeftCenter;
            commandButton.Dock = DockStyle.None;
            commandPanel.Controls.Add(commandButton);
            commandButton.Location = new Point(x, margin);
            commandButton.Image = Properties.Resources.arrow_Sync_16xLG;
            x += commandButton.Width + margin;

            commandButton.Click += new EventHandler(CommandButton_Click);

            // The resolver's cache goes in the folder holding the running assembly.
            dotNetProjectResolver.CachePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // These references feed IntelliPrompt in the command editor: mscorlib, System, the
            // generic collections, EffectScript and SharpDX.
            dotNetProjectResolver.AddExternalReferenceForMSCorLib();
            dotNetProjectResolver.AddExternalReferenceForSystemAssembly("System");
            dotNetProjectResolver.AddExternalReferenceForSystemAssembly("System.Collections.Generic");
            dotNetProjectResolver.AddExternalReference("EffectScript");
            dotNetProjectResolver.AddExternalReference("SharpDX");

            CSharpSyntaxLanguage lang = new CSharpSyntaxLanguage();
            commandEditor = new LineReadOnlySyntaxEditor();
            commandEditor.Document.Filename = "Command.cs";
            commandEditor.Document.Language = lang;
            commandEditor.Document.LanguageData = dotNetProjectResolver;
            // Swaps the font face to MS Gothic and keeps the editor's current size.
            commandEditor.Font = new Font("MS Gothic", commandEditor.Font.Size);
            commandEditor.Dock = DockStyle.Fill;
            commandEditor.AutoScroll = true;
            commandEditor.DefaultContextMenuEnabled = false;
            commandEditor.ScrollBarType = ScrollBarType.Native;
            // Hidden at start, so the HLSL editor is the one shown first.
            commandEditor.Visible = false;

            // Same selection colours as the HLSL editor, so both editors look alike.
            commandEditor.RendererResolved.SelectionFocusedForeColor = Color.Black;
            commandEditor.RendererResolved.SelectionFocusedBackColor = Color.FromArgb(156, 199, 230);
            commandEditor.RendererResolved.SelectionUnfocusedForeColor = Color.Black;
            commandEditor.RendererResolved.SelectionUnfocusedBackColor = Color.FromArgb(226, 230, 214);

            // Disables the built-in Ctrl+C/X/V/Z/Y/A bindings. Each line takes the first link for
            // its key, so a key with no link would throw. The same actions remain available
            // through the form's public Copy, Cut, Paste, Undo, Redo and SelectAll methods.
            commandEditor.CommandLinks.GetApplicableCommandLinks(Keys.C | Keys.Control)[0].Enabled = false;
            commandEditor.CommandLinks.GetApplicableCommandLinks(Keys.X | Keys.Control)[0].Enabled = false;
            commandEditor.CommandLinks.GetApplicableCommandLinks(Keys.V | Keys.Control)[0].Enabled = false;
            commandEditor.CommandLinks.GetApplicableCommandLinks(Keys.Z | Keys.Control)[0].Enabled = false;
            commandEditor.CommandLinks.GetApplicableCommandLinks(Keys.Y | Keys.Control)[0].Enabled = false;
            commandEditor.CommandLinks.GetApplicableCommandLinks(Keys.A | Keys.Control)[0].Enabled = false;

            commandEditor.SelectionChanged += new SelectionEventHandler(Editor_SelectionChanged);
            commandEditor.ContextMenuRequested += new ContextMenuRequestEventHandler(HlslSyntaxEditor_ContextMenuRequested);
            commandEditor.IntelliPromptTipImageRequested += new IntelliPromptTipImageRequestedEventHandler(Editor_IntelliPromptTipImageRequested);
            // Checks the event for null before invoking it, so nothing happens when no one has
            // subscribed.
            commandEditor.DocumentUndoRedoStateChanged += (o, e) =>
            {
                if (UndoRedoChanged != null)
                {
                    UndoRedoChanged();
                }
            };

            // Any text change marks the form dirty, including changes made from code.
            // LoadEffectFile clears the field again after loading.
            commandEditor.TextChanged += (o, e) =>
            {
                Changed = true;
            };

            // Both editors are added to the same panel and docked to fill it. Only their Visible
            // flags decide which one shows.
            syntaxEditorPanel.Controls.Add(commandEditor);

            HlslEditor = new LineReadOnlySyntaxEditor();
            syntaxEditorPanel.Controls.Add(HlslEditor);
            HlslEditor.Dock = DockStyle.Fill;
            HlslEditor.AutoScroll = true;
            HlslEditor.ScrollBarType = ScrollBarType.Native;

            HlslEditor.CommandLinks.GetApplicableCommandLinks(Keys.C | Keys.Control)[0].Enabled = false;
            HlslEditor.CommandLinks.GetApplicableCommandLinks(Keys.X | Keys.Control)[0].Enabled = false;
            HlslEditor.CommandLinks.GetApplicableCommandLinks(Keys.V | Keys.Control)[0].Enabled = false;
            HlslEditor.CommandLinks.GetApplicableCommandLinks(Keys.Z | Keys.Control)[0].Enabled = false;
            HlslEditor.CommandLinks.GetApplicableCommandLinks(Keys.Y | Keys.Control)[0].Enabled = false;
            HlslEditor.CommandLinks.GetApplicableCommandLinks(Keys.A | Keys.Control)[0].Enabled = false;

            // The HLSL language gets no LanguageData. Symbol lookups here rely on the document's
            // SemanticParseData instead.
            HlslSyntaxLanguage sl = new HlslSyntaxLanguage();
            HlslEditor.DefaultContextMenuEnabled = false;
            HlslEditor.Document.Language = sl;
            HlslEditor.Font = new Font("MS Gothic", HlslEditor.Font.Size);
            // Placeholder document name, used until FileName is set.
            HlslEditor.Document.Filename = "default.eff";

            HlslEditor.RendererResolved.SelectionFocusedForeColor = Color.Black;
            HlslEditor.RendererResolved.SelectionFocusedBackColor = Color.FromArgb(156, 199, 230);
            HlslEditor.RendererResolved.SelectionUnfocusedForeColor = Color.Black;
            HlslEditor.RendererResolved.SelectionUnfocusedBackColor = Color.FromArgb(226, 230, 214);

            HlslEditor.SelectionChanged += new SelectionEventHandler(Editor_SelectionChanged);
            HlslEditor.ContextMenuRequested += new ContextMenuRequestEventHandler(HlslSyntaxEditor_ContextMenuRequested);
            HlslEditor.IntelliPromptTipImageRequested += new IntelliPromptTipImageRequestedEventHandler(Editor_IntelliPromptTipImageRequested);
            HlslEditor.DocumentUndoRedoStateChanged += (o, e) =>
            {
                if (UndoRedoChanged != null)
                {
                    UndoRedoChanged();
                }
            };

            HlslEditor.TextChanged += (o, e) =>
            {
                Changed = true;
            };
        }

        /// <summary>
        /// Shows the dialog when a save-as is asked for or there is no path yet. Cancelling returns
        /// without writing anything. Any exception, from the dialog or from writing, is shown in a
        /// message box and leaves Changed as it was.
        /// </summary>
        public void Save(bool saveas)
        {
            try
            {
                if (saveas || string.IsNullOrEmpty(FileName))
                {
                    using (SaveFileDialog sfd = new SaveFileDialog())
                    {
                        sfd.FileName = Caption;
                        sfd.Filter = "Effect file(*.eff;*.fx)|*.eff;*.fx";
                        if (sfd.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                        {
                            FileName = sfd.FileName;
                            // Caption becomes just the file name part, for example "C:\fx\a.eff"
                            // becomes "a.eff".
                            Caption = Path.GetFileName(FileName);
                        }
                        else
                        {
                            return;
                        }
                    }
                }

                // Overwrites the file, since append is false, and encodes the text as Shift-JIS.
                using (StreamWriter sw = new StreamWriter(FileName, false, Encoding.GetEncoding("shift_jis")))
                {
                    Save(sw);
                    sw.Close();
                    // Setting Changed to false resets the title to Caption. The next line then
                    // replaces it with the bare file name.
                    this.Changed = false;
                    this.Text = Path.GetFileName(FileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Properties.Resources.ErrorMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Writes a fixed "&lt;Effect/&gt;" line and then one tag per metadata field. Null fields
        /// come out as empty tags, because string concatenation treats null as empty.
        /// </summary>
        public virtual void Save(StreamWriter stream)
        {
            stream.WriteLine("<Effect/>");
            stream.WriteLine("<Type>" + EffectTypeName + "</Type>");
            stream.WriteLine("<Name>" + EffectName + "</Name>");
            stream.WriteLine("<Author>" + Author + "</Author>");
            stream.WriteLine("<Version>" + Version + "</Version>");
            stream.WriteLine("<Description>" + Description + "</Description>");

            // Subclass content follows the header, in the same stream.
            SaveCore(stream);
        }

        /// <summary>
        /// Hook for subclasses. The base class adds nothing after the header.
        /// </summary>
        protected virtual void SaveCore(StreamWriter stream)
        {
        }

        /// <summary>
        /// Copies the metadata from the effect text, lets LoadCore fill the editors, and then
        /// clears the dirty flag.
        /// </summary>
        public virtual void LoadEffectFile(EffectScript.EffectText effecttext)
        {
            EffectName = effecttext.Name;
            Author = effecttext.Author;
            Version = effecttext.Version;
            Description = effecttext.Description;
            Edge = effecttext.drawEdge;
            SelfShadow = effecttext.drawSelfShadow;

            LoadCore(effecttext);
            // Comes after LoadCore, so the TextChanged events fired while filling the editors do
            // not leave the form dirty. It writes the field, so the title is not touched.
            changed = false;
        }

        protected virtual void LoadCore(EffectScript.EffectText effecttext)
        {
        }

        /// <summary>
        /// Writes range idx as one tag line, but only when its Enable is false. For example,
        /// offsets 120 to 150 write the 30 characters between them.
        /// </summary>
        protected void SetRangeString(StreamWriter stream, LineReadOnlySyntaxEditor editor, int idx, string tag)
        {
            LineRange lr = editor.RangeList[idx];
            if (!lr.Enable)
            {
                lr.SetOffset(editor);
                stream.WriteLine("<" + tag + ">" + editor.Document.GetSubstring(lr.StartOffset, lr.EndOffset - lr.StartOffset) + "</" + tag + ">");
            }
        }

        /// <summary>
        /// When force is set or text is non-empty, it clears the range's Enable flag and replaces
        /// the range's text with text. When text is empty and force is off, it only sets Enable and
        /// keeps the old text. With force on and empty text, the range is emptied and left with
        /// Enable false.
        /// </summary>
        protected virtual void SetElement(LineReadOnlySyntaxEditor editor, int idx, string text, bool force)
        {
            if (force || !string.IsNullOrEmpty(text))
            {
                editor.RangeList[idx].Enable = false;
                editor.RangeList[idx].SetOffset(editor);
                // SetOffset is called before the deletion, and the length is EndOffset −
                // StartOffset. The insert then goes in at the same StartOffset, so the new text
                // takes the old span's place.
                editor.Document.DeleteText(DocumentModificationType.ReadOnlyRangeMarking, editor.RangeList[idx].StartOffset, editor.RangeList[idx].EndOffset - editor.RangeList[idx].StartOffset);
                editor.Document.InsertText(DocumentModificationType.GroupedActionPart, editor.RangeList[idx].StartOffset, text);
            }
            else if (!force)
            {
                editor.RangeList[idx].Enable = true;
            }
        }

        /// <summary>
        /// Swaps which editor is visible and renames the button to the other one. Select moves the
        /// focus so that ActiveControl-based commands reach the editor now shown.
        /// </summary>
        void CommandButton_Click(object sender, EventArgs e)
        {
            if (commandEditor.Visible)
            {
                commandButton.Text = "Command";
                HlslEditor.Visible = true;
                commandEditor.Visible = false;
                HlslEditor.Select();
            }
            else
            {
                commandButton.Text = "HLSL";
                commandEditor.Visible = true;
                HlslEditor.Visible = false;
                commandEditor.Select();
            }
        }

        /// <summary>
        /// Adds a checkbox-style CheckButton to sectionPanel. Its image shows index 0 (unchecked)
        /// or index 1 (checked) from checkImageList. The width gets 20 extra pixels for the image.
        /// No Location is set here, so the caller must place the returned button.
        /// </summary>
        protected CheckButton InitCheckBox(string text, bool check)
        {
            var btn = new CheckButton(check);
            btn.Text = text;
            btn.Size = btn.CalcBestSize();
            btn.Width += 20;
            btn.Dock = DockStyle.None;
            btn.ImageList = checkImageList;
            btn.ImageToTextAlignment = ImageAlignToText.LeftCenter;
            btn.ImageIndex = 0;
            btn.CheckedChanged += (o, e) =>
            {
                if (btn.Checked)
                {
                    (o as CheckButton).ImageIndex = 1;
                }
                else
                {
                    (o as CheckButton).ImageIndex = 0;
                }
            };
            sectionPanel.Controls.Add(btn);
            return btn;
        }

        /// <summary>
        /// Reports the selection start, not the end, as the caret position.
        /// </summary>
        void Editor_SelectionChanged(Object sender, SelectionEventArgs e)
        {
            OnEditorCarretPositionChanged(e.Selection.StartDocumentPosition.Line,
                e.Selection.StartDocumentPosition.Character,
                e.Selection.StartOffset);
        }
        
        protected virtual void OnEditorCarretPositionChanged(int line, int character, int offset)
        {
            if (EditorCarretPositionChanged != null)
            {
                EditorCarretPositionChanged(line, character, offset);
            }
        }

        /// <summary>
        /// Reports the active editor's selection start. It does nothing when no editor is active or
        /// no one listens.
        /// </summary>
        protected virtual void OnEditorCarretPositionChanged()
        {
            if (EditorCarretPositionChanged != null)
            {
                if (this.ActiveControl is LineReadOnlySyntaxEditor)
                {
                    var editor = this.ActiveControl as LineReadOnlySyntaxEditor;
                    EditorCarretPositionChanged(editor.SelectedView.Selection.StartDocumentPosition.Line,
                        editor.SelectedView.Selection.StartDocumentPosition.Character,
                        editor.SelectedView.Selection.StartOffset);
                }
            }
        }

        protected void SetSectionEnable(int idx, bool enable)
        {
            HlslEditor.SetReadOnlyRangeEnable(idx, !enable);
            int offset = HlslEditor.Document.PositionToOffset(new DocumentPosition(HlslEditor.RangeList[idx].Start - 1, 0));
            HlslEditor.Select();
            SetSelection(offset, offset);
        }

        /// <summary>
        /// Hides any open quick-info tip before the menu appears. A symbol lookup happens only for
        /// the HLSL editor, so from the command editor the flag passed on is always false.
        /// </summary>
        protected void HlslSyntaxEditor_ContextMenuRequested(Object sender, ContextMenuRequestEventArgs e)
        {
            if (sender is LineReadOnlySyntaxEditor)
            {
                var editor = sender as LineReadOnlySyntaxEditor;
                editor.IntelliPrompt.QuickInfo.Hide();
                
                string tokentext;
                AstNode node = null;
                if (editor == HlslEditor)
                {
                    node = GetAstNode(editor, editor.SelectedView.Selection.StartOffset, out tokentext);
                }
                if (ShowContextMenu != null)
                {
                    ShowContextMenu((node != null), (sender as LineReadOnlySyntaxEditor).PointToScreen(e.MouseLocation));
                }
                
            }
        }

        /// <summary>
        /// Looks up the tip image by the source name among the project resources. GetObject returns
        /// null for an unknown name, which leaves the image empty.
        /// </summary>
        protected void Editor_IntelliPromptTipImageRequested(object sender, IntelliPromptTipImageRequestedEventArgs e)
        {
            e.Image = (Bitmap)Properties.Resources.ResourceManager.GetObject(e.Source, Properties.Resources.Culture);
        }

        /// <summary>
        /// Stops SemanticParserService and then disposes the resolver and prunes its cache, before
        /// disposing the designer's components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                SemanticParserService.Stop();
                dotNetProjectResolver.Dispose();
                dotNetProjectResolver.PruneCache();

                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Copy, Cut, Paste, Undo, Redo and SelectAll below each act on the focused editor. When
        /// the focus is elsewhere they do nothing.
        /// </summary>
        public void Copy()
        {
            if (this.ActiveControl is LineReadOnlySyntaxEditor)
            {
                (this.ActiveControl as LineReadOnlySyntaxEditor).SelectedView.CopyToClipboard();
            }
        }

        public void Cut()
        {
            if (this.ActiveControl is LineReadOnlySyntaxEditor)
            {
                (this.ActiveControl as LineReadOnlySyntaxEditor).SelectedView.CutToClipboard();
            }
        }

        public void Paste()
        {
            if (this.ActiveControl is LineReadOnlySyntaxEditor)
            {
                (this.ActiveControl as LineReadOnlySyntaxEditor).SelectedView.PasteFromClipboard();
            }
        }

        public void Undo()
        {
            if (this.ActiveControl is LineReadOnlySyntaxEditor)
            {
                (this.ActiveControl as LineReadOnlySyntaxEditor).Document.UndoRedo.Undo();
            }
        }

        /// <summary>
        /// False when the focus is not in an editor. CanRedo below works the same way.
        /// </summary>
        public bool CanUndo
        {
            get
            {
                return (this.ActiveControl is LineReadOnlySyntaxEditor &&
                    (this.ActiveControl as LineReadOnlySyntaxEditor).Document.UndoRedo.CanUndo);
            }
        }

        public void Redo()
        {
            if (this.ActiveControl is LineReadOnlySyntaxEditor)
            {
                (this.ActiveControl as LineReadOnlySyntaxEditor).Document.UndoRedo.Redo();
            }
        }

        public bool CanRedo
        {
            get
            {
                return (this.ActiveControl is LineReadOnlySyntaxEditor &&
                    (this.ActiveControl as LineReadOnlySyntaxEditor).Document.UndoRedo.CanRedo);
            }
        }

        public void SelectAll()
        {
            if (this.ActiveControl is LineReadOnlySyntaxEditor)
            {
                (this.ActiveControl as LineReadOnlySyntaxEditor).SelectedView.Selection.SelectAll();
            }
        }

        /// <summary>
        /// Clears the earlier highlights first, so an empty search text just removes them. Every
        /// match then gets a highlight, and a start offset that already has an indicator is
        /// skipped.
        /// </summary>
        public void Search(string text, bool ignoreCase, bool searchUp)
        {
            if (this.ActiveControl is LineReadOnlySyntaxEditor)
            {
                var editor = this.ActiveControl as LineReadOnlySyntaxEditor;
                editor.findIndicatorLayer.Clear();
                if (!string.IsNullOrEmpty(text))
                {
                    FindReplaceOptions opt = new FindReplaceOptions()
                    {
                        FindText = text,
                        MatchCase = !ignoreCase,
                        SearchUp = searchUp,
                        SearchType = FindReplaceSearchType.Normal,
                        ChangeSelection = false,
                    };
                    FindReplaceResultSet results = editor.Document.FindReplace.FindAll(opt);
                    foreach (FindReplaceResult res in results)
                    {
                        if (!editor.findIndicatorLayer.Contains(res.StartOffset))
                        {
                            editor.findIndicatorLayer.Add(new HighlightingStyleSpanIndicator(null, editor.findstyle), res.TextRange);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds one match past the current selection and selects it. It does nothing for empty
        /// text or when no editor is focused.
        /// </summary>
        public void FindNext(string text, bool ignoreCase, bool searchUp)
        {
            if (!string.IsNullOrEmpty(text) && this.ActiveControl is LineReadOnlySyntaxEditor)
            {
                var editor = this.ActiveControl as LineReadOnlySyntaxEditor;
                FindReplaceOptions opt = new FindReplaceOptions()
                {
                    FindText = text,
                    MatchCase = !ignoreCase,
                    SearchUp = searchUp,
                    SearchType = FindReplaceSearchType.Normal,
                    ChangeSelection = false,
                };
                int off;
                if (searchUp)
                {
                    // FindNext starts at the far side of the selection so it does not find the
                    // current match again, but finds one that touches it.
                    off = editor.SelectedView.Selection.StartOffset;
                }
                else
                {
                    off = editor.SelectedView.Selection.EndOffset;
                }
                FindReplaceResultSet results = editor.Document.FindReplace.Find(opt, off);
                if (results.Count > 0)
                {
                    // Only the first result is used. SetSelection scrolls it into view if needed.
                    SetSelection(results[0].StartOffset, results[0].EndOffset);
                }
            }
        }

        /// <summary>
        /// Starts from the selection start when searching down, so a match that is already selected
        /// is itself replaced. For example, if FindNext selected "foo" at 40–43, the search starts
        /// at 40 and replaces it. The selection then covers the replacement text.
        /// </summary>
        public void ReplaceNext(string text, string replacetext, bool ignoreCase, bool searchUp)
        {
            if (!string.IsNullOrEmpty(text) && this.ActiveControl is LineReadOnlySyntaxEditor)
            {
                var editor = this.ActiveControl as LineReadOnlySyntaxEditor;
                FindReplaceOptions opt = new FindReplaceOptions()
                {
                    FindText = text,
                    ReplaceText = replacetext,
                    MatchCase = !ignoreCase,
                    SearchUp = searchUp,
                    SearchType = FindReplaceSearchType.Normal,
                    ChangeSelection = false,
                };
                int off;
                if (searchUp)
                {
                    off = editor.SelectedView.Selection.EndOffset;
                }
                else
                {
                    off = editor.SelectedView.Selection.StartOffset;
                }
                FindReplaceResultSet results = editor.Document.FindReplace.Find(opt, off);
                if (results.Count > 0)
                {
                    editor.Document.FindReplace.Replace(opt, results[0]);
                    SetSelection(results[0].StartOffset, results[0].StartOffset + replacetext.Length);
                }
            }
        }

        /// <summary>
        /// Clears the old highlights and replaces every match. Each reported start offset then gets
        /// a highlight of replacetext.Length characters.
        /// </summary>
        public void ReplaceAll(string text, string replacetext, bool ignoreCase)
        {
            if (this.ActiveControl is LineReadOnlySyntaxEditor)
            {
                var editor = this.ActiveControl as LineReadOnlySyntaxEditor;
                editor.findIndicatorLayer.Clear();
                if (!string.IsNullOrEmpty(text))
                {
                    FindReplaceOptions opt = new FindReplaceOptions()
                    {
                        FindText = text,
                        ReplaceText = replacetext,
                        MatchCase = !ignoreCase,
                        SearchType = FindReplaceSearchType.Normal,
                        ChangeSelection = false,
                    };

                    FindReplaceResultSet results = editor.Document.FindReplace.ReplaceAll(opt);
                    foreach (FindReplaceResult res in results)
                    {
                        if (!editor.findIndicatorLayer.Contains(res.StartOffset))
                        {
                            editor.findIndicatorLayer.Add(new HighlightingStyleSpanIndicator(null, editor.findstyle), res.StartOffset, replacetext.Length);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when no editor has the focus.
        /// </summary>
        public string GetSelectedText()
        {
            if (this.ActiveControl is LineReadOnlySyntaxEditor)
            {
                return (this.ActiveControl as LineReadOnlySyntaxEditor).SelectedView.SelectedText;
            }
            return null;
        }

        public string GetHlslText()
        {
            return HlslEditor.Document.Text;
        }

        public string GetCommandText()
        {
            return commandEditor.Document.Text;
        }
        
        /// <summary>
        /// Row and column are passed unchanged to DocumentPosition. The method returns -1 when no
        /// editor has the focus.
        /// </summary>
        public int GetOffset(int row, int column)
        {
            if (this.ActiveControl is LineReadOnlySyntaxEditor)
            {
                return (this.ActiveControl as LineReadOnlySyntaxEditor).Document.PositionToOffset(new DocumentPosition(row, column));
            }
            else
            {
                return -1;
            }
        }

        public void SetCompileError(List<ErrorMessage> errorlist)
        {
            if (this.ActiveControl is LineReadOnlySyntaxEditor)
            {
                var editor = this.ActiveControl as LineReadOnlySyntaxEditor;
                int offset;
                foreach (var error in errorlist)
                {
                    offset = editor.Document.PositionToOffset(new DocumentPosition(error.Row - 1, error.Column - 1));
                    if (!editor.errorIndicatorLayer.Contains(offset))
                    {
                        editor.errorIndicatorLayer.Add(new CompilerErrorSpanIndicator(), offset, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Leaves the same state as CommandButton_Click would for that editor. Calling it with the
        /// editor already shown changes nothing.
        /// </summary>
        public void SelectEditor(EditorType editortype)
        {
            if (editortype == EditorType.Command)
            {
                commandButton.Text = "HLSL";
                commandEditor.Visible = true;
                commandEditor.Select();
                HlslEditor.Visible = false;
            }
            else
            {
                commandButton.Text = "Command";
                HlslEditor.Visible = true;
                HlslEditor.Select();
                commandEditor.Visible = false;
            }
        }

        /// <summary>
        /// Focuses the visible editor and then reports its caret, so listeners refresh after the
        /// form is activated.
        /// </summary>
        public void ActivateEditor()
        {
            if (HlslEditor.Visible)
            {
                HlslEditor.Select();
            }
            else
            {
                commandEditor.Select();
            }
            OnEditorCarretPositionChanged();
        }

        public void ClearCompileError()
        {
            HlslEditor.errorIndicatorLayer.Clear();
            commandEditor.errorIndicatorLayer.Clear();
        }

        /// <summary>
        /// Inserts "//" at the smallest indent among the non-empty selected lines. For example,
        /// lines indented 8 and 4 both get "//" at column 4. Empty lines are left alone. If every
        /// line is empty, the minimum stays int.MaxValue, but nothing is inserted.
        /// </summary>
        public void CommentOut()
        {
            if (this.ActiveControl is LineReadOnlySyntaxEditor)
            {
                var editor = this.ActiveControl as LineReadOnlySyntaxEditor;

                int startLine = editor.SelectedView.Selection.StartDocumentPosition.Line;
                int endLine = editor.SelectedView.Selection.EndDocumentPosition.Line;
                // Swaps the ends of a reversed selection so the loops always run from the top line
                // down.
                if (endLine < startLine)
                {
                    int tmp = endLine;
                    endLine = startLine;
                    startLine = tmp;
                }

                int minindent = int.MaxValue;
                for (int i = startLine; i <= endLine; i++)
                {
                    if (editor.Document.Lines[i].Length > 0)
                    {
                        if (editor.Document.Lines[i].IndentAmount < minindent)
                        {
                            minindent = editor.Document.Lines[i].IndentAmount;
                        }
                    }
                }

                // Groups all the inserts so a single Undo removes them together.
                editor.Document.UndoRedo.StartGroup(DocumentModificationType.GroupedActionPart, editor.SelectedView.Selection.TextRange);
                int offset;
                for (int i = startLine; i <= endLine; i++)
                {
                    if (editor.Document.Lines[i].Length > 0)
                    {
                        offset = editor.Document.PositionToOffset(new DocumentPosition(i, minindent));
                        editor.Document.InsertText(DocumentModificationType.GroupedActionPart, offset, "//");
                    }
                }

                // Widens the selection to whole lines, from column 0 of the first line to the end
                // of the last line.
                editor.SelectedView.Selection.StartOffset = editor.Document.PositionToOffset(new DocumentPosition(startLine, 0));
                editor.SelectedView.Selection.EndOffset = editor.Document.PositionToOffset(new DocumentPosition(endLine, editor.Document.Lines[endLine].Length));
                editor.Document.UndoRedo.EndGroup();
            }
        }

        /// <summary>
        /// Removes "//" only where it sits directly after a line's indentation. Lines whose comment
        /// marker is elsewhere stay as they are. The removals form one undo group and the selection
        /// is widened to whole lines.
        /// </summary>
        public void CommentOutUndo()
        {
            if (this.ActiveControl is LineReadOnlySyntaxEditor)
            {
                var editor = this.ActiveControl as LineReadOnlySyntaxEditor;

                int startLine = editor.SelectedView.Selection.StartDocumentPosition.Line;
                int endLine = editor.SelectedView.Selection.EndDocumentPosition.Line;
                if (endLine < startLine)
                {
                    int tmp = endLine;
                    endLine = startLine;
                    startLine = tmp;
                }

                editor.Document.UndoRedo.StartGroup(DocumentModificationType.GroupedActionPart, editor.SelectedView.Selection.TextRange);
                int offset;
                for (int i = startLine; i <= endLine; i++)
                {
                    if (editor.Document.Lines[i].Length > 0)
                    {
                        offset = editor.Document.PositionToOffset(new DocumentPosition(i, editor.Document.Lines[i].IndentAmount));
                        if (editor.Document.GetSubstring(offset, 2) == "//")
                        {
                            editor.Document.DeleteText(DocumentModificationType.ReadOnlyRangeMarking, offset, 2);
                        }
                    }
                }

                editor.SelectedView.Selection.StartOffset = editor.Document.PositionToOffset(new DocumentPosition(startLine, 0));
                editor.SelectedView.Selection.EndOffset = editor.Document.PositionToOffset(new DocumentPosition(endLine, editor.Document.Lines[endLine].Length));
                editor.Document.UndoRedo.EndGroup();
            }
        }

        /// <summary>
        /// Renames every reference to the symbol at the caret in the HLSL editor. It refuses, with
        /// a warning, when any reference line falls inside a range whose Enable is true. The
        /// range's Start and End are one-based, hence the −1.
        /// </summary>
        public void Rename()
        {
            if (this.ActiveControl is LineReadOnlySyntaxEditor)
            {
                var editor = this.ActiveControl as LineReadOnlySyntaxEditor;
                if (editor == HlslEditor)
                {
                    int offset = editor.SelectedView.Selection.StartOffset;
                    AstNode node;
                    string tokentext;
                    var list = FindAllReference(editor, offset, out node, out tokentext);
                    if (list != null && list.Count > 0)
                    {
                        foreach (var refitem in list)
                        {
                            DocumentPosition start = editor.Document.OffsetToPosition(refitem.StartOffset);
                            DocumentPosition end = editor.Document.OffsetToPosition(refitem.EndOffset);

                            foreach (LineRange item in editor.RangeList)
                            {
                                if (item.Enable)
                                {
                                    if (end.Line >= item.Start - 1 && start.Line <= item.End - 1)
                                    {
                                        MessageBox.Show(this, Properties.Resources.CanNotRenameMessage, Properties.Resources.ErrorMessageCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                        return;
                                    }
                                }
                            }
                        }

                        using (RenameDialog dlg = new RenameDialog(editor, tokentext, list))
                        {
                            if (dlg.ShowDialog() == DialogResult.OK)
                            {
                                int carretOffset = editor.SelectedView.Selection.StartOffset;
                                // Remembers the scroll position so it can be restored after the
                                // replacements.
                                int lineIndex = editor.SelectedView.FirstVisibleDisplayLineIndex;
                                // For example, renaming "foo" to "barbaz" gives diff 3. With two
                                // references before a caret at 100, the caret moves to 106.
                                int diff = dlg.ReName.Length - tokentext.Length;

                                // Sorted by start offset. Two references with the same start
                                // offset would make Add throw.
                                SortedList<int, ReferenceData> sl = new SortedList<int, ReferenceData>(list.Count);
                                foreach (var item in list)
                                {
                                    sl.Add(item.StartOffset, item);
                                }

                                ReferenceData data;
                                editor.Document.UndoRedo.StartGroup(DocumentModificationType.CustomEdit);
                                editor.SuspendPainting();
                                // Replaces from the last offset back to the first, so offsets not
                                // yet processed stay valid after each length change.
                                for (int i = sl.Count - 1; i >= 0; i--)
                                {
                                    data = sl.Values[i];
                                    editor.Document.ReplaceText(DocumentModificationType.CustomEdit, data.StartOffset, data.EndOffset - data.StartOffset, dlg.ReName);
                                    if (data.StartOffset < carretOffset)
                                    {
                                        carretOffset += diff;
                                    }
                                }
                                editor.SelectedView.Selection.StartOffset = carretOffset;
                                editor.SelectedView.FirstVisibleDisplayLineIndex = lineIndex;
                                editor.Document.UndoRedo.EndGroup();
                                editor.ResumePainting();
                                // Reparses so SemanticParseData reflects the new names before the
                                // next lookup.
                                editor.Document.Reparse();
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Selects the declaration of the symbol at the caret. For a Function node only
        /// tokentext.Length characters from its start are selected, not the node's whole span.
        /// </summary>
        public void GotoDefinition()
        {
            if (this.ActiveControl is LineReadOnlySyntaxEditor)
            {
                var editor = this.ActiveControl as LineReadOnlySyntaxEditor;
                if (editor == HlslEditor)
                {
                    int offset = editor.SelectedView.Selection.StartOffset;
                    string tokentext;
                    AstNode node = GetAstNode(editor, offset, out tokentext);
                    if (node != null)
                    {
                        if (node is Function)
                        {
                            SetSelection(editor, node.StartOffset, node.StartOffset + tokentext.Length);
                        }
                        else
                        {
                            SetSelection(editor, node.StartOffset, node.EndOffset);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null unless the HLSL editor has the focus and a symbol resolves at the caret.
        /// </summary>
        public List<ReferenceData> FindAllReferences()
        {
            List<ReferenceData> reflist = null;
            if (this.ActiveControl is LineReadOnlySyntaxEditor)
            {
                var editor = this.ActiveControl as LineReadOnlySyntaxEditor;
                if (editor == HlslEditor)
                {
                    int offset = editor.SelectedView.Selection.StartOffset;
                    AstNode node;
                    string tokentext;
                    reflist = FindAllReference(editor, offset, out node, out tokentext);
                }
            }
            return reflist;
        }

        /// <summary>
        /// Index 0 of the result is the declaration and the rest are uses. Callers such as Rename
        /// depend on that order. Returns null when no symbol resolves at the offset.
        /// </summary>
        protected List<ReferenceData> FindAllReference(LineReadOnlySyntaxEditor editor, int offset, out AstNode node, out string tokentext)
        {
            node = GetAstNode(editor, offset, out tokentext);
            if (node == null)
            {
                return null;
            }

            CompilationUnit cu = editor.Document.SemanticParseData as CompilationUnit;
            List<VariantItem> list = new List<VariantItem>();
            // A top-level declaration or a struct member can be used anywhere, so the unit itself
            // and every function body are searched. A declaration inside a statement is searched
            // only in that statement and its nested statements.
            if (node.ParentNode == null || node.ParentNode == cu || node.ParentNode is StructDeclare)
            {
                FindAllReference(cu, node, list);
                foreach (Function func in cu.Functions)
                {
                    FindAllReference(func, node, list);
                }
            }
            else if (node.ParentNode is Statement)
            {
                FindAllReference(node.ParentNode as Statement, node, list);
            }

            // One slot more than the uses, to make room for the declaration entry.
            List<ReferenceData> res = new List<ReferenceData>(list.Count + 1);
            if (node is Identifier)
            {
                // An Identifier contributes its whole span. A Function contributes only its name's
                // length from its start.
                res.Add(new ReferenceData(node.DisplayText, node.StartOffset, node.EndOffset));
            }
            else if (node is Function)
            {
                res.Add(new ReferenceData(node.DisplayText, node.StartOffset, node.StartOffset + tokentext.Length));
            }
            foreach (var item in list)
            {
                res.Add(new ReferenceData(item.Name, item.StartOffset, item.EndOffset));
            }

            // The first entry's text gets the use count, res.Count − 1. For example, three uses
            // put 3 inside the parentheses, before the References resource string.
            res[0].Text = string.Format(node.DisplayText + " ({0}" + Properties.Resources.References + ")", res.Count - 1);

            for (int i = 1; i < res.Count; i++)
            {
                DocumentPosition pos = editor.Document.OffsetToPosition(res[i].StartOffset);
                res[i].Text = string.Format("({0,3},{1,3}): ", pos.Line + 1, pos.Character + 1) + editor.Document.Lines[pos.Line].Text.Trim();
            }

            return res;
        }

        /// <summary>
        /// Collects, depth first, the VariantItems whose RelatedID is the node itself. A
        /// statement's own items are collected before those of its nested statements, and
        /// duplicates are not filtered.
        /// </summary>
        protected void FindAllReference(Statement stat, AstNode node, List<VariantItem> list)
        {
            foreach (var item in stat.ItemList)
            {
                var vi = item as VariantItem;
                if (vi != null)
                {
                    if (vi.RelatedID == node)
                    {
                        list.Add(vi);
                    }
                }
            }

            foreach (Statement ns in stat.Statements)
            {
                FindAllReference(ns, node, list);
            }
        }

        public void SetSelection(LineReadOnlySyntaxEditor editor, int start, int end)
        {
            if (editor != null)
            {
                DocumentPosition pos = editor.Document.OffsetToPosition(start);
                if (pos.Line < editor.SelectedView.FirstVisibleDisplayLineIndex ||
                    pos.Line > editor.SelectedView.FirstVisibleDisplayLineIndex + editor.SelectedView.VisibleDisplayLineCount)
                {
                    editor.SelectedView.FirstVisibleDisplayLineIndex = Math.Max(pos.Line - editor.SelectedView.VisibleDisplayLineCount / 2, 0);
                }

                editor.SelectedView.Selection.StartOffset = start;
                editor.SelectedView.Selection.EndOffset = end;
            }
        }

        /// <summary>
        /// Applies to the focused editor only. It does nothing otherwise.
        /// </summary>
        public void SetSelection(int start, int end)
        {
            if (this.ActiveControl is LineReadOnlySyntaxEditor)
            {
                var editor = this.ActiveControl as LineReadOnlySyntaxEditor;
                SetSelection(editor, start, end);
            }
        }
        
        /// <summary>
        /// Resolves the declaration for the token at offset, based on what kind of node encloses
        /// it. Inside a Statement, a token followed by "(" is looked up as a function in the
        /// compilation unit, and any other token as an identifier in the statement's scope. A
        /// SimpleName is looked up as a struct. For a Member, it looks up the identifier named
        /// mem.Name, then the struct named by that identifier's Type, then the struct member whose
        /// name equals the token. Sampler and state declarations look up an identifier. Any other
        /// case returns null.
        /// </summary>
        protected AstNode GetAstNode(LineReadOnlySyntaxEditor editor, int offset, out string tokentext)
        {
            bool isFunction;
            GetCurrentToken(editor, offset, out isFunction, out tokentext);
            AstNode node = GetCurrentNode(editor, offset);

            if (node is Statement)
            {
                if (isFunction)
                {
                    return (editor.Document.SemanticParseData as CompilationUnit).FindFunction(tokentext);
                }
                else
                {
                    return (node as Statement).FindIdentifier(tokentext);
                }
            }
            else if (node.NodeType == HlslNodeType.SimpleName)
            {
                SimpleName sn = node as SimpleName;
                if (sn.ParentNode is Statement)
                {
                    return (sn.ParentNode as Statement).FindStruct(tokentext);
                }
            }
            else if (node.NodeType == HlslNodeType.Member)
            {
                Member mem = node as Member;
                if (mem.ParentNode is Statement)
                {
                    Statement stat = mem.ParentNode as Statement;
                    Identifier owner = stat.FindIdentifier(mem.Name);
                    if (owner != null)
                    {
                        StructDeclare sd = stat.FindStruct(owner.Type);
                        if (sd != null)
                        {
                            foreach (Identifier item in sd.Members)
                            {
                                if (tokentext == item.Name)
                                {
                                    return item;
                                }
                            }
                        }
                    }
                }
            }
            else if (node.NodeType == HlslNodeType.SamplerDeclare ||
                            node.NodeType == HlslNodeType.BlendStateDeclare ||
                            node.NodeType == HlslNodeType.DepthStencilDeclare ||
                            node.NodeType == HlslNodeType.RasterizerDeclare)
            {
                if (node.ParentNode is Statement)
                {
                    return (node.ParentNode as Statement).FindIdentifier(tokentext);
                }
            }

            return null;
        }

        /// <summary>
        /// Moves back to the start of the token if the offset is inside it, and takes the token's
        /// text. isFunction is true only when the next non-whitespace token is an open parenthesis:
        /// "foo (" counts, "foo;" does not.
        /// </summary>
        public void GetCurrentToken(LineReadOnlySyntaxEditor editor, int offset, out bool isFunction, out string tokentext)
        {
            TextStream ts = editor.Document.GetTextStream(offset);
            if (!ts.IsAtTokenStart)
            {
                ts.GoToCurrentTokenStart();
            }
            tokentext = ts.TokenText;

            isFunction = false;
            if (ts.GoToNextNonWhitespaceToken())
            {
                isFunction = (ts.Token.ID == HlslTokenID.OpenParenthesis);
            }
        }

        /// <summary>
        /// Falls back to the compilation unit itself when no node is found, so the result is never
        /// null while SemanticParseData holds a CompilationUnit.
        /// </summary>
        public AstNode GetCurrentNode(LineReadOnlySyntaxEditor editor, int offset)
        {
            CompilationUnit cu = editor.Document.SemanticParseData as CompilationUnit;
            AstNode node = cu.FindNodeRecursive(offset) as AstNode;

            if (node == null)
            {
                node = cu;
            }

            return node;
        }
    }
}
