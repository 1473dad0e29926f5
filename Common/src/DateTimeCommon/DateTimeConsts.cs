using System.Globalization;

namespace Common.DateTimeCommon
{
	/// <summary>
	/// Date and time consts.
	/// </summary>
	public class DateTimeConsts
	{
		/// <summary>
		/// Defines the DATE_FORMAT.
		/// </summary>
		public static readonly string DATE_FORMAT = CultureInfo.InstalledUICulture.DateTimeFormat.ShortDatePattern;

		/// <summary>
		/// Defines the TIME_FORMAT.
		/// </summary>
		public static readonly string TIME_FORMAT = "HH:mm";
	}
}
