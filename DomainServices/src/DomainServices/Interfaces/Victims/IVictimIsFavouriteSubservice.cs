/*
 * Updates a victim's favourite flag from a contract and returns the operation result.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Victims;

namespace DomainServices.Interfaces.Victims;

internal interface IVictimIsFavouriteSubservice
{
    Task<OperationResultContract> Update(VictimIsFavouriteContract contract);
}
