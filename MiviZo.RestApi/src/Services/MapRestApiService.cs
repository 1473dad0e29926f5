/*
 * Turns REST API calls about a mission's maps into calls on domain facades and services, and maps
 * the REST contracts to and from domain contracts. Most operations make one service call and then
 * replace a non-empty result message with its localized resource string. Map reads for editing or
 * watching copy the domain result into the REST shape through a JSON round trip. They then sort
 * the stored map elements into typed lists by their "type" property, embedding image bytes as
 * base64. Layer, visibility and bookmark writes serialize REST contracts to JSON and pass them on
 * as map events or user settings; some of them first check that the map belongs to the mission.
 */
using MiviZo.RestApi.Contracts.Maps;
using MiviZo.RestApi.Contracts.Maps.Layer;
using MiviZo.RestApi.Interfaces;
using Common;
using Common.Enums.EntityEnums;
using Common.Resources;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Map.Symbol;
using DomainServices.Contracts.Maps;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Contracts.Maps.MapUserSettings;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Symbols;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace MiviZo.RestApi.Services
{

    /// <summary>
    /// Stateless adapter over injected services; the configuration and image file service go to the
    /// base class, which supplies the DownloadImage call used when cloning image elements.
    /// </summary>
    public class MapRestApiService
       : BaseImageFileServiceRestApiService,
        IMapRestApiService
    {
        /// <summary>
        /// Read only by IsMapInMission, to check that a map belongs to a mission before some
        /// writes.
        /// </summary>
        private readonly IRepository<Map> mapRepository;
        private readonly IRepository<MapLayer> mapLayerRepository;
        private readonly IMapFacade mapFacade;
        private readonly IMapEventFacade mapEventFacade;
        private readonly IMapUserSettingService mapUserSettingService;
        private readonly IMapObjectsVisibilityService mapObjectsVisibilityService;
        private readonly IMapEditingFacade mapEditingFacade;
        private readonly ILicenseCulVerificationService licenseCulVerificationService;
        private readonly IMapStreamWatchingFacade mapStreamWatchingFacade;
        private readonly IMapStreamingRequestService mapStreamingRequestService;
        private readonly ISymbolService symbolService;

        /// <summary>
        /// Only stores the dependencies. No call order is needed between the public methods,
        /// because each one reads nothing but its arguments and these services.
        /// </summary>
        public MapRestApiService(IRepository<Map> mapRepository,
                            IRepository<MapLayer> mapLayerRepository,
                            IMapFacade mapFacade,
                            IMapEventFacade mapEventFacade,
                            IMapUserSettingService mapUserSettingService,
                            IMapObjectsVisibilityService mapObjectsVisibilityService,
                            IMapEditingFacade mapEditingFacade,
                            ILicenseCulVerificationService licenseCulVerificationService,
                            IMapStreamWatchingFacade mapStreamWatchingFacade,
                            IMapStreamingRequestService mapStreamingRequestService,
                            IConfiguration configuration,
                            IMapImageFileService imageFileService,
                            ISymbolService symbolService)
               : base(configuration, imageFileService)
        {
            this.mapRepository = mapRepository;
            this.mapFacade = mapFacade;
            this.mapEventFacade = mapEventFacade;
            this.mapLayerRepository = mapLayerRepository;
            this.mapUserSettingService = mapUserSettingService;
            this.mapObjectsVisibilityService = mapObjectsVisibilityService;
            this.mapEditingFacade = mapEditingFacade;
            this.licenseCulVerificationService = licenseCulVerificationService;
            this.mapStreamWatchingFacade = mapStreamWatchingFacade;
            this.mapStreamingRequestService = mapStreamingRequestService;
            this.symbolService = symbolService;
        }

        #region IMapRestApiService

        /// <summary>
        /// The basemap data is stored as a JSON string, so whatever object the client sends is
        /// serialized as-is into BaseMapJsonData.
        /// </summary>
        public async Task<AddOperationResultContract> Add(MapRestApiContract contract, Guid missionId)
        {
            CreateMapContract createMapContract
             = new CreateMapContract
             {
                 MissionId = missionId,
                 Name = contract.Name,
                 MapType = contract.MapType,
                 BaseMapJsonData = JsonConvert.SerializeObject(contract.BasemapData),
             };

            // The facade reports the new map's id as a string. On success it is parsed into a
            // Guid, and a malformed id would throw FormatException rather than return a failed
            // result.
            var result = await mapFacade.CreateMapAsync(createMapContract);

            // The message is a resource key. ResourceManager.GetString returns null when no
            // resource matches, so an unknown key ends up as a null message rather than the raw
            // key.
            if (!string.IsNullOrEmpty(result.Message))
            {
                result.Message = Resource.ResourceManager.GetString(result.Message);
            }

            if (result.Success)
            {
                // A success result carries an empty message even when the facade returned one;
                // only failures pass the translated message to the caller.
                return new AddOperationResultContract(Guid.Parse(result.MapId), true, "");
            }

            return new AddOperationResultContract(Guid.Empty, false, result.Message); ;
        }

        /// <summary>
        /// Copies each status row field by field. The result keeps the facade's order, and an empty
        /// mission gives an empty list.
        /// </summary>
        public async Task<List<MapStatusResultRestApiContract>> Get(Guid missionId)
        {
            var mapStatusResultContractList = await mapFacade.GetAllInMissionAsync(missionId);

            return mapStatusResultContractList.Select(o => new MapStatusResultRestApiContract
            {
                CanDelete = o.CanDelete,
                CanEdit = o.CanEdit,
                CanRename = o.CanRename,
                CanRestore = o.CanRestore,
                CanTakeover = o.CanTakeover,
                CanView = o.CanView,
                EditingUserId = o.EditingUserId,
                EditingUserName = o.EditingUserName,
                HasEditingUser = o.HasEditingUser,
                IsViewMode = o.IsViewMode,
                MapId = o.MapId,
                MissionId = o.MissionId,
                Name = o.Name,
                Number = o.Number,
                StreamingMode = o.StreamingMode
            }).ToList();
        }

        /// <summary>
        /// Asks the editing facade to open the map for editing. The missionId is not passed on; the
        /// map is chosen by mapId alone.
        /// </summary>
        public async Task<MapForEditingRestApiContract> Get(Guid missionId, Guid mapId)
        {
            var response = await mapEditingFacade.RequestMapForEditingAsync(mapId);

            return await GetMapForEditingRestApiContract(response);
        }

        /// <summary>
        /// The message is not translated here: the caller gets the translation key itself, or null
        /// when the service returned no message.
        /// </summary>
        public async Task<OperationResultContract> CanTakeOverMap(Guid missionId, Guid mapId)
        {
            var result = await licenseCulVerificationService.CanTakeOverMap(mapId);

            return new OperationResultContract(result.Success, result.Message?.TranslationKey);
        }

        /// <summary>
        /// Same conversion path as the editing read, but starting from the watching facade's result
        /// and producing the watching contract.
        /// </summary>
        public async Task<MapForWatchingRestApiContract> GetForWatching(Guid missionId, Guid mapId)
        {
            var response = await mapStreamWatchingFacade.GetMapForWatchingAsync(mapId);

            return await GetMapForWatchingRestApiContract(response);
        }

        /// <summary>
        /// Uses the facade's "subsequent" editing request rather than the first-time one, then
        /// converts the result exactly as Get(missionId, mapId) does.
        /// </summary>
        public async Task<MapForEditingRestApiContract> Switch(Guid missionId, Guid mapId)
        {
            var response = await mapEditingFacade.RequestMapForEditingSubsequentAsync(mapId);

            return await GetMapForEditingRestApiContract(response);
        }

        /// <summary>
        /// Returns the facade's own result object after replacing its message key with the
        /// localized text.
        /// </summary>
        public async Task<OperationResultContract> ExitEditing(Guid missionId, Guid mapId)
        {
            var result = await mapEditingFacade.ExitEditingAsync(mapId);

            if (!string.IsNullOrEmpty(result.Message))
            {
                result.Message = Resource.ResourceManager.GetString(result.Message);
            }

            return result;
        }

        public async Task<OperationResultContract> DeleteMap(Guid missionId, Guid mapId)
        {
            var result = await mapFacade.DeleteMapAsync(mapId);

            if (!string.IsNullOrEmpty(result.Message))
            {
                result.Message = Resource.ResourceManager.GetString(result.Message);
            }

            return result;
        }

        /// <summary>
        /// The domain call accepts a batch of names, so the single rename is wrapped into a
        /// one-item list tied to this mission.
        /// </summary>
        public async Task<OperationResultContract> UpdateMapNames(MapNameRestApiContract contract, Guid mapId, Guid missionId)
        {
            var contractList = new List<MapNameContract>()
            {
                new MapNameContract
                {
                    MapId = mapId,
                    Name = contract.Name,
                }
            };

            var updateMapNamesContract = new UpdateMapNamesContract()
            {
                MissionId = missionId,
                MapNames = contractList
            };

            var result = await mapFacade.UpdateMapNamesAsync(updateMapNamesContract);

            if (!string.IsNullOrEmpty(result.Message))
            {
                result.Message = Resource.ResourceManager.GetString(result.Message);
            }

            return result;
        }

        /// <summary>
        /// Adds a streaming request for the map through the request service; the translated message
        /// is the only change made to the result.
        /// </summary>
        public async Task<OperationResultContract> AskForStreaming(Guid missionId, Guid mapId)
        {
            var result = await mapStreamingRequestService.TryAddStreamingRequestAsync(mapId);

            if (!string.IsNullOrEmpty(result.Message))
            {
                result.Message = Resource.ResourceManager.GetString(result.Message);
            }

            return result;
        }

        public async Task<OperationResultContract> RespondMapStreamingRequest(RespondMapRequestContract contract, Guid missionId, Guid mapId)
        {
            // The route's mapId overwrites whatever MapId the request body carried, so the
            // response always applies to the map named in the route.
            contract.MapId = mapId;

            var result = await mapStreamingRequestService.RespondMapStreamingRequest(contract);

            if (!string.IsNullOrEmpty(result.Message))
            {
                result.Message = Resource.ResourceManager.GetString(result.Message);
            }

            return result;
        }

        /// <summary>
        /// Same pattern as the streaming response: the route fixes MapId, then the editing facade
        /// handles the overtaking reply.
        /// </summary>
        public async Task<OperationResultContract> RespondMapOvertakingRequest(RespondMapRequestContract contract, Guid missionId, Guid mapId)
        {
            contract.MapId = mapId;

            var result = await mapEditingFacade.RespondMapOvertakingRequestAsync(contract);

            if (!string.IsNullOrEmpty(result.Message))
            {
                result.Message = Resource.ResourceManager.GetString(result.Message);
            }

            return result;
        }

        /// <summary>
        /// Cancels a pending takeover for the map and translates the result message like the other
        /// editing calls.
        /// </summary>
        public async Task<OperationResultContract> CancelTakeover(Guid missionId, Guid mapId)
        {
            var result = await mapEditingFacade.CancelTakeoverRequest(mapId);

            if (!string.IsNullOrEmpty(result.Message))
            {
                result.Message = Resource.ResourceManager.GetString(result.Message);
            }

            return result;
        }

        public async Task<AddOperationResultContract> AddBookmark(Guid mapId, MapBookmarkRestApiContract mapBookmarkRestApiContract)
        {
            // Bookmarks are stored as indented JSON with camelCase property names; GetAllBookmark
            // reads this text back into the same REST contract.
            var jsonData = JsonConvert.SerializeObject(mapBookmarkRestApiContract, Formatting.Indented,
                new JsonSerializerSettings { ContractResolver = new CamelCasePropertyNamesContractResolver() });

            var contract = new MapUserSettingContract
            {
                MapId = mapId,
                SettingType = MapUserSettingEnum.Bookmarks,
                JsonData = jsonData
            };

            var result = await mapUserSettingService.AddAsync(contract);

            if (!string.IsNullOrEmpty(result.Message))
            {
                result.Message = Resource.ResourceManager.GetString(result.Message);
            }

            return result;
        }

        /// <summary>
        /// The bookmarkId is the user-setting id that GetAllBookmark puts into each bookmark's Id.
        /// Only the JSON and that id are sent, so the map is not part of the edit.
        /// </summary>
        public async Task<OperationResultContract> UpdateBookmark(Guid mapId, Guid bookmarkId, MapBookmarkRestApiContract mapBookmarkRestApiContract)
        {
            var jsonData = JsonConvert.SerializeObject(mapBookmarkRestApiContract, Formatting.Indented,
                new JsonSerializerSettings { ContractResolver = new CamelCasePropertyNamesContractResolver() });

            var contract = new UpdateMapUserSettingContract
            {
                JsonData = jsonData,
                Id = bookmarkId
            };

            var result = await mapUserSettingService.EditAsync(contract);

            if (!string.IsNullOrEmpty(result.Message))
            {
                result.Message = Resource.ResourceManager.GetString(result.Message);
            }

            return result;
        }

        public async Task<List<MapBookmarkRestApiContract>> GetAllBookmark(Guid mapId)
        {
            var result = new List<MapBookmarkRestApiContract>();

            // Only settings of the bookmark type are requested, so other per-map user settings
            // never reach the conversion below.
            var settingTypes = new MapUserSettingEnum[] { MapUserSettingEnum.Bookmarks };

            var mapSettings = await mapUserSettingService.GetAllAsync(mapId, settingTypes);

            foreach (MapUserSettingContract bookmark in mapSettings)
            {
                // Each stored setting's JSON is turned back into a bookmark contract.
                var item = bookmark.JsonData.ToObject<MapBookmarkRestApiContract>();
                // The Id is overwritten with the setting's id, so the value a client gets here is
                // the one UpdateBookmark expects.
                item.Id = bookmark.Id;
                result.Add(item);
            }

            return result;
        }

        /// <summary>
        /// Passes straight through to the visibility service, which gets both ids.
        /// </summary>
        public async Task<MapObjectItemsContract> GetObjectsVisibility(Guid mapId, Guid missionId)
        {
            return await mapObjectsVisibilityService.GetMapObjectItems(mapId, missionId);
        }

        public async Task<OperationResultContract> UpdateObjectsVisibility(MapObjectItemsContract mapObjectItemsContract, Guid mapId, Guid missionId)
        {
            // Refuses to save visibility for a map outside the mission. That failure message is
            // plain text, not a resource key, so it is returned without translation.
            if (!await IsMapInMission(mapId, missionId))
            {
                return new OperationResultContract(false, "Map not found in mission");
            }

            // The visibility options are stored as the JSON payload of a layer event tagged with
            // the caller's client id.
            var mapLayerEventContract = new MapLayerEventContract
            {
                ClientId = mapObjectItemsContract.ClientId,
                JsonData = JsonConvert.SerializeObject(mapObjectItemsContract.ObjectVisibilityOptions),
                MapId = mapId
            };

            var result = await mapObjectsVisibilityService.SaveMapObjectItems(mapLayerEventContract);

            if (!string.IsNullOrEmpty(result.Message))
            {
                result.Message = Resource.ResourceManager.GetString(result.Message);
            }

            return result;
        }

        /// <summary>
        /// Forwards a map element event unchanged and only localizes the resulting message.
        /// </summary>
        public async Task<OperationResultContract> AddEvent(MapElementEventContract contract)
        {
            var result = await mapEventFacade.AddEventAsync(contract);

            if (!string.IsNullOrEmpty(result.Message))
            {
                result.Message = Resource.ResourceManager.GetString(result.Message);
            }

            return result;
        }

        /// <summary>
        /// The writes under a mission's route take only a map of that mission.
        /// </summary>
        private Task<bool> IsMapInMission(Guid mapId, Guid missionId) => mapRepository.AnyAsync(o => o.Id == mapId && o.MissionId == missionId);

        /// <summary>
        /// The JSON round trip copies every property whose name matches between the domain result
        /// and the REST contract. Map elements are then added to the typed lists by CloneElements.
        /// </summary>
        private async Task<MapForEditingRestApiContract> GetMapForEditingRestApiContract(RequestMapForEditingResultContract mapServiceContract)
        {
            var jsonRequestMapForEditing = JsonConvert.SerializeObject(mapServiceContract);
            var mapRestApiContract = JsonConvert.DeserializeObject<MapForEditingRestApiContract>(jsonRequestMapForEditing);

            // Gets the original domain state, because its elements hold raw JSON strings that the
            // round trip cannot split into typed lists.
            await CloneElements(mapServiceContract.MapState, mapRestApiContract.MapState);

            return mapRestApiContract;
        }

        private async Task<MapForWatchingRestApiContract> GetMapForWatchingRestApiContract(GetMapForWatchingResultContract mapServiceContract)
        {
            var jsonRequestMapForWatching = JsonConvert.SerializeObject(mapServiceContract);
            var mapRestApiContract = JsonConvert.DeserializeObject<MapForWatchingRestApiContract>(jsonRequestMapForWatching);

            await CloneElements(mapServiceContract.MapState, mapRestApiContract.MapState);

            return mapRestApiContract;
        }

        /// <summary>
        /// For each element the JSON text is parsed, its "type" integer is read as a MapToolEnum,
        /// and the JSON is then bound to the matching REST contract and added to that list.
        /// </summary>
        private async Task CloneElements(DomainServices.Contracts.Maps.State.GetMapStateContract mapStateService, MapStateRestApiContract mapStateRestApi)
        {
            // A result without map state leaves the REST state as the round trip produced it.
            if (mapStateService is null)
            {
                return;
            }

            var elementList = mapStateService.MapElements;

            foreach (var element in elementList)
            {
                // JObject.Parse throws on element text that is not a JSON object, so one malformed
                // element aborts the whole conversion.
                var jo = JObject.Parse(element.JsonData);

                var propertyType = jo.Property("type");
                // Elements with no "type" property, or with a non-integer type such as a string,
                // are skipped rather than failing the read.
                if (propertyType is null || propertyType.Value.Type != JTokenType.Integer)
                {
                    continue;
                }

                // Integers not named in the switch still cast without error and fall into the
                // default branch, where the element is dropped.
                var mapElementType = (MapToolEnum)(int)propertyType.Value;
                switch (mapElementType)
                {
                    case MapToolEnum.Arrow:
                        var arrowContract = jo.ToObject<MapArrowRestApiContract>();
                        mapStateRestApi.MapArrows.Add(arrowContract);
                        break;
                    case MapToolEnum.Dispersion:
                        var dispersionContract = jo.ToObject<MapDispersionRestApiContract>();
                        mapStateRestApi.MapDispersions.Add(dispersionContract);
                        break;
                    case MapToolEnum.Drawing:
                        var geometryContract = jo.ToObject<MapShapeRestApiContract>();
                        mapStateRestApi.MapShapes.Add(geometryContract);
                        break;
                    case MapToolEnum.Group:
                        var groupContract = jo.ToObject<MapGroupRestApiContract>();
                        mapStateRestApi.MapGroups.Add(groupContract);
                        break;
                    case MapToolEnum.Highlight:
                        var highlightContract = jo.ToObject<MapHighlightRestApiContract>();
                        mapStateRestApi.MapHighlights.Add(highlightContract);
                        break;
                    case MapToolEnum.Image:
                        var imageContract = jo.ToObject<MapImageRestApiContract>();
                        // Images that carry a file id get their bytes downloaded and embedded as
                        // base64. Downloads run one at a time inside the loop, so each image adds
                        // a round trip.
                        if (imageContract.FileId != null)
                        {
                            var downloadResponse = await DownloadImage(imageContract.FileId.Value);
                            imageContract.ImageBase64 = Convert.ToBase64String(downloadResponse.Content);
                        }
                        mapStateRestApi.MapImages.Add(imageContract);
                        break;
                    case MapToolEnum.Line:
                        var lineContract = jo.ToObject<MapLineRestApiContract>();
                        mapStateRestApi.MapLines.Add(lineContract);
                        break;
                    case MapToolEnum.Symbol:
                        var symbolContract = jo.ToObject<MapSymbolRestApiContract>();
                        mapStateRestApi.MapSymbols.Add(symbolContract);
                        break;
                    case MapToolEnum.Text:
                        var textContract = jo.ToObject<MapTextRetApiContract>();
                        mapStateRestApi.MapTexts.Add(textContract);
                        break;
                    // Unrecognized element types are left out of the REST state.
                    default:
                        break;

                }
            }
        }

        /// <summary>
        /// Checks that the map is in the mission, then records the layer as an Add event. Unlike
        /// most methods, this one returns the event facade's result without translating its
        /// message.
        /// </summary>
        public async Task<OperationResultContract> AddArcGisPortalLayer(Guid mapId, Guid missionId, MapArcgisPortalLayerRestApiContract contract)
        {
            if (!await IsMapInMission(mapId, missionId))
            {
                return new OperationResultContract(false, "Map not found in mission");
            }

            var mapEvent = CreateMapLayerEventContract(contract, MapEventType.Add, mapId);
            // The layer is not written directly: it is sent as a map event, and the facade applies
            // it.
            return await mapEventFacade.AddEventAsync(mapEvent);
        }

        /// <summary>
        /// Same path as AddArcGisPortalLayer, but the event is marked Update so it replaces the
        /// layer with the same client id.
        /// </summary>
        public async Task<OperationResultContract> UpdateArcGisPortalLayer(Guid mapId, Guid missionId, MapArcgisPortalLayerRestApiContract contract)
        {
            if (!await IsMapInMission(mapId, missionId))
            {
                return new OperationResultContract(false, "Map not found in mission");
            }

            var mapEvent = CreateMapLayerEventContract(contract, MapEventType.Update, mapId);
            return await mapEventFacade.AddEventAsync(mapEvent);
        }

        /// <summary>
        /// Only the client id is needed to remove a layer; the event carries no JSON payload.
        /// </summary>
        public async Task<OperationResultContract> DeleteArcGisPortalLayer(Guid mapId, Guid missionId, Guid clientId)
        {
            if (!await IsMapInMission(mapId, missionId))
            {
                return new OperationResultContract(false, "Map not found in mission");
            }

            var mapEvent = CreateDeleteLayerEventContract(clientId, mapId);
            return await mapEventFacade.AddEventAsync(mapEvent);
        }

        /// <summary>
        /// Reads the layers from the state returned by the editing request. Every layer of the
        /// SmartAgentOffline type is converted, and a map with no state or no layers gives an empty
        /// list.
        /// </summary>
        public async Task<List<MapArcgisPortalLayerRestApiContract>> GetArcGisPortalLayers(Guid mapId, Guid missionId)
        {
            var result = new List<MapArcgisPortalLayerRestApiContract>();
            var map = await mapEditingFacade.RequestMapForEditingAsync(mapId);

            if (map.MapState != null && map.MapState.MapLayers != null)
            {
                var offlineLayers = map.MapState.MapLayers
                .Where(o => o.LayerType == MapLayerType.SmartAgentOffline);

                foreach (var layer in offlineLayers)
                {
                    // The default settings read back the camelCase JSON written by
                    // CreateMapLayerEventContract, because Json.NET matches property names
                    // case-insensitively when no exact match exists.
                    var offlineContract = JsonConvert.DeserializeObject<MapArcgisPortalLayerRestApiContract>(layer.JsonData);
                    result.Add(offlineContract);
                }
            }

            return result;
        }

        /// <summary>
        /// Wraps the REST contract in its JSON-storage contract, serializes that with camelCase
        /// names, and packages it as a SmartAgentOffline layer event keyed by the caller's client
        /// id.
        /// </summary>
        private MapLayerEventContract CreateMapLayerEventContract(MapArcgisPortalLayerRestApiContract contract, MapEventType mapEvent, Guid mapId)
        {
            var localOnlineLayerContract = new MapArcgisPortalLayerJsonContract(contract);

            // Define as configurações de serialização para usar camelCase
            var settings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            // Serializa o objeto com as novas configurações
            var json = JsonConvert.SerializeObject(localOnlineLayerContract, settings);

            // The client id identifies the layer across Add, Update and Remove events.
            var createImageLayerInMapContract = new MapLayerEventContract
            {
                MapId= mapId,
                JsonData = json,
                ClientId = contract.ClientId,
                EventType = mapEvent,
                LayerType = MapLayerType.SmartAgentOffline
            };

            return createImageLayerInMapContract;
        }

        /// <summary>
        /// Shared by the portal-layer and URL-layer deletes, so both remove layers by client id
        /// under the same layer type.
        /// </summary>
        private MapLayerEventContract CreateDeleteLayerEventContract(Guid clientId, Guid mapId)
        {
            var mapEvent = new MapLayerEventContract
            {
                MapId= mapId,
                ClientId = clientId,
                EventType = MapEventType.Remove,
                LayerType = MapLayerType.SmartAgentOffline
            };

            return mapEvent;
        }

        /// <summary>
        /// Unlike the portal-layer methods, the URL-layer methods send the event without checking
        /// that the map belongs to the mission.
        /// </summary>
        public async Task<OperationResultContract> AddUrlLayer(Guid mapId, Guid missionId, MapUrlLayerRestApiContract contract)
        {
            var mapEvent = CreateUrlEventContract(contract, MapEventType.Add, mapId);
            return await mapEventFacade.AddEventAsync(mapEvent);
        }

        /// <summary>
        /// Builds the same event as AddUrlLayer but marks it Update, so it applies to the layer
        /// with the same client id.
        /// </summary>
        public async Task<OperationResultContract> UpdateUrlLayer(Guid mapId, Guid missionId, MapUrlLayerRestApiContract contract)
        {
            var mapEvent = CreateUrlEventContract(contract, MapEventType.Update, mapId);
            return await mapEventFacade.AddEventAsync(mapEvent);
        }

        /// <summary>
        /// Uses the same remove event as DeleteArcGisPortalLayer, since both layer kinds share one
        /// layer type.
        /// </summary>
        public async Task<OperationResultContract> DeleteUrlLayer(Guid mapId, Guid missionId, Guid clientId)
        {
            var mapEvent = CreateDeleteLayerEventContract(clientId, mapId);
            return await mapEventFacade.AddEventAsync(mapEvent);
        }

        /// <summary>
        /// Searches symbols by name with category None and returns the first match, or null when
        /// the search finds none.
        /// </summary>
        public async Task<DomainServices.Contracts.Map.Symbol.SymbolContract> GetSymbolFromName(string symbolType)
        {
            var symbols = await symbolService.GetSymbols(new GetSymbolsSearchContract
            {
                Name = symbolType,
                Category = Common.Enums.EntityEnums.SymbolCategoryEnum.None
            });

            return symbols.Symbols.FirstOrDefault();
        }

        /// <summary>
        /// Mirrors CreateMapLayerEventContract for URL layers. Because it also uses the
        /// SmartAgentOffline layer type, these layers are among those read back by
        /// GetArcGisPortalLayers.
        /// </summary>
        private MapLayerEventContract CreateUrlEventContract(MapUrlLayerRestApiContract contract, MapEventType mapEvent, Guid mapId)
        {
            var localOnlineLayerContract = new MapUrlLayerJsonContract(contract);

            // Define as configurações de serialização para usar camelCase
            var settings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            // Serializa o objeto com as novas configurações
            var json = JsonConvert.SerializeObject(localOnlineLayerContract, settings);

            // Same event shape as the portal-layer event; only the JSON payload differs, coming
            // from the URL-layer storage contract.
            var createImageLayerInMapContract = new MapLayerEventContract
            {
                MapId= mapId,
                JsonData = json,
                ClientId = contract.ClientId,
                EventType = mapEvent,
                LayerType = MapLayerType.SmartAgentOffline
            };

            return createImageLayerInMapContract;
        }

        #endregion

    }
}
