/*
 * Carries one mission's details with its related resources and equipment, plus option lists for
 * states, priorities and FMS statuses. It holds both a priority entity and its Id. It also has
 * both a HasChildren flag and the child mission entities themselves.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Dto.Mission.Resources;
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Missions;
using Mission = DomainModel.Entitites.Mission;

public class GetInformationAndResourcesContract
{
    public Guid Id { get; set; }
    public string? AlarmDetail { get; set; }
    public string? Description { get; set; }
    public string? AdditionalInformation { get; set; }
    public string? ObjectName { get; set; }
    public string? ObjectId { get; set; }
    public IList<MissionRelatedResourceDto> RelatedResources { get; set; }
    public IList<MissionRelatedEquipmentDto> RelatedEquipment { get; set; }
    public DateTime StartDate { get; set; }
    public int? YearId { get; set; }
    public string? Street { get; set; }
    public string? StreetNumber { get; set; }
    public string? City { get; set; }
    public string? PostCode { get; set; }
    public string? District { get; set; }
    public MissionStateEnum State { get; set; }
    /// <summary>
    /// Holds the priority entity itself, alongside PriorityId below and the contract-based option
    /// list MissionPriorities.
    /// </summary>
    public MissionPriority? Priority { get; set; }
    public Guid? PriorityId { get; set; }
    /// <summary>
    /// A list of selectable state labels, separate from the mission's own State.
    /// </summary>
    public List<EnumContract<MissionStateLabelEnum>> MissionStates { get; set; }
    public List<MissionPriorityContract> MissionPriorities { get; set; }
    public string ReporterContactPerson { get; set; }
    public string SituationReported { get; set; }
    public string SituationObserved { get; set; }
    public string MapAddress { get; set; }
    public double? MapLongitude { get; set; }
    public double? MapLatitude { get; set; }
    public bool HasChildren { get; set; }
    public List<EnumImageContract<FMSResourceStatusEnum>> FMSStatuses { get; set; }
    public Guid? ParentMissionId { get; set; }
    /// <summary>
    /// Holds domain entities rather than contracts, so the entity fields are exposed as they are.
    /// </summary>
    public List<Mission>? ChildMissions { get; set; }
    public string DispatchNumber { get; set; }
}
