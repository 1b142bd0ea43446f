/*
 * Holds a project's options in a Workspace and lets the user edit some of them in a modal dialog.
 * The dialog gets only a workspace name; on Load it asks the main form to load that workspace and
 * copies each option into its controls. OK copies the controls back into the same Workspace object
 * and returns DialogResult.OK. The dialog writes nothing to disk, so the caller reads the public
 * workspace field after ShowDialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace _680xAssembler
{
    /// <summary>
    /// Fields not set by the initializers below keep C# defaults: false, 0 or null.
    /// </summary>
    public class Workspace
    {
        public Workspace()
        {
            // A new instance starts with an empty list rather than null.
            breakpoints = new List<int>();
        }

        public List<int> breakpoints;
        // stored options
        public string projectType;
        public string commandLine;
        public bool dumpSymbols;
        public bool listingFile;
        public bool objectFile;
        public bool upperCaseOnly;
        public bool os9Mode;
        /// <summary>
        /// The dialog only ever writes 6800 or 6809 here.
        /// </summary>
        public int processorFlag = 6800;
        public bool sourceIsFromWhimsical;
        public int sizeOfBinBlocks;
        public string configFile;
        public string bootCommand;
        public string datetimePrompt;
        public string datetimeFormat;
        public bool useSpacesForTabs;
        public int spacesPerTab;
        public int symbolSize;
    }

    public partial class frmProjectEdit : Form
    {
        /// <summary>
        /// Only the name is stored; loading waits for Load, which needs Program._mainForm already
        /// set.
        /// </summary>
        public frmProjectEdit(string _workspaceName)
        {
            InitializeComponent();
            this.workspaceName = _workspaceName;
        }

        private void frmProjectEdit_Load(object sender, EventArgs e)
        {
            bool allFilesFound = false;
            // allFilesFound is not used here. The returned object replaces the field's initial
            // instance, and OK later edits this loaded one.
            workspace = Program._mainForm.LoadWorkspace(workspaceName, out allFilesFound);

            // Any value other than 6800 shows as 6809. Saving then writes 6809.
            if (workspace.processorFlag == 6800)
            {
                this.radioButton6800.Checked = true;
            }
            else
            {
                this.radioButton6809.Checked = true;
            }

            if (workspace.dumpSymbols)
            {
                this.checkBoxDumpSymbols.Checked = true;
            }
            else
            {
                this.checkBoxDumpSymbols.Checked = false;
            }

            if (workspace.listingFile)
            {
                this.checkBoxListingFile.Checked = true;
            }
            else
            {
                this.checkBoxListingFile.Checked = false;
            }

            if (workspace.objectFile)
            {
                this.checkBoxObjectFile.Checked = true;
            }
            else
            {
                this.checkBoxObjectFile.Checked = false;
            }

            if (workspace.upperCaseOnly)
            {
                this.checkBoxUpperCaseOnly.Checked = true;
            }
            else
            {
                this.checkBoxUpperCaseOnly.Checked = false;
            }

            if (workspace.os9Mode)
            {
                this.checkBoxOS9Module.Checked = true;
            }
            else
            {
                this.checkBoxOS9Module.Checked = false;
            }

            // Both radio buttons share groupBoxTabs, so checking one would clear the other anyway;
            // both are set explicitly.
            if(workspace.useSpacesForTabs)
            {
                this.radioButtonInsertSpaces.Checked = true;
                this.radioButtonKeepTabs.Checked = false;
            }
            else
            {
                this.radioButtonKeepTabs.Checked = true;
                this.radioButtonInsertSpaces.Checked = false;
            }
            // Unset counts show as "0", since int fields default to zero.
            this.textBoxTabSize.Text = workspace.spacesPerTab.ToString();
            this.textBoxSymbolSize.Text = workspace.symbolSize.ToString();
        }

        /// <summary>
        /// Updates only the options shown on the form. Fields such as commandLine, configFile and
        /// breakpoints keep the values loaded in Load.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (this.radioButton6800.Checked)
            {
                workspace.processorFlag = 6800;
            }
            else
            {
                workspace.processorFlag = 6809;
            }

            if (this.checkBoxDumpSymbols.Checked)
            {
                workspace.dumpSymbols = true;
            }
            else
            {
                workspace.dumpSymbols = false;
            }

            if (this.checkBoxListingFile.Checked)
            {
                workspace.listingFile = true;
            }
            else
            {
                workspace.listingFile = false;
            }

            if (this.checkBoxObjectFile.Checked)
            {
                workspace.objectFile = true;
            }
            else
            {
                workspace.objectFile = false;
            }

            if (this.checkBoxUpperCaseOnly.Checked)
            {
                workspace.upperCaseOnly = true;
            }
            else
            {
                workspace.upperCaseOnly = false;
            }

            if (this.checkBoxOS9Module.Checked)
            {
                workspace.os9Mode = true;
            }
            else
            {
                workspace.os9Mode = false;
            }

            if(radioButtonInsertSpaces.Checked)
            {
                workspace.useSpacesForTabs = true;
            }
            else
            {
                workspace.useSpacesForTabs = false;
            }

            int num;
            // Text that is not an integer, such as "" or "abc", falls back to 4. Any integer that
            // parses is stored unchanged, for example "0" or "-2".
            if (!int.TryParse(this.textBoxTabSize.Text, out num))
            {
                num = 4;
            }
            workspace.spacesPerTab = num;

            int sym;
            // Falls back to 8 the same way, so "x" gives 8 and "12" gives 12.
            if (!int.TryParse(this.textBoxSymbolSize.Text, out sym))
            {
                sym = 8;
            }
            workspace.symbolSize = sym;

            // Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The button already has DialogResult.Cancel from the designer. The workspace field
            // still holds the values from Load, with no edits copied in.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        
    }
}
