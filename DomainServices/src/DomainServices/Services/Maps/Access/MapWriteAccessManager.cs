/*
 * Decides and changes which user may write to a map. Write access belongs to the map's recorded
 * current user or to the user whose overtaking request is in progress. GetWriteAccessStatusAsync
 * only reads this state, and the other methods call it before acting. RequestWriteAccessAsync then
 * tries three steps in order: it applies a department restriction, claims a map that has no
 * holder, or files an overtaking request. Release, clear, accept and reject act on the map session
 * and overtaking services for the session's current user, and need that session to have a site.
 */
using Common.Enums.EntityEnums;
using Common.Exceptions;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Maps.Events.Access;
using DomainServices.Interfaces.Maps.Access;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Security;
using DomainServices.Security.Sessions;
using Services.CommonServices;
using DomainServices.Interfaces.Synchronization.Handlers;

namespace DomainServices.Services.Maps.Access;

internal class MapWriteAccessManager : BasePermissionsSubservice, IMapWriteAccessManager
{
    private readonly IMapSessionManager mapSessionManager;
    private readonly IUserSessionManager userSessionManager;
    private readonly IMapOvertakingRequestService mapOvertakingRequestService;
    private readonly IMapSubservice mapSubservice;
    private readonly IMissionMapClientNotifier missionMapClientNotifier;
    private readonly IUserMapPermissionsService userMapPermissionsService;
    private readonly ILicenseCulVerificationService licenseCulVerificationService;

    public MapWriteAccessManager(IMapSessionManager mapSessionManager, IUserSessionManager userSessionManager, IMapOvertakingRequestService mapOvertakingRequestService, IMapSubservice mapSubservice, IMissionMapClientNotifier missionMapClientNotifier, IUserMapPermissionsService userMapPermissionsService, ILicenseCulVerificationService licenseCulVerificationService, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
        : base(synchronizationHandlerScopeProvider)
    {
        this.mapSessionManager = mapSessionManager;
        this.userSessionManager = userSessionManager;
        this.mapOvertakingRequestService = mapOvertakingRequestService;
        this.mapSubservice = mapSubservice;
        this.missionMapClientNotifier = missionMapClientNotifier;
        this.userMapPermissionsService = userMapPermissionsService;
        this.licenseCulVerificationService = licenseCulVerificationService;
    }

    /// <summary>
    /// When skipValidatiationOfLicenseGeomapCul is true, the license check for the holding user is
    /// left out; TryReleaseWriteAccessAsync uses this so that releasing does not run that check.
    /// </summary>
    public async Task<MapWriteAccessStatus> GetWriteAccessStatusAsync(Guid mapId, bool skipValidatiationOfLicenseGeomapCul = false)
    {
        if (await ShouldSkipPermissionCheckingForSynchronization())
        {
            return MapWriteAccessStatus.Allowed;
        }

        UserSessionContract currentUserSession = await userSessionManager.GetCurrentUserSession();
        // The as-cast gives null for any map current-user contract that is not an
        // ExistingMapCurrentUserContract.
        ExistingMapCurrentUserContract? existingMapCurrentUserData = await mapSessionManager.GetMapCurrentUser(mapId) as ExistingMapCurrentUserContract;
        if (existingMapCurrentUserData?.CurrentUserId == currentUserSession.UserId)
        {
            if (!skipValidatiationOfLicenseGeomapCul)
            {
                await licenseCulVerificationService.ValidateLicenseGeomapCul(mapId, false);
            }

            return MapWriteAccessStatus.Allowed;
        }

        MapOvertakingRequestDto? currentlyProcessingRequest = await mapOvertakingRequestService.GetCurrentRequestOrNullAsync(mapId);
        // The user behind an in-progress overtaking request is allowed even though the map session
        // still records another holder.
        if (currentlyProcessingRequest?.OvertakingUserId != null && currentlyProcessingRequest.OvertakingUserId == currentUserSession.UserId)
        {
            return MapWriteAccessStatus.Allowed;
        }

        return MapWriteAccessStatus.Denied;
    }

    public async Task<MapWriteAccessStatus> RequestWriteAccessAsync(Guid mapId)
    {
        MapWriteAccessStatus writeAccessStatus = await GetWriteAccessStatusAsync(mapId);
        if (writeAccessStatus != MapWriteAccessStatus.Denied)
        {
            return writeAccessStatus;
        }

        // The map's holder is read here, before any claim, and is used below to decide whether an
        // unheld map can be claimed directly.
        UserSessionContract currentUserSession = await userSessionManager.GetCurrentUserSession();
        MapCurrentUserContract currentMapUser = await mapSessionManager.GetMapCurrentUser(mapId);
        if (currentUserSession.SiteId == null)
        {
            throw new UnauthorizedAccessException();
        }

        MapPropertiesDto mapProperties = await mapSubservice.GetMapPropertiesAsync(mapId);
        // This is true only when every condition holds. For example, if the creator is department
        // A, the mission is department B, the user is in department C and the map is not
        // accessible elsewhere, access is denied. A user with no department station, or a map with
        // no creator department, is never blocked here.
        bool moveMapDataAllDisabled = mapProperties.CreatorDepartmentId is not null
            && currentUserSession.DepartmentStationId != null
            && mapProperties.CreatorDepartmentId != currentUserSession.DepartmentStationId
            && mapProperties.MissionDepartmentId != currentUserSession.DepartmentStationId.Value
            && mapProperties.IsAccessibleInOtherDepartments == false;
        
        if (moveMapDataAllDisabled)
        {
            return MapWriteAccessStatus.Denied;
        }

        // If the map has no holder, the license is validated first and then the claim is
        // attempted. If TrySetMapCurrentUserId returns false, control goes on to the overtaking
        // path instead of returning.
        if (!currentMapUser.HasCurrentUser)
        {
            await licenseCulVerificationService.ValidateLicenseGeomapCul(mapId, false);
            if (await mapSessionManager.TrySetMapCurrentUserId(currentUserSession.SiteId.Value, mapProperties.MissionId, mapId, currentUserSession.UserId, null, mapProperties.IsMapSupportingGeolocation))
            {
                // Clients of the mission are notified only after a successful claim, because the
                // map list changes only then.
                await missionMapClientNotifier.SendMapListChanged(mapProperties.MissionId, null);
                return MapWriteAccessStatus.Allowed;
            }
        }

        if (await userMapPermissionsService.CanOvertakeMapAsync(mapId))
        {
            MapOvertakingRequestDto? currentlyProcessingRequest = await mapOvertakingRequestService.GetCurrentRequestOrNullAsync(mapId);
            // Only one overtaking request per map is considered. If it belongs to someone else,
            // access is denied. If it already belongs to this user, access is allowed without
            // adding a second request.
            if (currentlyProcessingRequest != null)
            {
                return currentlyProcessingRequest.OvertakingUserId != currentUserSession.UserId ? MapWriteAccessStatus.Denied : MapWriteAccessStatus.Allowed;
            }

            return await mapOvertakingRequestService.TryAddRequestAsync(currentUserSession.SiteId.Value, mapProperties.MissionId, mapId, currentUserSession.UserId, mapProperties.Name, mapProperties.IsMapSupportingGeolocation) ? MapWriteAccessStatus.Allowed : MapWriteAccessStatus.Denied;
        }

        return MapWriteAccessStatus.Denied;
    }

    /// <summary>
    /// On the denied path the status is checked twice, because RequestWriteAccessAsync calls
    /// GetWriteAccessStatusAsync again itself.
    /// </summary>
    public async Task<MapWriteAccessStatus> GetAndRequestWriteAccessStatusAsync(Guid mapId)
    {
        MapWriteAccessStatus writeAccessStatus = await GetWriteAccessStatusAsync(mapId);
        if (writeAccessStatus == MapWriteAccessStatus.Denied)
        {
            writeAccessStatus = await RequestWriteAccessAsync(mapId);
        }

        return writeAccessStatus;
    }

    public async Task<bool> TryReleaseWriteAccessAsync(Guid mapId)
    {
        UserSessionContract currentUserSession = await userSessionManager.GetCurrentUserSession();
        if (currentUserSession.SiteId == null)
        {
            throw new UnauthorizedAccessException();
        }

        MapWriteAccessStatus writeAccessStatus = await GetWriteAccessStatusAsync(mapId, true);

        // Release goes ahead only for a user the status check allows. That includes a user whose
        // overtaking request is in progress, but the clear below is keyed to this user's id.
        if (writeAccessStatus != MapWriteAccessStatus.Allowed)
        {
            return false;
        }

        return await mapSessionManager.TryClearMapCurrentUserId(currentUserSession.SiteId.Value, mapId, currentUserSession.UserId);
    }

    public async Task<bool> TryClearMapWriteAccessDataAsync(Guid mapId)
    {
        UserSessionContract currentUserSession = await userSessionManager.GetCurrentUserSession();
        if (currentUserSession.SiteId == null)
        {
            throw new UnauthorizedAccessException();
        }

        // Unlike TryReleaseWriteAccessAsync, no status check is made and no user id is passed.
        return await mapSessionManager.TryClearMapCurrentUserId(currentUserSession.SiteId.Value, mapId);
    }

    public async Task<OperationResultContract> AcceptMapOvertakingRequestAsync(Guid requestId)
    {
        UserSessionContract currentUserSession = await userSessionManager.GetCurrentUserSession();
        // The boolean outcome from the overtaking service is wrapped as an operation result. The
        // current user's id goes with it, so the service can check who is answering the request.
        return new OperationResultContract(await mapOvertakingRequestService.TryAcceptRequestAsync(requestId, currentUserSession.UserId));
    }

    public async Task<OperationResultContract> RejectMapOvertakingRequestAsync(Guid requestId)
    {
        UserSessionContract currentUserSession = await userSessionManager.GetCurrentUserSession();
        return new OperationResultContract(await mapOvertakingRequestService.TryRejectRequestAsync(requestId, currentUserSession.UserId));
    }
}
