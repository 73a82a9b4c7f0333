namespace SelroVik.LicenseActivator
{
	using System;
	using System.Windows.Forms;
	using SelroVik.LicenseActivator.Logic;

	/// <summary>
	/// The entry point of the License Activator
	/// </summary>
	internal static class Program
	{
		/// <summary>
		/// The exit code returned to the installer: 0 once a license is in place, 1 otherwise
		/// </summary>
		internal static int exitCode = 1;

		/// <summary>
		/// Parses the command line, runs the wizard and returns the exit code.
		/// </summary>
		/// <param name="args">The command line arguments</param>
		/// <returns>The exit code</returns>
		[STAThread]
		private static int Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Arguments.Parse(args);
			Application.Run(new MainForm());
			return exitCode;
		}
	}
}
