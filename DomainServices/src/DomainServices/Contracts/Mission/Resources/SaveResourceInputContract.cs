/*
 * Input for saving a mission resource. It extends the resource contract with devices, personnel
 * and a duplicated-name switch and maps itself onto entities. GetResource and GetMissionResource
 * build new rows. The ToUpdated methods overwrite fields on existing entities, and GetGeoLocation
 * converts the location. Mission-resource mapping keeps the organogram area only for Mission or
 * Available status, and the mission-resource update skips an FMS status whose timestamp is older
 * than the stored one.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources.ResourceDevices;
using Interfaces.CommonServices;
using DomainModel.Common;

namespace DomainServices.Contracts.Mission.Resources;

public abstract class SaveResourceInputContract : ResourceContract, IResolveNoneExistsDependenciesContract, IRemovePropertyValueContract {
    public List<MissionResourceDeviceContract> Devices { get; set; }
    public bool AllowDuplicatedName { get; set; }

    public List<MissionResourcePersonnelContract>? Personnel { get; set; }

    /// <summary>
    /// False only when phone, mobile, email and information are all empty, the location has no
    /// address, and there are no personnel or devices. Filling any one of these makes it true. A
    /// null Location, Personnel or Devices counts as unset.
    /// </summary>
    public bool HasExtendedViewPropertiesSet {
        get {
            if(string.IsNullOrEmpty(Phone) && string.IsNullOrEmpty(Mobile) && string.IsNullOrEmpty(Email) && string.IsNullOrEmpty(Information) && string.IsNullOrEmpty(Email)) {
                if(Location?.HasAddressSet != true) {
                    if(Personnel?.Any() != true) {
                        if(Devices?.Any() != true) {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Builds a new Resource. Nominal crew counts fall back to 0 when NominalResourceCrewSize is
    /// null; other fields are copied as they are.
    /// </summary>
    public Resource GetResource() {
        Resource resource = new Resource {
            FMSStatusEnum = FMSStatus,
            Name = Name,
            RadioCall = RadioCall,
            RadioChannelId = RadioChannel,
            Email = Email,
            NominalGroupLeaderCount = NominalResourceCrewSize?.GroupLeaderCount ?? 0,
            NominalScbaCount = NominalResourceCrewSize?.SCBACount ?? 0,
            NominalStaffCount = NominalResourceCrewSize?.StaffCount ?? 0,
            NominalResourceLeaderCount = NominalResourceCrewSize?.ResourceLeaderCount ?? 0,
            ServiceType = ServiceType,
            ResourceTypeId = ResourceType,
            SymbolId = Symbol,
            Mobile = Mobile,
            Phone = Phone,
            IsGroupingResource = IsGroupingResource,
            DistrictId = DistrictId,
            ExternalId = ExternalId,
            IsTransportResource = IsTransportResource,
            IsDoctorResource = IsDoctorResource,
            FMSStatusDate = FMSStatusTimestamp,
            TelemetryId = TelemetryId
        };
        return resource;
    }

    /// <summary>
    /// Builds a new MissionResource for the given resource and mission. Both the Max and Actual
    /// crew counts come from ResourceCrewSize and stay null without it. Only the time-of-day part
    /// of PlannedArrivalTime is kept, and OrganogramAreaId is set only for status Mission or
    /// Available.
    /// </summary>
    public MissionResource GetMissionResource(Guid resourceId, Guid missionId) {
        MissionResource missionResource = new MissionResource {
            ResourceId = resourceId,
            MissionId = missionId,
            MaxGroupLeaderCount = ResourceCrewSize?.GroupLeaderCount,
            MaxScbaCount = ResourceCrewSize?.SCBACount,
            MaxStaffCount = ResourceCrewSize?.StaffCount,
            MaxResourceLeaderCount = ResourceCrewSize?.ResourceLeaderCount,
            ActualGroupLeaderCount = ResourceCrewSize?.GroupLeaderCount,
            ActualScbaCount = ResourceCrewSize?.SCBACount,
            ActualStaffCount = ResourceCrewSize?.StaffCount,
            ActualResourceLeaderCount = ResourceCrewSize?.ResourceLeaderCount,
            ResourceMissionStatusEnum = MissionStatus,
            ResourceWorkingStatusEnum = WorkingStatus,
            RadioChannelId = RadioChannel,
            RadioCall = RadioCall,
            Name = Name,
            SymbolId = Symbol,
            Mobile = Mobile,
            Phone = Phone,
            Email = Email,
            TelemetryId = TelemetryId,
            PlannedArrivalTime = PlannedArrivalTime?.TimeOfDay,
            OrganogramAreaId = MissionStatus is ResourceMissionStatusEnum.Mission
                or ResourceMissionStatusEnum.Available ? OrganogramArea : null,
            IsTransportResource = IsTransportResource,
            IsDoctorResource = IsDoctorResource
        };
        return missionResource;
    }

    /// <summary>
    /// A missing Location yields GeoLocation.Empty instead of null, so callers need no null check.
    /// </summary>
    internal GeoLocation GetGeoLocation() {
        if(Location != null) {
            return new GeoLocation(Location.MapLongitude, Location.MapLatitude, Location.MapAddress);
        }
        return GeoLocation.Empty;
    }

    internal MissionResource ToUpdatedMissionResourceEntity(MissionResource entity, bool organogramIsMissionArea = false) {
        // A mission status left at its default 0 is treated as unset and stored as Mission.
        // Working status likewise falls back to InMission.
        entity.ResourceMissionStatusEnum = MissionStatus == 0 
            ? ResourceMissionStatusEnum.Mission 
            : MissionStatus;
        entity.ResourceWorkingStatusEnum = WorkingStatus == 0 
            ? ResourceWorkingStatusEnum.InMission 
            : WorkingStatus;
        entity.RadioChannelId = RadioChannel;
        entity.RadioCall = RadioCall;
        entity.Name = Name;
        entity.SymbolId = Symbol;
        entity.Mobile = Mobile;
        entity.Phone = Phone;
        entity.Email = Email;
        entity.PlannedArrivalTime = PlannedArrivalTime?.TimeOfDay;
        // When the organogram is the mission area, the area id is cleared. Otherwise it is kept
        // only for Mission or Available, tested on the incoming MissionStatus and not on the
        // defaulted value stored above.
        entity.OrganogramAreaId = organogramIsMissionArea
            ? null
            : MissionStatus is ResourceMissionStatusEnum.Mission or ResourceMissionStatusEnum.Available
                ? OrganogramArea
                : null;
        entity.DistrictId = DistrictId;
        // Map visibility follows the linked Resource's latitude and longitude, so entity.Resource
        // must be loaded. The contract's Location is not used here.
        entity.IsVisibleOnMap = entity.Resource.MapLatitude.HasValue && entity.Resource.MapLongitude.HasValue;
        entity.Information = Information;
        entity.IsDoctorResource = IsDoctorResource;
        entity.IsTransportResource = IsTransportResource;
        entity.IsOrganogramAreaLeadingResource = IsOrganogramAreaLeadingResource;
        entity.ExternalTimestamp = ExternalTimestamp;
        entity.TelemetryId = TelemetryId;
        // The resource type is applied only when it is neither null nor Guid.Empty; otherwise the
        // stored type is left unchanged.
        if(ResourceType?.Equals(Guid.Empty) == false) {
            entity.ResourceTypeId = ResourceType.Value;
        }

        // Incoming FMS data applies unless both timestamps exist and the incoming one is older.
        // For example, stored 10:05 with incoming 10:00 changes nothing. Incoming 10:05, or no
        // incoming timestamp, applies a non-null FMSStatus. The date is overwritten only by a
        // non-null timestamp.
        if(entity.InMissionFMSStatusDate is null || FMSStatusTimestamp is null ||
            FMSStatusTimestamp.Value >= entity.InMissionFMSStatusDate) {

            if(FMSStatus.HasValue) {
                entity.InMissionFMSStatusEnum = FMSStatus;
            }

            if(FMSStatusTimestamp is not null) {
                entity.InMissionFMSStatusDate = FMSStatusTimestamp;
            }
        }
        return entity;
    }

    /// <summary>
    /// Grouping and single-mission resources also get radio, contact, symbol, district and flag
    /// fields. Single-mission resources additionally get nominal crew counts, which default to 0.
    /// </summary>
    internal Resource ToUpdatedResourceEntity(Resource resourceEntity) {
        if(resourceEntity.IsGroupingResource) {
            FillResourceEntity(resourceEntity);
        }
        if(resourceEntity.IsSingleMissionResource) {
            FillResourceEntity(resourceEntity);
            resourceEntity.NominalGroupLeaderCount = NominalResourceCrewSize?.GroupLeaderCount ?? 0;
            resourceEntity.NominalResourceLeaderCount = NominalResourceCrewSize?.ResourceLeaderCount ?? 0;
            resourceEntity.NominalStaffCount = NominalResourceCrewSize?.StaffCount ?? 0;
            resourceEntity.NominalScbaCount = NominalResourceCrewSize?.SCBACount ?? 0;
        }

        // These fields are written for every kind of resource. ResourceType is copied even when
        // null, unlike in the mission-resource update.
        resourceEntity.Name = Name;
        resourceEntity.ServiceType = ServiceType;
        resourceEntity.ResourceTypeId = ResourceType;
        resourceEntity.TelemetryId = TelemetryId;
        resourceEntity.IsExternal = IsExternal;

        // Status and date are each overwritten only when provided, with no timestamp comparison.
        if(FMSStatus.HasValue) {
            resourceEntity.FMSStatusEnum = FMSStatus;
        }
        if(FMSStatusTimestamp.HasValue) {
            resourceEntity.FMSStatusDate = FMSStatusTimestamp;
        }
        return resourceEntity;
    }

    private void FillResourceEntity(Resource resourceEntity) {
        resourceEntity.Name = Name;
        resourceEntity.RadioCall = RadioCall;
        resourceEntity.RadioChannelId = RadioChannel;
        resourceEntity.Email = Email;
        resourceEntity.SymbolId = Symbol;
        resourceEntity.Mobile = Mobile;
        resourceEntity.Phone = Phone;
        resourceEntity.DistrictId = DistrictId;
        resourceEntity.IsTransportResource = IsTransportResource;
        resourceEntity.IsDoctorResource = IsDoctorResource;
        resourceEntity.IsExternal = IsExternal;
    }
}
