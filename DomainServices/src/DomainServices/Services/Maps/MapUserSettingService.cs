/*
 * Stores each user's per-map settings as JSON text and mirrors every write to synchronization.
 * Most operations are scoped to the current session's user id, which is fetched from the session
 * manager on each call. GetOwnSettingAsync enforces ownership for edit and delete by throwing
 * ForbiddenOperationException when the row is missing or owned by someone else. Writes go through
 * the repository first and publish their create, edit or delete event afterwards, so an exception
 * while saving means no event is sent. GetAllAsync returns bookmark settings last, sorted by their
 * JSON name.
 */
using System.Linq.Expressions;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps.MapUserSettings;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Maps;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Newtonsoft.Json.Linq;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Maps;

internal class MapUserSettingService : IMapUserSettingService
{
    private readonly IRepository<MapUserSetting> mapUserSettingRepository;
    private readonly IUserSessionManager userSessionManager;
    private readonly IMapUserSettingSynchronizationSubservice mapUserSettingSynchronizationSubservice;
    /// <summary>
    /// This is the property read from each bookmark's JsonData to sort bookmarks.
    /// </summary>
    private static readonly string BOOKMARK_NAME_KEY = "name";

    public MapUserSettingService(IRepository<MapUserSetting> mapUserSettingRepository, IUserSessionManager userSessionManager, IMapUserSettingSynchronizationSubservice mapUserSettingSynchronizationSubservice)
    {
        this.mapUserSettingRepository = mapUserSettingRepository;
        this.userSessionManager = userSessionManager;
        this.mapUserSettingSynchronizationSubservice = mapUserSettingSynchronizationSubservice;
    }

    /// <summary>
    /// A contract comes back even when the user has no such setting: Id and JsonData are then null
    /// while MapId and SettingType echo the request.
    /// </summary>
    public async Task<MapUserSettingContract> GetAsync(Guid mapId, MapUserSettingEnum settingType)
    {
        var currentUser = await this.userSessionManager.GetCurrentUserSession();
        Guid userId = currentUser.UserId;
        var mapUserSetting = await this.mapUserSettingRepository.GetFirstOrDefaultAsync(x => x.MapId == mapId && x.SettingType == settingType && x.UserId == userId);
        var mapUserSettingContract = new MapUserSettingContract()
        {
            Id = mapUserSetting?.Id,
            MapId = mapId,
            SettingType = settingType,
            JsonData = mapUserSetting?.JsonData
        };

        return mapUserSettingContract;
    }

    /// <summary>
    /// Only rows of the current user, this map and one of the requested types are loaded. An empty
    /// settingTypes array matches nothing.
    /// </summary>
    public async Task<IList<MapUserSettingContract>> GetAllAsync(Guid mapId, MapUserSettingEnum[] settingTypes)
    {
        var currentUser = await this.userSessionManager.GetCurrentUserSession();
        Guid userId = currentUser.UserId;
        var mapUserSettings = await this.mapUserSettingRepository.GetMany(setting =>
            setting.UserId == userId && setting.MapId == mapId && settingTypes.Contains(setting.SettingType)).ToListAsync();
        var toReturnMapSetting = new List<MapUserSettingContract>(
            mapUserSettings.Select(
                s =>
                    new MapUserSettingContract
                    {
                        Id = s.Id,
                        MapId = String.IsNullOrEmpty(s.MapId.ToString()) ? throw new InvalidOperationException("Cannot map null") : s.MapId,
                        JsonData = s.JsonData,
                        SettingType = s.SettingType
                    }));

        // Bookmarks are reordered only when they were requested. For example, rows [Layers,
        // Bookmark "b", Bookmark "a"] come back as [Layers, "a", "b"]: non-bookmarks keep their
        // query order and the sorted bookmarks are appended at the end. Each bookmark's JsonData
        // must parse as a JSON object that has a name property, or parsing or ToString throws.
        if (settingTypes.Contains(MapUserSettingEnum.Bookmarks))
        {
            var bookmarksContracts = toReturnMapSetting.Where(x => x.SettingType == MapUserSettingEnum.Bookmarks);
            // The sort runs here (ToList), copying the bookmarks before RemoveAll takes them out of the list.
            var sortedBookmarkContracts = bookmarksContracts.OrderBy(x => JObject.Parse(x.JsonData)[MapUserSettingService.BOOKMARK_NAME_KEY].ToString()).ToList();

            toReturnMapSetting.RemoveAll(x => x.SettingType == MapUserSettingEnum.Bookmarks);
            toReturnMapSetting.AddRange(sortedBookmarkContracts);
        }
        return toReturnMapSetting;
    }

    /// <summary>
    /// A null contract.Id becomes Guid.Empty and a null dateCreated becomes DateTime.MinValue. The
    /// id returned by the repository is written back into contract.Id before the create event
    /// publishes that contract.
    /// </summary>
    public async Task<AddOperationResultContract> AddAsync(MapUserSettingContract contract, DateTime? dateCreated = null)
    {
        var currentUser = await this.userSessionManager.GetCurrentUserSession();
        Guid userId = currentUser.UserId;
        var mapUserSetting = new MapUserSetting()
        {
            Id = contract.Id.GetValueOrDefault(),
            JsonData = contract.JsonData,
            MapId = contract.MapId,
            UserId = userId,
            SettingType = contract.SettingType,
            DateCreated = dateCreated.GetValueOrDefault(),
        };
        contract.Id = await this.mapUserSettingRepository.AddAsync(mapUserSetting);

        await mapUserSettingSynchronizationSubservice.PublishCreateMapUserSettingEvent(contract, mapUserSetting.DateCreated);
        return new AddOperationResultContract(mapUserSetting.Id);
    }

    /// <summary>
    /// The lookup matches both the id and the current user, so an id owned by another user, or a
    /// null id, finds nothing and falls through to the create path below.
    /// </summary>
    public async Task<OperationResultContract> AddOrUpdateAsync(MapUserSettingContract contract, DateTime? dateCreatedModified = null)
    {
        var currentUser = await this.userSessionManager.GetCurrentUserSession();
        Guid userId = currentUser.UserId;
        var existingMapSetting = await this.mapUserSettingRepository.GetFirstOrDefaultAsync(x => x.Id == contract.Id && x.UserId == userId);

        // Edit
        if (existingMapSetting != null)
        {
            existingMapSetting.JsonData = contract.JsonData;
            // A missing timestamp defaults to the current UTC time, and the edit event is sent
            // with that same value.
            existingMapSetting.DateModified = dateCreatedModified ?? DateTime.UtcNow;

            await this.mapUserSettingRepository.UpdateAsync(existingMapSetting);
            // The edit event uses the stored row's MapId, not contract.MapId.
            await this.mapUserSettingSynchronizationSubservice.PublishEditMapUserSettingEvent(contract.ToUpdateContract(), existingMapSetting.MapId, existingMapSetting.DateModified);
            return new OperationResultContract(true);
        }

        // Create
        var newMapUserSetting = new MapUserSetting()
        {
            JsonData = contract.JsonData,
            MapId = contract.MapId,
            UserId = userId,
            SettingType = contract.SettingType,
            DateCreated = dateCreatedModified.GetValueOrDefault(),
        };
        // A null dateCreatedModified becomes DateTime.MinValue here, unlike the edit branch which
        // falls back to UtcNow. The new id is stored in contract.Id before the create event is
        // published.
        contract.Id = await this.mapUserSettingRepository.AddAsync(newMapUserSetting);

        await this.mapUserSettingSynchronizationSubservice.PublishCreateMapUserSettingEvent(contract, newMapUserSetting.DateCreated);
        return new AddOperationResultContract(newMapUserSetting.Id);
    }

    /// <summary>
    /// Ownership is checked first, so a foreign or unknown id throws ForbiddenOperationException
    /// and nothing is saved or published.
    /// </summary>
    public async Task<OperationResultContract> EditAsync(UpdateMapUserSettingContract contract, DateTime? dateModified = null)
    {
        var mapUserSetting = await this.GetOwnSettingAsync(contract.Id);
        mapUserSetting.JsonData = contract.JsonData;
        mapUserSetting.DateModified = dateModified ?? DateTime.UtcNow;

        await this.mapUserSettingRepository.UpdateAsync(mapUserSetting);
        await this.mapUserSettingSynchronizationSubservice.PublishEditMapUserSettingEvent(contract, mapUserSetting.MapId, mapUserSetting.DateModified);

        return new OperationResultContract(true);
    }

    /// <summary>
    /// The deleted entity's MapId and Id are still held in memory, so they can feed the delete
    /// event after the row is removed.
    /// </summary>
    public async Task<OperationResultContract> DeleteAsync(Guid id)
    {
        var mapUserSetting = await this.GetOwnSettingAsync(id);

        await this.mapUserSettingRepository.DeleteAsync(mapUserSetting);
        await this.mapUserSettingSynchronizationSubservice.PublishDeleteMapUserSettingEvent(mapUserSetting.MapId, mapUserSetting.Id);
        return new OperationResultContract(true);
    }

    /// <summary>
    /// This checks any user's rows, with no ownership filter, and a null id matches no row.
    /// </summary>
    public async Task<bool> CheckIfExist(Guid? id)
    {
        return await this.mapUserSettingRepository.AnyAsync(a => a.Id == id);
    }

    /// <summary>
    /// Both a missing row and one owned by another user produce the same
    /// ForbiddenOperationException, so callers cannot tell the two apart.
    /// </summary>
    private async Task<MapUserSetting> GetOwnSettingAsync(Guid id)
    {
        var currentUser = await this.userSessionManager.GetCurrentUserSession();
        Guid userId = currentUser.UserId;
        var mapUserSetting = await this.mapUserSettingRepository.GetFirstOrDefaultAsync(x => x.Id == id && x.UserId == userId);
        return mapUserSetting ?? throw new global::Common.Exceptions.ForbiddenOperationException();
    }
}
