using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The steps share the static Arguments and Program.exitCode, and Mono's Windows Forms wants one
// window at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelroVik.LicenseActivator.Tests
{
    /// <summary>
    /// Shows controls in a real window and reaches their parts by name.
    /// </summary>
    internal static class Ui
    {
        public static Form Show(Control step)
        {
            var form = new Form();
            form.ClientSize = step.Size;
            form.Controls.Add(step);
            form.Show();
            return form;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Runs the window's messages until the condition holds, for 30 seconds at most.
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Parses these switches with a new empty folder as the output path, and returns the folder.
        /// </summary>
        public static string ParseArguments(string licServiceUrl, string hostidTypes)
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            Logic.Arguments.Parse(new[] { "-licserviceurl=" + licServiceUrl, "-outputpath=" + dir, "-hostidtypes=" + hostidTypes });
            return dir;
        }
    }
}
