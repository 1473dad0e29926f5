/*
 * Updates an entity's map-marker data, keeps a marker history, and publishes a MediatR
 * notification about the marker. UpdateMarkerAsync loads the entity, applies the DTO through a
 * chain of overridable setters, saves it, runs hooks, optionally writes history, then notifies.
 * AddMarkerHistoryEntryAsync skips the update and only writes history and, optionally, the
 * notification. Subclasses supply the history field mapping and the two notification factories.
 * MissionResource gets a deeper load and a history path that goes through the entity history
 * service.
 */
using MediatR;
using DomainModel.Common.Entities.Interfaces;
using DomainServices.Interfaces.Dto;
using Framework.DataAccess.DataContext.Repositories;
using Framework.DataAccess.Entities;
using DomainModel.Common;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;

namespace Services.CommonServices;

internal abstract class BaseMarkerSubservice<TEntity,THistory,TUpdateMarkerDto>
    where TEntity : class, IEntity, IMapVisibleEntity
    where THistory : class, IEntity, IMapVisibleEntity, new()
    where TUpdateMarkerDto : class, IUpdateMapObjectMarkerDto
{
    private readonly IRepository<THistory> entityMarkerHistoryRepository;
    private readonly IRepository<TEntity> entityRepository;
    private readonly IMediator mediator;
    private readonly Interfaces.CommonServices.IEntityHistoryService entityHistoryService;

    protected BaseMarkerSubservice(
        IRepository<THistory> entityMarkerHistoryRepository,
        IRepository<TEntity> entityRepository,
        IMediator mediator,
        Interfaces.CommonServices.IEntityHistoryService entityHistoryService)
    {
        this.entityMarkerHistoryRepository = entityMarkerHistoryRepository;
        this.entityRepository = entityRepository;
        this.mediator = mediator;
        this.entityHistoryService = entityHistoryService;
    }

    public async Task AddMarkerHistoryEntryAsync(
        Guid id,
        bool sendNotification = true
    )
    {
        var entity = await GetEntityByIdAsync(id);
        // The hook receives the history object built here, whichever repository path stored it.
        OnHistoryEntityAdded(entity, await AddMarkerHistoryEntry(entity));
        if (sendNotification)
        {
            await SendNotification(entity);
        }
    }

    public async Task UpdateMarkerAsync(
        TUpdateMarkerDto dto,
        DateTime? dateModified = null,
        bool updateHistory = true)
    {
        // Rejects a null DTO before any load or write happens.
        if (dto == null)
        {
            throw new ArgumentNullException(nameof(dto));
        }

        var entity = await GetEntityByIdAsync(dto.Id);

        // Visibility must be set before SendNotification, which uses IsVisibleOnMap to choose
        // between the deleted and updated notifications.
        SetMapVisibility(dto, entity);
        SetMapPosition(dto, entity);
        SetMapLinks(dto, entity);
        SetMarkerRotationAngle(dto, entity);
        SetDateModifiedProperties(dateModified, entity);
        // Custom properties are applied last, and their result decides whether the entity is
        // reloaded after saving.
        var setMarkerCustomPropertiesResult = SetCustomProperties(dto, entity);

        await entityRepository.UpdateAsync(entity);

        // When the symbol id changed, the entity is reloaded after the save, so the hooks, the
        // history and the notification work on a fresh copy rather than the modified instance.
        if (setMarkerCustomPropertiesResult.SymbolIdHasBeenChanged)
        {
            entity = await GetEntityByIdAsync(dto.Id);
        }

        OnEntityUpdated(entity);

        if (updateHistory)
        {
            OnHistoryEntityAdded(entity, await AddMarkerHistoryEntry(entity));
        }

        await SendNotification(entity);
    }
    
    /// <summary>
    /// Compares the two points by the string key built in getLocationHash. Two points that both
    /// lack a coordinate compare equal, while a missing point never matches a present one.
    /// </summary>
    public virtual bool HasSameLocation(double? latitude1,double? longitude1,double? latitude2,double? longitude2,int precision = 4)
    {
        return string.Equals(
            getLocationHash(latitude1,longitude1,precision), 
            getLocationHash(latitude2, longitude2, precision));
    }
    /// <summary>
    /// Rounds each coordinate to the given number of decimals with Math.Round's default banker's
    /// rounding, then prints six decimals. For example, 50.123456 and 50.12349 both become 50.1235
    /// at precision 4, so both keys hold 50.123500.
    /// </summary>
    private static string getLocationHash(double? latitude, double? longitude, int precision)
    {
        if (!latitude.HasValue || !longitude.HasValue) return string.Empty;
        var lat = Math.Round(latitude.Value, precision);
        var lon = Math.Round(longitude.Value, precision);
        return $"{lat:F6}:{lon:F6}";
    }

    public virtual void SetMapLinks(TUpdateMarkerDto dto, TEntity entity)
    {
        entity.MapLinks = dto.Links;
    }

    protected virtual void SetMapVisibility(TUpdateMarkerDto dto, TEntity entity)
    {
        // The entity counts as visible only when the GeoLocation built from the DTO's coordinates
        // and address reports IsComplete.
        var mapPosition = new GeoLocation(dto.MapLongitude, dto.MapLatitude, dto.MapAddress);
        entity.IsVisibleOnMap = mapPosition.IsComplete;
    }

    protected virtual void SetMapPosition(TUpdateMarkerDto dto, TEntity entity)
    {
        // Entities that are not geo-localizable keep their position unchanged, although their
        // visibility was still updated.
        if (entity is IGeoLocalizableEntity geoLocalizableEntity)
        {
            var mapPosition = new GeoLocation(dto.MapLongitude, dto.MapLatitude, dto.MapAddress);
            geoLocalizableEntity.SetMapPosition(mapPosition);
        }
    }

    protected virtual void SetMarkerRotationAngle(TUpdateMarkerDto dto, TEntity entity)
    {
        if (entity is IMapMarkerCustomizableEntity markerCustomizableEntity)
        {
            markerCustomizableEntity.MarkerRotationAngle = dto.MarkerRotationAngle;
        }
    }

    protected virtual SetMarkerCustomPropertiesResultContract SetCustomProperties(TUpdateMarkerDto dto, TEntity entity)
    {
        return new SetMarkerCustomPropertiesResultContract();
    }

    protected virtual void SetDateModifiedProperties(DateTime? dateModified, TEntity entity)
    {
        // With no explicit time given, the current UTC time is stamped.
        entity.DateModified = dateModified ?? DateTime.UtcNow;
    }

    protected virtual async Task<TEntity> GetEntityByIdAsync(Guid id)
    {
        // toto je addhoc úprava - bohužel od MissionResource potřebuji přistupovat k datům vzdálenějším o 2 lvly - tedy jsem nucen to tady takto udělat
        // sorry za to
        if (typeof(TEntity) == typeof(MissionResource))
        {
            // For MissionResource, the load passes the include path
            // "Mission.MainDepartmentStationId" to the repository. All other entity types load
            // without an include.
            return await entityRepository.GetSingleByIdAsync(id,nameof(MissionResource.Mission)+"."+nameof(Mission.MainDepartmentStationId));
        }
        return await entityRepository.GetSingleByIdAsync(id);
    }

    private async Task<THistory> AddMarkerHistoryEntry(TEntity entity)
    {
        // Throws if the entity is null.
        ArgumentNullException.ThrowIfNull(entity, nameof(entity));
        
        var historyEntity = new THistory();
        SetHistoryEntityProperties(entity, historyEntity);

        // MissionResource history umí řešit deduplikaci / prázdnou historii
        if (entity is MissionResource missionResource &&
            historyEntity is MissionResourceMarkerHistory missionResourceMarkerHistory &&
            entityMarkerHistoryRepository is IRepository<MissionResourceMarkerHistory> missionResourceMarkerHistoryRepository)
        {
            await entityHistoryService.AddHistoryIfNecessary(
                missionResource,
                missionResourceMarkerHistory,
                missionResourceMarkerHistoryRepository);
        }
        else
        {
            await entityMarkerHistoryRepository.AddAsync(historyEntity);
        }

        return historyEntity;
    }

    protected abstract void SetHistoryEntityProperties(TEntity entity, THistory historyEntity);

    protected virtual void OnEntityUpdated(TEntity entity)
    {
    }

    protected virtual void OnHistoryEntityAdded(TEntity entity, THistory historyEntity)
    {
    }

    protected async Task SendNotification(TEntity entity)
    {
        INotification? notification;
        // A hidden marker gets the synchronous deleted notification and a visible one gets the
        // awaited updated notification. A null result from either factory skips publishing.
        if (!entity.IsVisibleOnMap) notification = CreateMarkerDeletedNotification(entity);
        else notification = await CreateMarkerUpdatedNotification(entity);
        if (notification != null)
        {
            await mediator.Publish(notification);
        }
    }

    protected abstract Task<INotification> CreateMarkerUpdatedNotification(TEntity entity);
    protected abstract INotification CreateMarkerDeletedNotification(TEntity entity);
}
