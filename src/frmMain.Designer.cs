namespace _680xAssembler
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuMain = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileNewFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileNewProject = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileNewSolution = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileOpenFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileOpenProject = new System.Windows.Forms.ToolStripMenuItem();
            this.solutionToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.recentFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileRecentProjectsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuEditCut = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProject = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProjectOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProjectEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProjectNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProjectSave = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProjectClose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.projectRecentProjectsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuProjectBuild = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProjectStopBuild = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.openOutputFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuProjectLoadWorkspace = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProjectSaveWorkspace = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDebug = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDebugStartDebugging = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStopDebugging = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOptionsUpperCaseOnly = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOptionsListingFileOutput = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOptionsObjectFileOutput = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOptionsDumpSymbols = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOptionsOS9 = new System.Windows.Forms.ToolStripMenuItem();
            this.processorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOptionsProcessor6800 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOptionsProcessor6809 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.showStartPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.useBlankTargetsInStartPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.sizeOfBINBlocksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sourceIsFromWhimsicalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.convertSTXToRawBinaryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSaveFile = new System.Windows.Forms.ToolStripMenuItem();
            this.editContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editContextMenuCut = new System.Windows.Forms.ToolStripMenuItem();
            this.editContextMenuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.editContextMenuPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.closeFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.treeViewProject = new System.Windows.Forms.TreeView();
            this.treeControlContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.treeViewMenuItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuItemRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuItemMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuItemMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuItemOpenLatest = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuItemOpenLatestListingFile = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuItemOpenLatestObjectFile = new System.Windows.Forms.ToolStripMenuItem();
            this.labelLineAndColumn = new System.Windows.Forms.Label();
            this.splitContainerEditAndWindows = new System.Windows.Forms.SplitContainer();
            this.tabControlEditBoxes = new DragableTabControl();
            this.toolTipControllerEditBoxes = new DevExpress.Utils.ToolTipController(this.components);
            this.tabControlExtraWindows = new DragableTabControl();
            this.openFileDialogFiles = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialogProject = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialogSaveFileAs = new System.Windows.Forms.SaveFileDialog();
            this.saveFileDialogNewProject = new System.Windows.Forms.SaveFileDialog();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.menuMain.SuspendLayout();
            this.editContextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).BeginInit();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.treeControlContextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerEditAndWindows)).BeginInit();
            this.splitContainerEditAndWindows.Panel1.SuspendLayout();
            this.splitContainerEditAndWindows.Panel2.SuspendLayout();
            this.splitContainerEditAndWindows.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlEditBoxes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlExtraWindows)).BeginInit();
            this.SuspendLayout();
            // 
            // menuMain
            // 
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuEdit,
            this.mnuProject,
            this.mnuDebug,
            this.mnuOptions,
            this.toolsToolStripMenuItem,
            this.mnuHelp});
            this.menuMain.Location = new System.Drawing.Point(0, 0);
            this.menuMain.Name = "menuMain";
            this.menuMain.Size = new System.Drawing.Size(1094, 24);
            this.menuMain.TabIndex = 0;
            this.menuMain.Text = "menuStrip1";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFileNew,
            this.mnuFileOpen,
            this.closeToolStripMenuItem,
            this.mnuFileSave,
            this.mnuFileSaveAs,
            this.saveAllToolStripMenuItem,
            this.toolStripSeparator9,
            this.recentFilesToolStripMenuItem,
            this.fileRecentProjectsToolStripMenuItem,
            this.toolStripSeparator1,
            this.mnuFileExit});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(37, 20);
            this.mnuFile.Text = "&File";
            // 
            // mnuFileNew
            // 
            this.mnuFileNew.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFileNewFile,
            this.mnuFileNewProject,
            this.mnuFileNewSolution});
            this.mnuFileNew.Name = "mnuFileNew";
            this.mnuFileNew.Size = new System.Drawing.Size(155, 22);
            this.mnuFileNew.Text = "&New";
            // 
            // mnuFileNewFile
            // 
            this.mnuFileNewFile.Name = "mnuFileNewFile";
            this.mnuFileNewFile.Size = new System.Drawing.Size(118, 22);
            this.mnuFileNewFile.Text = "&File";
            this.mnuFileNewFile.Click += new System.EventHandler(this.mnuFileNewFile_Click);
            // 
            // mnuFileNewProject
            // 
            this.mnuFileNewProject.Name = "mnuFileNewProject";
            this.mnuFileNewProject.Size = new System.Drawing.Size(118, 22);
            this.mnuFileNewProject.Text = "&Project";
            this.mnuFileNewProject.Click += new System.EventHandler(this.mnuFileNewProject_Click);
            // 
            // mnuFileNewSolution
            // 
            this.mnuFileNewSolution.Name = "mnuFileNewSolution";
            this.mnuFileNewSolution.Size = new System.Drawing.Size(118, 22);
            this.mnuFileNewSolution.Text = "&Solution";
            this.mnuFileNewSolution.Visible = false;
            this.mnuFileNewSolution.Click += new System.EventHandler(this.mnuFileNewSolution_Click);
            // 
            // mnuFileOpen
            // 
            this.mnuFileOpen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFileOpenFile,
            this.mnuFileOpenProject,
            this.solutionToolStripMenuItem1});
            this.mnuFileOpen.Name = "mnuFileOpen";
            this.mnuFileOpen.Size = new System.Drawing.Size(155, 22);
            this.mnuFileOpen.Text = "&Open";
            // 
            // mnuFileOpenFile
            // 
            this.mnuFileOpenFile.Name = "mnuFileOpenFile";
            this.mnuFileOpenFile.Size = new System.Drawing.Size(118, 22);
            this.mnuFileOpenFile.Text = "&File";
            this.mnuFileOpenFile.Click += new System.EventHandler(this.mnuFileOpenFile_Click);
            // 
            // mnuFileOpenProject
            // 
            this.mnuFileOpenProject.Name = "mnuFileOpenProject";
            this.mnuFileOpenProject.Size = new System.Drawing.Size(118, 22);
            this.mnuFileOpenProject.Text = "&Project";
            this.mnuFileOpenProject.Click += new System.EventHandler(this.mnuFileOpenProject_Click);
            // 
            // solutionToolStripMenuItem1
            // 
            this.solutionToolStripMenuItem1.Name = "solutionToolStripMenuItem1";
            this.solutionToolStripMenuItem1.Size = new System.Drawing.Size(118, 22);
            this.solutionToolStripMenuItem1.Text = "&Solution";
            this.solutionToolStripMenuItem1.Visible = false;
            this.solutionToolStripMenuItem1.Click += new System.EventHandler(this.SolutionToolStripMenuItem1_Click);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.closeToolStripMenuItem.Text = "&Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // mnuFileSave
            // 
            this.mnuFileSave.Name = "mnuFileSave";
            this.mnuFileSave.Size = new System.Drawing.Size(155, 22);
            this.mnuFileSave.Text = "&Save";
            this.mnuFileSave.Click += new System.EventHandler(this.mnuFileSave_Click);
            // 
            // mnuFileSaveAs
            // 
            this.mnuFileSaveAs.Name = "mnuFileSaveAs";
            this.mnuFileSaveAs.Size = new System.Drawing.Size(155, 22);
            this.mnuFileSaveAs.Text = "Save &As";
            this.mnuFileSaveAs.Click += new System.EventHandler(this.mnuFileSaveAs_Click);
            // 
            // saveAllToolStripMenuItem
            // 
            this.saveAllToolStripMenuItem.Name = "saveAllToolStripMenuItem";
            this.saveAllToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.saveAllToolStripMenuItem.Text = "Save A&ll";
            this.saveAllToolStripMenuItem.Click += new System.EventHandler(this.saveAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(152, 6);
            // 
            // recentFilesToolStripMenuItem
            // 
            this.recentFilesToolStripMenuItem.Name = "recentFilesToolStripMenuItem";
            this.recentFilesToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.recentFilesToolStripMenuItem.Text = "&Recent Files";
            // 
            // fileRecentProjectsToolStripMenuItem
            // 
            this.fileRecentProjectsToolStripMenuItem.Name = "fileRecentProjectsToolStripMenuItem";
            this.fileRecentProjectsToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.fileRecentProjectsToolStripMenuItem.Text = "Recent &Projects";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(152, 6);
            // 
            // mnuFileExit
            // 
            this.mnuFileExit.Name = "mnuFileExit";
            this.mnuFileExit.Size = new System.Drawing.Size(155, 22);
            this.mnuFileExit.Text = "E&xit";
            this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
            // 
            // mnuEdit
            // 
            this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEditUndo,
            this.mnuEditRedo,
            this.toolStripSeparator5,
            this.mnuEditCut,
            this.mnuEditCopy,
            this.mnuEditPaste});
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.Size = new System.Drawing.Size(39, 20);
            this.mnuEdit.Text = "&Edit";
            // 
            // mnuEditUndo
            // 
            this.mnuEditUndo.Name = "mnuEditUndo";
            this.mnuEditUndo.Size = new System.Drawing.Size(103, 22);
            this.mnuEditUndo.Text = "&Undo";
            this.mnuEditUndo.Click += new System.EventHandler(this.mnuEditUndo_Click);
            // 
            // mnuEditRedo
            // 
            this.mnuEditRedo.Name = "mnuEditRedo";
            this.mnuEditRedo.Size = new System.Drawing.Size(103, 22);
            this.mnuEditRedo.Text = "&Redo";
            this.mnuEditRedo.Click += new System.EventHandler(this.mnuEditRedo_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(100, 6);
            // 
            // mnuEditCut
            // 
            this.mnuEditCut.Name = "mnuEditCut";
            this.mnuEditCut.Size = new System.Drawing.Size(103, 22);
            this.mnuEditCut.Text = "Cu&t";
            this.mnuEditCut.Click += new System.EventHandler(this.mnuEditCut_Click);
            // 
            // mnuEditCopy
            // 
            this.mnuEditCopy.Name = "mnuEditCopy";
            this.mnuEditCopy.Size = new System.Drawing.Size(103, 22);
            this.mnuEditCopy.Text = "&Copy";
            this.mnuEditCopy.Click += new System.EventHandler(this.mnuEditCopy_Click);
            // 
            // mnuEditPaste
            // 
            this.mnuEditPaste.Name = "mnuEditPaste";
            this.mnuEditPaste.Size = new System.Drawing.Size(103, 22);
            this.mnuEditPaste.Text = "&Paste";
            this.mnuEditPaste.Click += new System.EventHandler(this.mnuEditPaste_Click);
            // 
            // mnuProject
            // 
            this.mnuProject.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuProjectOpen,
            this.mnuProjectEdit,
            this.mnuProjectNew,
            this.mnuProjectSave,
            this.saveAsToolStripMenuItem,
            this.mnuProjectClose,
            this.toolStripSeparator4,
            this.projectRecentProjectsToolStripMenuItem,
            this.toolStripSeparator2,
            this.mnuProjectBuild,
            this.mnuProjectStopBuild,
            this.toolStripSeparator10,
            this.openOutputFolderToolStripMenuItem,
            this.toolStripSeparator3,
            this.mnuProjectLoadWorkspace,
            this.mnuProjectSaveWorkspace});
            this.mnuProject.Name = "mnuProject";
            this.mnuProject.Size = new System.Drawing.Size(56, 20);
            this.mnuProject.Text = "&Project";
            this.mnuProject.DropDownOpening += new System.EventHandler(this.mnuProject_DropDownOpening);
            // 
            // mnuProjectOpen
            // 
            this.mnuProjectOpen.Name = "mnuProjectOpen";
            this.mnuProjectOpen.Size = new System.Drawing.Size(180, 22);
            this.mnuProjectOpen.Text = "&Open";
            this.mnuProjectOpen.Click += new System.EventHandler(this.mnuFileOpenProject_Click);
            // 
            // mnuProjectEdit
            // 
            this.mnuProjectEdit.Name = "mnuProjectEdit";
            this.mnuProjectEdit.Size = new System.Drawing.Size(180, 22);
            this.mnuProjectEdit.Text = "&Edit";
            this.mnuProjectEdit.Click += new System.EventHandler(this.mnuProjectEdit_Click);
            // 
            // mnuProjectNew
            // 
            this.mnuProjectNew.Name = "mnuProjectNew";
            this.mnuProjectNew.Size = new System.Drawing.Size(180, 22);
            this.mnuProjectNew.Text = "&New";
            this.mnuProjectNew.Click += new System.EventHandler(this.mnuFileNewProject_Click);
            // 
            // mnuProjectSave
            // 
            this.mnuProjectSave.Name = "mnuProjectSave";
            this.mnuProjectSave.Size = new System.Drawing.Size(180, 22);
            this.mnuProjectSave.Text = "&Save";
            this.mnuProjectSave.Click += new System.EventHandler(this.mnuProjectSave_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.saveAsToolStripMenuItem.Text = "Save &As";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.mnuProjectSaveAs);
            // 
            // mnuProjectClose
            // 
            this.mnuProjectClose.Name = "mnuProjectClose";
            this.mnuProjectClose.Size = new System.Drawing.Size(180, 22);
            this.mnuProjectClose.Text = "&Close";
            this.mnuProjectClose.Click += new System.EventHandler(this.mnuProjectClose_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(177, 6);
            // 
            // projectRecentProjectsToolStripMenuItem
            // 
            this.projectRecentProjectsToolStripMenuItem.Name = "projectRecentProjectsToolStripMenuItem";
            this.projectRecentProjectsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.projectRecentProjectsToolStripMenuItem.Text = "Recent &Projects";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(177, 6);
            // 
            // mnuProjectBuild
            // 
            this.mnuProjectBuild.Name = "mnuProjectBuild";
            this.mnuProjectBuild.Size = new System.Drawing.Size(180, 22);
            this.mnuProjectBuild.Text = "&Build";
            this.mnuProjectBuild.Click += new System.EventHandler(this.mnuProjectBuild_Click);
            // 
            // mnuProjectStopBuild
            // 
            this.mnuProjectStopBuild.Name = "mnuProjectStopBuild";
            this.mnuProjectStopBuild.Size = new System.Drawing.Size(180, 22);
            this.mnuProjectStopBuild.Text = "S&top Build";
            this.mnuProjectStopBuild.Click += new System.EventHandler(this.mnuProjectStopBuild_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(177, 6);
            // 
            // openOutputFolderToolStripMenuItem
            // 
            this.openOutputFolderToolStripMenuItem.Name = "openOutputFolderToolStripMenuItem";
            this.openOutputFolderToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.openOutputFolderToolStripMenuItem.Text = "Open Output &Folder";
            this.openOutputFolderToolStripMenuItem.Click += new System.EventHandler(this.openOutputFolderToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(177, 6);
            // 
            // mnuProjectLoadWorkspace
            // 
            this.mnuProjectLoadWorkspace.Name = "mnuProjectLoadWorkspace";
            this.mnuProjectLoadWorkspace.Size = new System.Drawing.Size(180, 22);
            this.mnuProjectLoadWorkspace.Text = "&Load Workspace";
            this.mnuProjectLoadWorkspace.Click += new System.EventHandler(this.mnuProjectLoadWorkspace_Click);
            // 
            // mnuProjectSaveWorkspace
            // 
            this.mnuProjectSaveWorkspace.Name = "mnuProjectSaveWorkspace";
            this.mnuProjectSaveWorkspace.Size = new System.Drawing.Size(180, 22);
            this.mnuProjectSaveWorkspace.Text = "Save &Workspace";
            this.mnuProjectSaveWorkspace.Click += new System.EventHandler(this.mnuProjectSaveWorkspace_Click);
            // 
            // mnuDebug
            // 
            this.mnuDebug.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDebugStartDebugging,
            this.mnuStopDebugging});
            this.mnuDebug.Name = "mnuDebug";
            this.mnuDebug.Size = new System.Drawing.Size(54, 20);
            this.mnuDebug.Text = "&Debug";
            // 
            // mnuDebugStartDebugging
            // 
            this.mnuDebugStartDebugging.Name = "mnuDebugStartDebugging";
            this.mnuDebugStartDebugging.Size = new System.Drawing.Size(160, 22);
            this.mnuDebugStartDebugging.Text = "&Start Debugging";
            this.mnuDebugStartDebugging.Click += new System.EventHandler(this.mnuDebugStartDebugging_Click);
            // 
            // mnuStopDebugging
            // 
            this.mnuStopDebugging.Name = "mnuStopDebugging";
            this.mnuStopDebugging.Size = new System.Drawing.Size(160, 22);
            this.mnuStopDebugging.Text = "S&top Debugging";
            this.mnuStopDebugging.Click += new System.EventHandler(this.mnuStopDebugging_Click);
            // 
            // mnuOptions
            // 
            this.mnuOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOptionsUpperCaseOnly,
            this.mnuOptionsListingFileOutput,
            this.mnuOptionsObjectFileOutput,
            this.mnuOptionsDumpSymbols,
            this.mnuOptionsOS9,
            this.processorToolStripMenuItem,
            this.toolStripSeparator8,
            this.showStartPageToolStripMenuItem,
            this.useBlankTargetsInStartPageToolStripMenuItem,
            this.toolStripSeparator7,
            this.sizeOfBINBlocksToolStripMenuItem,
            this.sourceIsFromWhimsicalToolStripMenuItem});
            this.mnuOptions.Name = "mnuOptions";
            this.mnuOptions.Size = new System.Drawing.Size(61, 20);
            this.mnuOptions.Text = "&Options";
            this.mnuOptions.Click += new System.EventHandler(this.mnuOptions_Click);
            // 
            // mnuOptionsUpperCaseOnly
            // 
            this.mnuOptionsUpperCaseOnly.CheckOnClick = true;
            this.mnuOptionsUpperCaseOnly.Name = "mnuOptionsUpperCaseOnly";
            this.mnuOptionsUpperCaseOnly.Size = new System.Drawing.Size(244, 22);
            this.mnuOptionsUpperCaseOnly.Text = "&Upper Case Only";
            this.mnuOptionsUpperCaseOnly.Click += new System.EventHandler(this.mnuOptionsUpperCaseOnly_Click);
            // 
            // mnuOptionsListingFileOutput
            // 
            this.mnuOptionsListingFileOutput.CheckOnClick = true;
            this.mnuOptionsListingFileOutput.Name = "mnuOptionsListingFileOutput";
            this.mnuOptionsListingFileOutput.Size = new System.Drawing.Size(244, 22);
            this.mnuOptionsListingFileOutput.Text = "&Listing File Output";
            this.mnuOptionsListingFileOutput.Click += new System.EventHandler(this.mnuOptionsListingFileOutput_Click);
            // 
            // mnuOptionsObjectFileOutput
            // 
            this.mnuOptionsObjectFileOutput.CheckOnClick = true;
            this.mnuOptionsObjectFileOutput.Name = "mnuOptionsObjectFileOutput";
            this.mnuOptionsObjectFileOutput.Size = new System.Drawing.Size(244, 22);
            this.mnuOptionsObjectFileOutput.Text = "&Object File Output";
            this.mnuOptionsObjectFileOutput.Click += new System.EventHandler(this.mnuOptionsObjectFileOutput_Click);
            // 
            // mnuOptionsDumpSymbols
            // 
            this.mnuOptionsDumpSymbols.CheckOnClick = true;
            this.mnuOptionsDumpSymbols.Name = "mnuOptionsDumpSymbols";
            this.mnuOptionsDumpSymbols.Size = new System.Drawing.Size(244, 22);
            this.mnuOptionsDumpSymbols.Text = "&Dump Symbols";
            this.mnuOptionsDumpSymbols.Click += new System.EventHandler(this.mnuOptionsDumpSymbols_Click);
            // 
            // mnuOptionsOS9
            // 
            this.mnuOptionsOS9.CheckOnClick = true;
            this.mnuOptionsOS9.Name = "mnuOptionsOS9";
            this.mnuOptionsOS9.Size = new System.Drawing.Size(244, 22);
            this.mnuOptionsOS9.Text = "O&S9";
            this.mnuOptionsOS9.Click += new System.EventHandler(this.mnuOptionsOS9_Click);
            // 
            // processorToolStripMenuItem
            // 
            this.processorToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOptionsProcessor6800,
            this.mnuOptionsProcessor6809});
            this.processorToolStripMenuItem.Name = "processorToolStripMenuItem";
            this.processorToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.processorToolStripMenuItem.Text = "&Processor";
            // 
            // mnuOptionsProcessor6800
            // 
            this.mnuOptionsProcessor6800.CheckOnClick = true;
            this.mnuOptionsProcessor6800.Name = "mnuOptionsProcessor6800";
            this.mnuOptionsProcessor6800.Size = new System.Drawing.Size(98, 22);
            this.mnuOptionsProcessor6800.Text = "680&0";
            this.mnuOptionsProcessor6800.Click += new System.EventHandler(this.mnuOptionsProcessor6800_Click);
            // 
            // mnuOptionsProcessor6809
            // 
            this.mnuOptionsProcessor6809.CheckOnClick = true;
            this.mnuOptionsProcessor6809.Name = "mnuOptionsProcessor6809";
            this.mnuOptionsProcessor6809.Size = new System.Drawing.Size(98, 22);
            this.mnuOptionsProcessor6809.Text = "680&9";
            this.mnuOptionsProcessor6809.Click += new System.EventHandler(this.mnuOptionsProcessor6809_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(241, 6);
            // 
            // showStartPageToolStripMenuItem
            // 
            this.showStartPageToolStripMenuItem.Name = "showStartPageToolStripMenuItem";
            this.showStartPageToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.showStartPageToolStripMenuItem.Text = "Show Start Page";
            this.showStartPageToolStripMenuItem.Click += new System.EventHandler(this.showStartPageToolStripMenuItem_Click);
            // 
            // useBlankTargetsInStartPageToolStripMenuItem
            // 
            this.useBlankTargetsInStartPageToolStripMenuItem.Name = "useBlankTargetsInStartPageToolStripMenuItem";
            this.useBlankTargetsInStartPageToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.useBlankTargetsInStartPageToolStripMenuItem.Text = "Open StartPage Links in Browser";
            this.useBlankTargetsInStartPageToolStripMenuItem.Click += new System.EventHandler(this.useBlankTargetsInStartPageToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(241, 6);
            // 
            // sizeOfBINBlocksToolStripMenuItem
            // 
            this.sizeOfBINBlocksToolStripMenuItem.Name = "sizeOfBINBlocksToolStripMenuItem";
            this.sizeOfBINBlocksToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.sizeOfBINBlocksToolStripMenuItem.Text = "Set the size of binary blocks ...";
            this.sizeOfBINBlocksToolStripMenuItem.Click += new System.EventHandler(this.sizeOfBINBlocksToolStripMenuItem_Click);
            // 
            // sourceIsFromWhimsicalToolStripMenuItem
            // 
            this.sourceIsFromWhimsicalToolStripMenuItem.CheckOnClick = true;
            this.sourceIsFromWhimsicalToolStripMenuItem.Name = "sourceIsFromWhimsicalToolStripMenuItem";
            this.sourceIsFromWhimsicalToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.sourceIsFromWhimsicalToolStripMenuItem.Text = "Source is from Whimsical";
            this.sourceIsFromWhimsicalToolStripMenuItem.Click += new System.EventHandler(this.sourceIsFromWhimsicalToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.convertSTXToRawBinaryToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(47, 20);
            this.toolsToolStripMenuItem.Text = "&Tools";
            // 
            // convertSTXToRawBinaryToolStripMenuItem
            // 
            this.convertSTXToRawBinaryToolStripMenuItem.Name = "convertSTXToRawBinaryToolStripMenuItem";
            this.convertSTXToRawBinaryToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.convertSTXToRawBinaryToolStripMenuItem.Text = "&Convert STX to Raw Binary";
            this.convertSTXToRawBinaryToolStripMenuItem.Click += new System.EventHandler(this.convertSTXToRawBinaryToolStripMenuItem_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(44, 20);
            this.mnuHelp.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // mnuFileSaveFile
            // 
            this.mnuFileSaveFile.Name = "mnuFileSaveFile";
            this.mnuFileSaveFile.Size = new System.Drawing.Size(32, 19);
            // 
            // editContextMenu
            // 
            this.editContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editContextMenuCut,
            this.editContextMenuCopy,
            this.editContextMenuPaste,
            this.toolStripSeparator6,
            this.closeFileToolStripMenuItem});
            this.editContextMenu.Name = "editContextMenu";
            this.editContextMenu.Size = new System.Drawing.Size(125, 98);
            // 
            // editContextMenuCut
            // 
            this.editContextMenuCut.Name = "editContextMenuCut";
            this.editContextMenuCut.Size = new System.Drawing.Size(124, 22);
            this.editContextMenuCut.Text = "Cu&t";
            this.editContextMenuCut.Click += new System.EventHandler(this.editContextMenuCut_Click);
            // 
            // editContextMenuCopy
            // 
            this.editContextMenuCopy.Name = "editContextMenuCopy";
            this.editContextMenuCopy.Size = new System.Drawing.Size(124, 22);
            this.editContextMenuCopy.Text = "&Copy";
            this.editContextMenuCopy.Click += new System.EventHandler(this.editContextMenuCopy_Click);
            // 
            // editContextMenuPaste
            // 
            this.editContextMenuPaste.Name = "editContextMenuPaste";
            this.editContextMenuPaste.Size = new System.Drawing.Size(124, 22);
            this.editContextMenuPaste.Text = "&Paste";
            this.editContextMenuPaste.Click += new System.EventHandler(this.editContextMenuPaste_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(121, 6);
            // 
            // closeFileToolStripMenuItem
            // 
            this.closeFileToolStripMenuItem.Name = "closeFileToolStripMenuItem";
            this.closeFileToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.closeFileToolStripMenuItem.Text = "Close &File";
            this.closeFileToolStripMenuItem.Click += new System.EventHandler(this.closeFileToolStripMenuItem_Click);
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerMain.Location = new System.Drawing.Point(0, 27);
            this.splitContainerMain.Name = "splitContainerMain";
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.Controls.Add(this.treeViewProject);
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add(this.labelLineAndColumn);
            this.splitContainerMain.Panel2.Controls.Add(this.splitContainerEditAndWindows);
            this.splitContainerMain.Size = new System.Drawing.Size(1094, 866);
            this.splitContainerMain.SplitterDistance = 243;
            this.splitContainerMain.SplitterWidth = 1;
            this.splitContainerMain.TabIndex = 2;
            // 
            // treeViewProject
            // 
            this.treeViewProject.AllowDrop = true;
            this.treeViewProject.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewProject.ContextMenuStrip = this.treeControlContextMenu;
            this.treeViewProject.Location = new System.Drawing.Point(3, 3);
            this.treeViewProject.Name = "treeViewProject";
            this.treeViewProject.Size = new System.Drawing.Size(234, 860);
            this.treeViewProject.TabIndex = 0;
            this.treeViewProject.DoubleClick += new System.EventHandler(this.treeViewProject_DoubleClick);
            // 
            // treeControlContextMenu
            // 
            this.treeControlContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.treeViewMenuItemAdd,
            this.treeViewMenuItemRemove,
            this.treeViewMenuItemMoveUp,
            this.treeViewMenuItemMoveDown,
            this.treeViewMenuItemOpenLatest});
            this.treeControlContextMenu.Name = "treeControlContextMenu";
            this.treeControlContextMenu.Size = new System.Drawing.Size(247, 114);
            this.treeControlContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.treeControlContextMenu_Opening);
            // 
            // treeViewMenuItemAdd
            // 
            this.treeViewMenuItemAdd.Name = "treeViewMenuItemAdd";
            this.treeViewMenuItemAdd.Size = new System.Drawing.Size(246, 22);
            this.treeViewMenuItemAdd.Text = "&Add File To Project";
            this.treeViewMenuItemAdd.Click += new System.EventHandler(this.treeViewMenuItemAdd_Click);
            // 
            // treeViewMenuItemRemove
            // 
            this.treeViewMenuItemRemove.Name = "treeViewMenuItemRemove";
            this.treeViewMenuItemRemove.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.R)));
            this.treeViewMenuItemRemove.Size = new System.Drawing.Size(246, 22);
            this.treeViewMenuItemRemove.Text = "Remove File From Project";
            this.treeViewMenuItemRemove.Click += new System.EventHandler(this.treeViewMenuItemRemove_Click);
            // 
            // treeViewMenuItemMoveUp
            // 
            this.treeViewMenuItemMoveUp.Name = "treeViewMenuItemMoveUp";
            this.treeViewMenuItemMoveUp.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Up)));
            this.treeViewMenuItemMoveUp.Size = new System.Drawing.Size(246, 22);
            this.treeViewMenuItemMoveUp.Text = "Move Up";
            this.treeViewMenuItemMoveUp.Click += new System.EventHandler(this.treeViewMenuItemMoveUp_Click);
            // 
            // treeViewMenuItemMoveDown
            // 
            this.treeViewMenuItemMoveDown.Name = "treeViewMenuItemMoveDown";
            this.treeViewMenuItemMoveDown.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Down)));
            this.treeViewMenuItemMoveDown.Size = new System.Drawing.Size(246, 22);
            this.treeViewMenuItemMoveDown.Text = "Move Down";
            this.treeViewMenuItemMoveDown.Click += new System.EventHandler(this.treeViewMenuItemMoveDown_Click);
            // 
            // treeViewMenuItemOpenLatest
            // 
            this.treeViewMenuItemOpenLatest.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.treeViewMenuItemOpenLatestListingFile,
            this.treeViewMenuItemOpenLatestObjectFile});
            this.treeViewMenuItemOpenLatest.Name = "treeViewMenuItemOpenLatest";
            this.treeViewMenuItemOpenLatest.Size = new System.Drawing.Size(246, 22);
            this.treeViewMenuItemOpenLatest.Text = "Open Latest";
            // 
            // treeViewMenuItemOpenLatestListingFile
            // 
            this.treeViewMenuItemOpenLatestListingFile.Name = "treeViewMenuItemOpenLatestListingFile";
            this.treeViewMenuItemOpenLatestListingFile.Size = new System.Drawing.Size(130, 22);
            this.treeViewMenuItemOpenLatestListingFile.Text = "Listing File";
            this.treeViewMenuItemOpenLatestListingFile.Click += new System.EventHandler(this.treeViewMenuItemOpenLatestListingFile_Click);
            // 
            // treeViewMenuItemOpenLatestObjectFile
            // 
            this.treeViewMenuItemOpenLatestObjectFile.Name = "treeViewMenuItemOpenLatestObjectFile";
            this.treeViewMenuItemOpenLatestObjectFile.Size = new System.Drawing.Size(130, 22);
            this.treeViewMenuItemOpenLatestObjectFile.Text = "Object File";
            this.treeViewMenuItemOpenLatestObjectFile.Click += new System.EventHandler(this.treeViewMenuItemOpenLatestObjectFile_Click);
            // 
            // labelLineAndColumn
            // 
            this.labelLineAndColumn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelLineAndColumn.AutoSize = true;
            this.labelLineAndColumn.Location = new System.Drawing.Point(738, 848);
            this.labelLineAndColumn.Name = "labelLineAndColumn";
            this.labelLineAndColumn.Size = new System.Drawing.Size(0, 13);
            this.labelLineAndColumn.TabIndex = 5;
            // 
            // splitContainerEditAndWindows
            // 
            this.splitContainerEditAndWindows.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerEditAndWindows.Location = new System.Drawing.Point(0, 0);
            this.splitContainerEditAndWindows.Name = "splitContainerEditAndWindows";
            this.splitContainerEditAndWindows.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerEditAndWindows.Panel1
            // 
            this.splitContainerEditAndWindows.Panel1.Controls.Add(this.tabControlEditBoxes);
            // 
            // splitContainerEditAndWindows.Panel2
            // 
            this.splitContainerEditAndWindows.Panel2.Controls.Add(this.tabControlExtraWindows);
            this.splitContainerEditAndWindows.Size = new System.Drawing.Size(853, 843);
            this.splitContainerEditAndWindows.SplitterDistance = 667;
            this.splitContainerEditAndWindows.SplitterWidth = 2;
            this.splitContainerEditAndWindows.TabIndex = 4;
            // 
            // tabControlEditBoxes
            // 
            this.tabControlEditBoxes.AllowDrop = true;
            this.tabControlEditBoxes.AllowTabPageMove = true;
            this.tabControlEditBoxes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlEditBoxes.ClosePageButtonShowMode = DevExpress.XtraTab.ClosePageButtonShowMode.InAllTabPageHeaders;
            this.tabControlEditBoxes.Location = new System.Drawing.Point(0, 3);
            this.tabControlEditBoxes.Name = "tabControlEditBoxes";
            this.tabControlEditBoxes.Size = new System.Drawing.Size(850, 661);
            this.tabControlEditBoxes.TabIndex = 3;
            this.tabControlEditBoxes.ToolTipController = this.toolTipControllerEditBoxes;
            this.tabControlEditBoxes.CloseButtonClick += new System.EventHandler(this.tabControlEditBoxes_CloseButtonClick);
            this.tabControlEditBoxes.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabControlEditBoxes_MouseDown);
            // 
            // toolTipControllerEditBoxes
            // 
            this.toolTipControllerEditBoxes.BeforeShow += new DevExpress.Utils.ToolTipControllerBeforeShowEventHandler(this.toolTipControllerEditBoxes_BeforeShow);
            // 
            // tabControlExtraWindows
            // 
            this.tabControlExtraWindows.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlExtraWindows.Location = new System.Drawing.Point(-1, 3);
            this.tabControlExtraWindows.Name = "tabControlExtraWindows";
            this.tabControlExtraWindows.Size = new System.Drawing.Size(851, 182);
            this.tabControlExtraWindows.TabIndex = 5;
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(0, 0);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(100, 96);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1094, 891);
            this.Controls.Add(this.splitContainerMain);
            this.Controls.Add(this.menuMain);
            this.MainMenuStrip = this.menuMain;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Motorola MC6800 Assembler";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.editContextMenu.ResumeLayout(false);
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            this.splitContainerMain.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).EndInit();
            this.splitContainerMain.ResumeLayout(false);
            this.treeControlContextMenu.ResumeLayout(false);
            this.splitContainerEditAndWindows.Panel1.ResumeLayout(false);
            this.splitContainerEditAndWindows.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerEditAndWindows)).EndInit();
            this.splitContainerEditAndWindows.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlEditBoxes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlExtraWindows)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.MenuStrip menuMain;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuFileNew;
        private System.Windows.Forms.ToolStripMenuItem mnuFileOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuFileExit;
        private System.Windows.Forms.ToolStripMenuItem mnuProject;
        private System.Windows.Forms.ToolStripMenuItem mnuProjectClose;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuProjectBuild;
        private System.Windows.Forms.ToolStripMenuItem mnuProjectStopBuild;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnuProjectLoadWorkspace;
        private System.Windows.Forms.ToolStripMenuItem mnuProjectSaveWorkspace;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mnuOptions;
        private System.Windows.Forms.ToolStripMenuItem mnuOptionsUpperCaseOnly;
        private System.Windows.Forms.ToolStripMenuItem mnuOptionsListingFileOutput;
        private System.Windows.Forms.ToolStripMenuItem mnuOptionsObjectFileOutput;
        private System.Windows.Forms.ToolStripMenuItem mnuOptionsDumpSymbols;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuFileSave;
        private System.Windows.Forms.ToolStripMenuItem mnuFileSaveAs;
        private System.Windows.Forms.ToolStripMenuItem mnuEdit;
        private System.Windows.Forms.ToolStripMenuItem mnuEditUndo;
        private System.Windows.Forms.ToolStripMenuItem mnuEditRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem mnuEditCut;
        private System.Windows.Forms.ToolStripMenuItem mnuEditCopy;
        private System.Windows.Forms.ToolStripMenuItem mnuEditPaste;
        private System.Windows.Forms.ContextMenuStrip editContextMenu;
        private System.Windows.Forms.ToolStripMenuItem editContextMenuCut;
        private System.Windows.Forms.ToolStripMenuItem editContextMenuCopy;
        private System.Windows.Forms.ToolStripMenuItem editContextMenuPaste;
        private System.Windows.Forms.SplitContainer splitContainerMain;
        private System.Windows.Forms.TreeView treeViewProject;
        private System.Windows.Forms.OpenFileDialog openFileDialogFiles;
        private System.Windows.Forms.OpenFileDialog openFileDialogProject;
        private System.Windows.Forms.SaveFileDialog saveFileDialogSaveFileAs;
        private DragableTabControl tabControlEditBoxes;
        private System.Windows.Forms.SplitContainer splitContainerEditAndWindows;
        private DragableTabControl tabControlExtraWindows;
        private System.Windows.Forms.ToolStripMenuItem mnuFileSaveFile;
        private System.Windows.Forms.ContextMenuStrip treeControlContextMenu;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuItemAdd;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuItemRemove;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem closeFileToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialogNewProject;
        private System.Windows.Forms.ToolStripMenuItem mnuProjectOpen;
        private System.Windows.Forms.ToolStripMenuItem mnuProjectNew;
        private System.Windows.Forms.ToolStripMenuItem mnuProjectSave;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem processorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuOptionsProcessor6800;
        private System.Windows.Forms.ToolStripMenuItem mnuOptionsProcessor6809;
        private System.Windows.Forms.ToolStripMenuItem mnuDebug;
        private System.Windows.Forms.ToolStripMenuItem mnuDebugStartDebugging;
        private System.Windows.Forms.ToolStripMenuItem mnuStopDebugging;
        private System.Windows.Forms.ToolStripMenuItem mnuProjectEdit;
        private System.Windows.Forms.ToolStripMenuItem mnuOptionsOS9;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuItemMoveUp;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuItemMoveDown;
        private System.Windows.Forms.ToolStripMenuItem showStartPageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuItemOpenLatest;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuItemOpenLatestListingFile;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuItemOpenLatestObjectFile;
        private DevExpress.Utils.ToolTipController toolTipControllerEditBoxes;
        private System.Windows.Forms.ToolStripMenuItem useBlankTargetsInStartPageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sizeOfBINBlocksToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem mnuFileNewFile;
        private System.Windows.Forms.ToolStripMenuItem mnuFileNewProject;
        private System.Windows.Forms.ToolStripMenuItem mnuFileNewSolution;
        private System.Windows.Forms.ToolStripMenuItem mnuFileOpenFile;
        private System.Windows.Forms.ToolStripMenuItem mnuFileOpenProject;
        private System.Windows.Forms.ToolStripMenuItem solutionToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem convertSTXToRawBinaryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sourceIsFromWhimsicalToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem recentFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileRecentProjectsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem projectRecentProjectsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem openOutputFolderToolStripMenuItem;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Label labelLineAndColumn;
    }
}
