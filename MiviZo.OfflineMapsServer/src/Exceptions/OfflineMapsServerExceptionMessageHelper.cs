/*
 * Appends " SiteCode: X." to a message when a site code is present. A null or empty code leaves
 * the message unchanged.
 */
namespace MiviZo.OfflineMapsServer.Exceptions
{
	/// <summary>
	/// Przygotowywanie komunikatu wyjątku
	/// </summary>
	public static class OfflineMapsServerExceptionMessageHelper
	{
		public static string GetMessageWithSiteCode(string message, string siteCode)
		{
			if (string.IsNullOrEmpty(siteCode) == false)
			{
				message = message + " SiteCode: " + siteCode + ".";
			}

			return message;
		}
	}
}
