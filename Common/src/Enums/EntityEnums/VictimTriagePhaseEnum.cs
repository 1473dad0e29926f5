/*
 * Triage phases as explicit values: AppliedFor 1, Started 2, Finished 3.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[GenerateClientEnum]
	public enum VictimTriagePhaseEnum
	{
		AppliedFor = 1, // Antrag gestellt

		Started = 2, // Gestartet

		Finished = 3,
	}
}
