/*
 * Asynchronously converts a sequence of resource marker DTOs into a sequence of
 * GetResourceMarkerContract objects.
 */
using DomainServices.Contracts.MapObjects.Resources;
using DomainServices.Dto.Resources;

namespace DomainServices.Interfaces.Maps.Internal;

public interface IGetResourceMarkerContractCreator
{
    Task<IEnumerable<GetResourceMarkerContract>> Create(IEnumerable<ResourceMarkerDto> dtos);
}
