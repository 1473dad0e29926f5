using MiviZo.ArcgisTokenService;
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Administration.ArcGis;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.ArcgisAccount;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

/// <summary>
/// Entity that stores the information about the connection with ArcGIS framework
/// </summary>
[ApiController]
[Authorize]
[Route("api/admin/arcgis")]
[HasLicenseFeature("AdministrationTacticalMapArcGisAccount")]
public class ArcgisController : ControllerBase
{
    private readonly IArcgisAccountService arcgisAccountService;
    private readonly IArcgisTokenService arcgisTokenService;

    /// <summary>
    /// Constructor for <see cref="ArcgisController"/>
    /// </summary>
    /// <param name="arcgisAccountService">Service to access data stored</param>
    /// <param name="arcgisTokenService">Service to manage Arcgis Tokens</param>
    public ArcgisController(IArcgisAccountService arcgisAccountService, IArcgisTokenService arcgisTokenService)
    {
        this.arcgisAccountService = arcgisAccountService;
        this.arcgisTokenService = arcgisTokenService;
    }

    /// <summary>
    /// Reads the stored arcgis account data
    /// </summary>
    /// <returns>200OK with <see cref="AddOrEditArcgisContract"/> as content</returns>
    [HttpGet]
    public async Task<IActionResult> Get()
    {
        // HasLicenseFeature on the class guards every action here, including the connection tests.
        return Ok(await arcgisAccountService.GetAsync());
    }

    /// <summary>
    /// Saves or updates an arcgis account
    /// </summary>
    /// <returns>200OK with the new entity id as content</returns>
    [HttpPost]
    public async Task<IActionResult> Post([FromBody] ArcgisInputContract addOrEditContract)
    {
        // One endpoint both creates and updates the account. Unlike the write actions in other
        // admin controllers, it carries no IsNotSynchronizationClient.
        return Ok(await arcgisAccountService.Upsert(addOrEditContract));
    }
    
    /// <summary>
    /// Validates the connection to arcgis online
    /// </summary>
    /// <returns>200OK with the generated token</returns>
    [HttpPost("test-arcgis-online")]
    public async Task<ActionResult<OperationResultContract>> TestOnline(ArcGISTestConnectionContract arcgisTestConectionContract)
    {
        // The test outcome is inside the OperationResultContract. The HTTP status is 200 whether
        // or not the connection succeeds.
        var result =  await arcgisTokenService.TestOnline(arcgisTestConectionContract);
        return Ok(result);
    }
    
    /// <summary>
    /// Validates the connection to arcgis enterprise sso with the portal url provided
    /// </summary>
    [HttpPost("test-arcgis-enterprise-sso")]
    public async Task<ActionResult<OperationResultContract>> TestEnterpriseSSOConnection([FromBody] string portalUrl)
    {
        // With a [FromBody] string, the body must be a quoted JSON string literal such as
        // "portal-url", not an object with a property. The result is wrapped in 200 like the other
        // tests.
        var result = await arcgisTokenService.TestEnterpriseSSO(portalUrl);
        return Ok(result);
    }
    
    /// <summary>
    /// Validates the connection to arcgis enterprise with the portal url provided, the username and password
    /// </summary>
    /// <returns>200OK with the generated token</returns>
    [HttpPost("test-arcgis-enterprise-uc")]
    public async Task<ActionResult<OperationResultContract>> TestEnterpriseConnection(ArcGISTestConnectionContract arcgisTestConectionContract)
    {
        // Uses the same contract as TestOnline; the portal URL, username and password are all read
        // from it.
        var result = await arcgisTokenService.TestEnterpriseUC(arcgisTestConectionContract);
        return Ok(result);
    }
}
