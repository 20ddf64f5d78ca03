namespace OBROTRA.Windows.Components {
    partial class TextBoxWithDrop {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            this.uTxtEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.uDropDown = new Infragistics.Win.UltraWinGrid.UltraDropDown();
            ((System.ComponentModel.ISupportInitialize)(this.uTxtEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uDropDown)).BeginInit();
            this.SuspendLayout();
            // 
            // uTxtEditor
            // 
            this.uTxtEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.uTxtEditor.Dock = System.Windows.Forms.DockStyle.Top;
            this.uTxtEditor.Location = new System.Drawing.Point(0, 0);
            this.uTxtEditor.Name = "uTxtEditor";
            this.uTxtEditor.Size = new System.Drawing.Size(411, 21);
            this.uTxtEditor.TabIndex = 0;
            this.uTxtEditor.ValueChanged += new System.EventHandler(this.uTxtEditor_ValueChanged);
            this.uTxtEditor.Leave += new System.EventHandler(this.uTxtEditor_Leave);
            this.uTxtEditor.Enter += new System.EventHandler(this.uTxtEditor_Enter);
            this.uTxtEditor.KeyUp += new System.Windows.Forms.KeyEventHandler(this.uTxtEditor_KeyUp);
            // 
            // uDropDown
            // 
            appearance2.AlphaLevel = ((short)(80));
            appearance2.BackColor = System.Drawing.SystemColors.Window;
            appearance2.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.uDropDown.DisplayLayout.Appearance = appearance2;
            this.uDropDown.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.uDropDown.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance1.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance1.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.BorderColor = System.Drawing.SystemColors.Window;
            this.uDropDown.DisplayLayout.GroupByBox.Appearance = appearance1;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.uDropDown.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
            this.uDropDown.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance3.BackColor2 = System.Drawing.SystemColors.Control;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.uDropDown.DisplayLayout.GroupByBox.PromptAppearance = appearance3;
            this.uDropDown.DisplayLayout.MaxColScrollRegions = 1;
            this.uDropDown.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.uDropDown.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.uDropDown.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.uDropDown.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.uDropDown.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.uDropDown.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.uDropDown.DisplayLayout.Override.CellAppearance = appearance8;
            this.uDropDown.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.uDropDown.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.uDropDown.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.uDropDown.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.uDropDown.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.uDropDown.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.uDropDown.DisplayLayout.Override.RowAppearance = appearance11;
            this.uDropDown.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.uDropDown.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.uDropDown.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.uDropDown.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.uDropDown.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.uDropDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uDropDown.Location = new System.Drawing.Point(0, 21);
            this.uDropDown.Name = "uDropDown";
            this.uDropDown.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            this.uDropDown.Size = new System.Drawing.Size(411, 153);
            this.uDropDown.TabIndex = 1;
            this.uDropDown.Text = "ultraDropDown1";
            this.uDropDown.UseAppStyling = false;
            this.uDropDown.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.uDropDown.Visible = false;
            this.uTxtEditor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.uTxtEditor_KeyPress);
            this.uDropDown.DoubleClick += new System.EventHandler(this.uDropDown_DoubleClick);
            this.uDropDown.VisibleChanged += new System.EventHandler(this.uDropDown_VisibleChanged);
            // 
            // TextBoxWithDrop
            // 
            this.AutoSize = true;
            this.Controls.Add(this.uDropDown);
            this.Controls.Add(this.uTxtEditor);
            this.Name = "TextBoxWithDrop";
            this.Size = new System.Drawing.Size(411, 174);
            ((System.ComponentModel.ISupportInitialize)(this.uTxtEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uDropDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.UltraWinGrid.UltraDropDown uDropDown;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor uTxtEditor;




    }
}
