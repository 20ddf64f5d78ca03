using OBROTRA.Util;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using OBROTRA.Windows.Forms;

namespace RenraTor
{
    partial class frmEfactura : FormBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
        public System.Windows.Forms.Timer tmrFatura;
        private NotifyIcon notifyIconEFatura;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEfactura));
            this.notifyIconEFatura = new System.Windows.Forms.NotifyIcon(this.components);
            this.tmrFatura = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // notifyIconEFatura
            // 
            this.notifyIconEFatura.BalloonTipTitle = "EFatura";
            this.notifyIconEFatura.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconEFatura.Icon")));
            this.notifyIconEFatura.Text = "Serviço Fensatia EFatura";
            this.notifyIconEFatura.Visible = true;
            // 
            // frmEfactura
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(686, 484);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmEfactura";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "frmEFactura";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Load += new System.EventHandler(this.frmEfactura_Load);
            this.Shown += new System.EventHandler(this.frmEfactura_Shown);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
