using System;
using System.Diagnostics;
using Microsoft.VisualBasic.ApplicationServices;
namespace BrariMex.My
{
	// The application object Visual Basic generates: starts the program with Form1 as its main form, and gives
	// My.Application its CommandLineArgs, DoEvents, Shutdown event and SaveMySettingsOnExit.
	internal class MyApplication : WindowsFormsApplicationBase
	{
		[STAThread]
		[DebuggerHidden]
		internal static void Main(string[] Args)
		{
			global::System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(WindowsFormsApplicationBase.UseCompatibleTextRendering);
			MyProject.Application.Run(Args);
		}

		[DebuggerStepThrough]
		public MyApplication() : base(AuthenticationMode.Windows)
		{
			this.IsSingleInstance = false;
			this.EnableVisualStyles = true;
			this.SaveMySettingsOnExit = true;
			this.ShutdownStyle = ShutdownMode.AfterMainFormCloses;
		}

		[DebuggerStepThrough]
		protected override void OnCreateMainForm()
		{
			this.MainForm = new Form1();
		}
	}
}
