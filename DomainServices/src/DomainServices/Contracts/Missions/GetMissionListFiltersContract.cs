/*
 * Extends the ELS mission list filters with a list of creator values.
 */
namespace DomainServices.Contracts.Missions;

public class GetMissionListFiltersContract : GetElsMissionListFiltersContract
{
    public List<string> Creator { get; set; }
}
