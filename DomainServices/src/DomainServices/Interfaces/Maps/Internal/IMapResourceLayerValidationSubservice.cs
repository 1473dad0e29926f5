/*
 * Validates a map resource layer event contract, returning true when it is valid.
 */
using DomainServices.Contracts.Maps.Events;

namespace DomainServices.Interfaces.Maps.Internal;

internal interface IMapResourceLayerValidationSubservice
{
    public bool IsValid(MapResourceLayerEventContract contract);
}
