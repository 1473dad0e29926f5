/*
 * Adds an arrow map element built from a data string and returns the add result synchronously.
 */
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.TacticalMap;

public interface IMapElementContractService
{
    AddOperationResultContract AddArrow(string data);
}
