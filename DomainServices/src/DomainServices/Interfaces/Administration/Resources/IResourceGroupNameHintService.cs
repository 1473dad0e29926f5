/*
 * Declares the name hint service, using ResourceGroupNameHintInputContract for synchronized
 * administration, add and edit, with ListIdsContract as the id list type.
 */
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.Resources;

public interface IResourceGroupNameHintService : ISynchronizedAdministrativeEntityService<ResourceGroupNameHintInputContract, ResourceGroupNameHintInputContract, DomainServices.Contracts.Common.ListIdsContract>,
    IAddableEntityService<ResourceGroupNameHintInputContract>, IEditableEntityService<ResourceGroupNameHintInputContract>
{
    /// <summary>
    /// Returns the list directly, without a Task.
    /// </summary>
    List<GetResourceGroupNameHintContract> GetAll();
}
