using System;
using System.IO;
using System.Linq;
using System.Threading;
using BrariMex;
using BrariMex.My;
using System.Windows.Forms;
using Xunit;

namespace OBROTRA.Tests.BrariMex
{
    public class UnattendedRunTests
    {
        // The program started with a folder as its argument: Form1 walks the whole tree, logs each folder it grants
        // full control on (or the error the system gives), fills the progress bar and closes itself.
        [Fact]
        public void FolderArgumentRunsOverTheWholeTreeAndClosesTheWindow()
        {
            string root = Path.Combine(Path.GetTempPath(), "brarimex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "a", "a1"));
            Directory.CreateDirectory(Path.Combine(root, "b"));
            try
            {
                MyApplication app = MyProject.Application;
                Form1 form = null;
                var run = new Thread(() =>
                {
                    Application.Idle += (s, e) => form = form ?? Application.OpenForms.OfType<Form1>().FirstOrDefault();
                    app.Run(new[] { root });
                }) { IsBackground = true };
                run.SetApartmentState(ApartmentState.STA);
                run.Start();
                Assert.True(run.Join(TimeSpan.FromSeconds(60)), "the unattended run did not close its window");

                string[] log = form.ListBox1.Items.Cast<string>().Select(l => l.Substring(l.IndexOf("] ") + 2)).ToArray();
                string[] folders = new[] { root }.Concat(Directory.GetDirectories(root, "*", SearchOption.AllDirectories)).ToArray();
                string[] visited = log.Where(l => l.StartsWith("A criar permissões na pasta: ")).ToArray();
                Assert.Equal(folders.Select(f => "A criar permissões na pasta: " + f.Replace(root, "\\")).OrderBy(s => s), visited.OrderBy(s => s));
                Assert.Equal("Terminado!", log.Last());
                Assert.Equal(folders.Length, form.pBar.Maximum);
                Assert.Equal(root, form.lblFolder.Text);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
