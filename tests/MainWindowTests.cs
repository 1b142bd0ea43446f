/*
 * xUnit tests that drive the assembler's main form through the MainWindow helper. Menu commands
 * run by handler and control name, and the tests check the results in the editor tabs, the project
 * tree, the menu check marks, the static frmMain.openFiles list and the files a TestProject folder
 * holds afterwards. Each handler passed to MainWindow.Answer answers one dialog, in the order the
 * following command opens them, so the handlers must be queued before that command. Some state
 * outlives a MainWindow: frmMain's statics and the stored settings behind recent files and window
 * bounds. The tests depend on running one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTab;
using Xunit;

namespace _680xAssembler.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void StartShowsStartPageAndOutputTabs()
        {
            MainWindow window = new MainWindow();
            // The title only has to start with the fixed prefix, so any version suffix passes.
            Assert.StartsWith("Motorola MC680x Assembler Version ", window.Form.Text);
            // The Start Page is identified by its Tag rather than its caption, and it is tab 0 of
            // the editor tabs on a new window.
            Assert.Equal("startpage", window.EditTabs.TabPages[0].Tag);
            Assert.Equal("Start Page", window.EditTabs.TabPages[0].Text);
            // The Output pane lives in a separate DragableTabControl, found by control name, not
            // in EditTabs.
            XtraTabPage output = window.Get<DragableTabControl>("tabControlExtraWindows").TabPages[0];
            Assert.Equal("Output", output.Text);
            Assert.Equal("Compiler and Debug Output Window", output.Tooltip);
        }

        [Fact]
        public void StartPageReopensAndFollowsTheLinkTargetOption()
        {
            MainWindow window = new MainWindow();
            // BuildStartPage is called directly to inspect the generated page: by default its
            // links carry no blank target, and one click of the option item adds it.
            Assert.DoesNotContain("target='_blank'", window.Form.BuildStartPage());
            window.Click("useBlankTargetsInStartPageToolStripMenuItem_Click", "useBlankTargetsInStartPageToolStripMenuItem");
            Assert.Contains("target='_blank'", window.Form.BuildStartPage());

            // Save As leaves the Start Page alone, and File > Close closes it.
            MainWindow.Answer(f => MainWindow.ChooseFile(f, Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), "Save"));
            // The Save dialog gets a fresh temp path, so no existing folder is written to.
            window.Click("mnuFileSaveAs_Click", "mnuFileSaveAs");
            window.Click("closeFileToolStripMenuItem_Click", "closeFileToolStripMenuItem");
            // Closing the Start Page leaves no editor tab at all.
            Assert.Equal(0, window.EditTabs.TabPages.Count);
            // A second Close with no tab open must return without throwing.
            window.Click("closeFileToolStripMenuItem_Click", "closeFileToolStripMenuItem");
            window.Click("showStartPageToolStripMenuItem_Click", "showStartPageToolStripMenuItem");
            // Showing the Start Page twice still yields one tab, so the command adds no duplicate.
            window.Click("showStartPageToolStripMenuItem_Click", "showStartPageToolStripMenuItem");
            Assert.Equal(1, window.EditTabs.TabPages.Count);
        }

        [Fact]
        public void OpenFileShowsItInATab()
        {
            TestProject project = new TestProject("main.asm", "  NOP\n", "other.asm", "");
            MainWindow window = new MainWindow();
            // The Open dialog gets a multi-selection of two quoted, space-separated paths. Both
            // files open, and main.asm, given last, ends up selected.
            MainWindow.Answer(f => MainWindow.ChooseFile(f, "\"" + project.Folder + "/other.asm\" \"" + project.Folder + "/main.asm\"", "Open"));
            window.Click("mnuFileOpenFile_Click", "mnuFileOpenFile");
            // A tab's tooltip holds the full path, while its caption is the bare file name.
            Assert.Equal(project.Folder + "/other.asm", window.Tab("other.asm").Tooltip);
            XtraTabPage tab = window.Tab("main.asm");
            Assert.Equal(project.Folder + "/main.asm", tab.Tooltip);
            Assert.Same(tab, window.EditTabs.SelectedTabPage);
            // The tab's first control is the RichTextBox holding the file text unchanged, trailing
            // newline included.
            Assert.Equal("  NOP\n", ((RichTextBox)tab.Controls[0]).Text);

            MainWindow.Answer(f => MainWindow.ChooseFile(f, project.Folder + "/new.asm", "Save"));
            // New File asks for a name through a Save dialog and opens an empty tab for it, but it
            // writes no file to disk yet.
            window.Click("mnuFileNewFile_Click", "mnuFileNewFile");
            Assert.Equal("", ((RichTextBox)window.Tab("new.asm").Controls[0]).Text);
            Assert.False(File.Exists(project.Folder + "/new.asm"));
        }
    
        [Fact]
        public void EditingMarksModifiedAndFollowsTheCaret()
        {
            TestProject project = new TestProject("main.asm", "  NOP\n  RTS\n");
            MainWindow window = new MainWindow();
            // OpenFile skips the dialog. On this new window the file becomes entry 0 of the static
            // frmMain.openFiles.
            window.OpenFile(project.Folder + "/main.asm");
            frmMain.OpenFileProperties file = frmMain.openFiles[0];
            Assert.False(file.modified);
            // Inserting text through SelectedText is enough to set the modified flag.
            file.editBox.SelectedText = "X";
            Assert.True(file.modified);
            file.editBox.Select(file.editBox.GetFirstCharIndexFromLine(1) + 2, 0);
            Assert.Equal("line 2, column 3", window.Get<Label>("labelLineAndColumn").Text);
            // A newly opened file uses spaces for tabs, four per tab.
            Assert.True(file.editBox.useSpacesForTabs);
            Assert.Equal(4, file.editBox.spacesPerTab);
        }

        [Fact]
        public void EditMenuUndoesRedoesCutsCopiesAndPastes()
        {
            TestProject project = new TestProject("main.asm", "ABC");
            MainWindow window = new MainWindow();
            window.OpenFile(project.Folder + "/main.asm");
            RichTextBox box = frmMain.openFiles[0].editBox;
            box.Focus();
            // Trace: inserting 'D' at index 3 of 'ABC' gives 'ABCD', and undo and redo switch
            // between the two. Cutting 'A' leaves 'BCD', and pasting it at index 2 gives 'BCAD'.
            // Copying 'B' and pasting it at index 0 then gives 'BBCAD'. Only the prefixes are
            // asserted.
            box.Select(3, 0);
            box.SelectedText = "D";
            window.Click("mnuEditUndo_Click", "mnuEditUndo");
            Assert.Equal("ABC", box.Text);
            window.Click("mnuEditRedo_Click", "mnuEditRedo");
            Assert.Equal("ABCD", box.Text);
            box.Select(0, 1);
            window.Click("mnuEditCut_Click", "mnuEditCut");
            Assert.Equal("BCD", box.Text);
            box.Select(2, 0);
            window.Click("mnuEditPaste_Click", "mnuEditPaste");
            Assert.StartsWith("BCA", box.Text);
            box.Select(0, 1);
            window.Click("mnuEditCopy_Click", "mnuEditCopy");
            box.Select(0, 0);
            window.Click("mnuEditPaste_Click", "mnuEditPaste");
            Assert.StartsWith("BBCA", box.Text);
        }

        [Fact]
        public void SaveAndSaveAllWriteModifiedFiles()
        {
            TestProject project = new TestProject("main.asm", "  NOP\n");
            MainWindow window = new MainWindow();
            window.OpenFile(project.Folder + "/main.asm");
            // Setting Text directly marks the file modified. Save All writes it to disk and clears
            // the flag.
            frmMain.openFiles[0].editBox.Text = "  RTS\n";
            window.Click("saveAllToolStripMenuItem_Click", "saveAllToolStripMenuItem");
            Assert.Equal("  RTS\n", File.ReadAllText(project.Folder + "/main.asm"));
            Assert.False(frmMain.openFiles[0].modified);

            // The single-file Save is checked the same way, with the edit box focused first.
            frmMain.openFiles[0].editBox.Text = "  NOP\n";
            frmMain.openFiles[0].editBox.Focus();
            window.Click("mnuFileSave_Click", "mnuFileSave");
            Assert.Equal("  NOP\n", File.ReadAllText(project.Folder + "/main.asm"));
        }

        [Fact]
        public void ClosingATabRemovesItsFile()
        {
            TestProject project = new TestProject("a.asm", "", "b.asm", "");
            MainWindow window = new MainWindow();
            window.OpenFile(project.Folder + "/a.asm");
            window.OpenFile(project.Folder + "/b.asm");
            // b.asm was opened last and is the selected tab, so the Close menu item closes it.
            window.Click("closeFileToolStripMenuItem_Click", "closeFileToolStripMenuItem");
            Assert.Null(window.Tab("b.asm"));
            // The tab's close button is driven through its handler, with the page as sender, and
            // it closes a.asm.
            window.Call("tabControlEditBoxes_CloseButtonClick", window.Tab("a.asm"), EventArgs.Empty);
            Assert.Null(window.Tab("a.asm"));
            Assert.Empty(frmMain.openFiles);
            // The one tab left is the Start Page the window opened with.
            Assert.Equal(1, window.EditTabs.TabPages.Count);
        }

        [Fact]
        public void RecentFilesAreKeptAndReopen()
        {
            TestProject project = new TestProject("recent.asm", "  NOP\n");
            string file = project.Folder + "/recent.asm";
            // The first window is discarded. What the second window shows comes from the stored
            // recent-files list.
            new MainWindow().OpenFile(file);

            MainWindow nextRun = new MainWindow();
            ToolStripItem item = nextRun.Get<ToolStripMenuItem>("recentFilesToolStripMenuItem").DropDownItems[0];
            Assert.Equal(file, item.Text);
            // Clicking the recent entry reopens the file in a tab.
            item.PerformClick();
            Assert.NotNull(nextRun.Tab("recent.asm"));
        }

        [Fact]
        public void OpenProjectFillsTheTreeAndAppliesTheWorkspace()
        {
            TestProject project = new TestProject("a.asm", "  NOP\n", "b.asm", "  RTS\n");
            // The comment line adds no file. gone.asm does not exist, which brings up the three
            // missing-file dialogs answered below.
            File.WriteAllText(project.MakeFile, "// comment\n" + project.Folder + "/a.asm\n" + project.Folder + "/gone.asm\n");
            // The line-based workspace has a flags line followed by the files to reopen, and this
            // one reopens b.asm.
            File.WriteAllText(project.Path2(".wsp"), "110191\n" + project.Folder + "/b.asm\n");
            MainWindow window = new MainWindow();
            // gone.asm is missing: search for it, pick b.asm, and keep the .mak as it is
            MainWindow.Answer(f => MainWindow.Press(f, "Yes"), f => MainWindow.ChooseFile(f, project.Folder + "/b.asm", "Open"), f => MainWindow.Press(f, "No"));
            window.OpenProject(project.MakeFile);

            // b.asm takes gone.asm's place in the tree, after a.asm.
            Assert.Equal(new[] { "a.asm", "b.asm" }, window.Tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
            Assert.NotNull(window.Tab("b.asm"));
            // These four menu checks are what the flags line '110191' produces.
            Assert.True(window.Get<ToolStripMenuItem>("mnuOptionsDumpSymbols").Checked);
            Assert.False(window.Get<ToolStripMenuItem>("mnuOptionsObjectFileOutput").Checked);
            Assert.True(window.Get<ToolStripMenuItem>("mnuOptionsProcessor6809").Checked);
            Assert.True(window.Get<ToolStripMenuItem>("mnuOptionsOS9").Checked);
            // Opening a project also puts it first in the recent projects list.
            Assert.Equal(project.MakeFile, window.Get<ToolStripMenuItem>("projectRecentProjectsToolStripMenuItem").DropDownItems[0].Text);
        }

        [Fact]
        public void NewProjectAddsFilesAndWritesItsWorkspace()
        {
            TestProject project = new TestProject("a.asm", "");
            string makeFile = project.Folder + "/new.mak";
            MainWindow window = new MainWindow();
            // The dialogs, in order: where to save the .mak, a Yes, the file to add, the edit
            // dialog accepted through its AcceptButton, and a final Yes.
            MainWindow.Answer(f => MainWindow.ChooseFile(f, makeFile, "Save"), f => MainWindow.Press(f, "Yes"),
                f => MainWindow.ChooseFile(f, project.Folder + "/a.asm", "Open"), edit => ((Button)edit.AcceptButton).PerformClick(), f => MainWindow.Press(f, "Yes"));
            window.Click("mnuFileNewProject_Click", "mnuFileNewProject");

            // The .mak holds only the added file, ending in a newline, and the workspace beside it
            // is written in the XML form.
            Assert.Equal(project.Folder + "/a.asm\n", File.ReadAllText(makeFile));
            Assert.StartsWith("<?xml", File.ReadAllText(project.Folder + "/new.wsp"));
            // The tree root is captioned with the .mak file name, and the project's files are its
            // children.
            Assert.Equal("new.mak", window.Tree.Nodes[0].Text);
            Assert.Equal("a.asm", window.Tree.Nodes[0].Nodes[0].Text);
        }

        [Fact]
        public void TreeOpensMovesAndRemovesFiles()
        {
            TestProject project = new TestProject("a.asm", "", "b.asm", "", "c.asm", "");
            MainWindow window = new MainWindow();
            window.OpenProject(project.MakeFile);
            TreeNodeCollection nodes = window.Tree.Nodes[0].Nodes;

            // Trace: the list starts a, b, c. Moving c up gives a, c, b, and moving a down twice
            // gives c, b, a. The selection stays on a.asm, which the double-click and Remove below
            // rely on.
            window.Tree.SelectedNode = nodes[2];
            window.Click("treeViewMenuItemMoveUp_Click", "treeViewMenuItemMoveUp");
            Assert.Equal("c.asm", nodes[1].Text);
            window.Tree.SelectedNode = nodes[0];
            window.Click("treeViewMenuItemMoveDown_Click", "treeViewMenuItemMoveDown");
            window.Click("treeViewMenuItemMoveDown_Click", "treeViewMenuItemMoveDown");
            Assert.Equal(new[] { "c.asm", "b.asm", "a.asm" }, nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());

            // The double-click opens the selected node, a.asm, and selects its tab.
            window.Call("treeViewProject_DoubleClick", window.Tree, EventArgs.Empty);
            Assert.Same(window.Tab("a.asm"), window.EditTabs.SelectedTabPage);

            // Remove drops the selected a.asm, and Project Save rewrites the .mak in tree order.
            window.Click("treeViewMenuItemRemove_Click", "treeViewMenuItemRemove");
            window.Click("mnuProjectSave_Click", "mnuProjectSave");
            Assert.Equal(project.Folder + "/c.asm\n" + project.Folder + "/b.asm\n", File.ReadAllText(project.MakeFile));

            MainWindow.Answer(f => MainWindow.ChooseFile(f, project.Folder + "/copy.mak", "Save"));
            // Save As writes the same file list to the chosen path.
            window.Click("mnuProjectSaveAs", "saveAsToolStripMenuItem");
            Assert.Equal(File.ReadAllText(project.MakeFile), File.ReadAllText(project.Folder + "/copy.mak"));
        }
    
        [Fact]
        public void WorkspaceSavesAndLoadsAsXml()
        {
            TestProject project = new TestProject("a.asm", "");
            // The XML workspace gives processorFlag as 9, which is read back as 6809, and gives
            // breakpoint values as hex strings.
            File.WriteAllText(project.Path2(".wsp"), "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\n<configuration>\n" +
                "<options><processorFlag value=\"9\" /><sourceIsFromWhimsical value=\"1\" /><sizeOfBinBlocks value=\"64\" /><spacesPerTab value=\"8\" /></options>\n" +
                "<breakpoints><breakpoint position=\"0\" value=\"1234\" /><breakpoint position=\"1\" value=\"ABCD\" /></breakpoints>\n" +
                "<openfiles><file position=\"0\" name=\"" + project.Folder + "/a.asm\" /></openfiles>\n</configuration>\n");
            MainWindow window = new MainWindow();
            window.OpenProject(project.MakeFile);
            Assert.Equal(6809, window.Form.processorFlag);
            Assert.Equal(64, window.Form.SizeOfBinBlocks);
            Assert.NotNull(window.Tab("a.asm"));
            Assert.True(window.Get<ToolStripMenuItem>("sourceIsFromWhimsicalToolStripMenuItem").Checked);

            // Listing output is switched on so the saved workspace differs from the loaded one.
            // Both this change and the loaded options must survive the save and the reload.
            window.Get<ToolStripMenuItem>("mnuOptionsListingFileOutput").PerformClick();
            window.Click("mnuProjectSaveWorkspace_Click", "mnuProjectSaveWorkspace");
            bool allFilesFound;
            // LoadWorkspace is only used to read the file back here; allFilesFound is not checked.
            Workspace workspace = window.Form.LoadWorkspace(project.Path2(".wsp"), out allFilesFound);
            Assert.True(workspace.listingFile && workspace.sourceIsFromWhimsical);
            Assert.Equal(6809, workspace.processorFlag);
            Assert.Equal(64, workspace.sizeOfBinBlocks);
            Assert.Equal(8, workspace.spacesPerTab);
            // '1234' and 'ABCD' are parsed as hex, giving 0x1234 and 0xABCD.
            Assert.Equal(new[] { 0x1234, 0xABCD }, workspace.breakpoints);
            // openFiles still has a single entry after the save and the reload.
            Assert.Single(frmMain.openFiles);
        }

        [Fact]
        public void LineWorkspaceReadsTheFlagsLine()
        {
            TestProject project = new TestProject("a.asm", "");
            MainWindow window = new MainWindow();
            bool allFilesFound;
            // The flags line '1010' follows an empty first line. The asserts show dump symbols and
            // object output set, listing, upper case and OS-9 clear, and the processor left at
            // 6800.
            File.WriteAllText(project.Path2(".wsp"), "\n1010\n");
            Workspace workspace = window.Form.LoadWorkspace(project.Path2(".wsp"), out allFilesFound);
            Assert.True(workspace.dumpSymbols && workspace.objectFile);
            Assert.False(workspace.listingFile || workspace.upperCaseOnly || workspace.os9Mode);
            Assert.Equal(6800, workspace.processorFlag);

            // A two-character flags line leaves dumpSymbols false.
            File.WriteAllText(project.Path2(".wsp"), "10\n");
            Assert.False(window.Form.LoadWorkspace(project.Path2(".wsp"), out allFilesFound).dumpSymbols);
        }

        [Fact]
        public void ProjectEditShowsTheWorkspaceAndSetsTheOptions()
        {
            TestProject project = new TestProject("a.asm", "");
            File.WriteAllText(project.Path2(".wsp"), "100090\n");
            MainWindow window = new MainWindow();
            window.OpenProject(project.MakeFile);
            bool shownDumpSymbols = false, shown6809 = false;
            // The handler records how the loaded workspace is shown in the dialog before changing
            // anything.
            MainWindow.Answer(edit =>
            {
                CheckBox dumpSymbols = (CheckBox)edit.Controls.Find("checkBoxDumpSymbols", true)[0];
                shownDumpSymbols = dumpSymbols.Checked;
                shown6809 = ((RadioButton)edit.Controls.Find("radioButton6809", true)[0]).Checked;
                dumpSymbols.Checked = false;
                ((RadioButton)edit.Controls.Find("radioButton6800", true)[0]).Checked = true;
                // A non-numeric tab size is entered, and the spacesPerTab assert below shows that
                // spacesPerTab keeps its default of 4.
                edit.Controls.Find("textBoxTabSize", true)[0].Text = "x";
                ((Button)edit.Controls.Find("buttonOK", true)[0]).PerformClick();
            }, f => MainWindow.Press(f, "No"));
            // The second queued handler answers No to the dialog that follows OK.
            window.Click("mnuProjectEdit_Click", "mnuProjectEdit");

            Assert.True(shownDumpSymbols && shown6809);
            Assert.False(window.Form.dumpSymbols || window.Get<ToolStripMenuItem>("mnuOptionsDumpSymbols").Checked);
            Assert.Equal(6800, window.Form.processorFlag);
            Assert.True(window.Get<ToolStripMenuItem>("mnuOptionsProcessor6800").Checked);
            Assert.Equal(4, window.Get<int>("spacesPerTab"));
            // After the edit the workspace file is rewritten as a flags line alone, with no file
            // lines.
            Assert.Equal("000000\n", File.ReadAllText(project.Path2(".wsp")));
        }

        [Fact]
        public void OptionsMenuSetsTheBuildOptions()
        {
            MainWindow window = new MainWindow();
            // One click of each item on a new window leaves its option set.
            foreach (string item in new[] { "mnuOptionsUpperCaseOnly", "mnuOptionsListingFileOutput", "mnuOptionsObjectFileOutput",
                "mnuOptionsDumpSymbols", "mnuOptionsOS9", "sourceIsFromWhimsicalToolStripMenuItem", "mnuOptionsProcessor6809" })
                window.Get<ToolStripMenuItem>(item).PerformClick();
            Assert.True(window.Form.upperCaseOnly && window.Form.listingFile && window.Form.objectFile);
            Assert.True(window.Form.dumpSymbols && window.Form.os9Mode && window.Form.sourceIsFromWhimsical);
            Assert.Equal(6809, window.Form.processorFlag);
            // The processor items act as a pair: choosing 6800 clears the 6809 check.
            window.Get<ToolStripMenuItem>("mnuOptionsProcessor6800").PerformClick();
            Assert.Equal(6800, window.Form.processorFlag);
            Assert.False(window.Get<ToolStripMenuItem>("mnuOptionsProcessor6809").Checked);
        }
    
        /* builds, from the main window, a project whose main.asm includes defs.lib, which the .mak also lists */
        private static MainWindow BuildLibProject(string flags, string body, out TestProject project)
        {
            // The LIB line in main.asm pulls in defs.lib, where VALUE is $42. body supplies the
            // code that follows ORG $100.
            project = new TestProject("main.asm", "        LIB   defs.lib\n        ORG   $100\n" + body, "defs.lib", "VALUE   EQU   $42\n");
            // TestProject leaves .lib files out of the .mak, so the .mak is rewritten here to list
            // defs.lib as well.
            File.WriteAllText(project.MakeFile, project.Folder + "/main.asm\n" + project.Folder + "/defs.lib\n");
            // flags is written as a line-based workspace holding one flags line and no files.
            File.WriteAllText(project.Path2(".wsp"), flags + "\n");
            MainWindow window = new MainWindow();
            window.OpenProject(project.MakeFile);
            // The build runs through the Project menu, so its options come from the workspace just
            // loaded.
            window.Click("mnuProjectBuild_Click", "mnuProjectBuild");
            return window;
        }

        [Fact]
        public void Build6800LeavesOutLibFiles()
        {
            TestProject project;
            MainWindow window = BuildLibProject("111000", "        LDAA  #VALUE\n        END\n", out project);
            Assert.Contains("No errors", window.OutputText);
            // The include is reported with a backslash path, and the .mak's '/defs.lib' entry
            // never appears, so the 6800 build does not assemble the library on its own.
            Assert.Contains("  including: " + project.Folder + "\\defs.lib", window.OutputText);
            Assert.DoesNotContain(project.Folder + "/defs.lib", window.OutputText);
            // LDAA immediate is opcode 0x86, followed by VALUE's $42.
            Assert.Equal(new byte[] { 0x86, 0x42 }, project.S1Data().ToArray());
            Assert.True(File.Exists(project.Path2(".STD")));

            // Opening the latest listing and then the latest object file adds two tabs: the .MXT
            // comes last and the listing just before it.
            window.Click("treeViewMenuItemOpenLatestListingFile_Click", "treeViewMenuItemOpenLatestListingFile");
            window.Click("treeViewMenuItemOpenLatestObjectFile_Click", "treeViewMenuItemOpenLatestObjectFile");
            // The record reads S1 05 0100 86 42 31: a count of 5, address $0100, the two code
            // bytes and checksum 0x31, which is the ones' complement of 05+01+00+86+42 = 0xCE.
            Assert.Contains("S1050100864231", frmMain.openFiles.Last().editBox.Text);
            Assert.Equal(project.Path2(".MXT"), frmMain.openFiles.Last().filename);
            Assert.Contains("LDAA", frmMain.openFiles[frmMain.openFiles.Count - 2].editBox.Text);
        }

        [Fact]
        public void ProjectWithoutWorkspaceBuildsFor6800()
        {
            TestProject project = new TestProject("main.asm", "  NOP\n");
            // No .wsp is written, so the processor menu stays on 6800.
            File.WriteAllText(project.MakeFile, "// comment\n" + project.Folder + "/main.asm\n");
            MainWindow window = new MainWindow();
            window.OpenProject(project.MakeFile);
            Assert.True(window.Get<ToolStripMenuItem>("mnuOptionsProcessor6800").Checked);
            window.Click("mnuProjectBuild_Click", "mnuProjectBuild");
            Assert.Contains("No errors", window.OutputText);
        }

        [Fact]
        public void Build6809WritesItsFiles()
        {
            TestProject project;
            MainWindow window = BuildLibProject("111090", "        LDD   #VALUE\n        END\n", out project);
            Assert.Contains("No errors", window.OutputText);
            // The record reads S1 06 0100 CC 00 42 EA: LDD immediate 0xCC with the 16-bit $0042.
            // The checksum comes from 06+01+00+CC+00+42 = 0x115, whose low byte 0x15 complements
            // to 0xEA. The S9 checksum FC is the complement of 03, and the SX line lists the VALUE
            // symbol.
            Assert.Equal(new[] { "S1060100CC0042EA", "S9030000FC", "SX  0042 VALUE" }, project.Records(".MXT"));
            Assert.Equal("VALUE EQU $0042\n", project.Text(".STD"));
            Assert.Contains("00003 0100 CC 00 42", project.Text(".LST"));
            Assert.Equal(new byte[] { 0x02, 0x01, 0x00, 0x03, 0xCC, 0x00, 0x42, 0x16, 0x00, 0x00 }, project.Bytes(".STX"));

            // The BIN block size dialog is answered with 2 before the rebuild, and the .STX bytes
            // change to the second sequence asserted below.
            MainWindow.Answer(size =>
            {
                size.Controls.Find("numericUpDownSize", true)[0].Text = "2";
                ((Button)size.Controls.Find("buttonOK", true)[0]).PerformClick();
            });
            window.Click("sizeOfBINBlocksToolStripMenuItem_Click", "sizeOfBINBlocksToolStripMenuItem");
            window.Click("mnuProjectBuild_Click", "mnuProjectBuild");
            Assert.Equal(new byte[] { 0x02, 0x01, 0x00, 0x02, 0xCC, 0x00, 0x02, 0x01, 0x02, 0x01, 0x42, 0x16, 0x00, 0x00 }, project.Bytes(".STX"));
        }

        [Fact]
        public void DoubleClickOnAnErrorOpensItsLine()
        {
            TestProject project = new TestProject("main.asm", "  NOP\n  NOP\n  LDA MISSING\n  LIB defs.lib\n", "defs.lib", "  NOP\n  LDA GONE\n");
            File.WriteAllText(project.Path2(".wsp"), "000090\n");
            MainWindow window = new MainWindow();
            window.OpenProject(project.MakeFile);
            window.Click("mnuProjectBuild_Click", "mnuProjectBuild");
            RichTextBox output = window.Get<RichTextBox>("outputWindow");
            // the error count line names no source line
            output.SelectionStart = output.Text.IndexOf("2 errors");
            // Double-clicking the count line must finish without error before the real lookups.
            window.Call("outputWindow_DoubleClick", output, EventArgs.Empty);
            output.SelectionStart = output.Text.IndexOf("00003:") + 2;
            window.Call("outputWindow_DoubleClick", output, EventArgs.Empty);
            Assert.Same(window.Tab("main.asm"), window.EditTabs.SelectedTabPage);
            Assert.Equal(12, frmMain.openFiles[0].editBox.SelectionStart);

            // an error in a file that the tree does not hold opens it at the line the first time
            output.SelectionStart = output.Text.IndexOf("00002:") + 2;
            window.Call("outputWindow_DoubleClick", output, EventArgs.Empty);
            Assert.Same(frmMain.openFiles[1].tabPage, window.EditTabs.SelectedTabPage);
            Assert.Equal(6, frmMain.openFiles[1].editBox.SelectionStart);
        }

        [Fact]
        public void StopBuildAbortsTheBuild()
        {
            MainWindow window = new MainWindow();
            // Stop Build sets the static frmMain.stopBuild flag, which the separately created
            // Asm6809 also sees, so Compile writes only 'User Aborted'.
            window.Click("mnuProjectStopBuild_Click", "mnuProjectStopBuild");
            TestProject project = new TestProject("main.asm", "  NOP\n");
            Asm6809 assembler = new Asm6809();
            List<string> output = new List<string>();
            assembler.common.LineOut += output.Add;
            assembler.Compile(project.MakeFile, false, false, false, true, false, 0, true, false, 60, 132, 0, false, new List<string>());
            // The flag is cleared before the assert, so a failing assert cannot leave later builds
            // aborted.
            frmMain.stopBuild = false;
            Assert.Equal(new[] { "User Aborted" }, output);
        }

        [Fact]
        public void OpenOutputFolderRunsExplorer()
        {
            TestProject project = new TestProject("main.asm", "");
            string bin = Path.Combine(project.Folder, "bin");
            Directory.CreateDirectory(bin);
            // A shell script named explorer.exe writes its first argument to the file 'opened'.
            // Putting its folder first on PATH makes the output-folder command run this script.
            File.WriteAllText(Path.Combine(bin, "explorer.exe"), "#!/bin/sh\necho \"$1\" > " + project.Folder + "/opened\n");
            System.Diagnostics.Process.Start("chmod", "+x " + bin + "/explorer.exe").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                MainWindow window = new MainWindow();
                window.OpenProject(project.MakeFile);
                window.Click("openOutputFolderToolStripMenuItem_Click", "openOutputFolderToolStripMenuItem");
                // The script runs as its own process, so the test polls up to 50 times at 100 ms,
                // five seconds in all, for the file to appear.
                for (int i = 0; i < 50 && !File.Exists(project.Folder + "/opened"); i++)
                    System.Threading.Thread.Sleep(100);
                // echo ends the line with a newline after the project folder, which is the folder
                // the command passed.
                Assert.Equal(project.Folder + "\n", File.ReadAllText(project.Folder + "/opened"));
            }
            finally
            {
                // PATH is restored even when an assert fails, so later tests find the real
                // programs.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void ProjectCloseClearsTreeAndTabs()
        {
            TestProject project = new TestProject("main.asm", "", "b.asm", "");
            // The workspace reopens both files, and b.asm is then changed so that closing the
            // project prompts for it.
            File.WriteAllText(project.Path2(".wsp"), "000000\n" + project.Folder + "/main.asm\n" + project.Folder + "/b.asm\n");
            MainWindow window = new MainWindow();
            window.OpenProject(project.MakeFile);
            frmMain.openFiles[1].editBox.Text = "changed";
            // Cancel keeps the changed file open
            MainWindow.Answer(f => MainWindow.Press(f, "Cancel"));
            // Closing still clears the tree, the unchanged main.asm tab and openProjectFile. Only
            // b.asm stays open.
            window.Click("mnuProjectClose_Click", "mnuProjectClose");
            Assert.Empty(window.Tree.Nodes);
            Assert.Null(window.Tab("main.asm"));
            Assert.Same(window.Tab("b.asm"), frmMain.openFiles.Single().tabPage);
            Assert.Equal("", window.Form.openProjectFile);
        }

        [Fact]
        public void DraggingATabHeaderReordersTheTabs()
        {
            TestProject project = new TestProject("a.asm", "", "b.asm", "", "c.asm", "");
            MainWindow window = new MainWindow();
            foreach (string file in new[] { "a.asm", "b.asm", "c.asm" })
                window.OpenFile(project.Folder + "/" + file);
            DragableTabControl tabs = window.EditTabs;
            XtraTabPage b = window.Tab("b.asm");
            // Header 0 is the Start Page, so headers 1, 2 and 3 belong to a, b and c.
            var headers = tabs.ViewInfo.HeaderInfo.AllPages;

            // drag b over a, then out of the tab control
            MainWindow.CallOn(tabs, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, headers[2].Bounds.X + 2, 5, 0));
            // The mouse-down lands on b's header, and the private mIsDragging field is then set
            // through reflection before the drag events.
            typeof(DragableTabControl).GetField("mIsDragging", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(tabs, true);
            // DragEventArgs takes screen coordinates, so the point over a's header is converted
            // from client coordinates.
            System.Drawing.Point over = tabs.PointToScreen(new System.Drawing.Point(headers[1].Bounds.Left + 2, 5));
            DragEventArgs drag = new DragEventArgs(new DataObject(b), 1, over.X, over.Y, DragDropEffects.Move, DragDropEffects.Move);
            MainWindow.CallOn(tabs, "OnDragOver", drag);
            // Dragging over a's header moves b to index 1 and selects it.
            Assert.Equal(1, tabs.TabPages.IndexOf(b));
            Assert.Same(b, tabs.SelectedTabPage);
            // Leaving the control puts the tabs back in their earlier order.
            MainWindow.CallOn(tabs, "OnDragLeave", EventArgs.Empty);
            Assert.Equal(new[] { "Start Page", "a.asm", "b.asm", "c.asm" }, tabs.TabPages.Select(p => p.Text).ToArray());
        }

        [Fact]
        public void WindowPlaceIsRemembered()
        {
            MainWindow window = new MainWindow();
            // Forms still open from earlier tests are closed first, leaving only this window.
            foreach (Form other in Application.OpenForms.Cast<Form>().ToArray())
                if (other != window.Form)
                    other.Close();
            window.Form.Bounds = new System.Drawing.Rectangle(30, 40, 700, 500);
            // Exit hides the form and stores its bounds. Reload then reads the settings back from
            // storage, so the next window starts with those bounds.
            window.Click("mnuFileExit_Click", "mnuFileExit");
            Assert.False(window.Form.Visible);
            Properties.Settings.Default.Reload();
            Assert.Equal(new System.Drawing.Rectangle(30, 40, 700, 500), new MainWindow().Form.Bounds);
        }

        [Fact]
        public void HelpAboutNamesTheProduct()
        {
            MainWindow window = new MainWindow();
            string copyright = null;
            // The handler reads the label text and closes the About form itself.
            MainWindow.Answer(about =>
            {
                copyright = about.Controls.Find("labelCopyright", true)[0].Text;
                about.Close();
            });
            window.Click("aboutToolStripMenuItem_Click", "aboutToolStripMenuItem");
            Assert.Equal("Copyright Sam Porter (c) 2014", copyright);
        }
    }
}
