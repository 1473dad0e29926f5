namespace DomainServices.Contracts.ObjectManagement.Tasks.Grid;

public class LandmarkObjectManagerTaskGetTasksContract: LandmarkObjectManagerTaskGridContract
{
    public List<LandmarkObjectManagerTaskListItemContract> Tasks { get; set; }
}
