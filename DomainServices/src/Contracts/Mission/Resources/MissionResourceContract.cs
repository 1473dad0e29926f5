/*
 * Flattens either a plain resource or a resource assigned to a mission into one contract. The
 * Resource constructor uses nominal staffing and the resource's own FMS status, and leaves
 * MissionId and MissionResourceId at their default. The MissionResource constructor takes name,
 * radio, district, contact, staffing and status values from the assignment and falls back to the
 * underlying Resource for identity, station and nominal counts. Both derive a total staff figure
 * and a bracket prefix and suffix for it.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Common;

namespace Contracts.Mission.Resources;

public class MissionResourceContract
{
    #region constructor
    /// <summary>
    /// Prefix and suffix are always set here because all counts are nominal: for example, 6 staff,
    /// 1 group leader and 1 unit leader give ActualTotalStaff 8 with prefix ( and suffix ).
    /// </summary>
    public MissionResourceContract(Resource resource)
    {
        ResourceId = resource.Id;
        Abbreviation = resource.Abbreviation;
        Name = resource.Name;
        DepartamentStationId = resource.DepartmentId;
        Station = resource.Station;
        IsActive = resource.IsActive;
        IsExternal = resource.IsExternal;
        IsOwnResource = resource.IsOwnResource;
        RadioCall = resource.RadioCall;
        RadioChannelId = resource.RadioChannelId;
        DistrictId = resource.DistrictId;
        LicensePlate = resource.LicensePlate;
        ExternalId = resource.ExternalId;
        Information = resource.Information;
        ActualStaff = resource.NominalStaffCount;
        ResourceSuffix = ")";
        ResourcePrefix = "(";
        ActualGroupLeader = resource.NominalGroupLeaderCount;
        ActualUnitLeader = resource.NominalResourceLeaderCount;
        // This adds nullable ints, so a null in any of the three counts makes the total null.
        ActualTotalStaff = ActualStaff + ActualGroupLeader + ActualUnitLeader;
        FMSStatus = resource.FMSStatusEnum;
        ServiceType = new ServiceTypeContract(resource.ServiceType);
        ResourceTypeId = resource.ResourceTypeId;
        Email = resource.Email;
        Phone = resource.Phone;
        Mobile = resource.Mobile;
        IsDoctorResource = resource.IsDoctorResource;
        IsTransportResource = resource.IsTransportResource;
        IsSSR = resource.IsSSR;
        TelemetryId = resource.TelemetryId;
        CreatedWithAPI = resource.CreatedWithAPI;

        // A loaded Symbol is converted in full; otherwise only its id goes into a stub contract,
        // and if neither is present Symbol stays null.
        if (resource.Symbol != null)
        {
            Symbol = new SymbolContract(resource.Symbol);
        }
        else if (resource.SymbolId.HasValue)
        {
            Symbol = new SymbolContract()
            {
                Id = resource.SymbolId.Value
            };
        }
    }

    /// <summary>
    /// Requires missionResource.Resource to be non-null, because identity, station and fallback
    /// counts are read through it.
    /// </summary>
    public MissionResourceContract(MissionResource missionResource)
    {
        MissionId = missionResource.MissionId;
        MissionResourceId = missionResource.Id;
        ResourceId = missionResource.Resource.Id;
        Abbreviation = missionResource.Resource.Abbreviation;
        Name = missionResource.Name;
        DepartamentStationId = missionResource.Resource.DepartmentId;
        Station = missionResource.Resource.Station;
        IsActive = missionResource.Resource.IsActive;
        IsExternal = missionResource.Resource.IsExternal;
        IsOwnResource = missionResource.Resource.IsOwnResource;
        RadioCall = missionResource.RadioCall;
        RadioChannelId = missionResource.RadioChannelId;
        DistrictId = missionResource.DistrictId;
        LicensePlate = missionResource.Resource.LicensePlate;
        ExternalId = missionResource.Resource.ExternalId;
        Information = missionResource.Information;
        // Each count prefers the mission value and falls back to the nominal one. Prefix and
        // suffix depend only on ActualStaffCount: when it is null, nominal 6 with leaders 1 and 2
        // gives total 9 with ( and ); an actual count of 4 gives empty strings and a total of 7.
        ActualStaff = missionResource.ActualStaffCount ?? missionResource.Resource.NominalStaffCount;
        ResourceSuffix = missionResource.ActualStaffCount == null ? ")" : "";
        ResourcePrefix = missionResource.ActualStaffCount == null ? "(" : "";
        ActualGroupLeader = missionResource.ActualGroupLeaderCount ?? missionResource.Resource.NominalGroupLeaderCount;
        ActualUnitLeader = missionResource.ActualResourceLeaderCount ?? missionResource.Resource.NominalResourceLeaderCount;
        ActualTotalStaff = ActualStaff + ActualGroupLeader + ActualUnitLeader;
        // Uses the status within the mission, not the resource's general FMS status.
        FMSStatus = missionResource.InMissionFMSStatusEnum;
        ServiceType = new ServiceTypeContract(missionResource.Resource.ServiceType);
        ResourceTypeId = missionResource.Resource.ResourceTypeId;
        Email = missionResource.Email;
        Phone = missionResource.Phone;
        Mobile = missionResource.Mobile;
        IsDoctorResource = missionResource.IsDoctorResource;
        IsTransportResource = missionResource.IsTransportResource;
        IsSSR = missionResource.Resource.IsSSR;
        TelemetryId = missionResource.Resource.TelemetryId;
        CreatedWithAPI = missionResource.Resource.CreatedWithAPI;
        // Only an id stub is built here; a loaded Resource.Symbol is not converted as it is in the
        // other constructor.
        if (missionResource.Resource.SymbolId.HasValue)
        {
            Symbol = new SymbolContract()
            {
                Id = missionResource.Resource.SymbolId.Value
            };
        }
    }
    #endregion

    public Guid MissionResourceId { get; set; }
    public Guid ResourceId { get; set; }
    public Guid MissionId { get; set; }
    public string Name { get; set; }
    public string Abbreviation { get; set; }
    public Guid? DepartamentStationId { get; set; }
    public string RadioCall { get; set; }
    public Guid? RadioChannelId { get; set; }
    public int? ActualStaff { get; set; }
    public int? ActualGroupLeader { get; set; }
    public string ResourcePrefix { get; set; }
    public string ResourceSuffix { get; set; }
    public int? ActualUnitLeader { get; set; }
    public int? ActualTotalStaff { get; set; }
    public Guid? DistrictId { get; set; }
    public bool IsActive { get; set; }
    public bool IsOwnResource { get; set; }
    public bool IsExternal { get; set; }
    /// <summary>
    /// Get-only, so only the constructors can set it; the same holds for IsTransportResource.
    /// </summary>
    public string ExternalId { get; }
    public string Station { get; set; }
    /// <summary>
    /// Neither constructor sets OPTA, and none of SpecialEquipments, Devices, StreamInformation,
    /// RadioChannel or ResourceUpdateInformationContract below; they stay null until assigned.
    /// </summary>
    public string OPTA { get; set; }
    public string LicensePlate { get; set; }
    public string TelemetryId { get; set; }
    public string Information { get; set; }
    public ServiceTypeContract ServiceType { get; set; }
    public SymbolContract Symbol { get; set; }
    public List<ResourceSpecialEquipmentContract> SpecialEquipments { get; set; }
    public Guid? ResourceTypeId { get; set; }
    public List<ResourceDeviceContract> Devices { get; set; }
    public GetResourceStreamContract StreamInformation { get; set; }
    public string RadioChannel { get; set; }
    public string Email { get; set; }
    public string Phone { get; set; }
    public string Mobile { get; set; }
    public bool IsDoctorResource { get; set; }
    public bool IsTransportResource { get; }
    public FMSResourceStatusEnum? FMSStatus { get; set; }
    public bool IsSSR { get; set; }
    public bool CreatedWithAPI { get; set; }
    public ResourceUpdateInformationContract ResourceUpdateInformationContract { get; set; }
}
