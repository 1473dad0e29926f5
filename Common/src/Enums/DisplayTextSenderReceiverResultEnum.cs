namespace Common.Enums
{
	/// <summary>
	/// Filters.
	/// </summary>
	public enum DisplayTextSenderReceiverResultEnum
	{
		/// <summary>
		/// None.
		/// </summary>
		None = 1,

		/// <summary>
		/// Simulation.
		/// </summary>
		Simulation,

		/// <summary>
		/// Simulation template.
		/// </summary>
		SimulationTemplate,
		ConfiguredReceivers,
		ConfiguredReceiversAsTemplate
	}
}
