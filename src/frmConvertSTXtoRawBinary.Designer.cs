namespace _680xAssembler {
    partial class frmConvertSTXtoRawBinary {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.textBoxFileToConvert = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxLowestAddress = new System.Windows.Forms.TextBox();
            this.textBoxHighestAddress = new System.Windows.Forms.TextBox();
            this.listViewGaps = new System.Windows.Forms.ListView();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.openFileDialogSTX = new System.Windows.Forms.OpenFileDialog();
            this.columnHeaderRange = new System.Windows.Forms.ColumnHeader();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBoxFileToConvert
            // 
            this.textBoxFileToConvert.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFileToConvert.Location = new System.Drawing.Point(114, 29);
            this.textBoxFileToConvert.Name = "textBoxFileToConvert";
            this.textBoxFileToConvert.Size = new System.Drawing.Size(293, 20);
            this.textBoxFileToConvert.TabIndex = 0;
            this.textBoxFileToConvert.Leave += new System.EventHandler(this.textBoxFileToConvert_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "STX file to convert";
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowse.Location = new System.Drawing.Point(424, 28);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(36, 23);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Text = "...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "lowest address";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 90);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(81, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "highest address";
            // 
            // textBoxLowestAddress
            // 
            this.textBoxLowestAddress.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxLowestAddress.Location = new System.Drawing.Point(114, 69);
            this.textBoxLowestAddress.Name = "textBoxLowestAddress";
            this.textBoxLowestAddress.ReadOnly = true;
            this.textBoxLowestAddress.Size = new System.Drawing.Size(53, 13);
            this.textBoxLowestAddress.TabIndex = 5;
            this.textBoxLowestAddress.TabStop = false;
            // 
            // textBoxHighestAddress
            // 
            this.textBoxHighestAddress.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxHighestAddress.Location = new System.Drawing.Point(114, 91);
            this.textBoxHighestAddress.Name = "textBoxHighestAddress";
            this.textBoxHighestAddress.ReadOnly = true;
            this.textBoxHighestAddress.Size = new System.Drawing.Size(53, 13);
            this.textBoxHighestAddress.TabIndex = 6;
            this.textBoxHighestAddress.TabStop = false;
            // 
            // listViewGaps
            // 
            this.listViewGaps.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewGaps.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderRange});
            this.listViewGaps.FullRowSelect = true;
            this.listViewGaps.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewGaps.HideSelection = false;
            this.listViewGaps.Location = new System.Drawing.Point(219, 63);
            this.listViewGaps.Name = "listViewGaps";
            this.listViewGaps.Size = new System.Drawing.Size(121, 97);
            this.listViewGaps.TabIndex = 7;
            this.listViewGaps.TabStop = false;
            this.listViewGaps.UseCompatibleStateImageBehavior = false;
            this.listViewGaps.View = System.Windows.Forms.View.Details;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(179, 63);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(30, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "gaps";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(385, 105);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(385, 134);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // columnHeaderRange
            // 
            this.columnHeaderRange.Text = "    Range";
            this.columnHeaderRange.Width = 100;
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(20, 144);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(193, 13);
            this.textBox1.TabIndex = 9;
            this.textBox1.Text = "The gaps will be filled with the byte $FF";
            // 
            // frmConvertSTXtoRawBinary
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(466, 180);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.listViewGaps);
            this.Controls.Add(this.textBoxHighestAddress);
            this.Controls.Add(this.textBoxLowestAddress);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxFileToConvert);
            this.Name = "frmConvertSTXtoRawBinary";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Convert STX to Raw Binary";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox textBoxFileToConvert;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxLowestAddress;
        private System.Windows.Forms.TextBox textBoxHighestAddress;
        private System.Windows.Forms.ListView listViewGaps;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.OpenFileDialog openFileDialogSTX;
        private System.Windows.Forms.ColumnHeader columnHeaderRange;
        private System.Windows.Forms.TextBox textBox1;
    }
}
