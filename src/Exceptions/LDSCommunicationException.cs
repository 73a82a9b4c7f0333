namespace SelroVik.LicenseActivator.Exceptions
{
	using System;

	/// <summary>
	/// Thrown when a problem occurs when contacting the license server
	/// </summary>
	public class LDSCommunicationException : System.ApplicationException
	{
		/// <summary>
		/// Initializes a new instance of the LDSCommunicationException class.
		/// </summary>
		/// <param name="message">The exception message</param>
		public LDSCommunicationException(string message) : base(message)
		{
		}
	}
}
