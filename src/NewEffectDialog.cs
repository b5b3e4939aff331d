/*
 * Asks for a new effect. A radio group picks one of six effect types, and the label beside it
 * shows that type's description from an array kept parallel to the radio items; the change handler
 * maps the selected item's position into that array. The input controls are internal so the
 * opening code can read them once the dialog closes. Name and version start as "NewEffect" and
 * "1.0".
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace CaltaZa
{
	/// <summary>
	/// New-effect prompt: the effect type (EditValue "Shader", "Scene", "Object", "Shadow",
	/// "Vertex" or "Fx"), name, author and version of the tab to open. Callers read DialogResult.
	/// </summary>
	public class NewEffectDialog : XtraForm
	{
		private System.ComponentModel.IContainer components;
		internal RadioGroup effectTypeRadioGroup;
		internal TextEdit effectNameTextEdit;
		internal TextEdit authorTextEdit;
		internal TextEdit versionTextEdit;
		private LabelControl typeLabel;
		private LabelControl descriptionLabel;
		private LabelControl nameLabel;
		private LabelControl authorLabel;
		private LabelControl versionLabel;
		private SimpleButton okButton;
		private SimpleButton cancelButton;

		// Descriptions in the order of the radio items.
		private string[] descriptions;

		public NewEffectDialog()
		{
			InitializeComponent();
			// This array must keep the same order and count as the radio items added below,
			// because the handler indexes it by item position.
			descriptions = new string[] {
				Properties.Resources.ModelShaderEffectDescription, Properties.Resources.SceneEffectDescription,
				Properties.Resources.ObjectEffectDescription, Properties.Resources.ShadowEffectDescription,
				Properties.Resources.VertexShaderEffectDescription, Properties.Resources.FxEffectDescription };
			effectTypeRadioGroup.Properties.Items.AddRange(new RadioGroupItem[] {
				new RadioGroupItem("Shader", Properties.Resources.ModelShaderTypeName),
				new RadioGroupItem("Scene", Properties.Resources.SceneTypeName),
				new RadioGroupItem("Object", Properties.Resources.ObjectTypeName),
				new RadioGroupItem("Shadow", Properties.Resources.ShadowTypeName),
				new RadioGroupItem("Vertex", Properties.Resources.VertexShaderTypeName),
				new RadioGroupItem("Fx", "Fx") });
			// The handler is attached before the first EditValue is set, so the description label
			// is already filled when the dialog opens; in the other order it would start empty.
			effectTypeRadioGroup.EditValueChanged += effectTypeRadioGroup_EditValueChanged;
			effectTypeRadioGroup.EditValue = "Shader";
		}

		// Shows the description of the selected type.
		private void effectTypeRadioGroup_EditValueChanged(object sender, EventArgs e)
		{
			// Item values are compared with Equals, so a string matches by content. An EditValue
			// that matches no item leaves the old description, and with six items and six
			// descriptions i stays in range.
			for (int i = 0; i < effectTypeRadioGroup.Properties.Items.Count; i++)
			{
				if (Equals(effectTypeRadioGroup.Properties.Items[i].Value, effectTypeRadioGroup.EditValue))
				{
					descriptionLabel.Text = descriptions[i];
				}
			}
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
			this.effectTypeRadioGroup = new RadioGroup();
			this.effectNameTextEdit = new TextEdit();
			this.authorTextEdit = new TextEdit();
			this.versionTextEdit = new TextEdit();
			this.typeLabel = new LabelControl();
			this.descriptionLabel = new LabelControl();
			this.nameLabel = new LabelControl();
			this.authorLabel = new LabelControl();
			this.versionLabel = new LabelControl();
			this.okButton = new SimpleButton();
			this.cancelButton = new SimpleButton();
			this.SuspendLayout();
			this.typeLabel.Location = new Point(12, 12);
			this.typeLabel.Text = "Effect type";
			this.effectTypeRadioGroup.Location = new Point(12, 30);
			this.effectTypeRadioGroup.Size = new Size(180, 152);
			this.effectTypeRadioGroup.TabIndex = 0;
			this.descriptionLabel.AutoSize = false;
			this.descriptionLabel.Location = new Point(200, 34);
			this.descriptionLabel.Size = new Size(248, 148);
			this.nameLabel.Location = new Point(12, 197);
			this.nameLabel.Text = "Name";
			this.effectNameTextEdit.Location = new Point(90, 194);
			this.effectNameTextEdit.Size = new Size(358, 20);
			this.effectNameTextEdit.TabIndex = 1;
			this.effectNameTextEdit.Text = "NewEffect";
			this.authorLabel.Location = new Point(12, 223);
			this.authorLabel.Text = "Author";
			this.authorTextEdit.Location = new Point(90, 220);
			this.authorTextEdit.Size = new Size(358, 20);
			this.authorTextEdit.TabIndex = 2;
			this.versionLabel.Location = new Point(12, 249);
			this.versionLabel.Text = "Version";
			this.versionTextEdit.Location = new Point(90, 246);
			this.versionTextEdit.Size = new Size(358, 20);
			this.versionTextEdit.TabIndex = 3;
			this.versionTextEdit.Text = "1.0";
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(282, 282);
			this.okButton.Size = new Size(80, 26);
			this.okButton.TabIndex = 4;
			this.okButton.Text = "OK";
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(368, 282);
			this.cancelButton.Size = new Size(80, 26);
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = "Cancel";
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(460, 320);
			this.Controls.AddRange(new Control[] {
				this.typeLabel, this.effectTypeRadioGroup, this.descriptionLabel, this.nameLabel, this.effectNameTextEdit,
				this.authorLabel, this.authorTextEdit, this.versionLabel, this.versionTextEdit, this.okButton, this.cancelButton });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "New Effect";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
