/*
 * Shows a fixed-size About box with the name and version of the running assembly in two labels. OK
 * is both the accept and the cancel button, so Enter and Esc both close it.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace CaltaZa
{
	/// <summary>
	/// About box: the editor icon, the program name and its version as the splash shows it.
	/// </summary>
	public class AboutDialog : XtraForm
	{
		private System.ComponentModel.IContainer components;
		private PictureBox iconPictureBox;
		private LabelControl nameLabel;
		private LabelControl versionLabel;
		private SimpleButton okButton;

		public AboutDialog()
		{
			InitializeComponent();
			// GetExecutingAssembly is this program's own assembly, so the labels show its name and
			// version.
			AssemblyName name = Assembly.GetExecutingAssembly().GetName();
			nameLabel.Text = name.Name;
			versionLabel.Text = "version " + name.Version.ToString();
		}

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
			this.iconPictureBox = new PictureBox();
			this.nameLabel = new LabelControl();
			this.versionLabel = new LabelControl();
			this.okButton = new SimpleButton();
			this.SuspendLayout();
			this.iconPictureBox.Image = Properties.Resources.EditorIcon_48;
			this.iconPictureBox.Location = new Point(16, 16);
			this.iconPictureBox.Size = new Size(48, 48);
			this.nameLabel.Appearance.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
			this.nameLabel.Location = new Point(80, 18);
			this.versionLabel.Location = new Point(80, 46);
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(204, 86);
			this.okButton.Size = new Size(80, 26);
			this.okButton.Text = "OK";
			this.AcceptButton = this.okButton;
			this.CancelButton = this.okButton;
			this.ClientSize = new Size(296, 124);
			this.Controls.AddRange(new Control[] { this.iconPictureBox, this.nameLabel, this.versionLabel, this.okButton });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "About";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
