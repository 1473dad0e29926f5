/*
 * Bundles mission list rows, a total mission count and a mission chosen to open automatically.
 */
namespace DomainServices.Contracts.Missions;

public class GetInformationAndMissionListContract
{
    public List<GetMissionListContract> Missions { get; set; }
    public MissionToAutoOpenContract MissionToAutoOpen { get; set; }
    public int TotalMissionsCount { get; set; }
}
