namespace CaltaZa
{
	partial class MainForm
	{
		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.mainDockManager = new DevExpress.XtraBars.Docking.DockManager(this.components);
			this.mainBarManager = new DevExpress.XtraBars.BarManager(this.components);
			this.fileBar = new DevExpress.XtraBars.Bar();
			this.newFileButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.openButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.saveButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.saveAllButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.undoButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.redoButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.compileButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.mainMenuBar = new DevExpress.XtraBars.Bar();
			this.fileSubItem = new DevExpress.XtraBars.BarSubItem();
			this.saveAsButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.exitButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.editSubItem = new DevExpress.XtraBars.BarSubItem();
			this.cutButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.copyButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.pasteButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.selectAllButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.findButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.findNextButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.findPreviousButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.viewSubItem = new DevExpress.XtraBars.BarSubItem();
			this.propertiesCheckItem = new DevExpress.XtraBars.BarCheckItem();
			this.findPanelCheckItem = new DevExpress.XtraBars.BarCheckItem();
			this.referencePanelCheckItem = new DevExpress.XtraBars.BarCheckItem();
			this.compilePanelCheckItem = new DevExpress.XtraBars.BarCheckItem();
			this.messagePanelCheckItem = new DevExpress.XtraBars.BarCheckItem();
			this.toolSubItem = new DevExpress.XtraBars.BarSubItem();
			this.helpSubItem = new DevExpress.XtraBars.BarSubItem();
			this.aboutButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.mainBottomBar = new DevExpress.XtraBars.Bar();
			this.informationStaticItem = new DevExpress.XtraBars.BarStaticItem();
			this.rowLabelStaticItem = new DevExpress.XtraBars.BarStaticItem();
			this.columnLabelStaticItem = new DevExpress.XtraBars.BarStaticItem();
			this.editBar = new DevExpress.XtraBars.Bar();
			this.commentOutButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.commentUndoButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.repositoryItemSearchControl1 = new DevExpress.XtraEditors.Repository.RepositoryItemSearchControl();
			this.panelContainer1 = new DevExpress.XtraBars.Docking.DockPanel();
			this.propertyDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
			this.controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
			this.descriptionMemoEdit = new DevExpress.XtraEditors.MemoEdit();
			this.descriptionLabel = new DevExpress.XtraEditors.LabelControl();
			this.edgeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.shadowCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.versionTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.versionLabel = new DevExpress.XtraEditors.LabelControl();
			this.authorTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.authorLabel = new DevExpress.XtraEditors.LabelControl();
			this.effectTypeLabel = new DevExpress.XtraEditors.LabelControl();
			this.effectNameTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.typeLabel = new DevExpress.XtraEditors.LabelControl();
			this.nameLabel = new DevExpress.XtraEditors.LabelControl();
			this.findDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
			this.controlContainer2 = new DevExpress.XtraBars.Docking.ControlContainer();
			this.searchUpCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.replaceAllButton = new DevExpress.XtraEditors.SimpleButton();
			this.replaceButton = new DevExpress.XtraEditors.SimpleButton();
			this.findNextButton = new DevExpress.XtraEditors.SimpleButton();
			this.replaceControl = new DevExpress.XtraEditors.SearchControl();
			this.ignoreCaseCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.replaceLabel = new DevExpress.XtraEditors.LabelControl();
			this.findLabel = new DevExpress.XtraEditors.LabelControl();
			this.findControl = new DevExpress.XtraEditors.SearchControl();
			this.panelContainer2 = new DevExpress.XtraBars.Docking.DockPanel();
			this.messageDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
			this.controlContainer4 = new DevExpress.XtraBars.Docking.ControlContainer();
			this.messageMemoEdit = new DevExpress.XtraEditors.MemoEdit();
			this.referenceDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
			this.referenceDockPanel_Container = new DevExpress.XtraBars.Docking.ControlContainer();
			this.symbolTreeList = new DevExpress.XtraTreeList.TreeList();
			this.referenceItemColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListToolTipController = new DevExpress.Utils.ToolTipController(this.components);
			this.compileDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
			this.controlContainer3 = new DevExpress.XtraBars.Docking.ControlContainer();
			this.errorTreeList = new DevExpress.XtraTreeList.TreeList();
			this.messageColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.rowColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.columnColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.compileImageList = new System.Windows.Forms.ImageList(this.components);
			this.editContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.goToDefinitionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.findAllReferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.referenceColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
			this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
			this.documentGroup1 = new DevExpress.XtraBars.Docking2010.Views.Tabbed.DocumentGroup(this.components);
			this.codeDocumentManager = new DevExpress.XtraBars.Docking2010.DocumentManager(this.components);
			this.mainTabbedView = new DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView(this.components);
			((System.ComponentModel.ISupportInitialize)(this.mainDockManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mainBarManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSearchControl1)).BeginInit();
			this.panelContainer1.SuspendLayout();
			this.propertyDockPanel.SuspendLayout();
			this.controlContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.descriptionMemoEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edgeCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.shadowCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.versionTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.authorTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.effectNameTextEdit.Properties)).BeginInit();
			this.findDockPanel.SuspendLayout();
			this.controlContainer2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.searchUpCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.replaceControl.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ignoreCaseCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.findControl.Properties)).BeginInit();
			this.panelContainer2.SuspendLayout();
			this.messageDockPanel.SuspendLayout();
			this.controlContainer4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.messageMemoEdit.Properties)).BeginInit();
			this.referenceDockPanel.SuspendLayout();
			this.referenceDockPanel_Container.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.symbolTreeList)).BeginInit();
			this.compileDockPanel.SuspendLayout();
			this.controlContainer3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorTreeList)).BeginInit();
			this.editContextMenuStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.documentGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.codeDocumentManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mainTabbedView)).BeginInit();
			this.SuspendLayout();
			// 
			// mainDockManager
			// 
			this.mainDockManager.Form = this;
			this.mainDockManager.MenuManager = this.mainBarManager;
			this.mainDockManager.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.panelContainer1,
            this.panelContainer2});
			this.mainDockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl",
            "DevExpress.XtraBars.Navigation.OfficeNavigationBar",
            "DevExpress.XtraBars.Navigation.TileNavPane"});
			// 
			// mainBarManager
			// 
			this.mainBarManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.fileBar,
            this.mainMenuBar,
            this.mainBottomBar,
            this.editBar});
			this.mainBarManager.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("mainBarManager.Categories"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("mainBarManager.Categories1"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("mainBarManager.Categories2"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("mainBarManager.Categories3"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("mainBarManager.Categories4"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("mainBarManager.Categories5")))});
			this.mainBarManager.DockControls.Add(this.barDockControlTop);
			this.mainBarManager.DockControls.Add(this.barDockControlBottom);
			this.mainBarManager.DockControls.Add(this.barDockControlLeft);
			this.mainBarManager.DockControls.Add(this.barDockControlRight);
			this.mainBarManager.DockManager = this.mainDockManager;
			this.mainBarManager.Form = this;
			this.mainBarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.rowLabelStaticItem,
            this.columnLabelStaticItem,
            this.newFileButtonItem,
            this.openButtonItem,
            this.saveButtonItem,
            this.saveAllButtonItem,
            this.undoButtonItem,
            this.redoButtonItem,
            this.compileButtonItem,
            this.copyButtonItem,
            this.cutButtonItem,
            this.pasteButtonItem,
            this.commentOutButtonItem,
            this.commentUndoButtonItem,
            this.informationStaticItem,
            this.fileSubItem,
            this.editSubItem,
            this.helpSubItem,
            this.exitButtonItem,
            this.saveAsButtonItem,
            this.findButtonItem,
            this.selectAllButtonItem,
            this.toolSubItem,
            this.aboutButtonItem,
            this.findNextButtonItem,
            this.findPreviousButtonItem,
            this.viewSubItem,
            this.propertiesCheckItem,
            this.findPanelCheckItem,
            this.referencePanelCheckItem,
            this.compilePanelCheckItem,
            this.messagePanelCheckItem});
			this.mainBarManager.MainMenu = this.mainMenuBar;
			this.mainBarManager.MaxItemId = 69;
			this.mainBarManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSearchControl1});
			this.mainBarManager.StatusBar = this.mainBottomBar;
			// 
			// fileBar
			// 
			this.fileBar.BarName = "File";
			this.fileBar.DockCol = 0;
			this.fileBar.DockRow = 1;
			this.fileBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.fileBar.FloatLocation = new System.Drawing.Point(51, 211);
			this.fileBar.FloatSize = new System.Drawing.Size(291, 45);
			this.fileBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.newFileButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.openButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.saveButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.saveAllButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.undoButtonItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.redoButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.compileButtonItem, true)});
			resources.ApplyResources(this.fileBar, "fileBar");
			// 
			// newFileButtonItem
			// 
			resources.ApplyResources(this.newFileButtonItem, "newFileButtonItem");
			this.newFileButtonItem.CategoryGuid = new System.Guid("c2763482-3ecb-4293-83ef-cc5f4c16c727");
			this.newFileButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("newFileButtonItem.Glyph")));
			this.newFileButtonItem.Id = 28;
			this.newFileButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N));
			this.newFileButtonItem.Name = "newFileButtonItem";
			this.newFileButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.newFileMenuItem_ItemClick);
			// 
			// openButtonItem
			// 
			resources.ApplyResources(this.openButtonItem, "openButtonItem");
			this.openButtonItem.CategoryGuid = new System.Guid("c2763482-3ecb-4293-83ef-cc5f4c16c727");
			this.openButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("openButtonItem.Glyph")));
			this.openButtonItem.Id = 14;
			this.openButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O));
			this.openButtonItem.Name = "openButtonItem";
			this.openButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.openMenuItem_ItemClick);
			// 
			// saveButtonItem
			// 
			resources.ApplyResources(this.saveButtonItem, "saveButtonItem");
			this.saveButtonItem.CategoryGuid = new System.Guid("c2763482-3ecb-4293-83ef-cc5f4c16c727");
			this.saveButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("saveButtonItem.Glyph")));
			this.saveButtonItem.Id = 15;
			this.saveButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S));
			this.saveButtonItem.Name = "saveButtonItem";
			this.saveButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveMenuItem_ItemClick);
			// 
			// saveAllButtonItem
			// 
			resources.ApplyResources(this.saveAllButtonItem, "saveAllButtonItem");
			this.saveAllButtonItem.CategoryGuid = new System.Guid("c2763482-3ecb-4293-83ef-cc5f4c16c727");
			this.saveAllButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("saveAllButtonItem.Glyph")));
			this.saveAllButtonItem.Id = 16;
			this.saveAllButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
                | System.Windows.Forms.Keys.S))));
			this.saveAllButtonItem.Name = "saveAllButtonItem";
			this.saveAllButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveAllMenuItem_ItemClick);
			// 
			// undoButtonItem
			// 
			resources.ApplyResources(this.undoButtonItem, "undoButtonItem");
			this.undoButtonItem.CategoryGuid = new System.Guid("600cb249-ea79-4dea-929e-797fb0b691af");
			this.undoButtonItem.Enabled = false;
			this.undoButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("undoButtonItem.Glyph")));
			this.undoButtonItem.Id = 20;
			this.undoButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z));
			this.undoButtonItem.Name = "undoButtonItem";
			this.undoButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.undoButtonItem_ItemClick);
			// 
			// redoButtonItem
			// 
			resources.ApplyResources(this.redoButtonItem, "redoButtonItem");
			this.redoButtonItem.CategoryGuid = new System.Guid("600cb249-ea79-4dea-929e-797fb0b691af");
			this.redoButtonItem.Enabled = false;
			this.redoButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("redoButtonItem.Glyph")));
			this.redoButtonItem.Id = 21;
			this.redoButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y));
			this.redoButtonItem.Name = "redoButtonItem";
			this.redoButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.redoButtonItem_ItemClick);
			// 
			// compileButtonItem
			// 
			resources.ApplyResources(this.compileButtonItem, "compileButtonItem");
			this.compileButtonItem.CategoryGuid = new System.Guid("c2763482-3ecb-4293-83ef-cc5f4c16c727");
			this.compileButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("compileButtonItem.Glyph")));
			this.compileButtonItem.Id = 22;
			this.compileButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F6);
			this.compileButtonItem.Name = "compileButtonItem";
			this.compileButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.compileButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.compileButtonItem_ItemClick);
			// 
			// mainMenuBar
			// 
			this.mainMenuBar.BarName = "Main menu";
			this.mainMenuBar.DockCol = 0;
			this.mainMenuBar.DockRow = 0;
			this.mainMenuBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.mainMenuBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.fileSubItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.editSubItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.viewSubItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.toolSubItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.helpSubItem)});
			this.mainMenuBar.OptionsBar.MultiLine = true;
			this.mainMenuBar.OptionsBar.UseWholeRow = true;
			resources.ApplyResources(this.mainMenuBar, "mainMenuBar");
			// 
			// fileSubItem
			// 
			resources.ApplyResources(this.fileSubItem, "fileSubItem");
			this.fileSubItem.CategoryGuid = new System.Guid("3a11f570-64b0-4317-b1bf-d0ecb9e8ed3a");
			this.fileSubItem.Id = 35;
			this.fileSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.newFileButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.openButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.saveButtonItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.saveAsButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.saveAllButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.exitButtonItem, true)});
			this.fileSubItem.Name = "fileSubItem";
			// 
			// saveAsButtonItem
			// 
			resources.ApplyResources(this.saveAsButtonItem, "saveAsButtonItem");
			this.saveAsButtonItem.CategoryGuid = new System.Guid("c2763482-3ecb-4293-83ef-cc5f4c16c727");
			this.saveAsButtonItem.Id = 51;
			this.saveAsButtonItem.Name = "saveAsButtonItem";
			this.saveAsButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveAsMenuItem_ItemClick);
			// 
			// exitButtonItem
			// 
			resources.ApplyResources(this.exitButtonItem, "exitButtonItem");
			this.exitButtonItem.CategoryGuid = new System.Guid("c2763482-3ecb-4293-83ef-cc5f4c16c727");
			this.exitButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("exitButtonItem.Glyph")));
			this.exitButtonItem.Id = 44;
			this.exitButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4));
			this.exitButtonItem.Name = "exitButtonItem";
			this.exitButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.exitMenuItem_ItemClick);
			// 
			// editSubItem
			// 
			resources.ApplyResources(this.editSubItem, "editSubItem");
			this.editSubItem.CategoryGuid = new System.Guid("3a11f570-64b0-4317-b1bf-d0ecb9e8ed3a");
			this.editSubItem.Id = 37;
			this.editSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.undoButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.redoButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.cutButtonItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.copyButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.pasteButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.selectAllButtonItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.findButtonItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.findNextButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.findPreviousButtonItem)});
			this.editSubItem.Name = "editSubItem";
			// 
			// cutButtonItem
			// 
			resources.ApplyResources(this.cutButtonItem, "cutButtonItem");
			this.cutButtonItem.CategoryGuid = new System.Guid("7667fe09-1abf-4e6f-b11d-576f4e859cef");
			this.cutButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("cutButtonItem.Glyph")));
			this.cutButtonItem.Id = 24;
			this.cutButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X));
			this.cutButtonItem.Name = "cutButtonItem";
			this.cutButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cutButtonItem_ItemClick);
			// 
			// copyButtonItem
			// 
			resources.ApplyResources(this.copyButtonItem, "copyButtonItem");
			this.copyButtonItem.CategoryGuid = new System.Guid("7667fe09-1abf-4e6f-b11d-576f4e859cef");
			this.copyButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("copyButtonItem.Glyph")));
			this.copyButtonItem.Id = 23;
			this.copyButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C));
			this.copyButtonItem.Name = "copyButtonItem";
			this.copyButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.copyButtonItem_ItemClick);
			// 
			// pasteButtonItem
			// 
			resources.ApplyResources(this.pasteButtonItem, "pasteButtonItem");
			this.pasteButtonItem.CategoryGuid = new System.Guid("7667fe09-1abf-4e6f-b11d-576f4e859cef");
			this.pasteButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("pasteButtonItem.Glyph")));
			this.pasteButtonItem.Id = 25;
			this.pasteButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V));
			this.pasteButtonItem.Name = "pasteButtonItem";
			this.pasteButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.pasteButtonItem_ItemClick);
			// 
			// selectAllButtonItem
			// 
			resources.ApplyResources(this.selectAllButtonItem, "selectAllButtonItem");
			this.selectAllButtonItem.CategoryGuid = new System.Guid("7667fe09-1abf-4e6f-b11d-576f4e859cef");
			this.selectAllButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("selectAllButtonItem.Glyph")));
			this.selectAllButtonItem.Id = 54;
			this.selectAllButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A));
			this.selectAllButtonItem.Name = "selectAllButtonItem";
			this.selectAllButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.selectAllButtonItem_ItemClick);
			// 
			// findButtonItem
			// 
			resources.ApplyResources(this.findButtonItem, "findButtonItem");
			this.findButtonItem.CategoryGuid = new System.Guid("7667fe09-1abf-4e6f-b11d-576f4e859cef");
			this.findButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("findButtonItem.Glyph")));
			this.findButtonItem.Id = 52;
			this.findButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F));
			this.findButtonItem.Name = "findButtonItem";
			this.findButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.findButtonItem_ItemClick);
			// 
			// findNextButtonItem
			// 
			resources.ApplyResources(this.findNextButtonItem, "findNextButtonItem");
			this.findNextButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("findNextButtonItem.Glyph")));
			this.findNextButtonItem.Id = 61;
			this.findNextButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F3);
			this.findNextButtonItem.Name = "findNextButtonItem";
			this.findNextButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.findNextButtonItem_ItemClick);
			// 
			// findPreviousButtonItem
			// 
			resources.ApplyResources(this.findPreviousButtonItem, "findPreviousButtonItem");
			this.findPreviousButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("findPreviousButtonItem.Glyph")));
			this.findPreviousButtonItem.Id = 62;
			this.findPreviousButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F3));
			this.findPreviousButtonItem.Name = "findPreviousButtonItem";
			this.findPreviousButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.findPreviousButtonItem_ItemClick);
			// 
			// viewSubItem
			// 
			resources.ApplyResources(this.viewSubItem, "viewSubItem");
			this.viewSubItem.Id = 63;
			this.viewSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.propertiesCheckItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.findPanelCheckItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.referencePanelCheckItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.compilePanelCheckItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.messagePanelCheckItem)});
			this.viewSubItem.Name = "viewSubItem";
			// 
			// propertiesCheckItem
			// 
			this.propertiesCheckItem.BindableChecked = true;
			resources.ApplyResources(this.propertiesCheckItem, "propertiesCheckItem");
			this.propertiesCheckItem.Checked = true;
			this.propertiesCheckItem.Id = 64;
			this.propertiesCheckItem.Name = "propertiesCheckItem";
			this.propertiesCheckItem.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.propertiesCheckItem_CheckedChanged);
			// 
			// findPanelCheckItem
			// 
			this.findPanelCheckItem.BindableChecked = true;
			resources.ApplyResources(this.findPanelCheckItem, "findPanelCheckItem");
			this.findPanelCheckItem.Checked = true;
			this.findPanelCheckItem.Id = 65;
			this.findPanelCheckItem.Name = "findPanelCheckItem";
			this.findPanelCheckItem.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.findPanelCheckItem_CheckedChanged);
			// 
			// referencePanelCheckItem
			// 
			this.referencePanelCheckItem.BindableChecked = true;
			resources.ApplyResources(this.referencePanelCheckItem, "referencePanelCheckItem");
			this.referencePanelCheckItem.Checked = true;
			this.referencePanelCheckItem.Id = 66;
			this.referencePanelCheckItem.Name = "referencePanelCheckItem";
			this.referencePanelCheckItem.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.referencePanelCheckItem_CheckedChanged);
			// 
			// compilePanelCheckItem
			// 
			this.compilePanelCheckItem.BindableChecked = true;
			resources.ApplyResources(this.compilePanelCheckItem, "compilePanelCheckItem");
			this.compilePanelCheckItem.Checked = true;
			this.compilePanelCheckItem.Id = 67;
			this.compilePanelCheckItem.Name = "compilePanelCheckItem";
			this.compilePanelCheckItem.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.compilePanelCheckItem_CheckedChanged);
			// 
			// messagePanelCheckItem
			// 
			this.messagePanelCheckItem.BindableChecked = true;
			resources.ApplyResources(this.messagePanelCheckItem, "messagePanelCheckItem");
			this.messagePanelCheckItem.Checked = true;
			this.messagePanelCheckItem.Id = 68;
			this.messagePanelCheckItem.Name = "messagePanelCheckItem";
			this.messagePanelCheckItem.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.messagePanelCheckItem_CheckedChanged);
			// 
			// toolSubItem
			// 
			resources.ApplyResources(this.toolSubItem, "toolSubItem");
			this.toolSubItem.CategoryGuid = new System.Guid("3a11f570-64b0-4317-b1bf-d0ecb9e8ed3a");
			this.toolSubItem.Id = 56;
			this.toolSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.compileButtonItem)});
			this.toolSubItem.Name = "toolSubItem";
			// 
			// helpSubItem
			// 
			resources.ApplyResources(this.helpSubItem, "helpSubItem");
			this.helpSubItem.CategoryGuid = new System.Guid("3a11f570-64b0-4317-b1bf-d0ecb9e8ed3a");
			this.helpSubItem.Id = 38;
			this.helpSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.aboutButtonItem)});
			this.helpSubItem.Name = "helpSubItem";
			// 
			// aboutButtonItem
			// 
			resources.ApplyResources(this.aboutButtonItem, "aboutButtonItem");
			this.aboutButtonItem.CategoryGuid = new System.Guid("4e39838c-6162-463d-87d9-61951513442d");
			this.aboutButtonItem.Id = 58;
			this.aboutButtonItem.Name = "aboutButtonItem";
			this.aboutButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.aboutButtonItem_ItemClick);
			// 
			// mainBottomBar
			// 
			this.mainBottomBar.BarName = "Status bar";
			this.mainBottomBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
			this.mainBottomBar.DockCol = 0;
			this.mainBottomBar.DockRow = 0;
			this.mainBottomBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
			this.mainBottomBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.informationStaticItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.rowLabelStaticItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.columnLabelStaticItem)});
			this.mainBottomBar.OptionsBar.AllowQuickCustomization = false;
			this.mainBottomBar.OptionsBar.DrawDragBorder = false;
			this.mainBottomBar.OptionsBar.UseWholeRow = true;
			resources.ApplyResources(this.mainBottomBar, "mainBottomBar");
			// 
			// informationStaticItem
			// 
			this.informationStaticItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
			this.informationStaticItem.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
			resources.ApplyResources(this.informationStaticItem, "informationStaticItem");
			this.informationStaticItem.CategoryGuid = new System.Guid("e0fc1b65-7544-4ddf-9955-e75f087a8987");
			this.informationStaticItem.Id = 30;
			this.informationStaticItem.Name = "informationStaticItem";
			this.informationStaticItem.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// rowLabelStaticItem
			// 
			this.rowLabelStaticItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.rowLabelStaticItem.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
			this.rowLabelStaticItem.CategoryGuid = new System.Guid("e0fc1b65-7544-4ddf-9955-e75f087a8987");
			this.rowLabelStaticItem.Id = 1;
			this.rowLabelStaticItem.Name = "rowLabelStaticItem";
			this.rowLabelStaticItem.TextAlignment = System.Drawing.StringAlignment.Near;
			resources.ApplyResources(this.rowLabelStaticItem, "rowLabelStaticItem");
			// 
			// columnLabelStaticItem
			// 
			this.columnLabelStaticItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.columnLabelStaticItem.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
			this.columnLabelStaticItem.CategoryGuid = new System.Guid("e0fc1b65-7544-4ddf-9955-e75f087a8987");
			this.columnLabelStaticItem.Id = 2;
			this.columnLabelStaticItem.Name = "columnLabelStaticItem";
			this.columnLabelStaticItem.TextAlignment = System.Drawing.StringAlignment.Near;
			resources.ApplyResources(this.columnLabelStaticItem, "columnLabelStaticItem");
			// 
			// editBar
			// 
			this.editBar.BarName = "Edit";
			this.editBar.DockCol = 1;
			this.editBar.DockRow = 1;
			this.editBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.editBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.copyButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.cutButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.pasteButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.commentOutButtonItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.commentUndoButtonItem)});
			this.editBar.Offset = 259;
			resources.ApplyResources(this.editBar, "editBar");
			// 
			// commentOutButtonItem
			// 
			resources.ApplyResources(this.commentOutButtonItem, "commentOutButtonItem");
			this.commentOutButtonItem.CategoryGuid = new System.Guid("7667fe09-1abf-4e6f-b11d-576f4e859cef");
			this.commentOutButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("commentOutButtonItem.Glyph")));
			this.commentOutButtonItem.Id = 26;
			this.commentOutButtonItem.Name = "commentOutButtonItem";
			this.commentOutButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.commentOutButtonItem_ItemClick);
			// 
			// commentUndoButtonItem
			// 
			resources.ApplyResources(this.commentUndoButtonItem, "commentUndoButtonItem");
			this.commentUndoButtonItem.CategoryGuid = new System.Guid("7667fe09-1abf-4e6f-b11d-576f4e859cef");
			this.commentUndoButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("commentUndoButtonItem.Glyph")));
			this.commentUndoButtonItem.Id = 27;
			this.commentUndoButtonItem.Name = "commentUndoButtonItem";
			this.commentUndoButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.commentUndoButtonItem_ItemClick);
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
			// 
			// repositoryItemSearchControl1
			// 
			resources.ApplyResources(this.repositoryItemSearchControl1, "repositoryItemSearchControl1");
			this.repositoryItemSearchControl1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Repository.ClearButton(),
            new DevExpress.XtraEditors.Repository.SearchButton()});
			this.repositoryItemSearchControl1.Name = "repositoryItemSearchControl1";
			// 
			// panelContainer1
			// 
			this.panelContainer1.Controls.Add(this.propertyDockPanel);
			this.panelContainer1.Controls.Add(this.findDockPanel);
			this.panelContainer1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
			this.panelContainer1.ID = new System.Guid("9e1cf6b0-940b-47e9-9400-2cbfd431104d");
			resources.ApplyResources(this.panelContainer1, "panelContainer1");
			this.panelContainer1.Name = "panelContainer1";
			this.panelContainer1.OriginalSize = new System.Drawing.Size(200, 200);
			// 
			// propertyDockPanel
			// 
			this.propertyDockPanel.Controls.Add(this.controlContainer1);
			this.propertyDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
			this.propertyDockPanel.ID = new System.Guid("8da241f7-7fd8-4d8f-919b-163f91d6ee5f");
			resources.ApplyResources(this.propertyDockPanel, "propertyDockPanel");
			this.propertyDockPanel.Name = "propertyDockPanel";
			this.propertyDockPanel.OriginalSize = new System.Drawing.Size(200, 200);
			// 
			// controlContainer1
			// 
			this.controlContainer1.Controls.Add(this.descriptionMemoEdit);
			this.controlContainer1.Controls.Add(this.descriptionLabel);
			this.controlContainer1.Controls.Add(this.edgeCheckEdit);
			this.controlContainer1.Controls.Add(this.shadowCheckEdit);
			this.controlContainer1.Controls.Add(this.versionTextEdit);
			this.controlContainer1.Controls.Add(this.versionLabel);
			this.controlContainer1.Controls.Add(this.authorTextEdit);
			this.controlContainer1.Controls.Add(this.authorLabel);
			this.controlContainer1.Controls.Add(this.effectTypeLabel);
			this.controlContainer1.Controls.Add(this.effectNameTextEdit);
			this.controlContainer1.Controls.Add(this.typeLabel);
			this.controlContainer1.Controls.Add(this.nameLabel);
			resources.ApplyResources(this.controlContainer1, "controlContainer1");
			this.controlContainer1.Name = "controlContainer1";
			// 
			// descriptionMemoEdit
			// 
			resources.ApplyResources(this.descriptionMemoEdit, "descriptionMemoEdit");
			this.descriptionMemoEdit.MenuManager = this.mainBarManager;
			this.descriptionMemoEdit.Name = "descriptionMemoEdit";
			this.descriptionMemoEdit.EditValueChanged += new System.EventHandler(this.descriptionMemoEdit_EditValueChanged);
			// 
			// descriptionLabel
			// 
			resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
			this.descriptionLabel.Name = "descriptionLabel";
			// 
			// edgeCheckEdit
			// 
			resources.ApplyResources(this.edgeCheckEdit, "edgeCheckEdit");
			this.edgeCheckEdit.MenuManager = this.mainBarManager;
			this.edgeCheckEdit.Name = "edgeCheckEdit";
			this.edgeCheckEdit.Properties.Caption = resources.GetString("edgeCheckEdit.Properties.Caption");
			this.edgeCheckEdit.CheckedChanged += new System.EventHandler(this.edgeCheckEdit_CheckedChanged);
			// 
			// shadowCheckEdit
			// 
			resources.ApplyResources(this.shadowCheckEdit, "shadowCheckEdit");
			this.shadowCheckEdit.MenuManager = this.mainBarManager;
			this.shadowCheckEdit.Name = "shadowCheckEdit";
			this.shadowCheckEdit.Properties.Caption = resources.GetString("shadowCheckEdit.Properties.Caption");
			this.shadowCheckEdit.CheckedChanged += new System.EventHandler(this.shadowCheckEdit_CheckedChanged);
			// 
			// versionTextEdit
			// 
			resources.ApplyResources(this.versionTextEdit, "versionTextEdit");
			this.versionTextEdit.MenuManager = this.mainBarManager;
			this.versionTextEdit.Name = "versionTextEdit";
			this.versionTextEdit.EditValueChanged += new System.EventHandler(this.versionTextEdit_EditValueChanged);
			// 
			// versionLabel
			// 
			resources.ApplyResources(this.versionLabel, "versionLabel");
			this.versionLabel.Name = "versionLabel";
			// 
			// authorTextEdit
			// 
			resources.ApplyResources(this.authorTextEdit, "authorTextEdit");
			this.authorTextEdit.MenuManager = this.mainBarManager;
			this.authorTextEdit.Name = "authorTextEdit";
			this.authorTextEdit.EditValueChanged += new System.EventHandler(this.authorTextEdit_EditValueChanged);
			// 
			// authorLabel
			// 
			resources.ApplyResources(this.authorLabel, "authorLabel");
			this.authorLabel.Name = "authorLabel";
			// 
			// effectTypeLabel
			// 
			resources.ApplyResources(this.effectTypeLabel, "effectTypeLabel");
			this.effectTypeLabel.Name = "effectTypeLabel";
			// 
			// effectNameTextEdit
			// 
			resources.ApplyResources(this.effectNameTextEdit, "effectNameTextEdit");
			this.effectNameTextEdit.MenuManager = this.mainBarManager;
			this.effectNameTextEdit.Name = "effectNameTextEdit";
			this.effectNameTextEdit.EditValueChanged += new System.EventHandler(this.effectNameTextEdit_EditValueChanged);
			// 
			// typeLabel
			// 
			resources.ApplyResources(this.typeLabel, "typeLabel");
			this.typeLabel.Name = "typeLabel";
			// 
			// nameLabel
			// 
			resources.ApplyResources(this.nameLabel, "nameLabel");
			this.nameLabel.Name = "nameLabel";
			// 
			// findDockPanel
			// 
			this.findDockPanel.Controls.Add(this.controlContainer2);
			this.findDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
			this.findDockPanel.ID = new System.Guid("f98dc107-0581-4611-84ea-d3414b0a8f03");
			resources.ApplyResources(this.findDockPanel, "findDockPanel");
			this.findDockPanel.Name = "findDockPanel";
			this.findDockPanel.OriginalSize = new System.Drawing.Size(194, 247);
			// 
			// controlContainer2
			// 
			this.controlContainer2.Controls.Add(this.searchUpCheckEdit);
			this.controlContainer2.Controls.Add(this.replaceAllButton);
			this.controlContainer2.Controls.Add(this.replaceButton);
			this.controlContainer2.Controls.Add(this.findNextButton);
			this.controlContainer2.Controls.Add(this.replaceControl);
			this.controlContainer2.Controls.Add(this.ignoreCaseCheckEdit);
			this.controlContainer2.Controls.Add(this.replaceLabel);
			this.controlContainer2.Controls.Add(this.findLabel);
			this.controlContainer2.Controls.Add(this.findControl);
			resources.ApplyResources(this.controlContainer2, "controlContainer2");
			this.controlContainer2.Name = "controlContainer2";
			// 
			// searchUpCheckEdit
			// 
			resources.ApplyResources(this.searchUpCheckEdit, "searchUpCheckEdit");
			this.searchUpCheckEdit.MenuManager = this.mainBarManager;
			this.searchUpCheckEdit.Name = "searchUpCheckEdit";
			this.searchUpCheckEdit.Properties.Caption = resources.GetString("searchUpCheckEdit.Properties.Caption");
			// 
			// replaceAllButton
			// 
			resources.ApplyResources(this.replaceAllButton, "replaceAllButton");
			this.replaceAllButton.Name = "replaceAllButton";
			this.replaceAllButton.Click += new System.EventHandler(this.replaceAllButton_Click);
			// 
			// replaceButton
			// 
			resources.ApplyResources(this.replaceButton, "replaceButton");
			this.replaceButton.Name = "replaceButton";
			this.replaceButton.Click += new System.EventHandler(this.replaceButton_Click);
			// 
			// findNextButton
			// 
			resources.ApplyResources(this.findNextButton, "findNextButton");
			this.findNextButton.Name = "findNextButton";
			this.findNextButton.Click += new System.EventHandler(this.findNextButton_Click);
			// 
			// replaceControl
			// 
			resources.ApplyResources(this.replaceControl, "replaceControl");
			this.replaceControl.MenuManager = this.mainBarManager;
			this.replaceControl.Name = "replaceControl";
			this.replaceControl.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Repository.ClearButton()});
			this.replaceControl.Properties.NullValuePrompt = resources.GetString("replaceControl.Properties.NullValuePrompt");
			this.replaceControl.Properties.ShowSearchButton = false;
			// 
			// ignoreCaseCheckEdit
			// 
			resources.ApplyResources(this.ignoreCaseCheckEdit, "ignoreCaseCheckEdit");
			this.ignoreCaseCheckEdit.MenuManager = this.mainBarManager;
			this.ignoreCaseCheckEdit.Name = "ignoreCaseCheckEdit";
			this.ignoreCaseCheckEdit.Properties.Caption = resources.GetString("ignoreCaseCheckEdit.Properties.Caption");
			// 
			// replaceLabel
			// 
			resources.ApplyResources(this.replaceLabel, "replaceLabel");
			this.replaceLabel.Name = "replaceLabel";
			// 
			// findLabel
			// 
			resources.ApplyResources(this.findLabel, "findLabel");
			this.findLabel.Name = "findLabel";
			// 
			// findControl
			// 
			resources.ApplyResources(this.findControl, "findControl");
			this.findControl.MenuManager = this.mainBarManager;
			this.findControl.Name = "findControl";
			this.findControl.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Repository.ClearButton(),
            new DevExpress.XtraEditors.Repository.SearchButton()});
			this.findControl.EditValueChanged += new System.EventHandler(this.findControl_EditValueChanged);
			// 
			// panelContainer2
			// 
			this.panelContainer2.ActiveChild = this.messageDockPanel;
			this.panelContainer2.Controls.Add(this.referenceDockPanel);
			this.panelContainer2.Controls.Add(this.compileDockPanel);
			this.panelContainer2.Controls.Add(this.messageDockPanel);
			this.panelContainer2.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
			this.panelContainer2.FloatVertical = true;
			this.panelContainer2.ID = new System.Guid("185cfaa8-7d32-47d4-ae01-e38759697518");
			resources.ApplyResources(this.panelContainer2, "panelContainer2");
			this.panelContainer2.Name = "panelContainer2";
			this.panelContainer2.OriginalSize = new System.Drawing.Size(200, 167);
			this.panelContainer2.Tabbed = true;
			// 
			// messageDockPanel
			// 
			this.messageDockPanel.Controls.Add(this.controlContainer4);
			this.messageDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
			this.messageDockPanel.ID = new System.Guid("b8ff9b00-b87a-438b-be47-70c043f4eeef");
			resources.ApplyResources(this.messageDockPanel, "messageDockPanel");
			this.messageDockPanel.Name = "messageDockPanel";
			this.messageDockPanel.OriginalSize = new System.Drawing.Size(200, 200);
			// 
			// controlContainer4
			// 
			this.controlContainer4.Controls.Add(this.messageMemoEdit);
			resources.ApplyResources(this.controlContainer4, "controlContainer4");
			this.controlContainer4.Name = "controlContainer4";
			// 
			// messageMemoEdit
			// 
			resources.ApplyResources(this.messageMemoEdit, "messageMemoEdit");
			this.messageMemoEdit.MenuManager = this.mainBarManager;
			this.messageMemoEdit.Name = "messageMemoEdit";
			this.messageMemoEdit.Properties.ReadOnly = true;
			// 
			// referenceDockPanel
			// 
			this.referenceDockPanel.Controls.Add(this.referenceDockPanel_Container);
			this.referenceDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
			this.referenceDockPanel.FloatVertical = true;
			this.referenceDockPanel.ID = new System.Guid("da4dfe71-139f-4d4a-950d-7911cb3b250e");
			resources.ApplyResources(this.referenceDockPanel, "referenceDockPanel");
			this.referenceDockPanel.Name = "referenceDockPanel";
			this.referenceDockPanel.OriginalSize = new System.Drawing.Size(194, 247);
			// 
			// referenceDockPanel_Container
			// 
			this.referenceDockPanel_Container.Controls.Add(this.symbolTreeList);
			resources.ApplyResources(this.referenceDockPanel_Container, "referenceDockPanel_Container");
			this.referenceDockPanel_Container.Name = "referenceDockPanel_Container";
			// 
			// symbolTreeList
			// 
			this.symbolTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.referenceItemColumn});
			resources.ApplyResources(this.symbolTreeList, "symbolTreeList");
			this.symbolTreeList.Name = "symbolTreeList";
			this.symbolTreeList.OptionsBehavior.AutoPopulateColumns = false;
			this.symbolTreeList.OptionsBehavior.AutoSelectAllInEditor = false;
			this.symbolTreeList.OptionsBehavior.CloseEditorOnLostFocus = false;
			this.symbolTreeList.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
			this.symbolTreeList.OptionsBehavior.CopyToClipboardWithNodeHierarchy = false;
			this.symbolTreeList.OptionsBehavior.Editable = false;
			this.symbolTreeList.OptionsBehavior.ExpandNodeOnDrag = false;
			this.symbolTreeList.OptionsBehavior.ImmediateEditor = false;
			this.symbolTreeList.OptionsBehavior.ReadOnly = true;
			this.symbolTreeList.OptionsBehavior.ShowToolTips = false;
			this.symbolTreeList.OptionsBehavior.SmartMouseHover = false;
			this.symbolTreeList.OptionsSelection.InvertSelection = true;
			this.symbolTreeList.OptionsView.ShowColumns = false;
			this.symbolTreeList.OptionsView.ShowHorzLines = false;
			this.symbolTreeList.OptionsView.ShowIndicator = false;
			this.symbolTreeList.OptionsView.ShowVertLines = false;
			this.symbolTreeList.ToolTipController = this.treeListToolTipController;
			this.symbolTreeList.TreeLevelWidth = 12;
			this.symbolTreeList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
			this.symbolTreeList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.symbolTreeList_MouseDoubleClick);
			// 
			// referenceItemColumn
			// 
			this.referenceItemColumn.AppearanceCell.Font = ((System.Drawing.Font)(resources.GetObject("referenceItemColumn.AppearanceCell.Font")));
			this.referenceItemColumn.AppearanceCell.Options.UseFont = true;
			resources.ApplyResources(this.referenceItemColumn, "referenceItemColumn");
			this.referenceItemColumn.FieldName = "referenceColumn";
			this.referenceItemColumn.Name = "referenceItemColumn";
			// 
			// treeListToolTipController
			// 
			this.treeListToolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.treeListToolTipController_GetActiveObjectInfo);
			// 
			// compileDockPanel
			// 
			this.compileDockPanel.Controls.Add(this.controlContainer3);
			this.compileDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
			this.compileDockPanel.ID = new System.Guid("297a760f-9bcd-4d4b-9369-81d5702faafb");
			resources.ApplyResources(this.compileDockPanel, "compileDockPanel");
			this.compileDockPanel.Name = "compileDockPanel";
			this.compileDockPanel.OriginalSize = new System.Drawing.Size(194, 247);
			// 
			// controlContainer3
			// 
			this.controlContainer3.Controls.Add(this.errorTreeList);
			resources.ApplyResources(this.controlContainer3, "controlContainer3");
			this.controlContainer3.Name = "controlContainer3";
			// 
			// errorTreeList
			// 
			this.errorTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.messageColumn,
            this.rowColumn,
            this.columnColumn});
			resources.ApplyResources(this.errorTreeList, "errorTreeList");
			this.errorTreeList.Name = "errorTreeList";
			this.errorTreeList.OptionsBehavior.AutoNodeHeight = false;
			this.errorTreeList.OptionsBehavior.CloseEditorOnLostFocus = false;
			this.errorTreeList.OptionsBehavior.Editable = false;
			this.errorTreeList.OptionsBehavior.ExpandNodeOnDrag = false;
			this.errorTreeList.OptionsBehavior.ImmediateEditor = false;
			this.errorTreeList.OptionsSelection.InvertSelection = true;
			this.errorTreeList.OptionsView.ShowHorzLines = false;
			this.errorTreeList.OptionsView.ShowIndicator = false;
			this.errorTreeList.OptionsView.ShowRoot = false;
			this.errorTreeList.OptionsView.ShowVertLines = false;
			this.errorTreeList.StateImageList = this.compileImageList;
			this.errorTreeList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.errorTreeList_MouseDoubleClick);
			// 
			// messageColumn
			// 
			resources.ApplyResources(this.messageColumn, "messageColumn");
			this.messageColumn.FieldName = "Message";
			this.messageColumn.Name = "messageColumn";
			// 
			// rowColumn
			// 
			resources.ApplyResources(this.rowColumn, "rowColumn");
			this.rowColumn.FieldName = "Row";
			this.rowColumn.Name = "rowColumn";
			// 
			// columnColumn
			// 
			resources.ApplyResources(this.columnColumn, "columnColumn");
			this.columnColumn.FieldName = "Column";
			this.columnColumn.Name = "columnColumn";
			// 
			// compileImageList
			// 
			this.compileImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("compileImageList.ImageStream")));
			this.compileImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.compileImageList.Images.SetKeyName(0, "StatusAnnotations_Critical_16xLG_color.png");
			this.compileImageList.Images.SetKeyName(1, "StatusAnnotations_Warning_16xLG_color.png");
			// 
			// editContextMenuStrip
			// 
			this.editContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.renameToolStripMenuItem,
            this.toolStripMenuItem1,
            this.goToDefinitionToolStripMenuItem,
            this.findAllReferencesToolStripMenuItem,
            this.toolStripMenuItem2,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem});
			this.editContextMenuStrip.Name = "editContextMenuStrip";
			resources.ApplyResources(this.editContextMenuStrip, "editContextMenuStrip");
			// 
			// renameToolStripMenuItem
			// 
			resources.ApplyResources(this.renameToolStripMenuItem, "renameToolStripMenuItem");
			this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
			this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			// 
			// goToDefinitionToolStripMenuItem
			// 
			resources.ApplyResources(this.goToDefinitionToolStripMenuItem, "goToDefinitionToolStripMenuItem");
			this.goToDefinitionToolStripMenuItem.Name = "goToDefinitionToolStripMenuItem";
			this.goToDefinitionToolStripMenuItem.Click += new System.EventHandler(this.goToDefinitionToolStripMenuItem_Click);
			// 
			// findAllReferencesToolStripMenuItem
			// 
			this.findAllReferencesToolStripMenuItem.Name = "findAllReferencesToolStripMenuItem";
			resources.ApplyResources(this.findAllReferencesToolStripMenuItem, "findAllReferencesToolStripMenuItem");
			this.findAllReferencesToolStripMenuItem.Click += new System.EventHandler(this.findAllReferencesToolStripMenuItem_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
			// 
			// cutToolStripMenuItem
			// 
			resources.ApplyResources(this.cutToolStripMenuItem, "cutToolStripMenuItem");
			this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
			this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
			// 
			// copyToolStripMenuItem
			// 
			resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
			this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
			this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
			// 
			// pasteToolStripMenuItem
			// 
			resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
			this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
			this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
			// 
			// referenceColumn
			// 
			this.referenceColumn.AppearanceCell.Font = ((System.Drawing.Font)(resources.GetObject("referenceColumn.AppearanceCell.Font")));
			this.referenceColumn.AppearanceCell.Options.UseFont = true;
			resources.ApplyResources(this.referenceColumn, "referenceColumn");
			this.referenceColumn.FieldName = "References";
			this.referenceColumn.Name = "referenceColumn";
			this.referenceColumn.OptionsColumn.AllowEdit = false;
			this.referenceColumn.OptionsColumn.AllowMove = false;
			this.referenceColumn.OptionsColumn.ReadOnly = true;
			// 
			// barStaticItem1
			// 
			this.barStaticItem1.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.barStaticItem1.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
			resources.ApplyResources(this.barStaticItem1, "barStaticItem1");
			this.barStaticItem1.Id = 1;
			this.barStaticItem1.Name = "barStaticItem1";
			this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// barStaticItem2
			// 
			this.barStaticItem2.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.barStaticItem2.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
			resources.ApplyResources(this.barStaticItem2, "barStaticItem2");
			this.barStaticItem2.Id = 1;
			this.barStaticItem2.Name = "barStaticItem2";
			this.barStaticItem2.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// codeDocumentManager
			// 
			this.codeDocumentManager.MdiParent = this;
			this.codeDocumentManager.MenuManager = this.mainBarManager;
			this.codeDocumentManager.View = this.mainTabbedView;
			this.codeDocumentManager.ViewCollection.AddRange(new DevExpress.XtraBars.Docking2010.Views.BaseView[] {
            this.mainTabbedView});
			// 
			// MainForm
			// 
			this.AllowDrop = true;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelContainer2);
			this.Controls.Add(this.panelContainer1);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.IsMdiContainer = true;
			this.LookAndFeel.SkinName = "Visual Studio 2013 Light";
			this.Name = "MainForm";
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
			((System.ComponentModel.ISupportInitialize)(this.mainDockManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mainBarManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSearchControl1)).EndInit();
			this.panelContainer1.ResumeLayout(false);
			this.propertyDockPanel.ResumeLayout(false);
			this.controlContainer1.ResumeLayout(false);
			this.controlContainer1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.descriptionMemoEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edgeCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.shadowCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.versionTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.authorTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.effectNameTextEdit.Properties)).EndInit();
			this.findDockPanel.ResumeLayout(false);
			this.controlContainer2.ResumeLayout(false);
			this.controlContainer2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.searchUpCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.replaceControl.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ignoreCaseCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.findControl.Properties)).EndInit();
			this.panelContainer2.ResumeLayout(false);
			this.messageDockPanel.ResumeLayout(false);
			this.controlContainer4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.messageMemoEdit.Properties)).EndInit();
			this.referenceDockPanel.ResumeLayout(false);
			this.referenceDockPanel_Container.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.symbolTreeList)).EndInit();
			this.compileDockPanel.ResumeLayout(false);
			this.controlContainer3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.errorTreeList)).EndInit();
			this.editContextMenuStrip.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.documentGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.codeDocumentManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mainTabbedView)).EndInit();
			this.ResumeLayout(false);

		}

		private DevExpress.XtraBars.Docking.DockManager mainDockManager;
		private DevExpress.Utils.ToolTipController treeListToolTipController;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarManager mainBarManager;
		private DevExpress.XtraBars.Bar fileBar;
		private DevExpress.XtraBars.Bar mainMenuBar;
		private DevExpress.XtraBars.Bar mainBottomBar;
		private DevExpress.XtraTreeList.Columns.TreeListColumn referenceColumn;
		private DevExpress.XtraBars.BarStaticItem barStaticItem1;
		private DevExpress.XtraBars.BarStaticItem barStaticItem2;
		private DevExpress.XtraBars.Docking2010.Views.Tabbed.DocumentGroup documentGroup1;
		private DevExpress.XtraBars.Docking.DockPanel referenceDockPanel;
		private DevExpress.XtraBars.Docking.ControlContainer referenceDockPanel_Container;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
		private DevExpress.XtraBars.Docking.DockPanel propertyDockPanel;
		private DevExpress.XtraBars.Docking.ControlContainer controlContainer1;
		private DevExpress.XtraBars.Docking2010.DocumentManager codeDocumentManager;
		private DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView mainTabbedView;
		internal System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem;
		internal System.Windows.Forms.ToolStripMenuItem goToDefinitionToolStripMenuItem;
		internal System.Windows.Forms.ToolStripMenuItem findAllReferencesToolStripMenuItem;
		internal System.Windows.Forms.ContextMenuStrip editContextMenuStrip;
		internal DevExpress.XtraBars.BarStaticItem rowLabelStaticItem;
		internal DevExpress.XtraBars.BarStaticItem columnLabelStaticItem;
		private DevExpress.XtraTreeList.Columns.TreeListColumn referenceItemColumn;
		private DevExpress.XtraBars.BarButtonItem openButtonItem;
		private DevExpress.XtraBars.BarButtonItem saveButtonItem;
		private DevExpress.XtraBars.BarButtonItem saveAllButtonItem;
		private DevExpress.XtraBars.BarButtonItem undoButtonItem;
		private DevExpress.XtraBars.BarButtonItem redoButtonItem;
		private DevExpress.XtraBars.BarButtonItem compileButtonItem;
		private DevExpress.XtraBars.Bar editBar;
		private DevExpress.XtraBars.BarButtonItem copyButtonItem;
		private DevExpress.XtraBars.BarButtonItem cutButtonItem;
		private DevExpress.XtraBars.BarButtonItem pasteButtonItem;
		private DevExpress.XtraBars.BarButtonItem commentOutButtonItem;
		private DevExpress.XtraBars.BarButtonItem commentUndoButtonItem;
		private DevExpress.XtraBars.BarButtonItem newFileButtonItem;
		private DevExpress.XtraBars.BarStaticItem informationStaticItem;
		private DevExpress.XtraBars.BarSubItem fileSubItem;
		private DevExpress.XtraBars.BarButtonItem exitButtonItem;
		private DevExpress.XtraBars.BarSubItem editSubItem;
		private DevExpress.XtraBars.BarSubItem helpSubItem;
		private DevExpress.XtraBars.BarButtonItem saveAsButtonItem;
		private DevExpress.XtraBars.BarButtonItem findButtonItem;
		private DevExpress.XtraBars.BarButtonItem selectAllButtonItem;
		private DevExpress.XtraBars.BarSubItem toolSubItem;
		private DevExpress.XtraBars.BarButtonItem aboutButtonItem;
		private DevExpress.XtraEditors.TextEdit versionTextEdit;
		private DevExpress.XtraEditors.LabelControl versionLabel;
		private DevExpress.XtraEditors.TextEdit authorTextEdit;
		private DevExpress.XtraEditors.LabelControl authorLabel;
		private DevExpress.XtraEditors.LabelControl effectTypeLabel;
		private DevExpress.XtraEditors.TextEdit effectNameTextEdit;
		private DevExpress.XtraEditors.LabelControl typeLabel;
		private DevExpress.XtraEditors.LabelControl nameLabel;
		private DevExpress.XtraEditors.CheckEdit edgeCheckEdit;
		private DevExpress.XtraEditors.CheckEdit shadowCheckEdit;
		private DevExpress.XtraEditors.MemoEdit descriptionMemoEdit;
		private DevExpress.XtraEditors.LabelControl descriptionLabel;
		private DevExpress.XtraEditors.Repository.RepositoryItemSearchControl repositoryItemSearchControl1;
		private DevExpress.XtraBars.Docking.DockPanel panelContainer2;
		private DevExpress.XtraBars.Docking.DockPanel findDockPanel;
		private DevExpress.XtraBars.Docking.ControlContainer controlContainer2;
		private DevExpress.XtraEditors.CheckEdit searchUpCheckEdit;
		private DevExpress.XtraEditors.SimpleButton replaceAllButton;
		private DevExpress.XtraEditors.SimpleButton replaceButton;
		private DevExpress.XtraEditors.SimpleButton findNextButton;
		private DevExpress.XtraEditors.SearchControl replaceControl;
		private DevExpress.XtraEditors.CheckEdit ignoreCaseCheckEdit;
		private DevExpress.XtraEditors.LabelControl replaceLabel;
		private DevExpress.XtraEditors.LabelControl findLabel;
		private DevExpress.XtraEditors.SearchControl findControl;
		private DevExpress.XtraBars.BarButtonItem findNextButtonItem;
		private DevExpress.XtraBars.BarButtonItem findPreviousButtonItem;
		private DevExpress.XtraBars.Docking.DockPanel compileDockPanel;
		private DevExpress.XtraBars.Docking.ControlContainer controlContainer3;
		private DevExpress.XtraTreeList.TreeList errorTreeList;
		private DevExpress.XtraTreeList.Columns.TreeListColumn messageColumn;
		private DevExpress.XtraTreeList.Columns.TreeListColumn rowColumn;
		private DevExpress.XtraTreeList.Columns.TreeListColumn columnColumn;
		private DevExpress.XtraBars.Docking.DockPanel panelContainer1;
		private DevExpress.XtraBars.BarSubItem viewSubItem;
		private DevExpress.XtraBars.BarCheckItem propertiesCheckItem;
		private DevExpress.XtraBars.BarCheckItem findPanelCheckItem;
		private DevExpress.XtraBars.BarCheckItem referencePanelCheckItem;
		private DevExpress.XtraBars.BarCheckItem compilePanelCheckItem;
		private DevExpress.XtraTreeList.TreeList symbolTreeList;
		private System.Windows.Forms.ImageList compileImageList;
		private DevExpress.XtraBars.Docking.DockPanel messageDockPanel;
		private DevExpress.XtraBars.Docking.ControlContainer controlContainer4;
		private DevExpress.XtraEditors.MemoEdit messageMemoEdit;
		private DevExpress.XtraBars.BarCheckItem messagePanelCheckItem;
	}
}
