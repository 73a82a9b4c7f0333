namespace SelroVik.LicenseActivator.Logic
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Handles construction of the command line parameters
	/// </summary>
	public static class Arguments
	{
		private static string ldsURL;
		private static string licenseFilePath;
		private static string[] hostidTypes;

		/// <summary>
		/// Gets the LDS URL
		/// </summary>
		public static string LDSURL { get { return Arguments.ldsURL; } }

		/// <summary>
		/// Gets the license file path
		/// </summary>
		public static string LicenseFilePath { get { return Arguments.licenseFilePath; } }

		/// <summary>
		/// Gets the array of host id types passed
		/// </summary>
		public static string[] HostidTypes { get { return Arguments.hostidTypes; } }

		/// <summary>
		/// Parses the command line arguments and assigns
		/// </summary>
		/// <param name="args">The command line arguments to parse.</param>
		public static void Parse(string[] args)
		{
			foreach (string argument in args)
			{
				// The switch name is matched case-insensitively, but the value keeps its case. A
				// repeated switch overwrites the earlier value.
				if (argument.ToLower().StartsWith("-outputpath="))
				{
					// Only the first '=' is cut, so the value may itself contain '='.
					licenseFilePath = argument.Substring(argument.IndexOf('=') + 1);
					// A trailing backslash is ensured so callers can append a file name directly.
					if (licenseFilePath != string.Empty && !licenseFilePath.EndsWith("\\"))
					{
						licenseFilePath += "\\";
					}
				}

				if (argument.ToLower().StartsWith("-licserviceurl="))
				{
					ldsURL = argument.Substring(argument.IndexOf('=') + 1);
				}

				if (argument.ToLower().StartsWith("-hostidtypes="))
				{
					string hostIdTypesString = argument.Substring(argument.IndexOf('=') + 1);
					// Empty pieces are kept; for example "a;;b" gives three entries. If the switch
					// is absent, HostidTypes stays null.
					hostidTypes = hostIdTypesString.Split(';');
				}
			}

			if (string.IsNullOrEmpty(ldsURL))
			{
				MessageBox.Show("Not enough arguments: -licserviceurl parameter was not supplied.", "License Activator", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Environment.Exit(1);
			}

			if (string.IsNullOrEmpty(licenseFilePath))
			{
				MessageBox.Show("Not enough arguments: -outputpath parameter was not supplied.", "License Activator", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Environment.Exit(1);
			}
		}
	}
}
