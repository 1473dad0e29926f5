/*
 * Configures the shared administrative synchronization base for Address records. It uses forms
 * built from AddressFormInputContract for both create and edit, and deletes by lists of ids. The
 * address event category and event types are fixed here, so the base class stamps every emitted
 * event with them.
 */
using Common.Enums.EntityEnums;
using Contracts.Administration.Addresses;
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
/// The same AddressFormInputContract fills both the create and update slots, so adding or editing
/// an address takes one input shape. ListIdsContract is the delete input, which matches the
/// DeleteMany event type.
/// </summary>
public class AddressSynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<Address, AddressFormInputContract, AddressFormInputContract, ListIdsContract>, IAddressSynchronizationSubservice
{
    /// <summary>
    /// Forwards the injected services to the base in a different order than they are received. The
    /// repository goes second, before the event emitter.
    /// </summary>
    public AddressSynchronizationSubservice(IUserSessionManager userSessionManager,
                                                   ISynchronizationEventEmitterService synchronizationEventEmitterService,
                                                   IRepository<Address> repository,
                                                   IEntityPropertiesSetterService entityPropertiesSetterService)
        : base(userSessionManager,
               repository,
               synchronizationEventEmitterService,
               entityPropertiesSetterService,
               eventCategory: SynchronizationEventCategory.Address,
               eventTypeWhenCreate: SynchronizationEventType.Addresse_Create,
               eventTypeWhenUpdate: SynchronizationEventType.Addresse_Edit,
               eventTypeWhenDelete: SynchronizationEventType.Address_DeleteMany)
    {
    }
}
