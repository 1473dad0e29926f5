/*
 * Declares every map operation of the REST layer: listing and opening maps in a mission, editing
 * takeover and streaming requests, visibility, bookmarks, events, images, ArcGIS portal and URL
 * layers, and symbol lookup. Most editing calls need both a mission id and a map id. The argument
 * order is not uniform, since several methods take the map id before the mission id, so
 * maintainers must check each signature before they change a call site.
 */
namespace MiviZo.RestApi.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using MiviZo.RestApi.Contracts.Maps;
    using DomainServices.Contracts.Common;
    using DomainServices.Contracts.DocumentArchive.Files;
    using DomainServices.Contracts.Map.Symbol;
    using DomainServices.Contracts.Maps;
    using DomainServices.Contracts.Maps.Events;

    public interface IMapRestApiService
    {
        #region Public Methods

        /// <summary>
        /// Lists status results for all maps in a mission, while the overload below returns a
        /// single map prepared for editing.
        /// </summary>
        public Task<List<MapStatusResultRestApiContract>> Get(Guid missionId);
        public Task<MapForEditingRestApiContract> Get(Guid missionId, Guid mapId);
        /// <summary>
        /// CanTakeOverMap, Switch and CancelTakeover together form the takeover flow: a caller can
        /// first check whether a takeover is allowed, then switch to editing the map, or cancel the
        /// takeover.
        /// </summary>
        public Task<OperationResultContract> CanTakeOverMap(Guid missionId, Guid mapId);
        public Task<MapForEditingRestApiContract> Switch(Guid missionId, Guid mapId);
        /// <summary>
        /// Returns a different contract type for watching than for editing, so watchers and editors
        /// receive separate shapes of the same map.
        /// </summary>
        public Task<MapForWatchingRestApiContract> GetForWatching(Guid missionId, Guid mapId);
        public Task<OperationResultContract> ExitEditing(Guid missionId, Guid mapId);
        public Task<OperationResultContract> DeleteMap(Guid missionId, Guid mapId);
        public Task<AddOperationResultContract> Add(MapRestApiContract contract, Guid missionId);
        /// <summary>
        /// AskForStreaming opens a request, and the two Respond methods answer a streaming or
        /// takeover request using the same RespondMapRequestContract.
        /// </summary>
        public Task<OperationResultContract> AskForStreaming(Guid missionId, Guid mapId);
        public Task<OperationResultContract> RespondMapStreamingRequest(RespondMapRequestContract contract, Guid missionId, Guid mapId);
        public Task<OperationResultContract> RespondMapOvertakingRequest(RespondMapRequestContract contract, Guid missionId, Guid mapId);
        public Task<OperationResultContract> CancelTakeover(Guid missionId, Guid mapId);
        /// <summary>
        /// From this method on, the map id comes before the mission id, the reverse of the methods
        /// above.
        /// </summary>
        public Task<OperationResultContract> UpdateMapNames(MapNameRestApiContract contract, Guid mapId, Guid missionId);
        /// <summary>
        /// Refuses a map that is not in the given mission.
        /// </summary>
        public Task<OperationResultContract> UpdateObjectsVisibility(MapObjectItemsContract mapObjectItemsContract, Guid mapId, Guid missionId);
        /// <summary>
        /// Returns the same MapObjectItemsContract type that UpdateObjectsVisibility takes, so a
        /// read result can be edited and written back.
        /// </summary>
        public Task<MapObjectItemsContract> GetObjectsVisibility(Guid mapId, Guid missionId);
        /// <summary>
        /// The bookmark methods take only a map id, without a mission id.
        /// </summary>
        public Task<AddOperationResultContract> AddBookmark(Guid mapId, MapBookmarkRestApiContract mapBookmarkRestApiContract);
        public Task<OperationResultContract> UpdateBookmark(Guid mapId, Guid bookmarkId, MapBookmarkRestApiContract mapBookmarkRestApiContract);
        public Task<List<MapBookmarkRestApiContract>> GetAllBookmark(Guid mapId);
        /// <summary>
        /// Takes only the event contract, with no separate map or mission id.
        /// </summary>
        public Task<OperationResultContract> AddEvent(MapElementEventContract contract);
        /// <summary>
        /// The image arrives as a raw byte array with a file name, and the mission id is nullable,
        /// so an image can be added without a mission.
        /// </summary>
        public Task<SuccessfulFileOperationResultContract> AddImage(byte[] image, string fileName, Guid? missionId);
        /// <summary>
        /// Deletion and download look the image up only by the file id that was returned when it
        /// was added.
        /// </summary>
        public Task<OperationResultContract> DeleteImage(Guid fileId);
        public Task<DownloadResultContract> DownloadImage(Guid fileId);

        /// <summary>
        /// The ArcGIS portal layer and URL layer contracts both come from the Layer namespace. Add
        /// and update pass the whole contract, while delete identifies the layer only by a client
        /// id.
        /// </summary>
        public Task<OperationResultContract> AddArcGisPortalLayer(Guid mapId, Guid missionId, MiviZo.RestApi.Contracts.Maps.Layer.MapArcgisPortalLayerRestApiContract contract);
        public Task<OperationResultContract> UpdateArcGisPortalLayer(Guid mapId, Guid missionId, MiviZo.RestApi.Contracts.Maps.Layer.MapArcgisPortalLayerRestApiContract contract);
        public Task<OperationResultContract> DeleteArcGisPortalLayer(Guid mapId, Guid missionId, Guid clientId);
        /// <summary>
        /// Only ArcGIS portal layers have a list method, and the URL layer operations have no read
        /// counterpart.
        /// </summary>
        public Task<List<MiviZo.RestApi.Contracts.Maps.Layer.MapArcgisPortalLayerRestApiContract>> GetArcGisPortalLayers(Guid mapId, Guid missionId);

        public Task<OperationResultContract> AddUrlLayer(Guid mapId, Guid missionId, MiviZo.RestApi.Contracts.Maps.Layer.MapUrlLayerRestApiContract contract);
        public Task<OperationResultContract> UpdateUrlLayer(Guid mapId, Guid missionId, MiviZo.RestApi.Contracts.Maps.Layer.MapUrlLayerRestApiContract contract);
        public Task<OperationResultContract> DeleteUrlLayer(Guid mapId, Guid missionId, Guid clientId);

        /// <summary>
        /// Looks up a domain SymbolContract by the string passed as symbolType.
        /// </summary>
        public Task<DomainServices.Contracts.Map.Symbol.SymbolContract> GetSymbolFromName(string symbolType);

        #endregion
    }
}
