/*
 * Publishes one create-or-update synchronization event for a live API user contract, and it does
 * this without the shared administrative base class that the other subservices use. The caller
 * supplies the contract, the entity id and a date. The site id comes from the session manager, and
 * the finished event goes to the emitter service.
 */
using MiviZo.RestApi;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Security.Sessions;

namespace DomainServices.Services.Synchronization.Administration;

public class BraneMexLiveApiUserSynchronizationSubservice :  IBraneMexLiveApiUserSynchronizationSubservice
{
    private readonly ISynchronizationEventEmitterService _synchronizationEventEmitterService;
    private readonly IUserSessionManager _userSessionManager;

    public BraneMexLiveApiUserSynchronizationSubservice(ISynchronizationEventEmitterService synchronizationEventEmitterService, IUserSessionManager userSessionManager)
    {
        _synchronizationEventEmitterService = synchronizationEventEmitterService;
        _userSessionManager = userSessionManager;
    }
    
    /// <summary>
    /// The site id is awaited before the event is built, so an exception from that lookup ends the
    /// method before anything is emitted.
    /// </summary>
    public async Task PublishCreateOrUpdateEvent(BranemexLiveApiUserContract contract, Guid id, DateTime date)
    {
        var siteId = await _userSessionManager.GetCurrentSiteIdAuthorized();
        // The date travels inside the create-contract wrapper, while the id and site id are set on
        // the event itself.
        var syncContract = new BaseSynchronizationCreateContract<BranemexLiveApiUserContract>(contract, date);
        var @event = new BaseSynchronizationEvent(SynchronizationEventType.BraneMexLiveApiUser_CreateOrUpdate,
            SynchronizationEventCategory.BraneMexLiveApiUser, syncContract, id, siteId);
        
        // EmitEvent is always called here with false as its second argument.
        await _synchronizationEventEmitterService.EmitEvent(@event, false);
    }
}
