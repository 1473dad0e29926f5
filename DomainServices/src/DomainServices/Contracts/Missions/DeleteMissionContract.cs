/*
 * Lists the identifiers of missions to delete; the constructor starts the list empty rather than
 * null.
 */
namespace DomainServices.Contracts.Missions;

public class DeleteMissionContract
{
    public List<Guid> Ids { get; set; }
    public DeleteMissionContract()
    {
        Ids = [];
    }
}
