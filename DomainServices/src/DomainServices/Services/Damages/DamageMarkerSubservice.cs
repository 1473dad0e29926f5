/*
 * Handles the map markers of damages: it lists the markers now shown for a mission, clears a
 * damage's marker, and gives the inherited marker logic the entity lookup, history snapshot and
 * notifications it needs. Listing queries the damage repository directly and keeps only undeleted
 * damages that are visible on the map. Clearing builds an update with no position and passes it to
 * the inherited UpdateMarkerAsync with history enabled. Wherever a damage has no symbol of its
 * own, the default damage symbol is used instead.
 */
using DomainModel.Common;
using DomainModel.Entitites;
using DomainServices.Dto.Damages;
using DomainServices.Interfaces.Damages;
using DomainServices.Interfaces.Symbols;
using DomainServices.Notifications;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Services.CommonServices;

namespace DomainServices.Services.Damages;

internal class DamageMarkerSubservice(
    IRepository<DamageMarkerHistory> damageMarkerHistoryRepository,
    IRepository<Damage> damageRepository,
    IMediator mediator,
    ISelectableSymbolService selectableSymbolService,
    IEntityHistoryService entityHistoryService
) : BaseMarkerSubservice<
        Damage,
        DamageMarkerHistory,
        UpdateDamageMarkerDto
    >(damageMarkerHistoryRepository, damageRepository, mediator, entityHistoryService),
        IDamageMarkerSubservice
{
    private readonly IRepository<Damage> damageRepository = damageRepository;
    private readonly ISelectableSymbolService selectableSymbolService = selectableSymbolService;

    public async Task<IEnumerable<DamageMarkerDto>> GetCurrentMarkersAsync(Guid missionId)
    {
        // The default symbol is fetched once before the query, so each row without a SymbolId gets
        // the same captured value.
        var defaultSymbolId = await selectableSymbolService.GetDefaultDamageSymbolId();
        // Area is requested with each damage because both the mission filter and the projection
        // read it.
        return await damageRepository
            .GetMany(d => d.DeleteDate == null, nameof(Damage.Area))
            .Where(d => d.Area.MissionId == missionId)
            .Where(d => d.IsVisibleOnMap)
            .Select(d => new DamageMarkerDto
            {
                DamageId = d.Id,
                SymbolId = d.SymbolId ?? defaultSymbolId,
                OrganogramAreaName = d.Area.Name,
                Count = d.Count,
                MapAddress = d.MapAddress,
                MapLatitude = d.MapLatitude!.Value,
                MapLongitude = d.MapLongitude!.Value,
                MarkerRotationAngle = d.MarkerRotationAngle
            })
            .ToListAsync();
    }

    /// <summary>
    /// When no date is given, it is fixed to UtcNow here, so the overload below always receives a
    /// concrete time from this path.
    /// </summary>
    public async Task DeleteMarkerAsync(Guid damageId, DateTime? dateDeleted = null)
    {
        Damage damage = await GetEntityByIdAsync(damageId);
        DateTime deleted = dateDeleted ?? DateTime.UtcNow;
        await DeleteMarkerAsync(damage: damage, dateDeleted: deleted);
    }

    public async Task DeleteMarkerAsync(Damage damage, DateTime? dateDeleted = null)
    {
        // A null damage, or one already hidden from the map, leaves everything unchanged.
        if (damage is not null && damage.IsVisibleOnMap)
        {
            // A clear is expressed as an update that empties the address and coordinates and
            // resets the rotation to 0.
            var updateDamageDto = new UpdateDamageMarkerDto
            {
                Id = damage.Id,
                MapAddress = null,
                MapLatitude = null,
                MapLongitude = null,
                MarkerRotationAngle = 0
            };

            await UpdateMarkerAsync(updateDamageDto, dateDeleted, updateHistory: true);
        }
    }

    /// <summary>
    /// Area is loaded here because the history snapshot and both notifications read Area.Name and
    /// Area.MissionId.
    /// </summary>
    protected override async Task<Damage> GetEntityByIdAsync(Guid id) =>
        await damageRepository.GetSingleByIdAsync(id, nameof(Damage.Area));

    /// <summary>
    /// Copies the damage's current marker state, including its position, area name, count and
    /// symbol, into the history row.
    /// </summary>
    protected override void SetHistoryEntityProperties(
        Damage entity,
        DamageMarkerHistory historyEntity
    )
    {
        historyEntity.SetMapPosition(
            new GeoLocation(entity.MapLongitude, entity.MapLatitude, entity.MapAddress)
        );
        historyEntity.MarkerRotationAngle = entity.MarkerRotationAngle;
        historyEntity.DamageId = entity.Id;
        historyEntity.OrganogramAreaName = entity.Area.Name;
        historyEntity.Count = entity.Count;
        historyEntity.SymbolId = entity.SymbolId;
    }

    protected override INotification CreateMarkerDeletedNotification(Damage entity) =>
        new DamageMarkerDeleted
        {
            DamageId = entity.Id,
            MissionId = entity.Area.MissionId,
            SiteId = entity.SiteId
        };

    /// <summary>
    /// The same default-symbol fallback as GetCurrentMarkersAsync is applied, so an updated marker
    /// shows the same symbol as a listed one.
    /// </summary>
    protected override async Task<INotification> CreateMarkerUpdatedNotification(Damage entity)
    {
        var defaultSymbolId = await selectableSymbolService.GetDefaultDamageSymbolId();
        return new DamageMarkerUpdated
        {
            DamageId = entity.Id,
            MissionId = entity.Area.MissionId,
            SymbolId = entity.SymbolId ?? defaultSymbolId,
            OrganogramAreaName = entity.Area.Name,
            Count = entity.Count,
            MapLongitude = entity.MapLongitude!.Value,
            MapLatitude = entity.MapLatitude!.Value,
            MapAddress = entity.MapAddress,
            MarkerRotationAngle = entity.MarkerRotationAngle,
            SiteId = entity.SiteId,
            Links = entity.MapLinks
        };
    }
}
