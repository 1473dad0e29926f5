namespace Common.Enums
{
	/// <summary>
	/// Specifies type of cloning.
	/// </summary>
	public enum CloneTypeEnum
	{
		/// <summary>
		/// Clone as template.
		/// </summary>
		Template = 1,

		/// <summary>
		/// Clone as takeover.
		/// </summary>
		Takeover = 2,
	}
}
