/*
 * Tracks requests by one user to take over a map that another user currently holds, stored in a
 * shared container looked up by map id. Each local operation (add, accept, cancel, reject, remove)
 * checks that container, updates map session state or the container, notifies the affected users,
 * and publishes a synchronization event describing the change. The matching FromEvent methods
 * replay a received event's contract against the local container and notify users without
 * publishing anything. PublishMapOvertakingEvent sends each event to all clients when this node is
 * master and to the master otherwise.
 */
using Common.Constants;
using Common.Enums;
using Common.Enums.EntityEnums;
using Contracts.Maps;
using DomainModel.Entitites;
using DomainServices.Contracts.Maps;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Maps.Events.Access;
using DomainServices.Interfaces.Maps.Access;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Notifications.Maps.Access;
using DomainServices.Security;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Services.Synchronization.Helpers;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Contracts.Synchronization.Events;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.Extensions.Configuration;
using DomainServices.Interfaces.Security;

namespace DomainServices.Services.Maps.Access;

public class MapOvertakingRequestService : IMapOvertakingRequestService
{
    private readonly IMapSessionManager mapSessionManager;
    /// <summary>
    /// Holds pending requests keyed by map id; every public method reads or changes it, and removal
    /// needs both the map id and the request's JobItemId.
    /// </summary>
    private readonly IMapOvertakingRequestsContainer mapOvertakingRequestsContainer;
    private readonly IMapClientNotifier mapClientNotifier;
    private readonly IMissionMapClientNotifier missionMapClientNotifier;
    private readonly ISynchronizationSettingsService synchronizationSettingsService;
    private readonly IConfiguration configuration;
    private readonly IRepository<User> userRepository;
    private readonly IMapSubservice mapSubservice;
    private readonly IEventEmitter eventPublisher;

    public MapOvertakingRequestService(
        ISynchronizationSettingsService synchronizationSettingsService,
        IEventEmitter eventPublisher,
        IMapSessionManager mapSessionManager,
        IMapOvertakingRequestsContainer mapOvertakingRequestsContainer,
        IMapClientNotifier mapClientNotifier,
        IMissionMapClientNotifier missionMapClientNotifier,
        IConfiguration configuration,
        IRepository<User> userRepository,
        IMapSubservice mapSubservice)
    {
        this.synchronizationSettingsService = synchronizationSettingsService;
        this.eventPublisher = eventPublisher;
        this.mapSessionManager = mapSessionManager;
        this.mapOvertakingRequestsContainer = mapOvertakingRequestsContainer;
        this.mapClientNotifier = mapClientNotifier;
        this.missionMapClientNotifier = missionMapClientNotifier;
        this.configuration = configuration;
        this.userRepository = userRepository;
        this.mapSubservice = mapSubservice;
    }

    /// <summary>
    /// Returns true only when the container accepts the new request; only then is the current
    /// holder notified and an AddRequest event published.
    /// </summary>
    public async Task<bool> TryAddRequestAsync(Guid siteId, Guid missionId, Guid mapId, Guid requestingUserId, string mapName, bool isMapSupportingGeolocation)
    {
        // Any result other than an ExistingMapCurrentUserContract, including null, ends here with
        // false.
        if (await mapSessionManager.GetMapCurrentUser(mapId) is not ExistingMapCurrentUserContract existingMapUser)
        {
            return false;
        }

        // A user cannot request a map they already hold.
        if (existingMapUser.CurrentUserId == requestingUserId)
        {
            return false;
        }

        // GetValue<int> yields 0 when the key is missing, which makes the deadline the current
        // time; with a value of 30 the deadline is UtcNow plus 30 seconds.
        var requestExpirationInSeconds = configuration.GetValue<int>("TacticalMap:MapOvertakingRequestExpirationInSeconds");
        var requestDeadline = DateTime.UtcNow.AddSeconds(requestExpirationInSeconds);

        var user = await userRepository.GetSingleByIdAsync(requestingUserId);
        // A user that is not found gives an empty name rather than failing the request.
        var userName = user?.Name ?? String.Empty;

        var request = new MapOvertakingRequestDto(siteId, missionId, mapId, existingMapUser.CurrentUserId, requestingUserId, requestDeadline, isMapSupportingGeolocation);
        var isAdded = mapOvertakingRequestsContainer.TryAdd(mapId, request);
        if (isAdded)
        {
            // The notification goes to the current holder and carries the requester's name.
            await mapClientNotifier.SendMapOvertakingRequested(new MapEventNotification(existingMapUser.CurrentUserId, mapId, mapName, userName));
            // The event carries the whole request and the map name; mapId and userId stay null
            // because TryAddRequestAsyncFromEvent reads only contract.Request and
            // contract.MapName.
            await PublishMapOvertakingEvent(MapOvertakingServiceTypeEnum.AddRequest, null, null, null, null, request, mapName);
        }

        return isAdded;
    }

    /// <summary>
    /// Applies an AddRequest event by inserting the received request as is. If the container takes
    /// it, Request.RequestedUserId is notified, with the name looked up for that same user. Nothing
    /// is published.
    /// </summary>
    public async Task<bool> TryAddRequestAsyncFromEvent(MapOvertakingRequestContract contract)
    {
        var isAdded = mapOvertakingRequestsContainer.TryAdd(contract.Request.MapId, contract.Request);
        if (isAdded)
        {
            var user = await userRepository.GetSingleByIdAsync(contract.Request.RequestedUserId);
            var userName = user?.Name ?? String.Empty;
            await mapClientNotifier.SendMapOvertakingRequested(new MapEventNotification(contract.Request.RequestedUserId, contract.Request.MapId, contract.MapName, userName));
        }

        return isAdded;
    }

    /// <summary>
    /// Only RequestedUserId may accept. On success, the map's current user is switched through
    /// mapSessionManager and OvertakingUserId's view-mode entry for the map is cleared. Both users
    /// and the mission map list are then notified, the request is removed and an AcceptRequest
    /// event is published.
    /// </summary>
    public async Task<bool> TryAcceptRequestAsync(Guid mapId, Guid acceptingUserId)
    {
        if (!mapOvertakingRequestsContainer.TryGetValue(mapId, out var request))
        {
            return false;
        }

        if (request.RequestedUserId != acceptingUserId)
        {
            return false;
        }

        var isSuccessfullyAccepted = await mapSessionManager.TrySetMapCurrentUserId(
            request.SiteId,
            request.MissionId,
            request.MapId,
            request.OvertakingUserId,
            request.RequestedUserId,
            request.IsMapSupportingGeolocation);
        // If the session manager refuses the switch, the request is rejected on the accepter's
        // behalf and false is returned. That rejection also publishes RejectRequest and removes
        // the request.
        if (!isSuccessfullyAccepted)
        {
            await TryRejectRequestAsync(mapId, acceptingUserId);
            return false;
        }

        // If OvertakingUserId has this map among its view-mode maps in the mission, its viewer
        // entry is cleared now that it has been set as current user.
        var mapsInViewMode = mapSessionManager.GetUserMapsInViewMode(request.OvertakingUserId, request.MissionId);
        if (mapsInViewMode.Any(x => x == request.MapId))
        {
            await mapSessionManager.TryClearMapCurrentViewerId(request.MissionId, request.MapId, request.OvertakingUserId);
        }

        var mapProps = await mapSubservice.GetMapPropertiesAsync(request.MapId, false);

        // The three notifications run concurrently. RequestedUserId is told its access is revoked,
        // and OvertakingUserId is told the overtaking was allowed.
        await Task.WhenAll(
            missionMapClientNotifier.SendMapListChanged(request.MissionId),
            mapClientNotifier.SendMapAccessRevoked(new MapEventNotification(request.RequestedUserId, request.MapId, mapProps.Name)),
            mapClientNotifier.SendMapOvertakingAllowed(new MapEventNotification(request.OvertakingUserId, request.MapId, mapProps.Name))
        );

        // TryRemoveRequestAsync publishes its own RemoveRequest event, so remote nodes receive
        // RemoveRequest before AcceptRequest.
        await TryRemoveRequestAsync(mapId, request.JobItemId); // remove request after successfully aceepting
        // mapName is empty here; the receiving side takes the name from mapSubservice instead.
        await PublishMapOvertakingEvent(MapOvertakingServiceTypeEnum.AcceptRequest, null, mapId, null, acceptingUserId, request, "");

        return isSuccessfullyAccepted;
    }

    /// <summary>
    /// Replays an AcceptRequest event. contract.MapId and contract.UserId must be set, as the local
    /// accept publishes them; otherwise .Value throws InvalidOperationException. Follows the same
    /// steps as TryAcceptRequestAsync but falls back to the FromEvent reject and remove paths, none
    /// of which publish.
    /// </summary>
    public async Task<bool> TryAcceptRequestAsyncFromEvent(MapOvertakingRequestContract contract)
    {
        if (!mapOvertakingRequestsContainer.TryGetValue(contract.MapId.Value, out var request))
        {
            return false;
        }

        if (request.RequestedUserId != contract.UserId.Value)
        {
            return false;
        }

        var isSuccessfullyAccepted = await mapSessionManager.TrySetMapCurrentUserId(
            request.SiteId,
            request.MissionId,
            request.MapId,
            request.OvertakingUserId,
            request.RequestedUserId,
            request.IsMapSupportingGeolocation);
        if (!isSuccessfullyAccepted)
        {
            await TryRejectRequestAsyncFromEvent(contract);
            return false;
        }

        var mapsInViewMode = mapSessionManager.GetUserMapsInViewMode(request.OvertakingUserId, request.MissionId);
        if (mapsInViewMode.Any(x => x == request.MapId))
        {
            await mapSessionManager.TryClearMapCurrentViewerId(request.MissionId, request.MapId, request.OvertakingUserId);
        }

        var mapProps = await mapSubservice.GetMapPropertiesAsync(request.MapId, false);

        await Task.WhenAll(
            missionMapClientNotifier.SendMapListChanged(request.MissionId),
            mapClientNotifier.SendMapAccessRevoked(new MapEventNotification(request.RequestedUserId, request.MapId, mapProps.Name)),
            mapClientNotifier.SendMapOvertakingAllowed(new MapEventNotification(request.OvertakingUserId, request.MapId, mapProps.Name))
        );

        // Only RemoveRequest events carry a JobItemId, so the local request's id is copied into
        // the contract before removal, which needs it.
        contract.JobItemId = request.JobItemId;
        await TryRemoveRequestAsyncFromEvent(contract); // remove request after successfully aceepting

        return isSuccessfullyAccepted;
    }

    /// <summary>
    /// Needs only that a request exists for the map. requestingUserId supplies the event's UserId
    /// and the name shown to mapOwnerUserId. Returns true once a request is found, even if the
    /// final removal fails.
    /// </summary>
    public async Task<bool> TryCancelRequest(Guid mapId, Guid mapOwnerUserId, Guid requestingUserId)
    {
        if (!mapOvertakingRequestsContainer.TryGetValue(mapId, out var request))
        {
            return false;
        }

        var requestingUser = await userRepository.GetSingleByIdAsync(requestingUserId);
        var requestingUserName = requestingUser?.Name ?? String.Empty;

        var mapProps = await mapSubservice.GetMapPropertiesAsync(request.MapId, false);

        // The CancelRequest event goes out before the owner is notified and before
        // TryRemoveRequestAsync publishes RemoveRequest.
        await PublishMapOvertakingEvent(MapOvertakingServiceTypeEnum.CancelRequest, null, mapId, mapOwnerUserId, requestingUserId, request, "");

        await mapClientNotifier.SendMapOvertakingCanceled(new MapEventNotification(mapOwnerUserId, mapId, mapProps.Name, requestingUserName));

        await TryRemoveRequestAsync(mapId, request.JobItemId);
        return true;

    }

    /// <summary>
    /// Applies a CancelRequest event without publishing. MapId, UserId and MapOwnerUserId must all
    /// be set, as the local cancel publishes them.
    /// </summary>
    public async Task<bool> TryCancelRequestFromEvent(MapOvertakingRequestContract contract)
    {
        if (!mapOvertakingRequestsContainer.TryGetValue(contract.MapId.Value, out var request))
        {
            return false;
        }

        var requestingUser = await userRepository.GetSingleByIdAsync(contract.UserId.Value);
        var requestingUserName = requestingUser?.Name ?? String.Empty;

        var mapProps = await mapSubservice.GetMapPropertiesAsync(request.MapId, false);

        await mapClientNotifier.SendMapOvertakingCanceled(new MapEventNotification(contract.MapOwnerUserId.Value, contract.MapId.Value, mapProps.Name, requestingUserName));

        // The CancelRequest event carries no JobItemId, so the local request's id is used for
        // removal.
        contract.JobItemId = request.JobItemId;
        await TryRemoveRequestAsyncFromEvent(contract);
        return true;

    }

    /// <summary>
    /// Only RequestedUserId may reject. Returns true whenever the request exists and matches, even
    /// if removal fails. OvertakingUserId and the mission map list are notified only when removal
    /// succeeds.
    /// </summary>
    public async Task<bool> TryRejectRequestAsync(Guid mapId, Guid rejectingUserId)
    {
        if (!mapOvertakingRequestsContainer.TryGetValue(mapId, out var request))
        {
            return false;
        }

        if (request.RequestedUserId != rejectingUserId)
        {
            return false;
        }

        await PublishMapOvertakingEvent(MapOvertakingServiceTypeEnum.RejectRequest, null, mapId, null, rejectingUserId, request, "");

        if (await TryRemoveRequestAsync(mapId, request.JobItemId))
        {
            var mapProps = await mapSubservice.GetMapPropertiesAsync(mapId, false);
            // There is no empty-string fallback here, so the notification can carry a null name
            // when the user is not found.
            var userName = (await userRepository.GetSingleByIdAsync(rejectingUserId))?.Name;
            await Task.WhenAll(
                missionMapClientNotifier.SendMapListChanged(request.MissionId),
                mapClientNotifier.SendMapOvertakingDenied(new MapEventNotification(request.OvertakingUserId, request.MapId, mapProps.Name, userName))
            );
        }


        return true;
    }

    /// <summary>
    /// Applies a RejectRequest event without publishing. The request must exist locally and the
    /// contract's UserId must match RequestedUserId, mirroring the local reject.
    /// </summary>
    public async Task<bool> TryRejectRequestAsyncFromEvent(MapOvertakingRequestContract contract)
    {
        if (!mapOvertakingRequestsContainer.TryGetValue(contract.MapId.Value, out var request))
        {
            return false;
        }

        if (request.RequestedUserId != contract.UserId.Value)
        {
            return false;
        }

        // The RejectRequest event carries no JobItemId, so it is copied from the local request
        // before removal.
        contract.JobItemId = request.JobItemId;
        if (await TryRemoveRequestAsyncFromEvent(contract)) // remove request after rejecting
        {
            var mapProps = await mapSubservice.GetMapPropertiesAsync(contract.MapId.Value, false);
            var userName = (await userRepository.GetSingleByIdAsync(contract.UserId.Value))?.Name;
            await Task.WhenAll(
                missionMapClientNotifier.SendMapListChanged(request.MissionId),
                mapClientNotifier.SendMapOvertakingDenied(new MapEventNotification(request.OvertakingUserId, request.MapId, mapProps.Name, userName))
            );
        }

        return true;
    }

    /// <summary>
    /// The container lookup is synchronous, so its result is wrapped in a completed task, which is
    /// null when no request exists for the map.
    /// </summary>
    public Task<MapOvertakingRequestDto> GetCurrentRequestOrNullAsync(Guid mapId)
    {
        if (mapOvertakingRequestsContainer.TryGetValue(mapId, out var request))
        {
            return Task.FromResult(request);
        }

        return Task.FromResult<MapOvertakingRequestDto>(null);
    }

    /// <summary>
    /// Returns false without publishing when no request exists for the map. Otherwise the
    /// RemoveRequest event is emitted before removal is attempted, so it goes out whatever
    /// TryRemove then returns.
    /// </summary>
    public async Task<bool> TryRemoveRequestAsync(Guid mapId, Guid jobItemId)
    {
        if (!mapOvertakingRequestsContainer.TryGetValue(mapId, out var request))
        {
            return false;
        }

        await PublishMapOvertakingEvent(MapOvertakingServiceTypeEnum.RemoveRequest, jobItemId, mapId, null, null, request, "");

        return mapOvertakingRequestsContainer.TryRemove(mapId, jobItemId);
    }

    /// <summary>
    /// Applies a RemoveRequest event, or finishes a replayed accept, cancel or reject. MapId and
    /// JobItemId must be set, and there is no lookup, notification or event.
    /// </summary>
    public Task<bool> TryRemoveRequestAsyncFromEvent(MapOvertakingRequestContract contract)
    {
        return Task.FromResult(mapOvertakingRequestsContainer.TryRemove(contract.MapId.Value, contract.JobItemId.Value));
    }


    #region Event Publishing
    /// <summary>
    /// Builds a MapOvertakingRequestContract from whichever fields the change type fills and emits
    /// it as a Session_MapOvertakingService session event for request.SiteId. A null request makes
    /// request.SiteId throw, which the catch absorbs, so nothing is sent.
    /// </summary>
    private async Task PublishMapOvertakingEvent(MapOvertakingServiceTypeEnum changeType, Guid? jobItemId, Guid? mapId,
        Guid? mapOwnerUserId, Guid? userId, MapOvertakingRequestDto request, string mapName)
    {
        // Any exception while building or emitting is caught and discarded, so callers never see a
        // publish failure and go on with their notifications and removal.
        try
        {
            // Stamps the contract with this node's client name.
            var clientName = synchronizationSettingsService.GetSynchronizationClientInfo().ClientName;
            var contract = new MapOvertakingRequestContract()
            {
                MapId = mapId,
                JobItemId = jobItemId,
                MapOwnerUserId = mapOwnerUserId,
                UserId = userId,
                ChangedType = changeType,
                Request = request,
                MapName = mapName,
                ClientName = clientName
            };

            var changeevent = new BaseSynchronizationEvent(
                SynchronizationEventType.Session_MapOvertakingService,
                SynchronizationEventCategory.Session,
                contract,
                null,
                request.SiteId
            );
            var synchronizationRole = synchronizationSettingsService.GetSynchronizationRole();
            string exchange = "";
            var headers = new List<string>();
            // A master sends to every client through the to-clients exchange with the all-clients
            // header. Any other role sends to the master, with this node's client name as the
            // header.
            if (synchronizationRole == SynchronizationRoleEnum.Master)
            {
                // Notify clients
                exchange = SynchronizationNamingHelper.GetToClientsSessionHeaderExchangeName();
                headers.Add(SynchronizationNamingHelper.AllClientsString);
            }
            else
            {
                // Notify master
                exchange = SynchronizationNamingHelper.GetToMasterSessionHeaderExchangeName();
                headers.Add(synchronizationSettingsService.GetSynchronizationClientInfo().ClientName);
            }


            changeevent.Headers = headers;
            await eventPublisher.EmitEvent(changeevent, exchange, false, true, true, headers);
        }
        catch (Exception)
        {
        }
    }
    #endregion Event Publishing
}
