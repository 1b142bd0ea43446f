using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using SearchableControls;

using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;
using DevExpress.Utils;

using _680xAssembler.Properties;

namespace _680xAssembler
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Build resets this to false before compiling and Stop Build sets it to true; being public
        /// and static, it can be read without a reference to the form.
        /// </summary>
        public static bool stopBuild = false;
        /// <summary>
        /// One entry per editor tab opened through AddFileToWorkspace, kept in opening order.
        /// SaveWorkspace numbers open files by this order, and FindAndLoadFileNotInTreeView takes
        /// the newest entry from the end. Entries are matched by exact path string, so the same
        /// file spelled with backslashes and with forward slashes counts as two files.
        /// </summary>
        public static List<OpenFileProperties> openFiles = new List<OpenFileProperties>();

        /// <summary>
        /// Recent-files list shown under File &gt; Recent Files; AddFileToWorkspace adds every path
        /// it is asked to open, even when that file is already open.
        /// </summary>
        private MRUManager  mruManagerFiles = null;
        /// <summary>
        /// The two project lists, one under the File menu and one under the Project menu, are
        /// always added to, removed from and cleared together so both menus show the same entries.
        /// </summary>
        private MRPManager  mruManagerFileProjects = null;
        private MRPManager  mruManagerProjectProjects = null;

        /// <summary>
        /// Full path of the open project file; an empty string means no project is open, and many
        /// handlers test for that. The workspace name and the output file names are derived from
        /// this path by swapping the extension.
        /// </summary>
        public string openProjectFile = "";
        public string openProjectName = "";

        /// <summary>
        /// When true, AddFileToWorkspace replaces tab characters in loaded text with spaces; it
        /// starts false.
        /// </summary>
        private bool expandTabs = false;


        // project options
        public string projectType = "";
        /// <summary>
        /// Round-tripped through the workspace file and the project edit dialog together with
        /// projectType.
        /// </summary>
        public string commandLine = "";

        // workspace options
        public bool dumpSymbols = false;
        /// <summary>
        /// These option fields are filled from a loaded Workspace by SetLocalWorkspaceVariables,
        /// changed by the Options menu handlers and mirrored into the menu checks by
        /// SetOptionsMenu.
        /// </summary>
        public bool listingFile = false;
        public bool objectFile = false;
        public bool os9Mode = false;
        public bool upperCaseOnly = false;
        /// <summary>
        /// Selects the assembler in Build: 6800 runs Asm6800 and 6809 runs Asm6809. Loading a
        /// workspace only ever yields one of these two values.
        /// </summary>
        public int processorFlag = 6800;

        /// <summary>
        /// Only the 6809 build path passes this to its assembler.
        /// </summary>
        public bool sourceIsFromWhimsical = false;
        /// <summary>
        /// Public wrapper around _sizeOfBinBlocks with no range check; code in this class reads and
        /// writes the field directly.
        /// </summary>
        public int SizeOfBinBlocks
        {
            get
            {
                return _sizeOfBinBlocks;
            }
            set
            {
                _sizeOfBinBlocks = value;
            }
        }
        /// <summary>
        /// Default 128, the same default LoadWorkspace uses when the sizeOfBinBlocks element is
        /// absent; Build hands it to whichever assembler runs.
        /// </summary>
        private int _sizeOfBinBlocks = 128;
        /// <summary>
        /// Editor tab settings: AddFileToWorkspace gives them to each new edit box, and the
        /// TextChanged and SelectionChanged handlers push them again, so a change reaches open
        /// boxes on their next edit or caret move.
        /// </summary>
        private bool useSpacesForTabs = true;
        /// <summary>
        /// Only saved to and loaded from the workspace; nothing else in this class reads it.
        /// </summary>
        private int symbolSize = 8;
        private int spacesPerTab = 4;

        /// <summary>
        /// Written as the enabled attribute of the breakpoints element; LoadWorkspace does not read
        /// that attribute back, so the field keeps whatever value it already holds.
        /// </summary>
        public bool breakpointsEnabled = false;

        // emulation options
        private static string configFile = "flex2_config.xml";
        /// <summary>
        /// Sent to the emulator after a "K" prefix once the debug socket connects.
        /// </summary>
        private static string bootCommand = "D";
        /// <summary>
        /// Compared against the end of the first text received from the emulator; when it matches,
        /// the current date is sent back.
        /// </summary>
        private static string datetimePrompt = "DATE (MM,DD,YY)? ";
        /// <summary>
        /// A DateTime format string used to render the date that answers datetimePrompt.
        /// </summary>
        private static string datetimeFormat = "MM/dd/yy";

        // process of external emulator (memulator) running in debug mode
        private static string emulatorWithPath = "C:\\src\\ECS\\Emulators\\memulator\\memulator\\bin\\Debug\\memulator.exe";

        /// <summary>
        /// Every edit box created, including the output window; the Edit menu handlers search it
        /// for the focused box, and CloseProject matches its entries by Tag.
        /// </summary>
        List<SearchableRichTextBox> editBoxes = new List<SearchableRichTextBox>();

        /// <summary>
        /// Public and static, so the debug connection is reachable without a form reference; it
        /// stays null until debugging starts, and ShutDownDebugging does nothing while it is null.
        /// </summary>
        public static Socket mySocket = null;

        /// <summary>
        /// Created fresh on each Start Debugging; its LineOut text arrives on the worker thread and
        /// is marshalled to the UI by workerObject_LineOut.
        /// </summary>
        private static Worker workerObject = null;
        private static Thread workerThread = null;

        private System.Diagnostics.Process p = null;

        /// <summary>
        /// Breakpoint addresses loaded from the workspace as hex and saved back as four-digit hex
        /// with consecutive positions.
        /// </summary>
        private List<int> breakpoints = new List<int>();

        /// <summary>
        /// Built in the constructor rather than in the designer; it holds outputWindow inside
        /// tabControlExtraWindows.
        /// </summary>
        private XtraTabPage tabPageOutputWindow;
        /// <summary>
        /// Receives compiler and debugger text. It is also added to editBoxes so the Edit menu and
        /// context menu commands work on it, and double-clicking a numbered line jumps to that
        /// source line.
        /// </summary>
        private SearchableRichTextBox outputWindow = new SearchableRichTextBox();

        /// <summary>
        /// Rebuilt at the start of every build from the lib lines found in the project's sources
        /// and passed to the assembler.
        /// </summary>
        private List<String> excludeFromBuild = new List<String>();

        /// <summary>
        /// Rectangle of SystemInformation.DragSize centred on the last right-button press over the
        /// editor tabs, set by CalcRectDragBox.
        /// </summary>
        private Rectangle mRectDragBoxFromMouseDown;


        // MRU for Projects
        private void myOwnRecentFileGotClicked_handler(object obj, EventArgs evt)
        {
            // The menu item's text is the stored path; backslashes are turned into forward slashes
            // to match the form in which AddFileToWorkspace records recent files.
            string selected = (obj as ToolStripItem).Text.Replace("\\", "/");
            if (System.IO.File.Exists(selected))
            {
                // true asks AddFileToWorkspace to offer a search if the file were missing, though
                // existence was just checked.
                AddFileToWorkspace(selected, true);
            }
            else
            {
                // Only a Yes answer drops the stale entry; No leaves it in the list.
                if (MessageBox.Show(String.Format("{0} doesn't exist. Remove from recent workspaces?", selected), "File not found", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    mruManagerFiles.RemoveRecentFile(selected);
            }
        }
        /// <summary>
        /// Only reports the clearing; it does not change any list itself.
        /// </summary>
        private void myOwnRecentFilesGotCleared_handler(object obj, EventArgs evt)
        {
            MessageBox.Show("You just cleared all recent files.");
        }

        /// <summary>
        /// Opens the clicked project through OpenProject, which first closes the current project
        /// and may prompt to save modified files.
        /// </summary>
        private void myOwnRecentProjectGotClicked_handler(object obj, EventArgs evt)
        {
            string selected = (obj as ToolStripItem).Text.Replace("\\", "/");
            if (System.IO.File.Exists(selected))
            {
                OpenProject(selected.Replace("\\", "/"));
            }
            else
            {
                if (MessageBox.Show(String.Format("{0} doesn't exist. Remove from recent workspaces?", selected), "File not found", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Removed from both project lists so the File and Project menus stay the same.
                    mruManagerFileProjects.RemoveRecentFile(selected);
                    mruManagerProjectProjects.RemoveRecentFile(selected);
                }
            }
        }
        /// <summary>
        /// Both project managers share this callback, so clearing from either menu empties both
        /// lists.
        /// </summary>
        private void myOwnRecentProjectsGotCleared_handler(object obj, EventArgs evt)
        {
            mruManagerFileProjects.ClearRecentFiles();
            mruManagerProjectProjects.ClearRecentFiles();
            MessageBox.Show("You just cleared all recent projects.");
        }

        /// <summary>
        /// Order matters: InitializeComponent must run first because every later step sizes or
        /// fills designer controls, and ShowStartPage runs last so the start page is the tab shown
        /// at launch.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();

            // Fits the editor/output splitter into the right pane, then makes it 20 pixels
            // shorter. With Panel2 866 pixels high it becomes 846, leaving labelLineAndColumn at y
            // 848 uncovered.
            splitContainerEditAndWindows.Size = splitContainerMain.Panel2.Size;
            splitContainerEditAndWindows.Height -= 20;

            // Replaces the designer's title so it shows the running product version.
            Text = String.Format("Motorola MC680x Assembler Version {0}", Application.ProductVersion);

            // Each tab control is sized to its splitter panel; the output tab page below takes its
            // size from the lower one.
            tabControlEditBoxes.Size = splitContainerEditAndWindows.Panel1.Size;
            tabControlExtraWindows.Size = splitContainerEditAndWindows.Panel2.Size;

            // The output tab is built by hand: a page is created, the shared outputWindow is
            // placed in it, and the page is added to the lower tab control.
            tabPageOutputWindow = new XtraTabPage();
            tabPageOutputWindow.Controls.Add(outputWindow);
            tabPageOutputWindow.Location = new System.Drawing.Point(0, 0);
            tabPageOutputWindow.Name = "tabPageOutputWindow";
            tabPageOutputWindow.Size = tabControlExtraWindows.Size;
            tabPageOutputWindow.TabIndex = 0;
            tabPageOutputWindow.Text = "Output";
            tabPageOutputWindow.Tooltip = "Compiler and Debug Output Window";
            tabControlExtraWindows.TabPages.Add(tabPageOutputWindow);
            outputWindow.AcceptsTab = true;
            outputWindow.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)); ;
            // Shares the editor context menu, so Cut, Copy and Paste act on the output window when
            // it is right-clicked.
            outputWindow.ContextMenuStrip = editContextMenu;
            outputWindow.DetectUrls = false;
            outputWindow.Font = new Font("Courier New", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            outputWindow.Location = new System.Drawing.Point(0, 0);
            outputWindow.Name = "editBox-outputWindow";
            outputWindow.Size = tabPageOutputWindow.Size;
            outputWindow.TabIndex = 3;
            outputWindow.Text = "";
            outputWindow.WordWrap = false;
            outputWindow.Text = "";
            // Double-clicking a numbered error line opens the source file and moves the caret to
            // that line.
            outputWindow.DoubleClick += outputWindow_DoubleClick;
            // Registered with the editor boxes so focus-based Edit menu commands can find it.
            editBoxes.Add(outputWindow);

            // The Debug menu opens, but both of its items start disabled.
            mnuDebug.Enabled = true;
            mnuDebugStartDebugging.Enabled = false;
            mnuStopDebugging.Enabled = false;

            // MRU
            //for files
            mruManagerFiles = new MRUManager(recentFilesToolStripMenuItem, "680xAssembler",
                new Action<Object, EventArgs>(myOwnRecentFileGotClicked_handler),
                new Action<Object, EventArgs>(myOwnRecentFilesGotCleared_handler));
            // for project files
            mruManagerFileProjects = new MRPManager(fileRecentProjectsToolStripMenuItem, "680xAssembler",
                new Action<Object, EventArgs>(myOwnRecentProjectGotClicked_handler),
                new Action<Object, EventArgs>(myOwnRecentProjectsGotCleared_handler));
            // Second project list, under the Project menu, with the same click and clear handlers
            // as the File menu list.
            mruManagerProjectProjects = new MRPManager(projectRecentProjectsToolStripMenuItem, "680xAssembler",
                new Action<Object, EventArgs>(myOwnRecentProjectGotClicked_handler),
                new Action<Object, EventArgs>(myOwnRecentProjectsGotCleared_handler));

            ShowStartPage();
        }

        /// <summary>
        /// Returns a whole HTML document, built again on every call so the link target follows the
        /// current check state of the browser-links option. ShowStartPage, that option's click
        /// handler and a right-click on the tab strip all call it.
        /// </summary>
        public string BuildStartPage()
        {
            // create start page
            string img = Convert.ToBase64String(Properties.Resources.VisualStudio2010Logo_bmp);
            string img1 = Convert.ToBase64String(Properties.Resources.Splsh16_bmp);

            string html = "<!DOCTYPE html>\n\n<html lang=\"en\" xmlns=\"http://www.w3.org/1999/xhtml\">\n<head>\n  <meta charset=\"utf-8\" />\n  <title></title>\n  <style>\n    .RedText {color:red;}\n    .BlueText {color:blue;}\n    .Large {font-size:3em;}\n    .Medium {font-size:2em;}\n    .Normal {font-size:1em;}\n    .Small {font-size:.5em;}\n  </style>\n\n</head>\n<body>\n  <pre>";
            html += "    <p  style='font-family:calibri'>\n      <b class='Large BlueText'>680x Assembler</b>        Copyright Sam Porter (c) 2014\n\n         1.  Open an existing or create a new project.\n         2.  If you are creating a new project:\n\n              a.  Add files to project<br/>              b.  Set project options<br/>              c.  Save All<br/>              d.  Build project<br/>\n         If you use LIB or USE statements, do not add these LIB files to the project tree. \n\n            example (if one of your files in the project tree contains something like the following:\n              LIB myfile.lib\n            then do not add myfile.lib to the project tree or it will be compiled twice.\n\n         The 6809 Assembler is derived from the Bud Pass CSC assembler sources converted to C#.\n         The 6800 Assembler is completely home grown converted to C# from my original C++ impementation\n\n         To get back to this Welcome Screen from browsing, right-click the Start Page tab.\n         While browsing in this tab, the browser shortcut keys should work.    </p>  </pre>";
            // When the option is checked each link gets target='_blank'; otherwise the attribute
            // is empty and links navigate inside the start page tab itself.
            string targetType = "";
            if (useBlankTargetsInStartPageToolStripMenuItem.Checked)
                targetType = "target='_blank'";
            // Appends the link list and a right-aligned version footer; the mailto link is not
            // given the target attribute.
            html += "  <div style='font-family:calibri'><a href='http://www.flexusergroup.com/flexusergroup/pdfs/flex2um.pdf' " + targetType + ">FLEX 2 User Manual</a></div>\n" +
                "  <div style='font-family:calibri'><a href='http://www.flexusergroup.com/flexusergroup/pdfs/6809fadg.pdf' " + targetType + ">FLEX 6809 Adaptation Guide</a></div>\n" +
                "  <div style='font-family:calibri'><a href='http://www.flexusergroup.com/flexusergroup/pdfs/asmb.pdf' " + targetType + ">FLEX 6809 Assembler</a></div>\n" +
                "  <div style='font-family:calibri'><a href='http://www.flexusergroup.com/flexusergroup/pdfs/flexapg.pdf' " + targetType + ">FLEX 6809 Programmers Guide</a></div>\n" +
                "  <span><center><div style='font-family:calibri'><a href='http://www.retro-emulator.example' " + targetType + ">Visit SWTPCemu Web Site</a></div></center></span>" +
                "  <span><center><div style='font-family:calibri'><a href='http://www.flexusergroup.com' " + targetType + ">Visit FLEX User Group Web Site</a></div></center></span>" +
                "  <p></p>" +
                "  <span><center><div style='font-family:calibri'><a href='mailto:fufu-subscribe@flexusergroup.com?Subject=Subscribe'>Subscribe to FLEX User Group Mailing List</a></div></center></span>" +
                "  <p></p>" +
                string.Format("<div align='right' style='font-family:calibri'>Version {0}</div>", Application.ProductVersion.ToString()) +
                "</body>\n</html>\n";
            return html;
        }

        /// <summary>
        /// Creates a tab holding a WebBrowser with the start page HTML. Both the tab and the
        /// browser are tagged "startpage", and that tag is how CloseTab, Show Start Page and the
        /// right-click handler find it; the tab has no openFiles entry.
        /// </summary>
        private void ShowStartPage()
        {
            // create start page
            string fname = "Start Page";
            XtraTabPage myTabPage = new XtraTabPage();

            string html = BuildStartPage();

            WebBrowser browser = new WebBrowser();
            // The HTML is set straight from the string, so no file or network access is needed to
            // show the page itself.
            browser.DocumentText = html;
            browser.WebBrowserShortcutsEnabled = true;
            // Navigation stays allowed so links open inside the tab when they carry no _blank
            // target.
            browser.AllowNavigation = true;
            browser.IsWebBrowserContextMenuEnabled = true;

            myTabPage.SuspendLayout();
            myTabPage.Controls.Add(browser);
            myTabPage.Location = new System.Drawing.Point(4, 22);
            myTabPage.Name = "StartPage";

            myTabPage.Padding = new System.Windows.Forms.Padding(3);
            myTabPage.Size = tabControlEditBoxes.Size;
            myTabPage.TabIndex = 0;
            myTabPage.Text = "Start Page";
            myTabPage.Tag = "startpage";
            myTabPage.Tooltip = "The Welcome Screen";

            browser.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)); ;
            browser.Font = new Font("Courier New", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            browser.Location = new System.Drawing.Point(0, 0);
            browser.Name = "editBox-" + fname;
            browser.Size = myTabPage.Size;
            browser.TabIndex = 3;
            browser.Tag = "startpage";
            // Added as the last tab; when it is the only one it becomes the selected page.
            tabControlEditBoxes.TabPages.Add(myTabPage);
            myTabPage.ResumeLayout(false);
        }

        /// <summary>
        /// Returns the file's entry, loading the file first if it was not open; fileAlreadyLoaded
        /// is always true on return.
        /// </summary>
        private OpenFileProperties FindAndLoadFileNotInTreeView(string filename, out bool fileAlreadyLoaded)
        {
            OpenFileProperties result = null;
            fileAlreadyLoaded = false;
            // No break after a match, so when several entries share the path the last matching one
            // is returned.
            foreach (var openFile in openFiles)
            {
                if (filename == openFile.filename)
                {
                    result = openFile;
                    foreach (XtraTabPage tabpage in tabControlEditBoxes.TabPages)
                    {
                        if (((string)tabpage.Tag) == openFile.filename)
                        {
                            tabControlEditBoxes.SelectedTabPage = tabpage;
                            fileAlreadyLoaded = true;
                            break;
                        }
                    }
                }
            }
            // Relies on AddFileToWorkspace appending the new entry to the end of openFiles, which
            // is why the last element is taken.
            if (!fileAlreadyLoaded)
            {
                AddFileToWorkspace(filename, true);
                result = openFiles[openFiles.Count - 1];
                fileAlreadyLoaded = true;
            }
            return result;
        }

        /// <summary>
        /// Looks only at the children of the root node, so the tree must have a root or Nodes[0]
        /// throws. Returns the openFiles entry for a matching node; when the file had to be loaded
        /// here, result stays null and fileAlreadyLoaded is true, so the caller does its own
        /// lookup.
        /// </summary>
        private OpenFileProperties FindAndLoadFileInTreeView(string filename, out bool fileAlreadyLoaded)
        {
            OpenFileProperties result = null;
            fileAlreadyLoaded = false;
            foreach (TreeNode node in treeViewProject.Nodes[0].Nodes)
            {
                if ((string)node.Tag == filename)
                {
                    foreach (var openFile in openFiles)
                    {
                        if (node.Tag.ToString() == openFile.filename)
                        {
                            result = openFile;
                            foreach (XtraTabPage tabpage in tabControlEditBoxes.TabPages)
                            {
                                if (((string)tabpage.Tag) == openFile.filename)
                                {
                                    tabControlEditBoxes.SelectedTabPage = tabpage;
                                    fileAlreadyLoaded = true;
                                    break;
                                }
                            }
                        }
                    }
                    // The node matched but no tab shows the file, so it is opened now.
                    if (!fileAlreadyLoaded)
                    {
                        AddFileToWorkspace(node.Tag.ToString(), true);
                        fileAlreadyLoaded = true;
                    }
                }
                // Stops scanning the tree once an open entry has been found.
                if (result != null)
                    break;
            }
            return result;
        }

        /// <summary>
        /// Parses a double-clicked output line of the form "NN: text", where NN is the source line
        /// number, finds the file name on the nearest earlier line that does not start with a
        /// digit, opens that file and puts the caret on line NN. The parse needs the trimmed line
        /// to start with a digit, a colon after position 0, an integer before the colon and a line
        /// above the clicked one.
        /// </summary>
        private void outputWindow_DoubleClick(object sender, EventArgs e)
        {
            SearchableRichTextBox _outputWindow = (SearchableRichTextBox)sender;
            int selectionStart = _outputWindow.SelectionStart;
            int selectedLineNumber = _outputWindow.GetLineFromCharIndex(selectionStart);
            string line = _outputWindow.Lines[selectedLineNumber];
            int lineNumber = 0;
            // Example: output lines "C:/src/a.asm", "12: error", "13: error"; double-clicking the
            // third gives lineNumber 13, the walk back skips "12: error", and the file is
            // C:/src/a.asm.
            if (line.TrimStart().Length>0 && 
                line.TrimStart()[0] >= '0' && line.TrimStart()[0] <= '9' && 
                line.IndexOf(':') > 0 &&
                int.TryParse(line.Substring(0, line.IndexOf(':')), out lineNumber) &&  
                selectedLineNumber > 0)
            {
                // back up until we find a line that starts with a non digit
                string file = _outputWindow.Lines[selectedLineNumber - 1];
                // Walks upward while the line above begins with a digit; the first such line that
                // does not is taken as the file name.
                while (file.TrimStart()[0] >= '0' && file.TrimStart()[0] <= '9')
                {
                    selectedLineNumber--;
                    file = _outputWindow.Lines[selectedLineNumber - 1];
                }
                // Strips the prefix marking an included file so only the path remains.
                file = file.Replace("  including: ", "");
                bool fileAlreadyLoaded = false;
                // search for tab
                OpenFileProperties found = FindAndLoadFileInTreeView(file, out fileAlreadyLoaded);
                if (found == null)
                {
                    found = FindAndLoadFileNotInTreeView(file, out fileAlreadyLoaded);
                }

                if (!fileAlreadyLoaded)
                {
                    // search open files
                    foreach (var openFile in openFiles)
                    {
                        if (file == openFile.filename)
                        {
                            found = openFile;
                            fileAlreadyLoaded = true;
                            break;
                        }
                    }
                    if (!fileAlreadyLoaded)
                    {
                        // finally, load it
                        AddFileToWorkspace(file, true);
                        found = FindAndLoadFileInTreeView(file, out fileAlreadyLoaded);
                    }

                    // set proper tab
                    foreach (XtraTabPage tabpage in tabControlEditBoxes.TabPages)
                    {
                        if (((string)tabpage.Tag) == file)
                        {
                            tabControlEditBoxes.SelectedTabPage = tabpage;
                        }
                    }
                }
                // Moves the caret only when an entry was found and the line number is at least 1.
                if (found != null && lineNumber > 0 && found.editBox.Lines.Length >= lineNumber - 1)
                {
                    string theLine = found.editBox.Lines[lineNumber - 1];
                    found.editBox.Focus();
                    // GetFirstCharIndexFromLine(lineNumber) is the start of the line after the
                    // 1-based target; subtracting the target line's length leaves one past its
                    // start, because of the newline, and the branch below steps back by one.
                    // Example: lines "ab", "cde", "f" and lineNumber 2 give 7 - 3 = 4, so the
                    // caret goes to 3, the first character of "cde".
                    int i = found.editBox.GetFirstCharIndexFromLine(lineNumber) - theLine.Length;
                    if (i > 0)
                        found.editBox.SelectionStart = i - 1;
                    else
                        found.editBox.SelectionStart = i;
                    found.editBox.SelectionLength = 0;
                    found.editBox.ScrollToCaret();
                }
            }
        }

        /// <summary>
        /// One per editor tab: its edit box, its tab page, the path that every lookup matches on,
        /// and a flag set by TextChanged and cleared by the save commands.
        /// </summary>
        public class OpenFileProperties
        {
            public SearchableRichTextBox editBox;
            public XtraTabPage tabPage;
            public string filename;
            public bool modified;
        }
        /// <summary>
        /// Shared by the Edit menu and the editor context menu. An item owned by a ContextMenuStrip
        /// acts on the control that menu was opened over; an Edit menu item acts on whichever
        /// registered edit box has focus.
        /// </summary>
        private void mnuEditCut_Click(object sender, EventArgs e)
        {
            // Exact type test, so only ToolStripMenuItem senders are handled.
            if (sender.GetType() == typeof(ToolStripMenuItem))
            { 
                ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
                SearchableRichTextBox eb = null;
                ContextMenuStrip strip = toolStripMenuItem.Owner as ContextMenuStrip;
                if (strip == null)
                {
                    foreach (SearchableRichTextBox editBox in editBoxes)
                    {
                        if (editBox.Focused)
                        {
                            eb = editBox;
                            break;
                        }
                    }
                }
                else
                {
                    eb = (SearchableRichTextBox)strip.SourceControl;
                }
                // Cut runs only when text is selected.
                if (eb!=null && eb.SelectionLength > 0)
                    eb.Cut();
            }
        }

        /// <summary>
        /// Same target rule as Cut, but found by casting the owner: an Edit menu item's owner is a
        /// drop-down menu, not a ContextMenuStrip, so the cast throws and the catch falls back to
        /// the focused edit box.
        /// </summary>
        private void mnuEditCopy_Click(object sender, EventArgs e)
        {
            if (sender.GetType() == typeof(ToolStripMenuItem))
            {
                ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
                SearchableRichTextBox eb = null;
                try
                {
                    eb = (SearchableRichTextBox)((ContextMenuStrip)toolStripMenuItem.Owner).SourceControl;
                }
                catch
                {
                    foreach (SearchableRichTextBox editBox in editBoxes)
                    {
                        if (editBox.Focused)
                        {
                            eb = editBox;
                            break;
                        }
                    }
                }
                // Copy runs only when text is selected.
                if (eb!=null && eb.SelectionLength > 0)
                    eb.Copy();
            }
        }

        /// <summary>
        /// Pastes even without a selection; any selected text is replaced.
        /// </summary>
        private void mnuEditPaste_Click(object sender, EventArgs e)
        {
            if (sender.GetType() == typeof(ToolStripMenuItem))
            {
                ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
                SearchableRichTextBox eb = null;
                try
                {
                    eb = (SearchableRichTextBox)((ContextMenuStrip)toolStripMenuItem.Owner).SourceControl;
                }
                catch
                {
                    foreach (SearchableRichTextBox editBox in editBoxes)
                    {
                        if (editBox.Focused)
                        {
                            eb = editBox;
                            break;
                        }
                    }
                }
                if (eb!=null)
                    eb.Paste();
            }
        }

        /// <summary>
        /// Undo is skipped when the box reports nothing to undo.
        /// </summary>
        private void mnuEditUndo_Click(object sender, EventArgs e)
        {
            if (sender.GetType() == typeof(ToolStripMenuItem))
            {
                ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
                SearchableRichTextBox eb = null;
                try
                {
                    eb = (SearchableRichTextBox)((ContextMenuStrip)toolStripMenuItem.Owner).SourceControl;
                }
                catch
                {
                    foreach (SearchableRichTextBox editBox in editBoxes)
                    {
                        if (editBox.Focused)
                        {
                            eb = editBox;
                            break;
                        }
                    }
                }
                if (eb!=null && eb.CanUndo)
                {
                    eb.Undo();
                }
            }
        }

        /// <summary>
        /// Redo is skipped when there is nothing to redo or the redo action is named "Delete".
        /// </summary>
        private void mnuEditRedo_Click(object sender, EventArgs e)
        {
            if (sender.GetType() == typeof(ToolStripMenuItem))
            {
                ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
                SearchableRichTextBox eb = null;
                try
                {
                    eb = (SearchableRichTextBox)((ContextMenuStrip)toolStripMenuItem.Owner).SourceControl;
                }
                catch
                {
                    foreach (SearchableRichTextBox editBox in editBoxes)
                    {
                        if (editBox.Focused)
                        {
                            eb = editBox;
                            break;
                        }
                    }
                }
                if (eb!=null && eb.CanRedo && eb.RedoActionName != "Delete")
                {
                    eb.Redo();
                }
            }
        }

        /// <summary>
        /// The context menu items forward to the Edit menu handlers; their sender's owner is the
        /// context menu, so the target is the control it was opened over.
        /// </summary>
        private void editContextMenuCut_Click(object sender, EventArgs e)
        {
            mnuEditCut_Click(sender, e);
        }

        private void editContextMenuCopy_Click(object sender, EventArgs e)
        {
            mnuEditCopy_Click(sender, e);
        }

        private void editContextMenuPaste_Click(object sender, EventArgs e)
        {
            mnuEditPaste_Click(sender, e);
        }

        /// <summary>
        /// Appends one line with CRLF, then moves the caret to the end and scrolls so the newest
        /// line is visible. It rewrites the whole Text each time and runs on the calling thread,
        /// unlike workerObject_LineOut.
        /// </summary>
        private void compiler_LineOut(string message)
        {
            outputWindow.Text += message + "\r\n";
            outputWindow.SelectionStart = outputWindow.Text.Length;
            outputWindow.ScrollToCaret();
        }

        /// <summary>
        /// Returns the path unchanged when the file exists, when the user declines to search, or
        /// when the dialog is cancelled; otherwise it returns the path picked in the dialog.
        /// Callers compare the result with their input to detect a changed location, and
        /// projectOrWorkspace only goes into the message caption.
        /// </summary>
        private string FindFileForProject(string filename, string projectOrWorkspace)
        {
            string actualFilename = filename;
            // does this file exist?
            if (!System.IO.File.Exists(filename) &&
                MessageBox.Show(String.Format("File [{0}] Does Not Exists - Would you like to search for it?", filename), projectOrWorkspace + " File Not Found", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                openFileDialogFiles.FileName = System.IO.Path.GetFileName(filename);
                openFileDialogFiles.Filter = "Assembly Source|*.asm|Text Files|*.txt|Document Files|*.doc|All FIles|*.*";
                // Filter index 4 is the All Files entry of the filter set just above, so the
                // dialog shows every file type.
                openFileDialogFiles.FilterIndex = 4;
                openFileDialogFiles.Multiselect = false;
                if (openFileDialogFiles.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    actualFilename = openFileDialogFiles.FileName;
                }
            }
            return actualFilename;
        }
        /// <summary>
        /// Opens a path as a new editor tab with its own openFiles entry, or selects the existing
        /// tab when the exact path is already open. Returns false only when the search dialog
        /// supplied a different path, which LoadWorkspace uses to offer a workspace save.
        /// </summary>
        private bool AddFileToWorkspace(String filename, bool fileShouldExistInProject)
        {
            // recent files
            mruManagerFiles.AddRecentFile(filename.Replace("\\", "/"));

            bool fileNamesMatch = true;
            bool fileFound = false;
            int i = 0;
            foreach (OpenFileProperties ofp in openFiles)
            {
                if (ofp.filename == filename)
                {
                    fileFound = true;
                    break;
                }
                i++;
            }
            if (!fileFound)
            {
                // Only callers passing true get the search prompt for a missing file; new files
                // and build outputs pass false and simply open an empty tab.
                if (fileShouldExistInProject)
                {
                    string oldFilename = filename;
                    filename = FindFileForProject(filename, "Workspace");
                    if (oldFilename != filename)
                    {
                        fileNamesMatch = false;
                    }
                }

                // The tab shows the bare file name, while Name, Tag and Tooltip carry the full
                // path.
                String file = System.IO.Path.GetFileName(filename);

                XtraTabPage myTabPage = new XtraTabPage();

                SearchableRichTextBox richTextBox = new SearchableRichTextBox();
                // New boxes take the current tab settings before any text is loaded.
                richTextBox.spacesPerTab = spacesPerTab;
                richTextBox.useSpacesForTabs = useSpacesForTabs;
                myTabPage.SuspendLayout();
                myTabPage.Controls.Add(richTextBox);
                myTabPage.Location = new System.Drawing.Point(4, 22);
                myTabPage.Name = filename;

                myTabPage.Padding = new System.Windows.Forms.Padding(3);
                myTabPage.Size = tabControlEditBoxes.Size;
                myTabPage.TabIndex = 0;
                myTabPage.Text = file;
                // Tag holds the path string that CloseTab, FindAndLoad* and the tree handlers
                // compare against.
                myTabPage.Tag = filename;
                myTabPage.Tooltip = filename;

                richTextBox.AcceptsTab = true;
                richTextBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                            | AnchorStyles.Left)
                            | AnchorStyles.Right));
                richTextBox.ContextMenuStrip = editContextMenu;
                richTextBox.DetectUrls = false;
                richTextBox.Font = new Font("Courier New", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
                richTextBox.Location = new System.Drawing.Point(0, 0);
                // TextChanged and SelectionChanged find this box's entry by this Name.
                richTextBox.Name = "editBox-" + file;
                richTextBox.Size = myTabPage.Size;
                richTextBox.TabIndex = 3;
                richTextBox.Text = "";
                richTextBox.WordWrap = false;
                richTextBox.TextChanged += new System.EventHandler(this.richTextBox_TextChanged);
                richTextBox.SelectionChanged += new System.EventHandler(this.richTextBox_SelectionChanged);
                richTextBox.Tag = filename;

                // Registered so Edit menu commands and CloseProject can find the box.
                editBoxes.Add(richTextBox);

                // The tab is added before the text is loaded.
                tabControlEditBoxes.TabPages.Add(myTabPage);
                // Required after the creation of the TabPage property pages.
                myTabPage.ResumeLayout(false);

                // A missing file leaves the tab empty; nothing is written until the file is saved.
                if (System.IO.File.Exists(filename))
                {
                    System.IO.StreamReader sr = new StreamReader(System.IO.File.OpenRead(filename));
                    string text = sr.ReadToEnd();
                    sr.Close();

                    // Replaces each tab by spaces based on its offset from the previous newline.
                    // With spacesPerTab 4, a tab at index 1 of the first line has offset 2 and
                    // becomes one space, while an offset that is a multiple of 4 becomes eight
                    // spaces.
                    if (expandTabs)
                    {
                        // replace each tab with spaces
                        int tabIndex;
                        while ((tabIndex = text.IndexOf('\t')) != -1)
                        {
                            try
                            {
                                int lastIndex = text.LastIndexOf('\n', tabIndex);
                                int offset = 0;
                                for (int j = lastIndex; j < tabIndex; ++j)
                                {
                                    offset++;
                                }
                                string tabPageSubstitute = "";

                                if (offset % spacesPerTab == 0)
                                    tabPageSubstitute = "        ";
                                else
                                    while (++offset % spacesPerTab != 0)
                                        tabPageSubstitute += " ";

                                if (tabIndex < text.Length - 2)
                                {
                                    text = text.Substring(0, tabIndex) + tabPageSubstitute + text.Substring(tabIndex + 1);
                                }
                                else
                                    text = text.Substring(0, tabIndex) + tabPageSubstitute;
                            }
                            catch { }
                        }
                    }
                    // This raises TextChanged before the entry below is added to openFiles, so
                    // loading does not mark the file modified; the Add has to stay after this
                    // line.
                    richTextBox.Text = text;
                }

                OpenFileProperties ofpX = new OpenFileProperties();
                ofpX.editBox = richTextBox;
                ofpX.filename = filename;
                ofpX.tabPage = myTabPage;
                ofpX.modified = false;
                // The entry is appended last, which FindAndLoadFileNotInTreeView depends on.
                openFiles.Add(ofpX);

                // select last file opened
                tabControlEditBoxes.SelectedTabPageIndex = tabControlEditBoxes.TabPages.Count - 1;
            }
            else
            {
                // Already open: only its tab is selected, and true is returned.
                foreach (XtraTabPage tabPage in tabControlEditBoxes.TabPages)
                {
                    if (((string)tabPage.Tag) == filename)
                    {
                        tabControlEditBoxes.SelectedTabPage = tabPage;
                        break;
                    }
                }
            }
            return fileNamesMatch;
        }

        /// <summary>
        /// Marks the box's file modified and re-applies the current tab settings; the entry is
        /// found by edit box Name.
        /// </summary>
        private void richTextBox_TextChanged(object sender, EventArgs e)
        {
            string editBoxname = ((SearchableRichTextBox)sender).Name;
            foreach (OpenFileProperties ofp in openFiles)
            {
                if (ofp.editBox.Name == editBoxname)
                {
                    ofp.modified = true;
                    ofp.editBox.spacesPerTab = spacesPerTab;
                    ofp.editBox.useSpacesForTabs = useSpacesForTabs;
                    // don't need to do anymore
                    break;
                }
            }
        }

        protected void richTextBox_SelectionChanged(object sender, EventArgs e)
        {
            string editBoxname = ((SearchableRichTextBox)sender).Name;
            foreach (OpenFileProperties ofp in openFiles)
            {
                if (ofp.editBox.Name == editBoxname)
                {
                    ofp.editBox.spacesPerTab = spacesPerTab;
                    ofp.editBox.useSpacesForTabs = useSpacesForTabs;
                    labelLineAndColumn.Text = String.Format("line {0}, column {1}", ofp.editBox.currentLine + 1, ofp.editBox.currentColumn + 1);
                    // don't need to do anymore
                    break;
                }
            }
        }
        /// <summary>
        /// ASCII encoding turns any character above 127 into '?', so every save through this helper
        /// keeps only ASCII text.
        /// </summary>
        private byte[] StringToByteArray(string str)
        {
            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] arr = encoding.GetBytes(str);
            return arr;
        }

        /// <summary>
        /// Builds the open project. It first collects the file names named on lib lines in every
        /// source so the assembler can skip them, then saves the tree to the project file, clears
        /// the output and runs the assembler chosen by processorFlag.
        /// </summary>
        private void mnuProjectBuild_Click(object sender, EventArgs e)
        {
            // look for lib statements and exclude them from the build
            excludeFromBuild.Clear();
            if (openProjectFile.Length > 0)
            {
                // Shared read/write access lets the file be read even while another handle has it
                // open.
                using (StreamReader sr = new StreamReader(File.Open(openProjectFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) )
                {
                    string mfline = "";
                    while ((mfline = sr.ReadLine()) != null)
                    {
                        // Comment lines ("//") are skipped as OpenProject skips them; every other
                        // line is opened as a path. A missing path throws out of this handler
                        // before the build starts.
                        if (mfline.TrimStart().StartsWith("//"))
                            continue;
                        using (StreamReader sr2 = new StreamReader(File.Open(mfline, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                        {
                            string line = "";
                            while ((line = sr2.ReadLine()) != null)
                            {
                                // Tabs become spaces and runs of spaces collapse to one, so fields
                                // split on single spaces. Example: "\tLIB\tmy.lib" becomes " LIB
                                // my.lib", giving tokens "", "LIB", "my.lib", and my.lib is
                                // excluded.
                                while (line.Contains("\t"))
                                    line = line.Replace("\t", " ");
                                while (line.Contains("  "))
                                    line = line.Replace("  ", " ");
                                string[] tokens = line.Split(' ');
                                // The directive must be the second field, as after a label or
                                // leading blank; a line "LIB x" starting in column 0 has LIB in
                                // tokens[0] and is not matched.
                                if (tokens.Length > 2)
                                {
                                    // Matched case-insensitively; the file name is stored exactly
                                    // as written on the line.
                                    if (tokens[1].Equals("lib", StringComparison.OrdinalIgnoreCase))
                                        excludeFromBuild.Add(tokens[2]);
                                }
                            }
                        }
                    }
                }

                // The lib scan above read the project file as it was on disk before this save.
                SaveProjectFile();
                outputWindow.Clear();
                // Cleared before compiling so an earlier Stop Build does not end this build.
                stopBuild = false;
                switch (processorFlag)
                {
                    case 6800:
                        Asm6800 asm6800 = new Asm6800();
                        asm6800.common.LineOut += compiler_LineOut;
                        // Both assemblers get the block size through their common settings before
                        // compiling.
                        asm6800.common.sizeOfBinBlocks = _sizeOfBinBlocks;

                        asm6800.Compile(openProjectFile, listingFile, objectFile, upperCaseOnly, dumpSymbols, excludeFromBuild);
                        break;

                    case 6809:
                        Asm6809 assembler = new Asm6809();
                        assembler.common.LineOut += new EventHandler(compiler_LineOut);
                        assembler.common.listing = listingFile;
                        assembler.common.bin = objectFile;
                        // The bin and obj outputs are both driven by the single object-file
                        // option.
                        assembler.common.obj = objectFile;
                        assembler.common.syms = dumpSymbols;
                        assembler.common.uc_only = upperCaseOnly;
                        assembler.common.sourceIsFromWhimsical = sourceIsFromWhimsical;
                        assembler.common.sizeOfBinBlocks = _sizeOfBinBlocks;

                        // Positional arguments: the option fields appear again, some negated,
                        // os9Mode is passed as 1 or 0, and fixed values 60, 132 and 0 are passed;
                        // their meaning is defined by Asm6809.Compile.
                        assembler.Compile(openProjectFile, objectFile, false, false, !objectFile, listingFile,
                            os9Mode ? 1 : 0, !dumpSymbols, upperCaseOnly, 60, 132, 0, sourceIsFromWhimsical, excludeFromBuild);
                        break;
                }
            }
            else
            {
                // Build needs an open project; nothing is compiled otherwise.
                MessageBox.Show("No project open - please open a project first");
            }
        }

        /// <summary>
        /// Closes every open file, not only the project's: unmodified files close at once, and for
        /// modified ones Yes saves then closes, No closes without saving, and Cancel leaves that
        /// tab open. It then clears the tree and output, drops the closed entries and marks no
        /// project as open. The start page has no entry and stays.
        /// </summary>
        private void CloseProject()
        {
            // check if any files are dirty
            List<SearchableRichTextBox> editBoxesToClose = new List<SearchableRichTextBox>();
            List<XtraTabPage> tabsToClose = new List<XtraTabPage>();
            foreach (OpenFileProperties ofp in openFiles)
            {
                string filename = ofp.filename;
                if (ofp.modified)
                {
                    switch (MessageBox.Show(String.Format("File {0} has changed - do you want to save it?", ofp.filename), "File Change Notification", MessageBoxButtons.YesNoCancel))
                    {
                        case System.Windows.Forms.DialogResult.Cancel:
                            break;
                        case System.Windows.Forms.DialogResult.Yes:
                            if (ofp.modified)
                                System.IO.File.WriteAllBytes(filename, StringToByteArray(ofp.editBox.Text));
                            foreach (SearchableRichTextBox editBox in editBoxes)
                            {
                                if ((string)editBox.Tag == filename)
                                {
                                    editBoxesToClose.Add(ofp.editBox);
                                    foreach (XtraTabPage tabPage in tabControlEditBoxes.TabPages)
                                    {
                                        if ((string)tabPage.Tag == filename)
                                        {
                                            tabsToClose.Add(tabPage);
                                        }
                                    }
                                }
                            }
                            break;
                        case System.Windows.Forms.DialogResult.No:
                            foreach (SearchableRichTextBox editBox in editBoxes)
                            {
                                if ((string)editBox.Tag == filename)
                                {
                                    editBoxesToClose.Add(ofp.editBox);
                                    foreach (XtraTabPage tabPage in tabControlEditBoxes.TabPages)
                                    {
                                        if ((string)tabPage.Tag == filename)
                                        {
                                            tabsToClose.Add(tabPage);
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
                else
                {
                    // dont' need to ask anything - just close the edit box
                    editBoxesToClose.Add(ofp.editBox);
                    foreach (XtraTabPage tabPage in tabControlEditBoxes.TabPages)
                    {
                        if ((string)tabPage.Tag == filename)
                        {
                            tabsToClose.Add(tabPage);
                            // Each path has one tab, so the search stops at the first match.
                            break;      // should only be one
                        }
                    }
                }
            }
            // Edit boxes are disposed before their tab pages.
            foreach (SearchableRichTextBox edit in editBoxesToClose)
                edit.Dispose();
            foreach (XtraTabPage page in tabsToClose)
                page.Dispose();

            // The tree is cleared even when some tabs were kept by Cancel.
            treeViewProject.Nodes.Clear();
            outputWindow.Clear();
            // Files whose tabs stay open (Cancel) keep their entries.
            openFiles.RemoveAll(ofp => editBoxesToClose.Contains(ofp.editBox));

            // An empty path is what the other handlers test for as no open project.
            openProjectFile = "";
        }
        private void mnuProjectClose_Click(object sender, EventArgs e)
        {
            CloseProject();
        }

        private void mnuProjectStopBuild_Click(object sender, EventArgs e)
        {
            stopBuild = true;
        }

        /// <summary>
        /// Looks for xpath under the /configuration root and returns the named attribute, or
        /// defaultvalue when the node or attribute is absent. Example: "options/dumpSymbols" with
        /// "value" reads the value of &lt;dumpSymbols value="1" /&gt;. A document without a
        /// configuration root makes the chained SelectSingleNode call throw.
        /// </summary>
        private string GetConfigurationAttribute(XmlDocument doc, string xpath, string attribute, string defaultvalue)
        {
            string result = defaultvalue;
            XmlNode xmlNode = doc.SelectSingleNode("/configuration").SelectSingleNode(xpath);
            if (xmlNode != null)
            {
                XmlAttributeCollection attrs = xmlNode.Attributes;
                if (attrs != null)
                {
                    XmlNode attributeDefinition = attrs.GetNamedItem(attribute);
                    if (attributeDefinition != null)
                    {
                        result = attributeDefinition.Value;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Starts at the first node matching xpath and walks its following siblings until one has a
        /// "position" attribute equal to ordinal and carries the wanted attribute. The comparison
        /// is textual, so position "01" does not match ordinal "1"; siblings are checked whatever
        /// their element name, and defaultvalue is returned when they run out.
        /// </summary>
        public static string GetConfigurationAttribute(XmlDocument doc, string xpath, string attribute, string ordinal, string defaultvalue)
        {
            string result = defaultvalue;
            bool found = false;
            XmlNode node = doc.SelectSingleNode("/configuration").SelectSingleNode(xpath);
            while (!found && node != null)
            {
                if (node != null)
                {
                    XmlAttributeCollection attrs = node.Attributes;
                    if (attrs != null)
                    {
                        foreach (XmlAttribute attr in attrs)
                        {
                            if (attr.Name == "position")
                            {
                                if (attr.Value == ordinal)
                                {
                                    XmlNode attributeDefinition = attrs.GetNamedItem(attribute);
                                    if (attributeDefinition != null)
                                    {
                                        result = attributeDefinition.Value;
                                        found = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Only a node that did not match moves the walk on; a match ends the loop
                    // through found.
                    if (!found)
                        node = node.NextSibling;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the attribute as hexadecimal; the default is passed as four hex digits so a
        /// missing entry converts back to the same number. Example: "C100" gives 49408, and a
        /// missing entry with default 0xffff gives "FFFF", which is 65535. Text that is not hex or
        /// does not fit in 16 bits throws and yields the default.
        /// </summary>
        public static int GetConfigurationAttributeHex(XmlDocument doc, string xpath, string attribute, string ordinal, int defaultValue)
        {
            int result = defaultValue;
            try
            {
                result = Convert.ToUInt16(GetConfigurationAttribute(doc, xpath, attribute, ordinal, defaultValue.ToString("X4")), 16);
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Reads a workspace into a new Workspace and, as a side effect, opens every file it lists
        /// as a tab and records the format in workspaceIsXML. A missing file returns a default
        /// Workspace with allFilesFound true. Any exception shows its message and returns whatever
        /// was filled in before it.
        /// </summary>
        public Workspace LoadWorkspace(string workspaceName, out bool allFilesFound)
        {
            allFilesFound = true;
            Workspace workspace = new Workspace();
            if (System.IO.File.Exists(workspaceName))
            {
                try
                {
                    bool optionsLoaded = false;
                    // The format is chosen by this exact declaration at the start of the text; any
                    // other spelling is read as the plain-text form.
                    if (System.IO.File.ReadAllText(workspaceName).StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\" ?>"))
                    {
                        Stream fs;
                        fs = System.IO.File.OpenRead(workspaceName);
                        if (fs != null)
                        {
                            using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(fs))
                            {
                                if (reader != null)
                                {
                                    XmlDocument doc = new XmlDocument();
                                    if (doc != null)
                                    {
                                        doc.Load(reader);
                                        // Only a successful XML load sets this, and SaveWorkspace
                                        // writes XML only when it is set or the user agrees to
                                        // convert.
                                        workspaceIsXML = true;
                                        workspace.projectType = GetConfigurationAttribute(doc, "project/type", "value", "Application");
                                        workspace.commandLine = GetConfigurationAttribute(doc, "project/commandline", "value", "");
                                        workspace.dumpSymbols = GetConfigurationAttribute(doc, "options/dumpSymbols", "value", "0") == "1" ? true : false;
                                        workspace.listingFile = GetConfigurationAttribute(doc, "options/listingFile", "value", "0") == "1" ? true : false;
                                        workspace.objectFile = GetConfigurationAttribute(doc, "options/objectFile", "value", "0") == "1" ? true : false;
                                        workspace.upperCaseOnly = GetConfigurationAttribute(doc, "options/upperCaseOnly", "value", "0") == "1" ? true : false;
                                        workspace.os9Mode = GetConfigurationAttribute(doc, "options/os9Mode", "value", "0") == "1" ? true : false;
                                        // "9" means 6809; any other value, including the default
                                        // "0", means 6800.
                                        workspace.processorFlag = GetConfigurationAttribute(doc, "options/processorFlag", "value", "0") == "9" ? 6809 : 6800;
                                        workspace.sourceIsFromWhimsical = GetConfigurationAttribute(doc, "options/sourceIsFromWhimsical", "value", "0") == "1" ? true : false;
                                        // A non-numeric value throws here, and the catch below
                                        // then skips the breakpoints and open files.
                                        workspace.sizeOfBinBlocks = Convert.ToInt16(GetConfigurationAttribute(doc, "options/sizeOfBinBlocks", "value", "128"));
                                        workspace.useSpacesForTabs = GetConfigurationAttribute(doc, "options/useSpacesForTabs", "value", "0") == "1" ? true : false;
                                        workspace.spacesPerTab = Convert.ToInt16(GetConfigurationAttribute(doc, "options/spacesPerTab", "value", "4"));
                                        workspace.symbolSize = Convert.ToInt16(GetConfigurationAttribute(doc, "options/symbolSize", "value", "8"));
                                        workspace.configFile = GetConfigurationAttribute(doc, "emulation/configFile", "name", "-configfile=flex2_config.xml");
                                        workspace.bootCommand = GetConfigurationAttribute(doc, "emulation/bootCommand", "value", "D");
                                        workspace.datetimePrompt = GetConfigurationAttribute(doc, "emulation/datetimePrompt", "value", "DATE (MM,DD,YY)? ");
                                        workspace.datetimeFormat = GetConfigurationAttribute(doc, "emulation/datetimeFormat", "value", "MM/dd/yy");
                                        // load breakpoints
                                        int i = 0;
                                        int temp;
                                        // Reads positions 0, 1, 2 and so on until a lookup returns
                                        // the 0xffff default. With positions 0 and 1 present and 2
                                        // absent it stops after two; a breakpoint whose value is
                                        // FFFF also ends the list.
                                        while ((temp = GetConfigurationAttributeHex(doc, "breakpoints/breakpoint", "value", (i++).ToString(), 0xffff)) != 0xffff)
                                        {
                                            workspace.breakpoints.Add(temp);
                                        }
                                        // load open files
                                        i = 0;
                                        do
                                        {
                                            // Open files are read by position the same way,
                                            // stopping at the first position with no name.
                                            string file = GetConfigurationAttribute(doc, "openfiles/file", "name", (i++).ToString(), "");
                                            if (file.Length > 0)
                                            {
                                                // make sure file exists, otherwise search for it
                                                // set directory
                                                allFilesFound = AddFileToWorkspace(file.Replace("\\", "/"), true);
                                            }
                                            else
                                                break;
                                        } while (true);
                                    }
                                    reader.Close();
                                }
                                fs.Close();
                            }
                        }
                    }
                    else
                    {
                        // Plain-text form: the first non-empty line holds option flags and every
                        // later non-empty line is a file to open.
                        StreamReader stream = new StreamReader(File.OpenRead(workspaceName));
                        using (stream)
                        {
                            TextReader file = stream;
                            workspaceIsXML = false;
                            string line = "";
                            while ((line = file.ReadLine()) != null)
                            {
                                if (line.Length > 0)
                                {
                                    if (!optionsLoaded)
                                    {
                                        // Characters 0 to 3 are dumpSymbols, listingFile,
                                        // objectFile and upperCaseOnly as '1' or '0'; an optional
                                        // fifth is '9' for 6809 and an optional sixth is '1' for
                                        // OS9. Example: "100091" sets dumpSymbols, 6809 and OS9. A
                                        // line of three characters or fewer is still consumed as
                                        // the options line but changes nothing.
                                        if (line.Length > 3)
                                        {
                                            workspace.dumpSymbols = line[0] == '1' ? true : false;
                                            workspace.listingFile = line[1] == '1' ? true : false;
                                            workspace.objectFile = line[2] == '1' ? true : false;
                                            workspace.upperCaseOnly = line[3] == '1' ? true : false;
                                            if (line.Length > 4)
                                            {
                                                workspace.processorFlag = line[4] == '9' ? 6809 : 6800;
                                            }
                                            if (line.Length > 5)
                                                workspace.os9Mode = line[5] == '1' ? true : false;
                                        }
                                        optionsLoaded = true;
                                    }
                                    else
                                    {
                                        // make sure file exists, otherwise search for it
                                        // set directory
                                        allFilesFound = AddFileToWorkspace(line, true);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // The message reports the failure; the partly filled workspace is still
                    // returned.
                    MessageBox.Show(e.Message);
                }
            }
            return workspace;
        }

        /// <summary>
        /// Copies a loaded Workspace into the form's fields, then updates the Options menu checks
        /// to match.
        /// </summary>
        private void SetLocalWorkspaceVariables(Workspace workspace)
        {
            // set local variables
            projectType = workspace.projectType;
            commandLine = workspace.commandLine;
            dumpSymbols = workspace.dumpSymbols;
            listingFile = workspace.listingFile;
            objectFile = workspace.objectFile;
            upperCaseOnly = workspace.upperCaseOnly;
            os9Mode = workspace.os9Mode;
            processorFlag = workspace.processorFlag;
            sourceIsFromWhimsical = workspace.sourceIsFromWhimsical;
            // Assigns the backing field directly, bypassing the SizeOfBinBlocks property.
            _sizeOfBinBlocks = workspace.sizeOfBinBlocks;
            configFile = workspace.configFile;
            bootCommand = workspace.bootCommand;
            datetimePrompt = workspace.datetimePrompt;
            datetimeFormat = workspace.datetimeFormat;
            spacesPerTab = workspace.spacesPerTab;
            useSpacesForTabs = workspace.useSpacesForTabs;
            symbolSize = workspace.symbolSize;
            // Loaded breakpoints are appended to whatever the list already holds.
            foreach (int t in workspace.breakpoints)
            {
                breakpoints.Add(t);
            }
            SetOptionsMenu();
        }

        /* set menu selections to reflect new options */
        private void SetOptionsMenu()
        {
            mnuOptionsDumpSymbols.Checked = dumpSymbols;
            mnuOptionsListingFileOutput.Checked = listingFile;
            mnuOptionsOS9.Checked = os9Mode;
            mnuOptionsObjectFileOutput.Checked = objectFile;
            mnuOptionsUpperCaseOnly.Checked = upperCaseOnly;
            sourceIsFromWhimsicalToolStripMenuItem.Checked = sourceIsFromWhimsical;
            // Exactly one processor item is checked; any value other than 6809 shows 6800.
            if (processorFlag == 6809)
            {
                mnuOptionsProcessor6800.Checked = false;
                mnuOptionsProcessor6809.Checked = true;
            }
            else
            {
                mnuOptionsProcessor6800.Checked = true;
                mnuOptionsProcessor6809.Checked = false;
            }
        }
        /// <summary>
        /// With no project open, asks for a .wsp file and treats its path as the project path. The
        /// workspace name is then rebuilt from that path with the extension set to .wsp, so
        /// choosing C:/p/x.wsp loads C:/p/x.wsp.
        /// </summary>
        private void mnuProjectLoadWorkspace_Click(object sender, EventArgs e)
        {
            if (openProjectFile.Length == 0)
            {
                // ask for workspace name
                openFileDialogProject.DefaultExt = ".wsp";
                openFileDialogProject.Filter = "Workspace | *.wsp";
                if (openFileDialogProject.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    openProjectFile = openFileDialogProject.FileName;
                    openProjectName = openFileDialogProject.SafeFileName;
                }
            }

            if (openProjectFile.Length > 0)
            {
                string filepath = System.IO.Path.GetDirectoryName(openProjectFile);
                string name = System.IO.Path.GetFileNameWithoutExtension(openProjectFile);
                // Built with a backslash and then turned into forward slashes before loading.
                string workspaceName = filepath + "\\" + name + ".wsp";
                bool allFilesFound;
                Workspace workspace = LoadWorkspace(workspaceName.Replace("\\", "/"), out allFilesFound);
                SetLocalWorkspaceVariables(workspace);
            }
        }

        /// <summary>
        /// Records whether the last workspace load read XML. It starts false, so saving before any
        /// XML load asks whether to convert.
        /// </summary>
        private bool workspaceIsXML = false;
        /// <summary>
        /// Writes the workspace next to the project as &lt;project name&gt;.wsp, in XML or the
        /// six-flag plain form, retrying on write errors until it succeeds or the user cancels.
        /// Does nothing when no project is open.
        /// </summary>
        private void SaveWorkspace()
        {
            if (openProjectFile.Length > 0)
            {
                string workspace = "";
                if (!workspaceIsXML)
                {
                    // Yes switches this session to XML, No writes the plain form, and Cancel saves
                    // nothing.
                    DialogResult doConversion = MessageBox.Show("Workspace file was not loaded as XML - would you like to convert it?", "Save Work Space", MessageBoxButtons.YesNoCancel);
                    if (doConversion == DialogResult.Yes)
                    {
                        workspaceIsXML = true;
                    }
                    else if (doConversion == DialogResult.Cancel)
                        return;
                }
                if (workspaceIsXML)
                {
                    // This declaration must match the prefix LoadWorkspace tests for, or the saved
                    // file will be read back as plain text.
                    workspace += "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\n";
                    workspace += "<configuration>\n\n";
                    workspace += "    <project>\n";
                    workspace += string.Format("        <type value=\"{0}\" />\n", projectType);
                    workspace += string.Format("        <commandline value=\"{0}\" />\n", commandLine);
                    workspace += "    </project>\n\n";

                    workspace += "    <options>\n";
                    workspace += string.Format("        <dumpSymbols      value=\"{0}\" />\n", dumpSymbols ? "1" : "0");
                    workspace += string.Format("        <listingFile      value=\"{0}\" />\n", listingFile ? "1" : "0");
                    workspace += string.Format("        <os9Mode          value=\"{0}\" />\n", os9Mode ? "1" : "0");
                    workspace += string.Format("        <objectFile       value=\"{0}\" />\n", objectFile ? "1" : "0");
                    workspace += string.Format("        <upperCaseOnly    value=\"{0}\" />\n", upperCaseOnly ? "1" : "0");
                    // Written as "9" or "0", the values LoadWorkspace maps back to 6809 or 6800.
                    workspace += string.Format("        <processorFlag    value=\"{0}\" />\n", processorFlag == 6809 ? "9" : "0");
                    workspace += string.Format("        <sourceIsFromWhimsical value=\"{0}\" />\n", sourceIsFromWhimsical ? "1" : "0");
                    workspace += string.Format("        <sizeOfBinBlocks  value=\"{0}\" />\n", _sizeOfBinBlocks.ToString());
                    workspace += string.Format("        <useSpacesForTabs value=\"{0}\" />\n", useSpacesForTabs ? "1" : "0");
                    workspace += string.Format("        <spacesPerTab     value=\"{0}\" />\n", spacesPerTab.ToString());
                    workspace += string.Format("        <symbolSize       value=\"{0}\" />\n", symbolSize.ToString());
                    workspace += "    </options>\n\n";

                    workspace += "    <emulation>\n";
                    workspace += string.Format("        <configFile name=\"{0}\" />\n", configFile);
                    workspace += string.Format("        <bootCommand value=\"{0}\" />\n", bootCommand);
                    workspace += string.Format("        <datetimePrompt value=\"{0}\" />\n", datetimePrompt);
                    workspace += string.Format("        <datetimeFormat value=\"{0}\" />\n", datetimeFormat);
                    workspace += "    </emulation>\n\n";

                    // save breakpoints
                    int i = 0;
                    // Breakpoints get consecutive positions from 0 and four-digit hex values, such
                    // as C100 for 0xC100, which is the layout the load loop expects since it stops
                    // at the first missing position.
                    workspace += string.Format("    <breakpoints enabled=\"{0}\">\n", breakpointsEnabled ? "1":"0");
                    foreach (int t in breakpoints)
                    {
                        workspace += string.Format("        <breakpoint position=\"{0}\" value = \"{1}\" />\n", i++, t.ToString("X4"));
                    }
                    workspace += "    </breakpoints>\n\n";

                    //  save open files
                    i = 0;
                    workspace += "    <openfiles>\n";
                    foreach (var openFile in openFiles)
                    {
                        // Files are saved in openFiles order with forward slashes, including files
                        // outside the project such as opened listings.
                        workspace += string.Format("        <file position=\"{0}\" name=\"{1}\" />\n", i++, openFile.filename.Replace("\\", "/"));
                    }
                    workspace += "    </openfiles>\n\n";

                    workspace += "</configuration>\n";
                }
                else
                {
                    // add options
                    workspace += dumpSymbols ? "1" : "0";
                    workspace += listingFile ? "1" : "0";
                    workspace += objectFile ? "1" : "0";
                    workspace += upperCaseOnly ? "1" : "0";
                    workspace += (processorFlag == 6809) ? "9" : "0";
                    workspace += os9Mode ? "1" : "0";
                    workspace += "\n";
                    foreach (var openFile in openFiles)
                    {
                        workspace += openFile.filename + "\n";
                    }
                }
                string filepath = System.IO.Path.GetDirectoryName(openProjectFile);
                string name = System.IO.Path.GetFileNameWithoutExtension(openProjectFile);
                string file = filepath + "\\" + name + ".wsp";
                bool retry = true;
                // Loops until the write succeeds or the user chooses Cancel in the retry dialog.
                while (retry)
                {
                    try
                    {
                        System.IO.File.WriteAllText(file.Replace("\\", "/"), workspace);
                        retry = false;
                    }
                    catch (Exception e)
                    {
                        string msg = string.Format("Unable to save Workspace file\r\n{0}:\r\n{1}\r\nMake sure you have access rights and file is not Read Only", file.Replace("\\", "/"), e.Message);
                        if (MessageBox.Show(this, msg, "Unable to save workspace", MessageBoxButtons.RetryCancel) == DialogResult.Cancel)
                            retry = false;
                    }
                }
            }
        }
        private void mnuProjectSaveWorkspace_Click(object sender, EventArgs e)
        {
            SaveWorkspace();
        }
        private void mnuProjectOptions_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// These items use CheckOnClick, which toggles Checked before Click is raised, so each
        /// handler copies the new state into its field.
        /// </summary>
        private void mnuOptionsUpperCaseOnly_Click(object sender, EventArgs e)
        {
            upperCaseOnly = mnuOptionsUpperCaseOnly.Checked;
        }

        private void mnuOptionsListingFileOutput_Click(object sender, EventArgs e)
        {
            listingFile = mnuOptionsListingFileOutput.Checked;
        }

        private void mnuOptionsObjectFileOutput_Click(object sender, EventArgs e)
        {
            objectFile = mnuOptionsObjectFileOutput.Checked;
        }

        private void mnuOptionsDumpSymbols_Click(object sender, EventArgs e)
        {
            dumpSymbols = mnuOptionsDumpSymbols.Checked;
        }

        private void mnuOptionsOS9_Click(object sender, EventArgs e)
        {
            os9Mode = mnuOptionsOS9.Checked;
        }

        /// <summary>
        /// Overwrites the project file with each root child's Tag, one per line, in tree order;
        /// Move Up and Move Down change that order. Comment lines in the previous file are not
        /// written back. Does nothing when the tree is empty and shows any write error.
        /// </summary>
        private void SaveProjectFile()
        {
            if (treeViewProject.Nodes.Count > 0)
            {
                try
                {
                    string project = "";
                    foreach (TreeNode node in treeViewProject.Nodes[0].Nodes)
                    {
                        project += string.Format("{0}\n", (string)node.Tag);
                    }
                    System.IO.File.WriteAllText(openProjectFile, project);
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
            }
        }

        /// <summary>
        /// Lets the user pick several files, opens each as a tab, and returns the chosen paths as
        /// the dialog gave them. With a project open it then reloads the workspace, which reapplies
        /// its options, reselects or reopens the listed files and appends its breakpoints again.
        /// </summary>
        List<string> OpenFiles()
        {
            List<string> result = new List<string>();

            openFileDialogFiles.DefaultExt = ".*";
            openFileDialogFiles.FileName = "";
            openFileDialogFiles.Filter = "Assembly File|*.asm|Text File|*.txt|Library Files|*.lib|Document Files|*.doc|All Files|*.*";
            openFileDialogFiles.FilterIndex = 5;
            openFileDialogFiles.Multiselect = true;
            if (openFileDialogFiles.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                foreach (string s in openFileDialogFiles.FileNames)
                {
                    // With a project open, missing files get the search prompt; otherwise they
                    // open as empty tabs.
                    if (openProjectFile != "")
                    {
                        AddFileToWorkspace(s, true);
                    }
                    else
                        AddFileToWorkspace(s, false);
                    result.Add(s);
                }
                if (openProjectFile != "")
                {
                    string filepath = System.IO.Path.GetDirectoryName(openProjectFile);
                    string name = System.IO.Path.GetFileNameWithoutExtension(openProjectFile);
                    string workspaceName = filepath + "\\" + name + ".wsp";
                    bool allFilesFound;
                    Workspace workspace = LoadWorkspace(workspaceName.Replace("\\", "/"), out allFilesFound);
                    SetLocalWorkspaceVariables(workspace);
                }
            }
            return result;
        }

        /// <summary>
        /// The debug session is shut down before the application exits.
        /// </summary>
        private void mnuFileExit_Click(object sender, EventArgs e)
        {
            ShutDownDebugging();
            Application.Exit();
        }

        /// <summary>
        /// Selects the tab of the double-clicked file, or opens the file first. The root node has
        /// no Tag, so double-clicking it does nothing.
        /// </summary>
        private void treeViewProject_DoubleClick(object sender, EventArgs e)
        {
            TreeView treeView = (TreeView)sender;
            TreeNode tn = treeView.SelectedNode;
            bool fileAlreadyLoaded = false;
            foreach (var openFile in openFiles)
            {
                if (tn.Tag != null && tn.Tag.ToString() == openFile.filename)
                {
                    foreach (XtraTabPage tabpage in tabControlEditBoxes.TabPages)
                    {
                        if (((string)tabpage.Tag) == openFile.filename)
                        {
                            tabControlEditBoxes.SelectedTabPage = tabpage;
                            fileAlreadyLoaded = true;
                            break;
                        }
                    }
                }
            }

            if (!fileAlreadyLoaded)
            {
                if (tn.Tag != null)
                {
                    AddFileToWorkspace(tn.Tag.ToString(), true);
                    // search for open tab and activate it
                    foreach (XtraTabPage tabpage in tabControlEditBoxes.TabPages)
                    {
                        if (((string)tabpage.Tag) == tn.Tag.ToString())
                        {
                            tabControlEditBoxes.SelectedTabPage = tabpage;
                            break;
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Closes the tab whose Tag matches an openFiles entry, asking first when the file is
        /// modified: Yes saves with a retry loop, No discards the edits, Cancel keeps the tab. The
        /// start page, which has no entry, is closed by its tag.
        /// </summary>
        private void CloseTab(XtraTabPage tp)
        {
            SearchableRichTextBox eb = null;
            int index = -1;
            foreach (OpenFileProperties ofp in openFiles)
            {
                // index counts entries up to and including the match, and the break below keeps it
                // there for RemoveAt.
                index++;
                if ((string)tp.Tag == ofp.filename)
                {
                    eb = ofp.editBox;
                    if (ofp.modified)
                    {
                        switch (MessageBox.Show(String.Format("File {0} has changed - do you want to save it?", ofp.filename.Replace("\\", "/")),
                            "File Change Notification",
                            MessageBoxButtons.YesNoCancel))
                        {
                            case System.Windows.Forms.DialogResult.No:
                                break;
                            case System.Windows.Forms.DialogResult.Yes:
                                if (ofp.modified)
                                {
                                    bool retry = true;
                                    while (retry)
                                    {
                                        try
                                        {
                                            System.IO.File.WriteAllBytes(ofp.filename, StringToByteArray(ofp.editBox.Text));
                                            retry = false;
                                        }
                                        catch (Exception e)
                                        {
                                            string msg = string.Format("Unable to save file\r\n{0}:\r\n{1}\r\nMake sure you have access rights and file is not Read Only", ofp.filename.Replace("\\", "/"), e.Message);
                                            if (MessageBox.Show(this, msg, "Unable to save file", MessageBoxButtons.RetryCancel) == DialogResult.Cancel)
                                                retry = false;
                                        }
                                    }
                                }
                                break;
                            case System.Windows.Forms.DialogResult.Cancel:
                                // Clearing eb is what keeps the tab open after Cancel.
                                eb = null;
                                break;
                        }
                    }
                    break;
                }
            }

            if (eb != null)
            {
                eb.Dispose();
                // The entry is removed at the position found above, and the tab page is disposed
                // after its edit box.
                openFiles.RemoveAt(index);
                tp.Dispose();
            }
            else if (tp != null && (string)tp.Tag == "startpage")
                tp.Dispose();
        }
        /// <summary>
        /// Closes whichever editor tab is selected.
        /// </summary>
        private void closeFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            XtraTabPage tp = tabControlEditBoxes.SelectedTabPage;
            CloseTab(tp);
        }

        private void tabControlEditBoxes_CloseButtonClick(object sender, EventArgs e)
        {
            // The tab control passes the page whose close button was clicked.
            CloseTab((XtraTabPage)sender);
        }

        /// <summary>
        /// Each chosen file is also opened as a tab by OpenFiles. A new child node shows the bare
        /// file name and keeps the forward-slash path in Tag, which SaveProjectFile writes out.
        /// Needs a root node to exist.
        /// </summary>
        private void treeViewMenuItemAdd_Click(object sender, EventArgs e)
        {
            foreach (string file in OpenFiles())
            {
                string filename = System.IO.Path.GetFileName(file);
                bool found = false;
                foreach (TreeNode na in treeViewProject.Nodes[0].Nodes)
                {
                    if ((string)na.Tag == file)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    treeViewProject.Nodes[0].Nodes.Add(filename).Tag = file.Replace("\\","/");
                }
            }
        }

        /// <summary>
        /// Removes only the tree nodes; the files stay open, and the project file changes on the
        /// next save.
        /// </summary>
        private void treeViewMenuItemRemove_Click(object sender, EventArgs e)
        {
            // do it this way to prevent 'modified' exception
            List<TreeNode> removeList = new List<TreeNode>();
            foreach (TreeNode na in treeViewProject.Nodes[0].Nodes)
            {
                if (na.IsSelected)
                {
                    removeList.Add(na);
                }
            }
            foreach (TreeNode na in removeList)
                treeViewProject.Nodes[0].Nodes.Remove(na);
        }

        private void mnuFileSaveAll_Click(object sender, EventArgs e)
        {
            SaveProjectFile();
            SaveWorkspace();
            // save open file only if it was modified
            foreach (OpenFileProperties ofp in openFiles)
            {
                string filename = ofp.filename;
                if (ofp.modified)
                {
                    System.IO.File.WriteAllBytes(filename, StringToByteArray(ofp.editBox.Text));
                    ofp.modified = false;
                }
            }
        }

        /// <summary>
        /// Closes the current project, records the path in both recent-project lists, builds the
        /// tree from the project file and then loads the matching workspace. Paths that moved are
        /// offered for saving in the project file and then in the workspace.
        /// </summary>
        private void OpenProject(String filename)
        {
            CloseProject();
            // stuff into recent files
            mruManagerFileProjects.AddRecentFile(filename.Replace("\\", "/"));
            mruManagerProjectProjects.AddRecentFile(filename.Replace("\\", "/"));

            openProjectFile = filename;
            openProjectName = System.IO.Path.GetFileName(filename);

            
            string relativePath = System.IO.Path.GetDirectoryName(openProjectFile);
            string projectName = System.IO.Path.GetFileNameWithoutExtension(openProjectFile);

            // prepare to open project file
            try
            {
                TextReader file = new StreamReader(File.OpenRead(openProjectFile));
                // add root
                treeViewProject.Nodes.Add(projectName);
                string line = "";
                bool pathsMatch = true;
                while ((line = file.ReadLine()) != null)
                {
                    // Lines starting with "//" are comments and get no node.
                    if (!line.TrimStart().StartsWith("//"))
                    {
                        string nodeName = System.IO.Path.GetFileName(line);
                        TreeNode node = treeViewProject.Nodes[0].Nodes.Add(nodeName);
                        // make sure file exists, otherwise search for it
                        node.Tag = FindFileForProject(line, "Project").Replace("\\", "/");
                        node.Text = System.IO.Path.GetFileName((string)node.Tag);
                        // Compared with the raw line, so a line written with backslashes counts as
                        // changed even when found; saving then rewrites it with forward slashes.
                        if ((string)node.Tag != line)
                        {
                            pathsMatch = false;
                        }
                    }
                }
                file.Close();
                if (!pathsMatch)
                    if (MessageBox.Show("File locations in the Project file were changed - would you like to save the updated Project file?", "Save Workspace File", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        SaveProjectFile();
                    }
                treeViewProject.ExpandAll();

                string workspaceName = relativePath + "\\" + projectName + ".wsp";
                bool allFilesFound = false;
                // Loading the workspace also reopens the files it lists.
                Workspace workspace = LoadWorkspace(workspaceName, out allFilesFound);
                SetLocalWorkspaceVariables(workspace);
                if (!allFilesFound)
                    if (MessageBox.Show("Files locations where changed in the Workspace - would you like to save the updated Workspace file?", "Save Workspace File", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // save workspace
                        SaveWorkspace();
                    }
            }
            catch { }
        }
        /// <summary>
        /// The chosen path is normalised to forward slashes before opening.
        /// </summary>
        private void mnuFileOpenProject_Click(object sender, EventArgs e)
        {
            openFileDialogProject.DefaultExt = ".mak";
            openFileDialogProject.Filter = "MakeFiles | *.mak";
            if (openFileDialogProject.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                OpenProject(openFileDialogProject.FileName.Replace("\\", "/"));
            }
        }

        private void mnuFileOpenFile_Click(object sender, EventArgs e)
        {
            OpenFiles();
        }

        /// <summary>
        /// Asks for the new project path, closes the current project, adds a root node and
        /// optionally lets the user add files, then writes the project file and opens the project
        /// edit dialog. Here the root shows the name with its extension.
        /// </summary>
        private void mnuFileNewProject_Click(object sender, EventArgs e)
        {
            saveFileDialogNewProject.DefaultExt = ".mak";
            saveFileDialogNewProject.Filter = "Project File | *.mak";
            if (saveFileDialogNewProject.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // check if files modified
                CloseProject();

                openProjectFile = saveFileDialogNewProject.FileName;
                openProjectName = System.IO.Path.GetFileName(saveFileDialogNewProject.FileName);

                // new project will not contain file - but we'll prompt to add them right away
                treeViewProject.Nodes.Add(openProjectName);

                // open added files
                if (MessageBox.Show(this, "Do you want to add files to the project now?", "Add Files?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    treeViewMenuItemAdd_Click(sender, e);
                // Writes an empty project file when no files were added.
                SaveProjectFile();

                mnuProjectEdit_Click(sender, e);
            }
        }

        private void mnuProjectSave_Click(object sender, EventArgs e)
        {
            SaveProjectFile();
        }

        /// <summary>
        /// Copies the file paths before CloseProject clears the tree, then rebuilds the tree under
        /// the new name and writes the new project file. The workspace is not copied to the new
        /// name.
        /// </summary>
        private void mnuProjectSaveAs(object sender, EventArgs e)
        {
            if (treeViewProject.Nodes.Count > 0)
            {
                saveFileDialogNewProject.DefaultExt = ".mak";
                saveFileDialogNewProject.Filter = "Project File | *.mak";
                if (saveFileDialogNewProject.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    List<string> files = new List<string>();
                    foreach (TreeNode node in treeViewProject.Nodes[0].Nodes)
                    {
                        files.Add((string)node.Tag);
                    }

                    // check if files modified
                    CloseProject();
                    openProjectFile = saveFileDialogNewProject.FileName;
                    openProjectName = System.IO.Path.GetFileName(saveFileDialogNewProject.FileName);
                    TreeNode n = treeViewProject.Nodes.Add(openProjectName);
                    foreach (string file in files)
                    {
                        n.Nodes.Add(System.IO.Path.GetFileName(file)).Tag = file;
                    }
                    SaveProjectFile();
                }
            }
            else
                MessageBox.Show("No Project to Save");
        }
        /// <summary>
        /// Writes the selected tab's text to the chosen path; the tab keeps its old path and
        /// modified flag. The start page holds a WebBrowser, so the type test skips it.
        /// </summary>
        private void mnuFileSaveAs_Click(object sender, EventArgs e)
        {
            XtraTabPage tp = tabControlEditBoxes.SelectedTabPage;
            if (tp != null && tp.Controls[0] is RichTextBox)
            {
                if (saveFileDialogSaveFileAs.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string filename = saveFileDialogSaveFileAs.FileName;
                    RichTextBox edit = (RichTextBox)tp.Controls[0];
                    System.IO.File.WriteAllBytes(filename, StringToByteArray(edit.Text));
                }
            }
        }
        /// <summary>
        /// Saves the project file, the workspace and every modified open file, clearing each
        /// modified flag.
        /// </summary>
        private void saveAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveProjectFile();
            SaveWorkspace();
            // save open file only if it was modified
            foreach (OpenFileProperties ofp in openFiles)
            {
                string filename = ofp.filename;
                if (ofp.modified)
                {
                    System.IO.File.WriteAllBytes(filename, StringToByteArray(ofp.editBox.Text));
                    ofp.modified = false;
                }
            }
        }

        /// <summary>
        /// Saves only the file whose edit box has focus, and only when modified.
        /// </summary>
        private void mnuFileSave_Click(object sender, EventArgs e)
        {
            foreach (OpenFileProperties ofp in openFiles)
            {
                if (ofp.editBox.Focused)
                {
                    string filename = ofp.filename;
                    if (ofp.modified)
                    {
                        System.IO.File.WriteAllBytes(filename, StringToByteArray(ofp.editBox.Text));
                        ofp.modified = false;
                    }
                    break;
                }
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox aboutBox = new AboutBox();
            aboutBox.ShowDialog();
        }

        /// <summary>
        /// Makes the two processor items behave like a pair of radio buttons. Clicking the checked
        /// item again unchecks it, leaving neither checked and processorFlag unchanged.
        /// </summary>
        private void mnuOptionsProcessor6800_Click(object sender, EventArgs e)
        {
            if (mnuOptionsProcessor6800.Checked)
            {
                if (mnuOptionsProcessor6809.Checked)
                    mnuOptionsProcessor6809.Checked = false;
                processorFlag = 6800;
            }
        }

        private void mnuOptionsProcessor6809_Click(object sender, EventArgs e)
        {
            if (mnuOptionsProcessor6809.Checked)
            {
                if (mnuOptionsProcessor6800.Checked)
                    mnuOptionsProcessor6800.Checked = false;
                processorFlag = 6809;
            }
        }

        /// <summary>
        /// Starts the emulator with the config file and a debug flag, connects to TCP port 1410 on
        /// the local host, sends the boot command, starts the worker thread and answers a date
        /// prompt if the first reply ends with one. The one-second sleeps give the emulator time
        /// between steps.
        /// </summary>
        private void mnuDebugStartDebugging_Click(object sender, EventArgs e)
        {
            try
            {
                p = new System.Diagnostics.Process();
                p.StartInfo.FileName = emulatorWithPath;
                p.StartInfo.Arguments = "-configfile=" + configFile + " -debugMode";
                p.StartInfo.LoadUserProfile = true;
                p.Start();
            }
            catch (Exception ex)
            {
                // A launch failure is reported, and the connection attempt below still runs.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

            // defines the end point
            int PortNo = 1410;
            IPEndPoint ipEnd = new IPEndPoint(new IPAddress(new Byte[] { 127, 0, 0, 1 }), PortNo);
            mySocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            mySocket.Connect(ipEnd);
            System.Threading.Thread.Sleep(1000);
            if (mySocket.Connected)
            {
                // Commands sent to the emulator are prefixed with "K".
                Byte[] sendBytes = Encoding.ASCII.GetBytes("K" + bootCommand);
                mySocket.Send(sendBytes);
                System.Threading.Thread.Sleep(1000);
                workerObject = new Worker();
                workerThread = new Thread(workerObject.DoWork);
                workerObject.LineOut += new EventHandler(workerObject_LineOut);

                // Start the worker thread.
                workerThread.Start();
                // loop until worker thread activates
                while (!workerThread.IsAlive) ;
                // check for starting Flex boot date - boot form D not K
                Byte[] sendBack = new Byte[1024];
                // Blocks until the emulator sends something; up to 1024 bytes are read.
                int bytes = mySocket.Receive(sendBack);
                if (Encoding.ASCII.GetString(sendBack, 0, bytes).EndsWith(datetimePrompt))
                {
                    DateTime now = DateTime.Now;
                    // The date is rendered with datetimeFormat and ended with a carriage return.
                    string dateStr = string.Format("K{0}\r", now.ToString(datetimeFormat));
                    mySocket.Send(Encoding.ASCII.GetBytes(dateStr));
                }
            }
        }

        /// <summary>
        /// Appends debugger text without adding a newline. Called on the worker thread, so the
        /// update is posted to the UI thread with BeginInvoke when the output window requires it.
        /// </summary>
        void workerObject_LineOut(string message)
        {
            if (outputWindow.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(delegate
                {
                    outputWindow.Text += message;
                    outputWindow.SelectionStart = outputWindow.Text.Length;
                    outputWindow.ScrollToCaret();
                }));
            }
            else
            {
                outputWindow.Text += message;
                outputWindow.SelectionStart = outputWindow.Text.Length;
                outputWindow.ScrollToCaret();
            }
        }

        /// <summary>
        /// Disconnects the socket, stops the worker and kills the emulator if it is still running;
        /// errors are ignored. Used on Exit and when the form closes.
        /// </summary>
        private void ShutDownDebugging()
        {
            if (mySocket != null)
            {
                try
                {
                    mySocket.Disconnect(false);
                    if (workerObject != null)
                        workerObject.RequestStop();
                    if (p != null && !p.HasExited)
                    {
                        p.Kill();
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Same steps as ShutDownDebugging without the null checks; any exception, including one
        /// for a session that never started, is swallowed.
        /// </summary>
        private void mnuStopDebugging_Click(object sender, EventArgs e)
        {
            try
            {
                mySocket.Disconnect(false);
                workerObject.RequestStop();

                p.Kill();
            }
            catch { }
        }

        /// <summary>
        /// Opens the project edit dialog on the workspace path; on OK copies its options into the
        /// fields, updates the menu checks and saves the workspace. Breakpoints are not taken from
        /// the dialog.
        /// </summary>
        private void mnuProjectEdit_Click(object sender, EventArgs e)
        {
            if (openProjectFile.Length > 0)
            {
                string filepath = System.IO.Path.GetDirectoryName(openProjectFile);
                string name = System.IO.Path.GetFileNameWithoutExtension(openProjectFile);
                string workspaceName = filepath + "\\" + name + ".wsp";

                frmProjectEdit projectEdit = new frmProjectEdit(workspaceName);
                if (projectEdit.ShowDialog() == DialogResult.OK)
                {
                    // get options
                    projectType = projectEdit.workspace.projectType;
                    commandLine = projectEdit.workspace.commandLine;
                    dumpSymbols = projectEdit.workspace.dumpSymbols;
                    listingFile = projectEdit.workspace.listingFile;
                    objectFile = projectEdit.workspace.objectFile;
                    upperCaseOnly = projectEdit.workspace.upperCaseOnly;
                    os9Mode = projectEdit.workspace.os9Mode;
                    processorFlag = projectEdit.workspace.processorFlag;
                    sourceIsFromWhimsical = projectEdit.workspace.sourceIsFromWhimsical;
                    _sizeOfBinBlocks = projectEdit.workspace.sizeOfBinBlocks;
                    configFile = projectEdit.workspace.configFile;
                    bootCommand = projectEdit.workspace.bootCommand;
                    datetimePrompt = projectEdit.workspace.datetimePrompt;
                    datetimeFormat = projectEdit.workspace.datetimeFormat;
                    useSpacesForTabs = projectEdit.workspace.useSpacesForTabs;
                    spacesPerTab = projectEdit.workspace.spacesPerTab;
                    symbolSize = projectEdit.workspace.symbolSize;
                    SetOptionsMenu();
                    SaveWorkspace();
                }
            }
        }

        private void mnuDebugSetup_Click(object sender, EventArgs e)
        {
            DebugSetupDialog setup = new DebugSetupDialog();
            setup.EmulationConfigFile = configFile;
            setup.EmulationBootCommand = bootCommand;
            setup.EmulationDateTimePrompt = datetimePrompt;
            setup.EmulationDateTimeFormat = datetimeFormat;
            setup.EmulatorWithPath = emulatorWithPath;
            setup.ProjectType = projectType;
            setup.CommandLine = commandLine;
            if (setup.ShowDialog() == DialogResult.OK)
            {
                configFile = setup.EmulationConfigFile;
                bootCommand = setup.EmulationBootCommand;
                datetimePrompt = setup.EmulationDateTimePrompt;
                datetimeFormat = setup.EmulationDateTimeFormat;
                emulatorWithPath = setup.EmulatorWithPath;
                projectType = setup.ProjectType;
                commandLine = setup.CommandLine;
            }
        }

        /// <summary>
        /// Moves the selected child up by one and reselects it. The loop breaks right after
        /// changing the collection, so enumeration does not continue. The context menu enables this
        /// item only when the index is above 0.
        /// </summary>
        private void treeViewMenuItemMoveUp_Click(object sender, EventArgs e)
        {
            if (treeViewProject.Nodes.Count > 0)
            {
                foreach (TreeNode node in treeViewProject.Nodes[0].Nodes)
                {
                    if (node.IsSelected)
                    {
                        int selectedIndex = node.Index;
                        node.Remove();
                        treeViewProject.Nodes[0].Nodes.Insert(selectedIndex - 1, node);
                        treeViewProject.SelectedNode = node;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of Move Up, inserting at the next index; the context menu enables it only when
        /// the selected child is not last.
        /// </summary>
        private void treeViewMenuItemMoveDown_Click(object sender, EventArgs e)
        {
            if (treeViewProject.Nodes.Count > 0)
            {
                foreach (TreeNode node in treeViewProject.Nodes[0].Nodes)
                {
                    if (node.IsSelected)
                    {
                        int selectedIndex = node.Index;
                        node.Remove();
                        treeViewProject.Nodes[0].Nodes.Insert(selectedIndex + 1, node);
                        treeViewProject.SelectedNode = node;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Item indexes follow the designer order: 0 Add, 1 Remove, 2 Move Up, 3 Move Down, 4 Open
        /// Latest. Everything starts disabled; with a root, Add and Open Latest turn on, and a
        /// selected child enables Remove and the possible moves while turning Add off. Example:
        /// three children with the second selected enables Remove, Up and Down.
        /// </summary>
        private void treeControlContextMenu_Opening(object sender, CancelEventArgs e)
        {
            List<TreeNode> selected = new List<TreeNode>();
            List<TreeNode> children = new List<TreeNode>();
            int selectedIndex = -1;
            treeControlContextMenu.Items[0].Enabled = false;
            treeControlContextMenu.Items[1].Enabled = false;
            treeControlContextMenu.Items[2].Enabled = false;
            treeControlContextMenu.Items[3].Enabled = false;
            treeControlContextMenu.Items[4].Enabled = false;
            if (treeViewProject.Nodes.Count > 0)
            {
                treeControlContextMenu.Items[0].Enabled = true;
                treeControlContextMenu.Items[4].Enabled = true;
                foreach (TreeNode node in treeViewProject.Nodes[0].Nodes)
                {
                    children.Add(node);
                    if (node.IsSelected)
                    {
                        selectedIndex = node.Index;
                    }
                }
                if (children.Count > 0 && selectedIndex >= 0)
                {
                    treeControlContextMenu.Items[1].Enabled = true;
                    treeControlContextMenu.Items[0].Enabled = false;
                }
                if (selectedIndex > 0)
                {
                    treeControlContextMenu.Items[2].Enabled = true;
                    treeControlContextMenu.Items[0].Enabled = false;
                }
                if (selectedIndex < children.Count - 1 && selectedIndex >= 0)
                {
                    treeControlContextMenu.Items[3].Enabled = true;
                    treeControlContextMenu.Items[0].Enabled = false;
                }
            }
        }

        /// <summary>
        /// Selects the start page if it exists, otherwise creates it again.
        /// </summary>
        private void showStartPageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int index = -1;
            foreach (XtraTabPage tabpage in tabControlEditBoxes.TabPages)
            {
                if (((string)tabpage.Tag) == "startpage")
                {
                    index = tabControlEditBoxes.TabPages.IndexOf(tabpage);
                    tabControlEditBoxes.SelectedTabPage = tabpage;
                    break;
                }
            }
            if (index == -1)
            {
                ShowStartPage();
            }
        }

        private void mnuOptions_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Derives the .MXT, .STX and .LST paths in the project's folder from its base name.
        /// Example: C:\work\demo.mak gives C:\work\demo.MXT, C:\work\demo.STX and C:\work\demo.LST.
        /// All three are empty when the project file does not exist.
        /// </summary>
        Dictionary<string, string> GetFileOutputFileNames(string openProjectFile)
        {
            var result = new Dictionary<string, string>();
            string mxt = "";
            string lst = "";
            string stx = "";
            if (System.IO.File.Exists(openProjectFile))
            {
                string path_root = System.IO.Path.GetPathRoot(openProjectFile);
                string pathName = System.IO.Path.GetDirectoryName(openProjectFile).Substring(path_root.Length);
                string filenameOnly = System.IO.Path.GetFileNameWithoutExtension(openProjectFile);
                string extensionOnly = System.IO.Path.GetExtension(openProjectFile);
                if (path_root.Length != 0)
                {
                    mxt += path_root;
                    stx += path_root;
                }
                if (pathName.Length != 0)
                {
                    mxt += pathName;
                    mxt += "\\";
                    stx += pathName;
                    stx += "\\";
                }
                mxt += filenameOnly;
                stx += filenameOnly;
                // The listing path copies the MXT path before an extension is added.
                lst += mxt;
                mxt += ".MXT";
                stx += ".STX";
                lst += ".LST";
            }
            result.Add("mxt", mxt);
            result.Add("stx", stx);
            result.Add("lst", lst);
            return result;
        }

        /// <summary>
        /// Opens the listing as a tab without the search prompt; a missing listing opens an empty
        /// tab.
        /// </summary>
        private void treeViewMenuItemOpenLatestListingFile_Click(object sender, EventArgs e)
        {
            try
            {
                var filenames = GetFileOutputFileNames(openProjectFile);
                AddFileToWorkspace(filenames["lst"].Replace("\\", "/"), false);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The object file opened here is the .MXT output.
        /// </summary>
        private void treeViewMenuItemOpenLatestObjectFile_Click(object sender, EventArgs e)
        {
            try
            {
                var filenames = GetFileOutputFileNames(openProjectFile);
                AddFileToWorkspace(filenames["mxt"].Replace("\\", "/"), false);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        private void toolTipControllerEditBoxes_BeforeShow(object sender, ToolTipControllerShowEventArgs e)
        {
            if (e.Title == "StartPage")
            {
            }
        }

        private void CalcRectDragBox(int x, int y)
        {
            // Загрузить размер, задающий область перетаскивания
            System.Drawing.Size dragSize = SystemInformation.DragSize;

            // Создать прямоугольник, центрированный на начальной точке
            mRectDragBoxFromMouseDown = new Rectangle(new Point(x - (dragSize.Width / 2), y - (dragSize.Height / 2)), dragSize);
        }
        /// <summary>
        /// The item has no CheckOnClick, so it is toggled here, and the open start page is rebuilt
        /// with the new link target.
        /// </summary>
        private void useBlankTargetsInStartPageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            useBlankTargetsInStartPageToolStripMenuItem.Checked = !useBlankTargetsInStartPageToolStripMenuItem.Checked;
            foreach (XtraTabPage tabpage in tabControlEditBoxes.TabPages)
            {
                if (((string)tabpage.Tag) == "startpage")
                {
                    WebBrowser browser = (WebBrowser)tabpage.Controls[0];
                    browser.DocumentText = BuildStartPage();
                    break;
                }
            }
        }

        /// <summary>
        /// A right-click over the start page tab reloads its HTML, which also brings the welcome
        /// page back after browsing.
        /// </summary>
        private void tabControlEditBoxes_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // сохранить начальную точку
                CalcRectDragBox(e.X, e.Y);
                XtraTabHitInfo hitInfo = tabControlEditBoxes.CalcHitInfo(new Point(e.X, e.Y));

                // rebuild html
                if (hitInfo.Page != null && hitInfo.Page.Tag != null && hitInfo.Page.Tag.ToString() == "startpage" && hitInfo.Page.Controls[0].ToString() == "System.Windows.Forms.WebBrowser")
                {
                    WebBrowser browser = (WebBrowser)hitInfo.Page.Controls[0];
                    browser.DocumentText = BuildStartPage();
                }

            }
        }

        /// <summary>
        /// The new size is kept only when the dialog returns OK.
        /// </summary>
        private void sizeOfBINBlocksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetSizeOfBinBlocks setSize = new SetSizeOfBinBlocks();
            setSize.CurrentSize = _sizeOfBinBlocks;
            if (setSize.ShowDialog(this) == DialogResult.OK)
            {
                _sizeOfBinBlocks = setSize.CurrentSize;
            }
        }

        /// <summary>
        /// Picks a name through the save dialog and opens it as a tab; a new file is empty and is
        /// written only when saved.
        /// </summary>
        private void mnuFileNewFile_Click(object sender, EventArgs e)
        {
            saveFileDialogSaveFileAs.DefaultExt = ".asm";
            saveFileDialogSaveFileAs.Filter = "Assembly File|*.asm|Text File|*.txt|Library Files|*.lib|Document Files|*.doc|All Files|*.*";
            if (saveFileDialogSaveFileAs.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                AddFileToWorkspace(saveFileDialogSaveFileAs.FileName, false);
            }
        }

        private void mnuFileNewSolution_Click(object sender, EventArgs e)
        {

        }

        private void SolutionToolStripMenuItem1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Restores size, location and state only after a previous SaveWindowPosition set
        /// HasDefaults; Manual placement overrides the designer's CenterScreen. Called from Load.
        /// </summary>
        void RestoreWindowPosition()
        {
            if (Settings.Default.HasDefaults)
            {
                WindowState = Settings.Default.WindowState;
                StartPosition = FormStartPosition.Manual;
                Location = Settings.Default.Location;
                Size = Settings.Default.Size;
            }
        }

        /// <summary>
        /// When the window is maximised or minimised, RestoreBounds supplies the normal size and
        /// position, so the next launch restores a usable window.
        /// </summary>
        void SaveWindowPosition()
        {
            Settings.Default.WindowState = WindowState;
            if (WindowState == System.Windows.Forms.FormWindowState.Normal)
            {
                Settings.Default.Location = Location;
                Settings.Default.Size = Size;
            }
            else
            {
                Settings.Default.Location = RestoreBounds.Location;
                Settings.Default.Size = RestoreBounds.Size;
            }
            Settings.Default.HasDefaults = true;
            Settings.Default.Save();
        }

        private DialogResult CheckFilesChangedSave()
        {
            return DialogResult.No;
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            RestoreWindowPosition();
        }

        /// <summary>
        /// Shuts down any debug session, then stores the window position.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            ShutDownDebugging();
            SaveWindowPosition();
        }

        private void convertSTXToRawBinaryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmConvertSTXtoRawBinary frmStxc = new frmConvertSTXtoRawBinary();
            frmStxc.ShowDialog();
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Forwards to Close File, which closes the selected tab.
            closeFileToolStripMenuItem_Click(sender, e);
        }

        private void sourceIsFromWhimsicalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sourceIsFromWhimsical = sourceIsFromWhimsicalToolStripMenuItem.Checked;
        }

        /// <summary>
        /// Opens the project's folder in Explorer; the path is quoted so spaces survive. Disposing
        /// the Process object after Start does not close Explorer.
        /// </summary>
        private void openOutputFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openProjectFile != "")
            {
                string path = System.IO.Path.GetDirectoryName(openProjectFile);
                if (Directory.Exists(path))
                {
                    using (var process = new System.Diagnostics.Process
                    {
                        StartInfo = new System.Diagnostics.ProcessStartInfo
                        {
                            //open the output folder in Explorer
                            FileName = "explorer.exe",
                            Arguments = "\"" + path + "\"",
                        }
                    })
                    {
                        process.Start();
                    }
                }
                
            }
        }

        /// <summary>
        /// Enables the project-dependent items only while a project is open; Open, New, the recent
        /// list and the workspace items are not touched.
        /// </summary>
        private void mnuProject_DropDownOpening(object sender, EventArgs e)
        {
            if (openProjectFile != "")
            {
                openOutputFolderToolStripMenuItem.Enabled = true;
                mnuProjectEdit.Enabled = true;
                mnuProjectSave.Enabled = true;
                mnuProjectClose.Enabled = true;
                saveAsToolStripMenuItem.Enabled = true;
                openOutputFolderToolStripMenuItem.Enabled = true;
                mnuProjectBuild.Enabled = true;
                mnuProjectStopBuild.Enabled = true;
            }
            else
            {
                openOutputFolderToolStripMenuItem.Enabled = false;
                mnuProjectEdit.Enabled = false;
                mnuProjectSave.Enabled = false;
                mnuProjectClose.Enabled = false;
                saveAsToolStripMenuItem.Enabled = false;
                openOutputFolderToolStripMenuItem.Enabled = false;
                mnuProjectBuild.Enabled = false;
                mnuProjectStopBuild.Enabled = false;
            }
        }
    }
}
