namespace Common.Enums
{
	/// <summary>
	/// License levels of BraneMex Live.
	/// </summary>
	public enum BranemexLiveLicenseLevelEnum
	{
		/// <summary>
		/// The none.
		/// </summary>
		None = 0,

		/// <summary>
		/// The bundle.
		/// </summary>
		Bundle = 1,

		/// <summary>
		/// The advanced.
		/// </summary>
		Advanced = 2,

		/// <summary>
		/// The enterprise.
		/// </summary>
		Enterprise = 3,

		/// <summary>
		/// The platinum.
		/// </summary>
		Platinum = 4,

		Lite = 5,
	}
}
