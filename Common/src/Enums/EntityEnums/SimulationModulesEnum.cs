/*
 * Simulation module identifiers with the fixed numbers 13, 15, 16 and 17.
 */
namespace Common.Enums.EntityEnums
{
	public enum SimulationModulesEnum
	{
		Simulation = 13, 
		SimulationTemplate = 15,
		Timeline = 16,
		WeatherTimeline = 17
	}
}
