/*
 * Serves station-cockpit data to anonymous callers who present a share token in the query string.
 * Validate checks a token, increments its use count and returns the station it belongs to. Every
 * data endpoint first runs GetTokenAsync, which accepts only an active, unexpired token whose
 * creating user is still active, and computes that user's roles for the token's station. The
 * endpoint then installs a claims principal on HttpContext and opens a securityContextProvider
 * impersonation built from the same claims. The service call runs inside that scope, and the scope
 * is disposed when the action returns.
 */
using Enums.PagedSort;
using Contracts.Material;
using Common.Enums.EntityEnums;
using Common.Security;
using DomainModel;
using DomainModel.Common;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Contracts.MapObjects.Resources;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Security.Internal;
using DomainServices.Interfaces.Symbols;
using DomainServices.Security.Helpers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace MiviZo.Controllers.MapObjects;

[AllowAnonymous]
[ApiController]
[Route("api/stationCockpit/public")]
public class StationCockpitPublicController : ControllerBase
{
    private readonly IDbContextConfigurationService dbContextConfigurationService;
    private readonly IMapObjectService mapObjectService;
    private readonly IMissionService missionService;
    private readonly ISymbolService symbolService;
    private readonly ISecurityRolesSubservice securityRolesSubservice;
    private readonly ISecurityContextProvider securityContextProvider;

    public StationCockpitPublicController(
        IDbContextConfigurationService dbContextConfigurationService,
        IMapObjectService mapObjectService,
        IMissionService missionService,
        ISymbolService symbolService,
        ISecurityRolesSubservice securityRolesSubservice,
        ISecurityContextProvider securityContextProvider)
    {
        this.dbContextConfigurationService = dbContextConfigurationService;
        this.mapObjectService = mapObjectService;
        this.missionService = missionService;
        this.symbolService = symbolService;
        this.securityRolesSubservice = securityRolesSubservice;
        this.securityContextProvider = securityContextProvider;
    }

    /// <summary>
    /// Builds a new context on every call, separate from any request-scoped one. Callers own it and
    /// dispose it with await using.
    /// </summary>
    private DataEntitiesContext CreatePublicDbContext() => new DataEntitiesContext(dbContextConfigurationService);

    [HttpGet("validate")]
    public async Task<IActionResult> Validate([FromQuery] string? shareToken)
    {
        // A blank or whitespace token is rejected with 400 before the database is queried.
        if (string.IsNullOrWhiteSpace(shareToken))
            return BadRequest();

        await using var db = CreatePublicDbContext();
        // IgnoreQueryFilters removes the context's global query filters, so the token value and
        // IsActive alone decide the match. DepartmentStation is loaded only to read its
        // abbreviation.
        var entity = await db.StationCockpitShareTokens
            .IgnoreQueryFilters()
            .Include(t => t.DepartmentStation)
            .FirstOrDefaultAsync(t => t.Token == shareToken && t.IsActive);

        // Validate answers a bad token with 404, whereas the data endpoints answer the same case
        // with 401 through GetTokenAsync.
        if (entity == null || IsExpired(entity))
        {
            return NotFound();
        }

        // Only Validate counts a use; the data endpoints never change UseCount.
        entity.UseCount += 1;
        await db.SaveChangesAsync();

        return Ok(new
        {
            departmentStationId = entity.DepartmentStationId,
            departmentStationAbbreviation = entity.DepartmentStation?.Abbreviation,
            settingsJson = entity.SettingsJson,
        });
    }

    [HttpGet("resources")]
    public async Task<IActionResult> GetResources([FromQuery] string? shareToken)
    {
        // When tokenError is null, GetTokenAsync has set both entity and roles, which is why the !
        // operators below are used.
        var (entity, roles, tokenError) = await GetTokenAsync(shareToken);
        if (tokenError != null) return tokenError;

        // The principal is set before the impersonation opens, and both are built from the same
        // claims, so HttpContext.User and the security context describe one identity during the
        // service call.
        SetupHttpContextUser(entity!, roles!);
        using var impersonation = securityContextProvider.Impersonate(
            BuildClaims(entity!, roles!));
        var markers = await mapObjectService.GetResourceMarkersForDepartmentAsync();
        return Ok(markers);
    }

    [HttpPost("missions")]
    public async Task<IActionResult> GetMissions(
        [FromQuery] string? shareToken,
        [FromBody] PagedSortContract<MissionOrderOptions> sortContract)
    {
        var (entity, roles, tokenError) = await GetTokenAsync(shareToken);
        if (tokenError != null) return tokenError;

        SetupHttpContextUser(entity!, roles!);
        using var impersonation = securityContextProvider.Impersonate(
            BuildClaims(entity!, roles!));
        // This action uses POST so the paging and sort options can travel in the body.
        var contracts = await missionService.GetStationCockpitList(sortContract);
        return Ok(contracts);
    }

    [HttpPost("missions/details")]
    public async Task<IActionResult> GetMissionDetails(
        [FromQuery] string? shareToken,
        [FromBody] List<Guid> missionIds)
    {
        var (entity, roles, tokenError) = await GetTokenAsync(shareToken);
        if (tokenError != null) return tokenError;

        SetupHttpContextUser(entity!, roles!);
        using var impersonation = securityContextProvider.Impersonate(
            BuildClaims(entity!, roles!));
        var contracts = await missionService.GetStationCockpitListDetails(missionIds);
        return Ok(contracts);
    }

    [HttpGet("symbols/predefined")]
    public async Task<IActionResult> GetPredefinedSymbol(
        [FromQuery] string? shareToken,
        [FromQuery] PredefinedSymbolEnum predefinedSymbolCode,
        [FromQuery] string? label)
    {
        var (entity, roles, tokenError) = await GetTokenAsync(shareToken);
        if (tokenError != null) return tokenError;

        SetupHttpContextUser(entity!, roles!);
        using var impersonation = securityContextProvider.Impersonate(
            BuildClaims(entity!, roles!));
        // A null image becomes 404; otherwise the bytes are sent as PNG. label is passed through
        // unchanged and may be null.
        var data = await symbolService.GetImageAsyncByCode(predefinedSymbolCode, label);
        if (data == null) return NotFound();
        return File(data, "image/png");
    }

    [HttpGet("symbols")]
    public async Task<IActionResult> GetSymbolById(
        [FromQuery] string? shareToken,
        [FromQuery] Guid id,
        [FromQuery] string? label)
    {
        var (entity, roles, tokenError) = await GetTokenAsync(shareToken);
        if (tokenError != null) return tokenError;

        SetupHttpContextUser(entity!, roles!);
        using var impersonation = securityContextProvider.Impersonate(
            BuildClaims(entity!, roles!));
        var data = await symbolService.GetImageById(id, label);
        if (data == null) return NotFound();
        return File(data, "image/png");
    }

    /// <summary>
    /// A null ExpiresAt means the token never expires. The comparison with UtcNow is inclusive, so
    /// a token whose ExpiresAt equals the current time already counts as expired.
    /// </summary>
    private static bool IsExpired(StationCockpitShareToken entity) =>
        entity.ExpiresAt.HasValue && entity.ExpiresAt.Value <= DateTime.UtcNow;

    /// <summary>
    /// Returns either (entity, roles, null) or (null, null, error). A bad token and an unusable
    /// creator both yield the same 401 message, so the caller cannot tell the two apart.
    /// </summary>
    private async Task<(StationCockpitShareToken? entity, List<Guid>? roles, IActionResult? error)> GetTokenAsync(string? shareToken)
    {
        if (string.IsNullOrWhiteSpace(shareToken))
            return (null, null, BadRequest("shareToken is missing."));

        await using var db = CreatePublicDbContext();
        var entity = await db.StationCockpitShareTokens
            .IgnoreQueryFilters()
            .FirstOrDefaultAsync(t => t.Token == shareToken && t.IsActive);

        if (entity == null || IsExpired(entity))
        {
            return (null, null, Unauthorized("Invalid or expired share token."));
        }

        // Roles belong to the token's creator and are resolved for the station stored on the
        // token, not for any value the caller supplies.
        var roles = await GetAvailableRolesAsync(db, entity.CreatedByUserId, entity.DepartmentStationId);
        if (roles == null)
        {
            return (null, null, Unauthorized("Invalid or expired share token."));
        }

        return (entity, roles, null);
    }

    /// <summary>
    /// Returns null when the user is missing, deactivated, or past an ExpirationDate, using the
    /// same inclusive rule as IsExpired. The three collections are loaded eagerly so the user
    /// entity handed to GetAvailableRolesForUser already holds them.
    /// </summary>
    private async Task<List<Guid>?> GetAvailableRolesAsync(DataEntitiesContext db, Guid userId, Guid? departmentStationId)
    {
        var user = await db.User.IgnoreQueryFilters()
            .Include(u => u.UserDepartmentStations)
            .Include(u => u.UserResourceRoles)
            .Include(u => u.UserRoles)
            .FirstOrDefaultAsync(u => u.Id == userId);

        if (user == null ||
            user.AccountDeactivated ||
            (user.ExpirationDate.HasValue && user.ExpirationDate.Value <= DateTime.UtcNow))
        {
            return null;
        }

        return await securityRolesSubservice.GetAvailableRolesForUser(user, departmentStationId, null);
    }

    /// <summary>
    /// The claims use the creator's user id but mark TypeOfUser as StationCockpitShare, so code
    /// reading the claims can tell a share session apart from the creator's own login. A null role
    /// list becomes an empty list.
    /// </summary>
    private static ClaimsWithSiteIdContract BuildClaims(
        StationCockpitShareToken entity,
        List<Guid> roles)
    {
        return new ClaimsWithSiteIdContract
        {
            UserId = entity.CreatedByUserId,
            TypeOfUser = (int)TypeOfUserEnum.StationCockpitShare,
            DepartmentStationId = entity.DepartmentStationId,
            Roles = roles ?? new List<Guid>(),
            SiteId = entity.SiteId,
            SynchronizationClientName = "StationCockpitShare",
        };
    }

    /// <summary>
    /// Replaces HttpContext.User for the rest of the request. Giving ClaimsIdentity a non-empty
    /// authenticationType makes IsAuthenticated true for this principal.
    /// </summary>
    private void SetupHttpContextUser(StationCockpitShareToken entity, List<Guid> roles)
    {
        var claims = ClaimsHelper.GetClaimsList(BuildClaims(entity, roles));
        var identity = new System.Security.Claims.ClaimsIdentity(claims, authenticationType: "ShareToken");
        HttpContext.User = new System.Security.Claims.ClaimsPrincipal(identity);
    }
}
