namespace OBROTRA.SAFTPT.Forms
{
    partial class frmSelectFile
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            this.btnSeletecFolder = new System.Windows.Forms.Button();
            this.btnFileFromBrowser = new System.Windows.Forms.Button();
            this.myFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.txtPathFolder = new System.Windows.Forms.TextBox();
            this.uOptionGetFile = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            ((System.ComponentModel.ISupportInitialize)(this.uOptionGetFile)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSeletecFolder
            // 
            this.btnSeletecFolder.Location = new System.Drawing.Point(239, 239);
            this.btnSeletecFolder.Name = "btnSeletecFolder";
            this.btnSeletecFolder.Size = new System.Drawing.Size(212, 23);
            this.btnSeletecFolder.TabIndex = 0;
            this.btnSeletecFolder.Text = "Seleccionar pasta do ficheiro de licença ";
            this.btnSeletecFolder.UseVisualStyleBackColor = true;
            this.btnSeletecFolder.Visible = false;
            this.btnSeletecFolder.Click += new System.EventHandler(this.btnSeletecFolder_Click);
            // 
            // btnFileFromBrowser
            // 
            this.btnFileFromBrowser.Location = new System.Drawing.Point(12, 239);
            this.btnFileFromBrowser.Name = "btnFileFromBrowser";
            this.btnFileFromBrowser.Size = new System.Drawing.Size(221, 23);
            this.btnFileFromBrowser.TabIndex = 1;
            this.btnFileFromBrowser.Text = "Descarregar ficheiro de licença do servidor";
            this.btnFileFromBrowser.UseVisualStyleBackColor = true;
            this.btnFileFromBrowser.Visible = false;
            this.btnFileFromBrowser.Click += new System.EventHandler(this.btnFileFromBrowser_Click);
            // 
            // myFolderBrowserDialog
            // 
            this.myFolderBrowserDialog.ShowNewFolderButton = false;
            // 
            // btnSearch
            // 
            this.btnSearch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSearch.Enabled = false;
            this.btnSearch.Location = new System.Drawing.Point(293, 107);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 23);
            this.btnSearch.TabIndex = 5;
            this.btnSearch.Text = "Procurar";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnOK
            // 
            this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOK.Location = new System.Drawing.Point(210, 170);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // button2
            // 
            this.button2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button2.Location = new System.Drawing.Point(293, 170);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 7;
            this.button2.Text = "Cancelar";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.SystemColors.Control;
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox2.Location = new System.Drawing.Point(21, 6);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(336, 45);
            this.textBox2.TabIndex = 8;
            this.textBox2.Text = "Este módulo não está licenciado para a Empresa que seleccionou. Se já aquiriu uma licença para a nova versão, então seleccione uma das opções:";
            // 
            // txtPathFolder
            // 
            this.txtPathFolder.Enabled = false;
            this.txtPathFolder.Location = new System.Drawing.Point(40, 110);
            this.txtPathFolder.Name = "txtPathFolder";
            this.txtPathFolder.Size = new System.Drawing.Size(247, 20);
            this.txtPathFolder.TabIndex = 9;
            // 
            // uOptionGetFile
            // 
            this.uOptionGetFile.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem1.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem1.DataValue = 0;
            valueListItem1.DisplayText = "Descarregar o ficheiro de licença do servidor da Fensatia.";
            valueListItem2.DataValue = 1;
            valueListItem2.DisplayText = "Seleccionar a pasta onde se encontra o ficheiro de licença.";
            this.uOptionGetFile.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.uOptionGetFile.ItemSpacingVertical = 5;
            this.uOptionGetFile.Location = new System.Drawing.Point(21, 57);
            this.uOptionGetFile.Name = "uOptionGetFile";
            this.uOptionGetFile.Size = new System.Drawing.Size(347, 44);
            this.uOptionGetFile.TabIndex = 10;
            this.uOptionGetFile.ValueChanged += new System.EventHandler(this.uOptionGetFile_ValueChanged);
            // 
            // frmSelectFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(388, 224);
            this.Controls.Add(this.uOptionGetFile);
            this.Controls.Add(this.txtPathFolder);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.btnFileFromBrowser);
            this.Controls.Add(this.btnSeletecFolder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "frmSelectFile";
            this.Text = "Selecção do ficheiro de licença:";
            ((System.ComponentModel.ISupportInitialize)(this.uOptionGetFile)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnSeletecFolder;
        private System.Windows.Forms.Button btnFileFromBrowser;
        private System.Windows.Forms.FolderBrowserDialog myFolderBrowserDialog;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox txtPathFolder;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet uOptionGetFile;
    }
}
