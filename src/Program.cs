using System;
using System.Windows.Forms;

namespace CaltaZa
{
	static class Program
	{
		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// Form skins must be enabled before any skinned form is made for the skin to apply to
			// its frame.
			DevExpress.Skins.SkinManager.EnableFormSkins();
			DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle("Visual Studio 2013 Light");
			// The splash is shown while the main form loads.
			DevExpress.XtraSplashScreen.SplashScreenManager.ShowForm(typeof(SplashScreen));
			Application.Run(new MainForm());
		}
	}
}
