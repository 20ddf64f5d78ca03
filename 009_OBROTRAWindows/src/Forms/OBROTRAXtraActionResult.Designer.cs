namespace OBROTRA.Windows.Forms
{
    partial class OBROTRAXtraActionResult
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
            this.trmActionResult = new System.Windows.Forms.Timer();
            this.pnlActionResult = new OBROTRA.ExceptionHandling.LinearGradientPanel();
            this.lblActionResult = new DevExpress.XtraEditors.LabelControl();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pnlActionResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // trmActionResult
            // 
            this.trmActionResult.Interval = 2000;
            this.trmActionResult.Tick += new System.EventHandler(this.trmActionResult_Tick);
            // 
            // pnlActionResult
            // 
            this.pnlActionResult.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlActionResult.Controls.Add(this.lblActionResult);
            this.pnlActionResult.Controls.Add(this.pictureBox1);
            this.pnlActionResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlActionResult.GradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.pnlActionResult.GradientEnd = System.Drawing.Color.LightBlue;
            this.pnlActionResult.GradientStart = System.Drawing.SystemColors.Window;
            this.pnlActionResult.Location = new System.Drawing.Point(0, 0);
            this.pnlActionResult.Name = "pnlActionResult";
            this.pnlActionResult.Size = new System.Drawing.Size(328, 54);
            this.pnlActionResult.TabIndex = 23;
            this.pnlActionResult.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlActionResult_MouseDown);
            // 
            // lblActionResult
            // 
            this.lblActionResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblActionResult.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblActionResult.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblActionResult.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblActionResult.Location = new System.Drawing.Point(58, 5);
            this.lblActionResult.Name = "lblActionResult";
            this.lblActionResult.Size = new System.Drawing.Size(260, 44);
            this.lblActionResult.TabIndex = 1;
            this.lblActionResult.Text = "A operação foi concluída com sucesso!";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = OBROTRA.Windows.Properties.Resources.InfoMetro16;
            this.pictureBox1.Location = new System.Drawing.Point(4, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // OBROTRAXtraActionResult
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(328, 54);
            this.Controls.Add(this.pnlActionResult);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "OBROTRAXtraActionResult";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sucesso";
            this.VisibleChanged += new System.EventHandler(this.frmActionResult_VisibleChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OBROTRAXtraActionResult_MouseDown);
            this.pnlActionResult.ResumeLayout(false);
            this.pnlActionResult.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Timer trmActionResult;
        private OBROTRA.ExceptionHandling.LinearGradientPanel pnlActionResult;
        private DevExpress.XtraEditors.LabelControl lblActionResult;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
