/*
 * Pairs a list of mission rows with the selected parent mission Ids. Both lists start empty from
 * the constructor.
 */
namespace DomainServices.Contracts.Missions;

public class GetMultiMisionSortContract
{
    public List<GetMissionListContract> Missions { get; set; }
    public List<Guid> SelectedParentMissionsIDs { get; set; }

    public GetMultiMisionSortContract()
    {
        this.Missions = new List<GetMissionListContract>();
        SelectedParentMissionsIDs = new();
    }


}
