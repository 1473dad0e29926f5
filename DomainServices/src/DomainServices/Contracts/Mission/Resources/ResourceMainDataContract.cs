/*
 * Carries the main data of a mission resource for transfer as JSON: naming, contact, radio, crew
 * size, location, timestamps, role flags and FMS status. The Guid references to symbol, radio
 * channel, resource type and department station are marked with ResolveIfNotExists, each tagged
 * with the kind of item it refers to. Text lengths are bounded by MaxLength validation attributes.
 */
using System.ComponentModel.DataAnnotations;

using Attributes;

using Common.Enums.EntityEnums;

using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Common;

using Enums;

using Interfaces.CommonServices;

using Newtonsoft.Json;

namespace DomainServices.Contracts.Mission.Resources;

public class ResourceMainDataContract : IResolveNoneExistsDependenciesContract {

    public Guid? Id { get; set; }

    [ResolveIfNotExists(ResolveTypeEnum.Symbol)]
    public Guid? Symbol { get; set; }

    [MaxLength(200)]
    public string? Name { get; set; }

    [MaxLength(100)]
    public string? RadioCall { get; set; }

    [ResolveIfNotExists(ResolveTypeEnum.RadioChannel)]
    public Guid? RadioChannel { get; set; }

    [ResolveIfNotExists(ResolveTypeEnum.ResourceType)]
    public Guid? ResourceType { get; set; }

    public ResourceServicesEnum ServiceType { get; set; }

    [MaxLength(50)]
    public string? Phone { get; set; }

    [MaxLength(50)]
    public string? Mobile { get; set; }

    [MaxLength(200)]
    public string? Email { get; set; }

    public ActualResourceCrewSizeContract? ResourceCrewSize { get; set; }

    public ResourceCrewSizeContract? NominalResourceCrewSize { get; set; }

    public LocationContract? Location { get; set; }

    public bool IsGroupLeadingResource { get; set; }

    /// <summary>
    /// Newtonsoft leaves this list out of JSON, so serialized output exposes only the derived
    /// IsUsedInOtherMission flag, which has no JsonIgnore.
    /// </summary>
    [JsonIgnore]
    public List<Guid>? MissionResourcesIdsUsedInOtherMission { get; set; }

    /// <summary>
    /// True only when the list is non-null and has at least one item. A null list gives a null
    /// comparison, which is not true, so null and empty both yield false.
    /// </summary>
    public bool IsUsedInOtherMission {
        get { return MissionResourcesIdsUsedInOtherMission?.Any() == true; }
    }

    [MaxLength(4000)]
    public string? Information { get; set; }

    public bool IsGroupingResource { get; set; }

    public DateTime? ExternalTimestamp { get; set; }

    public DateTime? MapPositionTimestamp { get; set; }

    public DateTime? FMSStatusTimestamp { get; set; }

    public bool IsTransportResource { get; set; }
    public bool IsDoctorResource { get; set; }

    public bool IsExternal { get; set; }

    public LocationContract TargetLocation { get; set; }

    public DateTime? TargetMapPositionDate { get; set; }

    public string? TelemetryId { get; set; }

    public Guid? AwareMappingId { get; set; }
    public bool IsOwnResource { get; set; }

    [ResolveIfNotExists(ResolveTypeEnum.Department)]
    public Guid? DepartmentStationId { get; set; }

    public string MissionAssignmentCode { get; set; }

    public List<ResourceSpecialEquipmentContract> SpecialEquipments { get; set; }

    public FMSResourceStatusResourceContract? FMS { get; set; }

}
