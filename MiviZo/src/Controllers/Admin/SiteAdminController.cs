using System.Threading.Tasks;
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Administration.Sites;
using DomainServices.Interfaces.Administration.Sites;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

/// <summary>
///     Controller for managing administration of site admins.
/// </summary>
[Route("api/admin/sites/admins")]
[ApiController]
[Authorize]
[IsSiteAdministrator]
public class SiteAdminController(ISiteAdminService siteAdminService) : Controller
{
    /// <summary>
    /// Every action here needs an authenticated caller who also passes IsSiteAdministrator. Each
    /// action returns the service result as 200 OK, and the contract is read from the JSON body.
    /// </summary>
    public readonly ISiteAdminService siteAdminService = siteAdminService;

    /// <summary>
    ///     Get all site admin entries
    /// </summary>
    [HttpGet]
    public async Task<IActionResult> Get()
        => Ok(await siteAdminService.GetAllAsync());

    /// <summary>
    ///     Update existing site admin entry
    /// </summary>
    /// <param name="contract">Edit site admin contract.</param>
    [HttpPut]
    public async Task<IActionResult> Put([FromBody] SiteAdminInputFormContract contract)
        => Ok(await siteAdminService.EditAsync(contract));

    /// <summary>
    ///     Add new site admin entry
    /// </summary>
    /// <param name="contract">Add site admin contract.</param>
    [HttpPost]
    public async Task<IActionResult> Post([FromBody] SiteAdminInputFormContract contract)
        => Ok(await siteAdminService.AddAsync(contract));
}
