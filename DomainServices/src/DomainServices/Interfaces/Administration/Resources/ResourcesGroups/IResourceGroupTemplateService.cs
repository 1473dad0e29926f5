/*
 * Declares the resource group template service. It uses AddEditResourceGroupFormInputContract for
 * synchronized administration, add, edit and AddRange, plus reads for the grid, forms and export.
 */
using DomainModel.Entitites;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Administration.Resources.ResourcesGroups;
using DomainServices.Contracts.Import;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.Resources.ResourcesGroups;

public interface IResourceGroupTemplateService : ISynchronizedAdministrativeEntityService<
        AddEditResourceGroupFormInputContract,
        AddEditResourceGroupFormInputContract,
        ListIdsContract>,
    IAddableEntityService<AddEditResourceGroupFormInputContract>,
    IEditableEntityService<AddEditResourceGroupFormInputContract>, IUniqueEntityService
{
    Task<List<GetResourceGroupContract>> GetAll();
    Task<GetResourceGroupFormContract> GetForm(ResourceGroupTemplate? entity = null);
    Task<GetResourceGroupFormContract> GetEditForm(Guid id);

    Task<bool> IsNameAndServiceTypeAlreadyUsed(string groupName, ResourceServicesEnum serviceType, Guid? excludeGroupTemplateId);

    /// <summary>
    /// Returns a Task with no result, so a failure can reach callers only through the task itself.
    /// </summary>
    Task AddRange(List<AddEditResourceGroupFormInputContract> listGroupToAdd);

    /// <summary>
    /// Export goes through this dedicated method returning ResourceGroupImportContract items, since
    /// this interface does not inherit IExportableEntityService.
    /// </summary>
    Task<IList<ResourceGroupImportContract>> GetEntitesGroupToExport();
    Task<Guid?> GetIdByNameAsync(string name);
    /// <summary>
    /// The only synchronous member declared here.
    /// </summary>
    bool Any(Guid id);
}
