/*
 * Manages requests by one user to take over a map from the user who currently holds it. Each
 * pending request sits in a shared container keyed by the requested user's id until it is
 * accepted, rejected or cancelled. TryAddRequestAsync creates the entry and notifies the holder.
 * The accept, reject and cancel paths each look the entry up, check who is calling, send
 * notifications and then remove it by its JobItemId. TryAcceptRequestByKeyAsync does not read the
 * session, so the job handler can call it for requests past their deadline.
 */
using Contracts.Maps;
using DomainModel.Entitites;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Maps.Events.Access;
using DomainServices.Interfaces.Maps.Access;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Notifications.Maps.Access;
using DomainServices.Security;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.Extensions.Configuration;

namespace DomainServices.Services.Maps.Access;

public class CulOvertakingRequestService : ICulOvertakingRequestService
{
    private readonly ICulOvertakingRequestsContainer container;
    private readonly IMapSessionManager mapSessionManager;
    private readonly IMissionMapClientNotifier missionMapClientNotifier;
    private readonly IMapClientNotifier mapClientNotifier;
    private readonly IMapSubservice mapSubservice;
    private readonly IUserSessionManager userSessionManager;
    private readonly IRepository<User> userRepository;
    private readonly IConfiguration configuration;
    

    public CulOvertakingRequestService(
        ICulOvertakingRequestsContainer container,
        IMapSessionManager mapSessionManager,
        IMissionMapClientNotifier missionMapClientNotifier,
        IMapClientNotifier mapClientNotifier,
        IMapSubservice mapSubservice,
        IUserSessionManager userSessionManager,
        IRepository<User> userRepository,
        IConfiguration configuration)
    {
        this.container = container;
        this.mapSessionManager = mapSessionManager;
        this.missionMapClientNotifier = missionMapClientNotifier;
        this.mapClientNotifier = mapClientNotifier;
        this.mapSubservice = mapSubservice;
        this.userSessionManager = userSessionManager;
        this.userRepository = userRepository;
        this.configuration = configuration;
    }


    public async Task<bool> TryAddRequestAsync(Guid requestedUserId, Guid mapId)
    {
        var currentMapUser = await mapSessionManager.GetMapCurrentUser(mapId);

        // Only the user who holds the map can be asked, so a map with no existing current user, or
        // one held by someone else, yields false before anything is stored.
        if (currentMapUser is not ExistingMapCurrentUserContract existingUser || existingUser.CurrentUserId != requestedUserId)
        {
            return false;
        }
        
        var session = await userSessionManager.GetCurrentUserSession();
        var overtakingUserId = session.UserId;
        
        var mapProps = await mapSubservice.GetMapPropertiesAsync(mapId);

        // A missing setting reads as 0, which sets the deadline to now, so the container's GetAll
        // returns the request at once; with 30 the deadline is 30 seconds after now.
        var expirationSeconds = configuration.GetValue<int>("TacticalMap:MapOvertakingRequestExpirationInSeconds");
        var deadline = DateTime.UtcNow.AddSeconds(expirationSeconds);

        var request = new CulOvertakingRequestDto(
            mapProps.SiteId,
            mapProps.MissionId,
            mapId,
            requestedUserId,
            overtakingUserId,
            deadline);

        // If the container refuses the entry, no notification is sent and false is returned.
        if (!container.TryAdd(requestedUserId, request))
        {
            return false;
        }
        
        // An unknown requester is shown with an empty name instead of failing.
        var requesterName = (await userRepository.GetSingleByIdAsync(overtakingUserId))?.Name ?? string.Empty;
        
        await missionMapClientNotifier.SendCulOvertakingRequested(
            new MapEventNotification(
                requestedUserId, 
                mapId,
                mapProps.Name, 
                requesterName));

        return true;
    }

    public async Task<bool> TryAcceptRequestAsync()
    {
        // The accepting caller must be the requested user, because their id is the lookup key.
        var session = await userSessionManager.GetCurrentUserSession();
                
        return await TryAcceptRequestByKeyAsync(session.UserId);
    }

    public async Task<bool> TryAcceptRequestByKeyAsync(Guid requestedUserId)
    {
        // False when no entry is pending for this user, for example after a reject, cancel or
        // earlier accept removed it.
        if (!container.TryGetValue(requestedUserId, out var request) || request.RequestedUserId != requestedUserId)
        {
            return false;
        }
        
        // The holder is cleared before anyone is notified, and the overtaking user is not made the
        // current user here.
        await mapSessionManager.TryClearMapCurrentUserId(request.SiteId, request.MapId, requestedUserId);
        
        var mapProps = await mapSubservice.GetMapPropertiesAsync(request.MapId);
        
        // The three notifications run in parallel: the mission's map list changes, the previous
        // holder loses access, and the overtaking user is told the takeover is allowed.
        await Task.WhenAll(
            missionMapClientNotifier.SendMapListChanged(request.MissionId),
            mapClientNotifier.SendMapAccessRevoked(
                new MapEventNotification(
                    request.RequestedUserId, 
                    request.MapId,
                    mapProps.Name)),
            missionMapClientNotifier.SendCulOvertakingAllowed(         
                new MapEventNotification(
                    request.OvertakingUserId, 
                    request.MapId,
                    mapProps.Name)));
        
        // Removal comes last, so if clearing or any notification throws, the entry stays in the
        // container.
        container.TryRemove(request.RequestedUserId, request.JobItemId);
        
        return true;
    }

    public async Task<bool> TryRejectRequestAsync()
    {
        var session = await userSessionManager.GetCurrentUserSession();
        var rejectingUserId = session.UserId;
        
        if (!container.TryGetValue(rejectingUserId, out var request) || request.RequestedUserId != rejectingUserId)
        {
            return false;
        }
        
        var rejecterName = (await userRepository.GetSingleByIdAsync(rejectingUserId))?.Name ?? string.Empty;
        
        // The denial goes to the overtaking user with the rejecter's name, and the map name is
        // passed as null.
        await missionMapClientNotifier.SendCulOvertakingDenied(
            new MapEventNotification(
                request.OvertakingUserId,
                request.MapId,
                null,
                rejecterName));
        
        container.TryRemove(request.RequestedUserId, request.JobItemId);
        
        return true;
    }

    public async Task<bool> TryCancelRequestAsync(Guid requestedUserId)
    {
        var session = await userSessionManager.GetCurrentUserSession();
        var cancellingUserId = session.UserId;
        
        // Only the user who made the request can cancel it; anyone else gets false and the entry
        // is left in place.
        if (!container.TryGetValue(requestedUserId, out var request) || request.OvertakingUserId != cancellingUserId)
        {
            return false;
        }
        
        var cancellerName = (await userRepository.GetSingleByIdAsync(cancellingUserId))?.Name ?? string.Empty;
        
        // The requested user is told the request was withdrawn, along with the canceller's name.
        await missionMapClientNotifier.SendCulOvertakingCanceled(
            new MapEventNotification(
                requestedUserId,
                request.MapId,
                null,
                cancellerName));
        
        container.TryRemove(requestedUserId, request.JobItemId);

        return true;
    }
}
