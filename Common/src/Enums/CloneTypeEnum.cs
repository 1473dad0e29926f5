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
		Mission = 3,
		Total = 4,
		ReconSwitch = 5,
		Simulation = 6,
		Deep = 7,
		Copy = 8
	}
}
