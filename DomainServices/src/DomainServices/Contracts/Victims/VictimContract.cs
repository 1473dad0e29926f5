/*
 * Victim input plus a mission id, which the entity constructor here does not set.
 */
using DomainModel.Entitites;

namespace DomainServices.Contracts.Victims;

public class VictimContract : VictimInputContract
{
    public Guid MissionId { get; set; }

    public VictimContract()
    {
    }

    public VictimContract(Victim victim) : base(victim)
    {
    }
}
