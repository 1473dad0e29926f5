/*
 * Exposes authorized HTTP endpoints that turn map-element edits into map events and pass each one
 * to IMapRestApiService.AddEvent. Every endpoint builds a MapElementEventContract from route
 * values. Except for delete, it also adds a JSON payload from SerializeObject, which camel-cases
 * the request contract, stamps the tool type and replaces its id with the client id. Each element
 * kind (line, highlight, arrow, shape, dispersion, text, symbol, group, image) has add, update and
 * move routes that differ only in event type and tool tag. Image endpoints first upload base64
 * content or check an existing file, and one symbol endpoint looks up a symbol by name before
 * building its payload.
 */
using System;
using System.Threading.Tasks;
using MiviZo.RestApi.Contracts.Maps;
using MiviZo.RestApi.Interfaces;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using MiviZo.RestApi.Controllers.Base;
using Common.Exceptions;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Map.Symbol;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Common.Enums.EntityEnums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using DomainModel.Entitites;
using DomainModel.Enums;

namespace MiviZo.RestApi.Controllers
{
    /// <summary>
    /// The ApiController attribute makes complex parameters such as the contracts bind from the
    /// request body. It also answers invalid model state with a 400 before any action runs. Every
    /// route sits under a mission and a map, so mapId and missionId always come from the path. The
    /// {clientId:Guid} constraint means a segment that is not a GUID does not match these routes at
    /// all.
    /// </summary>
    [ApiVersion("1.0")]
    [ApiController]
    [Route("api/v{version:apiVersion}/rest-api/mission/{missionId}/map/{mapId}/element")]
    public class MapElementController : BaseMapController
    {
        /// <summary>
        /// The only backend this class uses directly. Every action ends in service.AddEvent, and
        /// the image and symbol actions also use it to upload, download or look up data first.
        /// </summary>
        protected readonly IMapRestApiService service;

        /// <summary>
        /// The mission repositories and mission service go straight to BaseMapController; this
        /// class keeps only the map service for itself.
        /// </summary>
        public MapElementController(
            IMapRestApiService service,
            IRepository<Mission> missionRepository,
            IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository,
            IMissionService missionService
        ) : base(missionRepository, elsMissionTakeOverHistoryRepository, missionService)
        {
            this.service = service;
        }

        #region Delete Element

        /// <summary>
        /// Removal needs no element data, so this is the one action that sends no JsonData. The
        /// event is identified only by map id, client id and the Remove type.
        /// </summary>
        [HttpDelete("{clientId:Guid}")]
        [Authorize]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> DeleteElement(Guid mapId, Guid clientId, Guid missionId)
        {
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                EventType = MapEventType.Remove
            };

            // The service's OperationResultContract is returned unchanged, so success and failure
            // reporting is decided there and not in this controller.
            return await service.AddEvent(model);
        }

        #endregion

        #region Line
        
        /// <summary>
        /// Add, update and move for lines share one contract type and build the same payload. Only
        /// EventType tells the service which change is meant.
        /// </summary>
        [Authorize]
        [HttpPost("{clientId:Guid}/line")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> AddLine(MapLineRestApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            // SerializeObject overwrites the payload's id with the route clientId, so the id in
            // the URL replaces any id sent in the body. The same pattern repeats in every add,
            // update and move action below.
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Line, clientId),
                EventType = MapEventType.Add
            };

            return await service.AddEvent(model);
        }

        /// <summary>
        /// The whole line contract is serialized exactly as for an add; only the event type changes
        /// to Update.
        /// </summary>
        [Authorize]
        [HttpPut("{clientId:Guid}/line")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> UpdateLine(MapLineRestApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Line, clientId),
                EventType = MapEventType.Update
            };

            return await service.AddEvent(model);
        }

        /// <summary>Edit object position</summary>
        [Authorize]
        [HttpPut("{clientId:Guid}/line/position")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> MoveLine(MapLineRestApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            // Move carries the same full payload as update, not just coordinates. Receivers tell
            // the two apart only by MapEventType.Move.
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Line, clientId),
                EventType = MapEventType.Move
            };

            return await service.AddEvent(model);
        }

        #endregion

        #region Highlight

        /// <summary>
        /// Highlights follow the line pattern exactly, tagged MapToolEnum.Highlight so the
        /// payload's type field carries the highlight tool value.
        /// </summary>
        [Authorize]
        [HttpPost("{clientId:Guid}/highlight")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> AddHighlight(MapHighlightRestApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            // Same construction as AddLine apart from the tool tag; the route clientId becomes the
            // payload id.
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Highlight, clientId),
                EventType = MapEventType.Add
            };

            return await service.AddEvent(model);
        }

        /// <summary>
        /// Full highlight contract sent as an Update event; the id again comes from the route, not
        /// the body.
        /// </summary>
        [Authorize]
        [HttpPut("{clientId:Guid}/highlight")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> UpdateHighlight(MapHighlightRestApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Highlight, clientId),
                EventType = MapEventType.Update
            };

            return await service.AddEvent(model);
        }

        /// <summary>Edit object position</summary>
        [Authorize]
        [HttpPut("{clientId:Guid}/highlight/position")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> MoveHighlight(MapHighlightRestApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            // Highlight move reuses the full contract; only MapEventType.Move separates it from
            // the update above.
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Highlight, clientId),
                EventType = MapEventType.Move
            };

            return await service.AddEvent(model);
        }

        #endregion

        #region Arrow

        /// <summary>
        /// Arrow add is the one action in this class that also writes the route clientId onto the
        /// contract before serializing.
        /// </summary>
        [Authorize]
        [HttpPost("{clientId:Guid}/arrow")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> AddArrow(MapArrowRestApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            // Stores the route value on the contract's own ClientId. The serialized arrow then
            // carries it under clientId as well as under id, where SerializeObject puts it.
            contract.ClientId = clientId;
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Arrow, clientId),
                EventType = MapEventType.Add
            };

            return await service.AddEvent(model);
        }

        /// <summary>
        /// Unlike AddArrow, update leaves contract.ClientId as the body sent it; only the id field
        /// is forced to the route clientId.
        /// </summary>
        [Authorize]
        [HttpPut("{clientId:Guid}/arrow")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> UpdateArrow(MapArrowRestApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Arrow, clientId),
                EventType = MapEventType.Update
            };

            return await service.AddEvent(model);
        }

        /// <summary>Edit object position</summary>
        [Authorize]
        [HttpPut("{clientId:Guid}/arrow/position")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> MoveArrow(MapArrowRestApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            // Arrow move serializes the contract as received, tagged Arrow, with the event type
            // set to Move.
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Arrow, clientId),
                EventType = MapEventType.Move
            };

            return await service.AddEvent(model);
        }

        #endregion

        #region Shape

        /// <summary>
        /// The shape routes are tagged MapToolEnum.Drawing, not a value named after shapes, so the
        /// payload type field for /shape holds the Drawing tool.
        /// </summary>
        [Authorize]
        [HttpPost("{clientId:Guid}/shape")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> AddShape(MapShapeRestApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            // Payload type is Drawing even though the URL says shape.
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Drawing, clientId),
                EventType = MapEventType.Add
            };

            return await service.AddEvent(model);
        }

        [Authorize]
        [HttpPut("{clientId:Guid}/shape")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> UpdateShape(MapShapeRestApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            // Shape update also uses the Drawing tag, so add, update and move for one shape carry
            // the same type value.
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Drawing, clientId),
                EventType = MapEventType.Update
            };

            return await service.AddEvent(model);
        }

        /// <summary>Edit object position</summary>
        [Authorize]
        [HttpPut("{clientId:Guid}/shape/position")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> MoveShape(MapShapeRestApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            // Shape move, tagged Drawing like the other shape actions.
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Drawing, clientId),
                EventType = MapEventType.Move
            };

            return await service.AddEvent(model);
        }
        #endregion

        #region Dispersion

        /// <summary>
        /// Dispersion elements follow the same three-route pattern with MapToolEnum.Dispersion as
        /// the payload type.
        /// </summary>
        [Authorize]
        [HttpPost("{clientId:Guid}/dispersion")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> AddDispersion(MapDispersionRestApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            // Builds an Add event whose payload id is the route clientId and whose type is the
            // Dispersion tool.
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Dispersion, clientId),
                EventType = MapEventType.Add
            };

            return await service.AddEvent(model);
        }

        [Authorize]
        [HttpPut("{clientId:Guid}/dispersion")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> UpdateDispersion(MapDispersionRestApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            // Update event with the full dispersion contract.
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Dispersion, clientId),
                EventType = MapEventType.Update
            };

            return await service.AddEvent(model);
        }

        /// <summary>Edit object position</summary>
        [Authorize]
        [HttpPut("{clientId:Guid}/dispersion/position")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> MoveDispersion(MapDispersionRestApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            // Move event with the full dispersion contract, not only the new position.
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Dispersion, clientId),
                EventType = MapEventType.Move
            };

            return await service.AddEvent(model);
        }
        #endregion

        #region Text

        /// <summary>
        /// Text actions take MapTextRetApiContract and tag the payload with MapToolEnum.Text.
        /// </summary>
        [Authorize]
        [HttpPost("{clientId:Guid}/text")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> AddText(MapTextRetApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            // Add event for a text element, keyed by map id and route clientId.
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Text, clientId),
                EventType = MapEventType.Add
            };

            return await service.AddEvent(model);
        }

        [Authorize]
        [HttpPut("{clientId:Guid}/text")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> UpdateText(MapTextRetApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            // Update event for text, carrying the whole contract.
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Text, clientId),
                EventType = MapEventType.Update
            };

            return await service.AddEvent(model);
        }

        /// <summary>Edit object position</summary>
        [Authorize]
        [HttpPut("{clientId:Guid}/text/position")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> MoveText(MapTextRetApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            // Move event for text; the payload is identical in form to the update's.
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Text, clientId),
                EventType = MapEventType.Move
            };

            return await service.AddEvent(model);
        }

        #endregion

        #region Symbol

        /// <summary>
        /// Symbol add expects the caller to already know SymbolId and the other symbol fields. The
        /// name-based endpoint below fills those in itself.
        /// </summary>
        [Authorize]
        [HttpPost("{clientId:Guid}/symbol")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> AddSymbol(MapSymbolRestApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            // Add event tagged MapToolEnum.Symbol, with the payload id set to the route clientId.
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Symbol, clientId),
                EventType = MapEventType.Add
            };

            return await service.AddEvent(model);
        }

        /// <summary>
        /// This route has no clientId segment, so the client comes from the body's ClientId. The
        /// event sets ClientId and IsSymbolFromBraneMexLive but not MapId.
        /// </summary>
        [Authorize]
        [HttpPost("add-symbol-active-client-maps")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> AddSymbolsToAllActiveMapsAndClients(
            MapSymbolFromBraneMexLiveRestApiContract contract, 
            Guid mapId, 
            Guid missionId
        )
        {
            // Looks the symbol up by the name in SymbolType. The result supplies the SymbolId that
            // the map payload needs.
            var symbol = await service.GetSymbolFromName(contract.SymbolType);
            // An unknown name ends the request with a failed result and an empty message, and no
            // event is added.
            if (symbol is null)
            {
                return new OperationResultContract(false, "");
            }
            // Builds a regular symbol contract from the smaller incoming one. The label text
            // becomes both Name and the Label additional data, and the renderer is fixed to
            // Rfc2525. For example, Label "Alpha" gives Name "Alpha" and Label.Label "Alpha".
            var symbolContract = new MapSymbolRestApiContract
            {
                SymbolId = symbol.Id,
                SymbolRendererEnum = SymbolRendererEnum.Rfc2525,
                Coordinates = contract.Coordinates,
                Name = contract.Label,
                Label = new MapActiveSymbolAdditionalDataRestApiContract {Label = contract.Label},
                IsSymbolFromBraneMexLive = true
            };
            
            // The flag appears both inside the serialized payload and on the event contract
            // itself. The body's ClientId also becomes the payload id.
            var model = new MapElementEventContract
            {
                ClientId = contract.ClientId,
                JsonData = SerializeObject(symbolContract, MapToolEnum.Symbol, contract.ClientId),
                EventType = MapEventType.Add,
                IsSymbolFromBraneMexLive = true
            };

            return await service.AddEvent(model);
        }

        /// <summary>
        /// Symbol update resends the full symbol contract as an Update event.
        /// </summary>
        [Authorize]
        [HttpPut("{clientId:Guid}/symbol")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> UpdateSymbol(MapSymbolRestApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            // Payload id is forced to the route clientId, as in AddSymbol.
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Symbol, clientId),
                EventType = MapEventType.Update
            };

            return await service.AddEvent(model);
        }

        /// <summary>Edit object position</summary>
        [Authorize]
        [HttpPut("{clientId:Guid}/symbol/position")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> MoveSymbol(MapSymbolRestApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            // Symbol move serializes the full contract with the event type set to Move.
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Symbol, clientId),
                EventType = MapEventType.Move
            };

            return await service.AddEvent(model);
        }

        #endregion

        #region Group

        /// <summary>
        /// Group actions follow the same pattern with MapToolEnum.Group as the payload type.
        /// </summary>
        [Authorize]
        [HttpPost("{clientId:Guid}/group")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> AddGroup(MapGroupRestApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            // Add event for a group, keyed by map id and route clientId.
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Group, clientId),
                EventType = MapEventType.Add
            };

            return await service.AddEvent(model);
        }

        [Authorize]
        [HttpPut("{clientId:Guid}/group")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> UpdateGroup(MapGroupRestApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            // Update event for a group, carrying the whole contract.
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Group, clientId),
                EventType = MapEventType.Update
            };

            return await service.AddEvent(model);
        }

        /// <summary>Edit object position</summary>
        [Authorize]
        [HttpPut("{clientId:Guid}/group/position")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> MoveGroup(MapGroupRestApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            // Move event for a group, with the same payload form as the update.
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Group, clientId),
                EventType = MapEventType.Move
            };

            return await service.AddEvent(model);
        }

        #endregion

        #region Image

        /// <summary>
        /// Add image to map
        /// </summary>
        [Authorize]
        [HttpPost("{clientId:Guid}/image")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> AddImage(MapImageRestApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            // A non-empty ImageBase64 takes priority: the bytes are uploaded for this mission and
            // the new file id replaces any FileId from the body. Invalid base64 makes
            // Convert.FromBase64String throw a FormatException before anything is stored.
            if (!string.IsNullOrEmpty(contract.ImageBase64))
            {
                // Each upload gets a fresh name from GetImageName, so two uploads of the same
                // picture do not share a name.
                var response = await service.AddImage(Convert.FromBase64String(contract.ImageBase64), GetImageName(), missionId);
                // The payload then refers to the stored file through fileId.
                contract.FileId = response.CreatedFileId;
            }
            else
            {
                // Without inline content the body must name an existing file. A missing FileId
                // leaves file null and leads into the failure branch below.
                DownloadResultContract file = null;
                if (contract.FileId.HasValue)
                {
                    // The download here only confirms that the file exists and has content; its
                    // bytes are not used further.
                    file = await service.DownloadImage(contract.FileId.Value);
                }

                // Both a null result and a result with null Content count as missing. The message
                // interpolates FileId, which prints as empty when none was supplied, for example
                // "Image with FileId:  does not exists in system".
                if (file == null || file.Content == null)
                {
                    return new OperationResultContract(false, $"Image with {nameof(MapImageRestApiContract.FileId)}: {contract.FileId} does not exists in system");
                }
            }

            // Reaching this point means fileId names an image that was either just uploaded or
            // checked above.
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Image, clientId),
                EventType = MapEventType.Add
            };

            return await service.AddEvent(model);
        }

        /// <summary>
        /// Edit image on map
        /// </summary>
        [Authorize]
        [HttpPut("{clientId:Guid}/image")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> UpdateImage(MapImageRestApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            // Update uploads new base64 content the same way as add. With no base64 it sends
            // whatever FileId the body holds, without downloading to check it.
            if (!string.IsNullOrEmpty(contract.ImageBase64))
            {
                var response = await service.AddImage(Convert.FromBase64String(contract.ImageBase64), GetImageName(), missionId);
                contract.FileId = response.CreatedFileId;
            }

            // The event carries the FileId as it now stands, replaced by the upload or as sent.
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Image, clientId),
                EventType = MapEventType.Update
            };

            return await service.AddEvent(model);
        }

        /// <summary>Edit object position</summary>
        [Authorize]
        [HttpPut("{clientId:Guid}/image/position")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> MoveImage(MapImageRestApiContract contract, Guid mapId, Guid clientId, Guid missionId)
        {
            // Moving an image neither uploads nor checks files; the contract is serialized as
            // sent.
            var model = new MapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId,
                JsonData = SerializeObject(contract, MapToolEnum.Image, clientId),
                EventType = MapEventType.Move
            };

            return await service.AddEvent(model);
        }

        #endregion

        #region Private

        /// <summary>Serializes the contract to string</summary>
        /// <param name="contract">Consists object properties</param>
        /// <param name="mapTool">Type of map object</param>
        /// <returns>Serialized string of properties</returns>
        private string SerializeObject(object contract, MapToolEnum mapTool, Guid clientId)
        {
            // Camel-case resolution turns C# property names such as FileId into fileId, which is
            // why the lookup below searches for lowercase id.
            var serializer = new JsonSerializer { ContractResolver = new CamelCasePropertyNamesContractResolver() };

            // JObject.FromObject needs the contract to serialize as a JSON object. The camel-case
            // resolver applies to these properties, while the type property added next is written
            // by hand.
            var jo = JObject.FromObject(contract, serializer);
            // Tags the payload with the tool as its integer value, not its name. JObject.Add
            // rejects a name that already exists, so a contract must not serialize its own type
            // property.
            jo.Add("type", (int) mapTool);

            // Property returns null when the name is absent, so every contract passed in must
            // serialize an id property or the next line throws.
            var idProperty = jo.Property("id");
            // The id becomes the client id string in the default hyphenated GUID form, replacing
            // whatever id value or JSON type the contract held.
            idProperty.Value = clientId.ToString();

            // JToken.ToString with no arguments writes indented JSON, and the result becomes the
            // event's JsonData. For example, a line with route clientId C ends up with "id": "C"
            // among its properties and the Line tool's number as the last property, "type".
            return jo.ToString();
        }

        /// <summary>
        /// Builds a unique upload name such as mapPhoto_ followed by a new GUID; the extension is
        /// always .png.
        /// </summary>
        private string GetImageName() => $"mapPhoto_{Guid.NewGuid()}.png";

        #endregion
    }
}
