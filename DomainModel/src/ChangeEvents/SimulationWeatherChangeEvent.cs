/*
 * Change event carrying a mission's weather change request and its settings as a JSON string.
 */
namespace DomainModel.ChangeEvents
{
    public class SimulationWeatherChangeEvent : ChangeEventBase
    {
        public Guid MissionId { get; set; }
        public string ChangeRequest { get; set; }
        public string WeatherSettingsJson { get; set; }
    }
}
