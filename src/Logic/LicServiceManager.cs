namespace SelroVik.LicenseActivator.Logic
{
	using System.Web.Services.Protocols;
	using System.Xml;
	using SelroVik.LicenseActivator.LDSProxy;

	/// <summary>
	/// Fetches licenses from the license web service at Arguments.LDSURL
	/// </summary>
	public class LicServiceManager
	{
		/// <summary>
		/// Asks the license web service for the license of an order, bound to the given host ids.
		/// Failures other than the service's own error reply are thrown on.
		/// </summary>
		/// <param name="orderID">The order id</param>
		/// <param name="hostids">The host ids of this machine</param>
		/// <param name="errorCode">0 on success, else the LicServiceExceptionReason number from
		/// the service's error reply</param>
		/// <returns>The license text, or null when the service replied with an error</returns>
		public string GetLicenseText(string orderID, Hostid[] hostids, out int errorCode)
		{
			LicService service = new LicService();
			service.Url = Arguments.LDSURL;
			try
			{
				string licenseText = service.GetLicense(orderID, hostids);
				errorCode = 0;
				return licenseText;
			}
			catch (SoapException ex)
			{
				// The service puts the reason into the fault's detail: <detail><reason>N</reason></detail>
				XmlNode reason = ex.Detail == null ? null : ex.Detail.SelectSingleNode("*[local-name()='reason']");
				if (reason == null)
					throw;
				errorCode = int.Parse(reason.InnerText);
				return null;
			}
		}
	}
}
