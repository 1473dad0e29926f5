using System;

namespace DomainServices.Contracts.Mission.Resources;

/// <summary>
/// Request to set the alarm time of a single mission resource.
/// </summary>
public class MissionResourceAlarmDateContract
{
    /// <summary>
    /// Id of the mission resource
    /// </summary>
    public Guid MissionResourceId { get; set; }
    /// <summary>
    /// Alarm date and time to be set for the mission resource
    /// </summary>
    public DateTime AlarmDate { get; set; }
    /// <summary>
    /// The mission assignment code
    /// </summary>
    public string MissionAssignmentCode { get; set; }
    /// <summary>
    /// The Mission id
    /// </summary>
    public Guid MissionId { get; set; }
}
