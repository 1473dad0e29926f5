/*
 * Wires the generic administrative synchronization subservice to ExtendedProperty entities. A
 * create, edit or delete handled by the base class is stored through the ExtendedProperty
 * repository. It is then announced with the ExtendedProperty event category and the matching event
 * type. The same form contract is used for create and update, while delete works on a list of ids.
 */
using Common.Enums.EntityEnums;
using Contracts.Administration.ExtendedProperties;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Security.Sessions;
using DomainServices.Services.Synchronization.Administration;
using Entitites;
using Framework.DataAccess.DataContext.Repositories;

namespace Services.Synchronization.Administration;

using Interfaces.CommonServices;
using Interfaces.Synchronization.Administration;

/// <summary>
/// Implements IExtendedPropertySynchronizationSubservice purely through the inherited base. No
/// member is added or overridden here.
/// </summary>
public class ExtendedPropertySynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<ExtendedProperty, ExtendedPropertyFormInputContract, ExtendedPropertyFormInputContract, ListIdsContract>,
                                                         IExtendedPropertySynchronizationSubservice
{
    /// <summary>
    /// All four dependencies go straight to the base. The event category and the three event types
    /// are the only values this class decides.
    /// </summary>
    public ExtendedPropertySynchronizationSubservice(IUserSessionManager userSessionManager,
                                                     ISynchronizationEventEmitterService synchronizationEventEmitterService,
                                                     IRepository<ExtendedProperty> repository,
                                                     IEntityPropertiesSetterService entityPropertiesSetterService)
        : base(userSessionManager,
               repository,
               synchronizationEventEmitterService,
               entityPropertiesSetterService,
               eventCategory: SynchronizationEventCategory.ExtendedProperty,
               eventTypeWhenCreate: SynchronizationEventType.ExtendedProperty_Create,
               eventTypeWhenUpdate: SynchronizationEventType.ExtendedProperty_Edit,
               eventTypeWhenDelete: SynchronizationEventType.ExtendedProperty_DeleteMany)
    {
    }
}
