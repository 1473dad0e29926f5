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
/// Sync handling for addresses; create and update both take AddressFormInputContract, delete takes
/// a list of ids.
/// </summary>
public class AddressSynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<Address, AddressFormInputContract, AddressFormInputContract, ListIdsContract>, IAddressSynchronizationSubservice
{
    public AddressSynchronizationSubservice(IUserSessionManager userSessionManager,
                                                   ISynchronizationEventEmitterService synchronizationEventEmitterService,
                                                   IRepository<Address> repository,
                                                   IEntityPropertiesSetterService entityPropertiesSetterService)
        : base(userSessionManager,
               repository,
               synchronizationEventEmitterService,
               entityPropertiesSetterService,
               EventCategory: SynchronizationEventCategory.Address,
               CreateGeneratedEventType: SynchronizationEventType.Addresse_Create,
               UpdateGeneratedEventType: SynchronizationEventType.Addresse_Edit,
               DeleteGeneratedEventType: SynchronizationEventType.Address_DeleteMany)
    {
    }
}
