/*
 * Shows a file name with three buttons and reports the choice through DialogResult: OK for save,
 * No for don't save, Cancel for cancel. Each click handler sets the result and then closes the
 * form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CaltaZa
{
	public class SaveDialog : DevExpress.XtraEditors.XtraForm
	{
		/// <summary> 
		/// 必要なデザイン変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LabelControl messageLabel;
        private DevExpress.XtraEditors.SimpleButton saveButton;
        private DevExpress.XtraEditors.SimpleButton notSaveButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.LabelControl filenameLabel;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SaveDialog(string filename)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
            // Set after InitializeComponent, which creates the label and applies its resource
            // values, so the passed name is what shows.
            filenameLabel.Text = filename;
		}

        private void saveButton_Click(object sender, EventArgs e)
        {
            // Save maps to OK while don't-save maps to No, so a caller must test for OK rather
            // than Yes.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void notSaveButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.No;
            this.Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so the null check is what lets
            // disposal pass over it.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveDialog));
            this.messageLabel = new DevExpress.XtraEditors.LabelControl();
            this.saveButton = new DevExpress.XtraEditors.SimpleButton();
            this.notSaveButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.filenameLabel = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            resources.ApplyResources(this.messageLabel, "messageLabel");
            this.messageLabel.Name = "messageLabel";
            // 
            // saveButton
            // 
            resources.ApplyResources(this.saveButton, "saveButton");
            this.saveButton.Name = "saveButton";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // notSaveButton
            // 
            resources.ApplyResources(this.notSaveButton, "notSaveButton");
            this.notSaveButton.Name = "notSaveButton";
            this.notSaveButton.Click += new System.EventHandler(this.notSaveButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // filenameLabel
            // 
            resources.ApplyResources(this.filenameLabel, "filenameLabel");
            this.filenameLabel.Name = "filenameLabel";
            // 
            // SaveDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.filenameLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.notSaveButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.messageLabel);
            this.Name = "SaveDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
