/*
 * Reads and writes the rescue data of a landmark object that the URL identifies by its external
 * id. Each action first decodes the route value and resolves it to the internal landmark object
 * Guid through the service, and only then works with that Guid. An unknown external id gives a
 * failed OperationResultContract for writes and a 404 for reads. POST and PUT end in the same
 * AddOrUpdateByLandmarkObjectId call, so both create or update.
 */
using MiviZo.RestApi.Contracts.ObjectManagement;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using DomainServices.Contracts.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using Common.Exceptions;

namespace MiviZo.RestApi.Controllers;

[ApiController]
[ApiVersion("1.0")]
[Route($"api/v{{version:apiVersion}}/{RestApiConstants.RestApiPath}/landmark-object/externalid/{{landmarkObjectExternalId}}/rescue")]
public class ExternalLandmarkObjectRescueController : BaseRestApiController
{
    /// <summary>
    /// Protected rather than private, so derived controllers can call the same service.
    /// </summary>
    protected readonly ILandmarkObjectRescueRestApiService service;

    public ExternalLandmarkObjectRescueController(ILandmarkObjectRescueRestApiService service)
        : base()
    {
        this.service = service;
    }

    [HttpPost]
    [Authorize]
    [SwaggerResponse(200)]
    [SwaggerResponse(400, null, typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, description: "Unauthorized")]
    [SwaggerResponse(500, null, typeof(ServerErrorResult))]
    public async Task<OperationResultContract> Add(string landmarkObjectExternalId, LandmarkObjectRescueRestApiContract contract)
    {
        // The raw route value is passed through UrlParameterDecode before the lookup; Update and
        // Get do the same, so all three actions resolve an id the same way.
        landmarkObjectExternalId = UrlParameterDecode(landmarkObjectExternalId);

        Guid? landmarkObjectId = await service.GetLandmarkObjectIdByExternalId(landmarkObjectExternalId);

        if (landmarkObjectId != null)
        {
            // Add and update share one service call, so posting for an object that already has
            // rescue data goes down the same path as a PUT.
            return (await service.AddOrUpdateByLandmarkObjectId(landmarkObjectId.Value, contract));
        }
        // The miss is reported in the body as a result built with false, not as a 404 status as
        // Get does.
        return (new OperationResultContract(false, "LandmarkObjectRescue not found!"));
    }

    [HttpPut]
    [Authorize]
    [SwaggerResponse(200)]
    [SwaggerResponse(400, null, typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, description: "Unauthorized")]
    [SwaggerResponse(500, null, typeof(ServerErrorResult))]
    public async Task<OperationResultContract> Update(string landmarkObjectExternalId, LandmarkObjectRescueRestApiContract contract)
    {
        landmarkObjectExternalId = UrlParameterDecode(landmarkObjectExternalId);
        Guid? landmarkObjectId = await service.GetLandmarkObjectIdByExternalId(landmarkObjectExternalId);

        if (landmarkObjectId != null)
        {
            return (await service.AddOrUpdateByLandmarkObjectId(landmarkObjectId.Value, contract));
        }

        return new OperationResultContract(false, "LandmarkObjectRescue not found!");
    }

    [HttpGet]
    [Authorize]
    [SwaggerResponse(200)]
    [SwaggerResponse(401, description: "Unauthorized")]
    [SwaggerResponse(404, description: "Not Found")]
    [SwaggerResponse(500, null, typeof(ServerErrorResult))]
    public async Task<ActionResult<LandmarkObjectRescueRestApiContract>> Get(string landmarkObjectExternalId)
    {
        landmarkObjectExternalId = UrlParameterDecode(landmarkObjectExternalId);

        Guid? landmarkObjectId = await service.GetLandmarkObjectIdByExternalId(landmarkObjectExternalId);

        if (landmarkObjectId != null)
        {
            // A 404 covers two cases: the external id does not resolve, or the object exists but
            // the service returns null rescue data.
            LandmarkObjectRescueRestApiContract contract = await service.Get(landmarkObjectId.Value);

            if (contract != null)
            {
                return (contract);
            }
        }

        return (NotFound());
    }
}
