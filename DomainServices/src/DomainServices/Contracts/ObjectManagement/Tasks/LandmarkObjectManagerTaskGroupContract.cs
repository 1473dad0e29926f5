/*
 * Groups the task rows of one landmark object with its name, object id and optional last
 * modification date.
 */
namespace DomainServices.Contracts.ObjectManagement.Tasks;

public class LandmarkObjectManagerTaskGroupContract
{
    public Guid LandmarkObjectId { get; set; }
    public string Name { get; set; }
    public string ObjectId { get; set; }
    public DateTime? DateModified { get; set; }
    public List<LandmarkObjectManagerTaskListItemContract> Tasks { get; set; }
}
