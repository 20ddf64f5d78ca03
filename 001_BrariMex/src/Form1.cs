/*
 * Grants the current user full control, inherited by subfolders and files, on one folder and each
 * subfolder beneath it that can be listed, logging every step to the list box. On load the form
 * requires an administrator token, records the user name and reads an optional first command-line
 * argument, which switches the form to automatic mode. In that mode the Shown event starts a 300
 * ms timer that runs the operation once and then closes the form. The operation first counts
 * subfolders recursively to size the progress bar, then applies the rule to the root and walks the
 * tree depth first, all on the UI thread.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using BrariMex.My;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace BrariMex
{
	public partial class Form1 : global::System.Windows.Forms.Form
	{
	    private string userAccount;
	    private string kgFolder;
	    /// <summary>
	    /// While false, FormClosing cancels every close request; StartOp clears it for the duration
	    /// of the work.
	    /// </summary>
	    private bool canClose;
	    private int nFolders;
	    /// <summary>
	    /// Incremented once per SetFolderPermissions call, whether or not the rule was applied, and
	    /// the root counts too.
	    /// </summary>
	    private int nFoldersDone;
	    private bool isAuto = false;
	    private void Form1_FormClosing(object sender, global::System.Windows.Forms.FormClosingEventArgs e)
	    {
	        if (!this.canClose)
	        {
	            e.Cancel = true;
	        }
	    }

	    private void CheckArgs()
	    {
	        try
	        {
	            // With no arguments this indexing throws, and the catch leaves the default folder
	            // and manual mode in place.
	            string text = MyProject.Application.CommandLineArgs[0];
	            if (text != "")
	            {
	                // Comparison is on the upper-cased text, so "app" or "App" also selects the
	                // executable's folder.
	                if (Operators.CompareString(text.ToUpper(), "APP", false) == 0)
	                {
	                    this.kgFolder = AppDomain.CurrentDomain.BaseDirectory;
	                }
	                else
	                {
	                    this.kgFolder = text;
	                }
	                this.btnSelFolder.Visible = false;
	                this.lblFolder.Text = this.kgFolder;
	                this.isAuto = true;
	            }
	        }
	        catch (global::System.Exception ex)
	        {
	            ProjectData.SetProjectError(ex);
	            ProjectData.ClearProjectError();
	        }
	    }
	    
	    [MethodImplAttribute(MethodImplOptions.NoOptimization | MethodImplOptions.NoInlining)]
	    private void Form1_Load(object sender, EventArgs e)
	    {
	        this.lblFolder.Text = this.kgFolder;
	        System.Security.Principal.WindowsIdentity current = System.Security.Principal.WindowsIdentity.GetCurrent();
	        System.Security.Principal.WindowsPrincipal windowsPrincipal = new System.Security.Principal.WindowsPrincipal(current);
	        bool isAdmin = windowsPrincipal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
	        // A non-administrator gets the buttons disabled and a message, then EndApp ends the
	        // process.
	        if (!isAdmin)
	        {
	            this.btnStart.Enabled = false;
	            this.btnClose.Enabled = false;
	            this.btnSelFolder.Enabled = false;
	            Interaction.MsgBox("Tem se ser executado com permissões de Administrador!!\r\n\r\nNão tem permissões de Administrador do Sistema. \r\nContacte o seu Administrador de Sistemas / Técnico de Informática para corrigir a situação.", MsgBoxStyle.Exclamation, "Necessário Permissões de Administrador");
	            ProjectData.EndApp();
	        }
	        // This name is the identity each access rule grants rights to.
	        this.userAccount = this.GetUserName();
	        this.CheckArgs();
	    }
	    private void Form1_Shown(object sender, EventArgs e)
	    {
	        if (this.isAuto)
	        {
	            this.Timer1.Start();
	        }
	    }
	    private void Timer1_Tick(object sender, EventArgs e)
	    {
	        // Stopping first makes the tick one-shot; Refresh paints the form before the long
	        // blocking work starts.
	        this.Timer1.Stop();
	        base.Refresh();
	        this.StartOp();
	    }
	    public string GetUserName()
	    {
	        string result;
	        // Both branches return the same value.
	        if (MyProject.User.CurrentPrincipal is WindowsPrincipal)
	        {
	            result = MyProject.User.Name;
	        }
	        else
	        {
	            result = MyProject.User.Name;
	        }
	        return result;
	    }
	    private void btnStart_Click(object sender, EventArgs e)
	    {
	        this.StartOp();
	    }
	    private void StartOp()
	    {
	        this.Cursor = Cursors.WaitCursor;
	        this.canClose = false;
	        this.btnStart.Enabled = false;
	        this.btnClose.Enabled = false;
	        this.btnSelFolder.Enabled = false;
	        LogStatus("A calcular pastas a modificar...");
	        this.CalcMaxFolders(this.kgFolder);
	        // The extra 1 is for the root: a root with 3 subfolders gives Maximum 4, and
	        // nFoldersDone reaches 4 after the root plus 3 subfolders.
	        this.pBar.Maximum = this.nFolders + 1;
	        this.SetFolderPermissions(this.kgFolder);
	        this.DirSearch(this.kgFolder);
	        LogStatus("Terminado!");
	        this.Cursor = Cursors.Default;
	        // Start stays disabled after a run; only Close is enabled again.
	        this.btnStart.Enabled = false;
	        this.btnClose.Enabled = true;
	        this.canClose = true;
	        if (this.isAuto)
	        {
	            this.Close();
	        }
	    }
	    public void DirSearch(string sDir)
	    {
	        // DoEvents lets queued messages, such as list box repaints, run between recursion
	        // steps.
	        MyProject.Application.DoEvents();
	        try
	        {
	            // Each level has its own catch, so a folder that cannot be listed only skips its
	            // own branch and siblings continue.
	            string[] directories = Directory.GetDirectories(sDir);
	            int i = 0;
	            while (i < directories.Length)
	            {
	                string d = directories[i];
	                this.SetFolderPermissions(d);
	                // Called after each subfolder only, so with 3 subfolders the bar moves through
	                // 2, 3, 4; the root's count is already included at 2.
	                this.updatePBar();
	                this.DirSearch(d);
	                i++;
	            }
	        }
	        catch (global::System.Exception ex)
	        {
	            ProjectData.SetProjectError(ex);
	            this.LogStatus("!!!!! Erro ao criar as permissoes. " + ex.Message);
	            ProjectData.ClearProjectError();
	        }
	    }

		private void SetFolderPermissions(string FolderPath){
		    try
			{
			    this.LogStatus("A criar permissões na pasta: " + FolderPath);
				DirectoryInfo directoryInfo = new DirectoryInfo(FolderPath);
				DirectorySecurity directorySecurity = directoryInfo.GetAccessControl();
				// Allow FullControl with ObjectInherit and ContainerInherit and no propagation
				// flags applies to this folder, its subfolders and its files; the rule is added to
				// the existing access list.
				directorySecurity.AddAccessRule(new global::System.Security.AccessControl.FileSystemAccessRule(this.userAccount, global::System.Security.AccessControl.FileSystemRights.FullControl, global::System.Security.AccessControl.InheritanceFlags.ObjectInherit | global::System.Security.AccessControl.InheritanceFlags.ContainerInherit, global::System.Security.AccessControl.PropagationFlags.None, global::System.Security.AccessControl.AccessControlType.Allow));
				directoryInfo.SetAccessControl(directorySecurity);
				MyProject.Application.DoEvents();
			}
			catch (global::System.Exception ex)
			{
				ProjectData.SetProjectError(ex);
				this.LogStatus("!!!!! Erro ao criar as permissoes. " + ex.Message);
				ProjectData.ClearProjectError();
			}
			// Counted outside the try so a failed folder still advances progress.
			this.nFoldersDone++;
		}

		private void updatePBar()
		{
			// With no counted subfolders the bar switches to an animated marquee instead of a
			// value.
			if (this.nFolders > 0)
			{
				this.pBar.Value = this.nFoldersDone;
			}
			else
			{
				this.pBar.Style = global::System.Windows.Forms.ProgressBarStyle.Marquee;
			}
		}
		private void LogStatus(string t)
		{
			// The selected folder prefix is replaced with a backslash to shorten messages,
			// case-sensitively: with the default folder, "...\\FENSATIA\\Data" is logged as
			// "\\Data".
			this.ListBox1.Items.Add(string.Format("[{0}] {1}", DateAndTime.Now, Strings.Replace(t, this.kgFolder, "\\", 1, -1, CompareMethod.Binary)));
			// Selecting the last item keeps the newest entry scrolled into view.
			this.ListBox1.SelectedIndex = this.ListBox1.Items.Count - 1;
		}

		[MethodImplAttribute(MethodImplOptions.NoOptimization | MethodImplOptions.NoInlining)]
	    private void btnClose_Click(object sender, EventArgs e)
	    {
	        // Close succeeds here only while canClose is true, then EndApp ends the process.
	        this.Close();
	        ProjectData.EndApp();
	    }
	    private void CalcMaxFolders(string sDir)
	    {
	        MyProject.Application.DoEvents();
	        try
	        {
	            string[] directories = Directory.GetDirectories(sDir);
	            int i = 0;
	            while (i < directories.Length)
	            {
	                string sDir2 = directories[i];
	                // Each subfolder found adds one, at every depth; the root itself is not
	                // counted.
	                this.nFolders++;
	                this.CalcMaxFolders(sDir2);
	                i++;
	            }
	        }
	        catch (global::System.Exception ex)
	        {
	            ProjectData.SetProjectError(ex);
	            this.LogStatus("!!!!! Erro ao calcular pastas... " + ex.Message);
	            ProjectData.ClearProjectError();
	        }
	    }
	    private void btnSelFolder_Click(object sender, EventArgs e)
	    {
	        if (this.folderBrowser.ShowDialog() == DialogResult.OK)
	        {
	            // The chosen path replaces the default and is also the prefix LogStatus strips
	            // from messages.
	            this.kgFolder = this.folderBrowser.SelectedPath;
	            this.lblFolder.Text = this.kgFolder;
	        }
	    }
	}
}
