// Stands in for DevExpress.Utils (appearance, tooltips), LookAndFeel, Skins and XtraSplashScreen.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

namespace DevExpress.Utils
{
	public class AppearanceOptions
	{
		public bool UseFont { get; set; }
	}

	// Font, ForeColor and BackColor are applied to the owning control through Changed.
	public class AppearanceObject
	{
		Color backColor, foreColor;
		Font font;
		internal event EventHandler Changed;

		public Color BackColor { get { return backColor; } set { backColor = value; OnChanged(); } }
		public Color ForeColor { get { return foreColor; } set { foreColor = value; OnChanged(); } }
		public Font Font { get { return font; } set { font = value; OnChanged(); } }
		public Color BackColor2 { get; set; }
		public Color BorderColor { get; set; }
		public int FontSizeDelta { get; set; }
		public FontStyle FontStyleDelta { get; set; }
		public LinearGradientMode GradientMode { get; set; }
		public Image Image { get; set; }
		public AppearanceOptions Options { get; } = new AppearanceOptions();

		void OnChanged()
		{
			Changed?.Invoke(this, EventArgs.Empty);
		}

		internal void ApplyTo(Control c)
		{
			if (font != null) c.Font = font;
			if (!foreColor.IsEmpty) c.ForeColor = foreColor;
			if (!backColor.IsEmpty) c.BackColor = backColor;
		}
	}

	public class ToolTipControlInfo
	{
		public ToolTipControlInfo(object obj, string text)
		{
			Object = obj;
			Text = text;
		}

		public object Object { get; }
		public string Text { get; }
	}

	public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
	{
		internal ToolTipControllerGetActiveObjectInfoEventArgs(Control control, Point p)
		{
			SelectedControl = control;
			ControlMousePosition = p;
		}

		public Control SelectedControl { get; }
		public Point ControlMousePosition { get; }
		public ToolTipControlInfo Info { get; set; }
	}

	public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

	// Asks GetActiveObjectInfo on mouse moves over a control that uses it; the tip is shown
	// again only when the info's object changes.
	public class ToolTipController : Component
	{
		ToolTip tip = new ToolTip();
		object shownObject;

		public ToolTipController(IContainer container)
		{
			container?.Add(this);
		}

		public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

		internal void Process(Control control, Point p)
		{
			var e = new ToolTipControllerGetActiveObjectInfoEventArgs(control, p);
			GetActiveObjectInfo?.Invoke(this, e);
			if (e.Info == null)
			{
				if (shownObject != null) tip.Hide(control);
				shownObject = null;
			}
			else if (!Equals(e.Info.Object, shownObject))
			{
				shownObject = e.Info.Object;
				tip.Show(e.Info.Text, control, p.X + 12, p.Y + 18);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) tip.Dispose();
			base.Dispose(disposing);
		}
	}
}

namespace DevExpress.LookAndFeel
{
	// Skins are not drawn; the name is only kept.
	public class UserLookAndFeel
	{
		public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

		public string SkinName { get; set; }

		public void SetSkinStyle(string skinName)
		{
			SkinName = skinName;
		}
	}
}

namespace DevExpress.Skins
{
	public static class SkinManager
	{
		public static void EnableFormSkins()
		{
		}
	}
}

namespace DevExpress.XtraSplashScreen
{
	public enum ShowMode
	{
		Image
	}

	// A borderless, centred form that draws SplashImage behind its controls.
	public class SplashScreen : Form
	{
		Image splashImage;

		public SplashScreen()
		{
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			TopMost = true;
		}

		public bool AllowControlsInImageMode { get; set; }
		public bool AutoFitImage { get; set; }
		public ShowMode ShowMode { get; set; }

		public Image SplashImage
		{
			get { return splashImage; }
			set
			{
				splashImage = value;
				BackgroundImage = value;
				if (AutoFitImage && value != null) ClientSize = value.Size;
			}
		}
	}

	// The splash runs its own message loop on a background thread until CloseForm. The other
	// thread waits while the splash starts and ends, as Mono's driver is not safe for two
	// threads doing so at once.
	public static class SplashScreenManager
	{
		static Form form;
		static Thread thread;

		public static void ShowForm(Type type)
		{
			var shown = new ManualResetEvent(false);
			thread = new Thread(() =>
			{
				form = (Form)Activator.CreateInstance(type);
				form.Shown += (o, e) => shown.Set();
				Application.Run(form);
			});
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			shown.WaitOne(5000);
		}

		public static void CloseForm()
		{
			if (thread == null) return;
			if (form != null && form.IsHandleCreated) form.BeginInvoke(new Action(form.Close));
			thread.Join(5000);
			thread = null;
			form = null;
		}
	}
}
