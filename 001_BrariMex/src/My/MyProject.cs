using System;
using Microsoft.VisualBasic.ApplicationServices;
namespace BrariMex.My
{
	// The "My" objects that Visual Basic generates for a Windows Forms application: the members the form and
	// the settings class call.
	internal static class MyProject
	{
		private static readonly Lazy<MyApplication> application = new Lazy<MyApplication>(() => new MyApplication());
		private static readonly Lazy<User> user = new Lazy<User>(() => new User());

		internal static MyApplication Application
		{
			get { return MyProject.application.Value; }
		}

		internal static User User
		{
			get { return MyProject.user.Value; }
		}
	}
}
