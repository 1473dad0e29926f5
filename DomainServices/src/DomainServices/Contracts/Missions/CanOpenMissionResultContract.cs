/*
 * Answers whether a mission may be opened. It also carries the state label, category, owning
 * station, whether the mission exists, and an optional message.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Missions;

public class CanOpenMissionResultContract
{
    public bool CanOpen{ get; set; }
    public MissionStateLabelEnum MissionState { get; set; }
    public Guid MissionId{ get; set; }
    public bool IsMissionExsists { get; set; }
    public Guid? MissionDepartmentStationId { get; set; }
    public MissionCategoryEnum MissionCategory { get; set; }
    public string? Message { get; set; }
}
