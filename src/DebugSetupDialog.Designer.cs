namespace _680xAssembler
{
    partial class DebugSetupDialog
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
            this.labelConfigFile = new System.Windows.Forms.Label();
            this.textBoxConfigFile = new System.Windows.Forms.TextBox();
            this.labelBootCommand = new System.Windows.Forms.Label();
            this.textBoxBootCommand = new System.Windows.Forms.TextBox();
            this.labelDateTimePrompt = new System.Windows.Forms.Label();
            this.textBoxDateTimePrompt = new System.Windows.Forms.TextBox();
            this.labelDateTimeFormat = new System.Windows.Forms.Label();
            this.textBoxDateTimeFormat = new System.Windows.Forms.TextBox();
            this.labelEmulatorWithPath = new System.Windows.Forms.Label();
            this.textBoxEmulatorWithPath = new System.Windows.Forms.TextBox();
            this.labelProjectType = new System.Windows.Forms.Label();
            this.textBoxProjectType = new System.Windows.Forms.TextBox();
            this.labelCommandLine = new System.Windows.Forms.Label();
            this.textBoxCommandLine = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelConfigFile
            // 
            this.labelConfigFile.AutoSize = true;
            this.labelConfigFile.Location = new System.Drawing.Point(12, 17);
            this.labelConfigFile.Name = "labelConfigFile";
            this.labelConfigFile.Text = "Config file:";
            // 
            // textBoxConfigFile
            // 
            this.textBoxConfigFile.Location = new System.Drawing.Point(110, 14);
            this.textBoxConfigFile.Name = "textBoxConfigFile";
            this.textBoxConfigFile.Size = new System.Drawing.Size(360, 20);
            this.textBoxConfigFile.TabIndex = 0;
            // 
            // labelBootCommand
            // 
            this.labelBootCommand.AutoSize = true;
            this.labelBootCommand.Location = new System.Drawing.Point(12, 45);
            this.labelBootCommand.Name = "labelBootCommand";
            this.labelBootCommand.Text = "Boot command:";
            // 
            // textBoxBootCommand
            // 
            this.textBoxBootCommand.Location = new System.Drawing.Point(110, 42);
            this.textBoxBootCommand.Name = "textBoxBootCommand";
            this.textBoxBootCommand.Size = new System.Drawing.Size(360, 20);
            this.textBoxBootCommand.TabIndex = 1;
            // 
            // labelDateTimePrompt
            // 
            this.labelDateTimePrompt.AutoSize = true;
            this.labelDateTimePrompt.Location = new System.Drawing.Point(12, 73);
            this.labelDateTimePrompt.Name = "labelDateTimePrompt";
            this.labelDateTimePrompt.Text = "Date prompt:";
            // 
            // textBoxDateTimePrompt
            // 
            this.textBoxDateTimePrompt.Location = new System.Drawing.Point(110, 70);
            this.textBoxDateTimePrompt.Name = "textBoxDateTimePrompt";
            this.textBoxDateTimePrompt.Size = new System.Drawing.Size(360, 20);
            this.textBoxDateTimePrompt.TabIndex = 2;
            // 
            // labelDateTimeFormat
            // 
            this.labelDateTimeFormat.AutoSize = true;
            this.labelDateTimeFormat.Location = new System.Drawing.Point(12, 101);
            this.labelDateTimeFormat.Name = "labelDateTimeFormat";
            this.labelDateTimeFormat.Text = "Date format:";
            // 
            // textBoxDateTimeFormat
            // 
            this.textBoxDateTimeFormat.Location = new System.Drawing.Point(110, 98);
            this.textBoxDateTimeFormat.Name = "textBoxDateTimeFormat";
            this.textBoxDateTimeFormat.Size = new System.Drawing.Size(360, 20);
            this.textBoxDateTimeFormat.TabIndex = 3;
            // 
            // labelEmulatorWithPath
            // 
            this.labelEmulatorWithPath.AutoSize = true;
            this.labelEmulatorWithPath.Location = new System.Drawing.Point(12, 129);
            this.labelEmulatorWithPath.Name = "labelEmulatorWithPath";
            this.labelEmulatorWithPath.Text = "Emulator:";
            // 
            // textBoxEmulatorWithPath
            // 
            this.textBoxEmulatorWithPath.Location = new System.Drawing.Point(110, 126);
            this.textBoxEmulatorWithPath.Name = "textBoxEmulatorWithPath";
            this.textBoxEmulatorWithPath.Size = new System.Drawing.Size(360, 20);
            this.textBoxEmulatorWithPath.TabIndex = 4;
            // 
            // labelProjectType
            // 
            this.labelProjectType.AutoSize = true;
            this.labelProjectType.Location = new System.Drawing.Point(12, 157);
            this.labelProjectType.Name = "labelProjectType";
            this.labelProjectType.Text = "Project type:";
            // 
            // textBoxProjectType
            // 
            this.textBoxProjectType.Location = new System.Drawing.Point(110, 154);
            this.textBoxProjectType.Name = "textBoxProjectType";
            this.textBoxProjectType.Size = new System.Drawing.Size(360, 20);
            this.textBoxProjectType.TabIndex = 5;
            // 
            // labelCommandLine
            // 
            this.labelCommandLine.AutoSize = true;
            this.labelCommandLine.Location = new System.Drawing.Point(12, 185);
            this.labelCommandLine.Name = "labelCommandLine";
            this.labelCommandLine.Text = "Command line:";
            // 
            // textBoxCommandLine
            // 
            this.textBoxCommandLine.Location = new System.Drawing.Point(110, 182);
            this.textBoxCommandLine.Name = "textBoxCommandLine";
            this.textBoxCommandLine.Size = new System.Drawing.Size(360, 20);
            this.textBoxCommandLine.TabIndex = 6;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(314, 216);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(395, 216);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "Cancel";
            // 
            // DebugSetupDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(484, 251);
            this.Controls.Add(this.labelConfigFile);
            this.Controls.Add(this.textBoxConfigFile);
            this.Controls.Add(this.labelBootCommand);
            this.Controls.Add(this.textBoxBootCommand);
            this.Controls.Add(this.labelDateTimePrompt);
            this.Controls.Add(this.textBoxDateTimePrompt);
            this.Controls.Add(this.labelDateTimeFormat);
            this.Controls.Add(this.textBoxDateTimeFormat);
            this.Controls.Add(this.labelEmulatorWithPath);
            this.Controls.Add(this.textBoxEmulatorWithPath);
            this.Controls.Add(this.labelProjectType);
            this.Controls.Add(this.textBoxProjectType);
            this.Controls.Add(this.labelCommandLine);
            this.Controls.Add(this.textBoxCommandLine);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DebugSetupDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Debug Setup";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelConfigFile;
        private System.Windows.Forms.TextBox textBoxConfigFile;
        private System.Windows.Forms.Label labelBootCommand;
        private System.Windows.Forms.TextBox textBoxBootCommand;
        private System.Windows.Forms.Label labelDateTimePrompt;
        private System.Windows.Forms.TextBox textBoxDateTimePrompt;
        private System.Windows.Forms.Label labelDateTimeFormat;
        private System.Windows.Forms.TextBox textBoxDateTimeFormat;
        private System.Windows.Forms.Label labelEmulatorWithPath;
        private System.Windows.Forms.TextBox textBoxEmulatorWithPath;
        private System.Windows.Forms.Label labelProjectType;
        private System.Windows.Forms.TextBox textBoxProjectType;
        private System.Windows.Forms.Label labelCommandLine;
        private System.Windows.Forms.TextBox textBoxCommandLine;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
