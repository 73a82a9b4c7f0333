namespace SelroVik.LicenseActivator.Logic
{
	using System.Text.RegularExpressions;
	using System.Windows.Forms;

	/// <summary>
	/// Defines all the logic for step one
	/// </summary>
	public class Step1Controller
	{
		/// <summary>
		/// Ensures that the input specified is in the correct format (XXXXX) and consists
		/// of either an alphabetical or numerical character.
		/// </summary>
		/// <param name="input">The input to check</param>
		/// <returns>True if the input is OK, false otherwise</returns>
		public bool IsValidOrderIDFragment(string input)
		{
			// An empty fragment counts as valid. A null input reaches Regex.Match, which throws.
			if (input != string.Empty)
			{
				Regex theRegEx = new Regex(@"[A-Z0-9]{1,5}");
				Match theMatch = theRegEx.Match(input);
				// The pattern is unanchored, so this length check makes it apply to the whole
				// input. Lowercase letters are rejected.
				if (theMatch.Success && theMatch.Length == input.Length)
				{
					return true;
				}
				return false;
			}
			return true;
		}
	}
}
