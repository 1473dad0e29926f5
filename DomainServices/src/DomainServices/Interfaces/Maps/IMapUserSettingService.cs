/*
 * Creates, edits, deletes and looks up per-map user settings, selected by map id and setting type.
 * The optional DateTime parameters on AddAsync, EditAsync and AddOrUpdateAsync let a caller supply
 * the creation or modification time instead of leaving it null. CheckIfExist accepts a nullable
 * id.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps.MapUserSettings;

namespace DomainServices.Interfaces.Maps;

public interface IMapUserSettingService
{
    Task<AddOperationResultContract> AddAsync(MapUserSettingContract contract, DateTime? dateCreated = null);

    Task<OperationResultContract> DeleteAsync(Guid id);

    Task<OperationResultContract> EditAsync(UpdateMapUserSettingContract contract, DateTime? dateModified = null);

    Task<IList<MapUserSettingContract>> GetAllAsync(Guid mapId, MapUserSettingEnum[] settingTypes);

    Task<MapUserSettingContract> GetAsync(Guid mapId, MapUserSettingEnum settingType);

    Task<OperationResultContract> AddOrUpdateAsync(MapUserSettingContract contract, DateTime? dateCreatedModified = null);

    Task<bool> CheckIfExist(Guid? id);
}
