/*
 * Carries an FMS-driven update for one mission resource. The FMS status, mission status, working
 * status and planned arrival time may each be null.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Resources;

public class UpdateMissionResourceByFMSContract {

    public Guid MissionResourceId { get; set; }

    public FMSResourceStatusEnum? FMS { get; set; }
    public ResourceMissionStatusEnum? ResourceMissionStatusEnum { get; set; }
    public ResourceWorkingStatusEnum? ResourceWorkingStatusEnum { get; set; }
    public DateTime? PlannedArrivalDateTime { get; set; }
}
