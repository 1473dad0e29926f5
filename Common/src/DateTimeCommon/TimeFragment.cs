namespace Common.DateTimeCommon
{
	/// <summary>
	/// Time fragments.
	/// </summary>
#pragma warning disable SA1602
	public enum TimeFragment
	{
		/// <summary>
		/// Hours.
		/// </summary>
		Hour,

		/// <summary>
		/// Minutes.
		/// </summary>
		Minute,

		/// <summary>
		/// Seconds.
		/// </summary>
		Second,
	}
#pragma warning restore SA1602
}
