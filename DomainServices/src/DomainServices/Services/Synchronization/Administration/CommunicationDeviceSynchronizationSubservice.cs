/*
 * Gives communication devices the shared administrative synchronization behaviour. It does so only
 * by choosing the generic arguments and the event enum values that the inherited base class
 * receives.
 */
using DomainServices.Security.Sessions;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.CommunicationDevices;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// The same form-input contract type fills both the add and the edit positions. ListIdsContract
/// fills the delete position.
/// </summary>
public class CommunicationDeviceSynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<CommunicationDevice,
        CommunicationDeviceFormInputContract,
        CommunicationDeviceFormInputContract, ListIdsContract>,
    ICommunicationDeviceSynchronizationSubservice
{
    /// <summary>
    /// The repository's generic type must match the CommunicationDevice entity argument. The three
    /// event types are positional: create, then edit, then delete-many. Passing them in another
    /// order would give the base the wrong value in each slot, with no compile error, because they
    /// share one enum type.
    /// </summary>
    public CommunicationDeviceSynchronizationSubservice(IUserSessionManager userSessionManager, 
        ISynchronizationEventEmitterService synchronizationEventEmitterService, IRepository<CommunicationDevice> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService)
        : base(userSessionManager, repository, synchronizationEventEmitterService, entityPropertiesSetterService, 
            SynchronizationEventCategory.CommunicationDevice, SynchronizationEventType.CommunicationDevice_Create, SynchronizationEventType.CommunicationDevice_Edit,
            SynchronizationEventType.CommunicationDevice_DeleteMany)
    {
    }
}
