namespace Common.Enums
{
	/// <summary>
	/// Options for formatting a date time string.
	/// </summary>
	public enum DateTimeFormattingOptionEnum
	{
		/// <summary>
		/// Full Date-Time format.
		/// </summary>
		DateTime = 1,

		/// <summary>
		/// Date only format.
		/// </summary>
		DateOnly,

		/// <summary>
		/// Time only format.
		/// </summary>
		TimeOnly,
	}
}
