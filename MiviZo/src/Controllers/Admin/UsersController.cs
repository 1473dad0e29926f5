using System;
using System.Threading.Tasks;
using MiviZo.Attributes.Authorization;
using MiviZo.Attributes.Synchronization;
using Common.Exceptions;
using DomainServices.Contracts.Administration.ActiveUsers;
using DomainServices.Contracts.Administration.Users;
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Security.Sessions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

/// <summary>
///     Controller for managing administration of users.
/// </summary>
[Route("api/admin/users")]
[ApiController]
[Authorize]
public class UsersController(IUserSessionManager userSessionManager, IUserService userService, ILicenseManager licenseManager) : ControllerBase
{
    /// <summary>
    /// userSessionManager is kept alongside these fields. Some actions add a licence-feature check
    /// or IsNotSynchronizationClient on top of [Authorize]. The two GetMany overloads are told
    /// apart by verb and route, GET on the base route and POST on "active".
    /// </summary>
    private readonly ILicenseManager licenseManager = licenseManager;
    private readonly IUserService userService = userService;
    private readonly IUserSessionManager userSessionManager = userSessionManager;

    /// <summary>
    ///     Get list of users
    /// </summary>
    [HttpGet]
    public async Task<IActionResult> GetMany(bool? isActive = null)
    {
        var filter = new Contracts.Administration.Users.GetUsersFilterContract();

        // When isActive is omitted, OnlyShowEnabledUsers keeps the contract's default, so this
        // parameter does not narrow the list.
        if (isActive.HasValue)
            filter.OnlyShowEnabledUsers = isActive.Value;

        return Ok(await userService.GetManyForUserGrid(filter));
    }

    /// <summary>
    ///     Get the list of users with the provided filters
    /// </summary>
    [HttpPost("filter")]
    public async Task<IActionResult> GetManyFiltered([FromBody] Contracts.Administration.Users.GetUsersFilterContract filter = null)
    {
        // A body that binds to null falls back to a fresh filter, giving the same result as GET
        // with no query.
        filter ??= new Contracts.Administration.Users.GetUsersFilterContract();

        return Ok(await userService.GetManyForUserGrid(filter));
    }

    /// <summary>
    ///     Get list of users with active users
    /// </summary>
    [HasLicenseFeature("AdministrationActiveUsers")]
    [HttpPost("active")]
    public async Task<IActionResult> GetMany([FromBody] ActiveUsersFilterContract filter)
        => Ok(await userService.GetActiveUsers(filter));

    /// <summary>
    ///     Deletes the active user.
    /// </summary>
    /// <param name="id">Active user id.</param>
    [HasLicenseFeature("AdministrationActiveUsers")]
    [HttpDelete("{id}/session")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> DeleteSession(Guid id)
        => Ok(await userService.RemoveUserSession(id));

    /// <summary>
    ///     Adds new user
    /// </summary>
    /// <param name="addContract">Contract for adding new user</param>
    [HttpPost]
    public async Task<IActionResult> Add(UserFormInputContract addContract)
    {
        // The licence is loaded first so that a forbidden ArcGIS account is rejected before the
        // user is created.
        var license = await licenseManager.GetLicense();

        // Only adds that set an ArcGIS account need the SetArcGisAccount feature. Other adds go
        // through whatever the licence holds.
        if (addContract.HasArcGisAccountSet && !license.Features.SetArcGisAccount)
        {
            // nameof yields the literal "SetArcGisAccount", so the exception carries the feature
            // name and not a value.
            throw new LicenseFeatureIsDisabledException(nameof(license.Features.SetArcGisAccount));
        }

        return Ok(await userService.Add(addContract));
    }

    /// <summary>
    ///     Modifies existing user
    /// </summary>
    [HttpPut("{id}")]
    public async Task<IActionResult> Edit(Guid id, UserFormInputContract editContract)
    {
        // The route id replaces any Id in the body, so the URL always decides which user is
        // edited.
        editContract.Id = id;
        return Ok(await userService.Edit(editContract));
    }

    /// <summary>
    ///     Deletes existing user
    /// </summary>
    [HttpDelete]
    public async Task<IActionResult> DeleteMany(ListIdsContract deleteContract)
        => Ok(await userService.DeleteMany(deleteContract));

    /// <summary>
    ///     Restore deleted user
    /// </summary>
    [HttpPost("restore")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> RestoreUser(ListIdsContract restoreContract)
        => Ok(await userService.RestoreUsers(restoreContract));

    /// <summary>
    ///     Get user form
    /// </summary>
    [HttpGet("form")]
    public async Task<IActionResult> GetForm()
        => Ok(await userService.GetForm());

    /// <summary>
    ///     Get user local form
    /// </summary>
    [HttpGet("localform")]
    public async Task<IActionResult> GetLocalForm()
        => Ok(await userService.GetLocalForm());

    /// <summary>
    ///     Get  user edit form
    /// </summary>
    [HttpGet("form/{id}")]
    public async Task<IActionResult> GetEditForm(Guid id)
        => Ok(await userService.GetEditForm(id));

    /// <summary>
    ///     Get user local edit form
    /// </summary>
    [HttpGet("localform/{id}")]
    public async Task<IActionResult> GetLocalEditForm(Guid id)
        => Ok(await userService.GetLocalEditForm(id));

    /// <summary>
    ///     Check if active directory login is not used already by some other person
    /// </summary>
    [HttpGet("ad-login-exists/{login}")]
    public async Task<IActionResult> CheckIfActiveDirectoryLoginExists(Guid? userId, string login)
        => Ok(await userService.ValidateActiveDirectoryLoginExists(userId, login));

    /// <summary>
    ///     Check if specified values are unique
    /// </summary>
    [HttpPost("is-unique")]
    public async Task<IActionResult> IsUnique(UserUniquenessCheckContract inputContract)
        => Ok(await userService.IsUnique(inputContract));
}
