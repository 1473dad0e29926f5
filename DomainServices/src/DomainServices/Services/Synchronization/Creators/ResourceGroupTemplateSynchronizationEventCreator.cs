/*
 * Configures the generic administrative creator for resource group templates, with the template
 * order, category and edit event type, and with the add/edit resource group form contract as
 * payload. Four include paths are passed so that the template's devices, members and
 * administrative department stations are available when the contract is filled.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.ResourcesGroups;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
using SynchronizationCreatorOrderEnum = DomainModel.Enums.SynchronizationCreatorOrderEnum;


namespace DomainServices.Services.Synchronization.Creators;

class ResourceGroupTemplateSynchronizationEventCreator : AdministrativeEntityGenericSynchronizationEventCreator<ResourceGroupTemplate, AddEditResourceGroupFormInputContract>, IResourceGroupTemplateSynchronizationEventCreator
{
    /// <summary>
    /// The dotted third entry names a nested navigation: it reaches through each template device to
    /// its resource device, on top of the plain device collection.
    /// </summary>
    public ResourceGroupTemplateSynchronizationEventCreator(IRepository<ResourceGroupTemplate> repository)
        : base(repository, SynchronizationCreatorOrderEnum.Administration_ResourceGroupTemplate, SynchronizationEventCategory.ResourceGroupTemplate,
              SynchronizationEventType.ResourceGroupTemplate_Edit,
              new[]
              {
                  nameof(ResourceGroupTemplate.ResourceGroupTemplateDevices),
                  nameof(ResourceGroupTemplate.ResourceGroupTemplateMembers),
                  $"{nameof(ResourceGroupTemplate.ResourceGroupTemplateDevices)}.{nameof(ResourceGroupTemplateDevice.ResourceDevice)}",
                  nameof(ResourceGroupTemplate.AdministrativeDepartmentStations)
              })
    { }
}
