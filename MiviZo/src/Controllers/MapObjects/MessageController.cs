/*
 * Lists, updates and deletes message markers on one map for authenticated callers through the map
 * object service. Unlike the damage and map marker deletes, this delete wraps its route ids in a
 * contract before calling the service.
 */
using DomainServices.Contracts.MapObjects.Messages;
using DomainServices.Interfaces.Maps;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.MapObjects;

[ApiController]
[Authorize]
public class MessageController : Controller
{
    private readonly IMapObjectService mapObjectService;

    public MessageController(IMapObjectService mapObjectService)
    {
        this.mapObjectService = mapObjectService;
    }

    #region API
    [HttpGet("api/map/{mapId}/objects/message")]
    public async Task<ActionResult<IEnumerable<GetMessageMarkerContract>>> GetAll(Guid mapId)
    {
        var result = await mapObjectService.GetMessageMarkersAsync(mapId);

        return Ok(result);
    }

    /// <summary>
    /// The update contract is bound from the request body. The mapId and messageId route segments
    /// are not bound to any parameter here.
    /// </summary>
    [HttpPut("api/map/{mapId}/objects/message/{messageId}")]
    public async Task<ActionResult<DomainServices.Contracts.Common.OperationResultContract>> Update(UpdateMessageMarkerContract contract)
    {
        var result = await mapObjectService.UpdateMessageMarkerAsync(contract);

        return Ok(result);
    }

    [HttpDelete("api/map/{mapId}/objects/message/{messageId}")]
    public async Task<ActionResult<DomainServices.Contracts.Common.OperationResultContract>> Delete(Guid mapId, Guid messageId)
    {
        // The service's message delete takes a single contract, so the route's mapId and messageId
        // are copied into its MapId and MessageId fields.
        var result = await mapObjectService.DeleteMessageMarkerAsync(new DeleteMessageMarkerContract
        {
            MapId = mapId,
            MessageId = messageId
        });

        return Ok(result);
    }
    #endregion
}
