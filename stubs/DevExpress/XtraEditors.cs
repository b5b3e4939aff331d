// Stands in for DevExpress.XtraEditors (forms, buttons, edits, panels) and its Controls, Repository and Mask parts.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	/// <summary>
	/// Only None and LeftCenter exist here, while the DevExpress enum also places the image to the
	/// right of, above or below the text.
	/// </summary>
	public enum ImageAlignToText
	{
		None,
		LeftCenter
	}

	// The form that hosts a BarManager passes its command keys to the manager's shortcuts
	// first, so they work wherever focus is, MDI children included.
	public class XtraForm : Form
	{
		internal Func<Keys, bool> Shortcuts;

		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			return (Shortcuts != null && Shortcuts(keyData)) || base.ProcessCmdKey(ref msg, keyData);
		}
	}

	public class SimpleButton : Button
	{
		public ImageAlignToText ImageToTextAlignment
		{
			get { return TextImageRelation == TextImageRelation.ImageBeforeText ? ImageAlignToText.LeftCenter : ImageAlignToText.None; }
			set
			{
				TextImageRelation = value == ImageAlignToText.LeftCenter ? TextImageRelation.ImageBeforeText : TextImageRelation.Overlay;
				ImageAlign = value == ImageAlignToText.LeftCenter ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleCenter;
			}
		}

		// Text plus room for a 16 pixel image and the borders.
		public Size CalcBestSize()
		{
			Size text = TextRenderer.MeasureText(Text ?? "", Font);
			int image = (Image != null || ImageList != null) ? 20 : 0;
			return new Size(text.Width + image + 16, Math.Max(text.Height + 10, 24));
		}
	}

	public class CheckButton : SimpleButton
	{
		bool isChecked;

		public CheckButton(bool check)
		{
			SetLook(isChecked = check);
		}

		public event EventHandler CheckedChanged;

		public bool Checked
		{
			get { return isChecked; }
			set
			{
				if (isChecked == value) return;
				SetLook(isChecked = value);
				CheckedChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		void SetLook(bool down)
		{
			BackColor = down ? SystemColors.ControlDark : SystemColors.Control;
		}

		protected override void OnClick(EventArgs e)
		{
			Checked = !Checked;
			base.OnClick(e);
		}
	}

	public class LabelControl : Label
	{
		public LabelControl()
		{
			AutoSize = true;
			Appearance.Changed += (o, e) => Appearance.ApplyTo(this);
		}

		public AppearanceObject Appearance { get; } = new AppearanceObject();
	}

	// EditValueChanged follows every change of Text, typed or set by code. NullValuePrompt is
	// shown in grey while the edit is empty and unfocused.
	public class TextEdit : TextBox
	{
		Label prompt = new Label();

		public TextEdit() : this(new RepositoryItemTextEdit())
		{
		}

		protected TextEdit(RepositoryItemTextEdit properties)
		{
			Properties = properties;
			prompt.ForeColor = SystemColors.GrayText;
			prompt.Dock = DockStyle.Fill;
			prompt.Visible = false;
			prompt.Click += (o, e) => Focus();
			Controls.Add(prompt);
			Properties.Changed += (o, e) =>
			{
				ReadOnly = Properties.ReadOnly;
				UpdatePrompt();
			};
		}

		public RepositoryItemTextEdit Properties { get; }
		public object MenuManager { get; set; }
		public event EventHandler EditValueChanged;

		void UpdatePrompt()
		{
			prompt.Text = Properties.NullValuePrompt;
			prompt.Visible = !string.IsNullOrEmpty(prompt.Text) && TextLength == 0 && !Focused;
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			UpdatePrompt();
			EditValueChanged?.Invoke(this, e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			UpdatePrompt();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			UpdatePrompt();
		}
	}

	public class MemoEdit : TextEdit
	{
		public MemoEdit() : base(new RepositoryItemMemoEdit())
		{
			Multiline = true;
			ScrollBars = ScrollBars.Vertical;
		}

		public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }
	}

	// A ClearButton among Properties.Buttons shows as a small button that empties the text.
	public class SearchControl : TextEdit
	{
		public SearchControl() : base(new RepositoryItemSearchControl())
		{
		}

		public new RepositoryItemSearchControl Properties { get { return (RepositoryItemSearchControl)base.Properties; } }

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			if (Properties.Buttons.Exists(b => b is ClearButton))
			{
				var clear = new Button { Text = "×", Dock = DockStyle.Right, Width = 18, Cursor = Cursors.Default, TabStop = false };
				clear.Click += (o, e) => Text = "";
				Controls.Add(clear);
			}
		}
	}

	public class CheckEdit : CheckBox
	{
		public CheckEdit()
		{
			Properties.Changed += (o, e) => Text = Properties.Caption;
		}

		public RepositoryItemCheckEdit Properties { get; } = new RepositoryItemCheckEdit();
		public object MenuManager { get; set; }
	}

	public class ListBoxControl : ListBox, ISupportInitialize
	{
		public ListBoxControl()
		{
			Appearance.Changed += (o, e) => Appearance.ApplyTo(this);
		}

		public AppearanceObject Appearance { get; } = new AppearanceObject();

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public class PanelControl : Panel, ISupportInitialize
	{
		public PanelControl()
		{
			base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		}

		/// <summary>
		/// Every style but NoBorder maps to one single-line border here, while DevExpress
		/// BorderStyles also has Simple, Flat, HotFlat, UltraFlat, Style3D and Office2003, each
		/// drawn differently.
		/// </summary>
		public new BorderStyles BorderStyle
		{
			get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default; }
			set { base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	// One radio button per item, stacked; EditValue is the checked item's Value.
	public class RadioGroup : Control
	{
		object editValue;

		public RadioGroup()
		{
			Properties.Items.Changed += (o, e) => BuildButtons();
		}

		public RepositoryItemRadioGroup Properties { get; } = new RepositoryItemRadioGroup();
		public event EventHandler EditValueChanged;

		public object EditValue
		{
			get { return editValue; }
			set
			{
				if (Equals(editValue, value)) return;
				editValue = value;
				foreach (RadioButton b in Controls)
				{
					b.Checked = Equals(b.Tag, value);
				}
				EditValueChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		void BuildButtons()
		{
			Controls.Clear();
			int y = 4;
			foreach (var item in Properties.Items)
			{
				var b = new RadioButton { Text = item.Description, Tag = item.Value, Location = new Point(8, y), AutoSize = true };
				b.Checked = Equals(item.Value, editValue);
				b.CheckedChanged += (o, e) =>
				{
					if (((RadioButton)o).Checked) EditValue = ((RadioButton)o).Tag;
				};
				Controls.Add(b);
				y += 24;
			}
		}
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public enum BorderStyles
	{
		Default,
		NoBorder
	}

	public class EditorButton
	{
	}

	public class RadioGroupItem
	{
		public RadioGroupItem(object value, string description)
		{
			Value = value;
			Description = description;
		}

		public object Value { get; }
		public string Description { get; }
	}

	public class RadioGroupItemCollection : Collection<RadioGroupItem>
	{
		internal event EventHandler Changed;

		public void AddRange(RadioGroupItem[] items)
		{
			foreach (var item in items) Add(item);
		}

		protected override void InsertItem(int index, RadioGroupItem item)
		{
			base.InsertItem(index, item);
			Changed?.Invoke(this, EventArgs.Empty);
		}
	}
}

namespace DevExpress.XtraEditors.Repository
{
	// Property bags of the editors; settings the editor shows raise Changed.
	public class RepositoryItem : Component, ISupportInitialize
	{
		internal event EventHandler Changed;

		public string Name { get; set; }

		protected void OnChanged()
		{
			Changed?.Invoke(this, EventArgs.Empty);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public class RepositoryItemTextEdit : RepositoryItem
	{
		bool readOnly;
		string nullValuePrompt;

		public bool ReadOnly { get { return readOnly; } set { readOnly = value; OnChanged(); } }
		public string NullValuePrompt { get { return nullValuePrompt; } set { nullValuePrompt = value; OnChanged(); } }
		public string AccessibleDescription { get; set; }
		public string AccessibleName { get; set; }
		public bool AutoHeight { get; set; }
		public bool NullValuePromptShowForEmptyValue { get; set; }
		public Mask.MaskProperties Mask { get; } = new Mask.MaskProperties();
	}

	public class RepositoryItemMemoEdit : RepositoryItemTextEdit
	{
	}

	public class RepositoryItemSearchControl : RepositoryItemTextEdit
	{
		public List<EditorButton> Buttons { get; } = new List<EditorButton>();
		/// <summary>
		/// This setting is only stored: this stub shows no search button whatever its value, and
		/// also ignores a SearchButton in Buttons, unlike DevExpress, where ShowSearchButton shows
		/// one.
		/// </summary>
		public bool ShowSearchButton { get; set; }
	}

	public class RepositoryItemCheckEdit : RepositoryItem
	{
		string caption;

		public string Caption { get { return caption; } set { caption = value; OnChanged(); } }
	}

	public class RepositoryItemRadioGroup : RepositoryItem
	{
		public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
	}

	public class ClearButton : EditorButton
	{
	}

	public class SearchButton : EditorButton
	{
	}
}

namespace DevExpress.XtraEditors.Mask
{
	/// <summary>
	/// Only None exists here, while DevExpress also offers Default, Strong and Optimistic.
	/// </summary>
	public enum AutoCompleteType
	{
		None
	}

	/// <summary>
	/// Only None exists here, while the DevExpress MaskType also has Numeric, DateTime, RegEx,
	/// Simple and others.
	/// </summary>
	public enum MaskType
	{
		None
	}

	/// <summary>
	/// These settings are only stored: no editor in this stub reads them, so input is never masked,
	/// while DevExpress edits enforce the mask given by MaskType and EditMask.
	/// </summary>
	public class MaskProperties
	{
		public AutoCompleteType AutoComplete { get; set; }
		public bool BeepOnError { get; set; }
		public string EditMask { get; set; }
		public bool IgnoreMaskBlank { get; set; }
		public MaskType MaskType { get; set; }
		public char PlaceHolder { get; set; }
		public bool SaveLiteral { get; set; }
		public bool ShowPlaceHolders { get; set; }
		public bool UseMaskAsDisplayFormat { get; set; }
	}
}
