namespace OBROTRA.Windows.UserControls
{
	partial class ctrlFeedBackUser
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

		#region Component Designer generated code

		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.uPanelFeedBack = new Infragistics.Win.Misc.UltraPanel();
			this.ulblNotes = new Infragistics.Win.Misc.UltraLabel();
			this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			this.rgQuestionType = new DevExpress.XtraEditors.RadioGroup();
			this.utxtNameUser = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.utxtNotes = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ulblEmail = new Infragistics.Win.Misc.UltraLabel();
			this.ulblNameUser = new Infragistics.Win.Misc.UltraLabel();
			this.utxtEmail = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.btnSend = new Infragistics.Win.Misc.UltraButton();
			this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.ultraTabPageControl2.SuspendLayout();
			this.uPanelFeedBack.ClientArea.SuspendLayout();
			this.uPanelFeedBack.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rgQuestionType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.utxtNameUser)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.utxtNotes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.utxtEmail)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
			this.ultraTabControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			this.ultraTabPageControl1.Size = new System.Drawing.Size(420, 337);
			// 
			// ultraTabPageControl2
			// 
			this.ultraTabPageControl2.Controls.Add(this.uPanelFeedBack);
			this.ultraTabPageControl2.Location = new System.Drawing.Point(1, 22);
			this.ultraTabPageControl2.Name = "ultraTabPageControl2";
			this.ultraTabPageControl2.Size = new System.Drawing.Size(420, 337);
			// 
			// uPanelFeedBack
			// 
			this.uPanelFeedBack.ClientArea.Controls.Add(this.ulblNotes);
			this.uPanelFeedBack.ClientArea.Controls.Add(this.ultraGroupBox1);
			this.uPanelFeedBack.ClientArea.Controls.Add(this.utxtNameUser);
			this.uPanelFeedBack.ClientArea.Controls.Add(this.utxtNotes);
			this.uPanelFeedBack.ClientArea.Controls.Add(this.ulblEmail);
			this.uPanelFeedBack.ClientArea.Controls.Add(this.ulblNameUser);
			this.uPanelFeedBack.ClientArea.Controls.Add(this.utxtEmail);
			this.uPanelFeedBack.ClientArea.Controls.Add(this.btnCancel);
			this.uPanelFeedBack.ClientArea.Controls.Add(this.btnSend);
			this.uPanelFeedBack.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uPanelFeedBack.Location = new System.Drawing.Point(0, 0);
			this.uPanelFeedBack.Name = "uPanelFeedBack";
			this.uPanelFeedBack.Size = new System.Drawing.Size(420, 337);
			this.uPanelFeedBack.TabIndex = 0;
			// 
			// ulblNotes
			// 
			this.ulblNotes.Location = new System.Drawing.Point(8, 135);
			this.ulblNotes.Name = "ulblNotes";
			this.ulblNotes.Size = new System.Drawing.Size(40, 12);
			this.ulblNotes.TabIndex = 4;
			this.ulblNotes.Text = "Notas:";
			// 
			// ultraGroupBox1
			// 
			this.ultraGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.ultraGroupBox1.Controls.Add(this.rgQuestionType);
			this.ultraGroupBox1.Location = new System.Drawing.Point(6, 76);
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			this.ultraGroupBox1.Size = new System.Drawing.Size(402, 54);
			this.ultraGroupBox1.TabIndex = 15;
			this.ultraGroupBox1.Text = "Tipo de Questão:";
			// 
			// rgQuestionType
			// 
			this.rgQuestionType.Cursor = System.Windows.Forms.Cursors.Hand;
			this.rgQuestionType.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rgQuestionType.Location = new System.Drawing.Point(3, 16);
			this.rgQuestionType.Name = "rgQuestionType";
			this.rgQuestionType.Properties.Appearance.BackColor = System.Drawing.Color.AliceBlue;
			this.rgQuestionType.Properties.Appearance.Options.UseBackColor = true;
			this.rgQuestionType.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.rgQuestionType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
				new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Suporte"),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Erro"),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(3, "Dúvida"),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(6, "Sugestão"),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(4, "Critica"),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(5, "Outra")});
			this.rgQuestionType.Size = new System.Drawing.Size(396, 35);
			this.rgQuestionType.TabIndex = 11;
			// 
			// utxtNameUser
			// 
			this.utxtNameUser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.utxtNameUser.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.utxtNameUser.Location = new System.Drawing.Point(54, 15);
			this.utxtNameUser.Name = "utxtNameUser";
			this.utxtNameUser.Size = new System.Drawing.Size(354, 21);
			this.utxtNameUser.TabIndex = 12;
			// 
			// utxtNotes
			// 
			this.utxtNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.utxtNotes.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.utxtNotes.Location = new System.Drawing.Point(9, 153);
			this.utxtNotes.Multiline = true;
			this.utxtNotes.Name = "utxtNotes";
			this.utxtNotes.Size = new System.Drawing.Size(399, 139);
			this.utxtNotes.TabIndex = 11;
			// 
			// ulblEmail
			// 
			this.ulblEmail.Location = new System.Drawing.Point(8, 49);
			this.ulblEmail.Name = "ulblEmail";
			this.ulblEmail.Size = new System.Drawing.Size(40, 21);
			this.ulblEmail.TabIndex = 9;
			this.ulblEmail.Text = "E-Mail:";
			// 
			// ulblNameUser
			// 
			this.ulblNameUser.Location = new System.Drawing.Point(1, 19);
			this.ulblNameUser.Name = "ulblNameUser";
			this.ulblNameUser.Size = new System.Drawing.Size(56, 17);
			this.ulblNameUser.TabIndex = 3;
			this.ulblNameUser.Text = "Utilizador:";
			// 
			// utxtEmail
			// 
			this.utxtEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.utxtEmail.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.utxtEmail.Location = new System.Drawing.Point(54, 45);
			this.utxtEmail.Name = "utxtEmail";
			this.utxtEmail.Size = new System.Drawing.Size(354, 21);
			this.utxtEmail.TabIndex = 2;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnCancel.Location = new System.Drawing.Point(333, 298);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 27);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancelar";
			// 
			// btnSend
			// 
			this.btnSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSend.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnSend.Location = new System.Drawing.Point(252, 298);
			this.btnSend.Name = "btnSend";
			this.btnSend.Size = new System.Drawing.Size(75, 27);
			this.btnSend.TabIndex = 0;
			this.btnSend.Text = "Enviar";
			this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
			// 
			// ultraTabControl1
			// 
			this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
			this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraTabControl1.Location = new System.Drawing.Point(0, 0);
			this.ultraTabControl1.Name = "ultraTabControl1";
			this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.ultraTabControl1.Size = new System.Drawing.Size(422, 360);
			this.ultraTabControl1.TabIndex = 0;
			ultraTab1.TabPage = this.ultraTabPageControl1;
			ultraTab1.Text = "Ajuda";
			ultraTab1.Visible = false;
			ultraTab2.TabPage = this.ultraTabPageControl2;
			ultraTab2.Text = "Feedback";
			this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
				ultraTab1,
				ultraTab2});
			this.ultraTabControl1.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.Office2007;
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(420, 337);
			// 
			// ctrlFeedBackUser
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ultraTabControl1);
			this.Name = "ctrlFeedBackUser";
			this.Size = new System.Drawing.Size(422, 360);
			this.ultraTabPageControl2.ResumeLayout(false);
			this.uPanelFeedBack.ClientArea.ResumeLayout(false);
			this.uPanelFeedBack.ClientArea.PerformLayout();
			this.uPanelFeedBack.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.rgQuestionType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.utxtNameUser)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.utxtNotes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.utxtEmail)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
			this.ultraTabControl1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		private Infragistics.Win.Misc.UltraPanel uPanelFeedBack;
		public Infragistics.Win.Misc.UltraButton btnSend;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor utxtNameUser;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor utxtNotes;
		private Infragistics.Win.Misc.UltraLabel ulblEmail;
		private Infragistics.Win.Misc.UltraLabel ulblNotes;
		private Infragistics.Win.Misc.UltraLabel ulblNameUser;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor utxtEmail;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
		private DevExpress.XtraEditors.RadioGroup rgQuestionType;
		public Infragistics.Win.Misc.UltraButton btnCancel;
	}
}
