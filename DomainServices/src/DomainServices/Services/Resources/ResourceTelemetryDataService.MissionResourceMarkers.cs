using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Dto.Resources;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess;
using Framework.DataAccess.DataContext;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Resources
{
    public partial class ResourceTelemetryDataService(
        IDataContextProvider dataContextProvider,
        ISyncContextFactory syncContextFactory,
        ISyncKeyExtractor<LegacyResourceTelemetryDataDto, string> nextHereTelemetryDataKeyExtractor)
        : IResourceTelemetryDataService,
          ISynchronizedAdministrativeEntityService<ResourceTelemetryDataContract, ResourceTelemetryDataContract, ListIdsContract>,
          IAddableEntityService<ResourceTelemetryDataContract>,
          IEditableEntityService<ResourceTelemetryDataContract>
    {
        #region Public methods


        /// <summary>
        /// Získavá zdroje (MissionResource) vybranej mapy spolu s extendovanými položkami.
        /// </summary>
        public async Task<List<ResourceMarkerDto>> GetMissionResourceMarkersForMap(IQueryable<MissionResource> missionResources, Guid? mapId, bool isMapSupportingGeolocation)
        {
            // The shared data context scope stays open until the method returns, so the
            // repositories used in the query share one context for the whole query.
            using var dataContextScope = dataContextProvider.CreateSharedDataContextScope();

            // The two GroupJoin plus SelectMany(DefaultIfEmpty) pairs are left outer joins, so a
            // mission resource without telemetry or without a static position still yields a row;
            // every read of telemetryData or staticMapPositions below therefore checks for null
            // first. A mission resource with several matching static positions yields one row per
            // position, so the result can hold the same MissionResourceId more than once, and
            // likewise when several telemetry rows share a TelemetryId.
            var data = await missionResources
                .GroupJoin(
                    resourceTelemetryDataRepository.GetAll(),
                    missionResource => missionResource.Resource.TelemetryId,
                    telemetryData => telemetryData.TelemetryId,
                    (missionResource, joinedTelemetryData) => new
                    {
                        missionResource,
                        joinedTelemetryData,
                    }
                )
                .SelectMany(
                    t => t.joinedTelemetryData.DefaultIfEmpty(),
                    (t, telemetryData) => new
                    {
                        t,
                        telemetryData
                    })
                .GroupJoin(
                    missionResourceStaticMapPositionRepository.GetMany(
                        x => (mapId == null || x.MapId == mapId) && x.DeleteDate == null),
                    t => t.t.missionResource.Id,
                    staticMapPositions => staticMapPositions.MissionResourceId,
                    (t, joinedStaticMapPositions) => new
                    {
                        t,
                        joinedStaticMapPositions
                    }
                )
                .SelectMany(
                    t => t.joinedStaticMapPositions.DefaultIfEmpty(),
                    (t, staticMapPositions) => new
                    {
                        // id zdroja
                        ResourceId = t.t.t.missionResource.ResourceId,
                        //unique id - id pozície v mape
                        MissionResourceId = t.t.t.missionResource.Id,
                        // id symbolu
                        SymbolId = t.t.t.missionResource.SymbolId,
                        // názov zdroja
                        Name = t.t.t.missionResource.Name,
                        // volacia značka zdroja v misii
                        RadioCall = t.t.t.missionResource.RadioCall,
                        // id telemetrie
                        TelemetryId = t.t.t.missionResource.TelemetryId,
                        // FMS status zdroja v aktuálnej misii
                        FMSStatusEnum = t.t.t.missionResource.InMissionFMSStatusEnum,
                        // pozícia veliteľa v zdroji v aktuálnej misii
                        ActualResourceLeaderCount = t.t.t.missionResource.ActualResourceLeaderCount,
                        // pozícia vodcu družstva v zdroji v aktuálnej misii
                        ActualGroupLeaderCount = t.t.t.missionResource.ActualGroupLeaderCount,
                        // pozícia člena družstva v zdroji v aktuálnej misii
                        ActualStaffCount = t.t.t.missionResource.ActualStaffCount,
                        // pozícia maskového dýchacieho prístroja v zdroji v aktuálnej misii
                        ActualScbaCount = t.t.t.missionResource.ActualScbaCount,
                        // názov značky FMS statusu
                        SymbolLabel = t.t.t.missionResource.SymbolLabel,
                        // názov farby značky FMS statusu
                        SymbolBrush = t.t.t.missionResource.SymbolBrush,
                        //ma zdroj nejaky stream
                        HasAnyStreamUrl = t.t.t.missionResource.Resource.StreamInformation.Urls.Any(),
                        //je to SSR zdroj
                        IsStreamSSR = t.t.t.missionResource.Resource.IsSSR,
                        //stream je spusteny
                        IsStreamStarted = t.t.t.missionResource.MissionResourceSSRData != null && t.t.t.missionResource.MissionResourceSSRData.IsSearchStarted,
                        //id organogramu zdroja
                        OrganogramAreaId = t.t.t.missionResource.OrganogramAreaId,
                        // status priradenia zdroja k misii
                        ResourceMissionStatus = t.t.t.missionResource.ResourceMissionStatusEnum,
                        // koniec misie pre zdroj
                        MissionEndDate = t.t.t.missionResource.Mission.EndDate,
                        // typ zdroja
                        ResourceType = t.t.t.missionResource.Resource.ResourceType.Type,
                        //stav alarmu telemetrie
                        TelemetryDataAlarmState = t.t.telemetryData != null && t.t.telemetryData.AlarmState,
                        //data telemetrie ako json string
                        TelemetryDataJson = t.t.telemetryData == null ? string.Empty : t.t.telemetryData.TelemetryDataJson,
                        //roll z telemetrie ak existuje hodnota
                        TelemetryDataRoll = t.t.telemetryData == null ? (double?)null : t.t.telemetryData.Roll,
                        //pitch z telemetrie ak existuje hodnota
                        TelemetryDataPitch = t.t.telemetryData == null ? (double?)null : t.t.telemetryData.Pitch,
                        //yaw z telemetrie ak existuje hodnota
                        TelemetryDataYaw = t.t.telemetryData == null ? (double?)null : t.t.telemetryData.Yaw,
                        // prioritná zemepisná dĺžka v mape
                        MissionResourceMapLongitude = t.t.t.missionResource.MapLongitude,
                        // prioritná zemepisná šírka v mape
                        MissionResourceMapLatitude = t.t.t.missionResource.MapLatitude,
                        // prioritná adresa v mape
                        MissionResourceMapAddress = t.t.t.missionResource.Resource.MapAddress,
                        // zdroj priradenej pozície v mape
                        MissionResourceMapPositionSource = t.t.t.missionResource.MapPositionSource,
                        // čas priradenej pozície v mape
                        MissionResourceMapPositionDate = t.t.t.missionResource.MapPositionDate,
                        // typ služby zdroja
                        ServiceType = t.t.t.missionResource.Resource.ServiceType,
                        // prioritná zemepisná dĺžka smeru v mape
                        MissionResourceTargetMapLongitude = t.t.t.missionResource.TargetMapLongitude,
                        // odkaz na aktuálnu pozíciu
                        MissionResourceMapLinks = t.t.t.missionResource.MapLinks,
                        // odkaz na statické pozície v mape
                        StaticMapPositionsMapLinks = staticMapPositions == null ? null : staticMapPositions.MapLinks,
                        // prioritná zemepisná šírka smeru v mape
                        MissionResourceTargetMapLatitude = t.t.t.missionResource.TargetMapLatitude,
                        // uhol natočenia markeru pre aktuálnu pozíciu
                        MissionResourceMarkerRotationAngle = t.t.t.missionResource.MarkerRotationAngle,
                        // aktuálna pozícia viditeľná na mape
                        MissionResourceIsVisibleOnMap = t.t.t.missionResource.IsVisibleOnMap,
                        // prioritná zemepisná dĺžka v mape pre statické pozície
                        StaticMapPositionsMapLongitude = staticMapPositions == null ? (double?)null : staticMapPositions.MapLongitude,
                        // prioritná zemepisná šírka v mape pre statické pozície
                        StaticMapPositionsMapLatitude = staticMapPositions == null ? (double?)null : staticMapPositions.MapLatitude,
                        // prioritná adresa v mape pre statické pozície
                        StaticMapPositionsMapAddress = staticMapPositions == null ? null : staticMapPositions.MapAddress,
                        // uhol natočenia markeru pre statické pozície
                        StaticMapPositionsMarkerRotationAngle = staticMapPositions == null ? 0.0 : staticMapPositions.MarkerRotationAngle,
                        // statická pozícia viditeľná na mape
                        StaticMapPositionsIsVisibleOnMap = (staticMapPositions != null && staticMapPositions.IsVisibleOnMap),
                        // nominálny počet vodcu družstva v zdroji
                        NominalGroupLeaderCount = t.t.t.missionResource.Resource.NominalGroupLeaderCount,
                        // nominálny počet veliteľa v zdroji
                        NominalResourceLeaderCount = t.t.t.missionResource.Resource.NominalResourceLeaderCount,
                        // nominálny počet maskový dýchací prístroj v zdroji
                        NominalScbaCount = t.t.t.missionResource.Resource.NominalScbaCount,
                        // nominálny počet člena družstva v zdroji
                        NominalStaffCount = t.t.t.missionResource.Resource.NominalStaffCount,
                        // rádiostanica zdroja
                        Station = t.t.t.missionResource.Resource.Station,
                        //datum modifikacie zdroja v misii
                        DateModified = t.t.t.missionResource.DateModified
                    }
                )
                .ToListAsync();

            // Building ResourceMarkerDto happens in memory, after ToListAsync, so its constructor
            // can run any .NET code and use isMapSupportingGeolocation without affecting the SQL.
            // An empty source gives an empty list, not null.
            return data
                .Select(t => new ResourceMarkerDto(t, isMapSupportingGeolocation))
                .ToList();
        }

        #endregion
    }
}
