namespace _680xAssembler
{
    partial class frmProjectEdit
    {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxProcessor = new System.Windows.Forms.GroupBox();
            this.radioButton6809 = new System.Windows.Forms.RadioButton();
            this.radioButton6800 = new System.Windows.Forms.RadioButton();
            this.checkBoxUpperCaseOnly = new System.Windows.Forms.CheckBox();
            this.groupBoxOutput = new System.Windows.Forms.GroupBox();
            this.checkBoxDumpSymbols = new System.Windows.Forms.CheckBox();
            this.checkBoxObjectFile = new System.Windows.Forms.CheckBox();
            this.checkBoxListingFile = new System.Windows.Forms.CheckBox();
            this.checkBoxOS9Module = new System.Windows.Forms.CheckBox();
            this.groupBoxTabs = new System.Windows.Forms.GroupBox();
            this.radioButtonKeepTabs = new System.Windows.Forms.RadioButton();
            this.radioButtonInsertSpaces = new System.Windows.Forms.RadioButton();
            this.textBoxTabSize = new System.Windows.Forms.TextBox();
            this.labelTabSize = new System.Windows.Forms.Label();
            this.labelSymbolSize = new System.Windows.Forms.Label();
            this.textBoxSymbolSize = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxProcessor.SuspendLayout();
            this.groupBoxOutput.SuspendLayout();
            this.groupBoxTabs.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxProcessor
            // 
            this.groupBoxProcessor.Controls.Add(this.radioButton6809);
            this.groupBoxProcessor.Controls.Add(this.radioButton6800);
            this.groupBoxProcessor.Location = new System.Drawing.Point(19, 24);
            this.groupBoxProcessor.Name = "groupBoxProcessor";
            this.groupBoxProcessor.Size = new System.Drawing.Size(200, 87);
            this.groupBoxProcessor.TabIndex = 0;
            this.groupBoxProcessor.TabStop = false;
            this.groupBoxProcessor.Text = "Target Processor";
            // 
            // radioButton6809
            // 
            this.radioButton6809.AutoSize = true;
            this.radioButton6809.Location = new System.Drawing.Point(39, 55);
            this.radioButton6809.Name = "radioButton6809";
            this.radioButton6809.Size = new System.Drawing.Size(49, 17);
            this.radioButton6809.TabIndex = 1;
            this.radioButton6809.TabStop = true;
            this.radioButton6809.Text = "6809";
            this.radioButton6809.UseVisualStyleBackColor = true;
            // 
            // radioButton6800
            // 
            this.radioButton6800.AutoSize = true;
            this.radioButton6800.Location = new System.Drawing.Point(39, 30);
            this.radioButton6800.Name = "radioButton6800";
            this.radioButton6800.Size = new System.Drawing.Size(49, 17);
            this.radioButton6800.TabIndex = 0;
            this.radioButton6800.TabStop = true;
            this.radioButton6800.Text = "6800";
            this.radioButton6800.UseVisualStyleBackColor = true;
            // 
            // checkBoxUpperCaseOnly
            // 
            this.checkBoxUpperCaseOnly.AutoSize = true;
            this.checkBoxUpperCaseOnly.Location = new System.Drawing.Point(246, 55);
            this.checkBoxUpperCaseOnly.Name = "checkBoxUpperCaseOnly";
            this.checkBoxUpperCaseOnly.Size = new System.Drawing.Size(106, 17);
            this.checkBoxUpperCaseOnly.TabIndex = 1;
            this.checkBoxUpperCaseOnly.Text = "Upper Case Only";
            this.checkBoxUpperCaseOnly.UseVisualStyleBackColor = true;
            // 
            // groupBoxOutput
            // 
            this.groupBoxOutput.Controls.Add(this.checkBoxDumpSymbols);
            this.groupBoxOutput.Controls.Add(this.checkBoxObjectFile);
            this.groupBoxOutput.Controls.Add(this.checkBoxListingFile);
            this.groupBoxOutput.Location = new System.Drawing.Point(19, 137);
            this.groupBoxOutput.Name = "groupBoxOutput";
            this.groupBoxOutput.Size = new System.Drawing.Size(200, 122);
            this.groupBoxOutput.TabIndex = 2;
            this.groupBoxOutput.TabStop = false;
            this.groupBoxOutput.Text = "Output";
            // 
            // checkBoxDumpSymbols
            // 
            this.checkBoxDumpSymbols.AutoSize = true;
            this.checkBoxDumpSymbols.Location = new System.Drawing.Point(39, 88);
            this.checkBoxDumpSymbols.Name = "checkBoxDumpSymbols";
            this.checkBoxDumpSymbols.Size = new System.Drawing.Size(96, 17);
            this.checkBoxDumpSymbols.TabIndex = 2;
            this.checkBoxDumpSymbols.Text = "Dump Symbols";
            this.checkBoxDumpSymbols.UseVisualStyleBackColor = true;
            // 
            // checkBoxObjectFile
            // 
            this.checkBoxObjectFile.AutoSize = true;
            this.checkBoxObjectFile.Location = new System.Drawing.Point(39, 59);
            this.checkBoxObjectFile.Name = "checkBoxObjectFile";
            this.checkBoxObjectFile.Size = new System.Drawing.Size(76, 17);
            this.checkBoxObjectFile.TabIndex = 1;
            this.checkBoxObjectFile.Text = "Object File";
            this.checkBoxObjectFile.UseVisualStyleBackColor = true;
            // 
            // checkBoxListingFile
            // 
            this.checkBoxListingFile.AutoSize = true;
            this.checkBoxListingFile.Location = new System.Drawing.Point(39, 32);
            this.checkBoxListingFile.Name = "checkBoxListingFile";
            this.checkBoxListingFile.Size = new System.Drawing.Size(75, 17);
            this.checkBoxListingFile.TabIndex = 0;
            this.checkBoxListingFile.Text = "Listing File";
            this.checkBoxListingFile.UseVisualStyleBackColor = true;
            // 
            // checkBoxOS9Module
            // 
            this.checkBoxOS9Module.AutoSize = true;
            this.checkBoxOS9Module.Location = new System.Drawing.Point(246, 30);
            this.checkBoxOS9Module.Name = "checkBoxOS9Module";
            this.checkBoxOS9Module.Size = new System.Drawing.Size(84, 17);
            this.checkBoxOS9Module.TabIndex = 3;
            this.checkBoxOS9Module.Text = "OS9 module";
            this.checkBoxOS9Module.UseVisualStyleBackColor = true;
            // 
            // groupBoxTabs
            // 
            this.groupBoxTabs.Controls.Add(this.radioButtonKeepTabs);
            this.groupBoxTabs.Controls.Add(this.radioButtonInsertSpaces);
            this.groupBoxTabs.Controls.Add(this.textBoxTabSize);
            this.groupBoxTabs.Controls.Add(this.labelTabSize);
            this.groupBoxTabs.Location = new System.Drawing.Point(243, 141);
            this.groupBoxTabs.Name = "groupBoxTabs";
            this.groupBoxTabs.Size = new System.Drawing.Size(217, 118);
            this.groupBoxTabs.TabIndex = 4;
            this.groupBoxTabs.TabStop = false;
            this.groupBoxTabs.Text = "Tabs";
            // 
            // radioButtonKeepTabs
            // 
            this.radioButtonKeepTabs.AutoSize = true;
            this.radioButtonKeepTabs.Location = new System.Drawing.Point(43, 88);
            this.radioButtonKeepTabs.Name = "radioButtonKeepTabs";
            this.radioButtonKeepTabs.Size = new System.Drawing.Size(77, 17);
            this.radioButtonKeepTabs.TabIndex = 3;
            this.radioButtonKeepTabs.TabStop = true;
            this.radioButtonKeepTabs.Text = "Keep Tabs";
            this.radioButtonKeepTabs.UseVisualStyleBackColor = true;
            // 
            // radioButtonInsertSpaces
            // 
            this.radioButtonInsertSpaces.AutoSize = true;
            this.radioButtonInsertSpaces.Location = new System.Drawing.Point(43, 59);
            this.radioButtonInsertSpaces.Name = "radioButtonInsertSpaces";
            this.radioButtonInsertSpaces.Size = new System.Drawing.Size(90, 17);
            this.radioButtonInsertSpaces.TabIndex = 2;
            this.radioButtonInsertSpaces.TabStop = true;
            this.radioButtonInsertSpaces.Text = "Insert Spaces";
            this.radioButtonInsertSpaces.UseVisualStyleBackColor = true;
            // 
            // textBoxTabSize
            // 
            this.textBoxTabSize.Location = new System.Drawing.Point(89, 30);
            this.textBoxTabSize.Name = "textBoxTabSize";
            this.textBoxTabSize.Size = new System.Drawing.Size(39, 20);
            this.textBoxTabSize.TabIndex = 1;
            // 
            // labelTabSize
            // 
            this.labelTabSize.AutoSize = true;
            this.labelTabSize.Location = new System.Drawing.Point(31, 34);
            this.labelTabSize.Name = "labelTabSize";
            this.labelTabSize.Size = new System.Drawing.Size(49, 13);
            this.labelTabSize.TabIndex = 0;
            this.labelTabSize.Text = "Tab Size";
            // 
            // labelSymbolSize
            // 
            this.labelSymbolSize.AutoSize = true;
            this.labelSymbolSize.Location = new System.Drawing.Point(243, 94);
            this.labelSymbolSize.Name = "labelSymbolSize";
            this.labelSymbolSize.Size = new System.Drawing.Size(64, 13);
            this.labelSymbolSize.TabIndex = 5;
            this.labelSymbolSize.Text = "Symbol Size";
            // 
            // textBoxSymbolSize
            // 
            this.textBoxSymbolSize.Location = new System.Drawing.Point(313, 91);
            this.textBoxSymbolSize.Name = "textBoxSymbolSize";
            this.textBoxSymbolSize.Size = new System.Drawing.Size(36, 20);
            this.textBoxSymbolSize.TabIndex = 6;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(385, 24);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(385, 65);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // frmProjectEdit
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(480, 279);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxSymbolSize);
            this.Controls.Add(this.labelSymbolSize);
            this.Controls.Add(this.groupBoxTabs);
            this.Controls.Add(this.checkBoxOS9Module);
            this.Controls.Add(this.checkBoxUpperCaseOnly);
            this.Controls.Add(this.groupBoxOutput);
            this.Controls.Add(this.groupBoxProcessor);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProjectEdit";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Project Edit";
            this.Load += new System.EventHandler(this.frmProjectEdit_Load);
            this.groupBoxProcessor.ResumeLayout(false);
            this.groupBoxProcessor.PerformLayout();
            this.groupBoxOutput.ResumeLayout(false);
            this.groupBoxOutput.PerformLayout();
            this.groupBoxTabs.ResumeLayout(false);
            this.groupBoxTabs.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxProcessor;
        private System.Windows.Forms.RadioButton radioButton6809;
        private System.Windows.Forms.RadioButton radioButton6800;
        private System.Windows.Forms.CheckBox checkBoxUpperCaseOnly;
        private System.Windows.Forms.GroupBox groupBoxOutput;
        private System.Windows.Forms.CheckBox checkBoxDumpSymbols;
        private System.Windows.Forms.CheckBox checkBoxObjectFile;
        private System.Windows.Forms.CheckBox checkBoxListingFile;
        private System.Windows.Forms.CheckBox checkBoxOS9Module;
        private System.Windows.Forms.GroupBox groupBoxTabs;
        private System.Windows.Forms.RadioButton radioButtonKeepTabs;
        private System.Windows.Forms.RadioButton radioButtonInsertSpaces;
        private System.Windows.Forms.TextBox textBoxTabSize;
        private System.Windows.Forms.Label labelTabSize;
        private System.Windows.Forms.Label labelSymbolSize;
        private System.Windows.Forms.TextBox textBoxSymbolSize;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        public Workspace workspace = new Workspace();
        private string workspaceName = "";
    }
}
