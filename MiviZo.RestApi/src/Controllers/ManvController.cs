using MiviZo.RestApi.Contracts.Victim;
using MiviZo.RestApi.Controllers.Base;
using Common.Exceptions;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Victims;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MiviZo.RestApi.Controllers;

/// <summary>
/// Every action requires an authenticated caller and appends its own route to this prefix, so
/// fetching one MANV is GET api/v1.0/rest-api/manv/manv.
/// </summary>
[ApiController]
[ApiVersion("1.0")]
[Route("api/v{version:apiVersion}/rest-api/manv")]
public class ManvController : BaseRestApiController
{
    private readonly IMANVService manvService;

    public ManvController(IMANVService manvService)
    {
        this.manvService = manvService;
    }

    /// <summary>
    /// Retrieves a specific MANV based on an external ID.
    /// </summary>
    /// <param name="manvExternalId">The external ID of the MANV.</param>
    /// <returns>The retrieved MANV data.</returns>
    [SwaggerResponse(200)]
    [SwaggerResponse(400, type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(404, type: typeof(string))]
    [SwaggerResponse(500, type: typeof(ServerErrorResult))]
    [Authorize]
    [HttpGet]
    [Route("manv")]
    public async Task<AddEditMANVContract> GetManv(string manvExternalId)
    {
        // manvExternalId is a simple type, so with [ApiController] it is read from the query
        // string, not the body.
        return await manvService.Get(manvExternalId);
    }

    /// <summary>
    /// Retrieves a list of MANVs based on an optional connection status.
    /// </summary>
    /// <param name="connected">Optional parameter to filter MANVs by their connection status.</param>
    /// <returns>A list of MANV data.</returns>
    [SwaggerResponse(200)]
    [SwaggerResponse(400, type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(404, type: typeof(string))]
    [SwaggerResponse(500, type: typeof(ServerErrorResult))]
    [Authorize]
    [HttpGet]
    [Route("manvs")]
    public async Task<List<AddEditMANVContract>> GetManvs(bool? connected)
    {
        // connected is nullable so the query parameter may be omitted; it then reaches GetAll as
        // null rather than false.
        return await manvService.GetAll(connected);
    }

    /// <summary>
    /// Adds or updates information about a MANV based on the provided contract.
    /// </summary>
    /// <param name="contract">Contract containing the data for the MANV to be added or updated.</param>
    /// <returns>Operation result indicating the outcome of the add or update.</returns>
    [SwaggerResponse(200)]
    [SwaggerResponse(400, type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(404, type: typeof(string))]
    [SwaggerResponse(500, type: typeof(ServerErrorResult))]
    [Authorize]
    [HttpPost]
    [Route("add-update-manv")]
    public async Task<AddOperationResultContract> AddUpdateMANV(AddEditMANVContract contract)
    {
        // The contract is read from the JSON body; with [ApiController], a body that fails model
        // validation gets a 400 before this line runs.
        return await manvService.AddUpdate(contract);
    }

    /// <summary>
    /// Deletes multiple MANVs and associated data based on the provided IDs.
    /// </summary>
    /// <param name="deleteContract">Contract containing the IDs of MANVs to be deleted.</param>
    /// <returns>Operation result indicating the outcome of the delete operation.</returns>
    [SwaggerResponse(200)]
    [SwaggerResponse(400, type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(404, type: typeof(string))]
    [SwaggerResponse(500, type: typeof(ServerErrorResult))]
    [Authorize]
    [HttpPost]
    [Route("delete-manvs")]
    public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract)
    {
        // Deletion uses POST with the IDs in the body, so a single request can remove several
        // MANVs.
        return await manvService.DeleteMany(deleteContract);
    }

    /// <summary>
    /// Connects a MANV to a mission based on provided IDs or external IDs.
    /// </summary>
    /// <param name="missionId">The ID of the mission.</param>
    /// <param name="manvId">The ID of the MANV to be connected.</param>
    /// <param name="manvExternalId">The external ID of the MANV.</param>
    /// <returns>Operation result indicating the outcome of the connection operation.</returns>
    [SwaggerResponse(200)]
    [SwaggerResponse(400, type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(404, type: typeof(string))]
    [SwaggerResponse(500, type: typeof(ServerErrorResult))]
    [Authorize]
    [HttpPost]
    [Route("connect-manv")]
    public async Task<OperationResultContract> connectMANV(Guid missionId, Guid? manvId, string manvExternalId)
    {
        // All three values come from the query string. Both manvId and manvExternalId are
        // forwarded as given, and ConnectToMission decides which one identifies the MANV.
        return await manvService.ConnectToMission(missionId, manvId, manvExternalId);
    }
}
