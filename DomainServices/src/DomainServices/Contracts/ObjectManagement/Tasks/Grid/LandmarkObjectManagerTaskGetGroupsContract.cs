namespace DomainServices.Contracts.ObjectManagement.Tasks.Grid;

public class LandmarkObjectManagerTaskGetGroupsContract : LandmarkObjectManagerTaskGridContract
{
    public List<LandmarkObjectManagerTaskGroupContract> Groups { get; set; }
}
