/*
 * Simulator timer states: running is 1 and paused is 2.
 */
namespace Common.Enums.EntityEnums
{
	public enum TrainingSimulatorTimerStateEnum
	{
		Running=1,
		Paused=2
	}
}
