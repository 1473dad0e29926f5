using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Administration.Sites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Sites;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

/// <summary>
///     Controller for managing administration of sites.
/// </summary>
[Route("api/admin/sites")]
[ApiController]
[Authorize]
[IsSiteAdministrator]
public class SiteController(ISiteService siteService) : ControllerBase
{
    private readonly ISiteService siteService = siteService;

    /// <summary>
    ///     Get list of all sites
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [HasAnyRight(Common.Enums.EntityEnums.PermissionRightsEnum.Site_Read)]
    public ActionResult<IEnumerable<GetSiteContract>> GetAll()
        => Ok(siteService.GetAll());

    /// <summary>
    ///     Returns the form for adding a site.
    /// </summary>
    [HttpGet("form")]
    [HasAnyRight(Common.Enums.EntityEnums.PermissionRightsEnum.Site_Write)]
    public ActionResult<SiteAddFormContract> GetAddForm()
        => Ok(siteService.GetAddForm());

    /// <summary>
    ///     Returns the form for editing a site.
    /// </summary>
    /// <param name="siteId">Site id.</param>
    /// <returns></returns>
    [HttpGet("form/{siteId}")]
    [HasAnyRight(Common.Enums.EntityEnums.PermissionRightsEnum.Site_Write)]
    public ActionResult<SiteEditFormContract> GetEditForm(Guid siteId)
        => Ok(siteService.GetEditForm(siteId));

    /// <summary>
    ///     Creates a new site.
    /// </summary>
    /// <param name="addContract">Add site contract.</param>
    /// <returns></returns>
    [HttpPost]
    [HasAnyRight(Common.Enums.EntityEnums.PermissionRightsEnum.Site_Write)]
    public async Task<ActionResult<OperationResultContract>> Add(AddSiteContract addContract)
    {
        var result = await siteService.Add(addContract);
        return Ok(result);
    }

    /// <summary>
    ///     Updates existing site.
    /// </summary>
    /// <param name="editContract">Edit site contract.</param>
    /// <returns></returns>
    [HttpPut("{id:Guid}")]
    [HasAnyRight(Common.Enums.EntityEnums.PermissionRightsEnum.Site_Write)]
    public async Task<ActionResult<OperationResultContract>> Edit(EditSiteContract editContract)
    {
        var result = await siteService.Edit(editContract);
        return Ok(result);
    }
}
