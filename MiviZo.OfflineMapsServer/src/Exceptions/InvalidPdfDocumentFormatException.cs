using System;

namespace MiviZo.OfflineMapsServer.Exceptions
{
	/// <summary>
	/// Exception to throw when PDF format is invalid
	/// </summary>
	public class InvalidPdfDocumentFormatException : Exception
	{
		/// <summary>
		/// Signals PDF input that could not be read as a valid document.
		/// </summary>
		public InvalidPdfDocumentFormatException()
		{
		}

		public InvalidPdfDocumentFormatException(string message) : base(message)
		{
		}

		public InvalidPdfDocumentFormatException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
