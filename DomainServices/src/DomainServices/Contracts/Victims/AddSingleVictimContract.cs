/*
 * Input for adding one victim: the shared victim input fields plus a mission id, which ToEntity
 * writes into the entity that the base class builds.
 */
using Interfaces.CommonServices;
using DomainModel.Entitites;

namespace DomainServices.Contracts.Victims;

public class AddSingleVictimContract : VictimInputContract, IResolveNoneExistsDependenciesContract, IRemovePropertyValueContract
{
    public Guid MissionId { get; set; }

    public AddSingleVictimContract()
    {
    }

    public AddSingleVictimContract(Victim victim) : base(victim)
    {
        // A victim with no mission leaves MissionId at Guid.Empty.
        if (victim.MissionId.HasValue)
            MissionId = victim.MissionId.Value;
    }

    public override Victim ToEntity()
    {
        var victim = base.ToEntity();
        // Set after the base has built the entity, so this value is the one that is kept.
        victim.MissionId = MissionId;

        return victim;
    }
}
