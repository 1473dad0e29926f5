/*
 * Declares reading all FMS color entries and saving a whole list of them in one call.
 */
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.Administration.Resources;

public interface IResourcesFmsColorsService
{
    Task<List<ResourcesFmsColorsContract>> GetAllFmsColors();
    Task<AddOperationResultContract> AddOrUpdateFmsColors(List<ResourcesFmsColorsContract> contract);
}
