/*
 * Internal contract that applies victim input logic to an input contract and returns nothing.
 */
using DomainServices.Contracts.Victims;

namespace DomainServices.Interfaces.Victims;

internal interface IVictimInputLogicSubservice
{
    void ExecuteVictimInputLogic(VictimInputContract contract);
}
