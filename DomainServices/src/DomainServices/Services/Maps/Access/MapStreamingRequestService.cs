using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using Contracts.Maps;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Dto.Maps.Events.Access;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Maps.Access;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Security;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Notifications.Maps.Access;
using DomainServices.Security;
using DomainServices.Security.Sessions;
using DomainServices.Services.Synchronization.Helpers;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.Extensions.Configuration;

namespace DomainServices.Services.Maps.Access;

/// <summary>
/// Coordinates requests to view the stream of a map held by another user: at most one pending
/// request per map is kept in the container; the holder accepts or declines it, the requester may
/// cancel it and it expires at its deadline. Each local change is published as a synchronization
/// event, while the FromEvent variants apply a peer's change without publishing again.
/// </summary>
internal class MapStreamingRequestService : IMapStreamingRequestService
{
    private readonly IMapSessionManager mapSessionManager;
    private readonly IMapStreamingRequestContainer mapStreamingRequestContainer;
    private readonly IStreamRequestClientNotifier streamRequestClientNotifier;
    private readonly ISynchronizationSettingsService synchronizationSettingsService;
    private readonly IConfiguration configuration;
    private readonly IRepository<User> userRepository;
    private readonly IMapSubservice mapSubservice;
    private readonly IEventEmitter eventPublisher;
    private readonly IUserSessionManager userSessionManager;
    private readonly IUserMapPermissionsService userMapPermissionsService;

    public MapStreamingRequestService(
        ISynchronizationSettingsService synchronizationSettingsService,
        IEventEmitter eventPublisher,
        IMapSessionManager mapSessionManager,
        IMapStreamingRequestContainer mapStreamingRequestContainer,
        IStreamRequestClientNotifier streamRequestClientNotifier,
        IConfiguration configuration,
        IRepository<User> userRepository,
        IMapSubservice mapSubservice,
        IUserSessionManager userSessionManager,
        IUserMapPermissionsService userMapPermissionsService)
    {
        this.synchronizationSettingsService = synchronizationSettingsService;
        this.eventPublisher = eventPublisher;
        this.mapSessionManager = mapSessionManager;
        this.mapStreamingRequestContainer = mapStreamingRequestContainer;
        this.streamRequestClientNotifier = streamRequestClientNotifier;
        this.configuration = configuration;
        this.userRepository = userRepository;
        this.mapSubservice = mapSubservice;
        this.userSessionManager = userSessionManager;
        this.userMapPermissionsService = userMapPermissionsService;
    }

    public async Task<OperationResultContract> TryAddStreamingRequestAsync(Guid mapId)
    {
        var currentUserSession = await userSessionManager.GetCurrentUserSession();

        // No request can be made for a map nobody currently holds, nor by its holder.
        if (await mapSessionManager.GetMapCurrentUser(mapId) is not ExistingMapCurrentUserContract existingMapUser
            || existingMapUser.CurrentUserId == currentUserSession.UserId)
        {
            return OperationResultContract.ResFail();
        }

        var requestExpirationInSeconds = configuration.GetValue<int>("TacticalMap:MapOvertakingRequestExpirationInSeconds");
        var requestDeadline = DateTime.UtcNow.AddSeconds(requestExpirationInSeconds);

        var mapProps = await mapSubservice.GetMapPropertiesAsync(mapId, false);
        var userName = (await userRepository.GetSingleByIdAsync(currentUserSession.UserId))?.Name ?? String.Empty;

        var request = new MapStreamingRequestDto(mapProps.SiteId, mapProps.MissionId, mapId, existingMapUser.CurrentUserId, currentUserSession.UserId, requestDeadline);
        if (!mapStreamingRequestContainer.TryAdd(mapId, request))
        {
            return OperationResultContract.ResFail();
        }

        await streamRequestClientNotifier.SendStreamingRequested(new MapEventNotification(existingMapUser.CurrentUserId, mapId, mapProps.Name, userName));
        await PublishMapStreamingEvent(MapStreamingServiceTypeEnum.AddRequest, null, mapId, existingMapUser.CurrentUserId, currentUserSession.UserId, request, mapProps.Name);

        return OperationResultContract.ResSuccess();
    }

    public async Task<OperationResultContract> TryAddStreamingRequestFromEventAsync(MapStreamingRequestContract contract)
    {
        if (!mapStreamingRequestContainer.TryAdd(contract.Request.MapId, contract.Request))
        {
            return OperationResultContract.ResFail();
        }

        var userName = (await userRepository.GetSingleByIdAsync(contract.Request.RequestSendingUserId))?.Name ?? String.Empty;
        await streamRequestClientNotifier.SendStreamingRequested(new MapEventNotification(contract.Request.RequestReceivingUserId, contract.Request.MapId, contract.MapName, userName));

        return OperationResultContract.ResSuccess();
    }

    public async Task<bool> TryAcceptRequestAsync(Guid mapId, Guid requestedUserId)
    {
        if (!mapStreamingRequestContainer.TryGetValue(mapId, out var request) || request.RequestReceivingUserId != requestedUserId)
        {
            return false;
        }

        await PublishMapStreamingEvent(MapStreamingServiceTypeEnum.AcceptRequest, request.JobItemId, mapId, null, requestedUserId, request, "");

        return await AcceptRequest(request);
    }

    public async Task<bool> TryAcceptRequestFromEventAsync(MapStreamingRequestContract contract)
    {
        if (!mapStreamingRequestContainer.TryGetValue(contract.MapId.Value, out var request) || request.RequestReceivingUserId != contract.UserId.Value)
        {
            return false;
        }

        return await AcceptRequest(request);
    }

    public async Task<OperationResultContract> RespondMapStreamingRequest(RespondMapRequestContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        if (!await userMapPermissionsService.CanEditMapAsync(contract.MapId!.Value, true))
        {
            throw new ForbiddenOperationException();
        }

        var currentUserSession = await userSessionManager.GetCurrentUserSession();
        var success = contract.IsAccepted!.Value
            ? await TryAcceptRequestAsync(contract.MapId!.Value, currentUserSession.UserId)
            : await TryDeclineRequestAsync(contract.MapId!.Value, currentUserSession.UserId);

        return new OperationResultContract(success: success, message: "");
    }

    public async Task<bool> TryCancelRequestAsync(Guid mapId)
    {
        var currentUserSession = await userSessionManager.GetCurrentUserSession();

        if (!mapStreamingRequestContainer.TryGetValue(mapId, out var request) || request.RequestSendingUserId != currentUserSession.UserId)
        {
            return false;
        }

        await PublishMapStreamingEvent(MapStreamingServiceTypeEnum.CancelRequest, request.JobItemId, mapId, request.RequestReceivingUserId, currentUserSession.UserId, request, "");

        return await CancelRequest(request);
    }

    public async Task<bool> TryCancelRequestFromEventAsync(MapStreamingRequestContract contract)
    {
        if (!mapStreamingRequestContainer.TryGetValue(contract.MapId.Value, out var request))
        {
            return false;
        }

        return await CancelRequest(request);
    }

    public async Task<bool> TryDeclineRequestAsync(Guid mapId, Guid decliningUserId)
    {
        if (!mapStreamingRequestContainer.TryGetValue(mapId, out var request) || request.RequestReceivingUserId != decliningUserId)
        {
            return false;
        }

        await PublishMapStreamingEvent(MapStreamingServiceTypeEnum.DeclineRequest, request.JobItemId, mapId, null, decliningUserId, request, "");

        return await DeclineRequest(request);
    }

    public async Task<bool> TryDeclineRequestFromEventAsync(MapStreamingRequestContract contract)
    {
        if (!mapStreamingRequestContainer.TryGetValue(contract.MapId.Value, out var request) || request.RequestReceivingUserId != contract.UserId.Value)
        {
            return false;
        }

        return await DeclineRequest(request);
    }

    public async Task<bool> TryExpireRequestAsync(Guid mapId)
    {
        if (!mapStreamingRequestContainer.TryGetValue(mapId, out var request))
        {
            return false;
        }

        await PublishMapStreamingEvent(MapStreamingServiceTypeEnum.ExpireRequest, request.JobItemId, mapId, null, null, request, "");

        return await ExpireRequest(request);
    }

    public async Task<bool> TryExpireRequestFromEventAsync(MapStreamingRequestContract contract)
    {
        if (!mapStreamingRequestContainer.TryGetValue(contract.MapId.Value, out var request))
        {
            return false;
        }

        return await ExpireRequest(request);
    }

    private async Task<bool> AcceptRequest(MapStreamingRequestDto request)
    {
        if (!mapStreamingRequestContainer.TryRemove(request.MapId, request.JobItemId))
        {
            return false;
        }

        var mapProps = await mapSubservice.GetMapPropertiesAsync(request.MapId, false);
        await streamRequestClientNotifier.SendStreamingRequestAccepted(new MapEventNotification(request.RequestSendingUserId, request.MapId, mapProps.Name));

        return true;
    }

    private async Task<bool> DeclineRequest(MapStreamingRequestDto request)
    {
        if (!mapStreamingRequestContainer.TryRemove(request.MapId, request.JobItemId))
        {
            return false;
        }

        var mapProps = await mapSubservice.GetMapPropertiesAsync(request.MapId, false);
        var userName = (await userRepository.GetSingleByIdAsync(request.RequestReceivingUserId))?.Name;
        await streamRequestClientNotifier.SendStreamingRequestDeclined(new MapEventNotification(request.RequestSendingUserId, request.MapId, mapProps.Name, userName));

        return true;
    }

    private async Task<bool> CancelRequest(MapStreamingRequestDto request)
    {
        if (!mapStreamingRequestContainer.TryRemove(request.MapId, request.JobItemId))
        {
            return false;
        }

        var mapProps = await mapSubservice.GetMapPropertiesAsync(request.MapId, false);
        var userName = (await userRepository.GetSingleByIdAsync(request.RequestSendingUserId))?.Name;
        await streamRequestClientNotifier.SendStreamingRequestCanceled(new MapEventNotification(request.RequestReceivingUserId, request.MapId, mapProps.Name, userName));

        return true;
    }

    private async Task<bool> ExpireRequest(MapStreamingRequestDto request)
    {
        if (!mapStreamingRequestContainer.TryRemove(request.MapId, request.JobItemId))
        {
            return false;
        }

        var mapProps = await mapSubservice.GetMapPropertiesAsync(request.MapId, false);
        await Task.WhenAll(
            streamRequestClientNotifier.SendStreamingRequestExpired(new MapEventNotification(request.RequestSendingUserId, request.MapId, mapProps.Name)),
            streamRequestClientNotifier.SendStreamingRequestExpired(new MapEventNotification(request.RequestReceivingUserId, request.MapId, mapProps.Name))
        );

        return true;
    }

    #region Event Publishing
    private async Task PublishMapStreamingEvent(MapStreamingServiceTypeEnum changeType, Guid? jobItemId, Guid? mapId,
        Guid? mapOwnerUserId, Guid? userId, MapStreamingRequestDto request, string mapName)
    {
        // As for map overtaking, errors from publishing never stop the local operation.
        try
        {
            var clientName = synchronizationSettingsService.GetSynchronizationClientInfo().ClientName;
            var contract = new MapStreamingRequestContract()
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
                SynchronizationEventType.Session_MapStreamingService,
                SynchronizationEventCategory.Session,
                contract,
                null,
                request.SiteId
            );
            string exchange;
            var headers = new List<string>();
            if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
            {
                exchange = SynchronizationNamingHelper.GetToClientsSessionHeaderExchangeName();
                headers.Add(SynchronizationNamingHelper.AllClientsString);
            }
            else
            {
                exchange = SynchronizationNamingHelper.GetToMasterSessionHeaderExchangeName();
                headers.Add(clientName);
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
