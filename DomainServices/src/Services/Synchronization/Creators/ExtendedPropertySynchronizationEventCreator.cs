/*
 * Binds the generic administrative synchronization event creator to ExtendedProperty entities and
 * their form input contract, passing the repository along with a fixed creator order, event
 * category and edit event type.
 */
using Contracts.Administration.ExtendedProperties;
using DomainModel.Enums;
using DomainServices.Services.Synchronization.Creators;
using Entitites;
using Framework.DataAccess.DataContext.Repositories;

namespace Services.Synchronization.Creators;

public class ExtendedPropertySynchronizationEventCreator(
        IRepository<ExtendedProperty> repository)
    : AdministrativeEntityGenericSynchronizationEventCreator<ExtendedProperty,
            ExtendedPropertyFormInputContract>(repository,
        SynchronizationCreatorOrderEnum.ExtendedProperty,
        Common.Enums.EntityEnums.SynchronizationEventCategory.ExtendedProperty,
        Common.Enums.EntityEnums.SynchronizationEventType.ExtendedProperty_Edit);
