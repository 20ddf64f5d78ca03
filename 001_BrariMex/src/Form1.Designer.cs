using System;
using Microsoft.VisualBasic.CompilerServices;
namespace BrariMex
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
	public partial class Form1 : global::System.Windows.Forms.Form
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		public Form1()
		{
			Shown += new global::System.EventHandler(this.Form1_Shown);
			FormClosing += new global::System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			Load += new global::System.EventHandler(this.Form1_Load);
			this.kgFolder = "C:\\Program Files (x86)\\FENSATIA\\";
			this.canClose = true;
			this.InitializeComponent();
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && this.components != null)
				{
					this.components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
		[global::System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new global::System.ComponentModel.Container();
			this.ListBox1 = new global::System.Windows.Forms.ListBox();
			this.Label1 = new global::System.Windows.Forms.Label();
			this.btnStart = new global::System.Windows.Forms.Button();
			this.btnClose = new global::System.Windows.Forms.Button();
			this.pBar = new global::System.Windows.Forms.ProgressBar();
			this.btnSelFolder = new global::System.Windows.Forms.Button();
			this.folderBrowser = new global::System.Windows.Forms.FolderBrowserDialog();
			this.lblFolder = new global::System.Windows.Forms.Label();
			this.Timer1 = new global::System.Windows.Forms.Timer(this.components);
			base.SuspendLayout();
			this.ListBox1.Anchor = (((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) | global::System.Windows.Forms.AnchorStyles.Left) | global::System.Windows.Forms.AnchorStyles.Right);
			this.ListBox1.FormattingEnabled = true;
			this.ListBox1.ItemHeight = 15;
			this.ListBox1.Location = new global::System.Drawing.Point(14, 44);
			this.ListBox1.Name = "ListBox1";
			this.ListBox1.Size = new global::System.Drawing.Size(726, 274);
			this.ListBox1.TabIndex = 0;
			this.Label1.AutoSize = true;
			this.Label1.Location = new global::System.Drawing.Point(12, 18);
			this.Label1.Name = "Label1";
			this.Label1.Size = new global::System.Drawing.Size(48, 15);
			this.Label1.TabIndex = 1;
			this.Label1.Text = "Eventos";
			this.btnStart.Anchor = (global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right);
			this.btnStart.Font = new global::System.Drawing.Font("Segoe UI Semibold", 9f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
			this.btnStart.Location = new global::System.Drawing.Point(641, 372);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new global::System.Drawing.Size(99, 30);
			this.btnStart.TabIndex = 2;
			this.btnStart.Text = "Iniciar";
			this.btnStart.UseVisualStyleBackColor = true;
			this.btnClose.Anchor = (global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right);
			this.btnClose.Location = new global::System.Drawing.Point(536, 372);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new global::System.Drawing.Size(99, 30);
			this.btnClose.TabIndex = 3;
			this.btnClose.Text = "Fechar";
			this.btnClose.UseVisualStyleBackColor = true;
			this.pBar.Anchor = (((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left) | global::System.Windows.Forms.AnchorStyles.Right));
			this.pBar.Location = new global::System.Drawing.Point(14, 324);
			this.pBar.Name = "pBar";
			this.pBar.Size = new global::System.Drawing.Size(726, 16);
			this.pBar.TabIndex = 4;
			this.btnSelFolder.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right);
			this.btnSelFolder.Location = new global::System.Drawing.Point(703, 12);
			this.btnSelFolder.Name = "btnSelFolder";
			this.btnSelFolder.Size = new global::System.Drawing.Size(37, 26);
			this.btnSelFolder.TabIndex = 5;
			this.btnSelFolder.Text = "...";
			this.btnSelFolder.UseVisualStyleBackColor = true;
			this.lblFolder.Anchor = (((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left) | global::System.Windows.Forms.AnchorStyles.Right));
			this.lblFolder.ForeColor = global::System.Drawing.Color.Silver;
			this.lblFolder.Location = new global::System.Drawing.Point(12, 378);
			this.lblFolder.Name = "lblFolder";
			this.lblFolder.Size = new global::System.Drawing.Size(518, 18);
			this.lblFolder.TabIndex = 6;
			this.Timer1.Interval = 300;
			this.AutoScaleDimensions = new global::System.Drawing.SizeF(7f, 15f);
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new global::System.Drawing.Size(752, 414);
			this.Controls.Add(this.lblFolder);
			this.Controls.Add(this.btnSelFolder);
			this.Controls.Add(this.pBar);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnStart);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.ListBox1);
			this.Font = new global::System.Drawing.Font("Segoe UI", 9f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form1";
			this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "FensatiaGest - Atribuir Permissões";
			base.ResumeLayout(false);
			base.PerformLayout();
		}
		internal virtual global::System.Windows.Forms.ListBox ListBox1
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return this._ListBox1;
			}
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._ListBox1 = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label Label1
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return this._Label1;
			}
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._Label1 = value;
			}
		}
		internal virtual global::System.Windows.Forms.Button btnStart
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return this._btnStart;
			}
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = new EventHandler(this.btnStart_Click);
				if (this._btnStart != null)
				{
					this._btnStart.Click -= value2;
				}
				this._btnStart = value;
				if (this._btnStart != null)
				{
					this._btnStart.Click += value2;
				}
			}
		}
		internal virtual global::System.Windows.Forms.Button btnClose
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return this._btnClose;
			}
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = new EventHandler(this.btnClose_Click);
				if (this._btnClose != null)
				{
					this._btnClose.Click -= value2;
				}
				this._btnClose = value;
				if (this._btnClose != null)
				{
					this._btnClose.Click += value2;
				}
			}
		}
		internal virtual global::System.Windows.Forms.ProgressBar pBar
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return this._pBar;
			}
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._pBar = value;
			}
		}
		internal virtual global::System.Windows.Forms.Button btnSelFolder
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return this._btnSelFolder;
			}
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = new EventHandler(this.btnSelFolder_Click);
				if (this._btnSelFolder != null)
				{
					this._btnSelFolder.Click -= value2;
				}
				this._btnSelFolder = value;
				if (this._btnSelFolder != null)
				{
					this._btnSelFolder.Click += value2;
				}
			}
		}
		internal virtual global::System.Windows.Forms.FolderBrowserDialog folderBrowser
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return this._folderBrowser;
			}
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._folderBrowser = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label lblFolder
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return this._lblFolder;
			}
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._lblFolder = value;
			}
		}
		
		public virtual global::System.Windows.Forms.Timer Timer1
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return this._Timer1;
			}
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = new EventHandler(this.Timer1_Tick);
				if (this._Timer1 != null)
				{
					this._Timer1.Tick -= value2;
				}
				this._Timer1 = value;
				if (this._Timer1 != null)
				{
					this._Timer1.Tick += value2;
				}
			}
		}
		
		
		private global::System.ComponentModel.IContainer components;
		
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("ListBox1")]
		private global::System.Windows.Forms.ListBox _ListBox1;
		
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("Label1")]
		private global::System.Windows.Forms.Label _Label1;
		
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("btnStart")]
		private global::System.Windows.Forms.Button _btnStart;
		
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("btnClose")]
		private global::System.Windows.Forms.Button _btnClose;
		
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("pBar")]
		private global::System.Windows.Forms.ProgressBar _pBar;
		
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("btnSelFolder")]
		private global::System.Windows.Forms.Button _btnSelFolder;
		
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("folderBrowser")]
		private global::System.Windows.Forms.FolderBrowserDialog _folderBrowser;
		
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("lblFolder")]
		private global::System.Windows.Forms.Label _lblFolder;
		
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("Timer1")]
		private global::System.Windows.Forms.Timer _Timer1;
	}
}
