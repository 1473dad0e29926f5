/*
 * Internal validator for a victim input contract within a given mission.
 */
using DomainServices.Contracts.Victims;

namespace DomainServices.Interfaces.Victims;

internal interface IVictimValidationSubservice
{
    void ValidateInputContract(VictimInputContract inputContract, Guid missionId);
}
