/*
 * Manages victim map markers for a mission. It reads the markers currently shown on the map, each
 * with any telemetry JSON attached, and clears a victim's marker. It also fills the hooks of
 * BaseMarkerSubservice so that class's shared marker logic works on Victim and
 * VictimMarkerHistory. Those hooks cover entity lookup, copying position fields, the history
 * snapshot, and the deleted and updated notifications. Clearing a marker goes through the
 * inherited UpdateMarkerAsync rather than changing the entity directly.
 */
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Common;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.MapObjects.Victims;
using DomainServices.Dto.Victims;
using DomainServices.Interfaces.Victims;
using DomainServices.Notifications;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Services.CommonServices;
using Interfaces.CommonServices;

namespace DomainServices.Services.Victims;

/// <inheritdoc />
internal class VictimMarkerSubservice : BaseMarkerSubservice<Victim, VictimMarkerHistory, UpdateVictimMarkerDto>,
    IVictimMarkerSubservice
{
    private readonly IRepository<Victim> victimRepository;
    private readonly IRepository<VictimTelemetryData> victimTelemetryDataRepository;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IVictimTelemetryDataService victimTelemetryDataService;
    private readonly IVictimTelemetryContractCreator victimTelemetryContractCreator;
    /// <summary>
    /// Victims whose timeline location symbol is New or E get no current marker. A victim with no
    /// symbol at all is still included.
    /// </summary>
    private readonly HashSet<TimelineLocationSymbolEnum> excludedLocationSymbols = new()
    {
        TimelineLocationSymbolEnum.New,
        TimelineLocationSymbolEnum.E,
    };

    /// <inheritdoc />
    public VictimMarkerSubservice(IRepository<VictimMarkerHistory> victimMarkerHistoryRepository,
        IRepository<Victim> victimRepository, IMediator mediator,
        IRepository<VictimTelemetryData> victimTelemetryDataRepository,
        IVictimTelemetryDataService victimTelemetryDataService,
        IVictimTelemetryContractCreator victimTelemetryContractCreator,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IEntityHistoryService entityHistoryService)
        : base(victimMarkerHistoryRepository, victimRepository, mediator, entityHistoryService)
    {
        this.victimRepository = victimRepository;
        this.victimTelemetryDataRepository = victimTelemetryDataRepository;
        this.victimTelemetryDataService = victimTelemetryDataService;
        this.victimTelemetryContractCreator = victimTelemetryContractCreator;
        this.dataContextProvider = dataContextProvider;
    }

    /// <inheritdoc />
    public async Task<IEnumerable<VictimMarkerDto>> GetCurrentMarkersAsync(Guid missionId)
    {
        // Both repositories are read through one shared context scope, so the victim and telemetry
        // queries can be combined into a single query. The scope is disposed only when the method
        // ends, after ToListAsync below has run.
        using var sharedCtxScope = dataContextProvider.CreateSharedDataContextScope();
        // The filter keeps only visible, non-deleted victims that have both coordinates, which is
        // why MapLatitude.Value and MapLongitude.Value can be read in the projection. GroupJoin
        // followed by SelectMany with DefaultIfEmpty forms a left join on TelemetryId. A victim
        // with no telemetry row still yields one marker, whose TelemetryDataJson comes back null
        // from the translated query. A victim matching two telemetry rows yields two markers.
        var markers = victimRepository.GetAll()
            .Where(victim => victim.MissionId == missionId
                             && victim.IsVisibleOnMap
                             && victim.MapLongitude.HasValue
                             && victim.MapLatitude.HasValue
                             && victim.DeleteDate.HasValue == false
                             && (victim.TimelineLocationSymbolEnum.HasValue == false
                                 || excludedLocationSymbols.Contains(victim.TimelineLocationSymbolEnum.Value) == false))
            .GroupJoin(victimTelemetryDataRepository.GetAll(),
                victim => victim.TelemetryId,
                telemetryData => telemetryData.TelemetryId,
                (victim, joinedTelemetryData) => new { victim, joinedTelemetryData })
            .SelectMany(
                t => t.joinedTelemetryData.DefaultIfEmpty(),
                (joinedData, victimTelemetriedMarker) => new VictimMarkerDto
                {
                    FirstName = joinedData.victim.FirstName,
                    LastName = joinedData.victim.LastName,
                    LocationSymbolEnum = joinedData.victim.TimelineLocationSymbolEnum,
                    MapAddress = joinedData.victim.MapAddress,
                    MapLatitude = joinedData.victim.MapLatitude.Value,
                    MapLongitude = joinedData.victim.MapLongitude.Value,
                    MarkerRotationAngle = joinedData.victim.MarkerRotationAngle,
                    Number = joinedData.victim.Number,
                    NumberPrefix = joinedData.victim.NumberPrefix,
                    TelemetryDataJson = victimTelemetriedMarker.TelemetryDataJson,
                    TelemetryId = joinedData.victim.TelemetryId,
                    TriageEnum = joinedData.victim.TriageEnum,
                    VictimId = joinedData.victim.Id,
                    Links = joinedData.victim.MapLinks
                }
            );
        // The query is built lazily and runs against the database only here.
        return await markers.ToListAsync();
    }
    

    public async Task DeleteMarkerAsync(Guid victimId)
    {
        // Only a victim that is not soft-deleted is found. The overload below does nothing when it
        // receives null.
        var victim = await victimRepository.GetSingleAsync(x => x.DeleteDate == null && x.Id == victimId);
        await DeleteMarkerAsync(victim);
    }

    public async Task DeleteMarkerAsync(Victim victim)
    {
        // A victim whose marker is already hidden is left unchanged, so calling this twice has no
        // further effect.
        if (victim is not null && victim.IsVisibleOnMap)
        {
            // Clearing means a null position and address plus a zero rotation angle.
            // SetCustomProperties then copies these nulls into the Current* fields.
            var dto = new UpdateVictimMarkerDto
            {
                Id = victim.Id,
                MapAddress = null,
                MapLatitude = null,
                MapLongitude = null,
                MarkerRotationAngle = 0
            };

            // The cleared values go through the inherited update path, so the deletion is handled
            // like any other marker change.
            await UpdateMarkerAsync(dto, null, true);
        }
    }

    protected override async Task<Victim> GetEntityByIdAsync(Guid id)
    {
        // Lookup used by the base class. Soft-deleted victims are treated as not found.
        return await victimRepository.GetSingleAsync(v => v.Id == id && !v.DeleteDate.HasValue);
    }

    protected override SetMarkerCustomPropertiesResultContract SetCustomProperties(UpdateVictimMarkerDto dto,
        Victim entity)
    {
        // Only the Current* position fields are set here from the DTO. For example, a DTO with
        // latitude 50.1, longitude 14.4 and address null sets CurrentMapLatitude to 50.1,
        // CurrentMapLongitude to 14.4 and clears CurrentMapAddress.
        entity.CurrentMapLatitude = dto.MapLatitude;
        entity.CurrentMapLongitude = dto.MapLongitude;
        entity.CurrentMapAddress = dto.MapAddress;

        // A default result is returned because no victim-specific flags are set.
        var result = new SetMarkerCustomPropertiesResultContract();

        return result;
    }

    protected override void SetHistoryEntityProperties(Victim entity, VictimMarkerHistory historyEntity)
    {
        // The snapshot reads the entity's Map* fields, not its Current* fields, together with
        // identity, name and triage, so the history row records those values at the time of the
        // call.
        historyEntity.SetMapPosition(new GeoLocation(entity.MapLongitude, entity.MapLatitude, entity.MapAddress));
        historyEntity.MarkerRotationAngle = entity.MarkerRotationAngle;
        historyEntity.VictimId = entity.Id;
        historyEntity.NumberPrefix = entity.NumberPrefix;
        historyEntity.Number = entity.Number;
        historyEntity.FirstName = entity.FirstName;
        historyEntity.LastName = entity.LastName;
        historyEntity.TriageEnum = entity.TriageEnum;
    }

    protected override INotification CreateMarkerDeletedNotification(Victim entity)
    {
        // The deleted notification carries only the victim, mission and site identifiers.
        return new VictimMarkerDeleted { VictimId = entity.Id, MissionId = entity.MissionId, SiteId = entity.SiteId };
    }

    protected override async Task<INotification> CreateMarkerUpdatedNotification(Victim entity)
    {
        // Telemetry is looked up by the victim's TelemetryId. When nothing is found, the creator
        // receives null JSON.
        var telemetryData = await victimTelemetryDataService.GetVictimTelemetryData(entity.TelemetryId);
        var telemetryContract =
            victimTelemetryContractCreator.Create(entity.TelemetryId, telemetryData?.TelemetryDataJson);
        // The entity must have both coordinates at this point, because reading .Value on a missing
        // MapLongitude or MapLatitude throws InvalidOperationException.
        return new VictimMarkerUpdated
        {
            VictimId = entity.Id,
            MissionId = entity.MissionId,
            NumberPrefix = entity.NumberPrefix,
            Number = entity.Number,
            FirstName = entity.FirstName,
            LastName = entity.LastName,
            MapLongitude = entity.MapLongitude!.Value,
            MapLatitude = entity.MapLatitude!.Value,
            MapAddress = entity.MapAddress,
            MarkerRotationAngle = entity.MarkerRotationAngle,
            TriageEnum = entity.TriageEnum,
            SiteId = entity.SiteId,
            TelemetryId = entity.TelemetryId,
            Telemetry = telemetryContract,
            Links = entity.MapLinks
        };
    }
}
