/*
 * Declares the resource type service by combining the shared import, uniqueness, add, edit,
 * restore, synchronized administration and export contracts. Most use
 * FormResourceTypeInputContract, while export uses ResourceTypeImportContract. The interface adds
 * lookups by id, name and service type, and form loaders.
 */
using DomainModel.Entitites;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.Resources.ResourceTypes;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Import;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.ResourceType;

public interface IResourceTypeService :
    IImportableEntityService<FormResourceTypeInputContract>,
    IUniqueEntityService,
    IAddableEntityService<FormResourceTypeInputContract>,
    IEditableEntityService<FormResourceTypeInputContract>,
    IRestorableEntityService,
    ISynchronizedAdministrativeEntityService<FormResourceTypeInputContract, FormResourceTypeInputContract,
        ListIdsContract>,
    IExportableEntityService<ResourceTypeImportContract>
{
    Task<List<ResourceTypeGridContract>> GetAllAsync();
    Task<IsResourceTypeUniqueContract> IsUniqueAsync(IsResourceTypeUniqueInputContract inputContract);
    /// <summary>
    /// The nullable mark is on the Task itself, so callers must test the returned task for null
    /// before awaiting it. serviceType may be passed as null.
    /// </summary>
    Task<ResourceTypeGridContract>? GetByTypeNameAndServiceType(string typeName, ResourceServicesEnum? serviceType);

    Task<Guid?> GetDefaultForImport();

    Task<ResourceTypeFormContract> GetForm();
    Task<ResourceTypeFormContract> GetEditForm(Guid id);

    Task<Guid?> GetIdByNameAsync(string name);
    bool Any(Guid id);
}
