/*
 * Synchronizes a victim's injury points from the given sequence and returns the operation result
 * synchronously.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Victims;

namespace DomainServices.Interfaces.Victims;

public interface IVictimInjuryService
{
    OperationResultContract SynchronizeVictimInjuries(Guid victimId,
        IEnumerable<VictimInjuryPointContract> injuries);
}
