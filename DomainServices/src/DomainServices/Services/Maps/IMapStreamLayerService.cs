/*
 * Map stream layer handling: per-map layer settings returned with the owning mission id, adding,
 * updating and deleting layer features by external id, listing features by map and layer type,
 * plus queries for active layers and missions, feature cleanup and layer settings. Settings are
 * read asynchronously with an optional map id but saved synchronously.
 */
using Common.Enums.EntityEnums;
using Contracts.Maps;
using DomainServices.Contracts.Common;

namespace DomainServices.Services.Maps;

public interface IMapStreamLayerService
{
    Task<(List<DjiLayerResourceContract> Resources, Guid MissionId)> GetDjiLayerSettingsAsync(Guid mapId);
    Task<AddOperationResultContract> AddOrUpdateLayerFeature(MapStreamLayerFeatureContracts mapStreamLayerFeatureFeature);
    Task DeleteLayerFeatureByExternalId(string id);

    Task<List<MapStreamLayerEventContract>>
        GetFeaturesForMap(Guid mapId, MapLayerType layerType);

    /// <summary>
    /// Adds only when no matching feature exists, in contrast to AddOrUpdateLayerFeature above.
    /// </summary>
    Task<AddOperationResultContract>
        AddLayerFeatureIfNotExists(MapStreamLayerFeatureContracts mapStreamLayerFeatureFeature);

    Task<List<ActiveDaltarixLayerContract>> GetActiveDaltarixLayersAsync();
    
    Task<List<Guid>> GetActiveBoschMissionsAsync();

    /// <summary>
    /// Removes Daltarix features older than the given number of seconds.
    /// </summary>
    Task CleanupDaltarixFeatures(int expirationTimeInSeconds);

    Task<DaltarixLayerSettingsContract> GetDaltarixLayerSettingsContract(Guid? mapId = null);
    AddOperationResultContract AddOrUpdateDaltarixSettings(DaltarixLayerSettingsContract settings);
}
