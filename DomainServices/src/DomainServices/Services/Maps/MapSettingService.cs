/*
 * Reads and writes per-map settings keyed by the pair of map id and setting type, storing the JSON
 * payload exactly as given. The read path always returns a contract: when no setting is stored,
 * JsonData is null. The write path is an upsert. It overwrites JsonData on the matching row, or
 * inserts a new row when none exists.
 */
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps.MapSettings;
using DomainServices.Interfaces.Maps;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Maps
{
    internal class MapSettingService : IMapSettingService
    {
        private readonly IRepository<MapSetting> mapSettingsRepository;

        public MapSettingService(IRepository<MapSetting> mapSettingsRepository)
        {
            this.mapSettingsRepository = mapSettingsRepository;
        }

        public async Task<MapSettingContract?> GetMapSettingAsync(GetMapSettingContract contract)
        {
            // When no row matches, the contract is still returned with the requested key and a
            // null JsonData. A caller therefore cannot tell an absent setting from a stored null.
            var mapSetting = await mapSettingsRepository.GetSingleOrDefaultAsync(x => x.MapId == contract.MapId && x.SettingType == contract.SettingType);

            MapSettingContract mapSettingContract = new()
            {
                MapId = contract.MapId,
                JsonData = mapSetting?.JsonData,
                SettingType = contract.SettingType
            };

            return mapSettingContract;
        }

        public async Task<OperationResultContract> AddOrUpdateMapSettingAsync(MapSettingContract contract)
        {
            // Matches on the same map id and setting type as the read path. On a match, only
            // JsonData is changed; the row's key fields stay as stored.
            var existingMapSetting = await mapSettingsRepository.GetFirstOrDefaultAsync(x => x.MapId == contract.MapId && x.SettingType == contract.SettingType);

            if (existingMapSetting != null)
            {
                existingMapSetting.JsonData = contract.JsonData;
                await mapSettingsRepository.UpdateAsync(existingMapSetting);
            }
            else
            {
                var mapSetting = new MapSetting
                {
                    JsonData = contract.JsonData,
                    MapId = contract.MapId,
                    SettingType = contract.SettingType
                };

                await mapSettingsRepository.AddAsync(mapSetting);
            }

            // The result is success with an empty message in both branches. Repository exceptions
            // propagate to the caller instead of producing a false result.
            return new OperationResultContract(true, "");
        }
    }
}
