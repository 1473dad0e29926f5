/*
 * Weather settings for a mission, held as a JSON string, plus an optional change request.
 */
using System;

namespace DomainServices.Contracts.Simulation;

public class SimulationWeatherContract
{
    public Guid MissionId { get; set; }
    public string? WeatherSettingsJson { get; set; }
    public string? ChangeRequest { get; set; }
}
