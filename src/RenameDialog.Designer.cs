namespace CaltaZa
{
	partial class RenameDialog
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RenameDialog));
			this.renameTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.renameLabel = new DevExpress.XtraEditors.LabelControl();
			this.referenceListBoxControl = new DevExpress.XtraEditors.ListBoxControl();
			this.referenceLabel = new DevExpress.XtraEditors.LabelControl();
			this.okButton = new DevExpress.XtraEditors.SimpleButton();
			this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.renameTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.referenceListBoxControl)).BeginInit();
			this.SuspendLayout();
			// 
			// renameTextEdit
			// 
			resources.ApplyResources(this.renameTextEdit, "renameTextEdit");
			this.renameTextEdit.Name = "renameTextEdit";
			this.renameTextEdit.Properties.AccessibleDescription = resources.GetString("renameTextEdit.Properties.AccessibleDescription");
			this.renameTextEdit.Properties.AccessibleName = resources.GetString("renameTextEdit.Properties.AccessibleName");
			this.renameTextEdit.Properties.AutoHeight = ((bool)(resources.GetObject("renameTextEdit.Properties.AutoHeight")));
			this.renameTextEdit.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("renameTextEdit.Properties.Mask.AutoComplete")));
			this.renameTextEdit.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("renameTextEdit.Properties.Mask.BeepOnError")));
			this.renameTextEdit.Properties.Mask.EditMask = resources.GetString("renameTextEdit.Properties.Mask.EditMask");
			this.renameTextEdit.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("renameTextEdit.Properties.Mask.IgnoreMaskBlank")));
			this.renameTextEdit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("renameTextEdit.Properties.Mask.MaskType")));
			this.renameTextEdit.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("renameTextEdit.Properties.Mask.PlaceHolder")));
			this.renameTextEdit.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("renameTextEdit.Properties.Mask.SaveLiteral")));
			this.renameTextEdit.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("renameTextEdit.Properties.Mask.ShowPlaceHolders")));
			this.renameTextEdit.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("renameTextEdit.Properties.Mask.UseMaskAsDisplayFormat")));
			this.renameTextEdit.Properties.NullValuePrompt = resources.GetString("renameTextEdit.Properties.NullValuePrompt");
			this.renameTextEdit.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("renameTextEdit.Properties.NullValuePromptShowForEmptyValue")));
			// 
			// renameLabel
			// 
			resources.ApplyResources(this.renameLabel, "renameLabel");
			this.renameLabel.Name = "renameLabel";
			// 
			// referenceListBoxControl
			// 
			resources.ApplyResources(this.referenceListBoxControl, "referenceListBoxControl");
			this.referenceListBoxControl.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("referenceListBoxControl.Appearance.Font")));
			this.referenceListBoxControl.Appearance.FontSizeDelta = ((int)(resources.GetObject("referenceListBoxControl.Appearance.FontSizeDelta")));
			this.referenceListBoxControl.Appearance.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("referenceListBoxControl.Appearance.FontStyleDelta")));
			this.referenceListBoxControl.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("referenceListBoxControl.Appearance.GradientMode")));
			this.referenceListBoxControl.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("referenceListBoxControl.Appearance.Image")));
			this.referenceListBoxControl.Appearance.Options.UseFont = true;
			this.referenceListBoxControl.Name = "referenceListBoxControl";
			// 
			// referenceLabel
			// 
			resources.ApplyResources(this.referenceLabel, "referenceLabel");
			this.referenceLabel.Name = "referenceLabel";
			// 
			// okButton
			// 
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.Name = "okButton";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// RenameDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.referenceLabel);
			this.Controls.Add(this.referenceListBoxControl);
			this.Controls.Add(this.renameLabel);
			this.Controls.Add(this.renameTextEdit);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RenameDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.renameTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.referenceListBoxControl)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private DevExpress.XtraEditors.TextEdit renameTextEdit;
		private DevExpress.XtraEditors.LabelControl renameLabel;
		private DevExpress.XtraEditors.ListBoxControl referenceListBoxControl;
		private DevExpress.XtraEditors.LabelControl referenceLabel;
		private DevExpress.XtraEditors.SimpleButton okButton;
		private DevExpress.XtraEditors.SimpleButton cancelButton;
	}
}
