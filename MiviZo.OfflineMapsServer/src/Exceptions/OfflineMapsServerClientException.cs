using System;

namespace MiviZo.OfflineMapsServer.Exceptions
{
	/// <summary>
	/// Exception rzucany gdy na serwerze znajdują się już pliki o nazwie takiej jak próbujemy dodać.
	/// Uruchominie powoduje wyświetlenie MessageBox-a i przerwanie operacji.
	/// </summary>
	[Serializable]
	public class OfflineMapsServerClientException : Exception
	{
		public OfflineMapsServerClientException()
		{
		}

		/// <summary>
		/// The site code is added to the message when it is given, so the client sees where the
		/// error came from.
		/// </summary>
		public OfflineMapsServerClientException(string message, string siteCode) : base(OfflineMapsServerExceptionMessageHelper.GetMessageWithSiteCode(message, siteCode))
		{
		}
	}
}
