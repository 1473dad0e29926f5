namespace Common.Enums
{
	/// <summary>
	/// Event generating mode.
	/// </summary>
	public enum ClientGenerateEventsModeEnum
	{
		/// <summary>
		/// Event generating of all mission events.
		/// </summary>
		MissionEventGenerating = 2,

		/// <summary>
		/// Event generating of all global events.
		/// </summary>
		GlobalEventGenerating = 3,

		/// <summary>
		/// No event generating.
		/// </summary>
		None = 4,
	}
}
