/*
 * The dialog holds seven strings, each property reading and writing the Text of one text box built
 * by InitializeComponent, so a caller sets them before showing the dialog and reads them back
 * after it closes. OK and Cancel close it with the matching DialogResult, and Enter and Escape
 * press them. Nothing is checked, so any text, empty included, passes through unchanged.
 */
using System;
using System.Windows.Forms;

namespace _680xAssembler
{
    /// <summary>
    /// Debug setup: the emulator and how it is booted, and the project type and command line.
    /// </summary>
    public partial class DebugSetupDialog : Form
    {
        public DebugSetupDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null assigned here reads back as an empty string, since a TextBox stores no null Text.
        /// </summary>
        public string EmulationConfigFile
        {
            get { return textBoxConfigFile.Text; }
            set { textBoxConfigFile.Text = value; }
        }

        public string EmulationBootCommand
        {
            get { return textBoxBootCommand.Text; }
            set { textBoxBootCommand.Text = value; }
        }

        public string EmulationDateTimePrompt
        {
            get { return textBoxDateTimePrompt.Text; }
            set { textBoxDateTimePrompt.Text = value; }
        }

        public string EmulationDateTimeFormat
        {
            get { return textBoxDateTimeFormat.Text; }
            set { textBoxDateTimeFormat.Text = value; }
        }

        public string EmulatorWithPath
        {
            get { return textBoxEmulatorWithPath.Text; }
            set { textBoxEmulatorWithPath.Text = value; }
        }

        public string ProjectType
        {
            get { return textBoxProjectType.Text; }
            set { textBoxProjectType.Text = value; }
        }

        public string CommandLine
        {
            get { return textBoxCommandLine.Text; }
            set { textBoxCommandLine.Text = value; }
        }
    }
}
