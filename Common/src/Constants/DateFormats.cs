namespace Common.Constants
{
	/// <summary>
	/// Date time formats.
	/// Dates are defined in static class, so they can be the only source in the project.
	/// Some are defined as constants.
	/// </summary>
	public class DateFormats
	{
		/// <summary>
		/// Format code for short date, which means only year, month and day.
		/// </summary>
		public const string ShortDate = "yyyy-MM-dd";

		/// <summary>
		/// Format code for log timestamp.
		/// </summary>
		public const string LogEntry = "yyyy-MM-dd HH:mm:ss";

		/// <summary>
		/// When insert date time into ms map's password, the format only include day, month, hour, minure, and last two digits of password are changed to extend length to 8.
		/// </summary>
		public const string MapDatePasswordFormat = "dd.MM.yyyy HH:mm";
	}
}
