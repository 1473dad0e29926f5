/*
 * Returns the event storage for the current synchronization role, resolved from the service
 * provider on each call, so a role change applies on the next call. A master gets the master
 * storage, a client gets the client storage, no synchronization gets null, and any other role
 * throws a SynchronizationException.
 */
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Interfaces.Synchronization;
using Common.Enums.EntityEnums;
using DomainServices.Exceptions.SynchronizationExceptions;

namespace DomainServices.Services.Synchronization.Internal.Events;

public class EventStorageProvider : IEventStorageProvider
{
    private readonly IServiceProvider serviceProvider;
    private readonly ISynchronizationSettingsService synchronizationSettingsService;

    public EventStorageProvider(
        IServiceProvider serviceProvider,
        ISynchronizationSettingsService synchronizationSettingsService)
    {
        this.serviceProvider = serviceProvider;
        this.synchronizationSettingsService = synchronizationSettingsService;
    }

    public IEventStorage GetEventStorage()
    {
        var role = synchronizationSettingsService.GetSynchronizationRole();
        // GetService returns null for an unregistered type, so the master and client cases can
        // also yield null.
        return role switch
        {
            SynchronizationRoleEnum.Master => (IEventStorage)serviceProvider.GetService(typeof(IMasterEventStorage)),
            SynchronizationRoleEnum.Client => (IEventStorage)serviceProvider.GetService(typeof(IClientEventStorage)),
            SynchronizationRoleEnum.NoSynchronization => null,
            _ => throw new SynchronizationException("Invalid role for event storage")
        };
    }
}
