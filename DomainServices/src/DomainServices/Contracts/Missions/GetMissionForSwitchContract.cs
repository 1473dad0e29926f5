/*
 * Carries the few identifying fields needed to pick a mission to switch to, with no logic or
 * defaults.
 */
namespace DomainServices.Contracts.Missions;

public class GetMissionForSwitchContract
{
    public Guid Id { get; set; }
    public int? YearId { get; set; }
    public string DispatchNumber { get; set; }
    public string AlarmKeyword { get; set; }
    public string AlarmDetail { get; set; }
    public DateTime StartDate { get; set; }
    public string MapAddress { get; set; }
}
