/*
 * Decides whether the current user may read, list, create, edit, delete, take over, stream,
 * restore or rename tactical maps. Each Can method first asks the base class whether checks are
 * skipped during synchronization and returns true if so. Otherwise it loads the user session, the
 * license in most cases, and the map's properties for map ids, then runs the static Validate
 * helpers. Every helper refuses by throwing ForbiddenOperationException, which each Can method
 * catches and turns into false. IsUserMapsCountAllowed stands apart: it has no synchronization
 * skip and uses only the license level and the user's existing maps.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Maps;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Maps.Access;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Security;
using DomainServices.Security.Sessions;
using Licensing;
using Licensing.Enums;
using Services.CommonServices;
using Common.Exceptions;
namespace DomainServices.Services.Maps.Access;

/// <summary>
/// All fields are set only in the constructor, and the helpers are static and take every value they
/// check as arguments.
/// </summary>
internal class UserMapPermissionsService : BasePermissionsSubservice, IUserMapPermissionsService
{
    /// <summary>
    /// The session manager supplies open missions, active rights and user id; the map session
    /// manager reports who currently holds a map.
    /// </summary>
    private readonly IUserSessionManager userSessionManager;
    private readonly IMapSubservice mapSubservice;
    private readonly ILicenseManager licenseManager;
    private readonly IMapSessionManager mapSessionManager;

    /// <summary>
    /// Passes the synchronization scope provider to the base class and stores the other
    /// dependencies for the checks.
    /// </summary>
    public UserMapPermissionsService(
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider,
        IUserSessionManager userSessionManager,
        IMapSubservice mapSubservice,
        ILicenseManager licenseManager,
        IMapSessionManager mapSessionManager)
        : base(synchronizationHandlerScopeProvider)
    {
        this.userSessionManager = userSessionManager;
        this.mapSubservice = mapSubservice;
        this.licenseManager = licenseManager;
        this.mapSessionManager = mapSessionManager;
    }

    /// <summary>
    /// Needs no license feature, only an open mission and the read right, and takes the mission id
    /// directly without a map lookup.
    /// </summary>
    public async Task<bool> CanReadCockpitMap(Guid missionId)
    {
        if (await ShouldSkipPermissionCheckingForSynchronization())
            return true;

        // Only ForbiddenOperationException becomes false; any other exception from the session
        // manager or a lookup reaches the caller.
        try
        {
            var currentUserSession = await this.userSessionManager.GetCurrentUserSession();

            ValidateMissionOpened(missionId, currentUserSession);
            ValidateRolePermissions(currentUserSession, PermissionRightsEnum.TacticalMap_Read);
            return true;
        }
        catch (ForbiddenOperationException)
        {
            return false;
        }
    }

    /// <summary>
    /// Same as the cockpit check, but it also requires the TacticalMap license feature.
    /// </summary>
    public async Task<bool> CanListMapsAsync(Guid missionId)
    {
        if (await ShouldSkipPermissionCheckingForSynchronization())
            return true;

        try
        {
            var currentUserSession = await this.userSessionManager.GetCurrentUserSession();
            var license = await licenseManager.GetLicense();

            ValidateMissionOpened(missionId, currentUserSession);
            ValidateLicense(license,
                // General
                "TacticalMap");

            ValidateRolePermissions(currentUserSession, PermissionRightsEnum.TacticalMap_Read);
            return true;
        }
        catch (ForbiddenOperationException)
        {
            return false;
        }
    }

    /// <summary>
    /// Finds the mission through the map's properties; the DTO overload of ValidateMissionOpened
    /// refuses a missing map or a map with an empty mission id.
    /// </summary>
    public async Task<bool> CanReadMapAsync(Guid mapId)
    {
        if (await ShouldSkipPermissionCheckingForSynchronization())
            return true;

        try
        {
            var currentUserSession = await this.userSessionManager.GetCurrentUserSession();
            var license = await licenseManager.GetLicense();
            ValidateMissionOpened(await mapSubservice.GetMapPropertiesAsync(mapId, true), currentUserSession);
            ValidateLicense(license,
                // General
                "TacticalMap");

            ValidateRolePermissions(currentUserSession, PermissionRightsEnum.TacticalMap_Read);
            return true;
        }
        catch (ForbiddenOperationException)
        {
            return false;
        }
    }
    
    /// <summary>
    /// Only the TATICIAN and STRATEGIST levels are limited; any other level returns true without
    /// reading maps. For those levels a user may hold at most two maps in the mission, one Esri and
    /// one non-Esri. Example: one existing Esri map and a request for a non-Esri type gives true.
    /// One non-Esri map and a request for a different non-Esri type fails hasNonEsri and gives
    /// false. One Esri map and a request for Esri fails hasSameType.
    /// </summary>
    public async Task<bool> IsUserMapsCountAllowed(Guid missionId, Guid userId, MapType createMapType)
    {
        var license = await licenseManager.GetLicense();

        if (license.GeomapsLevel is GeomapsLevelEnum.TATICIAN or GeomapsLevelEnum.STRATEGIST)
        {
            var userMaps = (await this.mapSubservice.GetMissionUserMaps(missionId, userId)).ToList();

            // Two or more existing maps fill the allowance, whatever their types.
            if (userMaps.Count > 1) return false;
            
            var hasSameType = userMaps.Any(m => m.MapType == createMapType);
            var hasNonEsri = userMaps.Any(m => m.MapType != MapType.Esri);

            if (hasSameType)
                return false;
            if (createMapType != MapType.Esri && hasNonEsri)
                return false;
        }

        return true;
    }

    public async Task<bool> CanCreateMapAsync(Guid missionId, bool isAutoGenerated)
    {
        if (await ShouldSkipPermissionCheckingForSynchronization())
            return true;

        try
        {
            // When isAutoGenerated is true, the session and license are not even loaded.
            if (!isAutoGenerated)
            {
                var currentUserSession = await this.userSessionManager.GetCurrentUserSession();
                var license = await licenseManager.GetLicense();

                ValidateMissionOpened(missionId, currentUserSession);
                ValidateLicense(license,
                    // General
                    "TacticalMap",

                    // Maps
                    "TacticalMapMultipleMapPerMission");

                ValidateRolePermissions(currentUserSession, PermissionRightsEnum.TacticalMap_Write);
            }
            return true;
        }
        catch (ForbiddenOperationException)
        {
            return false;
        }
    }

    /// <summary>
    /// Needs the delete right and, through ValidateMapOpened, that this same user currently holds
    /// the map; a map held by nobody or by someone else cannot be deleted.
    /// </summary>
    public async Task<bool> CanDeleteMapAsync(Guid mapId)
    {
        if (await ShouldSkipPermissionCheckingForSynchronization())
            return true;

        try
        {
            var currentUserSession = await this.userSessionManager.GetCurrentUserSession();
            var license = await licenseManager.GetLicense();
            // Both lookups run before any validation, so one that throws something other than
            // ForbiddenOperationException ends the call with that exception rather than false.
            var mapProperties = await mapSubservice.GetMapPropertiesAsync(mapId, true);
            var editingUserContract = await this.mapSessionManager.GetMapCurrentUser(mapId);

            ValidateMissionOpened(mapProperties, currentUserSession);
            ValidateLicense(license,
                // General
                "TacticalMap");

            ValidateRolePermissions(currentUserSession, PermissionRightsEnum.TacticalMap_Delete);
            ValidateMapOpened(editingUserContract, currentUserSession);
            return true;
        }
        catch (ForbiddenOperationException)
        {
            return false;
        }
    }

    /// <summary>
    /// With checkIfOpenedByUser false, only the mission, license and write-right checks remain, and
    /// the map session is not queried.
    /// </summary>
    public async Task<bool> CanEditMapAsync(Guid mapId, bool checkIfOpenedByUser = true)
    {
        if (await ShouldSkipPermissionCheckingForSynchronization())
            return true;

        try
        {
            var currentUserSession = await this.userSessionManager.GetCurrentUserSession();
            var license = await licenseManager.GetLicense();

            ValidateMissionOpened(await mapSubservice.GetMapPropertiesAsync(mapId, true), currentUserSession);
            ValidateLicense(license,
                // General
                "TacticalMap");

            ValidateRolePermissions(currentUserSession, PermissionRightsEnum.TacticalMap_Write);

            if (checkIfOpenedByUser)
                ValidateMapOpened(await this.mapSessionManager.GetMapCurrentUser(mapId), currentUserSession);

            return true;
        }
        catch (ForbiddenOperationException)
        {
            return false;
        }
    }

    /// <summary>
    /// Applies the same checks as CanEditMapAsync with the holder check on, but makes both lookups
    /// up front.
    /// </summary>
    public async Task<bool> CanEditMapElementsAsync(Guid mapId)
    {
        if (await ShouldSkipPermissionCheckingForSynchronization())
            return true;

        try
        {
            var currentUserSession = await this.userSessionManager.GetCurrentUserSession();
            var license = await licenseManager.GetLicense();
            var mapProperties = await mapSubservice.GetMapPropertiesAsync(mapId, true);
            var editingUserContract = await this.mapSessionManager.GetMapCurrentUser(mapId);

            ValidateMissionOpened(mapProperties, currentUserSession);
            ValidateLicense(license,
                // General
                "TacticalMap");

            ValidateRolePermissions(currentUserSession, PermissionRightsEnum.TacticalMap_Write);
            ValidateMapOpened(editingUserContract, currentUserSession);
            return true;
        }
        catch (ForbiddenOperationException)
        {
            return false;
        }
    }

    /// <summary>
    /// Element-editing checks plus the TacticalMapLayers feature; ValidateLicense needs every
    /// feature it is given, so both features must be enabled.
    /// </summary>
    public async Task<bool> CanEditMapLayersAsync(Guid mapId)
    {
        if (await ShouldSkipPermissionCheckingForSynchronization())
            return true;

        try
        {
            var currentUserSession = await this.userSessionManager.GetCurrentUserSession();
            var license = await licenseManager.GetLicense();
            var mapProperties = await mapSubservice.GetMapPropertiesAsync(mapId, true);
            var editingUserContract = await this.mapSessionManager.GetMapCurrentUser(mapId);

            ValidateMissionOpened(mapProperties, currentUserSession);
            ValidateLicense(license,
                // General
                "TacticalMap",

                // Map layers
                "TacticalMapLayers");

            ValidateRolePermissions(currentUserSession, PermissionRightsEnum.TacticalMap_Write);
            ValidateMapOpened(editingUserContract, currentUserSession);
            return true;
        }
        catch (ForbiddenOperationException)
        {
            return false;
        }
    }

    /// <summary>
    /// Ignores who holds the map; on top of the mission and license checks it requires only the
    /// take-over right.
    /// </summary>
    public async Task<bool> CanOvertakeMapAsync(Guid mapId)
    {
        if (await ShouldSkipPermissionCheckingForSynchronization())
            return true;

        try
        {
            var currentUserSession = await this.userSessionManager.GetCurrentUserSession();
            var license = await licenseManager.GetLicense();

            ValidateMissionOpened(await mapSubservice.GetMapPropertiesAsync(mapId, true), currentUserSession);
            ValidateLicense(license,
                // General
                "TacticalMap");

            ValidateRolePermissions(currentUserSession, PermissionRightsEnum.TacticalMap_CanTakeOverMap);
            return true;
        }
        catch (ForbiddenOperationException)
        {
            return false;
        }
    }

    /// <summary>
    /// Streaming requires the write right, while watching a stream requires only read, and neither
    /// looks at the map's holder.
    /// </summary>
    public async Task<bool> CanStreamMapAsync(Guid mapId)
    {
        if (await ShouldSkipPermissionCheckingForSynchronization())
            return true;

        try
        {
            var currentUserSession = await this.userSessionManager.GetCurrentUserSession();
            var license = await licenseManager.GetLicense();

            ValidateMissionOpened(await mapSubservice.GetMapPropertiesAsync(mapId, true), currentUserSession);
            ValidateLicense(license,
                // General
                "TacticalMap");

            ValidateRolePermissions(currentUserSession, PermissionRightsEnum.TacticalMap_Write);
            return true;
        }
        catch (ForbiddenOperationException)
        {
            return false;
        }
    }

    /// <summary>
    /// Applies the same checks as CanReadMapAsync.
    /// </summary>
    public async Task<bool> CanWatchMapStreamAsync(Guid mapId)
    {
        if (await ShouldSkipPermissionCheckingForSynchronization())
            return true;

        try
        {
            var currentUserSession = await this.userSessionManager.GetCurrentUserSession();
            var license = await licenseManager.GetLicense();

            ValidateMissionOpened(await mapSubservice.GetMapPropertiesAsync(mapId, true), currentUserSession);
            ValidateLicense(license,
                // General
                "TacticalMap");

            ValidateRolePermissions(currentUserSession, PermissionRightsEnum.TacticalMap_Read);
            return true;
        }
        catch (ForbiddenOperationException)
        {
            return false;
        }
    }

    /// <summary>
    /// Restoring requires the delete right, not write, and unlike deletion it does not require the
    /// user to hold the map.
    /// </summary>
    public async Task<bool> CanRestoreMapAsync(Guid mapId)
    {
        if (await ShouldSkipPermissionCheckingForSynchronization())
            return true;

        try
        {
            var currentUserSession = await this.userSessionManager.GetCurrentUserSession();
            var license = await licenseManager.GetLicense();

            ValidateMissionOpened(await mapSubservice.GetMapPropertiesAsync(mapId, true), currentUserSession);
            ValidateLicense(license,
                // General
                "TacticalMap");

            ValidateRolePermissions(currentUserSession, PermissionRightsEnum.TacticalMap_Delete);
            return true;
        }
        catch (ForbiddenOperationException)
        {
            return false;
        }
    }

    /// <summary>
    /// Applies the same checks as CanEditMapElementsAsync: the write right, and the current user
    /// must hold the map.
    /// </summary>
    public async Task<bool> CanRenameMapAsync(Guid mapId)
    {
        if (await ShouldSkipPermissionCheckingForSynchronization())
            return true;

        try
        {
            var currentUserSession = await this.userSessionManager.GetCurrentUserSession();
            var license = await licenseManager.GetLicense();
            var mapProperties = await mapSubservice.GetMapPropertiesAsync(mapId, true);
            var editingUserContract = await this.mapSessionManager.GetMapCurrentUser(mapId);

            ValidateMissionOpened(mapProperties, currentUserSession);
            ValidateLicense(license,
                // General
                "TacticalMap");

            ValidateRolePermissions(currentUserSession, PermissionRightsEnum.TacticalMap_Write);
            ValidateMapOpened(editingUserContract, currentUserSession);
            return true;
        }
        catch (ForbiddenOperationException)
        {
            return false;
        }
    }

    /// <summary>
    /// Every listed right must be active in the session, and the first missing one throws. With no
    /// rights passed, nothing is checked and the call passes.
    /// </summary>
    private static void ValidateRolePermissions(UserSessionContract currentUserSession, params PermissionRightsEnum[] requiredRights)
    {
        foreach (var requiredRight in requiredRights)
        {
            if (!currentUserSession.HasActiveRight(requiredRight))
                throw new ForbiddenOperationException();
        }
    }

    /// <summary>
    /// Every named feature must read true through Features.GetValue, and the first false one
    /// throws.
    /// </summary>
    private static void ValidateLicense(License license, params string[] requiredLicenseFeatures)
    {
        foreach (var requiredLicenseFeature in requiredLicenseFeatures)
        {
            if (!license.Features.GetValue(requiredLicenseFeature))
                throw new ForbiddenOperationException();
        }
    }

    /// <summary>
    /// Passes only when the holder is an ExistingMapCurrentUserContract with the session's user id;
    /// a null holder or any other subtype fails the pattern match and throws.
    /// </summary>
    private static void ValidateMapOpened(MapCurrentUserContract editingUser, UserSessionContract currentUserSession)
    {
        if (editingUser is not ExistingMapCurrentUserContract userContract)
            throw new ForbiddenOperationException();

        if (userContract.CurrentUserId != currentUserSession.UserId)
            throw new ForbiddenOperationException();
    }

    /// <summary>
    /// Refuses a null DTO or a Guid.Empty mission id before asking the session, so a missing map
    /// counts as forbidden and not as a null reference.
    /// </summary>
    private static void ValidateMissionOpened(MapPropertiesDto mapProperties, UserSessionContract currentUserSession) {
        if (mapProperties == null || mapProperties.MissionId == Guid.Empty)
            throw new ForbiddenOperationException();

        ValidateMissionOpened(mapProperties.MissionId, currentUserSession);
    }

    /// <summary>
    /// Relies on the session's own record of open missions; a mission the user has not opened is
    /// forbidden even when the rights and license would allow it.
    /// </summary>
    private static void ValidateMissionOpened(Guid missionId, UserSessionContract currentUserSession)
    {
        if (!currentUserSession.IsMissionOpen(missionId))
            throw new ForbiddenOperationException();
    }
}
