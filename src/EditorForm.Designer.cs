namespace CaltaZa
{
    partial class EditorForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        EditorPanel syntaxEditorPanel;
        private System.Windows.Forms.ImageList checkImageList;
        internal DevExpress.XtraEditors.PanelControl headerPanel;
        internal DevExpress.XtraEditors.PanelControl commandPanel;
        internal DevExpress.XtraEditors.PanelControl sectionPanel;
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditorForm));
            this.checkImageList = new System.Windows.Forms.ImageList(this.components);
            this.syntaxEditorPanel = new CaltaZa.EditorPanel();
            this.headerPanel = new DevExpress.XtraEditors.PanelControl();
            this.sectionPanel = new DevExpress.XtraEditors.PanelControl();
            this.commandPanel = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.headerPanel)).BeginInit();
            this.headerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sectionPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // checkImageList
            // 
            this.checkImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("checkImageList.ImageStream")));
            this.checkImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.checkImageList.Images.SetKeyName(0, "uncheckbox_16XL.png");
            this.checkImageList.Images.SetKeyName(1, "checkbox_16xLG.png");
            // 
            // syntaxEditorPanel
            // 
            this.syntaxEditorPanel.AlwaysScrollActiveControlIntoView = false;
            this.syntaxEditorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.syntaxEditorPanel.Location = new System.Drawing.Point(0, 32);
            this.syntaxEditorPanel.Name = "syntaxEditorPanel";
            this.syntaxEditorPanel.Size = new System.Drawing.Size(736, 497);
            this.syntaxEditorPanel.TabIndex = 4;
            // 
            // headerPanel
            // 
            this.headerPanel.Controls.Add(this.sectionPanel);
            this.headerPanel.Controls.Add(this.commandPanel);
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanel.Location = new System.Drawing.Point(0, 0);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(736, 32);
            this.headerPanel.TabIndex = 0;
            // 
            // sectionPanel
            // 
            this.sectionPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.sectionPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sectionPanel.Location = new System.Drawing.Point(112, 2);
            this.sectionPanel.Name = "sectionPanel";
            this.sectionPanel.Size = new System.Drawing.Size(622, 28);
            this.sectionPanel.TabIndex = 2;
            // 
            // commandPanel
            // 
            this.commandPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.commandPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.commandPanel.Location = new System.Drawing.Point(2, 2);
            this.commandPanel.Name = "commandPanel";
            this.commandPanel.Size = new System.Drawing.Size(110, 28);
            this.commandPanel.TabIndex = 1;
            // 
            // EditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(736, 529);
            this.Controls.Add(this.syntaxEditorPanel);
            this.Controls.Add(this.headerPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EditorForm";
            this.ShowInTaskbar = false;
            this.Text = "EditorForm";
            ((System.ComponentModel.ISupportInitialize)(this.headerPanel)).EndInit();
            this.headerPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sectionPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandPanel)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
