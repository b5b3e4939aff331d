/*
 * Shows a name in an editable box above a list of reference texts. OK or Cancel sets DialogResult
 * and closes the dialog, and the caller then reads ReName.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa
{
	/// <summary>
	/// 追加ダイアログ
	/// </summary>
	partial class RenameDialog : XtraForm
	{
		public RenameDialog(SyntaxEditor editor,string name,List<ReferenceData> list)
		{
			InitializeComponent();
			renameTextEdit.Text = name;
			foreach (ReferenceData data in list)
			{
				referenceListBoxControl.Items.Add(data.Text);
			}
		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Select name edit's text
			renameTextEdit.SelectAll();
		}
		#region Events

		// ok button clicked
		private void okButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		// cancel button clicked
		private void cancelButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
		#endregion
		/// <summary>
		/// Holds the text box's current value, whichever button closed the dialog.
		/// </summary>
		public string ReName
		{
			get
			{
				return renameTextEdit.Text;
			}
		}
	}
}
