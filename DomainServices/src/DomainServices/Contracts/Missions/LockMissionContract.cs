/*
 * Carries the Ids of missions to lock. The list starts empty.
 */
namespace DomainServices.Contracts.Missions;

public class LockMissionContract
{
    public List<Guid> Ids { get; set; }

    public LockMissionContract()
    {
        Ids = new List<Guid>();
    }
}
