using System;

namespace MiviZo.OfflineMapsServer.Exceptions
{
	/// <summary>
	/// Generic offline maps server exception class
	/// </summary>
	[Serializable]
	public class OfflineMapsServerException : Exception
	{
		public OfflineMapsServerException()
		{
		}

		/// <summary>
		/// Appends the site code to the message when it is present; without one the message is left
		/// as it is.
		/// </summary>
		public OfflineMapsServerException(string message, string siteCode) : base(OfflineMapsServerExceptionMessageHelper.GetMessageWithSiteCode(message, siteCode))
		{
		}
	}
}
