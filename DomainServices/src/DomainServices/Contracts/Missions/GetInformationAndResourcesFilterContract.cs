/*
 * Selects which mission to load and whether to treat it as a multi mission.
 */
namespace DomainServices.Contracts.Missions;

public class GetInformationAndResourcesFilterContract
{
    public Guid MissionId { get; set; }
    public bool IsMultiMission { get; set; }
}
