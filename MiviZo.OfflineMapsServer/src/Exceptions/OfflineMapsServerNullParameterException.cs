using System;

namespace MiviZo.OfflineMapsServer.Exceptions
{
	/// <summary>
	/// Exception rzucany gdy parametr ma wartość null lub jest pusty.
	/// </summary>
	[Serializable]
	public class OfflineMapsServerNullParameterException : OfflineMapsServerClientException
	{
		private const string message = "Parameter {0} is null or empty.";

		public OfflineMapsServerNullParameterException()
		{
		}

		/// <summary>
		/// Puts the parameter name into the template, for example "Parameter siteCode is null or
		/// empty.", and then the site code is added after it.
		/// </summary>
		public OfflineMapsServerNullParameterException(string parameterName, string siteCode) : base(message.Replace("{0}", parameterName), siteCode)
		{
		}
	}
}
