/*
 * Configures the generic administrative creator for resources, with the resource order, category
 * and edit event type, and with the add/edit resource contract as payload. The include paths bring
 * in special equipment, devices, administrative department stations and stream information, with
 * each stream URL's video stream URL. The entity query is also reshaped for loading this wide
 * graph.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
using SynchronizationCreatorOrderEnum = DomainModel.Enums.SynchronizationCreatorOrderEnum;
using Microsoft.EntityFrameworkCore;


namespace DomainServices.Services.Synchronization.Creators;

class ResourceSynchronizationEventCreator : AdministrativeEntityGenericSynchronizationEventCreator<Resource, AddEditResourceContract>, IResourceSynchronizationEventCreator
{
    public ResourceSynchronizationEventCreator(IRepository<Resource> repository)
        : base(repository, SynchronizationCreatorOrderEnum.Resource, SynchronizationEventCategory.Resource,
              SynchronizationEventType.Resource_Edit,
              new[]
              {
                  nameof(Resource.ResourceSpecialEquipment),
                  nameof(Resource.ResourceDevices),
                  nameof(Resource.StreamInformation),
                  $"{nameof(Resource.StreamInformation)}.{nameof(Resource.StreamInformation.Urls)}.{nameof(ResourceStreamUrl.VideoStreamUrl)}",
                  nameof(Resource.AdministrativeDepartmentStations)
              })
    { }

    /// <summary>
    /// AsSplitQuery makes EF Core load each included collection with its own SQL query instead of
    /// one large join. AsNoTracking keeps the loaded graph out of the change tracker. Both are
    /// applied on top of whatever the base query builds.
    /// </summary>
    protected override IQueryable<Resource> GetEntitiesQuery()
    {
        return base.GetEntitiesQuery().AsSplitQuery().AsNoTracking();
    }
}
