/*
 * Issues, lists and revokes station cockpit share tokens, each scoped to the caller's site as read
 * from the security context. Create picks a target station (the request's, or else the caller's
 * own) and lets a caller who names a different station proceed only as a site-wide administrator
 * or when that station is among the sub-department ids of their own station. It then stores a
 * random URL-safe token with an optional expiry. GetMine and GetAll read active tokens, and GetAll
 * is open only to administrators and adds the station abbreviation and creator name. Revoke
 * removes one token after the same visibility test, and every token returned carries a link from
 * BuildShareUrl.
 */
using MiviZo.Attributes.Authorization;
using MiviZo.Infrastructure.UserSession.Interfaces;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainModel.Security;
using DomainServices;
using DomainServices.Interfaces.Administration.DepartmentsStations;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Framework.Exceptions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Common.Enums.EntityEnums;

namespace MiviZo.Controllers.MapObjects;

/// <summary>
/// Management of expirable station cockpit share links for users with the
/// <see cref="PermissionRightsEnum.StationCockpit_Read"/> right.
/// </summary>
[Authorize]
[Route("api/stationCockpit/share")]
[HasAnyRight(PermissionRightsEnum.StationCockpit_Read)]
public class StationCockpitShareController : ControllerBase
{
    /// <summary>
    /// All collaborators are injected, and the data context and security context are fetched per
    /// call rather than held.
    /// </summary>
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IUserSessionManager userSessionManager;
    private readonly ISecurityContextProvider securityContextProvider;
    private readonly IDepartmentStationService departmentStationService;
    private readonly IHttpContextAccessor httpContextAccessor;
    private readonly ILogger<StationCockpitShareController> logger;

    public StationCockpitShareController(
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IUserSessionManager userSessionManager,
        ISecurityContextProvider securityContextProvider,
        IDepartmentStationService departmentStationService,
        IHttpContextAccessor httpContextAccessor,
        ILogger<StationCockpitShareController> logger)
    {
        this.dataContextProvider = dataContextProvider;
        this.userSessionManager = userSessionManager;
        this.securityContextProvider = securityContextProvider;
        this.departmentStationService = departmentStationService;
        this.httpContextAccessor = httpContextAccessor;
        this.logger = logger;
    }

    [HttpPost]
    public async Task<IActionResult> Create([FromBody] CreateStationCockpitShareTokenRequest request)
    {
        // A null body or failed model binding stops here, before any security lookup; the
        // collected binding messages are both logged and returned to the caller.
        if (request is null || !ModelState.IsValid)
        {
            var modelErrors = ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage).ToList();
            logger.LogWarning("Create: request null or ModelState invalid. Errors: {Errors}", string.Join("; ", modelErrors));
            return BadRequest(new { message = "Invalid request body", errors = modelErrors });
        }

        logger.LogInformation("Create called. DepartmentStationId={Dept}, SettingsJson length={Len}, ValidForHours={ValidForHours}",
            request.DepartmentStationId, request.SettingsJson?.Length ?? 0, request.ValidForHours);

        // The site id comes from the security context, not the request, so every token read or
        // written stays inside the caller's site; a context that is not an ISiteContext is treated
        // as unauthenticated.
        ISecurityContext secCtx = securityContextProvider.Get();
        if (secCtx is not ISiteContext siteCtx)
            return Unauthorized();

        // An omitted DepartmentStationId falls back to the caller's own station; if both are null
        // there is nothing to attach the token to.
        var departmentStationId = request.DepartmentStationId ?? secCtx.DepartmentStationId;
        if (departmentStationId == null)
            return BadRequest(new { message = "DepartmentStation missing. Please assign a station to your user account." });

        // The visibility check runs only when the request names a station different from the
        // caller's own, so creating for one's own station needs no extra lookup.
        if (request.DepartmentStationId.HasValue && request.DepartmentStationId != secCtx.DepartmentStationId)
        {
            var userSession = await userSessionManager.GetCurrentUserSession();
            // The `is null or ... or ...` pattern applies to the subtype alone, so this reads: an
            // administrator whose subtype is unset, SystemAdministrator or
            // UserAndRightsAdministrator.
            bool isSiteWideAdministrator = userSession.UserType == TypeOfUserEnum.Administrator &&
                                           userSession.AdministratorUserSubtype is null or AdministratorUserSubtypeEnum.SystemAdministrator or AdministratorUserSubtypeEnum.UserAndRightsAdministrator;
            if (!isSiteWideAdministrator)
            {
                // A non-site-wide caller without a station has no subtree to check against, so any
                // named station is refused.
                if (secCtx.DepartmentStationId == null)
                    return Forbid();

                var visibleDepartmentStationIds = await departmentStationService.GetAllSubDepartmentIds(secCtx.DepartmentStationId.Value);
                if (!visibleDepartmentStationIds.Contains(request.DepartmentStationId.Value))
                    return Forbid();
            }
        }

        // Zero or negative hours are rejected, while a missing value is allowed and means the
        // token never expires.
        if (request.ValidForHours.HasValue && request.ValidForHours.Value <= 0)
            return BadRequest(new { message = "ValidForHours must be greater than 0 when provided." });

        var db = dataContextProvider.Get();

        string token = GenerateToken();
        // With ValidForHours = 24, ExpiresAt becomes the current UTC time plus 24 hours. The token
        // starts active with a use count of zero.
        var entity = new StationCockpitShareToken
        {
            Token = token,
            DepartmentStationId = departmentStationId.Value,
            SettingsJson = request.SettingsJson,
            CreatedByUserId = secCtx.UserId,
            UseCount = 0,
            IsActive = true,
            ExpiresAt = request.ValidForHours.HasValue ? DateTime.UtcNow.AddHours(request.ValidForHours.Value) : null,
            SiteId = siteCtx.SiteId
        };
        db.StationCockpitShareTokens.Add(entity);

        await db.SaveChangesAsync();
        // The station abbreviation and creator name are passed as null here because neither is
        // loaded on this path.
        return Ok(new StationCockpitShareTokenResponse(entity, BuildShareUrl(token), null, null));
    }

    /// <summary>
    /// List the active share links of all stations visible to the current user
    /// (the user's station and its sub-departments).
    /// </summary>
    [HttpGet("mine")]
    public async Task<IActionResult> GetMine()
    {
        ISecurityContext secCtx = securityContextProvider.Get();
        if (secCtx is not ISiteContext siteCtx)
            return Unauthorized();

        // A caller without a station sees an empty list rather than an error.
        if (secCtx.DepartmentStationId == null)
            return Ok(new List<StationCockpitShareTokenResponse>());

        var visibleDepartmentStationIds = await departmentStationService.GetAllSubDepartmentIds(secCtx.DepartmentStationId.Value);

        var db = dataContextProvider.Get();
        // Only tokens still flagged active, in the caller's site and on a visible station are
        // returned, newest first.
        var entities = await db.StationCockpitShareTokens
            .Where(t => t.SiteId == siteCtx.SiteId && t.IsActive && visibleDepartmentStationIds.Contains(t.DepartmentStationId))
            .OrderByDescending(t => t.DateCreated)
            .ToListAsync();

        var result = entities.Select(e => new StationCockpitShareTokenResponse(e, BuildShareUrl(e.Token), null, null)).ToList();
        return Ok(result);
    }

    [HttpGet]
    public async Task<IActionResult> GetAll()
    {
        // Administrators of any subtype pass this gate; the subtype decides below whether they see
        // the whole site or only their subtree.
        var userSession = await userSessionManager.GetCurrentUserSession();
        if (userSession.UserType != TypeOfUserEnum.Administrator)
            return Forbid();

        ISecurityContext secCtx = securityContextProvider.Get();
        if (secCtx is not ISiteContext siteCtx)
            return Unauthorized();

        bool isSiteWideAdministrator = userSession.AdministratorUserSubtype is null or AdministratorUserSubtypeEnum.SystemAdministrator or AdministratorUserSubtypeEnum.UserAndRightsAdministrator;
        // A restricted administrator with no station gets an empty list, which also ensures that
        // DepartmentStationId.Value below is never read on null.
        if (!isSiteWideAdministrator && secCtx.DepartmentStationId == null)
            return Ok(new List<StationCockpitShareTokenResponse>());

        var db = dataContextProvider.Get();
        // DepartmentStation is included so its abbreviation can be put in each response without
        // further queries.
        IQueryable<StationCockpitShareToken> query = db.StationCockpitShareTokens
            .Include(t => t.DepartmentStation)
            .Where(t => t.SiteId == siteCtx.SiteId && t.IsActive);
        if (!isSiteWideAdministrator)
        {
            List<Guid> visibleDepartmentStationIds = await departmentStationService.GetAllSubDepartmentIds(secCtx.DepartmentStationId.Value);
            query = query.Where(t => visibleDepartmentStationIds.Contains(t.DepartmentStationId));
        }

        var entities = await query.OrderByDescending(t => t.DateCreated).ToListAsync();

        // Creator names are fetched in one query over the distinct creator ids instead of once per
        // token.
        var userIds = entities.Select(e => e.CreatedByUserId).Distinct().ToList();
        var userMap = await db.User
            .Where(u => userIds.Contains(u.Id))
            .Select(u => new {u.Id, u.Name})
            .ToListAsync();
        var userMapDict = userMap.ToDictionary(u => u.Id, u => u.Name);

        var result = entities.Select(e =>
        {
            // A creator id with no matching user leaves the name null instead of failing the whole
            // list.
            userMapDict.TryGetValue(e.CreatedByUserId, out string? createdByUserName);
            return new StationCockpitShareTokenResponse(
                e,
                BuildShareUrl(e.Token),
                e.DepartmentStation?.Abbreviation,
                createdByUserName);
        }).ToList();

        return Ok(result);
    }

    /// <summary>Revoke (delete) a token. Any site-wide administrator may revoke any token in the site; everyone else only tokens of stations they can see.</summary>
    [HttpDelete("{id:guid}")]
    public async Task<IActionResult> Revoke(Guid id)
    {
        ISecurityContext secCtx = securityContextProvider.Get();
        if (secCtx is not ISiteContext siteCtx)
            return Unauthorized();

        var db = dataContextProvider.Get();
        // The site filter makes a token from another site look absent (404) rather than forbidden.
        var entity = await db.StationCockpitShareTokens.FirstOrDefaultAsync(t => t.Id == id && t.SiteId == siteCtx.SiteId);
        if (entity == null)
            return NotFound();

        var userSession = await userSessionManager.GetCurrentUserSession();
        bool isSiteWideAdministrator = userSession.UserType == TypeOfUserEnum.Administrator &&
                                       userSession.AdministratorUserSubtype is null or AdministratorUserSubtypeEnum.SystemAdministrator or AdministratorUserSubtypeEnum.UserAndRightsAdministrator;

        // Stays false for a site-wide administrator or a caller without a station; the
        // administrator passes anyway, while a station-less regular caller ends in Forbid.
        bool isVisibleDepartment = false;
        if (!isSiteWideAdministrator && secCtx.DepartmentStationId != null)
        {
            var visibleDepartmentStationIds = await departmentStationService.GetAllSubDepartmentIds(secCtx.DepartmentStationId.Value);
            isVisibleDepartment = visibleDepartmentStationIds.Contains(entity.DepartmentStationId);
        }

        if (!isSiteWideAdministrator && !isVisibleDepartment)
            return Forbid();

        // The row is removed outright rather than marked inactive, so the token is gone from every
        // list.
        db.StationCockpitShareTokens.Remove(entity);

        await db.SaveChangesAsync();
        return NoContent();
    }

    private static string GenerateToken()
    {
        // 32 random bytes encode to 44 Base64 characters with one '=' of padding; trimming it
        // leaves 43 characters.
        var bytes = System.Security.Cryptography.RandomNumberGenerator.GetBytes(32);
        // Swapping '+' and '/' for '-' and '_' and dropping the padding gives the Base64url
        // alphabet, so the token can sit in a URL path unescaped.
        return Convert.ToBase64String(bytes)
            .Replace('+', '-')
            .Replace('/', '_')
            .TrimEnd('=');
    }

    private string BuildShareUrl(string token)
    {
        // Relies on being called during a request; HttpContext is dereferenced without a null
        // check.
        var request = httpContextAccessor.HttpContext!.Request;

        // Prefer the caller's Origin header over the API host.
        string? origin = request.Headers["Origin"].FirstOrDefault();
        // A trailing slash on the Origin is trimmed so the join below has exactly one slash;
        // without an Origin the scheme and host of the incoming request are used.
        string baseUrl = !string.IsNullOrWhiteSpace(origin)
            ? origin.TrimEnd('/')
            : $"{request.Scheme}://{request.Host}";

        // The token is placed in the path as is, which relies on its URL-safe alphabet.
        return $"{baseUrl}/share/stationCockpit/{token}";
    }
}
