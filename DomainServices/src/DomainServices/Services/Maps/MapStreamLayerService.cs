/*
 * Stores live map features driven by telemetry and pushes each change to listeners through
 * MediatR. CreateAndEnrichStreamLayerFeature converts an incoming feature contract and, when its
 * telemetry id matches a predefined resource, links it to an unfinished mission resource and adds
 * the resource name to its JSON title. AddOrUpdateLayerFeature or AddLayerFeatureIfNotExists then
 * stores the feature, and each add, update, soft delete and expiry cleanup goes through
 * PublishStreamEvent. For reads, GetFeaturesForMap resolves a map to its mission through
 * GetStreamLayerByMapIdAsync and filters that mission's undeleted features by layer type, using
 * the per-resource switches from GetDjiLayerSettingsAsync for MapLayerType.DjiLayer. The map ids
 * that the hub subscriber service reports as active decide which missions receive BoschLayer
 * events and which missions count as having an active Daltarix layer.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using Contracts.Maps;
using DomainModel.Entitites;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Common;
using Framework.DataAccess.DataContext.Repositories;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MediatR;
using NLog;

namespace DomainServices.Services.Maps;
public class MapStreamLayerService : IMapStreamLayerService
{
    private readonly IRepository<Map> mapRepository;
    private readonly IRepository<MapLayer> mapLayerRepository;
    private readonly IRepository<MissionResource> missionResourceRepository;
    private readonly IRepository<Resource> predefinedResourceRepository;
    /// <summary>
    /// Holds every MapStreamLayerFeature row. All feature reads, writes, soft deletes and expiry
    /// deletes go through this repository.
    /// </summary>
    private readonly IRepository<MapStreamLayerFeature> liveElementsRepository;
    private readonly IRepository<DaltarixLayerSettings> daltarixLayerSettingsRepository;

    private readonly IRepository<Mission> missionRepository;
    private readonly IMediator mediator;
    private readonly IMapObjectHubSubscriberService mapObjectHubSubscriberService;
    private readonly Logger logger = LogManager.GetCurrentClassLogger();
    private readonly MapStreamLayerFeatureType[] daltarixTypes = new[] { MapStreamLayerFeatureType.Daltarix };

    public MapStreamLayerService(IRepository<Map> mapRepository, IRepository<MapLayer> mapLayerRepository, IRepository<MissionResource> missionResourceRepository, IRepository<MapStreamLayerFeature> liveElementsRepository, IMediator mediator, IRepository<Resource> predefinedResourceRepository, IRepository<Mission> missionRepository, IMapObjectHubSubscriberService mapObjectHubSubscriberService, IRepository<DaltarixLayerSettings> daltarixLayerSettingsRepository)
    {
        this.mapRepository = mapRepository;
        this.mapLayerRepository = mapLayerRepository;
        this.missionResourceRepository = missionResourceRepository;
        this.liveElementsRepository = liveElementsRepository;
        this.mediator = mediator;
        this.predefinedResourceRepository = predefinedResourceRepository;
        this.missionRepository = missionRepository;
        this.mapObjectHubSubscriberService = mapObjectHubSubscriberService;
        this.daltarixLayerSettingsRepository = daltarixLayerSettingsRepository;
    }

    /// <summary>
    /// Builds one settings entry for each resource of the map's mission whose predefined Resource
    /// has a non-blank TelemetryId. The layer's JsonData holds a serialized MapLayer, and that
    /// inner JsonData holds the saved list, so the data is deserialized twice. The mission id is
    /// returned alongside so callers don't have to resolve the map again.
    /// </summary>
    public async Task<(List<DjiLayerResourceContract> Resources, Guid MissionId)> GetDjiLayerSettingsAsync(Guid mapId)
    {
        var streamLayerByMapId = await GetStreamLayerByMapIdAsync(mapId, MapLayerType.DjiLayer);
        MapLayer layer = streamLayerByMapId.Layer;
        Guid missionId = streamLayerByMapId.MissionId;
        // A missing layer or blank JsonData becomes an empty MapLayer, so the next step finds no
        // saved list and starts from an empty one.
        MapLayer mapLayer = string.IsNullOrWhiteSpace(layer?.JsonData) ? new MapLayer() : JsonConvert.DeserializeObject<MapLayer>(layer.JsonData);
        // Blank data and an empty JSON object both mean no saved list. Saved entries for resources
        // that are no longer on the mission are dropped, because the loop below walks only the
        // mission's resources.
        List<DjiLayerResourceContract> list = ((!string.IsNullOrWhiteSpace(mapLayer?.JsonData)) && !mapLayer.JsonData.Equals("{}")) ? JsonConvert.DeserializeObject<List<DjiLayerResourceContract>>(mapLayer.JsonData) : new List<DjiLayerResourceContract>();
        List<MissionResource> missionResources = missionResourceRepository.GetMany((MissionResource x) => x.MissionId == missionId).ToList();
        List<Guid> resourceIds = missionResources.Select(x => x.ResourceId).ToList();
        IEnumerable<Guid> predefinedResourcesWithTelemetryId = predefinedResourceRepository
            .GetMany((Resource predef) => resourceIds.Contains(predef.Id) && !string.IsNullOrWhiteSpace(predef.TelemetryId))
            .ToList()
            .Select(x => x.Id);
        List<DjiLayerResourceContract> resources = new List<DjiLayerResourceContract>();
        // Example: the mission has resources A, B and C, only A and C have telemetry ids, and the
        // saved list holds an entry for C. The result is a fresh entry for A followed by the saved
        // entry for C, in mission-resource order.
        foreach (var resource in missionResources.Where(x => predefinedResourcesWithTelemetryId.Contains(x.ResourceId)))
        {
            if (list.Any((DjiLayerResourceContract x) => x.ResourceId == resource.ResourceId))
            {
                resources.Add(list.First((DjiLayerResourceContract x) => x.ResourceId == resource.ResourceId));
            }
            else
            {
                // A resource with no saved entry gets only Name and ResourceId, so its Lines,
                // Points and Polygons switches keep their defaults.
                resources.Add(new DjiLayerResourceContract
                {
                    Name = resource.Name,
                    ResourceId = resource.ResourceId
                });
            }
        }
        return (Resources: resources, MissionId: missionId);
    }

    /// <summary>
    /// Returns the mission id of each open map that has a BoschLayer layer, or an empty list when
    /// no maps are open. Ids are not de-duplicated: two open maps of the same mission yield that
    /// mission twice, and PublishStreamEvent publishes once per entry.
    /// </summary>
    public async Task<List<Guid>> GetActiveBoschMissionsAsync()
    {
        List<Guid> activeMapIds = mapObjectHubSubscriberService.GetActiveMapIds();
        if (activeMapIds == null || activeMapIds.Count == 0)
        {
            return new List<Guid>();
        }

        var activeMaps = mapRepository.GetMany(x => activeMapIds.Contains(x.Id)).ToList();
        var boschLayersMapIds = mapLayerRepository.GetMany(x => x.LayerType == MapLayerType.BoschLayer && activeMapIds.Contains(x.MapId)).Select(x => x.MapId).ToHashSet();

        List<Guid> activeMissionIds = activeMaps
            .Where(map => boschLayersMapIds.Contains(map.Id))
            .Select(x => x.MissionId)
            .ToList();

        return activeMissionIds;
    }


    /// <summary>
    /// Lists missions that have an open map with a Daltarix layer and that are active, not deleted,
    /// not Planned and have both map coordinates. Each one is returned with its latitude and
    /// longitude.
    /// </summary>
    public async Task<List<ActiveDaltarixLayerContract>> GetActiveDaltarixLayersAsync()
    {
        List<Guid> activeMapIds = mapObjectHubSubscriberService.GetActiveMapIds();
        if (activeMapIds == null || activeMapIds.Count == 0)
        {
            return new List<ActiveDaltarixLayerContract>();
        }

        var activeMaps = mapRepository.GetMany(x => activeMapIds.Contains(x.Id)).ToList();

        var daltarixLayersMapIds = mapLayerRepository
            .GetMany(x => x.LayerType == MapLayerType.DaltarixLayer && activeMapIds.Contains(x.MapId))
            .Select(x => x.MapId)
            .ToHashSet();

        List<Guid> activeMissionIds = activeMaps
            .Where(map => daltarixLayersMapIds.Contains(map.Id))
            .Select(x => x.MissionId)
            .ToList();

        // Returns nothing when no open map has a Daltarix layer. By this point the mission ids have
        // already been computed.
        if (daltarixLayersMapIds.Count == 0)
        {
            return new List<ActiveDaltarixLayerContract>();
        }

        var activeMissionsWithLocation = missionRepository.GetMany(x =>
            activeMissionIds.Contains(x.Id) &&
            x.MapLatitude != null &&
            x.MapLongitude != null &&
            x.IsActive == true &&
            x.DeleteDate == null &&
            x.MissionState != MissionStateEnum.Planned)
            .ToList();

        // Each mission appears at most once here, even when several open maps show it, because the
        // list is built from mission rows rather than from map rows.
        var activeMissionsWithLayer = activeMissionsWithLocation
            .Where(mission => activeMaps.Any(map =>
                map.MissionId == mission.Id &&
                daltarixLayersMapIds.Contains(map.Id)))
            .ToList();

        // Value is always present here, because the mission query required both coordinates to be
        // non-null.
        return activeMissionsWithLayer
            .Select(x => new ActiveDaltarixLayerContract
            {
                MissionId = x.Id,
                Latitude = x.MapLatitude!.Value,
                Longitude = x.MapLongitude!.Value
            })
            .ToList();
    }


    public async Task CleanupDaltarixFeatures(int expirationTimeInSeconds)
    {
        // Only Daltarix geofences expire. A geofence is removed once it has gone unmodified for
        // longer than expirationTimeInSeconds; with 300, that means one last changed more than
        // five minutes ago.
        var oldElements = liveElementsRepository.GetMany(x => x.DateModified < DateTime.UtcNow.AddSeconds(-expirationTimeInSeconds) && x.RenderType == MapStreamLayerFeatureType.Daltarix).ToList();
        // This removes the rows outright. DeleteLayerFeatureByExternalId, by contrast, only stamps
        // DateDeleted.
        liveElementsRepository.DeleteRange(oldElements);

        // Events are built from the in-memory copies after the rows are gone. PublishStreamEvent
        // still needs the feature's mission row to find a SiteId, so an expired feature without a
        // mission sends no event.
        foreach (var deleted in oldElements)
        {
            await PublishStreamEvent(deleted, true);
        }
    }

    /// <summary>
    /// Keeps a single settings row. The first call inserts it with DateCreated set. Later calls
    /// overwrite the stored row with the new values under the existing Id, setting only
    /// DateModified and Id on the incoming object.
    /// </summary>
    public AddOperationResultContract AddOrUpdateDaltarixSettings(DaltarixLayerSettingsContract settings)
    {
        DaltarixLayerSettings daltarixLayerSettings = (DaltarixLayerSettings)settings;
        var existingSettings = daltarixLayerSettingsRepository.GetFirstOrDefault();
        if (existingSettings is null)
        {
            daltarixLayerSettings.DateCreated = DateTime.UtcNow;
            Guid id = daltarixLayerSettingsRepository.Add(daltarixLayerSettings);

            return new AddOperationResultContract(id, true);
        }
        else
        {
            daltarixLayerSettings.DateModified = DateTime.UtcNow;
            daltarixLayerSettings.Id = existingSettings.Id;
            daltarixLayerSettingsRepository.Update(daltarixLayerSettings);
            return new AddOperationResultContract(existingSettings.Id, true);
        }
    }

    /// <summary>
    /// Without a map id this returns the stored global settings, or a default DaltarixLayerSettings
    /// converted to a contract when none exist. With a map id, every field still comes from the
    /// global row except ShowRadiusOnMap, which is taken from that map's Daltarix layer JSON.
    /// </summary>
    public async Task<DaltarixLayerSettingsContract> GetDaltarixLayerSettingsContract(Guid? mapId = null)
    {
        if (mapId != null)
        {
            var layerWithMissionId = await GetStreamLayerByMapIdAsync(mapId.Value, MapLayerType.DaltarixLayer);
            MapLayer layer = layerWithMissionId.Layer;
            Guid missionId = layerWithMissionId.MissionId;
            // This uses the same two-level layout as the DJI settings: the layer JSON is a
            // MapLayer whose own JsonData holds the saved settings.
            MapLayer layerJson = string.IsNullOrWhiteSpace(layer?.JsonData)
                ? new MapLayer()
                : JsonConvert.DeserializeObject<MapLayer>(layer.JsonData);

            DaltarixLayerSettingsContract savedLayerSettings = (!string.IsNullOrWhiteSpace(layerJson?.JsonData) && !layerJson.JsonData.Equals("{}"))
                ? JsonConvert.DeserializeObject<DaltarixLayerSettingsContract>(layerJson.JsonData)
                : new DaltarixLayerSettingsContract();

			DaltarixLayerSettingsContract settings = (DaltarixLayerSettingsContract)(daltarixLayerSettingsRepository.GetFirstOrDefault() ?? new DaltarixLayerSettings());
            // Example: the global row has ShowRadiusOnMap true but the map's layer has no saved
            // settings. The new contract's value is false (the default, assuming no initializer),
            // so false is returned and the per-map choice always wins.
            settings.ShowRadiusOnMap = savedLayerSettings?.ShowRadiusOnMap ?? false;
            return settings;

        }

		return (DaltarixLayerSettingsContract)(daltarixLayerSettingsRepository.GetFirstOrDefault() ?? new DaltarixLayerSettings());
	}

    /// <summary>
    /// Looks for an existing feature whose Id or ExternalId matches. If none is found, the enriched
    /// feature is inserted; otherwise it replaces the stored row, keeping that row's Id and
    /// DateCreated. An event is published in both cases.
    /// </summary>
    public async Task<AddOperationResultContract> AddOrUpdateLayerFeature(MapStreamLayerFeatureContracts feature)
    {
        MapStreamLayerFeature existingElement = await liveElementsRepository.GetFirstOrDefaultAsync(x => x.Id.Equals(feature.Id) || x.ExternalId.Equals(feature.ExternalId));
        // Enrichment runs before the branch, so both the insert and the replace store the resolved
        // mission, resource and title.
        MapStreamLayerFeature elementToAdd = CreateAndEnrichStreamLayerFeature(feature);
        if (existingElement == null)
        {
            Guid id = await liveElementsRepository.AddAsync(elementToAdd);
            await PublishStreamEvent(elementToAdd);
            return new AddOperationResultContract(id, true);
        }

        elementToAdd.DateModified = DateTime.UtcNow;
        elementToAdd.Id = existingElement.Id;
        elementToAdd.DateCreated = existingElement.DateCreated;
        await liveElementsRepository.UpdateAsync(elementToAdd);
        await PublishStreamEvent(elementToAdd);
        return new AddOperationResultContract(existingElement.Id, true);
    }

    /// <summary>
    /// Uses the same Id-or-ExternalId match, and the match also counts soft-deleted rows. A match
    /// returns failure with Guid.Empty, leaves the row untouched and publishes nothing.
    /// </summary>
    public async Task<AddOperationResultContract> AddLayerFeatureIfNotExists(MapStreamLayerFeatureContracts contract)
    {
        MapStreamLayerFeature existingElement = await liveElementsRepository.GetFirstOrDefaultAsync(x => x.Id.Equals(contract.Id) || x.ExternalId.Equals(contract.ExternalId));

        if (existingElement != null)
        {
            return new AddOperationResultContract(Guid.Empty, false, "Element already exists");
        }

        MapStreamLayerFeature elementToAdd = CreateAndEnrichStreamLayerFeature(contract);
        Guid id = await liveElementsRepository.AddAsync(elementToAdd);
        await PublishStreamEvent(elementToAdd);
        return new AddOperationResultContract(id, true);
    }



    /// <summary>
    /// This is a soft delete: DateDeleted is stamped and the row is kept. GetFeaturesForMap stops
    /// returning the row, while the Id/ExternalId lookups in the add methods still find it. An
    /// unknown external id does nothing and sends no event.
    /// </summary>
    public async Task DeleteLayerFeatureByExternalId(string id)
    {
        MapStreamLayerFeature existingElement = await liveElementsRepository.GetFirstOrDefaultAsync((MapStreamLayerFeature x) => x.ExternalId.Equals(id));
        if (existingElement != null)
        {
            existingElement.DateDeleted = DateTime.UtcNow;
            await liveElementsRepository.UpdateAsync(existingElement);
            await PublishStreamEvent(existingElement, deleted: true);
        }
    }

    public async Task<List<MapStreamLayerEventContract>> GetFeaturesForMap(Guid mapId, MapLayerType layerType)
    {
        var streamLayerByMapId = await GetStreamLayerByMapIdAsync(mapId, layerType);
        MapLayer layer = streamLayerByMapId.Layer;
        Guid missionId = streamLayerByMapId.MissionId;
        // The base query covers all undeleted features of the map's mission. The branches below
        // narrow it by layer type, and a layer type not handled below gets this query unfiltered.
        IQueryable<MapStreamLayerFeature> features = liveElementsRepository
            .GetMany(x => x.MissionId.Equals(missionId) && x.DateDeleted == null);

        if (layerType.Equals(MapLayerType.DjiLayer))
        {
            // This resolves the same map and layer again, to get the per-resource switches.
            var resourcesForSettings = await GetDjiLayerSettingsAsync(mapId);
            List<DjiLayerResourceContract> resources = resourcesForSettings.Resources;
            List<Guid?> resourceIds = resources?.Select((DjiLayerResourceContract y) => (Guid?)y.ResourceId).ToList() ?? new List<Guid?>();
            // The resource-id filter is part of the repository query. ToList then loads the
            // matching rows so FilterDjiElements runs as ordinary C# over them. Example: a
            // resource with Lines true and Points false keeps its DjiLine features and loses its
            // DjiPoint ones.
            features = from x in features.Where((MapStreamLayerFeature x) => resourceIds.Contains(x.ResourceId)).ToList().AsQueryable()
                       where FilterDjiElements(x, resources)
                       select x;
        }
        else if (layerType.Equals(MapLayerType.DaltarixLayer))
        {
            // Collects the missions of every map that has a Daltarix layer, not only of the
            // requested map.
            List<Guid> daltarixMissionIds = mapLayerRepository
                .GetMany(x => x.LayerType == MapLayerType.DaltarixLayer)
                .Join(mapRepository.GetAll(), layer => layer.MapId, map => map.Id, (layer, map) => new { layer.LayerType, map.MissionId })
                .Where(x => x.LayerType == MapLayerType.DaltarixLayer)
                .Select(x => x.MissionId)
                .ToList();

            // A geofence is shown when its mission has a Daltarix layer on any map, or when it
            // belongs to a resource and was recorded under a different mission than this map's.
            features = features.Where(x => x.RenderType == MapStreamLayerFeatureType.Daltarix && (daltarixMissionIds.Contains(x.MissionId.Value) || (x.ResourceId.HasValue && x.MissionId != missionId))
            );
        }
        else if (layerType.Equals(MapLayerType.BoschLayer))
        {
            // Only BoschPoint features of this map's mission are returned.
            features = features.Where(x => x.RenderType == MapStreamLayerFeatureType.BoschPoint);
        }

        // The query runs here, and each feature becomes a non-deleted event that keeps its own
        // MissionId and has no SiteId set.
        return await Task.Run(() => features.ToList().Select(ToLayerEvent).ToList());
    }

    /// <summary>
    /// A feature is shown only when its ResourceId has a settings entry and the switch for its
    /// render type is true. Features without a ResourceId, without an entry, or with a non-DJI
    /// render type are hidden.
    /// </summary>
    private bool FilterDjiElements(MapStreamLayerFeature element, List<DjiLayerResourceContract> settings)
    {
        DjiLayerResourceContract resourceSetting = settings?.FirstOrDefault(x => element.ResourceId != null && x.ResourceId == element.ResourceId);
        return element.RenderType switch
        {
            MapStreamLayerFeatureType.DjiLine => resourceSetting?.Lines == true,
            MapStreamLayerFeatureType.DjiPoint => resourceSetting?.Points == true,
            MapStreamLayerFeatureType.DjiPolygon => resourceSetting?.Polygons == true,
            _ => false,
        };
    }

    /// <summary>
    /// BoschLayer events are republished once for each mission from GetActiveBoschMissionsAsync, so
    /// nothing is sent when no matching map is open. Every other event is published once, and only
    /// when the feature has a mission whose SiteId is set.
    /// </summary>
    private async Task PublishStreamEvent(MapStreamLayerFeature feature, bool deleted = false)
    {
        MapStreamLayerEventContract layerEvent = CreateMapStreamLayerEvent(feature, deleted);

        // The mission is looked up before the branch because both paths take SiteId from the
        // feature's own mission.
        Mission mission = await missionRepository.GetFirstOrDefaultAsync(x => x.Id == feature.MissionId);

        if (layerEvent.LayerType == MapLayerType.BoschLayer)
        {
            var ActiveMissionIDs = await GetActiveBoschMissionsAsync();
            foreach (var missionId in ActiveMissionIDs)
            {
                // The same event instance is reused, so MissionId is overwritten before each
                // publish while SiteId stays that of the feature's mission, or Guid.Empty when the
                // mission is not found.
                layerEvent.SiteId = mission?.SiteId ?? Guid.Empty;
                layerEvent.MissionId = missionId;
                await mediator.Publish(layerEvent);
            }
        }
        else
        {
            // A null SiteId also covers the case where the mission was not found, so events with
            // no site or mission are dropped silently.
            if (mission?.SiteId == null || feature.MissionId == null)
                return;

            layerEvent.SiteId = mission?.SiteId ?? Guid.Empty;
            layerEvent.MissionId = feature.MissionId ?? Guid.Empty;
            await mediator.Publish(layerEvent);
        }
    }

    private MapStreamLayerEventContract CreateMapStreamLayerEvent(MapStreamLayerFeature element, bool deleted)
    {
        // Lines, points and polygons belong to the DJI layer. Any render type not listed here
        // falls back to the Daltarix layer.
        MapLayerType layerType = element.RenderType switch
        {
            MapStreamLayerFeatureType.DjiLine => MapLayerType.DjiLayer,
            MapStreamLayerFeatureType.DjiPoint => MapLayerType.DjiLayer,
            MapStreamLayerFeatureType.DjiPolygon => MapLayerType.DjiLayer,
            MapStreamLayerFeatureType.Daltarix => MapLayerType.DaltarixLayer,
            MapStreamLayerFeatureType.BoschPoint => MapLayerType.BoschLayer,
            _ => MapLayerType.DaltarixLayer,
        };

        // A feature without a mission gets Guid.Empty as MissionId. PublishStreamEvent later sets
        // MissionId and SiteId itself, while GetFeaturesForMap returns the event as built here.
        return new MapStreamLayerEventContract
        {
            Id = element.Id.ToString(),
            RenderType = element.RenderType,
            IsDeleted = deleted,
            MissionId = element.MissionId ?? Guid.Empty,
            JsonData = element.JsonData,
            LayerType = layerType,
            ResourceId = element.ResourceId
        };
    }

    /// <summary>
    /// Layer is null when the map has no layer of the requested type, and callers treat that as no
    /// saved settings. The mission id comes from the map row, which must exist and not be deleted.
    /// </summary>
    private async Task<(MapLayer Layer, Guid MissionId)> GetStreamLayerByMapIdAsync(Guid mapId, MapLayerType mapLayerType)
    {
        MapLayer layer = await mapLayerRepository.GetFirstOrDefaultAsync((MapLayer x) => x.LayerType == mapLayerType && x.MapId.Equals(mapId));
        Map map = await mapRepository.GetFirstOrDefaultAsync(m => m.Id.Equals(mapId) && !m.DeleteDate.HasValue);
        return (Layer: layer, MissionId: map.MissionId);
    }

    /// <summary>
    /// Converts the contract and stamps DateCreated and DateModified with the current time. Without
    /// a TelemetryId, or when no predefined Resource matches it, only the dates are added.
    /// </summary>
    private MapStreamLayerFeature CreateAndEnrichStreamLayerFeature(MapStreamLayerFeatureContracts feature)
    {
        MapStreamLayerFeature element = (MapStreamLayerFeature)feature;
        element.MissionId = feature.MissionId;
        element.DateCreated = DateTime.UtcNow;
        element.DateModified = DateTime.UtcNow;
        if (string.IsNullOrWhiteSpace(feature.TelemetryId))
        {
            return element;
        }

        Resource predefinedResource = predefinedResourceRepository.GetFirstOrDefault((Resource x) => x.TelemetryId.Equals(feature.TelemetryId));
        if (predefinedResource != null)
        {
            // Only the first mission resource for this resource whose status is not Finished is
            // linked.
            MissionResource missionResource = missionResourceRepository.GetFirstOrDefault((MissionResource x) => x.ResourceId.Equals(predefinedResource.Id) && x.ResourceMissionStatusEnum != ResourceMissionStatusEnum.Finished);
            element.ResourceId = missionResource?.ResourceId ?? Guid.Empty;
            // These overwrite the contract's MissionId. When no unfinished mission resource
            // exists, both become Guid.Empty, and PublishStreamEvent then finds no mission and
            // sends no event.
            element.MissionId = missionResource?.MissionId ?? Guid.Empty;

            try
            {
                var jsonObject = JObject.Parse(element.JsonData);
                // The title is matched ignoring case. Example: resource name "Drone 1" with a
                // title of "North" gives "Drone 1 North"; when there is no title property, a
                // "Title" property with "Drone 1" is added.
                var titleProperty = jsonObject.Properties().FirstOrDefault(p => string.Equals(p.Name, "Title", StringComparison.OrdinalIgnoreCase));
                if (titleProperty != null)
                {
                    titleProperty.Value = predefinedResource.Name + " " + titleProperty.Value?.ToString();
                }
                else
                {
                    jsonObject.Add("Title", predefinedResource.Name);
                }
                // JObject.ToString writes indented JSON, so the stored text can differ in layout
                // from what was sent.
                element.JsonData = jsonObject.ToString();
            }
            catch (Exception ex)
            {
                logger.Error($"Error while parsing JsonData: {ex.Message}");
                // When JsonData is not a parsable JSON object, the contract's text is kept
                // unchanged, but the mission and resource link set above stays in place.
                element.JsonData = feature.JsonData;
                return element;
            }

            return element;
        }

        return element;
    }

    /// <summary>
    /// This is the projection GetFeaturesForMap uses; the events it builds are never marked
    /// deleted.
    /// </summary>
    private MapStreamLayerEventContract ToLayerEvent(MapStreamLayerFeature x) => CreateMapStreamLayerEvent(x, deleted: false);

    private MapStreamLayerEventContract ToLayerFeatureEvent(MapStreamLayerFeature x) => CreateMapStreamLayerEvent(x, deleted: false);
}
