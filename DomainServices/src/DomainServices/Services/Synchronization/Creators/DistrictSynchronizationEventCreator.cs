/*
 * Creates a District_Edit event for each District entity, with each contract filled from its
 * entity through the base class's default steps, with no include paths and no reordering.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.Districts;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Creators;

internal class DistrictSynchronizationEventCreator(IRepository<District> repository)
    : AdministrativeEntityGenericSynchronizationEventCreator<District, DistrictFormInputContract>(repository,
        SynchronizationCreatorOrderEnum.Administration_District,
        SynchronizationEventCategory.District, SynchronizationEventType.District_Edit), IDistrictSynchronizationEventCreator;
